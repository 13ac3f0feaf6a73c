/*
 * Fades the music source in to MenuVolume over FadeTime at start. After that it starts or stops
 * playback each frame to follow Persistent.MusicEnabled.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip MenuMusic;
	public float MenuVolume = 0.6f;
	public float FadeTime = 0.5f;

	private AudioSource music;
	private bool wasMenu = false;
	private bool firstRun = false;
	private Persistent pers;

	void Start ()
	{
		firstRun = true;
		music = GetComponent<AudioSource> ();
		pers = Dependencies.Get<Persistent> ();
		music.volume = 0;
		music.DOFade (MenuVolume, FadeTime);
	}
	
	void Update ()
	{
		if (pers.MusicEnabled && !music.isPlaying)
			music.Play ();
		if (!pers.MusicEnabled && music.isPlaying)
			music.Stop ();
	}
}
