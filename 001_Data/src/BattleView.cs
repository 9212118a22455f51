/*
 * Hosts the battle replay screen and hands the work to BattleCtr. OnLoadCompleted registers the
 * view and builds a scene root with a 3D camera. origin_Start hides the templates, starts the
 * dialogue and effect helpers, and hooks a per-frame call to BattleCtr.UpdateBattle, then calls
 * OnViewLoaded. Hero head icons are keyed by battle position, and floating buff texts are pooled.
 * OnDestroy removes the frame hook, destroys the scene root and clears the view from BattleCtr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗回放界面: 英雄头像, 飘字, 台词, 战斗场景和相机
/// </summary>
public class BattleView : UIView
{
    public Transform ui_BattleView;
    public Transform ui_heroHeadPanel;
    public Transform ui_HeroHeadItem;
    public Transform ui_dynamicPanel;
    public RectTransform ui_buffTextItem;
    public Transform ui_heroDialogue;
    public Image ui_blackImage;
    public RawImage ui_rawImage;

    public BattleHeroDialogue heroDialogue;
    public WarUIEffect uiEffect;
    public GameObject SceneRoot;
    public Camera Camera3d;

    private Map<int, HeroHeadComp> mHeroHeads = new Map<int, HeroHeadComp>();
    private List<RectTransform> mBuffTexts = new List<RectTransform>();

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<BattleCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        SceneRoot = new GameObject("BattleScene");
        Camera3d = new GameObject("Camera3d").AddComponent<Camera>();
        Camera3d.transform.SetParent(SceneRoot.transform);
        // The camera sits 20 units up and 20 back from the origin and looks at it, which gives a
        // 45 degree downward view.
        Camera3d.transform.position = new Vector3(0, 20, -20);
        Camera3d.transform.LookAt(Vector3.zero);
    }

    public override void origin_Start()
    {
        base.origin_Start();
        // These items are templates for cloning, so they stay hidden themselves.
        ui_HeroHeadItem.gameObject.SetActive(false);
        ui_buffTextItem.gameObject.SetActive(false);
        heroDialogue = new BattleHeroDialogue();
        heroDialogue.DoStart(ui_heroDialogue.gameObject);
        heroDialogue.Hide();
        uiEffect = new WarUIEffect();
        uiEffect.DoStart(ui_rawImage.gameObject);

        FramefuncManager.Add(updateBattle);
        // Called last, so BattleCtr is told the view is loaded only after the helpers and the
        // frame hook exist.
        SingletonEx<BattleCtr>.Singleton.OnViewLoaded();
    }

    bool updateBattle()
    {
        SingletonEx<BattleCtr>.Singleton.UpdateBattle();
        return false;
    }

    public void CreateHeroHeadIcon(UnitTeam team)
    {
        GameObject go = GameObject.Instantiate(ui_HeroHeadItem.gameObject);
        go.transform.SetParent(ui_heroHeadPanel);
        go.transform.localScale = Vector3.one;
        HeroHeadComp comp = new HeroHeadComp();
        comp.DoStart(go, team);
        // Icons are keyed by team.batPos, the key that GetHeroHeadComp and UpdateHeroHeadPosition
        // look up.
        mHeroHeads.add(team.batPos, comp);
    }

    public HeroHeadComp GetHeroHeadComp(int batPos)
    {
        return mHeroHeads.get(batPos);
    }

    public void UpdateHeroHeadPosition(int batPos, Vector3 worldPos)
    {
        HeroHeadComp comp = mHeroHeads.get(batPos);
        // A position with no icon is ignored.
        if (comp != null)
        {
            comp.UpdateHeroHeadPosition(worldPos);
        }
    }

    /// <summary>
    /// 取一个飘字物体
    /// </summary>
    public RectTransform popupBuffText()
    {
        RectTransform text;
        // Reuses the oldest pooled text if there is one; otherwise a copy of the template is made
        // under the dynamic panel.
        if (mBuffTexts.Count > 0)
        {
            text = mBuffTexts[0];
            mBuffTexts.RemoveAt(0);
        }
        else
        {
            text = GameObject.Instantiate(ui_buffTextItem);
            text.SetParent(ui_dynamicPanel);
            text.localScale = Vector3.one;
        }
        text.gameObject.SetActive(true);
        return text;
    }

    public void pushBuffText(RectTransform text)
    {
        // Hidden texts go back to the pool instead of being destroyed, so each popupBuffText
        // should be paired with one pushBuffText.
        text.gameObject.SetActive(false);
        mBuffTexts.Add(text);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        FramefuncManager.Remove(updateBattle);
        mHeroHeads.clear();
        mBuffTexts.Clear();
        if (SceneRoot != null)
        {
            GameObject.Destroy(SceneRoot);
        }
        SingletonEx<BattleCtr>.Singleton.view = null;
    }
}

/// <summary>
/// 英雄台词框: 显示一段台词, 一会儿后通知下一段
/// </summary>
public class BattleHeroDialogue : ComponentEx
{
    public Image ui_heroIcon;
    public Text ui_heroName;
    public Text ui_dialogueText;

    public float showTime = 2f;

    public void ShowHeroCard(UnitTeam team, string dialogue)
    {
        gameObject.SetActive(true);
        Res.Singleton.SetImageSprite(ui_heroIcon, team.hero.heroAvatar);
        ui_heroName.text = team.hero.name;
        ui_dialogueText.text = dialogue;
        // After showTime seconds OneDialogueEnd is dispatched. The box is not hidden here, so the
        // listener decides what comes next.
        SingletonEx<BattleCtr>.Singleton.delayCall(showTime, () =>
        {
            GlobalED.dispatchEvent(WarEvtId.OneDialogueEnd, null);
        });
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// 战斗结果界面
/// </summary>
public class BattleResultView : UIView
{
    public Transform ui_BattleResultView;
    public Text ui_resultText;
    public Button ui_closeButton;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        RootObject.SetActive(true);
        BattleResultType result = SingletonEx<BattleCtr>.Singleton.Model.selfResultInfo.resultType;
        // Win shows 10089, fail shows 10092, and any other result shows 10132.
        ui_resultText.text = BeanFactory.getLanguageContent(result == BattleResultType.win ? 10089 : result == BattleResultType.fail ? 10092 : 10132);
    }

    public override void AddListener()
    {
        base.AddListener();
        ui_closeButton.onClick.AddListener(Back);
    }

    public override void Back()
    {
        base.Back();
        // The view is popped before BattleCtr.Exit runs.
        UIMgr.Singleton.PopView<BattleResultView>(false);
        SingletonEx<BattleCtr>.Singleton.Exit();
    }
}
