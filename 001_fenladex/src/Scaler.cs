/*
 * Drives local scale, and optionally material alpha, from curves over Duration seconds, then
 * disables itself; Restart rewinds it and turns it back on.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {

  public AnimationCurve ScaleCurve; // where 1 = full, means 1.0f = 100%
  public AnimationCurve FadeCurve; // where 1 = full
  public float Duration = 1.0f;
  public bool Fade = true; // will apply FadeCurve

  private float time = 0.0f;

  public void Restart()
  {
    enabled = true;
    time = 0;
  }

  void Update()
  {        
    time += Time.deltaTime;
    float timeNormalized = Mathf.Clamp01(time / Duration);
    // The frame that reaches the end still applies the curves at exactly 1: with Duration 1 and
    // time 1.02, the value clamps to 1.
    if (timeNormalized >= 1.0f)
    {
      this.enabled = false;
    }

    transform.localScale = Vector3.one * ScaleCurve.Evaluate(timeNormalized);
    if (Fade)
    {
      Color col = GetComponent<Renderer>().material.color;
      col.a = FadeCurve.Evaluate(timeNormalized);
      GetComponent<Renderer>().material.color = col;
    }
  }


}
