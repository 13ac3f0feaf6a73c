/*
 * Averages the frame rate over fixed intervals of real time and writes it, to one decimal, into
 * the GUIText or, when none is set, the TextMesh. Only the GUIText is colour-coded: below 10 red,
 * below 30 yellow, otherwise green. Start disables the script when neither output exists.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
  public GUIText GuiTextfield;
  public TextMesh FPSTextMesh;

  private float timeleft;  // Left time for current interval
  public float UpdateInterval = 0.5f;

  private float accum = 0f; // FPS accumulated over the interval
  private int frames = 0; // Frames drawn over the interval

  void Start()
  {
    if (GuiTextfield == null && FPSTextMesh == null)
    {
      Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
      enabled = false;      
      return;
    }
    timeleft = UpdateInterval;
  }

  void Update()
  {
    timeleft -= Time.unscaledDeltaTime;
    // Each frame adds its rate scaled by timeScale, so slowed game time lowers the figure: 0.02 s
    // at timeScale 1 adds 50, at 0.5 adds 25.
    accum += Time.timeScale / Time.unscaledDeltaTime;
    ++frames;

    if (timeleft <= 0.0)
    {
      float fps = accum / frames;
      string fpsText = System.String.Format("{0:F1}", fps);

      if (GuiTextfield != null)
        GuiTextfield.text = fpsText;
      else
        FPSTextMesh.text = fpsText;

      if (GuiTextfield != null)
      {
        if (fps < 10)
          GuiTextfield.material.color = Color.red;
        else if (fps < 30)
          GuiTextfield.material.color = Color.yellow;
        else
          GuiTextfield.material.color = Color.green;
      }

      timeleft = UpdateInterval;
      accum = 0.0F;
      frames = 0;
    }
  }
}
