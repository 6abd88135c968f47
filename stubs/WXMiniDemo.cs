// Stand-in for the SDK's WeChat mini-program icon: each call prints one line.
using UnityEngine;

public class WXMiniDemo
{
    public static WXMiniDemo Instance = new WXMiniDemo();

    public void HideIcon() => Debug.Log("WeChat: icon hidden");
}
