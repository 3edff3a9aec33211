// Stand-in for UnityEngine (Unity engine): Random, backed by System.Random so a seed repeats a run.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_Seed = Environment.TickCount;
        private static System.Random s_Rng = new System.Random(s_Seed);

        public static int seed { get => s_Seed; set => InitState(value); }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        // [min, max): max is excluded; when max <= min, min is returned.
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);

        // [min, max]: both ends included.
        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);

        public static float value => (float)s_Rng.NextDouble();

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Rng.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(s_Rng.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
