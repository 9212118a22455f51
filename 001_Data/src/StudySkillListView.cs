/*
 * Sets up the study-skill screen once Unity finishes loading it. It registers itself on the
 * controller, points its canvas at the main UI camera, fits the bottom panel to the screen, sets
 * the title, builds a skill list over the content node, fills it from the study pool and plays the
 * opening animation. Back leaves the screen by popping it from the UI stack. Before that, if the
 * refresh flag is true, it broadcasts a skill-list refresh event.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;
using UnityEngine.UI;

public class StudySkillListView : UIView
{
    /// <summary>
    /// When true, Back sends onRefreshSkillListView before the screen is popped.
    /// </summary>
    public bool isShouldRefreshListView = false;

    public DragHeroItem decomposeHero;
    public Transform ui_StudySkillList;
    public Transform ui_DownPanel;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Transform ui_skillListContent;
    public Transform ui_HerosScrollView;
    public SkillListView skillListView;
    public SkillModel skillModel;
    public DecomposeSkillModel model;
    public List<Hero> heroList;
    public List<DragHeroItem> heroCellList;
	public long curSelectHeroId = -1;
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        this.AutoSetGoProperty(this);


        // Storing this instance on the controller lets controller code reach the open screen.
        SingletonEx<StudySkillListCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_StudySkillList.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_DownPanel);        
        initTransform();
        skillListView = new SkillListView();
        skillListView.DoStart(ui_skillListContent.gameObject);
        addListeners();
        displayView();
        openWithAni();
    }

    void addListeners()
    {
        // Removing first means repeated calls leave only one Back handler on the button instead of
        // stacking duplicates.
        removeListeners();
        ui_BackButton.onClick.AddListener(Back);
    }

    void removeListeners()
    {
        ui_BackButton.onClick.RemoveListener(Back);
    }

    public void initTransform()
    {
        ui_TitleText.text = BeanFactory.getLanguageContent(30091);
    }

    public void displayView()
    {
        // Passes an empty type array to showStudyPool.
        showSkillView(new int[] { });
    }

    public void showSkillView(params int[] type)
    {
        // If the list was never built, the call does nothing.
        if (skillListView != null)
        {
            skillListView.showStudyPool(type);
        }
    }


    /// <summary>
    /// 打开界面动画
    /// </summary>
    private void openWithAni()
    {
        ToolsEx.showViewWithAni(this.ui_StudySkillList.gameObject, () =>
        {

        });
    }

    public override void Back()
    {
        base.Back();

        if (isShouldRefreshListView)
        {
            GlobalED.dispatchEvent(EventId.onRefreshSkillListView, null);
        }

        SingletonTemplate<UIMgr>.Singleton.PopView(true, null);
    }
}
