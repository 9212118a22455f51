/*
 * Sets the visibility of the main-city function buttons and badge counters from player and service
 * state. Awake binds the UI, subscribes to thirteen global events and draws once through
 * displayAll. Most events lead back into displayAll, which caches the player level and then runs
 * each display step. It ends by resizing both shrink panels, so their slide offsets match the
 * content that is now visible. OnDestroy removes the same thirteen listeners with the same
 * delegates, so any listener added in Awake needs a matching removal there.
 */
using UnityEngine.UI;
using UnityEngine;

public class MainCityLevelRelatedMrg : BaseWindowBehavior
{
    public UIScrollRectEx mZuiList;
    /// <summary>
    /// Both panels are resized at the end of displayAll. activityShrink is also resized by single
    /// display steps after they toggle a button inside it.
    /// </summary>
    public MainCityShrinkFunction Shrink;
    public MainCityShrinkFunction activityShrink;
    /// <summary>
    /// These transforms are not assigned anywhere in this class. displayGuildFight dereferences
    /// ui_jiazuzhan without a null check, so it must be bound before the first displayAll in Awake.
    /// </summary>
    Transform ui_hongbao;
    Transform ui_RedPackageCountDown;
    Transform ui_jiazuzhan;
    Transform ui_jiazuzhanBtn;

    [Header("按钮")]
    public GameObject RuneObj;
    public GameObject GuildObj;
    public GameObject mGoPet;
    public GameObject mGoHeishi;
    public GameObject mGoCdk;
    public GameObject mStarBuidObj;
    public GameObject FristPayObj;
    public GameObject mObjActivityPet;
    public GameObject mObjActivitySlot;
    public GameObject mWorldBossBtn;
    public GameObject mShiFangShenqi;
    public GameObject mObjJiayuan;
    public GameObject mObjAdventure;

    [Header("角标")]
    public GameObject FameObj;

    public GameObject mGoPetTip;
    public Text mTxtPetNum;
    public GameObject mGoSKillTip;
    public Text mTxtSkillNum;
    public GameObject mGoZhuangbeiTip;
    public Text mTxtZhuangbeiNum;
    public GameObject mGoBagTip;

    public Text mTxtBagNum;

    public GameObject mGoBaozangTip;
    public Text mTxtBaozangNum;
    public Text mTxtFriendNum;
    public Text mTxtGiftNum;
    public Text mTxtActivityNum;

    public GameObject StoreTip;
    public GameObject TowerTip;
    public Text mGongNengTip;

    public GameObject ObjBoxNum;
    public Text TxtBoxNum;
    public GameObject TouZiObj;
    public GameObject mObjTipActivityPet;
    public GameObject mObjAdventureTip;
    public Text mTxtJiayuan;

    /// <summary>
    /// Written at the start of displayAll and compared in displayPet. Any step that reads it must
    /// run after that assignment.
    /// </summary>
    private int mLevel;

    /// <summary>
    /// AutoSetUIProperty runs before any listener is added or any display step runs. The final
    /// displayAll draws the initial state at once, without waiting for the first event.
    /// </summary>
    void Awake()
    {
        AutoSetUIProperty(this);
        // Bag, skill, pet and friend-list events all lead to a full displayAll through
        // onPackageRefresh.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eBagItemAppend, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerSkillChanged, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerPetChanged, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eOpenFriendList, onPackageRefresh);
        // These events reach a single display step, which refreshes only its own element.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eUIGotoStore, displayerStore);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eActivteCDKPush, displayCDK);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerPropertyChange, displayTower);
        // These handlers go through refreshView, which runs the base window refresh before
        // displayAll.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eUIConfirmRefresh, refreshView);
        // Window-close events are handled by onWindowOpen.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.EventWindowClose, onWindowOpen);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.EventActionbarWinOpen, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerMailData, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePushActivtySlot, displaySlotMechine);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePushWarActivtyTip, displayBagTip);
        displayAll();
    }

    void onWindowOpen(BaseEvent evt)
    {
        if (SingletonTemplate<WindowManager>.Singleton.hasWindowOnLayer(UILayer.Guide))
            return;
    }

