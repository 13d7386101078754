// Stands in for DOTween's Tween and Tweener: a value moved over the stand-in's time with DOTween's
// default ease and an OnComplete callback, advanced once a frame by DOTween's runner on Engine.LateStep.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode
    {
        /// <summary>The shortest way to the end rotation.</summary>
        Fast
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal TweenCallback onComplete;

        /// <summary>Reads the start value (when the tween first runs).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at eased position e (0 start, 1 end).</summary>
        internal abstract void Apply(float e);

        internal void Step(float dt)
        {
            if (!active || completed)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            if (Render())
                Finish();
        }

        /// <summary>Applies the value for the elapsed time; true when the tween has ended.</summary>
        bool Render()
        {
            if (duration <= 0f || elapsed >= duration - 1e-4f)
            {
                Apply(1f);
                return true;
            }
            float t = elapsed / duration;
            // OutQuad, DOTween's default ease.
            Apply(t * (2f - t));
            return false;
        }

        void Finish()
        {
            completed = true;
            active = false;
            onComplete?.Invoke();
        }

        /// <summary>Jumps to the end and fires OnComplete.</summary>
        internal void CompleteNow()
        {
            if (!active || completed)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = duration;
            Render();
            Finish();
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>The chain settings: each returns the tween it was given.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
