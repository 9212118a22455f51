/*
 * Opens the decree purchase screen and sends the buy request to the server. When the view finishes
 * loading, it fills its marked fields, registers itself as the controller's view and shows its
 * root. origin_Start then draws the current count once, and the role-data update event redraws it
 * after a purchase or any other change. Destroying the view removes that listener and clears the
 * controller's reference, and Back pops it. HelpView follows the same load and back steps but has
 * no controller.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买政令(体力)
/// </summary>
public class BuyEnergyCtr : Controller<BuyEnergyCtr>
{
    public BuyEnergyView view;

    public void openBuyEnergyView()
    {
        SingletonTemplate<UIMgr>.Singleton.PushView<BuyEnergyView>(true);
    }

    public void reqBuyDecree()
    {
        sendMessage(new ReqBuyDecree());
    }
}

/// <summary>
/// 购买政令界面: 当前政令/上限, 购买
/// </summary>
public class BuyEnergyView : UIView
{
    public Transform ui_BuyEnergyView;
    public Text ui_DecreeText;
    public Button ui_BuyButton;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<BuyEnergyCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        refresh(null);
    }

    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.onRoleDataUpdate, refresh);
        // The buy button sends the request directly; the displayed count changes only when the
        // role-data event arrives and refresh runs.
        ui_BuyButton.onClick.AddListener(SingletonEx<BuyEnergyCtr>.Singleton.reqBuyDecree);
        ui_BackButton.onClick.AddListener(Back);
    }

    void refresh(BaseEvent evt)
    {
        VLimit decree = SingletonEx<DataMgr>.Singleton.user.decree_limit;
        // Shows value/limit, so a value of 5 and a limit of 20 give "5/20"; with no decree data
        // the text is left empty.
        ui_DecreeText.text = decree != null ? decree.value + "/" + decree.limit : string.Empty;
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onRoleDataUpdate, refresh);
        SingletonEx<BuyEnergyCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 帮助界面
/// </summary>
public class HelpView : UIView
{
    public Transform ui_HelpView;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        this.RootObject.SetActive(true);
    }

    public override void AddListener()
    {
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }
}
