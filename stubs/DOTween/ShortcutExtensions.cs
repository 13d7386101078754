// Stands in for DOTween's shortcut extensions on Transform: tweens of position, scale and rotation
// that target the Transform, so DOKill and DOComplete find them and they die with their object.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The stub's DOMove takes no snapping argument, unlike DOTween's DOMove, whose optional
    /// snapping flag rounds the moved values to whole numbers.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, false, 1, endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return Axis(target, false, 2, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, true, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, true, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return Axis(target, true, 2, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// The stub ignores mode and always turns the shortest way between the two rotations, which
        /// is how DOTween turns for RotateMode.Fast, the only mode declared here.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new TweenerCore<Quaternion>(() => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration, Slerp)).SetTarget(target);
        }

        /// <summary>Sends the target's tweens to their end, firing OnComplete; returns how many.</summary>
        public static int DOComplete(this Component target)
        {
            return DOTween.Complete(target);
        }

        /// <summary>Moves one axis of the (local) position, leaving the others as they are each frame.</summary>
        static Tweener Axis(Transform target, bool local, int axis, float endValue, float duration)
        {
            return DOTween.To(
                () => (local ? target.localPosition : target.position)[axis],
                x =>
                {
                    Vector3 p = local ? target.localPosition : target.position;
                    p[axis] = x;
                    if (local)
                        target.localPosition = p;
                    else
                        target.position = p;
                },
                endValue, duration).SetTarget(target);
        }

        /// <summary>Spherical interpolation the short way round (t may overshoot 0..1).</summary>
        static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float dot = Quaternion.Dot(a, b);
            if (dot < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            float wa, wb;
            if (dot > 0.9995f)
            {
                wa = 1f - t;
                wb = t;
            }
            else
            {
                float theta = (float)System.Math.Acos(dot);
                float sin = (float)System.Math.Sin(theta);
                wa = (float)System.Math.Sin((1f - t) * theta) / sin;
                wb = (float)System.Math.Sin(t * theta) / sin;
            }
            var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            return q.normalized;
        }
    }
}
