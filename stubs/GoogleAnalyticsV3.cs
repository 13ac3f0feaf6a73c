// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): prints each hit that it would send, one line each.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
  public void StartSession() { Hit("session start"); }
  public void LogScreen(string title) { Hit("screen " + title); }
  public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { Hit("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value); }
  public void LogException(string exceptionDescription, bool isFatal) { Hit("exception " + exceptionDescription + (isFatal ? " (fatal)" : "")); }

  private static void Hit(string hit)
  {
    System.Console.WriteLine("Analytics hit: " + hit);
  }
}
