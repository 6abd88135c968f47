// Stand-in for Unity's UnityEngine.Canvas: marks a UI root.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
