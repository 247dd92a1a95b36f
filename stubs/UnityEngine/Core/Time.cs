// Stand-in for the Unity engine: Time (simulated clock advanced by the host's fixed step)
namespace UnityEngine
{
    /// <summary>
    /// Moves only by host steps: smoothDeltaTime equals deltaTime, realtimeSinceStartup sums the
    /// unscaled steps, and a negative timeScale is refused.
    /// </summary>
    public static class Time
    {
        internal static float s_time, s_unscaled, s_delta, s_unscaledDelta, s_levelStart;
        static float s_scale = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            s_unscaledDelta = step; s_unscaled += step;
            s_delta = step * s_scale; s_time += s_delta;
        }
        internal static void Reset()
        {
            s_time = s_unscaled = s_delta = s_unscaledDelta = s_levelStart = 0f;
            s_scale = 1f; frameCount = 0;
        }
        internal static void LevelLoaded() => s_levelStart = s_unscaled;

        public static float deltaTime => s_delta;
        public static float time => s_time;
        public static float unscaledDeltaTime => s_unscaledDelta;
        public static float realtimeSinceStartup => s_unscaled;
        public static float timeSinceLevelLoad => s_unscaled - s_levelStart;
        public static float smoothDeltaTime => s_delta;
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => s_scale;
            set { if (value < 0f) Debug.LogError("Time.timeScale can't be negative"); else s_scale = value; }
        }
    }
}
