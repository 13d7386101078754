// Stands in for Unity's UnityEngine.Rect: a 2D rectangle from its corner (x, y) and its size.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float xMinValue;
        private float yMinValue;
        private float widthValue;
        private float heightValue;

        public Rect(float x, float y, float width, float height)
        {
            xMinValue = x;
            yMinValue = y;
            widthValue = width;
            heightValue = height;
        }

        public float x
        {
            get { return xMinValue; }
            set { xMinValue = value; }
        }

        public float y
        {
            get { return yMinValue; }
            set { yMinValue = value; }
        }

        public float width
        {
            get { return widthValue; }
            set { widthValue = value; }
        }

        public float height
        {
            get { return heightValue; }
            set { heightValue = value; }
        }

        // Exact, unlike the vectors' ==.
        public static bool operator ==(Rect lhs, Rect rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Rect lhs, Rect rhs)
        {
            return !lhs.Equals(rhs);
        }

        public bool Equals(Rect other)
        {
            return xMinValue.Equals(other.xMinValue) && yMinValue.Equals(other.yMinValue)
                && widthValue.Equals(other.widthValue) && heightValue.Equals(other.heightValue);
        }

        public override bool Equals(object other)
        {
            return other is Rect r && Equals(r);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(xMinValue, yMinValue, widthValue, heightValue);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
