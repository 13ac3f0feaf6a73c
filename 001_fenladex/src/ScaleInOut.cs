using UnityEngine;
using fenladex.gui;
using DG.Tweening;

public class ScaleInOut : Anim {

  public Vector3 From;
  public Vector3 To;

  public override void StartAnim(InOut inOut)
  {
  }
}
