// Stands in for DOTween's DG.Tweening.Core (the getter and setter delegates, the typed tweener) and
// DG.Tweening.Core.Surrogates (which the game imports; DOTween keeps its value wrappers there).
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener of one value type: reads the start through the getter, writes through the setter.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float e)
        {
            setter(lerp(startValue, endValue, e));
        }
    }
}

namespace DG.Tweening.Core.Surrogates
{
    /// <summary>A Vector3 held by reference, as DOTween's surrogate wrappers are.</summary>
    public struct Vector3Wrapper
    {
        public Vector3 value;

        public Vector3Wrapper(Vector3 value)
        {
            this.value = value;
        }

        public static implicit operator Vector3(Vector3Wrapper v)
        {
            return v.value;
        }

        public static implicit operator Vector3Wrapper(Vector3 v)
        {
            return new Vector3Wrapper(v);
        }
    }
}
