// Replacement for DOTween: only Transform.DOScale and SetEase, which the game scripts call. The tweens
// really animate over the engine's frames, driven by a MonoBehaviour on a "[DOTween]" object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Only two eases exist here, while DOTween has many; OutQuad is the default, as in DOTween.
/// </summary>
public enum Ease { OutQuad, OutBack }

public class Tween
{
    internal Transform target;
    internal Vector3 from, to;
    internal float duration, elapsed;
    internal Ease ease = Ease.OutQuad;

    internal bool Advance()
    {
        if (!target) return false;
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / duration), s = t - 1f;
        target.localScale = from + (to - from) * (ease == Ease.OutBack ? s * s * (2.70158f * s + 1.70158f) + 1f : t * (2f - t));
        return t < 1f;
    }
}

public static class ShortcutExtensions
{
    public static Tween DOScale(this Transform target, float endValue, float duration)
    {
        Tween tween = new Tween { target = target, from = target.localScale, to = Vector3.one * endValue, duration = duration };
        DOTweenComponent.Add(tween);
        return tween;
    }
}

public static class TweenSettingsExtensions
{
    public static Tween SetEase(this Tween tween, Ease ease)
    {
        tween.ease = ease;
        return tween;
    }
}

internal class DOTweenComponent : MonoBehaviour
{
    private static DOTweenComponent instance;
    private readonly List<Tween> tweens = new();

    internal static void Add(Tween tween)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<DOTweenComponent>();
        }
        instance.tweens.Add(tween);
    }

    private void Update() => tweens.RemoveAll(tween => !tween.Advance());
}
