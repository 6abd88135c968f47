// Stand-in for Unity's UnityEngine.TextAsset: a text file under Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}
