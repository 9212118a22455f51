/*
 * Opens the write-mail window and sends mail requests. openWriteMailView stores the recipient,
 * union id and text on the controller, and the view reads them in refresh, either when it first
 * starts or immediately if it is already open. onSend checks the input and calls reqSendMail.
 * resSendMail then either shows an error notice or closes the view. The controller and view are
 * linked through the controller's view field, which is set on load and cleared on destroy.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 写邮件: 打开写邮件界面(可预填收件人、联盟、内容), 发送
/// </summary>
public class SendMailCtr : Controller<SendMailCtr>
{
    public SendMailView view;
    public string userName = string.Empty;
    public long unionId;
    public string content = string.Empty;

    public override void initService()
    {
        base.initService();
        // This must run before any send, so the server's reply reaches resSendMail.
        addMsgReceiver<ResSendMail>(resSendMail);
    }

    /// <summary>
    /// unionId 大于 0 时发给联盟全体
    /// </summary>
    public void openWriteMailView(string userName = "", long unionId = 0, string content = "")
    {
        // Null becomes empty, so the input fields never get null text.
        this.userName = userName ?? string.Empty;
        this.unionId = unionId;
        this.content = content ?? string.Empty;
        // An open window is refreshed in place instead of pushing a second copy.
        if (view != null && view.RootObject != null)
        {
            view.refresh();
            return;
        }
        SingletonTemplate<UIMgr>.Singleton.PushView<SendMailView>(true);
    }

    public void reqSendMail(string userName, long unionId, string content)
    {
        ReqSendMail req = new ReqSendMail();
        req.userName = userName;
        req.unionId = unionId;
        req.content = content;
        sendMessage(req);
    }

    void resSendMail(RMessage msg)
    {
        ResSendMail res = msg.deserialize<ResSendMail>();
        if (res.res != 0)
        {
            // A nonzero result is used as a language table id and shown as a notice for 2 seconds.
            // The window stays open, so the text can be sent again.
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(res.res), 2f, true);
        }
        else if (view != null && view.RootObject != null)
        {
            // On success, the window closes only if it is still open.
            view.Back();
        }
    }
}

/// <summary>
/// 写邮件界面: 收件人, 内容, 发送
/// </summary>
public class SendMailView : UIView
{
    public Transform ui_SendMailView;
    public InputField ui_ReceiverInput;
    public InputField ui_ContentInput;
    public Button ui_SendButton;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        // Fills the ui_ fields from the loaded prefab before refresh or AddListener use them.
        this.AutoSetGoProperty(this);
        SingletonEx<SendMailCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        refresh();
    }

    public override void AddListener()
    {
        base.AddListener();
        ui_SendButton.onClick.AddListener(onSend);
        ui_BackButton.onClick.AddListener(Back);
    }

    public void refresh()
    {
        SendMailCtr ctr = SingletonEx<SendMailCtr>.Singleton;
        ui_ReceiverInput.text = ctr.userName;
        // The recipient field is hidden for union mail, because onSend ignores it then.
        ui_ReceiverInput.gameObject.SetActive(ctr.unionId <= 0);
        ui_ContentInput.text = ctr.content;
    }

    void onSend()
    {
        SendMailCtr ctr = SingletonEx<SendMailCtr>.Singleton;
        // For example, unionId 5 sends with an empty receiver, while unionId 0 with an empty
        // receiver returns without sending.
        string receiver = ctr.unionId > 0 ? string.Empty : ui_ReceiverInput.text;
        if ((ctr.unionId <= 0 && string.IsNullOrEmpty(receiver)) || string.IsNullOrEmpty(ui_ContentInput.text))
        {
            return;
        }
        ctr.reqSendMail(receiver, ctr.unionId, ui_ContentInput.text);
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing the link makes the next openWriteMailView push a new window.
        SingletonEx<SendMailCtr>.Singleton.view = null;
    }
}
