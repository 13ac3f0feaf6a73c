/*
 * Counts scaled game time unless paused, registers itself with Dependencies in Awake, and formats
 * times as mm:ss.
 */
using UnityEngine;
using fenladex;

public class StopWatch : MonoBehaviour {

  private float time = 0;
  private bool paused = false;

  void Awake() 
  {
    Dependencies.Set(this);
  }

  void Start() 
  {
    time = 0;  
    paused = false;
  }

  void Update() 
  {
    if (!paused)
      time += Time.deltaTime;
  }

  public int TimeSinceStart 
  {
    get { return Mathf.FloorToInt(time); }
  }

  public void Pause()
  {
    paused = true;
  }

  public void Resume()
  {
    paused = false;
  }

  public string TimeFormatted 
  {
    get 
    {
      return FormatTime(time);
    }
  }

  public static string FormatTime(float time) 
  {
    if (time < 0)
      return "-";

    // 125.7 s gives 2 and 5, shown as "02:05"; minutes are not capped at 59, so 3600 s shows
    // "60:00".
    int minutes = Mathf.FloorToInt(time / 60.0f);
    int seconds = Mathf.FloorToInt(time % 60.0f);
    return AddZero(minutes) + ":" + AddZero(seconds);
  }

  public static string AddZero(int i)
  {
    return (i < 10) ? "0" + i : "" + i;
  }

}
