/*
 * Depth-first search by name through a GameObject's children, a typed wrapper around it, and a
 * string-to-int shortcut.
 */
using UnityEngine;

public static class Extension
{
    #region 查找子物体
    // Searches all descendants, inactive ones too.
    public static GameObject FindChild(this GameObject go, string name)
    {
        // A child's whole subtree is searched before its later siblings, so a deep match in an
        // earlier child wins over a later direct child.
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.name == name)
                return child.gameObject;
            GameObject found = child.gameObject.FindChild(name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject child = go.FindChild(name);
        return child == null ? null : child.GetComponent<T>();
    }
    #endregion

    #region 字符串
    public static int IntParse(this string value)
    {
        return int.Parse(value);
    }
    #endregion
}
