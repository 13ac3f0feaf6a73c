// Stand-in for the DOTween plug-in (DG.Tweening): linear tweens, advanced once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
  public delegate void TweenCallback();

  public static class DOTween
  {
    private static readonly List<Tweener> tweens = new List<Tweener>();

    /// <summary>
    /// Tweens made from now on run on unscaled time.
    /// </summary>
    public static bool defaultTimeScaleIndependent;

    public static void Init()
    {
      tweens.Clear();
    }

    internal static Tweener Add(Tweener tween)
    {
      tweens.Add(tween);
      return tween;
    }

    internal static void Step()
    {
      foreach (Tweener tween in tweens.ToArray())
        if (tween.Step())
          tweens.Remove(tween);
    }

    internal static void Reset()
    {
      tweens.Clear();
      defaultTimeScaleIndependent = false;
    }
  }

  /// <summary>
  /// Moves linearly from the value at its start (after the delay) to the end value.
  /// </summary>
  public class Tweener
  {
    private readonly Object target;
    private readonly float duration;
    private readonly Func<Action<float>> start;
    private readonly bool independent = DOTween.defaultTimeScaleIndependent;
    private Action<float> apply;
    private TweenCallback complete;
    private float delay, elapsed;

    internal Tweener(Object target, float duration, Func<Action<float>> start)
    {
      this.target = target;
      this.duration = duration;
      this.start = start;
    }

    public Tweener SetDelay(float delay)
    {
      this.delay = delay;
      return this;
    }

    public Tweener OnComplete(TweenCallback action)
    {
      complete = action;
      return this;
    }

    /// <summary>
    /// True when the tween is over: completed, or its target destroyed.
    /// </summary>
    internal bool Step()
    {
      if (target == null)
        return true;
      elapsed += independent ? Time.unscaledDeltaTime : Time.deltaTime;
      if (elapsed < delay)
        return false;
      if (apply == null)
        apply = start();
      // Progress is linear in time, whereas DOTween's default ease is OutQuad, so real tweens move
      // fast at first and slow near their end.
      float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
      apply(t);
      if (t < 1)
        return false;
      if (complete != null)
        complete();
      return true;
    }
  }

  public static class ShortcutExtensions
  {
    public static Tweener DOFade(this AudioSource source, float endValue, float duration)
    {
      return DOTween.Add(new Tweener(source, duration, () =>
      {
        float from = source.volume;
        return t => source.volume = Mathf.Lerp(from, endValue, t);
      }));
    }

    public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
    {
      return DOTween.Add(new Tweener(transform, duration, () =>
      {
        Vector3 from = transform.localScale;
        return t => transform.localScale = Vector3.Lerp(from, endValue, t);
      }));
    }

    public static Tweener DOAnchorPosX(this RectTransform rect, float endValue, float duration)
    {
      return DOTween.Add(new Tweener(rect, duration, () =>
      {
        float from = rect.anchoredPosition.x;
        return t => rect.anchoredPosition = new Vector2(Mathf.Lerp(from, endValue, t), rect.anchoredPosition.y);
      }));
    }
  }
}
