/*
 * Tweens local scale: the in-animation jumps to From and grows to To after Delay, the
 * out-animation returns to From after DelayOut, and both finish with OnDone.
 */
using UnityEngine;
using fenladex.gui;
using DG.Tweening;

public class ScaleInOut : Anim {

  public Vector3 From;
  public Vector3 To;

  public override void StartAnim(InOut inOut)
  {
    if (inOut == InOut.In)
    {
      transform.localScale = From;
      transform.DOScale(To, Duration).SetDelay(Delay).OnComplete(OnDone);
    }
    else
      transform.DOScale(From, Duration).SetDelay(DelayOut).OnComplete(OnDone);
  }
}
