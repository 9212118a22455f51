/*
 * Builds the union management screen with up to four tabs (apply list, invite list, quit and break
 * up), each shown according to the player's union rights. OnLoadCompleted registers the view with
 * UnionManagerCtr, fills the static texts, sets up both list viewports and the search box, draws
 * the apply list from DataMgr, and plays the open animation. The apply list is redrawn on each
 * apply notice event. The invite list is fetched when the invite tab is selected and drawn when
 * UnionManagerCtr gets the reply. Quit and break both open a confirmation popup and hand
 * whenLostUnionCallback to JoinUnionCtr.
 */
using UnityEngine;
using System.Collections.Generic;
using Data.Beans;
using UnityEngine.UI;
using Message;

public class UnionManagerView : UIView
{
    public Transform ui_UnionManagerView;
    public Transform ui_ImageBg;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public ZUITable ui_TopTagPanel;//普通军团不显示该topTag
    public Text ui_ApplyTagText;
    public Text ui_InviteTagText;
    public Text ui_QuitTagText;
    public Text ui_BreakTagText;
    public Transform ui_ApplyTag;
    public Transform ui_InviteTag;
    public Transform ui_QuitTag;
    public Transform ui_BreakTag;

    public Text ui_NOApplyText;

    public Transform ui_ApplyListPanel;

    public Text ui_titleTxt11;
    public Text ui_titleTxt12;
    public Text ui_titleTxt13;
    public Text ui_titleTxt14;

    public Transform ui_ApplyCell;
    public Transform ui_ApplyListContent;
    public Transform ui_ApplyLiewPort;
    public SampleVerticalContainer ui_ApplyListView;

    public InputField ui_InputFieldSearch;
    public Text ui_Placeholder;
    public Button ui_SearchBtn;
    public Text ui_SearchBtnTxt;


    public Text ui_NOInviteText;

    public Transform ui_InviteListPanel;

    public Text ui_titleTxt21;
    public Text ui_titleTxt22;
    public Text ui_titleTxt23;
    public Text ui_titleTxt24;

    public Transform ui_InviteCell;
    public Transform ui_InviteListContent;
    public Transform ui_InviteViewPort;
    public SampleVerticalContainer ui_InviteListView;


    public Text ui_QuitTipHeadTxt;
    public Text ui_quitTipContent;
    public Button ui_QuitBtn;
    public Text ui_quitBtnTxt;


    public Text ui_BreakTipHeadTxt;
    public Text ui_BreakTipContent;
    public Button ui_BreakBtn;
    public Text ui_BreakBtnTxt;

    public UnionManagerView()
    {

    }

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        // The controller reaches this view through this field, so replies arriving after load can
        // redraw it.
        SingletonEx<UnionManagerCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        // The canvas renders with the main UI camera held by CommonCtr's view.
        ui_UnionManagerView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        //适配
        ZUIFixScreen.init(ui_ImageBg);        
        //初始化截取遮罩
        ui_ApplyLiewPort.rectTransform().setPivot(new Vector2(0.5f, 1));
        // Each viewport is pivoted at top-center and sized to its list view's rect, so its mask
        // covers the list's area anchored at the top.
        ui_ApplyLiewPort.rectTransform().sizeDelta = ui_ApplyListView.rectTransform().rect.size;
        ui_InviteViewPort.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_InviteViewPort.rectTransform().sizeDelta = ui_InviteListView.rectTransform().rect.size;
        //初始化暂无军团数据显示
        ui_TitleText.text = BeanFactory.getLanguageContent(20077);
        ui_BackButton.onClick.AddListener(() => { Back(); });
        // The tab callback is registered before setTogWithRight picks the starting tab.
        ui_TopTagPanel.AddChangeIndexCallback(onTagIndexChangeCb);

        setTogWithRight();

        ui_ApplyTagText.text = BeanFactory.getLanguageContent(20078);
        ui_InviteTagText.text = BeanFactory.getLanguageContent(20079);
        ui_QuitTagText.text = BeanFactory.getLanguageContent(20080);
        ui_BreakTagText.text = BeanFactory.getLanguageContent(20081);
        ui_Placeholder.text = BeanFactory.getLanguageContent(10368);

        //1.军团申请列表
        ui_NOApplyText.text = BeanFactory.getLanguageContent(20082);
        ui_titleTxt11.text = BeanFactory.getLanguageContent(20083);
        ui_titleTxt12.text = BeanFactory.getLanguageContent(10053);
        ui_titleTxt13.text = BeanFactory.getLanguageContent(20048);//杀敌数量
        ui_titleTxt14.text = BeanFactory.getLanguageContent(20049);//损兵数量

