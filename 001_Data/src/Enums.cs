/// <summary>
/// Named integer constants for fly and hide animations, SDK function codes, heroes, items, input,
/// loading, menus, map building, reports and resources; none carry behavior. The explicit numbers,
/// not the declaration order, decide what a cast to or from int yields. Several enums, among them
/// FlyActionEnum, MainMenuEnum, PopupViewType and SDKType, have no member equal to 0. A field of
/// one of those types that is never assigned therefore holds 0, which matches no name.
/// </summary>
public enum FlyActionEnum
{
    follow = 1,
    lookAt = 2,
}

public enum FlyEndActionEnum
{
    hide = 1,
    destroy = 2,
    flyOut = 3,
}

public enum FuncType
{
    /// <summary>
    /// The real function codes begin at 101, so 0 only marks the unset case; casting an int outside
    /// 101 to 108 still compiles and gives an unnamed value.
    /// </summary>
    UNDEFIEND = 0,
    ENTER_BBS = 101,
    ENTER_PLATFORM = 102,
    SHOW_TOOLBAR = 103,
    HIDE_TOOLBAR = 104,
    REAL_NAME_REGISTER = 105,
    ANTI_ADDICTION_QUERY = 106,
    SWITCH_ACCOUNT = 107,
    SHARE = 108,
}

public enum FuncTypeIOS
{
    SMPC_QUICK_SDK_FUNC_TYPE_PAUSED_GAME = 1,
    SMPC_QUICK_SDK_FUNC_TYPE_ENTER_USER_CENTER = 2,
    SMPC_QUICK_SDK_FUNC_TYPE_ENTER_BBS = 3,
    SMPC_QUICK_SDK_FUNC_TYPE_OPEN_URL = 4,
    SMPC_QUICK_SDK_FUNC_TYPE_SHOW_TOOLBAR = 5,
    SMPC_QUICK_SDK_FUNC_TYPE_HIDE_TOOLBAR = 6,
}

public enum GetCardEnum
{
    recruitGot = 0,
    awardGot = 1,
}

public enum GradientDir
{
    Vertical = 0,
    Horizontal = 1,
    DiagonalLeftToRight = 2,
    DiagonalRightToLeft = 3,
}

public enum GradientMode
{
    Global = 0,
    Local = 1,
}

public enum GuideTriggerTypeEnum
{
    None = 0,
    ClickButton = 1,
    LevelUP = 2,
    SceneChange = 3,
    ViewEnable = 4,
    UseGoods = 5,
    Story = 6,
}

public enum HeroStatusDisplayType
{
    heroView = 0,
    troopDetailView = 1,
}

public enum HeroStatusType
{
    /// <summary>
    /// invalid sits below zero, so an unassigned HeroStatusType field, which is 0, reads as wait,
    /// not invalid.
    /// </summary>
    invalid = -1,
    wait = 0,
    draft = 1,
    tired = 2,
    depart = 3,
    hurt = 4,
    notInTroop = 5,
    garrison = 6,
    goBack = 7,
    dispath = 8,
    collect = 9,
    yanXi = 10,
    drawFight = 11,
}

public enum HideAnimEnum
{
    moveTop = 1,
    bigger = 2,
    moveVect = 3,
    movHor = 4,
    onClickBtn = 5,
    jianbian = 6,
}

public enum InjureTypeEnum
{
    None = 0,
    Normal = 1,
}

public enum InputMode
{
    None = 0,
    PinchOnly = 1,
    DragOnly = 2,
    DragAndPinch = 3,
}

public enum InterpolationType
{
    None = 0,
    Line = 1,
    Curve = 2,
}

public enum ItemQualityEnum
{
    None = 0,
    Normal = 1,
    /// <summary>
    /// Green is 5, above Orange at 4, so comparing qualities by their int value ranks Green
    /// highest, and Enum.GetValues lists it last despite where it is declared.
    /// </summary>
    Green = 5,
    Blue = 2,
    Purple = 3,
    Orange = 4,
}

public enum ItemTypeEnum
{
    None = 0,
    Equip = 10,
    Material = 20,
    Chest = 30,
    Gem = 40,
    Worth = 50,
    Medicine = 60,
}

