// Stands in for Unity's UnityEngine.Random: the shared random source, with Unity's range rules.
namespace UnityEngine
{
    public static class Random
    {
        // value is a whole number of these steps, from 0 up to and including 1.
        private const int ValueSteps = 1 << 24;

        private static readonly System.Random source = new System.Random();

        // 0 to 1, both ends included.
        public static float value
        {
            get
            {
                lock (source)
                {
                    return source.Next(0, ValueSteps + 1) / (float)ValueSteps;
                }
            }
        }

        // Both ends included: any value from min to max inclusive can come out.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            if (t >= 1f)
            {
                return maxInclusive;
            }
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // The top is excluded: min to max - 1. Equal bounds give min; with min above max the
        // result runs from max + 1 to min, so the second argument is still never returned.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            lock (source)
            {
                if (minInclusive < maxExclusive)
                {
                    return (int)source.NextInt64(minInclusive, maxExclusive);
                }
                return (int)source.NextInt64((long)maxExclusive + 1, (long)minInclusive + 1);
            }
        }
    }
}