        // Both lists start hidden behind their no-data text. displayApplyList then shows the apply
        // list if DataMgr has entries, while the invite list stays hidden until its data arrives.
        ui_ApplyListPanel.gameObject.SetActive(false);
        ui_NOApplyText.gameObject.SetActive(true);
        displayApplyList();
        //2.军团邀请
        ui_NOInviteText.text = BeanFactory.getLanguageContent(19801089);
        ui_titleTxt21.text = BeanFactory.getLanguageContent(20083);
        ui_titleTxt22.text = BeanFactory.getLanguageContent(10053);
        ui_titleTxt23.text = BeanFactory.getLanguageContent(20048);//杀敌数量
        ui_titleTxt24.text = BeanFactory.getLanguageContent(20049);//损兵数量
        ui_SearchBtnTxt.text = BeanFactory.getLanguageContent(20085);

        ui_InviteListPanel.gameObject.SetActive(false);
        ui_NOInviteText.gameObject.SetActive(true);
        ui_SearchBtn.onClick.AddListener(OnInviteWithNameClick);

        //3.退出军团二次确认
        ui_QuitTipHeadTxt.text = BeanFactory.getLanguageContent(30017);
        ui_quitTipContent.text = BeanFactory.getLanguageContent(19801003);
        ui_quitBtnTxt.text = BeanFactory.getLanguageContent(20080);

        ui_QuitBtn.onClick.AddListener(onQuitUnionClick);

        //4.解散军团二次确认
        ui_BreakTipHeadTxt.text = BeanFactory.getLanguageContent(30017);
        ui_BreakTipContent.text = BeanFactory.getLanguageContent(19801002);
        ui_BreakBtnTxt.text = BeanFactory.getLanguageContent(20081);

        ui_BreakBtn.onClick.AddListener(onBreakUnionClick);
        //设置输入框
        InputfieldComp c_InputFieldComp = new InputfieldComp();
        c_InputFieldComp.DoStart(ui_InputFieldSearch.gameObject, ui_Placeholder, false);
        // The search input length is capped by a value read from the config table.
        c_InputFieldComp.limitLength = BeanFactory.getAnythingBean(189).value;

