// Stand-in for DOTween: fades advance as the engine's frame loop calls ManualUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public class Tween
{
  internal Action onComplete;
  public void OnComplete(Action action) => onComplete = action;
}

public static class DOTween
{
  private static List<Func<float, bool>> _tweens = new();

  public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
  {
    Tween tween = new();
    float from = target.alpha, elapsed = 0;
    _tweens.Add(deltaTime =>
    {
      elapsed = Math.Min(elapsed + deltaTime, duration);
      target.alpha = from + (endValue - from) * elapsed / duration;
      if (elapsed == duration) tween.onComplete?.Invoke();
      return elapsed == duration;
    });
    return tween;
  }

  // Walks a copy, since a finishing tween may start another.
  public static void ManualUpdate(float deltaTime)
  {
    foreach (Func<float, bool> tween in _tweens.ToArray())
      if (tween(deltaTime)) _tweens.Remove(tween);
  }

  public static void KillAll() => _tweens.Clear();
}
