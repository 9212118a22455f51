/*
 * Shows a popup listing the notices for the current language, with a content pane for the selected
 * one. OnLoadCompleted binds fields, registers the view with AnnouncementCtr, points its canvas at
 * the main UI camera and sets up the popup helper. origin_Start clears the selection and builds
 * the list; displayView rebuilds it again whenever announceDownSuc fires. Clicking a title goes
 * through AnnouncementCtr, which calls back into displayCurAnnounce and displayAnnounInfo. Back
 * plays the popup close and then pops the view and returns to the login screen's announcement
 * display.
 */
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AnnouncementView : UIView
{
    public UnityEngine.Transform ui_AnnouncementView;
    public UnityEngine.Transform ui_AnnouncementPanel;
    public UnityEngine.UI.Button ui_FrameCloseBtn;
    public UnityEngine.UI.Button ui_backButton;
    public UnityEngine.UI.Text ui_TitleText;
    public UnityEngine.Transform ui_TtleCell;
    public UnityEngine.Transform ui_TitleScrollContent;
    public UnityEngine.UI.ScrollRect ui_TitleScrollView;
    public UnityEngine.UI.Text ui_ContentText;
    public PopUpViewComp comp;
    private List<AnnouncementTitleComp> announceList;

    public AnnouncementView()
    {
    }

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        base.AutoSetGoProperty(this);
        this.announceList = new List<AnnouncementTitleComp>();
        this.ui_TitleScrollView.enabled = true;
        // AnnouncementCtr.refreshCurAnnounce acts only while this reference is set.
        SingletonEx<AnnouncementCtr>.Singleton.view = this;
        ui_AnnouncementView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        this.comp = new PopUpViewComp();
        this.comp.DoStart(this.ui_AnnouncementView.gameObject, null);
    }

    public override void origin_Start()
    {
        this.RootObject.SetActive(true);
        this.announceList = new List<AnnouncementTitleComp>();
        this.ui_TitleText.text = BeanFactory.getLanguageContent(10306);
        // Clearing the selection lets displayView pick the first notice. With no notices it stays
        // null and the content text is left as is.
        SingletonEx<AnnouncementCtr>.Singleton.Model.curdata = null;
        this.displayView(null);
    }

    public override void AddListener()
    {
        base.AddListener();
        this.ui_FrameCloseBtn.onClick.AddListener(new UnityAction(this.Back));
        this.ui_backButton.onClick.AddListener(new UnityAction(this.Back));
        GlobalED.addListener(EventId.announceDownSuc, new UnityAction<BaseEvent>(this.displayView));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        this.ui_backButton.onClick.RemoveAllListeners();
        this.ui_FrameCloseBtn.onClick.RemoveAllListeners();
        GlobalED.removeListener(EventId.announceDownSuc, new UnityAction<BaseEvent>(this.displayView));
    }

    public override void Back()
    {
        base.Back();
        // The view is not popped here. The close is handed to PopUpViewComp, which calls
        // popUpViewClose as its completion callback.
        this.comp.onCloseCurScene(new UnityAction(this.popUpViewClose));
    }

    private void popUpViewClose()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<AnnouncementView>(false, null);
        SingletonEx<LoginMainCtr>.Singleton.displayAnnounce();
    }

    public void displayView(BaseEvent evt = null)
    {
        this.announceList.Clear();
        // DestroyImmediate removes the child at once, so the i-- keeps the loop at index 0 until
        // nothing is left. For example, with three children, child 0 is destroyed three times.
        for (int i = 0; i < this.ui_TitleScrollContent.childCount; i++)
        {
            UnityEngine.Object.DestroyImmediate(this.ui_TitleScrollContent.GetChild(i).gameObject);
            i--;
        }
        List<NoticeJsonData> noticeWihtCurLanguage = SingletonBehaviour<Main>.Singleton.getNoticeWihtCurLanguage();
        for (int j = 0; j < noticeWihtCurLanguage.Count; j++)
        {
            // The first notice becomes the selection on every rebuild. This replaces an earlier
            // choice when the list is rebuilt after a download.
            if (j == 0)
            {
                SingletonEx<AnnouncementCtr>.Singleton.Model.curdata = noticeWihtCurLanguage[j];
            }
            // The hidden title cell is cloned as a template and activated. Each clone's own
            // AnnouncementTitleComp is kept in announceList for the selection refresh.
            GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.ui_TtleCell.gameObject);
            item.SetActive(true);
            item.transform.SetParent(this.ui_TitleScrollContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            AnnouncementTitleComp comp = new AnnouncementTitleComp();
            comp.DoStart(item, noticeWihtCurLanguage[j]);
            this.announceList.Add(comp);
        }
        // True only when at least one notice was listed; the content pane then shows the first
        // notice.
        if (SingletonEx<AnnouncementCtr>.Singleton.Model.curdata != null)
        {
            this.displayCurAnnounce(SingletonEx<AnnouncementCtr>.Singleton.Model.curdata);
            this.displayAnnounInfo(SingletonEx<AnnouncementCtr>.Singleton.Model.curdata);
        }
    }

    public void displayCurAnnounce(NoticeJsonData curSelectAnnounce)
    {
        // Every row compares itself against the selection, so exactly the matching row is
        // highlighted.
        for (int i = 0; i < this.announceList.Count; i++)
        {
            this.announceList[i].refreshAnnounceSelectStatus(curSelectAnnounce);
        }
    }

    public void displayAnnounInfo(NoticeJsonData curSelectAnnounce)
    {
        this.ui_ContentText.text = curSelectAnnounce.content;
    }
}
