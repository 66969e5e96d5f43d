// Stand-in for the DOTween library (DG.Tweening), which no registry here serves: a small working
// replacement for the calls the scripts make. Tweens take their start value when they start, move
// frame by frame on scaled time (unscaled after SetUpdate(true)), end exactly at the end value and
// then call OnComplete. An object of their own, kept across scenes, drives them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal Ease ease;
        internal bool unscaled;
        internal Action onStart, onComplete;

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener OnStart(Action action) { onStart = action; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }

        /// <summary>Advances one frame; returns false once finished or its target is destroyed.</summary>
        internal bool Advance()
        {
            if ((object)target != null && target == null) return false;
            if (apply == null)
            {
                apply = begin();
                onStart?.Invoke();
            }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(ease == Ease.Linear ? k : k * (2 - k));
            if (k < 1) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public class DOTween : MonoBehaviour
    {
        static DOTween driver;
        readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return Play(null, duration, () =>
            {
                int from = getter();
                return k => setter((int)Math.Round(Lerp(from, endValue, k)));
            });
        }

        internal static Tweener Play(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]").AddComponent<DOTween>();
                DontDestroyOnLoad(driver);
            }
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            driver.tweens.Add(tween);
            return tween;
        }

        internal static float Lerp(float from, float to, float k)
        {
            return k >= 1 ? to : from + (to - from) * k;
        }

        void Update()
        {
            foreach (var tween in new List<Tweener>(tweens))
                if (!tween.Advance()) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Play(target, duration, () =>
            {
                var from = target.anchoredPosition;
                return k => target.anchoredPosition = new Vector2(DOTween.Lerp(from.x, endValue.x, k), DOTween.Lerp(from.y, endValue.y, k));
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Play(target, duration, () =>
            {
                var from = target.color;
                return k => target.color = new Color(DOTween.Lerp(from.r, endValue.r, k), DOTween.Lerp(from.g, endValue.g, k),
                    DOTween.Lerp(from.b, endValue.b, k), DOTween.Lerp(from.a, endValue.a, k));
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(target, duration, () =>
            {
                float from = target.localPosition.y;
                return k => target.localPosition = new Vector3(target.localPosition.x, DOTween.Lerp(from, endValue, k), target.localPosition.z);
            });
        }
    }
}
