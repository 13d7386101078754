// Stands in for DOTween's DOTween class: creates generic tweens, kills or completes them by target,
// and runs every live tween once a frame on Engine.LateStep (a tween whose target object was
// destroyed is killed; an exception in a tween is logged and kills that tween).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
        }

        /// <summary>Completes the tweens of the target, firing their OnComplete; returns how many.</summary>
        public static int Complete(object target)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && !t.completed && ReferenceEquals(t.target, target))
                {
                    t.CompleteNow();
                    n++;
                }
            }
            return n;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                Engine.LateStep += Update;
            }
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.active = false;
                    continue;
                }
                try
                {
                    t.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}
