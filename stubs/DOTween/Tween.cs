// Stands in for DOTween's Tween and Tweener: a value moved over the stand-in's time with an ease,
// loops, a delay and callbacks, advanced once a frame by DOTween's runner on Engine.LateStep.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        /// <summary>The shortest way to the end rotation.</summary>
        Fast,
        /// <summary>Each Euler angle moves straight to its end value, even past 360.</summary>
        FastBeyond360
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float delayElapsed;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool independentUpdate;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        /// <summary>Reads the start value (when the tween first runs, after its delay).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at eased position e (0 start, 1 end; may overshoot).</summary>
        internal abstract void Apply(float e);

        internal void Step(float dt)
        {
            if (!active || !playing || completed)
                return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                    return;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            bool done = Render();
            onUpdate?.Invoke();
            if (done)
                Finish();
        }

        /// <summary>Applies the value for the elapsed time; true when the last loop has ended.</summary>
        bool Render()
        {
            if (loops >= 0 && (duration <= 0f || elapsed >= duration * loops - 1e-4f))
            {
                int last = System.Math.Max(loops, 1) - 1;
                Apply(loopType == LoopType.Yoyo && last % 2 == 1 ? 0f : 1f);
                return true;
            }
            int loop = (int)(elapsed / duration);
            float t = (elapsed - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            Apply(Evaluate(ease, t));
            return false;
        }

        void Finish()
        {
            completed = true;
            if (autoKill)
                active = false;
            onComplete?.Invoke();
        }

        /// <summary>Jumps to the end and fires OnComplete (a tween that loops forever is left alone).</summary>
        internal void CompleteNow()
        {
            if (!active || completed || loops < 0)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            delayElapsed = delay;
            elapsed = duration * System.Math.Max(loops, 1);
            Render();
            onUpdate?.Invoke();
            Finish();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                default:
                    // OutQuad, DOTween's default ease.
                    return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>The chain settings: each returns the tween it was given.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            return t;
        }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>true: runs on unscaled time, ignoring Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>The controls of a running tween.</summary>
    public static class TweenExtensions
    {
        public static void Play(this Tween t)
        {
            t.playing = true;
        }

        public static void Pause(this Tween t)
        {
            t.playing = false;
        }

        public static void Complete(this Tween t)
        {
            t.CompleteNow();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete)
                t.CompleteNow();
            t.active = false;
        }
    }
}
