/*
 * Popup showing another player's power details, with buttons to blacklist, appoint, kick from the
 * union or write a private mail. OnLoadCompleted registers the view on PowerDetailCtr, binds
 * widgets and handlers, fills static labels from language content and draws the data. Every
 * handler and displayDetailData read PowerDetailCtr's shared model instead of keeping a copy.
 * Closing goes through PopUpViewComp's close callback, which resets the controller's model and
 * pops the view before any caller action runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PowerDetailView : UIView
{
    public Transform ui_PowerDetailView;

    public Transform ui_Content;

    public Transform ui_MemBerDetailPanel;

    public Button ui_MemberPanelClose;

    public Text ui_DetailTitleText;

    public Button ui_CloseBtn;

    public Text ui_DetailUserName;

    public Text ui_ShengwangTitle;

    public Text ui_DetailShengwang;

    public Text ui_DetailBelongTitle;

    public Text ui_DetailUnionName;

    public Text ui_DetailUnionJob;

    public Transform ui_part3Bg;

    public Text ui_SupBelongTitle;

    public Text ui_SupUnionName;

    public Transform ui_part4Bg;

    public Text ui_introduceTitle;

    public Text ui_UserDes;

    public Button ui_AddBlackBtn;

    public Button ui_SetJobBtn;

    public Button ui_PutoutBtn;

    public Button ui_SendMailBtn;

    public Text ui_AddBlackBtnTxt;

    public Text ui_SetJobBtnTxt;

    public Text ui_PutoutBtnTxt;

    public Text ui_SendMailBtnTxt;

    public Transform ui_SetJobObj;

    public Transform ui_SetJobPanel;
    PopUpViewComp comp;
    SetJobPanelComponent component;
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        // The controller reads this reference to refresh on blacklist changes, to close the popup,
        // and to avoid pushing a second copy.
        SingletonEx<PowerDetailCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        // Renders the popup canvas through the main UI camera held by CommonCtr, so that
        // controller's view must already be loaded.
        ui_PowerDetailView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ui_MemberPanelClose.onClick.AddListener(Back);
        ui_CloseBtn.onClick.AddListener(Back);
        ui_AddBlackBtn.onClick.AddListener(onAddBlackClick);
        ui_SetJobBtn.onClick.AddListener(onSetJobClick);
        ui_PutoutBtn.onClick.AddListener(onkickClick);
        ui_SendMailBtn.onClick.AddListener(onSendMailClick);

        ui_DetailTitleText.text = BeanFactory.getLanguageContent(20058);
        ui_ShengwangTitle.text = BeanFactory.getLanguageContent(20059);
        ui_DetailBelongTitle.text = BeanFactory.getLanguageContent(20060);
        ui_SupBelongTitle.text = BeanFactory.getLanguageContent(10270);
        ui_introduceTitle.text = BeanFactory.getLanguageContent(20061);
        ui_AddBlackBtnTxt.text = BeanFactory.getLanguageContent(20062);
        ui_SetJobBtnTxt.text = BeanFactory.getLanguageContent(20063);
        ui_PutoutBtnTxt.text = BeanFactory.getLanguageContent(20064);
        ui_SendMailBtnTxt.text = BeanFactory.getLanguageContent(20065);

        // The union name texts get a Button if they lack one, which makes them clickable links to
        // the union view.
        ui_DetailUnionName.gameObject.getOrAddComponent<Button>().onClick.AddListener(onUnionNameClick);
        ui_SupUnionName.gameObject.getOrAddComponent<Button>().onClick.AddListener(onSupUnionNameClick);

        displayDetailData();

        // The panel is a hidden template that onSetJobClick clones under ui_SetJobObj.
        ui_SetJobPanel.gameObject.SetActive(false);



        // CloseCurView calls into this component, so it must exist before any close.
        comp = new PopUpViewComp();
        comp.DoStart(ui_PowerDetailView.gameObject);
    }

    public override void Back()
    {
        base.Back();
        CloseCurView();
    }

    public void CloseCurView(UnityEngine.Events.UnityAction action = null)
    {
       
        // The caller's action runs only after the model has been reset and the view popped.
        comp.onCloseCurScene(() =>
        {
            popUpViewClose();
            if(action!=null)
            action();
        });
    }


    #region webUtil
    /// <summary>
    /// 关闭自己的view
    /// </summary>
    void popUpViewClose()
    {
        // Replacing the model drops the displayed info, so a later opening cannot show stale
        // details.
        SingletonEx<PowerDetailCtr>.Singleton.Model = new PowerDetailModel();

        UIMgr.Singleton.PopView<PowerDetailView>(false);
    }





    #endregion

    #region 按钮点击事件
    /// <summary>
    /// 黑名单按钮点击
    /// </summary>
    public void onAddBlackClick()
    {
        // Toggles: a user already on the blacklist is removed. Otherwise an add is requested
        // unless the list is full.
        Message.DataHandleType type = Message.DataHandleType.add;
        if (SingletonEx<DataMgr>.Singleton.isInBlackListById(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId))
        {
            type = Message.DataHandleType.remove;
        }
        else
        {
            // The add is refused once the blacklist count reaches the configured value. For
            // example, a value of 50 with 50 entries shows the notice and sends nothing. The
            // button label is redrawn when the controller gets the blacklist-changed event.
            if (BeanFactory.getAnythingBean(154).value <= SingletonEx<DataMgr>.Singleton.getAllBlackList().Count)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20211), 2, true);
                return;
            }
        }
       SingletonEx<PowerDetailCtr>.Singleton.reqBlackList(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, type);
    }

    /// <summary>
    /// 设置职位按钮点击
    /// </summary>
    public void onSetJobClick()
    {
        // Proceeds only when the local player's union job value is lower than the target's.
        // Otherwise a single-button notice is shown.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionJobType < SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType)
        {
            // Removes any panel from a previous click so at most one copy sits under ui_SetJobObj.
            // DestroyImmediate is needed because the loop tests childCount, which a deferred
            // Destroy would not lower in time.
            while (ui_SetJobObj.childCount > 0)
            {
                GameObject.DestroyImmediate(ui_SetJobObj.GetChild(0).gameObject);
            }

            GameObject go = GameObject.Instantiate(ui_SetJobPanel.gameObject) as GameObject;
            go.SetActive(true);
            // Scale and position are reset after parenting so the clone sits at the holder's
            // origin at unit scale.
            go.transform.SetParent(ui_SetJobObj);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            component = new SetJobPanelComponent();
            component.DoStart(go);

           
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20066), PopupBtnType.SingleBtn);
        }
    }

    /// <summary>
    /// 踢出联盟按钮点击
    /// </summary>
    public void onkickClick()
    {
        // Any job other than UnionJobType.loser gets a single-button notice. That job gets a
        // two-button confirmation whose confirm path runs sureKickCb.
        if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType != Message.UnionJobType.loser)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20067), PopupBtnType.SingleBtn);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20068), PopupBtnType.DoubleBtn,null, sureKickCb);

        }
    }

    public void sureKickCb()
    {
        // Sends the kick through UnionMembersCtr and closes the popup without waiting for a reply.
        SingletonEx<UnionMembersCtr>.Singleton.reqKickoutUnion(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId);
        CloseCurView();
    }

    /// <summary>
    /// 发送私信
    /// </summary>
    public void onSendMailClick()
    {
        SingletonEx<SendMailCtr>.Singleton.openWriteMailView(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userName);
    }

    /// <summary>
    /// 联盟名称点击
    /// </summary>
    public void onUnionNameClick()
    {
       // openUnionView ignores ids of zero or below, so clicking does nothing for a player without
       // a union.
       SingletonEx<PowerDetailCtr>.Singleton.openUnionView(SingletonEx<PowerDetailCtr>.Singleton.Model.info.unionId);
        
    }

    /// <summary>
    /// 上级联盟点击
    /// </summary>
    public void onSupUnionNameClick()
    {
        SingletonEx<PowerDetailCtr>.Singleton.openUnionView(SingletonEx<PowerDetailCtr>.Singleton.Model.info.supUnionId);
        
    }
    #endregion

    #region 数据处理
    /// <summary>
    /// 显示玩家 详细信息
    /// </summary>
    public void displayDetailData()
    {
        // Leaves the widgets unchanged until the controller's model holds info.
        if (SingletonEx<PowerDetailCtr>.Singleton.Model.info != null)
        {
            ui_DetailUserName.text = SingletonEx<PowerDetailCtr>.Singleton.Model.info.userName;
            ui_DetailShengwang.text = SingletonEx<PowerDetailCtr>.Singleton.Model.info.shengwang + "";
            // A union id of zero or below shows a fallback language text instead of the union
            // name.
            ui_DetailUnionName.text = SingletonEx<PowerDetailCtr>.Singleton.Model.info.unionId > 0 ? SingletonEx<PowerDetailCtr>.Singleton.Model.info.unionName : BeanFactory.getLanguageContent(10024);
            ui_DetailUnionJob.text = ToolsEx.getUnionJobStr(SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType);
            ui_UserDes.text = SingletonEx<PowerDetailCtr>.Singleton.Model.info.userDse;
            // The superior-union block shows only with a positive id and a non-empty name. When it
            // is hidden, the description background grows from 178 to 231 high (53 more) at the
            // same 712 width to fill the gap.
            if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.supUnionId > 0 && !String.IsNullOrEmpty(SingletonEx<PowerDetailCtr>.Singleton.Model.info.supUnionName))
            {
                ui_SupUnionName.text = SingletonEx<PowerDetailCtr>.Singleton.Model.info.supUnionName;
                ui_part3Bg.gameObject.SetActive(true);
                ui_part4Bg.rectTransform().sizeDelta = new Vector2(712, 178);
            }
            else
            {
                ui_part3Bg.gameObject.SetActive(false);
                ui_part4Bg.rectTransform().sizeDelta = new Vector2(712, 231);
            }

            // Job and kick buttons never show when opened from the world map. From the union list
            // they follow the local player's rights, and only when the target is in the same
            // union.
            if (SingletonEx<PowerDetailCtr>.Singleton.Model.openType == PowerDetailModel.OpenType.inWorld)
            {
                ui_SetJobBtn.gameObject.SetActive(false);
                ui_PutoutBtn.gameObject.SetActive(false);
            }
            else
            {
                if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.unionId == SingletonEx<DataMgr>.Singleton.user.myUnion.unionId)
                {
                    ui_SetJobBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.setJob));
                    ui_PutoutBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.kickMember));
                }
                else
                {
                    ui_SetJobBtn.gameObject.SetActive(false);
                    ui_PutoutBtn.gameObject.SetActive(false);
                    Debug.LogError("dev 从联盟中打开，但是联盟ID 缺不相同");
                }
            }
            // A blacklisted user cannot be mailed, and the blacklist button switches to a
            // different label.
            if (SingletonEx<DataMgr>.Singleton.isInBlackListById(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId))
            {
                ui_SendMailBtn.gameObject.SetActive(false);
                ui_AddBlackBtnTxt.text = BeanFactory.getLanguageContent(20069);
            }
            else
            {
                ui_SendMailBtn.gameObject.SetActive(true);
                ui_AddBlackBtnTxt.text = BeanFactory.getLanguageContent(20062);
            }
            //自己显示当前
            if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId == SingletonEx<DataMgr>.Singleton.user.userId)
            {
                // Applied last so it overrides the earlier visibility choices when the info
                // describes the local player.
                ui_AddBlackBtn.gameObject.SetActive(false);
                ui_SetJobBtn.gameObject.SetActive(false);
                ui_PutoutBtn.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
