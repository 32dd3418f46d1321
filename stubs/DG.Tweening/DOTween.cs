// Replacement for DOTween: only Transform.DOScale and SetEase, which the game scripts call. The tweens
// really animate over the engine's frames, driven by a MonoBehaviour on a "[DOTween]" object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack }

    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;

        // Advances one frame; false once the tween is complete or its target is gone.
        internal bool Advance(float deltaTime)
        {
            if (!target) return false;
            elapsed += deltaTime;
            float t = Math.Min(1f, elapsed / duration);
            target.localScale = from + (to - from) * Evaluate(t);
            return t < 1f;
        }

        private float Evaluate(float t)
        {
            const float overshoot = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack: t -= 1f; return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Tweener tween = new Tweener { target = target, from = target.localScale, to = Vector3.one * endValue, duration = duration };
            DOTweenComponent.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        private readonly List<Tween> tweens = new List<Tween>();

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

        private void Update()
        {
            tweens.RemoveAll(tween => !tween.Advance(Time.deltaTime));
        }
    }
}
