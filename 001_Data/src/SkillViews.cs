using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 技能研究界面: 研究中技能的名字、进度和可研究英雄数; 选择研究条件品质、兵种的英雄, 研究消耗他们提升进度
/// </summary>
public class YanJiuSkillView : UIView
{
    public Transform ui_YanJiuSkillView;
    public Text ui_skillNameText;
    public Text ui_rateText;
    public Text ui_learnLimitText;
    public Transform ui_heroListContent;
    public Button ui_ResearchButton;
    public Button ui_BackButton;

    /// <summary>
    /// Holds the uIds of selected heroes. It is cleared on every updateData because the list is
    /// rebuilt.
    /// </summary>
    List<long> selected = new List<long>();

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<YanJiuSkillCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        updateData();
    }

    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.onSkillUpdate, onSkillUpdate);
        ui_ResearchButton.onClick.AddListener(onResearch);
        ui_BackButton.onClick.AddListener(Back);
    }

    void onSkillUpdate(BaseEvent evt)
    {
        SkillInfo info = evt.Data as SkillInfo;
        SkillModel model = SingletonEx<YanJiuSkillCtr>.Singleton.Model.skillMode;
        // Reacts only to updates for the skill being researched, matched by baseId.
        if (info != null && model != null && model.skillConfig != null && info.cId == model.skillConfig.baseId)
        {
            SingletonEx<YanJiuSkillCtr>.Singleton.setModel(info);
            updateData();
            SingletonEx<SkillMainCtr>.Singleton.yanjiuSkillCompelet(info);
        }
    }

    public void updateData()
    {
        SkillModel model = SingletonEx<YanJiuSkillCtr>.Singleton.Model.skillMode;
        if (model == null || model.skillConfig == null)
        {
            return;
        }
        ui_skillNameText.text = model.skillConfig.name;
        ui_rateText.text = (model.skillInfo != null ? model.skillInfo.rate : 0) + "%";
        ui_learnLimitText.text = model.skillResearch != null ? model.skillResearch.learnLimit.ToString() : string.Empty;
        selected.Clear();
        List<Hero> heros = new List<Hero>();
        List<Data.Beans.t_herolistBean> named = ToolsEx.getReseachHeroBySkillBaseId(model.skillConfig.baseId);
        foreach (Hero hero in SingletonEx<DataMgr>.Singleton.getAllHeros())
        {
            Data.Beans.t_herolistBean bean = BeanFactory.getHerolistBean(hero.cId);
            // A hero qualifies if it is not in a troop, not protected, its rank equals the quality
            // limit, and either its soldier type is a research type or it is a named hero. Without
            // research data no hero qualifies.
            if (model.skillResearch != null && hero.troopId <= 0 && !hero.@protected && bean.rank == model.skillResearch.qualityLimit
                && (model.ResearchSoldierTypes.Contains(bean.amrs) || named.Exists(b => b.t_id == hero.cId)))
            {
                heros.Add(hero);
            }
        }
        ObtainSkillExpView.fillChoice(ui_heroListContent, heros, selected);
    }

    void onResearch()
    {
        SkillModel model = SingletonEx<YanJiuSkillCtr>.Singleton.Model.skillMode;
        if (selected.Count > 0 && model != null && model.skillConfig != null)
        {
            // A copy is passed, so a later clear of selected cannot change the request.
            SingletonEx<ReqCtr>.Singleton.reqResearchSkill(model.skillConfig.baseId, new List<long>(selected));
        }
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The listener added in AddListener is removed here, so no handler remains registered for
        // this view after it is destroyed.
        GlobalED.removeListener(EventId.onSkillUpdate, onSkillUpdate);
        SingletonEx<YanJiuSkillCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 技能分解界面: 有可分解技能的英雄列表, 选中后显示其技能, 分解走技能详情(其检查), 在此界面确认后发送分解请求
/// </summary>
public class DecomposeSkillView : UIView
{
    public Transform ui_DecomposeSkillView;
    public Transform ui_heroListContent;
    public Text ui_skillNameText;
    public Button ui_DecomposeButton;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<DecomposeSkillCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        refresh();
    }

    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.onSkillUpdate, onSkillUpdate);
        ui_DecomposeButton.onClick.AddListener(onDecompose);
        ui_BackButton.onClick.AddListener(Back);
    }

    void onSkillUpdate(BaseEvent evt)
    {
        // Any skill update rebuilds the model and the hero list.
        SingletonEx<DecomposeSkillCtr>.Singleton.setModel();
        refresh();
    }

    public void refresh()
    {
        List<Hero> heros = new List<Hero>();
        foreach (Hero hero in SingletonEx<DataMgr>.Singleton.getAllHeros())
        {
            Data.Beans.t_herolistBean bean = BeanFactory.getHerolistBean(hero.cId);
            if (bean != null && bean.makeSkill > 0)
            {
                heros.Add(hero);
            }
        }
        heros.Sort(SingletonEx<DecomposeSkillCtr>.Singleton.SortHeroInfoByStatusAndStar);
        ViewList.fill(ui_heroListContent, heros.Count, (i, btn, txt) =>
        {
            Hero hero = heros[i];
            txt.text = BeanFactory.getHerolistBean(hero.cId).name;
            // Each button captures its own hero from the loop body, so it opens that hero.
            btn.onClick.AddListener(() => SingletonEx<DecomposeSkillCtr>.Singleton.show(hero.uId));
        });
        SkillModel model = SingletonEx<DecomposeSkillCtr>.Singleton.Model.skillMode;
        ui_skillNameText.text = model != null && model.skillConfig != null ? model.skillConfig.name : string.Empty;
        // Decompose stays disabled until a hero's skill is shown in the model.
        ui_DecomposeButton.interactable = model != null;
    }

    void onDecompose()
    {
        DecomposeSkillModel model = SingletonEx<DecomposeSkillCtr>.Singleton.Model;
        if (model.skillMode != null && model.skillMode.skillConfig != null)
        {
            // No request is sent here; the skill detail view is opened with this skill and hero.
            SingletonEx<CommonCtr>.Singleton.ShowSkillDetailByDecompose(model.skillMode.skillConfig.baseId, model.heroId);
        }
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onSkillUpdate, onSkillUpdate);
        SingletonEx<DecomposeSkillCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 获取技能经验界面: 选择不在部队中且未保护的英雄, 遣散换取技能经验
