// Stand-in for Unity's Random (UnityEngine core module): Range for ints (max exclusive) and floats (max inclusive)
// and insideUnitSphere, drawn from .NET's shared random generator.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random Generator => System.Random.Shared;

        // A whole number from min up to, not including, max (min when both are equal).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return Generator.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive)
                return minInclusive;
            // reversed bounds: from max (excluded) up to min (included)
            return maxExclusive + 1 + Generator.Next(minInclusive - maxExclusive);
        }

        // A number from min to max, both included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = (float)(Generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // A point inside (or on) the sphere of radius 1, every point equally likely.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                        return p;
                }
            }
        }
    }
}
