// Stands in for HOTween (Holoville.HOTween): HOTween.To moves named properties or fields of a target
// (float, Vector2, Vector3, Color) to their end values over the stand-in's time, with loops
// (-1 forever; Restart) and an ease. Runs on Engine.LateStep; HOTween.Kill stops a target's
// tweens, and a tween whose target object was destroyed stops.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum LoopType
    {
        Restart
    }

    public enum EaseType
    {
        Linear,
        EaseOutQuad
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool hooked;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            if (!hooked)
            {
                hooked = true;
                Engine.LateStep += Update;
            }
            tweens.Add(t);
            return t;
        }

        /// <summary>Stops every tween of the target; returns how many.</summary>
        public static int Kill(object target)
        {
            int n = 0;
            foreach (Tweener t in tweens)
            {
                if (!t.done && ReferenceEquals(t.target, target))
                {
                    t.done = true;
                    n++;
                }
            }
            tweens.RemoveAll(t => t.done);
            return n;
        }

        static void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.done)
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.done = true;
                    continue;
                }
                try
                {
                    t.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.done = true;
                }
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    /// <summary>What a tween moves and how: properties with end values, loops and ease.</summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal int loops = 1;
        internal EaseType ease = EaseType.EaseOutQuad;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        /// <summary>loops -1 repeats forever.</summary>
        public TweenParms Loops(int loops, LoopType loopType)
        {
            // The stub ignores loopType, so every loop restarts from the start value. HOTween does
            // the same for LoopType.Restart, the only type declared here, but it also offers types
            // such as Yoyo.
            this.loops = loops == 0 ? 1 : loops;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }
    }

    public class Tweener
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal readonly object target;
        internal bool done;
        readonly float duration;
        readonly TweenParms parms;
        readonly List<Channel> channels = new List<Channel>();
        float elapsed;
        bool started;

        /// <summary>One property or field moving from its start value to its end value.</summary>
        sealed class Channel
        {
            public Func<object> get;
            public Action<object> set;
            public object from;
            public object to;
        }

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            foreach (KeyValuePair<string, object> p in parms.props)
                channels.Add(Bind(target, p.Key, p.Value));
        }

        static Channel Bind(object target, string name, object endValue)
        {
            Type type = target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo prop = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (prop != null && prop.CanRead && prop.CanWrite)
                    return new Channel { get = () => prop.GetValue(target), set = v => prop.SetValue(target, v), to = endValue };
                FieldInfo field = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return new Channel { get = () => field.GetValue(target), set = v => field.SetValue(target, v), to = endValue };
            }
            throw new ArgumentException("HOTween: " + type.Name + " has no property or field named " + name);
        }

        internal void Step(float dt)
        {
            if (!started)
            {
                started = true;
                foreach (Channel c in channels)
                    c.from = c.get();
            }
            elapsed += dt;
            int loops = parms.loops;
            float t;
            if (loops > 0 && (duration <= 0f || elapsed >= duration * loops - 1e-4f))
            {
                t = 1f;
                done = true;
            }
            else
            {
                int loop = (int)(elapsed / duration);
                t = (elapsed - loop * duration) / duration;
            }
            float e = Evaluate(parms.ease, t);
            foreach (Channel c in channels)
                c.set(Lerp(c.from, c.to, e));
        }

        static float Evaluate(EaseType ease, float t)
        {
            return ease == EaseType.Linear ? t : t * (2f - t);
        }

        static object Lerp(object from, object to, float e)
        {
            switch (from)
            {
                case float a:
                    return a + (Convert.ToSingle(to) - a) * e;
                case Vector3 a:
                    return a + ((Vector3)to - a) * e;
                case Vector2 a:
                    return a + ((Vector2)to - a) * e;
                case Color a:
                    return a + ((Color)to - a) * e;
                // Only float, Vector3, Vector2 and Color values can be moved in this stub, while
                // HOTween also tweens ints, quaternions, rects and other types. Any other type
                // throws on the first frame; Update catches it, logs it and stops that tween.
                default:
                    throw new NotSupportedException("HOTween: cannot tween a " + from?.GetType().Name);
            }
        }
    }
}
