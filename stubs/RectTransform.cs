// Stand-in for Unity's UnityEngine.RectTransform: a UI object's size and place; its rect is the screen.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 anchoredPosition3D;
        public Rect rect => new Rect(0, 0, Screen.width, Screen.height);
    }
}
