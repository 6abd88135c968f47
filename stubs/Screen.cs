// Stand-in for Unity's UnityEngine.Screen: a 480 x 854 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public const int width = 480;
        public const int height = 854;
    }
}
