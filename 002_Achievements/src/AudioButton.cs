/*
 * Toggles music or sound effects on click. It flips the matching flag in Persistent, saves at
 * once, and swaps the icon between its starting sprite (on) and OffStateSprite (off).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AudioButton : MonoBehaviour {
	public enum AudioGroup {Music, Sfx}
	
	public AudioGroup Type;
	public  Image Icon;
	public Sprite OffStateSprite;
	Sprite onStateSprite;
	
	Persistent pers;
	
	
	void Start () {
		GetComponent<Button>().onClick.AddListener(Toggle);
		
		pers = Dependencies.Get<Persistent>();
		
		// The sprite assigned in the editor becomes the on-state sprite, so Icon must already show
		// it before Start.
		onStateSprite = Icon.sprite;
		
		if (Type == AudioGroup.Music)
			UpdateIcon(pers.MusicEnabled);
		else
			UpdateIcon(pers.SfxEnabled);
	}

	void UpdateIcon(bool newState){
		if(newState)
		{
			Icon.sprite = onStateSprite;
		}
		else
		{
			Icon.sprite = OffStateSprite;
		}
	}
	
	void Toggle(){
		bool newState;
		if (Type == AudioGroup.Music)
			newState = pers.MusicEnabled = !pers.MusicEnabled;
		else
			newState = pers.SfxEnabled = !pers.SfxEnabled;
		
		UpdateIcon(newState);
		Dependencies.Get<Persistent>().Save();
	}
}
