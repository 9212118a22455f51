/// <summary>
/// 星图据点类型
/// </summary>
public enum EnumPosType
{
    mineZjd = 0,
    mineLingdi = 1,
    mineTudi = 2,
    friendZjd = 3,
    cjtk = 4,
    zjtk = 5,
    gjtk = 6,
    ditk = 7,
    xjyqz = 8,
}

/// <summary>
/// 据点归属
/// </summary>
public enum EnumBelongType
{
    neutral = 0,
    friend = 1,
    enemy = 2,
    hostile = 3,
}

/// <summary>
/// 地图事件归属
/// </summary>
public enum EnumEvtBelong
{
    /// <summary>
    /// -1 marks no valid owner and sits outside the 0–2 range used by real owners.
    /// </summary>
    invalid = -1,
    own = 0,
    union = 1,
    other = 2,
}

/// <summary>
/// 分包下载状态
/// </summary>
public enum DLSubpackageStatus
{
    empty = 0,
    downLoadIng = 1,
    complete = 2,
    err = 3,
    fail = 4,
}

/// <summary>
/// 任务类型(bianhao 对应任务表 type), 任务分组(C_ 对应任务表 category)
/// </summary>
public enum TaskTypeEnum
{
    C_GroupGrow = 1,
    C_GroupBuild = 2,
    C_groupForces = 3,
    C_groupOther = 4,
    C_GroupStrategic = 5,
    /// <summary>
    /// Values 1 to 5 equal the C_ group values, so an int from the type column and one from the
    /// category column can match the same members. Compare them as ints, because ToString on a
    /// shared value may return either name.
    /// </summary>
    bianhao01 = 1,
    bianhao02 = 2,
    bianhao03 = 3,
    bianhao04 = 4,
    bianhao05 = 5,
    bianhao06 = 6,
    bianhao07 = 7,
    bianhao08 = 8,
    bianhao10 = 10,
    bianhao16 = 16,
    bianhao20 = 20,
    bianhao24 = 24,
    bianhao25 = 25,
    bianhao26 = 26,
    bianhao31 = 31,
    bianhao36 = 36,
}

/// <summary>
/// 任务界面的弱引导编号(引导表 t_newbie id)
/// </summary>
public enum GuideTypeEnum
{
    /// <summary>
    /// Values are t_newbie ids from 1031 to 1037, in declared order.
    /// </summary>
    View = 1031,
    ClipOpenRe = 1032,
    ResourceBuilding = 1033,
    Academy = 1034,
    Post = 1035,
    Quest = 1036,
    Vigour = 1037,
}

/// <summary>
/// 任务界面发出的事件
/// </summary>
public enum EventTypeEnum
{
    GuideId = 5000026,
    TaskRefresh = 101352,
}

/// <summary>
/// 动画状态(名字即动画片段名)
/// </summary>
public enum AnimStateEnum
{
    /// <summary>
    /// None is the only member that does not name a clip. The rest count up from 1 in declared
    /// order, so inserting a member shifts every later value.
    /// </summary>
    None = 0,
    idle,
    fightIdle,
    walk,
    run,
    _Run,
    attack1,
    attack2,
    _Skill1,
    injured,
    beHitBack,
    dead,
    cheer,
    all,
}

public enum Activity_Id
{
    /// <summary>
    /// Values jump from 6 to 13, so an id in between cast to this type has no name.
    /// </summary>
    WEIWANG1 = 1,
    WEIWANG2 = 2,
    UNIONRANK = 3,
    UNIONSIEGE = 4,
    QIANDAO = 5,
    MONTH = 6,
    CUMULATIVE = 13,
    CDK = 14,
}

/// <summary>
/// SDK 功能调用结果
/// </summary>
public enum CallFunRes
{
    /// <summary>
    /// All four success names are 0 and can be used interchangeably. Failed and NotSupport are the
    /// only non-zero results.
    /// </summary>
    SUCC = 0,
    SUCCEEDED = 0,
    Success = 0,
    Sucess = 0,
    Failed = 1,
    NotSupport = 2,
}

public enum EnumMap3DLayer
{
    ground = 0,
    sky = 1,
}

