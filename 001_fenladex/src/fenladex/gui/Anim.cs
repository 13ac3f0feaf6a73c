using UnityEngine;

namespace fenladex.gui
{
  /// <summary>
  /// An in or out animation of a UI element. Delay comes before In, DelayOut before Out, and Done
  /// is raised when either ends.
  /// </summary>
  public abstract class Anim : MonoBehaviour
  {
    public enum InOut { In, Out }

    protected const float Duration = 0.3f;

    public float Delay;
    public float DelayOut;

    public event System.Action Done;

    public abstract void StartAnim(InOut inOut);

    protected void OnDone()
    {
      if (Done != null)
        Done();
    }
  }
}
