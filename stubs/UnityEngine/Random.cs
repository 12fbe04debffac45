// Part of the Unity engine stand-in: Random, as Unity defines it (seedable through `seed`, as Unity 4).
namespace UnityEngine
{
    /// <summary>
    /// Random numbers from one seedable generator.
    /// </summary>
    public sealed partial class Random
    {
        private static int s_Seed = System.Environment.TickCount;
        private static System.Random s_Generator = new System.Random(s_Seed);

        /// <summary>
        /// The generator's seed; setting it restarts the sequence (host-facing for repeatable runs).
        /// </summary>
        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Generator = new System.Random(value);
            }
        }

        /// <summary>
        /// A number in [0, 1].
        /// </summary>
        public static float value
        {
            get { return (float)s_Generator.NextDouble(); }
        }

        /// <summary>
        /// An integer in [min, max) (min when max is not above it).
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? s_Generator.Next(min, max) : min;
        }

        /// <summary>
        /// A float in [min, max].
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
