// Stand-in for the Unity engine's frame clock. The code reads time and deltaTime; the host, here
// the example or a test, moves the clock on one frame at a time with AdvanceFrame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static void AdvanceFrame(float delta)
        {
            deltaTime = delta;
            time += delta;
        }
    }
}
