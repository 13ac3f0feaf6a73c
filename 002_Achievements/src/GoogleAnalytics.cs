/*
 * Wraps the GoogleAnalyticsV3 component behind a static Instance set in Awake. Start opens a
 * session and logs GameStart. The Once variants store a Persistent key as a flag, so a screen or
 * event is sent only while that key is absent.
 */
using UnityEngine;

[RequireComponent(typeof(GoogleAnalyticsV3))]
public class GoogleAnalytics : MonoBehaviour
{
	private GoogleAnalyticsV3 ga;

	public static GoogleAnalytics Instance { get; private set; }

	private void Awake()
	{
		ga = GetComponent<GoogleAnalyticsV3> ();
		Instance = this;
	}

	private void Start()
	{
		ga.StartSession ();
		LogScreen (ScreenID.GameStart);
	}

	#region Screens

	public void LogScreen (ScreenID title, int levelIndex = -1)
	{
		// A negative index adds no suffix; for example, LevelStart with 3 gives "LevelStart_3".
		if (levelIndex < 0)
			LogScreen (title.ToString());
		else
			LogScreen (title.ToString() + "_" + levelIndex);
	}

	public void LogScreenOnce (string title)
	{
		if (Dependencies.Get<Persistent> ().HasKey (title))
			return; // already logged

		LogScreen (title);
		Dependencies.Get<Persistent> ().SetInt (title, 1);
	}

	#endregion
	#region Events
	
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		ga.LogEvent (eventCategory, eventAction, eventLabel, value);
	}

	public void LogEventOnce (string eventCategory, string eventAction, string eventLabel, long value)
	{
		// The four fields are joined without a separator; for example, "Achievement", "Completed",
		// "X", 1 gives "AchievementCompletedX1".
		string uniqueName = eventCategory  + eventAction + eventLabel + value;
		if (Dependencies.Get<Persistent> ().HasKey (uniqueName))
			return; // already logged

		LogEvent (eventCategory, eventAction, eventLabel, value);
		Dependencies.Get<Persistent> ().SetInt (uniqueName, 1);
	}

	#endregion

	public void LogScreen(string title)
	{
		ga.LogScreen (title);
	}

	public void LogException(string exceptionDescription, bool isFatal)
	{
		ga.LogException (exceptionDescription, isFatal);
	}

	public void LogAchievement(string name, int timesAchieved)
	{
		// The number of times achieved is sent as the event value.
		LogEvent ("Achievement", "Completed", name, timesAchieved);
	}

	public enum ScreenID
	{
		MainMenu,
		About,
		LevelStart,
		LevelComplete,
		GameStart,
		QuitGame
	}
}
