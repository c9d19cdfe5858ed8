// Stand-in for UnityEngine.Random: seeded pseudo-random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _rng = new System.Random();

        public static void InitState(int seed)
        {
            // A seed gives the System.Random sequence, not the numbers that Unity's Random
            // produces for the same seed.
            _rng = new System.Random(seed);
        }

        // From 0 to 1, both included.
        public static float value => (float)(_rng.Next(0, 16777217) / 16777216.0);

        // Max included.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        // Max excluded; min when the range is empty.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
                return _rng.Next(minInclusive, maxExclusive);
            if (maxExclusive == minInclusive)
                return minInclusive;
            return _rng.Next(maxExclusive + 1, minInclusive + 1);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                        return p;
                }
            }
        }
    }
}
