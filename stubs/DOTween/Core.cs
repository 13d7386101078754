// Stands in for DOTween's DG.Tweening.Core (the getter and setter delegates, the typed tweener) and
// DG.Tweening.Core.Surrogates (which the game imports; DOTween keeps its value wrappers there).
using System;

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
    // src names the namespace in a using
    public struct Vector3Wrapper
    {
    }
}
