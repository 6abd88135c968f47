// Stand-in for Unity UI's UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
