/// <summary>
/// Base for panels: Awake runs OnInit, Show activates the object and then calls OnOpen with its
/// arguments, and HideSelf deactivates it and then calls OnClose with false.
/// </summary>
public class PanelLogic : UIBase
{
    public PanelLogic(string name)
    {
        this.name = name;
    }

    #region 生命周期
    private void Awake()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(object[] showParams)
    {
    }

    protected virtual void OnClose(bool pushSelf)
    {
    }
    #endregion

    #region 显示与隐藏
    public void Show(params object[] showParams)
    {
        gameObject.SetActive(true);
        OnOpen(showParams);
    }

    public void HideSelf()
    {
        gameObject.SetActive(false);
        OnClose(false);
    }
    #endregion
}
