// Stand-in for Unity's UnityEngine.WaitForEndOfFrame: a coroutine goes on in the frame's coroutine step.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
