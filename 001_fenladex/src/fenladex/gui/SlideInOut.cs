using UnityEngine;
using DG.Tweening;

namespace fenladex.gui
{
  /// <summary>
  /// Slides anchoredPosition.x between x + From (out) and x (in), x being the position at the first
  /// StartAnim.
  /// </summary>
  public class SlideInOut : Anim
  {
    public float From;

    private bool hasX = false;
    private float x;

    public override void StartAnim(InOut inOut)
    {
      RectTransform rect = GetComponent<RectTransform>();
      if (!hasX)
      {
        x = rect.anchoredPosition.x;
        hasX = true;
      }

      if (inOut == InOut.In)
      {
        rect.anchoredPosition = new Vector2(x + From, rect.anchoredPosition.y);
        rect.DOAnchorPosX(x, Duration).SetDelay(Delay).OnComplete(OnDone);
      }
      else
        rect.DOAnchorPosX(x + From, Duration).SetDelay(DelayOut).OnComplete(OnDone);
    }
  }
}
