// Stand-in for Unity's UnityEngine.Input: the host sets the pointer, whether its button is held and the scroll.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static bool mouseHeld;
        static bool wasHeld, down, up;

        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;

        internal static void NextFrame()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }
    }
}
