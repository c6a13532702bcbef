using System;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Seedable random source for the particle emitters. The same seed gives the same sequence.
    /// </summary>
    public class SimpleRNG
    {
        private Random random = new Random(0);

        public void SetSeed(uint seed)
        {
            random = new Random((int)seed);
        }

        /// <summary>
        /// A value in [0, 1).
        /// </summary>
        public double GetUniform()
        {
            return random.NextDouble();
        }
    }
}