        //打开时的动效
        openWithAni();
    }

    public override void AddListener()
    {
        base.AddListener();
        // Paired with the removal in OnDestroy, so apply notices stop reaching a destroyed view.
        GlobalED.addListener(EventId.onUserApplyUniomNotice, displayApplyList);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onUserApplyUniomNotice, displayApplyList);
    }

    /// <summary>
    /// Shows a tab only when the player holds its right, and collects the shown tab indices 0 to 3;
    /// the first shown index becomes current. Example: without memberApply but with inviteMember,
    /// the list starts with 1, so the invite tab opens. If no tab is allowed, index 0 is used.
    /// </summary>
    private void setTogWithRight()
    {
        List<int> tempTogs = new List<int>();
        //----权限控制显示
        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.memberApply))
        {
            ui_ApplyTag.gameObject.SetActive(true);
            tempTogs.Add(0);
        }
        else
        {
            ui_ApplyTag.gameObject.SetActive(false);
        }


        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.inviteMember))
        {
            ui_InviteTag.gameObject.SetActive(true);
            tempTogs.Add(1);
        }
        else
        {
            ui_InviteTag.gameObject.SetActive(false);
        }


        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.quitUnion))
        {
            ui_QuitTag.gameObject.SetActive(true);
            tempTogs.Add(2);
        }
        else
        {
            ui_QuitTag.gameObject.SetActive(false);
        }


        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.breakUnion))
        {
            ui_BreakTag.gameObject.SetActive(true);
            tempTogs.Add(3);
        }
        else
        {
            ui_BreakTag.gameObject.SetActive(false);
        }
        int tempIndex = 0;
        if (tempTogs.Count > 0)
        {
            tempIndex = tempTogs[0];
        }
        ui_TopTagPanel.CurrentIndex = tempIndex;
    }



    public void OnInviteWithNameClick()
    {
        // Empty input sends nothing; otherwise the invite goes by name with userId 0.
        if (!string.IsNullOrEmpty(ui_InputFieldSearch.text))
        {
            //根据名字邀请
            SingletonEx<UnionManagerCtr>.Singleton.reqInviteUserIntoUnion(0, ui_InputFieldSearch.text);
        }
    }

    private void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_UnionManagerView.gameObject);
    }

    /// <summary>
    /// The model is replaced after base.Back, so the invite list cache is empty and is fetched
    /// again next time; the view is then popped from UIMgr.
    /// </summary>
    public override void Back()
    {
        base.Back();
        //执行回退的时候清空model
        SingletonEx<UnionManagerCtr>.Singleton.Model = new UnionManagerModel();
        SingletonTemplate<UIMgr>.Singleton.PopView();
    }

    /// <summary>
    /// Only the invite tab triggers work, a fetch that reqInviteUserList skips while the list is
    /// cached. The apply list is already drawn at load and on notices, and the quit and break tabs
    /// need no data.
    /// </summary>
    public void onTagIndexChangeCb(int index)
    {
        Debug.LogError("当前index====" + index);
        if (index == 0)
        {

        }
        else if (index == 1)
        {
            SingletonEx<UnionManagerCtr>.Singleton.reqInviteUserList();
        }
        else if (index == 2)
        {

        }
    }

    public void onQuitUnionClick()
    {
        // sureQuitCallback is passed as the popup's callback; the quit request is sent from there,
        // not here.
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20086), PopupBtnType.DoubleBtn, null, sureQuitCallback);
    }

    public void sureQuitCallback()
    {
        // whenLostUnionCallback is handed to JoinUnionCtr, which decides when both union screens
        // close.
        SingletonEx<JoinUnionCtr>.Singleton.reqQuitUnion(SingletonEx<UnionManagerCtr>.Singleton.whenLostUnionCallback);
    }

    public void onBreakUnionClick()
    {
        // Same pattern as quit: the break request is sent only from sureBreakCallback.
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20087), PopupBtnType.DoubleBtn, null, sureBreakCallback);
    }
    public void sureBreakCallback()
    {
        SingletonEx<JoinUnionCtr>.Singleton.reqBreakUnion(SingletonEx<UnionManagerCtr>.Singleton.whenLostUnionCallback);
    }

    /// <summary>
    /// Takes a BaseEvent so it can serve as the apply notice handler, while the default null lets
    /// OnLoadCompleted call it directly. The template cell is hidden, each applicant gets a
    /// SampleCell built from the template, the item and ApplyUserCellComponent, and the container
    /// then receives the whole new list.
    /// </summary>
    public void displayApplyList(BaseEvent evt = null)
    {
        ui_ApplyCell.gameObject.SetActive(false);
        //从本地数据得到申请加入军团的玩家数据
        List<ApplyUserItemInfo> allApplyData = SingletonEx<DataMgr>.Singleton.getUserInfoApplyUnionList();

        if (allApplyData.Count == 0)
        {
            Debug.LogError("没有申请数据");
            ui_ApplyListPanel.gameObject.SetActive(false);
            ui_NOApplyText.gameObject.SetActive(true);
        }
        else
        {
            ui_ApplyListPanel.gameObject.SetActive(true);
            ui_NOApplyText.gameObject.SetActive(false);

            List<SampleCell> tempCells = new List<SampleCell>();
            foreach (ApplyUserItemInfo itemInfo in allApplyData)
            {
                SampleCell temp = new SampleCell();
                temp.init(ui_ApplyCell.gameObject, itemInfo, typeof(ApplyUserCellComponent));
                tempCells.Add(temp);
            }
            ui_ApplyListView.setDatas(tempCells);
            ui_ApplyListView.display();
        }
    }

    public void displayInviteList()
    {
        ui_InviteCell.gameObject.SetActive(false);
        // Reads the list from the controller's model and treats null and empty alike as no data.
        if (SingletonEx<UnionManagerCtr>.Singleton.Model.inviteUserList == null || SingletonEx<UnionManagerCtr>.Singleton.Model.inviteUserList.Count == 0)
        {
            Debug.LogError("没有可邀请的玩家数据");
            ui_InviteListPanel.gameObject.SetActive(false);
            ui_NOInviteText.gameObject.SetActive(true);
        }
        else
        {
            ui_InviteListPanel.gameObject.SetActive(true);
            ui_NOInviteText.gameObject.SetActive(false);

            List<SampleCell> tempCells = new List<SampleCell>();
            foreach (InviteUserItemInfo itemInfo in SingletonEx<UnionManagerCtr>.Singleton.Model.inviteUserList)
            {
                SampleCell temp = new SampleCell();
                temp.init(ui_InviteCell.gameObject, itemInfo, typeof(InviteUserCellComponent));
                tempCells.Add(temp);
            }
            ui_InviteListView.setDatas(tempCells);
            ui_InviteListView.display();
        }
    }

}