public enum EnumMapLayer
{
    /// <summary>
    /// Layers count up from 0 in declared order, ending at mapMenuLayer = 7.
    /// </summary>
    groundLayer = 0,
    marchPathLayer,
    marchFlagLayer,
    marchEventNumLayer,
    marchCountDownLayer,
    marchEventHandleLayer,
    infoLayer,
    mapMenuLayer,
}

public enum EnumSkillListType
{
    invalid = 0,
    skillPool = 1,
    studyPool = 2,
}

/// <summary>
/// 地图建筑状态(与 MapBuildEvtType 取值一致)
/// </summary>
public enum BuildStatusType
{
    /// <summary>
    /// No member has the value 4, so a 4 cast to this type has no name.
    /// </summary>
    invalid = -1,
    create = 0,
    upgrade = 1,
    dismantle = 2,
    giveUp = 3,
    normal = 5,
}

/// <summary>
/// 行军线显示
/// </summary>
public enum DisplayType
{
    none = 0,
    one = 1,
    two = 2,
    three = 3,
    all = 4,
}

public enum EnumMapTileBelongType
{
    nature = 0,
    own = 1,
    union = 2,
    friend = 3,
    peace = 4,
    enemy = 5,
}

public enum EnumPopupTitleType
{
    tip = 0,
    sure = 1,
    pay = 2,
}

public enum EnmuSkillType
{
    avalid = 0,
    unOpen = 1,
    unAwark = 2,
    canStudy = 3,
    canAwark = 4,
}

public enum EnumRightImageName
{
    invalid = 0,
    occupied = 1,
    friend = 2,
    enemy = 3,
}

public enum ChronicleType
{
    GalaxyType = 0,
    StarType = 1,
}

/// <summary>
/// 价格的货币种类(价格数组第一位)
/// </summary>
public enum GoodsTypeEnum
{
    GoldCoin = 1,
    Token = 2,
}

public enum EnmuStudySkillStatus
{
    avalid = 0,
    isStudy = 1,
    isNotConfirm = 2,
}

public enum EnumCityTileType
{
    invalid = 0,
    center = 1,
    around = 2,
}

public enum EnumRefreshSmallMap
{
    add = 0,
    remove = 1,
    update = 2,
}

public enum EnvironmentLightType
{
    RegionMap = 0,
    FightScene = 1,
}

public enum EnumUnionWarStatus
{
    invalid = 0,
    declaring = 1,
    combating = 2,
}

public enum AnimType
{
    fadeAni = 0,
    bigXAni = 1,
    rotationY = 2,
}

public enum SceneType
{
    commonTip = 0,
    commonQuit = 1,
}

/// <summary>
/// 建筑编号 / 100
/// </summary>
public enum BuildingType
{
    MainBuilding = 600,
    BattleTerminal = 629,
}

/// <summary>
/// 城市建筑编号
/// </summary>
public enum CityType
{
    /// <summary>
    /// Has the same value as BuildingType.MainBuilding, 600.
    /// </summary>
    HEADQUARTERS = 600,
}

/// <summary>
/// 宣战状态: 未宣战也未交战即为常态
/// </summary>
public static class EnmuDeclareState
{
    /// <summary>
    /// Because this is a const of the enum type, normalState compares equal to
    /// EnumUnionWarStatus.invalid.
    /// </summary>
    public const EnumUnionWarStatus normalState = EnumUnionWarStatus.invalid;
}

public enum EnumShuhuiType
{
    free = 0,
    resource = 1,
}

/// <summary>
/// 英雄品质(英雄表 rank)
/// </summary>
public enum QUALITY
{
    /// <summary>
    /// Numbers rise from B to S.
    /// </summary>
    eQ_B = 1,
    eQ_A = 2,
    eQ_S = 3,
}

public enum SdkLoginType
{
    none = 0,
    quicksdk = 1,
}

public enum GlobalEDEventType
{
    /// <summary>
    /// Its value is taken from EventId.onUpdateHeroList. Through EventDispatcher's Enum overloads,
    /// both therefore convert to the same int id and reach the same listeners.
    /// </summary>
    heroUpdata = (int)EventId.onUpdateHeroList,
}

public enum LevelUpBunusID
{
    ActionBar = 1,
}

public enum SingleAudioArrtypeEnum
{
    UITap = 1,
}

public enum VolumeFlag
{
    FLAG_RecordVoice = 1,
}
