// Stands in for Unity's UnityEngine.Bounds: an axis-aligned box from its centre and size.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Holds a centre and half the size, with size read and written as twice that half. Unity's
    /// center, extents, min, max, Contains and Encapsulate members are absent here.
    /// </summary>
    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 centerValue;
        private Vector3 extentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            centerValue = center;
            extentsValue = size * 0.5f;
        }

        // Full size: twice extents.
        public Vector3 size
        {
            get { return extentsValue * 2f; }
            set { extentsValue = value * 0.5f; }
        }

        // Approximate, through Vector3's ==.
        public static bool operator ==(Bounds lhs, Bounds rhs)
        {
            return lhs.centerValue == rhs.centerValue && lhs.extentsValue == rhs.extentsValue;
        }

        public static bool operator !=(Bounds lhs, Bounds rhs)
        {
            return !(lhs == rhs);
        }

        // Equals is exact, unlike ==.
        public bool Equals(Bounds other)
        {
            return centerValue.Equals(other.centerValue) && extentsValue.Equals(other.extentsValue);
        }

        public override bool Equals(object other)
        {
            return other is Bounds b && Equals(b);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(centerValue, extentsValue);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", centerValue, extentsValue);
        }
    }
}
