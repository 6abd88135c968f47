/*
 * Base for UI scripts that wires buttons to actions, optionally shaking the button's scale on each
 * click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBase : MonoBehaviour
{
    public enum ButtonAniType
    {
        none,
        scale
    }

    #region 绑定按钮
    public void BindButton(Button button, Action action, ButtonAniType aniType = ButtonAniType.scale)
    {
        button.onClick.AddListener(() =>
        {
            if (aniType == ButtonAniType.scale)
            {
                // The shake is started, not waited on, so the action runs during the same click.
                button.transform.DOShakeScale(0.2f, 0.2f, 10, 90);
            }
            action();
        });
    }

    public void BindButton(string name, Action action, ButtonAniType aniType = ButtonAniType.scale)
    {
        BindButton(gameObject.FindChild<Button>(name), action, aniType);
    }
    #endregion
}
