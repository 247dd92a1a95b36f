// Stand-in for the Unity engine: Random (seedable)
namespace UnityEngine
{
    /// <summary>
    /// One System.Random serves every call, and InitState replaces it with a seeded one.
    /// </summary>
    public static class Random
    {
        static System.Random s_rng = new System.Random();
        public static void InitState(int seed) { s_rng = new System.Random(seed); }
        public static float value => (float)(s_rng.Next(0, 16777217) / 16777216.0);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => max <= min ? min : min + s_rng.Next(max - min);
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
