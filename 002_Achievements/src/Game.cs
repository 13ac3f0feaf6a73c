/*
 * Runs one play session. Start resets time and frame rate, tells achievements the level began and
 * hides the banner. Update ends the run when the player is more than 6 units from centre on x.
 * GameOver feeds the distance to achievements, the leaderboard and the best score, then shows the
 * restart panel while time slows to zero. RestartGame may show an ad before reloading the scene,
 * and static fields carry timing across reloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Achievements;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class Game : MonoBehaviour
{
	private Player player;
	private bool gameOver = false;
	/// <summary>
	/// Static, so it survives scene reloads; starting at -1000 makes the first Start log.
	/// </summary>
	private static float lastTrackingAt = -1000;

	public float AdInterval = 120;
	/// <summary>
	/// Starting two minutes back means the default 120-second interval is already met at launch.
	/// </summary>
	private static DateTime lastAdShownAt = DateTime.Now.AddMinutes(-2);
	private static int levelsPassedSinceAd = 0;

	public enum GameEventType
	{
		PowerupCollected,
		PowerupMissed
	}

	#region Start, Awake_
	
	private void Awake ()
	{
		Dependencies.Set<Game> (this);
	}
	
	private void Start ()
	{
		// restore default settings
		Application.targetFrameRate = 60;
		Time.timeScale = 1;

		player = Dependencies.Get<Player> ();

		Dependencies.Get<AchievementsManager> ().OnLevelStart ();

		// Logs at most once per minute of real time, since every restart reloads the scene and
		// runs Start again.
		if (Time.realtimeSinceStartup - lastTrackingAt > 60)
		{
			GoogleAnalytics.Instance.LogScreen (GoogleAnalytics.ScreenID.GameStart);
			lastTrackingAt = Time.realtimeSinceStartup;
		}

		Dependencies.Get<IAdsManager> ().Show (false);
	}

	#endregion

	private IEnumerator GameOver ()
	{
		Dependencies.Get<IAdsManager> ().Show (true);

		// Set before anything else so Update does not start a second coroutine.
		gameOver = true;
		Dependencies.Get<AudioPlayer> ().Play (AudioPlayer.ID.Death);

		float dist = Dependencies.Get<WallManager> ().DistanceTraveled;

		Dependencies.Get<AchievementsManager> ().OnLevelComplete (dist);

		Debug.Log ("You reached: " + dist);

		// post progress to achievements
		if (Social.localUser.authenticated)
		{
			string leaderboardID = "distance"; // iOS; Leaderboard ID is not same in Google Play
			if (Application.platform == RuntimePlatform.Android)
			leaderboardID = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";
			// The score is distance times 100, truncated to a long; for example, 123.456 gives
			// 12345.
			Social.ReportScore ((long)(dist*100), leaderboardID,
			success => {
				Debug.Log("Leaderboard, logged to social, success: " + success + "   leaderboard:" + leaderboardID + ", dist: " + (long)(dist*100));
			});
		}

		// store highscore
		var pers = Dependencies.Get<Persistent> ();
		// Keeps the larger of this run and the stored best.
		if (dist > pers.GetFloat ("best_distance"))
			pers.SetFloat ("best_distance", dist);
		pers.Save ();

		Dependencies.Get<HUD> ().GameOver ();

		// Waits one frame before showing the restart panel.
		yield return null;
		Dependencies.Get<HUD> ().ShowRestartPanel ();
	}

	public IEnumerator RestartGame ()
	{
		// show Ad sometimes
		if (UnityAdsInit.ShowUnityAds)
		{
			var pers = Dependencies.Get<Persistent> ();
			bool distPassed = pers.GetFloat ("best_distance") > 150;
			bool time = (DateTime.Now - lastAdShownAt).TotalSeconds > AdInterval;
			// Pre-increment makes this false on the first restart and true from the second, so at
			// least two runs pass between ads. The counter keeps rising while the time check
			// fails.
			bool levelsPassed = ++levelsPassedSinceAd > 1;

			Debug.Log ("UnityAds: time:" + time + ", levelsPassed: " + levelsPassed + " , distPassed:" + distPassed);
			if (time && levelsPassed)
			{
				lastAdShownAt = DateTime.Now;
				levelsPassedSinceAd = 0;
				Debug.Log("Advertisement.isReady() "+Advertisement.isReady());
				if (Advertisement.isReady ()) {
					Advertisement.Show ();
				}
				// Waits for the ad to finish so the reload happens after it. If no ad was shown,
				// the loop exits at once.
				while (Advertisement.isShowing)
					yield return null;
			}
		}
		yield return null;
		// Reloading the current scene runs Start again for the new session.
		Application.LoadLevel (Application.loadedLevel);
	}

	private void Update ()
	{
		if (!gameOver)
		{
			if (Mathf.Abs (player.transform.position.x) > 6)
			{
				StartCoroutine (GameOver ());
			}
		}

		if (gameOver)
		{
			// Lowers time scale by 0.025 per frame, so it falls from 1 to 0 in 40 frames.
			Time.timeScale = Mathf.Clamp01 (Time.timeScale - 0.025f);
		}

	}
}
