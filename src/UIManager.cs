using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager
{
    public static Camera uiCamera;
    static Dictionary<Type, PanelLogic> panels = new Dictionary<Type, PanelLogic>();

    #region 获取面板
    // A panel is made from its view the first time and stays hidden until it is shown.
    public static T GetPanelScript<T>() where T : PanelLogic
    {
        if (!panels.TryGetValue(typeof(T), out PanelLogic panel))
        {
            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(typeof(T).Name));
            go.SetActive(false);
            panel = go.GetComponent<T>();
            panels[typeof(T)] = panel;
        }
        return (T)panel;
    }
    #endregion
}
