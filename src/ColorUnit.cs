using UnityEngine;

public class ColorUnit : MonoBehaviour
{
    public int i;
    public int j;
    public int index = -1;       //应涂的颜色 -1 = 背景
    public int paintIndex = -1;  //已涂的颜色 -1 = 空

    #region 显示
    // Shows its paint; an empty cell of the selected colour is grey, any other empty cell white.
    public void Refresh()
    {
        var control = GameControl.Instance;
        Color color = Color.white;
        if (paintIndex >= 0)
        {
            color = control.colorlist[paintIndex];
        }
        else if (index >= 0 && index == control.selectedColorIndex)
        {
            color = new Color(0.5f, 0.5f, 0.5f);
        }
        GetComponent<SpriteRenderer>().color = color;
    }
    #endregion
}
