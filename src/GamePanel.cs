/*
 * Runs the painting screen for one image, from opening to leaving it. OnOpen has GameControl build
 * the image and subscribes the magnifier toggle, and StartCheckOwnedImage subscribes
 * CheckOwnedImage to correct-count changes; that handler tracks completion, the 30% and 70%
 * milestones and the owned-image order. SetColors builds the palette buttons, which share the
 * selected-color state and lastBtn with the eraser button, and eraser uses are counted while the
 * ad location is open. StartAni parses a paint history into pixels, FixedUpdate paints them one by
 * one onto a texture copy, and CheckAndStopRec restores the buttons when playback ends. OnClose
 * removes the subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.IO;
using System.Collections;
using BelviNia.TJAndroid.Ads;

public class GamePanel : PanelLogic
{

    public Sprite[] EarseTip;
    string lastID;

    /// <summary>
    /// One replay step: the pixel at column i, row j of the replay texture and the color SetPoint
    /// writes there.
    /// </summary>
    public class PointData
    {
        public int i;
        public int j;
        public Color color;
        public PointData(int _i, int _j,Color _color)
        {
            i = _i;
            j = _j;
            color = _color;
        }
    }


    private Canvas canvas;
    private GameObject colorRoot, colorRootContent, enlargeImage;
    private Vector3 offset;
    public GameObject aniRoot;
    private Image AniImage;
    private Image playAniBtn;
    private Image quitBtnImg;
    public GameObject buttomColors;  //色块
    private Button quitBtn;
    private GameObject waitingRoot;
    private Button lastBtn;

    private RectTransform successRoot;
    private RectTransform successImage;
    private GameObject playAniBtnRoot;
    private Button eraserBtn;
    private RectTransform wrongTip;

    private GameObject ShareBtns;
    private Button MainMenu;
    private Button closeAniRootBtn;
    private GameObject congratulationRoot;
    private Image congratulationImage;

    #region 擦除了多少次的限制
    bool HasPointed = true;  //防止短时间内点击多次来增加使用橡皮的次数
    bool HasEasered = false;  //判断使用过了橡皮  听不是很懂  现在使用的是 更改使用过橡皮的次数 用int 来判断
    int HasUseEaserCount = 0;  //使用了橡皮的次数
    #endregion

    /// <summary>
    /// Count of still-unfinished color units from GetTotleUncorrectColor; zero means the image is
    /// complete, and Update, the quit paths and CheckOwnedImage branch on it.
    /// </summary>
    int left;

    /// <summary>
    /// Milestone guards: each is set once and never cleared here, so each milestone's ad and toast
    /// fire at most once for this panel object.
    /// </summary>
    bool Rate_30 = false;
    bool Rate_70 = false;

    /// <summary>
    /// Palette buttons keyed by palette position from 0; CheckBtnState looks them up by the same
    /// index.
    /// </summary>
    Dictionary<int, Button> btns;
    string imageID;
    bool refreshOwned;
    GameObject topLogo;
    string Level;
    /// <summary>
    /// Unit found by GetWrongUnit once the image has no unfinished units; Update places wrongTip
    /// over it, and null hides the tip.
    /// </summary>
    ColorUnit wrongUnit;
    /// <summary>
    /// Pixels parsed by StartAni, in paint order; Replay plays this same list again, so StartAni
    /// must have run first.
    /// </summary>
    List<PointData> pointDatas;

    public GamePanel() : base("GamePanel")
    {
    }

    #region 初始化等方法
    /// <summary>
    /// Finds the child controls by name and binds every button; SetColors, OnOpen and
    /// StartCheckOwnedImage do the per-image setup afterwards.
    /// </summary>
    protected override void OnInit()
    {
        Delete();
        startDraw = false;
        // Magnifier shift: Update adds 300 canvas units of height so the magnified view sits above
        // the pointer.
        offset = new Vector2(0, 300);
        canvas = GetComponent<Canvas>();
        // Shared tint for the quit and play buttons; Update changes only its alpha, so both stay
        // white.
        quitBtnColor = Color.white;

        //初始化界面控件
        aniRoot = gameObject.FindChild("AniRoot");
        ShareBtns = gameObject.FindChild("ShareBtns");
        successRoot = gameObject.FindChild<RectTransform>("SuccessRoot");
        successImage = gameObject.FindChild<RectTransform>("SuccessImage");
        waitingRoot = gameObject.FindChild("WaitingRoot");
        wrongTip = gameObject.FindChild<RectTransform>("WrongTip");
        congratulationRoot = gameObject.FindChild("CongratulationRoot");
        eraserBtn = gameObject.FindChild<Button>("EraserBtn");
        playAniBtnRoot = gameObject.FindChild("PlayAniBtnRoot");
        AniImage = gameObject.FindChild<Image>("AniImage");
        quitBtn = gameObject.FindChild<Button>("QuitBtn");
        quitBtnImg = gameObject.FindChild<Image>("QuitBtn");

        colorRoot = gameObject.FindChild("ColorRoot");
        colorRootContent = gameObject.FindChild("ColorRootContent");
        playAniBtn = gameObject.FindChild<Image>("PlayAniBtn");
        enlargeImage = gameObject.FindChild("EnlargeImage");
        congratulationImage = gameObject.FindChild<Image>("CongratulationImage");
        buttomColors = gameObject.FindChild("ButtomColors");

        closeAniRootBtn = gameObject.FindChild<Button>("CloseAniRootBtn");

        //绑定控件事件
        BindButton(quitBtn, QuitBtnClick);  //返回主菜单按钮

        BindButton("Vedio", () => { Save(false); }, UIBase.ButtonAniType.none);    //视频保存
        BindButton("Share", () => { Save(true); }, UIBase.ButtonAniType.none);     //分享按钮
        MainMenu = gameObject.FindChild<Button>("MainMenu");

        #region 橡皮擦图标
        // The tip index counts down as eraser uses are spent (3 minus uses), and the ad badge is
        // shown only while the ad location is open.
        gameObject.FindChild<ChangeEaserTip>("EraserTip").ChangeEaserTipSprite(3);
        if (TJSDKBase.Instance.GetAdLocState() != AdLocation.AdLocState.Open)
        {
            gameObject.FindChild("EraserTipGund").SetActive(false);
        }
        else
        {
            gameObject.FindChild("EraserTipGund").SetActive(true);
        }
        #endregion


        // Saves and logs while GameControl still holds this image, shows the main panel with
        // imageID and refreshOwned, then calls QuitGame from a 0.02 s timer.
        BindButton(MainMenu, () =>
        {  //主菜单按钮    
            TJSDKBase.Instance.AnalyzeEvent("back_main");
            GameControl.Instance.SavePaintData();
            HideSelf();
            LogAction();
            var mainPanel = UIManager.GetPanelScript<MainPanel>();
            mainPanel.Show(imageID, refreshOwned);
            TimerManager.AddDelayTimer("delay", 0.02f, delegate (object[] args)
            {
                GameControl.Instance.QuitGame();
            });
        }
        );
        BindButton("Photo", ShootScreen);
        BindButton("ReplayBtn", Replay);
        BindButton("CloseCongratulation", () =>
        {
            congratulationRoot.SetActive(false);
            // Destroying the old "waitClose" timer first makes every close restart the full
            // one-second window in which moveClickHelper stays off.
            TimerManager.Destroy("waitClose");
            CameraMove.Instance.moveClickHelper = false;
  

            TimerManager.AddDelayTimer("waitClose", 1, delegate (object[] args)
            {
                CameraMove.Instance.moveClickHelper = true;
            });
        });

        BindButton(closeAniRootBtn, () =>
        {  //关闭回放页面按钮              //reset
            Delete();
            // Clearing saved lets the next Save install a fresh overAction.
            saved = false;
            aniRoot.gameObject.SetActive(false);
            playAniBtn.gameObject.SetActive(true);
            buttomColors.SetActive(true);
            quitBtn.gameObject.SetActive(true);
            playAniBtn.transform.parent.gameObject.SetActive(true);

        });  //返回游戏界面按钮

        // The commit event is sent only while units are unfinished; the interstitial ad is
        // requested on every press, with analytics on show and on success.
        BindButton("PlayAniBtn", () =>
        {  //查看按钮
            GameControl.Instance.DrawImage();
            if (left != 0)
            {
                TJGA.T0U("commit");
            }

            TJSDKBase.Instance.ShowInsert(ok => {
                TJSDKBase.Instance.AnalyzeEvent("insert_show");

                if (ok)
                {
                    TJSDKBase.Instance.AnalyzeEvent("insert_ok");
                }
            });

            Debug.Log("-------------绘画完成---------------");
            TJSDKBase.Instance.AnalyzeEvent("replay");
        });

        BindButton(eraserBtn,()=> {//橡皮擦按钮     防止点击多次 导致擦除机会用完
           // With the ad location closed or Player.main.Mark set, the eraser is unlimited;
           // otherwise uses are counted below.
           if(TJSDKBase.Instance.GetAdLocState() != AdLocation.AdLocState.Open || Player.main.Mark)
            {
                //记录颜色选择 避免在选中颜色个瞎使用橡皮擦
                GameControl.Instance.selectedColor = Color.white;
                // Index -1 matches no palette button, so the next color tap passes that handler's
                // same-index check; selecteChanged is what LogAction reports.
                GameControl.Instance.selecteChanged++;
                GameControl.Instance.selectedColorIndex = -1;
                GameControl.Instance.RefreshSelectImages();
                ((RectTransform)eraserBtn.transform).DOSizeDelta(new Vector2(70, 70), 0.1f, false);
                // The previous button shrinks back from 70 to 61 and loses its marker; lastBtn
                // moves to the eraser only when there was a previous button.
                if (lastBtn != null)
                {
                    lastBtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(61, 61);
                    GameObject painting = lastBtn.gameObject.FindChild("Painting");  //找到子物体面板
                    if (painting != null)
                        painting.SetActive(false);
                    lastBtn = eraserBtn;
                }
            }else
            if (HasPointed)
            {
               
                // HasPointed is set back to true only by a palette tap, so repeated eraser taps
                // with no color chosen in between count once.
                HasPointed = false;
                HasUseEaserCount += 1;

                // Uses 1 to 3 select the eraser and show the count; the fourth counted tap, and
                // each later one, asks for an ad instead.
                if (HasUseEaserCount <= 3)
                {
                    if (HasUseEaserCount == 1)
                    {
                        gameObject.FindChild<ChangeEaserTip>("EraserTip").ChangeEaserTipSprite(2);
                    }
                    if (HasUseEaserCount == 2)
                    {
                        gameObject.FindChild<ChangeEaserTip>("EraserTip").ChangeEaserTipSprite(1);
                    }
                    if (HasUseEaserCount == 3)
                    {
                        gameObject.FindChild<ChangeEaserTip>("EraserTip").ChangeEaserTipSprite(0);
                    }
                    Debug.Log("点击了擦除");
                    TJSDKBase.Instance.toastText("已经用了"+ HasUseEaserCount + "次擦除机会,3次使用后观看广告可以继续获得擦除机会");
                 
                    //记录颜色选择 避免在选中颜色个瞎使用橡皮擦  //上限使用3次  //使用次数叠加上限是封顶的
                    GameControl.Instance.selectedColor = Color.white;
                    GameControl.Instance.selecteChanged++;
                    GameControl.Instance.selectedColorIndex = -1;
                    GameControl.Instance.RefreshSelectImages();
                    ((RectTransform)eraserBtn.transform).DOSizeDelta(new Vector2(70, 70), 0.1f, false);
                    if (lastBtn != null)
                    {
                        lastBtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(61, 61);
                        GameObject painting = lastBtn.gameObject.FindChild("Painting");  //找到子物体面板
                        if (painting != null)
                            painting.SetActive(false);
                        lastBtn = eraserBtn;
                    }

                }else
                {
                    // With no network only a toast is added; the ad request below still runs.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {

                        TJSDKBase.Instance.toastText("点击橡皮擦按键，观看广告可以获得3次擦除机会");
                    }

                    //一定时间内点击此按钮和别的按钮不冲突
                    TJSDKBase.Instance.ShowInsert(ok => {

                        // Only a shown ad grants uses: the count restarts at 1, since this tap
                        // spends one of the three, and the tip shows 2 left.
                        if (ok)
                        {
                            HasUseEaserCount = 1;
                            gameObject.FindChild<ChangeEaserTip>("EraserTip").ChangeEaserTipSprite(2);
                            //记录颜色选择 避免在选中颜色个瞎使用橡皮擦  //上限使用3次  //使用次数叠加上限是封顶的
                            GameControl.Instance.selectedColor = Color.white;
                            GameControl.Instance.selecteChanged++;
                            GameControl.Instance.selectedColorIndex = -1;
                            GameControl.Instance.RefreshSelectImages();
                            ((RectTransform)eraserBtn.transform).DOSizeDelta(new Vector2(70, 70), 0.1f, false);
                            if (lastBtn != null)
                            {
                                lastBtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(61, 61);
                                GameObject painting = lastBtn.gameObject.FindChild("Painting");  //找到子物体面板
                                if (painting != null)
                                    painting.SetActive(false);
                                lastBtn = eraserBtn;
                            }
                          
                            TJSDKBase.Instance.toastText("已经看广告获得3次擦除机会，正在使用1次擦除功能");
                            TJSDKBase.Instance.AnalyzeEvent("cc_kgg_click");//加个埋点记录

                        }
                        else
                        {

                            TJSDKBase.Instance.toastText("暂无广告，稍后再尝试看广告获得3次擦除机会");

                        }
                    });

                }
                
            }

        });
        
    }
    #endregion




    #region 返回按钮 切换到主界面
    /// <summary>
    /// Inside the playback view this returns to painting, the same as the close-playback button;
    /// otherwise it leaves for the main panel like MainMenu and logs "back".
    /// </summary>
    public void QuitBtnClick()
    {
        if (aniRoot.activeSelf)
        {
            playAniBtn.transform.parent.gameObject.SetActive(true);
            aniRoot.gameObject.SetActive(false);
            playAniBtn.gameObject.SetActive(true);
            buttomColors.SetActive(true);
            Delete();
            saved = false;
        }
        else
        {
            if (left != 0)
            {
                TJGA.T0U("quit");
            }
            GameControl.Instance.SavePaintData();
            HideSelf();
            LogAction();
            var mainPanel = UIManager.GetPanelScript<MainPanel>();
            mainPanel.Show(imageID, refreshOwned);
            TimerManager.AddDelayTimer("delay", 0.02f, (object[] args) => { GameControl.Instance.QuitGame(); });
            TJSDKBase.Instance.AnalyzeEvent("back");
       }
    }

    #endregion


    /// <summary>
    /// Fixed steps per replay pixel; StartAni sets it from the history size and Replay reuses the
    /// last value.
    /// </summary>
    int tickLimit = 1;


    #region 检查爱心图片
    /// <summary>
    /// Handler for GameControl's correct-count change, and called once directly by
    /// StartCheckOwnedImage.
    /// </summary>
    private void CheckOwnedImage(object[] args)
    {
        left = GameControl.Instance.GetTotleUncorrectColor();
        if (left == 0)
        {
            // An endless shake (loops -1) marks the finished image until the DOKill in the other
            // branch stops it.
            playAniBtn.transform.DOShakeScale(1, 0.2f, 10, 90).SetLoops(-1);
            // Subscribes CheckWrongColor and calls it at once so wrongUnit is current before the
            // next change event.
            GameControl.Instance.wrongUnitChange.AppendCalls(CheckWrongColor);
            CheckWrongColor(null);
            if (!Player.main.correntImage.Contains(imageID))
            {
                Player.main.correntImage.Add(imageID);
            }
            if (!congratulationRoot.activeSelf)
            {
                ShowCongratulation();
            }

        }
        else
        {
            // While units are still unfinished no wrong-unit tip is wanted, so the subscription is
            // dropped and wrongUnit cleared.
            GameControl.Instance.wrongUnitChange.ClearCalls();
            wrongUnit = null;
            if (Player.main.correntImage.Contains(imageID))
            {
                Player.main.correntImage.Remove(imageID);
            }
            // DOKill(true) finishes the shake tween before killing it, so the button keeps its end
            // scale rather than a mid-shake size.
            playAniBtn.transform.DOKill(true);
        }
        // Units already done, e.g. total 200 with 50 left gives 150.
        int correctCnt = GameControl.Instance.totleCorrectCount - left;

        if (left != 0)
        {
            playAniBtnRoot.gameObject.SetActive(correctCnt>= 1);
            // Integer percent must equal 30 exactly: with total 200, 60 or 61 correct gives 30 but
            // 62 gives 31, and a step straight from 59 to 62 skips the milestone.
            if ((correctCnt * 100 / GameControl.Instance.totleCorrectCount) == 30)
            {
                if(!Rate_30)
                {
                    Rate_30 = true;
                    Debug.Log("达到30");
                    TJSDKBase.Instance.ShowInsert();
                    TJSDKBase.Instance.toastText("恭喜完成了百分之30");
                }
               
            }
            if ((correctCnt * 100 / GameControl.Instance.totleCorrectCount) == 70)
            {
                if (!Rate_70)
                {
                    Debug.Log("达到70");
                    Rate_70 = true;
                    TJSDKBase.Instance.ShowInsert();
                    TJSDKBase.Instance.toastText("恭喜完成了百分之70");
                }
            }
            Debug.Log("百分比" + (correctCnt % GameControl.Instance.totleCorrectCount));
        }
        else
        {
            playAniBtnRoot.gameObject.SetActive(true);
        }
        // From the first correct unit on, imageID is moved to the front of ownedImage, the main
        // panel's list cells are cleared and refreshOwned is set for MainPanel.Show on exit.
        if (correctCnt >= 1)
        {
            if (!Player.main.ownedImage.Contains(imageID))
            {
                var panel = UIManager.GetPanelScript<MainPanel>();
                if (panel != null)
                {
                    panel.loopScroll2.ClearCells();
                }
                Player.main.ownedImage.Insert(0, imageID);
                refreshOwned = true;
            }
            else
            {
                var panel = UIManager.GetPanelScript<MainPanel>();
                if (panel != null)
                {
                    panel.loopScroll2.ClearCells();
                }
                Player.main.ownedImage.Remove(imageID);
                Player.main.ownedImage.Insert(0, imageID);
                refreshOwned = true;
            }
        }
    }
    #endregion


    #region 设置颜色点击事件
    /// <summary>
    /// Clones the colorRoot template once per GameControl color, numbers the buttons from 1 and
    /// preselects the first.
    /// </summary>
    public void SetColors()
    {
        btns = new Dictionary<int, Button>();
        for (int i = 0; i < GameControl.Instance.colorlist.Count; i++)
        {
            GameObject go = Instantiate(colorRoot, colorRootContent.transform, false);
            go.FindChild<Image>("ColorBtn").color = GameControl.Instance.colorlist[i];
            go.SetActive(true);
            Color color = GameControl.Instance.colorlist[i];
            int index = i;
            Text text = go.FindChild<Text>("ColorNum");
            text.text = (index + 1).ToString();
            float h = 0, s = 0, v = 0;
            Color.RGBToHSV(color, out h, out s, out v);
            // HSV value below 0.6 counts as dark, so the number is drawn white on it and black
            // otherwise.
            if (v < 0.6)
            {
                text.color = Color.white;
            }
            else
            {
                text.color = Color.black;
            }

            Button tempBtn = go.FindChild<Button>("ColorBtn");
            btns.Add(i, tempBtn);

            // A palette tap re-arms the eraser counter, selects this color, enlarges this button
            // to 70 and shrinks the previous one to 61.
            BindButton(tempBtn, () => {
                HasPointed = true;
                Debug.Log("画笔选择颜色了");  //此方法执行次数过多  用临时值来避免已选颜色的调用
                // Tapping the selected color again returns before selecteChanged grows.
                if (GameControl.Instance.selectedColorIndex == index)
                {
                    return;
                }
                GameControl.Instance.selecteChanged++;
                GameControl.Instance.selectedColor = color;
                GameControl.Instance.selectedColorIndex = index;
                GameObject painting = tempBtn.gameObject.FindChild("Painting");  //找到黑点
                painting.SetActive(true);
                GameControl.Instance.RefreshSelectImages();
                ((RectTransform)tempBtn.transform).DOSizeDelta(new Vector2(70, 70), 0.1f, false);
                if (lastBtn != null)
                {
                    // Completing any running size tween first keeps it from overwriting the 61 set
                    // on the next line.
                    lastBtn.transform.DOKill(true);
                    lastBtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(61, 61);
                    GameObject lastPainting = lastBtn.gameObject.FindChild("Painting");  //用临时变量避免 上次选中的颜色出现黑点
                    if (lastPainting != null)
                        lastPainting.SetActive(false);
                }

                lastBtn = tempBtn;
            }
            );

            // The first color starts selected and becomes lastBtn, so the eraser path always has a
            // previous button to shrink.
            if (i == 0)
            {
                GameControl.Instance.selectedColor = color;
                GameControl.Instance.selectedColorIndex = 0;
                ((RectTransform)tempBtn.transform).DOSizeDelta(new Vector2(70, 70), 0.1f, false);
                GameObject painting = tempBtn.gameObject.FindChild("Painting");  //找到黑点
                painting.SetActive(true);
                lastBtn = tempBtn;
            }
        }
    }
    #endregion


    #region 开始检查  经过验证此方法只调用了一次
    /// <summary>
    /// The direct call sets left and the play button before any change event arrives; OnClose
    /// removes this subscription.
    /// </summary>
    public void StartCheckOwnedImage()
    {
        CheckOwnedImage(null);
        GameControl.Instance.ontotleCorrectCountChange.AppendCalls(CheckOwnedImage);
    }
    #endregion

    #region 颜色完成标记方法
    /// <summary>
    /// 显示或隐藏该颜色按钮的完成标记
    /// </summary>
    /// <param name="index">颜色序列对应的编号</param>
    /// <param name="complete">该颜色的图块是否全部涂对</param>
    public void CheckBtnState(int index, bool complete)
    {
        // Buttons are keyed from 0 by palette position, the same as index.
        btns[index].gameObject.FindChild("Complete").SetActive(complete);
    }
    #endregion


    #region OnOpen方法  调用了Umenng的开始游戏方法 （只在切页面打开时调用一次）
    /// <summary>
    /// showParams[0] must be the image ID string; it keys the template, the analytics level and all
    /// per-image state.
    /// </summary>
    protected override void OnOpen(object[] showParams)
    {
        refreshOwned = false;
        
        imageID = (string)showParams[0];
        Level = imageID;
        TJGA.T08(imageID);
        GameControl.Instance.Creat(imageID);  //这个方法生成一张图

        topLogo = gameObject.FindChild("TopLogo");
        CameraMove.Instance.enlargeAction.AppendCalls(enlarge);

        var template = TemplateManager.GetTemplateData<ImageInfoData>().GetTemplate(imageID);
        TJGA.Event(template.Type + "_type");
        Debug.Log("------游戏页面打开--------" + Level);
        PushIconPanel.Instance.PushIconClose();
        WXMiniDemo.Instance.HideIcon();
        Umeng.GA.StartLevel(imageID);
        // The banner is closed and shown again only when the "FirstEnter" preference is nonzero.
        if (PlayerPrefs.GetInt("FirstEnter") != 0)
        {
            Debug.Log("-----ShowBanner----------");
            TJSDKBase.Instance.CloseBanner();
            TJSDKBase.Instance.ShowBanner();
        }
        GiftControl.Instance.GiftIconHide();
    }
    #endregion

    #region OnClose方法 切换页面分析玩家行为记录Log
    /// <summary>
    /// Removes the enlarge and CheckOwnedImage subscriptions added on open, so a later open does
    /// not register them twice.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        Debug.Log("------游戏页面关闭---------" + Level);  
        TJGA.Event("ruturn_game");
        TJSDKBase.Instance.AnalyzeEvent("back");
        CameraMove.Instance.enlargeAction.RemoveCalls(enlarge);
        GameControl.Instance.ontotleCorrectCountChange.RemoveCalls(CheckOwnedImage);
        GameControl.Instance.wrongUnitChange.ClearCalls();
        wrongUnit = null;
        Delete();
        Umeng.GA.FinishLevel(imageID);

    }
    #endregion


    #region 放大镜跟随方法
    /// <summary>
    /// The first argument of the enlarge event is a bool that shows or hides the magnifier.
    /// </summary>
    private void enlarge(object[] args)
    {
        enlargeImage.SetActive((bool)args[0]);
    }
    #endregion


    #region 放大镜跟随与退出按钮消失 方法
    Color quitBtnColor;
    /// <summary>
    /// Each frame moves the magnifier and the wrong-color tip and fades the quit and play buttons
    /// by camera zoom.
    /// </summary>
    private void Update()
    {
        ((RectTransform)enlargeImage.transform).anchoredPosition3D = Vector3.Lerp(transform.position, GetCGameObjPosOnCanvas(Input.mousePosition, offset,true), 0.5f);
     
        // The tip is hidden while there is no wrong unit or while the playback view is shown.
        if (wrongUnit == null || aniRoot.activeSelf)
        {
            if (wrongTip.gameObject.activeSelf)
            {
                wrongTip.gameObject.SetActive(false);
            }
        }
        else
        {
            wrongTip.anchoredPosition3D = Vector3.Lerp(transform.position, GetCGameObjPosOnCanvas(CameraMove.Instance.cam.WorldToScreenPoint(wrongUnit.transform.position), Vector3.zero, false), 0.5f);
            if (!wrongTip.gameObject.activeSelf)
            {
                wrongTip.gameObject.SetActive(true);
            }
        }
        // Zoomed in below 0.19 the quit button is hidden, and the play button shows only once the
        // image is complete.
        if (CameraMove.Instance.cam.orthographicSize < 0.19)
        {
            if (left != 0)
            {
                playAniBtn.gameObject.SetActive(false);//放大效果
            }
            else
            {
                playAniBtn.gameObject.SetActive(true);//放大效果
                quitBtnColor.a = 1;
                playAniBtn.color = quitBtnColor;
            }
            quitBtnImg.gameObject.SetActive(false);
        }
        else
        {
            playAniBtn.gameObject.SetActive(true);//放大效果
            quitBtnImg.gameObject.SetActive(true);
            // Alpha rises linearly from 0 at size 0.19 to 1 at maxSize: with maxSize 1.19 and size
            // 0.69, alpha is 0.5.
            quitBtnColor.a = (CameraMove.Instance.cam.orthographicSize - 0.19f) / (CameraMove.Instance.maxSize - 0.19f);
            quitBtnImg.color = quitBtnColor;
            if (left == 0)
            {
                quitBtnColor.a = 1;
            }
            playAniBtn.color = quitBtnColor;
        }
    }
    #endregion

    #region 检查错误颜色
    /// <summary>
    /// Refreshes wrongUnit whenever GameControl signals a change in wrong units.
    /// </summary>
    private void CheckWrongColor(object[] objs)
    {
        wrongUnit = GameControl.Instance.GetWrongUnit();
    }
    #endregion


    #region 固定帧更新
    int tick = 0;
    /// <summary>
    /// Drives the replay: one SetPoint call every tickLimit fixed steps while startDraw is set.
    /// </summary>
    private void FixedUpdate()
    {
        tick++;
        if (tick % tickLimit != 0)
            return;
        // The reset is reached only on a tick that passed the modulo check, so with tickLimit 3
        // tick runs to 10002 before restarting at 0.
        if (tick >= 10000) tick = 0;
        if (startDraw)
            SetPoint();

    }
    #endregion


    #region 放大镜方法
    //offset:UI元素采用锚点+偏移的方式定位
    public Vector3 GetCGameObjPosOnCanvas(Vector3 objpos, Vector2 offset, bool fitScreen)
    {
        Vector2 uiPos = Vector2.zero;
        // The screen point becomes canvas-local through the UI camera; the y cap applies only when
        // fitScreen is true.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, objpos, UIManager.uiCamera, out uiPos);
        // Cap height: with a 1920-high canvas, y is held at 960 - 500 = 460.
        var height = (canvas.transform as RectTransform).rect.height / 2 - 500;
        var y = uiPos.y - height;
        if (y > 0 && fitScreen)
        {
            uiPos.y = (canvas.transform as RectTransform).rect.height / 2 - 500;
        }
        // The local point is doubled before the offset is added; e.g. y 460 with offset 300 gives
        // 1220.
        return uiPos * 2 + offset;
    }
    #endregion


    #region 设置动画纹理
    Texture2D texRender;
    /// <summary>
    /// Keeps the source texture for StartAni and Replay; both copy it, so replays never draw on it.
    /// </summary>
    public void SetAniTexture2D(Texture2D texture)
    {
        texRender = texture;
        texRender.Apply();
    }
    #endregion

    #region 回放视频 （观看回放）方法

    /// <summary>
    /// Plays pointDatas again on a fresh copy of texRender and hides the navigation until the
    /// replay and its timer end.
    /// </summary>
    public void Replay()
    {

        // The copy and sprite of the previous playback are destroyed before new ones are made.
        if (_texRender != null)
        {
            Destroy(AniImage.sprite);
            Destroy(_texRender);
        }
        _texRender = Instantiate(texRender);
        _texRender.filterMode = FilterMode.Point;
        _texRender.Apply();
        AniImage.sprite = Sprite.Create(_texRender, new Rect(0, 0, texRender.width, texRender.height), Vector2.zero);
        index = 0;
        startDraw = true;
        startRecord = true;  //记录是否播放了种子视频
        canShowShareBtns = true;
        closeAniRootBtn.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        quitBtn.transform.parent.gameObject.SetActive(false);
        topLogo.SetActive(false);

        ShareBtns.SetActive(false);
        // Blocking the buttons here means CheckAndStopRec cannot restore them in the first 10
        // seconds; the timer below does it if playback is already done.
        canShowShareBtns = false;
        // After 10 seconds the block lifts; if playback has already ended the buttons return and a
        // pending overAction from Save runs once.
        TimerManager.AddDelayTimer("CheckVedioTime", 10, (object[] args) => {

            canShowShareBtns = true;
            if (!startRecord)
            {
                ShareBtns.SetActive(false);
                closeAniRootBtn.gameObject.SetActive(true);
                MainMenu.gameObject.SetActive(true);
                quitBtn.transform.parent.gameObject.SetActive(true);
                if (overAction != null)
                {
                    overAction();
                    overAction = null;
                }

            }
        });
    }

    #endregion

    #region 开始放大动画效果方法

    /// <summary>
    /// Hides the painting controls, parses the history into pointDatas, sets the playback speed and
    /// opens the playback view.
    /// </summary>
    public void StartAni(int size, string history, Dictionary<int, Color> colorList)
    {
        topLogo.SetActive(false);
        TJGA.Event("finish_game");
        StartRec();
        if (_texRender != null)
        {
            Destroy(AniImage.sprite);
            Destroy(_texRender);
        }
        _texRender = Instantiate(texRender);
        _texRender.filterMode = FilterMode.Point;
        _texRender.Apply();
        AniImage.sprite = Sprite.Create(_texRender, new Rect(0, 0, texRender.width, texRender.height), Vector2.zero);

        ShareBtns.SetActive(false);
        playAniBtn.transform.parent.gameObject.SetActive(false);
        buttomColors.SetActive(false);
        closeAniRootBtn.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        quitBtn.transform.parent.gameObject.SetActive(false);

        pointDatas = new List<PointData>();
        // Entries are separated by ';' and each must carry three comma fields i,j,key, e.g.
        // "3,5,2;4,5,-2" gives (3,5,colorList[2]) and (4,5,white).
        string[] histories = history.Split(';');
        foreach (var item in histories)
        {
            var tempData = item.Split(',');
            // Key "-2" is drawn white; any other key must be a key of colorList.
            if (tempData[2].Equals("-2"))
            {
                pointDatas.Add(new PointData(
                        tempData[0].IntParse(),
                        tempData[1].IntParse(),
                        Color.white
                ));
            }
            else
            {
                pointDatas.Add(new PointData(
                        tempData[0].IntParse(),
                        tempData[1].IntParse(),
                        colorList[tempData[2].IntParse()]
                ));
            }
        }
        //   人工延缓

        int single = pointDatas.Count / 200 +1;
        // Bigger histories play faster: 150 points give single 1 and tickLimit 11, 1000 give 6 and
        // 2, and 2000 or more give tickLimit 1.
        tickLimit = 10 / single +1;

        // Unlike Replay, buttons may return as soon as playback ends, after CheckAndStopRec's 1.1
        // s delay; this timer's restore does not run overAction.
        canShowShareBtns = true;
        //10秒的开启 

        TimerManager.AddDelayTimer("CheckVedioTime", 10, (object[] args) => {

            canShowShareBtns = true;
            if (!startRecord)
            {
                ShareBtns.SetActive(false);
                closeAniRootBtn.gameObject.SetActive(true);
                MainMenu.gameObject.SetActive(true);
                quitBtn.transform.parent.gameObject.SetActive(true);

            }
        });
        _texRender.Apply();
        index = 0;
        startDraw = true;
        aniRoot.gameObject.SetActive(true);
    }
    #endregion


    #region 绘制当前点的颜色
    /// <summary>
    /// Writes one history pixel per call; past the end it stops the drawing and hands over to
    /// CheckAndStopRec.
    /// </summary>
    private void SetPoint()
    {
        if (index >= pointDatas.Count)
        {
            startDraw = false;
            CheckAndStopRec();
            return;
        }

        PointData d = pointDatas[index];
        // Apply after each pixel makes every step show on the sprite at once.
        _texRender.SetPixel(d.i, d.j, d.color);
        _texRender.Apply();
        index++;
    }
    #endregion

    #region 保存当前图片
    /// <summary>
    /// Captures the UI camera and plays the success animation after the file is written.
    /// </summary>
    private void ShootScreen()
    {
        TJGA.T0V("texture");
        TJGA.Event("picture_sava");
        CreateTexture(delegate
        {
            successRoot.gameObject.SetActive(true);
            successImage.DOShakeScale(2, 0.2f, 10, 90).OnComplete(delegate { successRoot.gameObject.SetActive(false); });
        });
    }
    #endregion
    #region 保存图片的方法
    /// <summary>
    /// The capture is always 480x854 from the bottom-left, named with the current tick count so
    /// files do not collide.
    /// </summary>
    public void CreateTexture(System.Action callback = null)
    {
        //IE用法
        StartCoroutine(CaptureByCamera(UIManager.uiCamera, new Rect(0, 0, 480, 854), "img"+System.DateTime.Now.Ticks+".png", callback));
    }
    #endregion
    /// <summary>
    /// 获取特定摄像机画面进行生成
    /// </summary>
    /// <param name="mCamera">需要生成图片的摄像机</param>
    /// <param name="mRect">生成Texture2D的大小</param>
    /// <param name="mFileName">保存到本地的图片名字（此时为图片名字+当前时间）</param>
    /// <param name="callback">回调</param>
    /// <returns></returns>
    IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName, System.Action callback)
    {
        // 等待渲染线程结束
        // 也可以使用yield return new WaitForEndofFrame();
        // 代表等待直到所有的摄像机和GUI被渲染完成后才会继续执行
        yield return new WaitForEndOfFrame();
        // The UI camera renders into its own target, which is read back and then released;
        // targetTexture and active are reset so later frames draw normally.
        RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
        mCamera.targetTexture = mRender;
        mCamera.Render();
        RenderTexture.active = mRender;
        // RGB24 drops alpha, so the PNG has no transparency.
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();
        mCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(mRender);
        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        string Path_save = string.Empty;

        // Only Android and iOS write a file; elsewhere the PNG is built but not saved, and the
        // callback still runs.
        if (Application.platform == RuntimePlatform.Android)
        {
            string relyPath = "/mnt/sdcard/DCIM";
            if (!Directory.Exists(relyPath))
            {
                Directory.CreateDirectory(relyPath);
                Debug.Log("创建了目录");
            }
            else
            {
                Debug.Log("存在目录");
            }
            relyPath += "/" + mFileName;//图片存储的相对路径
            Path_save = relyPath;
            Debug.Log("------截屏的路径：--------" + Path_save);
            File.WriteAllBytes(Path_save, bytes);

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the image is written to the app's Documents folder.
            string savePath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
            // With persistentDataPath "/var/app/Abcde", dropping 5 characters gives "/var/app/",
            // cutting at the last '/' gives "/var/app", and the result is "/var/app/Documents/".
            savePath = savePath.Substring(0, savePath.LastIndexOf('/')) + "/Documents/";
            Path_save = savePath;
            Path_save += mFileName;
            File.WriteAllBytes(Path_save, bytes);
        }

        // Logs the whole PNG as dash-separated hex bytes.
        Debug.Log(BitConverter.ToString(bytes));

        // The callback runs after the write, so the success animation follows the saved file.
        if (callback != null)
        {
            callback();
        }
    }
    #region 记录Log方法
    /// <summary>
    /// Reports the done fraction, e.g. total 200 with 50 left gives 0.75, with the input info and
    /// the selection count, then zeroes the count for the next session.
    /// </summary>
    private void LogAction()
    {
        TJGA.T09(((GameControl.Instance.totleCorrectCount - left) / (float)GameControl.Instance.totleCorrectCount),
            GameControl.Instance.GetInputInfo(), GameControl.Instance.selecteChanged);
        GameControl.Instance.selecteChanged = 0;
    }
    #endregion
    #region 录制视频方法
    Texture2D _texRender;
    int index;
    bool startDraw;
    bool startRecord = false;
    /// <summary>
    /// startRecord marks a playback in progress; CheckAndStopRec and the 10-second timers use it to
    /// know when playback has finished.
    /// </summary>
    void StartRec()
    {
        startRecord = true;
    }
    #endregion

    #region 保存视频
    bool canShowShareBtns;

    /// <summary>
    /// Action run once by whichever of CheckAndStopRec or Replay's timer first restores the buttons
    /// after playback, then cleared.
    /// </summary>
    System.Action overAction;
    bool saved = false;
    /// <summary>
    /// Before anything is saved, the press only queues overAction; the waiting view and success
    /// animation appear once playback ends.
    /// </summary>
    void Save(bool share)
    {
        if (share)
        {
            TJGA.Event("video_share");
        }
        else
        {
            TJGA.Event("video_sava");
            TJGA.T0V("vedio");
        }
        if (saved)
        {
            if (share)
            {
            }
            else
            {
            }
        }
        else
        {
            // After a 5 s wait, saved is set and, for a plain save, the success animation plays.
            overAction = delegate ()
            {
                waitingRoot.SetActive(true);
                TimerManager.AddDelayTimer("delayerShare", 5f,
                    (object[] args) =>
                    {
                        saved = true;
                        waitingRoot.SetActive(false);
                        if (!share)
                        {
                            successRoot.gameObject.SetActive(true);
                            successImage.DOShakeScale(2, 0.2f, 10, 90).OnComplete(delegate { successRoot.gameObject.SetActive(false); });
                        }
                        else
                        {
                        }
                    });
            };
        }
    }


    #endregion

    #region  关闭视频写入的方法
    /// <summary>
    /// Only the first end of a playback schedules the restore, since startRecord is cleared at
    /// once.
    /// </summary>
    void CheckAndStopRec()
    {
        if (startRecord)
        {
            TimerManager.AddDelayTimer("delayerPause", 1.1f, (object[] args) => {
                // The buttons return only if the 10-second block has lifted by the time the 1.1 s
                // delay ends.
                if (canShowShareBtns)
                {
                    ShareBtns.SetActive(false);
                    closeAniRootBtn.gameObject.SetActive(true);
                    MainMenu.gameObject.SetActive(true);
                    quitBtn.transform.parent.gameObject.SetActive(true);
                    if (overAction != null)
                    {
                        overAction();
                        overAction = null;
                    }
                }
            });
            startRecord = false;
        }

    }
    #endregion
    #region Delete框架原有方法
    void Delete()
    {
    }
    #endregion


    #region 完成全部图块时弹出的祝贺界面 
    /// <summary>
    /// Shows the finished picture the first time the image is completed; a nonzero "Con"+imageID
    /// preference keeps it from showing again, across sessions too.
    /// </summary>
    public void ShowCongratulation()
    {
        if (PlayerPrefs.GetInt("Con" + imageID) != 0)
            return;
        PlayerPrefs.SetInt("Con" + imageID, 1);
        congratulationRoot.SetActive(true);
        Texture2D texture = GameControl.Instance.GetTexture2D();
        congratulationImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

    }
    #endregion


}
