// Stand-in for DOTween (DG.Tweening): the shortcuts and settings the game calls, interpolated for
// real on the engine stand-in's frame loop, with the eases used, delay, loops (yoyo), completion
// callbacks and kill. A tween whose target has been destroyed is killed, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        OutQuart,
        OutBack,
        OutBounce,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        internal float elapsedDelay;
        internal int completedLoops;
        internal bool complete;

        public bool active { get; internal set; } = true;
        public bool playedOnce { get; internal set; }
        // Time within the current loop.
        public float position { get; internal set; }

        internal abstract void Begin();

        internal abstract void Apply(float eased);

        internal void Update(float dt)
        {
            if (!ReferenceEquals(target, null) && target == null)
            {
                active = false;
                return;
            }
            if (!playedOnce)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
                playedOnce = true;
                Begin();
            }
            position += dt;
            while (active && position >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    Apply(Evaluate(loopType == LoopType.Yoyo && completedLoops % 2 == 0 ? 0 : 1));
                    position = duration;
                    complete = true;
                    active = false;
                    onComplete?.Invoke();
                    return;
                }
                position -= duration;
                if (duration <= 0)
                {
                    break;
                }
            }
            float t = duration <= 0 ? 1 : position / duration;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
            {
                t = 1 - t;
            }
            Apply(Evaluate(t));
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return -(float)(Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.OutQuart:
                    return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
                case Ease.OutBounce:
                    return Bounce(t);
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1 / d)
            {
                return n * t * t;
            }
            if (t < 2 / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5 / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        // Called by the engine stand-in once a frame.
        public static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.active && !Engine.Guard(t.target as Component, () => t.Update(t.independentUpdate ? dt : dt * Time.timeScale)))
                {
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int Kill(UnityEngine.Object target)
        {
            List<Tween> killed = tweens.Where(t => t.active && ReferenceEquals(t.target, target)).ToList();
            killed.ForEach(t => t.active = false);
            return killed.Count;
        }

        public static void KillAll()
        {
            tweens.ForEach(t => t.active = false);
            tweens.Clear();
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<Color, Color, ColorOptions>(null, getter, setter, new Color(0, 0, 0, endValue), duration,
                (a, b, t) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t)));
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            float none = 0;
            TweenerCore<float, float, FloatOptions> t = DOTween.To(() => none, v => none = v, 1, delay);
            t.ease = Ease.Linear;
            t.onComplete = callback;
            t.independentUpdate = ignoreTimeScale;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3, Vector3, VectorOptions> Move(Transform target, Func<Vector3, Vector3> end, float duration)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, v => target.localPosition = v,
                default(Vector3), duration, Lerp);
            t.endFrom = end;
            return DOTween.Add(t);
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, start => endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, start => new Vector3(endValue, start.y, start.z), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, start => new Vector3(start.x, endValue, start.z), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = new TweenerCore<Vector3, Vector3, VectorOptions>(target,
                () => target.position, v => target.position = v, default(Vector3), duration, Lerp);
            t.endFrom = start => new Vector3(endValue, start.y, start.z);
            return DOTween.Add(t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v,
                endValue, duration, Lerp));
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(target, () => target.alpha, v => target.alpha = v,
                endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration);
            t.target = target;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // An independent tween runs on unscaled time, whatever Time.timeScale is.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static int CompletedLoops(this Tween t)
        {
            return t.completedLoops;
        }

        public static bool IsComplete(this Tween t)
        {
            return t.complete;
        }

        public static void Kill(this Tween t)
        {
            t.active = false;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> getter;
        private readonly DOSetter<T1> setter;
        private readonly Func<T1, T1, float, T1> lerp;
        private T1 startValue;
        private T1 endValue;
        internal Func<T1, T1> endFrom;

        internal TweenerCore(UnityEngine.Object target, DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration, Func<T1, T1, float, T1> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        // The start value is taken when the tween starts, after its delay.
        internal override void Begin()
        {
            startValue = getter();
            if (endFrom != null)
            {
                endValue = endFrom(startValue);
            }
        }

        internal override void Apply(float eased)
        {
            setter(lerp(startValue, endValue, eased));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }
}
