// Stand-in for the SDK's push icon: each call prints one line.
using UnityEngine;

public class PushIconPanel
{
    public static PushIconPanel Instance = new PushIconPanel();

    public void PushIconClose() => Debug.Log("Push: icon hidden");
}
