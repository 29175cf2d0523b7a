// Working replacement of the DOTween tween library (namespace DG.Tweening), with only the members
// the game calls. Each tween changes its value frame by frame over its duration with its ease; the
// stand-in engine ticks them once a frame with the scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutExpo }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object _target;
        internal float _duration;
        internal float _elapsed;
        internal int _loops = 1;
        internal int _loopsDone;
        internal Ease _ease = Ease.OutQuad;
        internal bool _killed;
        internal TweenCallback _onComplete;
        internal Action<float> _apply;
        internal Action _restart;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                default: return -t * (t - 2);
            }
        }

        /// <summary>Moves the tween on by dt; returns true once it has ended.</summary>
        internal bool Advance(float dt)
        {
            UnityEngine.Object unityTarget = _target as UnityEngine.Object;
            if (_killed || (!ReferenceEquals(unityTarget, null) && !unityTarget)) return true;
            _elapsed += dt;
            float t = _duration <= 0 ? 1 : Math.Min(1, _elapsed / _duration);
            _apply(Evaluate(_ease, t));
            if (t < 1) return false;
            if (_loops < 0 || ++_loopsDone < _loops)
            {
                _elapsed = 0;
                if (_restart != null) _restart();
                return false;
            }
            _killed = true;
            if (_onComplete != null) _onComplete();
            return true;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();

        internal static Tweener To(object target, float duration, Action<float> apply, Action restart = null)
        {
            Tweener t = new Tweener { _target = target, _duration = duration, _apply = apply, _restart = restart };
            _tweens.Add(t);
            return t;
        }

        internal static int Kill(object target)
        {
            int count = 0;
            foreach (Tween t in _tweens)
                if (t._target == target && !t._killed) { t._killed = true; count++; }
            return count;
        }

        /// <summary>Called by the stand-in engine once a frame.</summary>
        public static void Tick(float dt)
        {
            foreach (Tween t in _tweens.ToArray())
                if (t.Advance(dt)) _tweens.Remove(t);
        }

        public static void KillAll() { _tweens.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t._ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t._loops = loops; return t; }
        /// <summary>
        /// The argument is ignored here. In DOTween, SetAutoKill(false) keeps a finished tween
        /// alive so it can be replayed. In this stub every tween is marked killed and dropped from
        /// the list once its last loop ends.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t._onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return DOTween.To(target, duration, e => target.position = Vector3.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.localRotation, to = Quaternion.Euler(endValue);
            return DOTween.To(target, duration, e => target.localRotation = Quaternion.Slerp(from, to, e));
        }

        /// <summary>Adds its share of the move to whatever the position is, so it blends with other moves.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            float applied = 0;
            return DOTween.To(target, duration, e =>
            {
                target.localPosition += byValue * (e - applied);
                applied = e;
            }, () => applied = 0);
        }

        public static int DOKill(this Transform target) { return DOTween.Kill(target); }

        /// <summary>Types the text out from the start.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return DOTween.To(target, duration, e => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * e)));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTween.To(target, duration, e =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * e;
                target.color = c;
            });
        }
    }
}