public enum LSMethodEnum
{
    init = 1,
    OnLoadCompleted = 2,
    DoStart = 3,
    reset = 4,
    addListeners = 5,
    removeListeners = 6,
    updateData = 7,
    refresh = 8,
}

public enum LoadingType
{
    /// <summary>
    /// As with HeroStatusType, the default value 0 is normal, so an unset field does not read as
    /// invalid.
    /// </summary>
    invalid = -1,
    normal = 0,
    Async = 1,
}

public enum LogoutPurpose
{
    Normal = 0,
    CallForCheckToken = 1,
    CallForNullToken = 2,
}

public enum MainMenuEnum
{
    Hero = 1,
    Skill = 2,
    Troop = 3,
    Citys = 4,
    Alliance = 5,
    Soldier = 6,
    Chronicle = 7,
    Rank = 8,
    Commerce = 9,
    WarBrief = 10,
    Mail = 11,
    BlackList = 12,
    Activity = 13,
    Notice = 14,
    PlayerInfo = 15,
    Setting = 16,
}

public enum MapBuildInfoHandleType
{
    create = 1,
    detailInfo = 2,
    website = 3,
}

public enum MapBuildType
{
    FenCheng = 1,
    YaoSai = 2,
}

public enum MarchPathBelongType
{
    nature = 0,
    own = 1,
    union = 2,
    peace = 3,
    enemy = 4,
}

public enum MoveTypeEnum
{
    None = 0,
    MoveTo = 1,
    MoveToUnderGround = 2,
}

public enum NavAreaMaskEnum
{
    Fly = 24,
    Ground = 16,
}

public enum PivotType
{
    Center = 0,
    TopLeft = 1,
    TopRight = 2,
    BottomLeft = 3,
    BottomRight = 4,
}

public enum PlaySpeed
{
    /// <summary>
    /// Values are zero-based, so (int)PlaySpeed.Three is 2; the speed a name reads as is the int
    /// value plus one.
    /// </summary>
    One = 0,
    Two = 1,
    Three = 2,
}

public enum PopTextAnimEnum
{
    normal = 1,
    quick = 2,
    crit = 3,
}

public enum PopupBtnType
{
    SingleBtn = 0,
    DoubleBtn = 1,
    Custom = 2,
}

public enum PopupViewType
{
    /// <summary>
    /// Numbering starts at 2, so 0 and 1 match no name.
    /// </summary>
    second = 2,
    third = 3,
}

public enum ProcessState
{
    None = 0,
    Enter = 1,
    Battle = 2,
    End = 3,
    Event = 4,
}

public enum ReportType
{
    ivalid = 0,
    personAll = 1,
    personAtk = 2,
    personDfd = 3,
    unionAll = 4,
    unionAtk = 5,
    unionDfd = 6,
    unionGc = 7,
}

public enum ResLoadingState
{
    /// <summary>
    /// Values rise with progress from 0 to 2, so one state can be compared numerically against
    /// another, e.g. LOADSTATE_LOADING &lt; LOADSTATE_LOADED.
    /// </summary>
    LOADSTATE_UNLOADED = 0,
    LOADSTATE_LOADING = 1,
    LOADSTATE_LOADED = 2,
}

public enum ResType
{
    Invalid = 0,
    Atlas = 1,
    Page = 2,
    Audio = 3,
    Model = 4,
    Eft = 5,
    Scene = 6,
}

public enum ResourceLocalEnum
{
    None = 0,
    /// <summary>
    /// Both image entries sit in the 4000 range, well apart from None.
    /// </summary>
    ImageLogin = 4001,
    ImageLoading = 4002,
}

public enum ResourceType
{
    None = 0,
    UIAtlas = 1,
    UIPage = 2,
    Model = 3,
    Audio = 4,
    Effect = 5,
    Texture = 6,
    SceneObject = 7,
    AnimationClip = 8,
}

public enum SDKType
{
    KOI = 1,
    UC = 2,
}

public enum SampleMoveType
{
    Clamp = 0,
    Linear = 1,
}
