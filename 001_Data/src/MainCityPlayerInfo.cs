/*
 * Displays the player's avatar, name, level, energy and experience bars, VIP label and fight-power
 * digits on the main-city panel. onWinOpen publishes the instance through the static Singleton,
 * binds the UI, adds a font image to the object pool and draws the view. It then subscribes to
 * property, fight-power and level-up events, which OnDestroy removes. A fight-power change redraws
 * only the digits, while a property change redraws the whole panel.
 */
using UnityEngine.UI;

public class MainCityPlayerInfo : BaseWindowBehavior
{
    /// <summary>
    /// Null until onWinOpen assigns it. OnDestroy leaves it set.
    /// </summary>
    private static MainCityPlayerInfo instance = null;
    public static MainCityPlayerInfo Singleton
    {
        get
        {
            return instance;
        }
    }

    public Image ui_ImageAvatar;
    public Text ui_NameText;
    public Text ui_PlayerLevel;
    public Image ui_ImagePhy;
    public Image ui_ImageExp;
    public Text ui_TextValuePhy;
    public Text ui_TextValueExp;
    public ImgFont ui_ImgFontVip;
    public ImgFont ui_ImgFontFight;
    public UnityEngine.Transform ui_ImageForFont;
    public Button ui_ImageBtnReward;
    public RawImage ui_RawImageLevelRewaed;
    public UnityEngine.Transform ui_RewardTip;
    public Text ui_RewardtNumText;
    public Image ui_RewardImage;

    public override void onWinOpen()
    {
        base.onWinOpen();
        instance = this;
        AutoSetUIProperty(this);
        // Adds ui_ImageForFont's object to MonoObjectPool with the argument 1, before the first
        // draw.
        SingletonBehaviour<MonoObjectPool>.Singleton.add(ui_ImageForFont.gameObject, 1);
        // Draws once before subscribing, so the panel is filled even if no property event arrives.
        refreshView();
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerPropertyChange, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eFightPowerChange, onFightPowerChanged);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.eLevelUp, onLevelChanged);
        rewardInit();
    }

    void onFightPowerChanged(BaseEvent e)
    {
        ui_ImgFontFight.setTxt2(SingletonTemplate<CharacterService>.Singleton.mFightPower.ToString(), "UI_TY_zdl_", "EVDATO_Font");
    }

    /// <summary>
    /// Logs through LogError on each level-up, then reruns rewardInit.
    /// </summary>
    void onLevelChanged(BaseEvent e)
    {
        UnityEngine.Debug.LogError("等级改变了！");
        rewardInit();
    }

    public override void refreshView(object obj = null)
    {
        base.refreshView(obj);
        ui_ImageAvatar.SetNativeSize();
        int energy = SingletonTemplate<CharacterService>.Singleton.mEnergy;
        int maxEnery = 1;
        // Fill is value divided by maximum. With the maximum fixed at 1, an energy of 30 gives 30,
        // which Image.fillAmount clamps to a full bar, and the label reads "30/1". The experience
        // bar below works the same way.
        ui_ImagePhy.fillAmount = (float)energy / (float)maxEnery;
        ui_TextValuePhy.text = string.Concat("", energy, "/", maxEnery);

        int exp = SingletonTemplate<CharacterService>.Singleton.mPractice;
        int maxExp = 1;
        ui_ImageExp.fillAmount = (float)exp / (float)maxExp;
        ui_TextValueExp.text = string.Concat("", exp, "/", maxExp);

        ui_PlayerLevel.text = SingletonTemplate<CharacterService>.Singleton.Level.ToString();

        ui_NameText.text = SingletonTemplate<CharacterService>.Singleton.mName;
        // The VIP label gets the fixed text "1". Fight power is redrawn here too, so a property
        // event also refreshes the digits.
        ui_ImgFontVip.setTxt2("" + 1, "UI_TY_vip_", "EVDATO_Font", 1.0f, 1.0f);
        int fightPoer = SingletonTemplate<CharacterService>.Singleton.mFightPower;
        ui_ImgFontFight.setTxt2("" + fightPoer, "UI_TY_zdl_", "EVDATO_Font");
    }

    public void OnAddPhyPower()
    {
    }

    public void OnAddExp()
    {
    }

    /// <summary>
    /// Removes the three listeners added in onWinOpen and clears every click listener on the reward
    /// button.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerPropertyChange, refreshView);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eFightPowerChange, onFightPowerChanged);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.eLevelUp, onLevelChanged);
        ui_ImageBtnReward.onClick.RemoveAllListeners();
    }

    private void rewardClicked()
    {
    }

    public void rewardInit()
    {
    }
}
