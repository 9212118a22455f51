/*
 * Renders the mail screen: a row of type tabs, a scrolling list of mail cells, and a detail panel
 * with content, attachments, reply and award buttons. On load the view registers itself with
 * MailMainCtr, sets its texts and listeners and selects the tab matching the controller model's
 * type. A tab change writes the type back to the model, clears the selection and rebuilds the
 * list. Selecting a cell goes from the cell through the controller back to mailcellClick. That
 * method fills the detail panel and pushes the selected id into the list items so cells can redraw
 * their highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class MailMainView : UIView
{
    public Transform ui_MailMainView;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Transform ui_DownLineImage;

    //top tag
    public ZUITable ui_TopTagPanel;
    public Text ui_ReceiveTagTxt;
    public Text ui_GroupTagTxt;
    public Text ui_SysTagTxt;
    public Text ui_SendTagTxt;
    public Button ui_SendMailBtn;
    public Text ui_SendMailBtnTxt;
    public Text ui_NOMailText;

    public Transform ui_MailPanel;
    public Transform ui_MailCell;
    public Transform ui_MailListPort;
    public SampleVerticalContainer ui_MailListView;
    public Transform ui_MailListContent;
    public Scrollbar ui_Scrollbar;

    //detail
    public Transform ui_DetailPanel;
    public Text ui_TopicTxt;
    public Text ui_NameTitle;
    public Text ui_NameTXt;
    public Text ui_TimeTitle;
    public Text ui_TimeTxt;
    public ZUIScrollText ui_MailContent;
    public Text ui_ContentTxt;
    public Button ui_ReplyBtn;
    public Text ui_ReplyBtnTxt;
    //附件bottom
    public Transform ui_FuJianObj;
    public Text ui_FujianTitle;
    public Transform ui_FujianCell;
    public Transform ui_FujianListContent;
    public Button ui_GetAwardBtn;
    public Text ui_GetAwardBtnTxt;

    /// <summary>
    /// Id of the mail in the detail panel; 0 stands for no selection and is set on load and on
    /// every tab change.
    /// </summary>
    private long selectMailId;

    private Dictionary<long, MailCellComponet> mailcellComDic;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Registering here is what lets the controller's view checks pass; until this runs,
        // refresh events and cell clicks routed through the controller do nothing.
        SingletonEx<MailMainCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_MailMainView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        mailcellComDic = new Dictionary<long, MailCellComponet>();
        selectMailId = 0;
        tempMailList = new List<MailItemData>();

        ZUIFixScreen.init(ui_DownLineImage);
        // The list port is pinned at its top edge and sized to the list view's rect, so content
        // grows downward from the top.
        ui_MailListPort.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_MailListPort.rectTransform().sizeDelta = ui_MailListView.rectTransform().rect.size;
        ui_TitleText.text = BeanFactory.getLanguageContent(20180);
        ui_BackButton.onClick.AddListener(Back);

        ui_TopTagPanel.AddChangeIndexCallback(togIndexChanged);
        ui_ReceiveTagTxt.text = BeanFactory.getLanguageContent(20181); ;
		ui_GroupTagTxt.text = BeanFactory.getLanguageContent(20182);;
        ui_SysTagTxt.text = BeanFactory.getLanguageContent(20170);
		ui_SendTagTxt.text = BeanFactory.getLanguageContent(20183);;
        ui_SendMailBtn.onClick.AddListener(writeMainClick);
		ui_SendMailBtnTxt.text = BeanFactory.getLanguageContent(20173);;
        ui_NOMailText.text = BeanFactory.getLanguageContent(20184);
		

        ui_TimeTitle.text = BeanFactory.getLanguageContent(10054);

        ui_ReplyBtnTxt.text = BeanFactory.getLanguageContent(20185);
        // The name and content labels get a Button added at runtime; displayMailDetail enables
        // each only when it has something to act on.
        ui_NameTXt.gameObject.getOrAddComponent<Button>().onClick.AddListener(userNameClick);
        ui_ReplyBtn.onClick.AddListener(replyMainClick);
        ui_ContentTxt.gameObject.getOrAddComponent<Button>().onClick.AddListener(onPointTxtClick);

        ui_FujianTitle.text = BeanFactory.getLanguageContent(20186);
        ui_GetAwardBtn.onClick.AddListener(getBtnClick);
        ui_GetAwardBtnTxt.text = BeanFactory.getLanguageContent(20187);

        // The templates are hidden; list cells and attachment rows are built from them.
        ui_MailCell.gameObject.SetActive(false);
        ui_FujianCell.gameObject.SetActive(false);
        // The tab index is the enum value minus one, the inverse of togIndexChanged; a type with
        // value 2 selects tab 1.
        ui_TopTagPanel.CurrentIndex = (int)SingletonEx<MailMainCtr>.Singleton.Model._type - 1;
        openWithAni();
    }

    private void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_MailMainView.gameObject, null);
    }

    public override void Back()
    {
        base.Back();
        // Replacing the model resets the stored type to receive before the view is popped.
        SingletonEx<MailMainCtr>.Singleton.Model = new MailMainModel();
        Singleton<UIMgr>.Singleton.PopView();
    }

    private void togIndexChanged(int index)
    {
        SingletonEx<MailMainCtr>.Singleton.Model._type = (EnumMailType)(index + 1);
        // Clearing the selection keeps the old tab's mail from being highlighted, and passing true
        // scrolls the rebuilt list to the index from getUnReadMailIndex.
        selectMailId = 0;
        displaymailListContent(true);
    }

    private void displaymailListContent(bool isGoToFirst = false)
    {
        List<MailInfo> mailList = SingletonEx<DataMgr>.Singleton.getMailListByType(SingletonEx<MailMainCtr>.Singleton.Model._type);
        // An empty list swaps the list panel for the no-mail text; the detail panel is not changed
        // here.
        if (mailList.Count == 0)
        {
            ui_NOMailText.gameObject.SetActive(true);
            ui_MailPanel.gameObject.SetActive(false);
        }
        else
        {
            ui_NOMailText.gameObject.SetActive(false);
            ui_MailPanel.gameObject.SetActive(true);
            displayMailList(mailList, isGoToFirst);
        }

    }

    /// <summary>
    /// Item data from the last build, kept so mailcellClick can change the selected id on existing
    /// items without rebuilding the list.
    /// </summary>
    private List<MailItemData> tempMailList;
    private void displayMailList(List<MailInfo> list, bool isGoToFirst = false)
    {
        List<SampleCell> cellList = new List<SampleCell>();
        tempMailList.Clear();
        foreach (MailInfo info in list)
        {
            SampleCell cell = new SampleCell();
            // Each item captures the current selectMailId, which its cell compares with its own
            // mail id to choose the highlight.
            MailItemData data = new MailItemData(selectMailId, info);
            cell.init(ui_MailCell.gameObject, data, typeof(MailCellComponet));
            cell.setIgnoreSameData(false);
            cellList.Add(cell);
            tempMailList.Add(data);
        }
        ui_MailListView.setDatas(cellList);
        ui_MailListView.display();
        if (isGoToFirst)
        {
            // The scroll index comes from DataMgr given the same list, so it lines up with the
            // cells just set.
            ui_MailListView.goToIndex(SingletonEx<DataMgr>.Singleton.getUnReadMailIndex(list));
        }
    }

    private void displayMailDetail()
    {
        MailInfo info = SingletonEx<DataMgr>.Singleton.getMailById(selectMailId);
        // A selected id that DataMgr cannot resolve hides the panel instead of leaving stale data
        // on screen.
        if (info == null)
        {
            ui_DetailPanel.gameObject.SetActive(false);
            return;
        }
        ui_DetailPanel.gameObject.SetActive(true);
        ui_TopicTxt.text = SingletonEx<MailMainCtr>.Singleton.getTopicstr(info);

        // The name button starts disabled and is enabled only in the last branch, for types other
        // than send, group and system, where userNameClick can open the sender.
        ui_NameTXt.gameObject.getOrAddComponent<Button>().enabled = false;
        if (info.type == EnumMailType.send)
        {
            ui_NameTitle.text = BeanFactory.getLanguageContent(20168);
            ui_NameTXt.text = info.CName != string.Empty ? info.CName : BeanFactory.getLanguageContent(20167);

        }
        else if (info.type == EnumMailType.group)
        {
            ui_NameTitle.text = BeanFactory.getLanguageContent(20169);
            ui_NameTXt.text = info.SName;
        }
        else if (info.type == EnumMailType.system)
        {
            ui_NameTitle.text = BeanFactory.getLanguageContent(20169);
            ui_NameTXt.text = string.Format(BeanFactory.getLanguageContent(20332), BeanFactory.getLanguageContent(20170));
        }
        else
        {
            ui_NameTXt.gameObject.getOrAddComponent<Button>().enabled = true;
            ui_NameTitle.text = BeanFactory.getLanguageContent(20169);
            ui_NameTXt.text = info.SName;
        }
        ui_TimeTxt.text = ToolsEx.coverttoDatetimeStr(info.mailTime.ToString());
        // Reply is offered for received mail, and for group mail only when someone other than the
        // current user sent it.
        bool isneedRelpy = info.type == EnumMailType.receive || (info.type == EnumMailType.group && info.userId != SingletonEx<DataMgr>.Singleton.user.userId);
        ui_ReplyBtn.gameObject.SetActive(isneedRelpy);

        // Without attachments the content area gets height 290; with attachments it shrinks to 174
        // to make room for the attachment row, keeping its current width.
        if (info.items.Count == 0)
        {
            float width = ui_MailContent.GetComponent<RectTransform>().rect.width;
            ui_MailContent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 290);
            ui_FuJianObj.gameObject.SetActive(false);
        }
        else
        {
            float width = ui_MailContent.GetComponent<RectTransform>().rect.width;
            ui_MailContent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 174);
            ui_FuJianObj.gameObject.SetActive(true);
            // A claimed mail disables and grays the award button, but its attachments are still
            // listed.
            ui_GetAwardBtn.enabled = !info.isGet;
            ui_GetAwardBtn.gameObject.setToGray(info.isGet);
            displayFUjian(info);
        }
        ui_MailContent.SetText(SingletonEx<MailMainCtr>.Singleton.getContentStr(info, false));
        // The point found in the content is stored for onPointTxtClick and moveToPos; the content
        // button is clickable only when a point was found.
        point = ToolsEx.getPointInText(ui_ContentTxt, true);
        ui_ContentTxt.gameObject.getOrAddComponent<Button>().enabled = point != null;
    }

    private void displayFUjian(MailInfo info)
    {
        //clear all fujian
        for (int i = 0; i < ui_FujianListContent.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so i is stepped back to stay at 0 until
            // childCount reaches zero and the loop ends.
            GameObject.DestroyImmediate(ui_FujianListContent.GetChild(i).gameObject);
            i--;
        }

        foreach (PropItemInfo item in info.items)
        {
            GameObject go = GameObject.Instantiate(ui_FujianCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_FujianListContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // The component is created with new and bound to the clone in DoStart rather than
            // added to it as a Unity component.
            FujianCellComponet comp = new FujianCellComponet();
            comp.DoStart(go, item);
        }
    }

    public void mailcellClick(long mailId)
    {
        selectMailId = mailId;
        displayMailDetail();
        // Every item from the last build gets the new id, so cells redrawn by refreshIfVisible can
        // move the highlight to the selected mail.
        foreach (MailItemData item in tempMailList)
        {
            item.curMailId = selectMailId;
        }
        ui_MailListView.refreshIfVisible();
    }

    public void reFreshSelectData()
    {
        // Called by the controller after refresh events; false keeps the scroll position, and the
        // detail panel is re-read so read and claimed states update.
        displaymailListContent(false);
        displayMailDetail();
    }

    public void userNameClick()
    {
        MailInfo info = SingletonEx<DataMgr>.Singleton.getMailById(selectMailId);
        // A mail with user id 0 opens nothing.
        if (info != null && info.userId != 0)
        {
            SingletonEx<PowerDetailCtr>.Singleton.openPowerDetailView(info.userId, PowerDetailModel.OpenType.inWorld);
        }
    }

    public void getBtnClick()
    {
        MailInfo info = SingletonEx<DataMgr>.Singleton.getMailById(selectMailId);
        if (info != null && !info.isGet && info.items.Count > 0)
        {
            // canGetProps answers through reqgetMailFujian, which sends the award request only
            // when it receives true.
            AwardTipsComp.canGetProps(info.items, reqgetMailFujian);
        }
    }

    public void reqgetMailFujian(bool iscan)
    {
        if (iscan)
        {
            SingletonEx<MailMainCtr>.Singleton.reqMailGetAward(selectMailId);
        }
    }

    public void writeMainClick()
    {
        SingletonEx<SendMailCtr>.Singleton.openWriteMailView();
    }

    public void replyMainClick()
    {
        MailInfo info = SingletonEx<DataMgr>.Singleton.getMailById(selectMailId);
        if (info == null)
        {
            // Without a resolvable selection the write view opens with no recipient; otherwise the
            // sender's name is filled in.
            SingletonEx<SendMailCtr>.Singleton.openWriteMailView();
        }
        else
        {
            SingletonEx<SendMailCtr>.Singleton.openWriteMailView(info.SName);
        }
    }

    private void onPointTxtClick()
    {
        if (point != null)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001),
                    string.Format(BeanFactory.getLanguageContent(10085), point.x + "", point.y + ""),
                    PopupBtnType.SingleBtn, null, moveToPos);
        }
    }
    private void moveToPos()
    {
        // The mail view is closed before the map moves to the point's coordinates.
        SingletonEx<MailMainCtr>.Singleton.closeView();
        if (point == null)
        {
            return;
        }
        Vector2 pos = new Vector2(point.x, point.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(pos);
    }
    /// <summary>
    /// Coordinates found in the current mail's content, or null; replaced each time the detail
    /// panel is filled.
    /// </summary>
    Message.Point point;
}

/// <summary>
/// Pairs one mail with the selected id; mailcellClick overwrites that id in place when the
/// selection changes.
/// </summary>
public class MailItemData
{
    public long curMailId;
    public Message.MailInfo data;

    public MailItemData(long curMailId, Message.MailInfo info)
    {
        this.curMailId = curMailId;
        this.data = info;
    }
}

public class MailCellComponet : ComponentEx
{
    public Button ui_backGround;
    public Image ui_ReadImage;
    public Image ui_AwardImage;
    public Text ui_CellTitle;
    public Text ui_CellContent;
    public Text ui_CellTime;

    private long _curMailId;
    /// <summary>
    /// Setting this redraws the highlight, so display assigns _info first, because setSelected
    /// reads _info.uId.
    /// </summary>
    private long curMailId
    {
        get { return _curMailId; }
        set
        {
            _curMailId = value;
            setSelected(_curMailId);
        }
    }

    private MailInfo _info;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
        ui_backGround.onClick.AddListener(clicked);
    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        // Only a MailItemData in the first slot is displayed; other data leaves the cell as it
        // was.
        if (data != null && data.Length > 0 && data[0] is MailItemData)
        {
            display(data[0] as MailItemData);
        }
    }

    public override void moveToPosCB()
    {
        base.moveToPosCB();
        // The container's move callback selects the cell as if it had been clicked.
        clicked();
    }

    public void display(MailItemData data)
    {
        _info = data.data;
        curMailId = data.curMailId;
        // Sent mail gets one fixed sprite; other types choose a sprite by isRead.
        if (_info.type == EnumMailType.send)
        {
            Singleton<Res>.Singleton.SetImageSprite(ui_ReadImage, "youjian_fajian");
        }
        else
        {
            if (_info.isRead)
            {
                Singleton<Res>.Singleton.SetImageSprite(ui_ReadImage, "youjian_yidu");
            }
            else
            {
                Singleton<Res>.Singleton.SetImageSprite(ui_ReadImage, "youjian_weidu");
            }
        }
        // The award marker appears only for mail with items, with a sprite chosen by whether they
        // were claimed.
        if (_info.items.Count == 0)
        {
            ui_AwardImage.gameObject.SetActive(false);
        }
        else
        {
            ui_AwardImage.gameObject.SetActive(true);
            if (_info.isGet)
            {
                Singleton<Res>.Singleton.SetImageSprite(ui_AwardImage, "youjian_lingqu");
            }
            else
            {
                Singleton<Res>.Singleton.SetImageSprite(ui_AwardImage, "youjian_weilingqu");
            }
        }

        if (_info.type == EnumMailType.send)
        {
            // The title shows the recipient for sent mail and the sender otherwise, with system
            // mail using a formatted fixed entry instead of a name.
            string name = _info.CName != string.Empty ? _info.CName : BeanFactory.getLanguageContent(20167);
            ui_CellTitle.text = BeanFactory.getLanguageContent(20168) + ":" + name;
        }
        else
        {

            string toname = _info.type != EnumMailType.system ? _info.SName : string.Format(BeanFactory.getLanguageContent(20332), BeanFactory.getLanguageContent(20170));
            ui_CellTitle.text = BeanFactory.getLanguageContent(20169) + ":" + toname;
        }

        ui_CellContent.text = SingletonEx<MailMainCtr>.Singleton.getContentStr(_info, true);
        ui_CellTime.text = SingletonEx<MailMainCtr>.Singleton.getSendmailTimeTxt(_info);

    }

    public void clicked()
    {
        if (_info != null)
        {
            // Goes through the controller, which calls the view's mailcellClick only while the
            // view is open.
            SingletonEx<MailMainCtr>.Singleton.oneMailClicked(_info.uId);
        }
    }

    public void setSelected(long mailId)
    {
        // The selected cell gets the second background and a yellow title, and an unread selected
        // mail sends a view request; each redraw of a selected cell whose _info is still unread
        // sends it again.
        if (mailId == _info.uId)
        {
            Singleton<Res>.Singleton.SetImageSprite(ui_backGround.GetComponent<Image>(), "youjian_beijing2");
            ui_CellTitle.color = ColorEx.yellowNormal;
            ui_CellContent.color = Color.white;
            if (!_info.isRead)
            {
                SingletonEx<MailMainCtr>.Singleton.reqViewMail(_info.uId);
            }
        }
        else
        {
            Singleton<Res>.Singleton.SetImageSprite(ui_backGround.GetComponent<Image>(), "youjian_beijing1");
            ui_CellTitle.color = ColorEx.blueNormal;
            ui_CellContent.color = ColorEx.blueNormal;
        }
    }
}

/// <summary>
/// Fills one attachment clone with the item's count, name and icon from the prop tables; icons of
/// prop types 6 and 7 get a click handler, and other types get a tip component carrying the prop's
/// purpose id.
/// </summary>
public class FujianCellComponet : ComponentEx
{
    public Image ui_FujianIcon;
    public Text ui_FujianName;
    public Text ui_FujianNum;
    private t_propBean propBean;

    public void DoStart(GameObject go, PropItemInfo data)
    {
        this.AutoSetGoProperty(this, go);
        ui_FujianNum.text = data.num.intTransformStringKTM();
        propBean = BeanFactory.getPropBean(data.id);
        // An unknown prop id leaves only the count filled in.
        if (propBean != null)
        {
            ui_FujianName.text = propBean.name;
            t_iconListBean iconName = BeanFactory.getIconNameBeanById(propBean.icon);
            if (iconName != null)
            {
                Singleton<Res>.Singleton.SetImageSprite(ui_FujianIcon, iconName.pic);
            }
            // The clone may carry either component from the template, so the unused one is removed
            // and listeners cleared before adding, leaving one handler per icon.
            if (propBean.type == 6 || propBean.type == 7)
            {
                ui_FujianIcon.gameObject.removeComponent<ClickTipComp>();
                ui_FujianIcon.gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
                ui_FujianIcon.gameObject.getOrAddComponent<Button>().onClick.AddListener(onclickAward);
            }
            else
            {
                if (ui_FujianIcon.gameObject.GetComponent<Button>() != null)
                {
                    ui_FujianIcon.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    ui_FujianIcon.gameObject.removeComponent<Button>();
                }
                ui_FujianIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean.purpose);
            }

        }
    }

    public void onclickAward()
    {
        // Reached only for types 6 and 7: type 6 opens the hero view for the prop's t_id, type 7
        // the skill detail.
        if (propBean.type == 6)
        {
            c_HeroData data = new c_HeroData();
            data.initCId(propBean.t_id);
            SingletonEx<HeroInfoCtr>.Singleton.show(data);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.showSkillDetailWithConfig(propBean.t_id);
        }
    }
}
