// Stand-in for Unity's UnityEngine.SpriteRenderer: the colour a scene object is shown in.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}
