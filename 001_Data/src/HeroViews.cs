/*
 * Hero and troop screens, each a view paired with a singleton controller. On load every view
 * stores itself in its controller's view field, and OnDestroy clears that field again.
 * origin_Start fills the screen from controller state or DataMgr, and Back pops the view from
 * UIMgr. The hero card list also re-renders whenever the hero-list update event fires. The
 * awakening and advance screens read the hero their controller holds, so that hero must be set
 * before the view is pushed.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 英雄卡牌列表: 点英雄打开英雄信息
/// </summary>
public class HeroCardInterfaceView : UIView
{
    public Transform ui_HeroCardInterfaceView;
    public Transform ui_heroListContent;
    public Text ui_heroCountText;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<HeroCardInterfaceCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        refresh();
    }

    public override void AddListener()
    {
        base.AddListener();
        // This subscription is undone in OnDestroy; without the removal the event would keep
        // calling refresh on a destroyed view.
        GlobalED.addListener(EventId.onUpdateHeroList, onHeroListUpdate);
        ui_BackButton.onClick.AddListener(Back);
    }

    void onHeroListUpdate(BaseEvent evt)
    {
        refresh();
    }

    public void refresh()
    {
        List<c_HeroData> heros = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad();
        // Sorts in place the list getAllHerosWithSquad returned, using the army config's
        // status-and-star comparison, before the count and the rows are built.
        heros.Sort(SingletonEx<ArmyConfigCtr>.Singleton.SortHeroInfoByStatusAndStar);
        ui_heroCountText.text = heros.Count.ToString();
        ViewList.fill(ui_heroListContent, heros.Count, (i, btn, txt) =>
        {
            // The lambda captures this copy, and the whole sorted list is passed along, so the
            // hero info screen opens at the clicked row and can step through the same order.
            int index = i;
            txt.text = heros[i].heroConfig.name + " Lv." + heros[i].Level;
            btn.onClick.AddListener(() => SingletonEx<HeroInfoCtr>.Singleton.show(heros, true, index));
        });
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onUpdateHeroList, onHeroListUpdate);
        SingletonEx<HeroCardInterfaceCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 部队基本信息: 部队号, 所在城市, 英雄
/// </summary>
public class TroopBasicInfoView : UIView
{
    public Transform ui_TroopBasicInfoView;
    public Text ui_troopIdText;
    public Text ui_cityText;
    public Transform ui_heroListContent;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<TroopBasicInfoCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        TroopItem data = SingletonEx<TroopBasicInfoCtr>.Singleton.Model.data;
        ui_troopIdText.text = data.troopId.ToString();
        ui_cityText.text = data.cityId.ToString();
        List<c_HeroData> heros = new List<c_HeroData>();
        // A troop with no hero dictionary shows an empty list instead of failing.
        if (data.heros != null)
        {
            heros.AddRange(data.heros.Values);
        }
        ViewList.fill(ui_heroListContent, heros.Count, (i, btn, txt) =>
        {
            txt.text = heros[i].heroConfig.name + " Lv." + heros[i].Level;
        });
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

    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonEx<TroopBasicInfoCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 英雄觉醒
/// </summary>
public class AwakHeroCtr : Controller<AwakHeroCtr>
{
    public AwakHeroView view;
    private AwakHeroModel _model;

    /// <summary>
    /// The model is created lazily on first access, so it is never null when read; the setter can
    /// still replace it.
    /// </summary>
    public AwakHeroModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new AwakHeroModel();
            }
            return _model;
        }
        set { _model = value; }
    }
}

public class AwakHeroModel
{
    public Hero awakHeroInfo;
}

/// <summary>
/// 英雄觉醒界面: 英雄名, 觉醒技能(未觉醒时提示), 觉醒需要的等级
/// </summary>
public class AwakHeroView : UIView
{
    public Transform ui_AwakHeroView;
    public Text ui_heroNameText;
    public Text ui_awakeStatusText;
    public Text ui_needLevelText;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<AwakHeroCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        // awakHeroInfo must be assigned on the controller before this view starts.
        Hero hero = SingletonEx<AwakHeroCtr>.Singleton.Model.awakHeroInfo;
        ui_heroNameText.text = BeanFactory.getHerolistBean(hero.cId).name;
        // A wakeSkillCId above zero shows that skill's name; zero or less shows language entry
        // 10115 instead.
        ui_awakeStatusText.text = hero.wakeSkillCId > 0 ? BeanFactory.getSkillBean(hero.wakeSkillCId).name : BeanFactory.getLanguageContent(10115);
        ui_needLevelText.text = "Lv." + BeanFactory.getAnythingBean(76).value;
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

    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonEx<AwakHeroCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 英雄进阶
/// </summary>
public class AdvanceHeroCtr : Controller<AdvanceHeroCtr>
{
    public AdvanceHeroView view;
    public c_HeroData hero;

    /// <summary>
    /// Stores the hero first, because AdvanceHeroView.origin_Start reads it from this controller
    /// once the pushed view starts.
    /// </summary>
    public void show(c_HeroData hero)
    {
        this.hero = hero;
        SingletonTemplate<UIMgr>.Singleton.PushView<AdvanceHeroView>(true);
    }
}

/// <summary>
/// 英雄进阶界面: 英雄名和等级, 同名英雄数(进阶材料)
/// </summary>
public class AdvanceHeroView : UIView
{
    public Transform ui_AdvanceHeroView;
    public Text ui_heroNameText;
    public Text ui_levelText;
    public Text ui_materialCountText;
    public Button ui_BackButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        this.AutoSetGoProperty(this);
        SingletonEx<AdvanceHeroCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
    }

    public override void origin_Start()
    {
        c_HeroData hero = SingletonEx<AdvanceHeroCtr>.Singleton.hero;
        ui_heroNameText.text = hero.heroConfig.name;
        ui_levelText.text = "Lv." + hero.Level;
        // Shows one less than the number of heroes getHeroByHeroCid returns for this hero's cId;
        // if it returns 3, the text is "2".
        ui_materialCountText.text = (SingletonEx<DataMgr>.Singleton.getHeroByHeroCid(hero.heroSD.cId).Count - 1).ToString();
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

    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonEx<AdvanceHeroCtr>.Singleton.view = null;
    }
}
