// Stand-in for Unity's UnityEngine.RenderTexture: what a camera renders into.
namespace UnityEngine
{
    public class RenderTexture : Texture2D
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }
    }
}
