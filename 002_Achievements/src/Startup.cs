/*
 * Sets up DOTween so tweens ignore Time.timeScale, restores 60 fps and normal time, and starts
 * social sign-in. The result is saved in Persistent as social=2 on success and 1 on failure.
 */
using DG.Tweening;
using UnityEngine;

public class Startup : MonoBehaviour
{
	private void Awake ()
	{
		DOTween.Init();
		// Tweens keep running while Game slows time to zero after death.
		DOTween.defaultTimeScaleIndependent = true;
		Dependencies.Set<Startup> (this);
	}

	private void Start ()
	{
		Application.targetFrameRate = 60;
		Time.timeScale = 1f;
		Social.localUser.Authenticate (onAuth);
	}

	private void onAuth (bool success)
	{
		Debug.Log ("Social Auth: " + success + ", " + Social.localUser.userName);
		if (success)
			Dependencies.Get<Persistent> ().SetInt ("social", 2);
		else
			Dependencies.Get<Persistent> ().SetInt ("social", 1);
		Dependencies.Get<Persistent> ().Save ();
	}
}