/// </summary>
public class ObtainSkillExpView : UIView
{
    public Transform ui_ObtainSkillExpView;
    public Transform ui_heroListContent;
    public Text ui_SkillExpNum;
    public Button ui_ObtainButton;
    public Button ui_BackButton;

    List<long> selected = new List<long>();

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<ObtainSkillExpCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        refresh();
    }

    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.onBreakHeroForExpSuccess, onBreakHeroForExp);
        ui_ObtainButton.onClick.AddListener(onObtain);
        ui_BackButton.onClick.AddListener(Back);
    }

    void onBreakHeroForExp(BaseEvent evt)
    {
        refresh();
    }

    public void refresh()
    {
        selected.Clear();
        List<Hero> heros = new List<Hero>();
        foreach (Hero hero in SingletonEx<DataMgr>.Singleton.getAllHeros())
        {
            // Only heroes outside a troop and not protected can be given up for experience.
            if (hero.troopId <= 0 && !hero.@protected)
            {
                heros.Add(hero);
            }
        }
        fillChoice(ui_heroListContent, heros, selected);
        ui_SkillExpNum.text = SingletonEx<DataMgr>.Singleton.user.skillExp.ToString();
    }

    /// <summary>
    /// 英雄选择列表: 点击选中(名字前加 *)或取消, 选中的英雄 id 记在 selected
    /// </summary>
    public static void fillChoice(Transform content, List<Hero> heros, List<long> selected)
    {
        ViewList.fill(content, heros.Count, (i, btn, txt) =>
        {
            Hero hero = heros[i];
            string name = BeanFactory.getHerolistBean(hero.cId).name;
            txt.text = name;
            btn.onClick.AddListener(() =>
            {
                // Remove returns false when the id is absent, so one click toggles the selection.
                // Example: "Name" becomes "* Name", then "Name" again.
                if (selected.Remove(hero.uId))
                {
                    txt.text = name;
                }
                else
                {
                    selected.Add(hero.uId);
                    txt.text = "* " + name;
                }
            });
        });
    }

    void onObtain()
    {
        if (selected.Count > 0)
        {
            // A copy is passed, so the refresh after success cannot change the list that was sent.
            SingletonEx<ReqCtr>.Singleton.reqBreakHeroForExp(new List<long>(selected), EnumPayType.gold);
        }
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onBreakHeroForExpSuccess, onBreakHeroForExp);
        SingletonEx<ObtainSkillExpCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 界面里的简单按钮列表: 在 content 下按数量生成按钮(带文字)
/// </summary>
public static class ViewList
{
    public static void fill(Transform content, int count, System.Action<int, Button, Text> setup)
    {
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            // Object.Destroy takes effect at the end of the frame, so the old cells still count as
            // children until then.
            Object.Destroy(content.GetChild(i).gameObject);
        }
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject("Cell" + i);
            // worldPositionStays false keeps the new cell's local transform under content.
            go.transform.SetParent(content, false);
            Button btn = go.AddComponent<Button>();
            GameObject textGo = new GameObject("Text");
            textGo.transform.SetParent(go.transform, false);
            setup(i, btn, textGo.AddComponent<Text>());
        }
    }
}
