/// <summary>
/// 主城界面用到的事件号
/// </summary>
public enum EventDefine
{
    /// <summary>
    /// The members below count up by one from this value, so EventWindowClose is 7000018. Inserting
    /// a member in the middle changes the ids of every later member.
    /// </summary>
    ePlayerPropertyChange = 7000001,
    eFightPowerChange,
    eLevelUp,
    eBagItemAppend,
    ePlayerSkillChanged,
    ePlayerPetChanged,
    eOpenFriendList,
    ePlayerMailData,
    eActivteCDKPush,
    ePushActivtySlot,
    ePushWarActivtyTip,
    eUIConfirmRefresh,
    eUIGotoStore,
    EventStepBegin,
    EventShowGuildHelp,
    EventShowLevelUpBunus,
    EventActionbarWinOpen,
    EventWindowClose,
}

/// <summary>
/// 建筑界面用到的事件号
/// </summary>
public static class EventConst
{
    /// <summary>
    /// These constants occupy 7100001–7100006, apart from EventDefine's 70000xx range and
    /// CommandID's 72000xx range.
    /// </summary>
    public const int E_HeroStatus_Recruit = 7100001;
    public const int E_DuilieListChange = 7100002;
    public const int E_TaskCount = 7100003;
    public const int E_TroopCountChange = 7100004;
    public const int E_RefreshSelectBg = 7100005;
    public const int E_refreshBuildingStatusOnMap = 7100006;
}

/// <summary>
/// 战斗表现指令
/// </summary>
public enum CommandID
{
    COMBO_NUMBER_ADD = 7200001,
}

/// <summary>
/// 消息分发键, 每项以 Description 给出键名
/// </summary>
public enum MessageKey
{
}
