// Stand-in for the SDK's gift icon: each call prints one line.
using UnityEngine;

public class GiftControl
{
    public static GiftControl Instance = new GiftControl();

    public void GiftIconHide() => Debug.Log("Gift: icon hidden");
}
