// Stand-in for Unity's UnityEngine.Time: 0.02 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        public const float deltaTime = 0.02f;
    }
}
