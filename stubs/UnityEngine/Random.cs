// Stand-in for Unity's Random: integer ranges from one generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? s_random.Next(minInclusive, maxExclusive) : minInclusive;
    }
}
