/*
 * Panel bound to the MainPanel view; it looks up its LoopScroll2 list once, on initialisation.
 */
using UnityEngine.UI;

public class MainPanel : PanelLogic
{
    public LoopScrollRect loopScroll2;

    public MainPanel() : base("MainPanel")
    {
    }

    protected override void OnInit()
    {
        loopScroll2 = gameObject.FindChild<LoopScrollRect>("LoopScroll2");
    }
}
