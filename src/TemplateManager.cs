/*
 * Hands out parsed template tables by row type, keeping each in a static dictionary so every
 * caller shares one instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TemplateManager
{
    static Dictionary<Type, object> datas = new Dictionary<Type, object>();

    #region 读取配置表
    // Each table is read once from Resources/<type name>.
    public static TemplateData<T> GetTemplateData<T>() where T : new()
    {
        if (!datas.TryGetValue(typeof(T), out object data))
        {
            data = new TemplateData<T>(Resources.Load<TextAsset>(typeof(T).Name).text);
            datas[typeof(T)] = data;
        }
        // The cast holds because only a TemplateData<T> is ever stored under typeof(T).
        return (TemplateData<T>)data;
    }
    #endregion
}
