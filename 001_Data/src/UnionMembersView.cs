/*
 * Screen listing the union's members, with a pinned row for the current user. On load it registers
 * with UnionMembersCtr, sizes the list view from the panel and sets the localized headers. It also
 * prepares a MemberCellComponent on the pinned row and keeps that row hidden until data arrives.
 * The controller calls displayMemberList after each member reply. It builds one SampleCell per
 * member for the SampleVerticalContainer, records the user's index in myInfoIndex and shows the
 * pinned row in mine mode. A click on that row goes back through the controller into
 * positionToMyData, which scrolls to that index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Message;

public class UnionMembersView : UIView {
    #region view object
    public Transform ui_UnionMembersView;
    public Transform ui_ImageBg;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Button ui_HelpBtn;
    public Text ui_titleTxt1;
    public Text ui_titleTxt2;
    public Text ui_titleTxt3;
    public Text ui_titleTxt4;
    public Text ui_titleTxt5;
    public Text ui_titleTxt6;
    public Text ui_titleTxt7;
    public Text ui_titleTxt8;
    public Transform ui_MemberListPanel;
    public Transform ui_memberCell;
    public Transform ui_MemberListContent;
    public Transform ui_MemberListView;
    public Transform ui_MyMemberCell;
    #endregion

    private MemberCellComponent myMemberCom;
    private int myInfoIndex;

    public override void OnLoadCompleted() {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<UnionMembersCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_UnionMembersView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_ImageBg);
        Vector2 panelsize = ui_MemberListPanel.rectTransform().rect.size;
        // Pivot at top centre keeps the top edge fixed while resizing. The list is 48 units
        // narrower and 156 shorter than the panel; for example, a 1000x800 panel gives a 952x644
        // list.
        ui_MemberListView.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_MemberListView.rectTransform().sizeDelta = new Vector2(panelsize.x - 48, panelsize.y - 156);
        ui_TitleText.text = BeanFactory.getLanguageContent(20103);
        ui_BackButton.onClick.AddListener(Back);
        ui_HelpBtn.onClick.AddListener(onhelp);
        ui_titleTxt1.text = BeanFactory.getLanguageContent(10123);
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20104);
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20105);
        ui_titleTxt4.text = BeanFactory.getLanguageContent(10053);
        ui_titleTxt5.text = BeanFactory.getLanguageContent(19806003);
        ui_titleTxt6.text = BeanFactory.getLanguageContent(20091);
        ui_titleTxt7.text = BeanFactory.getLanguageContent(20106);
        ui_titleTxt8.text = BeanFactory.getLanguageContent(20107);
        myMemberCom = new MemberCellComponent();
        myMemberCom.DoStart(ui_MyMemberCell.gameObject);
        ui_MyMemberCell.gameObject.SetActive(false);
        openWithAni();
    }

    private void openWithAni() {
        ToolsEx.showViewWithAni(ui_UnionMembersView.gameObject);
    }

    public override void Back() {
        base.Back();
        // Replacing the controller's model discards the cached member list, so a reopened view
        // starts without the old data.
        SingletonEx<UnionMembersCtr>.Singleton.Model = new UnionMembersModel();
        SingletonTemplate<UIMgr>.Singleton.PopView(true, null);
    }

    public void onhelp() {
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 19815005);
    }

    public void displayMemberList() {
        // Reset first so that, when the user is not in the list, positionToMyData has nothing to
        // scroll to.
        myInfoIndex = -1;
        UnionMemberInfo myInfo = null;
        if (SingletonEx<UnionMembersCtr>.Singleton.Model.memberList != null && SingletonEx<UnionMembersCtr>.Singleton.Model.memberList.Count > 0) {
            List<SampleCell> data = new List<SampleCell>();
            for (int i = 0, imax = SingletonEx<UnionMembersCtr>.Singleton.Model.memberList.Count; i < imax; i++) {
                SampleCell cell = new SampleCell();
                UnionMemberInfo info = SingletonEx<UnionMembersCtr>.Singleton.Model.memberList[i];
                // Each SampleCell pairs the shared template with one member and the
                // MemberCellComponent type; the container receives the whole list and displays it.
                cell.init(ui_memberCell.gameObject, info, typeof(MemberCellComponent));
                data.Add(cell);
                if (info.userId == SingletonEx<DataMgr>.Singleton.user.userId) {
                    myInfo = info;
                    myInfoIndex = i;
                }
            }
            SampleVerticalContainer verticalContainer = ui_MemberListView.gameObject.GetComponent<SampleVerticalContainer>();
            verticalContainer.setDatas(data);
            verticalContainer.display();
        }
        // Runs even for an empty or unset list, so the pinned row is hidden when the user is not
        // found.
        showMyMemberInfo(myInfo);
    }

    public void showMyMemberInfo(UnionMemberInfo myInfo) {
        // The pinned row is hidden when there is no info for the user or the component was never
        // created.
        if (myInfo == null || myMemberCom == null)
            ui_MyMemberCell.gameObject.SetActive(false);
        else {
            ui_MyMemberCell.gameObject.SetActive(true);
            myMemberCom.initData(myInfo,MemberCellComponent.InfoType.mine);
        }
    }

    public void positionToMyData() {
        SampleVerticalContainer scrollrect = ui_MemberListView.gameObject.GetComponent<SampleVerticalContainer>();
        // Scrolls only after a displayMemberList call that found the user; otherwise myInfoIndex
        // stays -1 and nothing moves.
        if (myInfoIndex > -1 && scrollrect != null) {
            scrollrect.goToIndex(myInfoIndex);
        }
    }
}
