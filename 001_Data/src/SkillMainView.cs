/*
 * Skill main screen that shows the player's skill experience, two buttons leading to other
 * controllers, and a SkillListView in skill pool mode. OnLoadCompleted runs first, registering the
 * view with SkillMainCtr and setting the canvas camera. origin_Start then sets the texts, builds
 * the list and shows every skill type. Role data events keep the experience label current until
 * the view is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
public class SkillMainView : UIView
{
    public Transform ui_SkillMainView;
    public Transform ui_DownPanel;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Transform ui_SkillImagePanel;
    public Button ui_obtainSkillExp;
    public Text ui_obtainSkillExpTxt;
    public Button ui_obtainSkill;
    public Text ui_obtainSkillTxt;
    public Transform ui_skillListContent;
    public Text ui_SkillExpNum;
    public SkillListView skillListView;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        // Registering here lets SkillMainCtr forward requests to this instance.
        SingletonEx<SkillMainCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        // Renders the canvas with the main UI camera held by CommonCtr's view.
        this.ui_SkillMainView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }

    public override void origin_Start()
    {
        openWithAni();
        ZUIFixScreen.init(this.ui_DownPanel);
        ui_TitleText.text = BeanFactory.getLanguageContent(30090);
        ui_obtainSkillExpTxt.text = BeanFactory.getLanguageContent(19801174);
        ui_obtainSkillTxt.text = BeanFactory.getLanguageContent(19801175);
         ui_BackButton.onClick.AddListener(Back);
        //创建技能列表
        skillListView = new SkillListView();
        // The list is created here, so showSkillView and the other list calls do nothing before
        // origin_Start has run.
        skillListView.DoStart(this.ui_skillListContent.gameObject);
        // No arguments means no type filter, so every skill type is listed.
        showSkillView();
    }   
    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.onRoleDataUpdate, onRoleDataUpdate);
        this.ui_obtainSkillExp.onClick.AddListener(onObtainSkillExp);
        this.ui_obtainSkill.onClick.AddListener(onObtainNewSkill);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the global listener added in AddListener, so role updates stop reaching a
        // destroyed view.
        GlobalED.removeListener(EventId.onRoleDataUpdate, onRoleDataUpdate);
    }
    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }
    void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_SkillMainView.gameObject,()=>{
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, null);
        });
    }
    /// <summary>
    /// 分解相同的技能
    /// </summary>
    void onObtainNewSkill()
    {
        SingletonEx<DecomposeSkillCtr>.Singleton.show(-1L);
    }
    /// <summary>
    /// 获取技能经验
    /// </summary>
    void onObtainSkillExp()
    {
        SingletonEx<ObtainSkillExpCtr>.Singleton.show();
    }
    /// <summary>
    /// 分类显示技能
    /// </summary>
    /// <param name="type"></param>
    public void showSkillView(params int[] type)
    {
        if (skillListView != null)
        {
            // The experience label is refreshed together with the list.
            refreshExp();
            skillListView.showSkillPool(type);
        }
    }
    /// <summary>
    /// 玩家信息发生变化
    /// </summary>
    /// <param name="evt"></param>
    void onRoleDataUpdate(BaseEvent evt)
    {
        refreshExp();
    }
    public void refreshExp()
    {
        // Shows the skillExp value from DataMgr's user data as a plain number.
        ui_SkillExpNum.text = SingletonEx<DataMgr>.Singleton.user.skillExp.ToString();
    }
    /// <summary>
    /// 显示选择技能类型
    /// </summary>
    /// <param name="isShow"></param>
    public void showSkillCategoryView(bool isShow = true)
    {
        if (skillListView != null)
        {
            skillListView.showCategoryView(isShow);
        }
    }
    /// <summary>
    /// 显示刚解锁技能
    /// </summary>
    /// <param name="info"></param>
    public void showSelectSkill(SkillInfo info)
    {
        // Does nothing while the list container is inactive or before the list has been created.
        if (ui_skillListContent.gameObject.activeSelf && skillListView != null)
        {
            skillListView.showSelectSkill(info);
        }
    }
}
