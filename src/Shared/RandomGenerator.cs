/*
 * Returns a random integer from min to max, both inclusive, drawn from one shared generator.
 */
using System;

namespace Obsalin.Shared
{
    public class RandomGenerator
    {
        private static readonly Random random = new Random();

        public int RandomNumber(int min, int max)
        {
            return random.Next(min, max + 1);
        }
    }
}
