/*
 * A share-choice window with a close button and two share buttons. The constructor stores the
 * instance in mSingleton; cacheComponents finds the buttons under Content, addListeners wires them
 * and clearComponents drops the references. Each share button fills a language template with the
 * current server name and character name, takes a shared description and selects a scene on
 * WXSDKMgr (0 for mBtnWeiXin, 1 for mBtnFriend). It then shares the link content and closes the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChooseShare : BaseWindow
{
    public static PanelChooseShare mSingleton;
    private Button mBtnClose;
    private Button mBtnWeiXin;
    private Button mBtnFriend;
    public PanelChooseShare(string name)
        : base(name)
    {
        mSingleton = this;
    }
    protected override void onShow()
    {
        base.onShow();
    }
    /// <summary>
    /// 组件的获取
    /// </summary>
    protected override void cacheComponents()
    {
        mBtnClose = getChild("Content/BtnClose").GetComponent<Button>();
        mBtnWeiXin = getChild("Content/BtnWeiXin").GetComponent<Button>();
        mBtnFriend = getChild("Content/BtnFriend").GetComponent<Button>();
    }
    /// <summary>
    /// 把组建制空
    /// </summary>
    protected override void clearComponents()
    {
        base.clearComponents();
        mBtnClose = null;
        mBtnWeiXin = null;
        mBtnFriend = null;
    }

    protected override void addListeners()
    {
        base.addListeners();
        // These lines rely on cacheComponents having filled the buttons, or they throw.
        mBtnClose.onClick.AddListener(onClose);
        mBtnWeiXin.onClick.AddListener(OnWeiXinBtnClick);
        mBtnFriend.onClick.AddListener(OnFriendBtnClick);
    }

    /// <summary>
    /// 微信分享暂且用一个
    /// </summary>
    private void OnWeiXinBtnClick()
    {
        // The template receives the server name as {0} and the character name as {1};
        // Convert.ToInt16 turns the StrFixedLanguage value into the 16-bit id getLanguageContent
        // takes.
        string shareTitle = string.Format(BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_5571)), ServerList.CurrentServer.ServerName, SingletonTemplate<CharacterService>.Singleton.mName);
        string shareDesc = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_5572));
        string url = string.Empty;
        string image = string.Empty;
        // changeScene runs before ShareLinkContent; apart from the title template, scene 0 here
        // versus 1 in OnFriendBtnClick is the only difference between the two sends.
        SingletonTemplate<WXSDKMgr>.Singleton.changeScene(0);
        SingletonTemplate<WXSDKMgr>.Singleton.ShareLinkContent(shareTitle, shareDesc, url, image);
        // The window closes right after the share call returns.
        onClose();
    }

    /// <summary>
    /// 朋友圈
    /// </summary>
    private void OnFriendBtnClick()
    {
        string shareTitle = string.Format(BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_5582)), ServerList.CurrentServer.ServerName, SingletonTemplate<CharacterService>.Singleton.mName);
        string shareDesc = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_5572));
        string url = string.Empty;
        string image = string.Empty;
        SingletonTemplate<WXSDKMgr>.Singleton.changeScene(1);
        SingletonTemplate<WXSDKMgr>.Singleton.ShareLinkContent(shareTitle, shareDesc, url, image);
        onClose();
    }
}
