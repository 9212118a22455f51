/*
 * QuitGameTipComp is a quit-confirmation dialog. DoStart binds and hides it, origin_Start wires
 * its buttons, and displayData fills its localized texts before showing it. OK asks the common
 * controller to hide the tip and then calls QuickSDKMgr.onExit. Cancel and the frame close button
 * only hide it. PopUpViewComp wraps a GameObject with ToolsEx show and hide animations and takes
 * an optional callback for the end of the show.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class QuitGameTipComp : ComponentEx
{
    private GameObject curGo;

    public Text ui_titleText;

    public Text ui_cancelText;

    public Text ui_okText;

    public Text ui_contentText;

    public Button ui_FrameClose;

    public Button ui_cancelButton;

    public Button ui_okButton;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
        curGo = go;
        curGo.gameObject.SetActive(false);
    }

    #region 初始化综合对象
    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        base.origin_Start(parma);
        // The frame close button shares the cancel handler, so clicking outside dismisses without
        // quitting.
        ui_okButton.onClick.AddListener(okClick);
        ui_cancelButton.onClick.AddListener(cancelClick);
        ui_FrameClose.onClick.AddListener(cancelClick);

    }
    #endregion

    public void displayData()
    {
        ui_titleText.text = BeanFactory.getLanguageContent(20001);
        ui_cancelText.text = BeanFactory.getLanguageContent(10060);
        ui_okText.text = BeanFactory.getLanguageContent(30011);
        ui_contentText.text = BeanFactory.getLanguageContent(20325);
        // Activated only after all four texts are set, so stale text is never shown.
        curGo.gameObject.SetActive(true);
    }

    void okClick()
    {
        hideThisView();
        Debug.LogError("返回按钮，退出游戏");
        // Hiding is requested before the SDK exit call.
        SingletonTemplate<QuickSDKMgr>.Singleton.onExit();
    }

    void cancelClick()
    {
        hideThisView();
    }

    /// <summary>
    /// 界面消失
    /// </summary>
    private void hideThisView()
    {
        SingletonEx<CommonCtr>.Singleton.hideQuitTipView();
    }

}


public class PopUpViewComp : ComponentEx
{
    private GameObject curGo;

    private UnityAction onCompleteCallBack;

    public void DoStart(GameObject go, UnityAction onCompelte = null)
    {
        curGo = go;
        // Stored here and run after the show animation when origin_Start executes.
        onCompleteCallBack = onCompelte;

        AutoSetGoProperty(this, go);
    }

    #region 初始化综合对象
    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        ToolsEx.showViewWithAni(curGo, delegate()
        {
            if (onCompleteCallBack != null)
            {
                onCompleteCallBack();
            }

        });
    }
    #endregion
    /// <summary>
    /// 界面消失
    /// </summary>
    public void onCloseCurScene(UnityAction callBack)
    {
        // callBack runs from the completion delegate of the hide animation.
        ToolsEx.hideViewWithAni(curGo, delegate()
        {
            callBack();
        });
    }
}
