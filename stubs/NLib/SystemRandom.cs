// Stand-in for the maker's NLib: SystemRandom, random numbers in a range.
using System;

namespace NLib
{
    public static class SystemRandom
    {
        private static readonly Random s_random = new Random();

        /// <summary>Both ends included.</summary>
        public static int range(int min, int max)
        {
            return s_random.Next(min, max + 1);
        }

        public static float range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }
    }
}
