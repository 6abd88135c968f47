// Stand-in for the LoopScrollRect UI list: its cells are its children.
using System.Linq;

namespace UnityEngine.UI
{
    public class LoopScrollRect : Behaviour
    {
        public void ClearCells()
        {
            foreach (Transform cell in transform.Cast<Transform>().ToArray())
                Destroy(cell.gameObject);
        }
    }
}
