using UnityEngine;
using UnityEngine.UI;

public class ChangeEaserTip : MonoBehaviour
{
    #region 更换橡皮擦提示图
    // n is the number of erasures left; the art is Resources/EraserTip/<n>.
    public void ChangeEaserTipSprite(int n)
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("EraserTip/" + n);
    }
    #endregion
}
