// Stand-in for Unity's UnityEngine.Camera: orthographic, centred on its position. Render is the renderer stand-in: it draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public void Render()
        {
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return (position - transform.position) * PixelsPerUnit + new Vector3(Screen.width / 2f, Screen.height / 2f);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return (position - new Vector3(Screen.width / 2f, Screen.height / 2f)) * (1 / PixelsPerUnit) + transform.position;
        }
    }
}
