// Stand-in for Unity UI's UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