    public override void OnDestroy()
    {
        // Base teardown runs first. Then each listener from Awake is removed with the delegate it
        // was added with, so the global dispatcher keeps no reference to this object.
        base.OnDestroy();
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eBagItemAppend, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerSkillChanged, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerPetChanged, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eOpenFriendList, onPackageRefresh);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eUIGotoStore, displayerStore);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eActivteCDKPush, displayCDK);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerPropertyChange, displayTower);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eUIConfirmRefresh, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.EventWindowClose, onWindowOpen);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.EventActionbarWinOpen, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerMailData, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePushActivtySlot, displaySlotMechine);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePushWarActivtyTip, displayBagTip);
    }

    /// <summary>
    /// Also serves as the handler for the three events bound to it. The event object arrives as obj
    /// and is passed to the base refresh.
    /// </summary>
    public override void refreshView(object obj = null)
    {
        base.refreshView(obj);
        displayAll();
    }

    void onPackageRefresh(BaseEvent e)
    {
        displayAll();
    }

    /// <summary>
    /// Visibility changes in the steps alter what the shrink panels hold. The two ReSize calls at
    /// the end recompute their hidden and shown x offsets for the new content.
    /// </summary>
    void displayAll()
    {
        mLevel = SingletonTemplate<CharacterService>.Singleton.Level;

        displayRune();
        displayGuild();
        displayHeishi();
        displayPet();
        displayFriend();
        displayGift();
        displaySlotMechine();
        displayWorldBoss();
        displayerStore();
        displayCDK();
        displayTower();
        displayerStarBuild();
        displayGongNeng();
        displayerFirstPay();
        displayShenQi();
        displayJiayuan();
        displayGuildFight();
        Shrink.ReSize();
        activityShrink.ReSize();
    }

    void displayShenQi()
    {
        bool deviceLevel = BeanFactory.getSwitch(7);
        bool openShenqi = false;    //暂时关闭神器

        mShiFangShenqi.SetActive(openShenqi && deviceLevel);
        mShiFangShenqi.SetActive(false);
    }

    void displayJiayuan()
    {
    }

    void onHomeLandRefresh(BaseEvent evt)
    {
        displayGongNeng();
        displayJiayuan();
    }

    void displayerFirstPay()
    {
        // Changing this button changes the activity panel content, so the panel is resized right
        // after.
        FristPayObj.SetActive(false);
        activityShrink.ReSize();
    }

    void displayerStarBuild()
    {
        // The reference is optional. When set, both the button and its parent container are
        // deactivated.
        if (mStarBuidObj != null)
        {
            bool pass = false;
            mStarBuidObj.SetActive(pass);
            mStarBuidObj.transform.parent.gameObject.SetActive(pass);
        }
    }

    void displayTower(BaseEvent evt = null)
    {
        if (TowerTip == null)
            return;
    }

    /// <summary>
    /// Hides the store badge. When used as the eUIGotoStore handler, the event argument is ignored.
    /// </summary>
    void displayerStore(BaseEvent evt = null)
    {
        StoreTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the rune button whenever it is assigned.
    /// </summary>
    void displayRune()
    {
        if (RuneObj == null)
            return;
        RuneObj.SetActive(true);
    }

    void displayGuild()
    {
        if (GuildObj == null)
            return;
    }

    /// <summary>
    /// The required level is 0, so any mLevel of 0 or more turns on the pet button and its parent.
    /// For example, mLevel 12 &gt;= 0 activates both.
    /// </summary>
    void displayPet()
    {
        int level = 0;
        if (mGoPet == null)
            return;
        mGoPet.SetActive(mLevel >= level);
        mGoPet.transform.parent.gameObject.SetActive(mLevel >= level);
        if (mGoPetTip == null)
            return;
    }

    void displayHeishi()
    {
    }

    /// <summary>
    /// A positive count writes the number and shows the badge's parent. Zero or less hides it. The
    /// activity panel is resized in both cases.
    /// </summary>
    void displayGift()
    {
        int giftNum = 0;

        if (giftNum > 0)
        {
            mTxtGiftNum.text = giftNum.ToString();
            mTxtGiftNum.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            mTxtGiftNum.transform.parent.gameObject.SetActive(false);
        }
        activityShrink.ReSize();
    }

    void displayFriend()
    {
    }

    void displayBagTip(BaseEvent evt)
    {
    }

    /// <summary>
    /// Shows the bag badge with its count when the count is positive, and hides it otherwise.
    /// </summary>
    void displayBag()
    {
        int numbag = 0;
        if (numbag > 0)
        {
            mGoBagTip.SetActive(true);
            mTxtBagNum.text = numbag.ToString();
        }
        else
        {
            mGoBagTip.SetActive(false);
        }
    }

    /// <summary>
    /// The CDK button is shown only when the CDK service holds at least one award. A null or empty
    /// list hides it. The activity panel is resized afterwards for the new layout.
    /// </summary>
    void displayCDK(BaseEvent e = null)
    {
        if (SingletonTemplate<CDKService>.Singleton.Awards == null || SingletonTemplate<CDKService>.Singleton.Awards.Count == 0)
        {
            mGoCdk.SetActive(false);
        }
        else
        {
            mGoCdk.SetActive(true);
        }
        activityShrink.ReSize();
    }

    void displaySlotMechine(BaseEvent e = null)
    {
    }

    /// <summary>
    /// When switch 110 is off, the guild-fight entry is hidden and the method returns without
    /// resizing. When it is on, the last SetActive also leaves the entry inactive, and only this
    /// branch resizes the activity panel.
    /// </summary>
    void displayGuildFight()
    {
        bool open = BeanFactory.getSwitch(110);
        if (!open)
        {
            ui_jiazuzhan.gameObject.SetActive(false);
            return;
        }

        ui_jiazuzhan.gameObject.SetActive(true);
        ui_jiazuzhan.gameObject.SetActive(true);
        ui_jiazuzhan.gameObject.SetActive(false);
        activityShrink.ReSize();

    }

    /// <summary>
    /// Only resizes the activity panel. The optional argument lets it also act as an event handler.
    /// </summary>
    void displayWorldBoss(BaseEvent e = null)
    {
        activityShrink.ReSize();
    }

    /// <summary>
    /// Uses the same badge pattern as displayGift. A positive count is written into mGongNengTip
    /// and its parent is enabled; otherwise the parent is hidden.
    /// </summary>
    void displayGongNeng()
    {
        int boxnum = 0;
        if (boxnum > 0)
        {
            mGongNengTip.transform.parent.gameObject.SetActive(true);
            mGongNengTip.text = boxnum.ToString();
        }
        else
        {
            mGongNengTip.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the ui_jiazuzhanBtn transform to callers outside this window.
    /// </summary>
    public Transform GetJiaZuZhan()
    {
        return ui_jiazuzhanBtn;
    }
}
