/*
 * Runs the share popup for one map mark, offering chat, mail and union mail. DoStart hides the
 * popup and wires the buttons; display builds the share text and shows the popup, so it must run
 * before any click. Each button hides the popup, then asks MapMarkCtr to close the map-mark
 * window. In the close callback it pops that window and opens chat or the mail composer with the
 * share text.
 */
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 分享坐标标签
/// </summary>
public class MapMarkShareComp : ComponentEx
{
    public Text ui_ShareTitle;
    public Button ui_LiaotianBtn;
    public Text ui_LiaotianBtnTxt;
    public Button ui_MailBtn;
    public Text ui_MailBtnTxt;
    public Button ui_GMailBtn;
    public Text ui_GMailBtnTxt;
    string shareStr;
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        go.gameObject.SetActive(false);
        ui_ShareTitle.text = BeanFactory.getLanguageContent(20202);
        ui_LiaotianBtn.onClick.AddListener(liaotianClick);
        ui_LiaotianBtnTxt.text = BeanFactory.getLanguageContent(20203);
        ui_MailBtn.onClick.AddListener(mailClick);
        ui_MailBtnTxt.text = BeanFactory.getLanguageContent(20180);
        ui_GMailBtn.onClick.AddListener(GmailClick);
        ui_GMailBtnTxt.text = BeanFactory.getLanguageContent(20182);
    }

    /// <summary>
    /// 显示分享界面
    /// </summary>
    /// <param name="name"></param>
    /// <param name="point"></param>
    public void display(string name, Point point)
    {
        // The union-mail button shows only when the player holds the union send-mail right.
        ui_GMailBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.sendMail));
        // For name "Home" at (12,34) this gives "Home(12,34)".
        shareStr = name + "(" + point.x + "," + point.y + ")";
        this.gameObject.SetActive(true);
    }
    void liaotianClick()
    {
        gameObject.SetActive(false);
        // If MapMarkCtr has no open view the callback never runs, so the popup just closes and no
        // chat opens.
        SingletonEx<MapMarkCtr>.Singleton.closeView(() =>
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
            SingletonEx<ChatCtr>.Singleton.openChatView(0, shareStr);
        });
    }
    void mailClick()
    {
        gameObject.SetActive(false);
        SingletonEx<MapMarkCtr>.Singleton.closeView(() =>
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
            // Personal mail passes 0 where the union version passes the player's union id.
            SingletonEx<SendMailCtr>.Singleton.openWriteMailView(string.Empty, 0, shareStr);
        });
    }

    void GmailClick()
    {
        gameObject.SetActive(false);
        SingletonEx<MapMarkCtr>.Singleton.closeView(() =>
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
            SingletonEx<SendMailCtr>.Singleton.openWriteMailView(string.Empty, SingletonEx<DataMgr>.Singleton.user.myUnion.unionId, shareStr);
        });
    }

    void liaotianClickAsy()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
        SingletonEx<ChatCtr>.Singleton.openChatView(0, shareStr);
    }
    void mailClickAsy()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
        SingletonEx<SendMailCtr>.Singleton.openWriteMailView(string.Empty, 0, shareStr);
    }

    void GmailClickAsy()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
        SingletonEx<SendMailCtr>.Singleton.openWriteMailView(string.Empty, SingletonEx<DataMgr>.Singleton.user.myUnion.unionId, shareStr);
    }
}
