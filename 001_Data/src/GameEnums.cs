/// <summary>
/// Game-wide enumerations for UI layers, cameras and events, map tiles and resources, unit jobs,
/// motions and states, battle events, skills and guide triggers. Every member has an explicit
/// value, so stored integers keep their meaning if members are reordered. Several enums start at 1
/// or at -1 instead of 0, so default(T) is not always a named member.
/// </summary>
public enum ServerType
{
	GameServer = 0,
}

/// <summary>
/// pushScaleXY is 3, which equals pushScaleX | pushScaleY, so the values line up as bits. No member
/// is 0.
/// </summary>
public enum ShowAnimEnum
{
	pushScaleY = 1,
	pushScaleX = 2,
	pushScaleXY = 3,
}

public enum SkillDetailHandle
{
	normal = 0,
	decompose = 1,
	unableDecompose = 2,
	heroStudy = 3,
}

public enum SkillModelType
{
	config = 0,
	skillPool = 1,
	userHeroSkill = 2,
}

public enum SkillTriggerType
{
	skills = 1,
	effects = 2,
	buffs = 3,
}

public enum SkillTypeEnum
{
	None = 0,
	NormalHit = 1,
	NormalSkill = 2,
}

/// <summary>
/// SDKBuildIn_First is 0, so an unset SplashType reads as SDKBuildIn_First.
/// </summary>
public enum SplashType
{
	SDKBuildIn_First = 0,
	SDKBuildIn = 1,
	Need = 2,
	NoNeed = 3,
}

public enum StateExitEnum
{
	None = 0,
	Force = 1,
	Self = 2,
	Break = 3,
}

/// <summary>
/// Positions are numbered 1 to 6 as top, middle and bottom rows of left/right pairs. Value 0 has no
/// name.
/// </summary>
public enum TOOLBAR_POS
{
	SMPC_QUICK_SDK_TOOLBAR_TOP_LEFT = 1,
	SMPC_QUICK_SDK_TOOLBAR_TOP_RIGHT = 2,
	SMPC_QUICK_SDK_TOOLBAR_MID_LEFT = 3,
	SMPC_QUICK_SDK_TOOLBAR_MID_RIGHT = 4,
	SMPC_QUICK_SDK_TOOLBAR_BOT_LEFT = 5,
	SMPC_QUICK_SDK_TOOLBAR_BOT_RIGHT = 6,
}

/// <summary>
/// Values jump from 14 to 28, so code that indexes or loops over these integers must not assume a
/// contiguous range.
/// </summary>
public enum TileMenuButtonType
{
	EnterCity = 1,
	ToBuild = 2,
	ZhanLing = 3,
	ZhenYa = 4,
	CaiJi = 5,
	YanXi = 6,
	PaiQian = 7,
	ZhuShou = 8,
	BiaoJi = 9,
	CancelBiaoJi = 10,
	FangQi = 11,
	CancelFangQi = 12,
	UnionBiaoJi = 13,
	CancelUnionBiaoJi = 14,
	declareWar = 28,
	tansuo = 29,
	jielue = 30,
}

/// <summary>
/// invalid is -1 and no member is 0, so default(TileTypeEnum) is neither invalid nor a named tile.
/// </summary>
public enum TileTypeEnum
{
	invalid = -1,
	res = 1,
	ZhuJiDi = 2,
	FenJiDi = 3,
	BingZhan = 4,
	ShaoSuo = 5,
	BaoLei = 6,
	TaiKongYaoSai = 7,
	ShangDui = 8,
	YueQianZhan = 9,
	ZhangAi = 10,
}

public enum TriggerTypeEnum
{
	None = 0,
	Button = 1,
	Level = 2,
	Scene = 3,
	View = 4,
	UseItem = 5,
	Story = 6,
	Task = 7,
	NotSkip = 8,
}

public enum TroopStatusDisplayType
{
	birthplace = 0,
	outstation = 1,
}

public enum UAttackNorEnum
{
	None = 0,
	Player_near_fighter = 1,
	Player_near_Shooter = 2,
	Player_near_Shooter_SLG = 3,
	Player_near_Magic = 4,
}

public enum UICameraEnum
{
	None = 0,
	Camera_MainUI = 1,
	Camera_TipUI = 2,
	Camera_3D = 3,
	camera_map = 4,
}

public enum UIEventType
{
	OnClick = 0,
	OnDown = 1,
	OnEnter = 2,
	OnExit = 3,
	OnUp = 4,
	OnSelect = 5,
	OnUpdateSelect = 6,
	/// <summary>
	/// Members from 7300001 onward sit in a separate numeric band from the pointer events 0–6, so
	/// the two groups cannot collide when held in the same int.
	/// </summary>
	MzMyMonyChange = 7300001,
	FXJieGo4CilckSelf = 7300002,
	ConfigCheckUpdate = 7300003,
	ResourceUpdate = 7300004,
	ZDownInitCompoment = 7300005,
}

public enum UILayer
{
	View = 0,
	Notice = 1,
	Guide = 2,
	Hold = 3,
	Popup = 4,
	Loading = 5,
}

public enum UILayout
{
	Right = 0,
	Left = 1,
	Top = 2,
	Bottom = 3,
	Center = 4,
}

public enum UITaskStatus
{
	Invalid = 0,
	OverFinishGet = 1,
	OverFinishUnget = 2,
	OverUnfinish = 3,
	Unover = 4,
}

public enum UnitEftType
{
	invalid = -1,
	skill = 1,
	fire = 2,
	bullet = 3,
	buff = 4,
	dead = 5,
	hit = 6,
	trail = 7,
	walk = 8,
	run = 9,
	idle = 10,
	fightIdle = 11,
}

public enum UnitJobEnum
{
	None = 0,
	tank = 1,
	plane = 2,
	mecha = 3,
	NPC = 10,
	tower = 11,
}

public enum UnitMotionEnum
{
	/// <summary>
	/// all and born both equal 1. They compare equal, parsing or casting 1 cannot tell them apart,
	/// and ToString on 1 may return either name.
	/// </summary>
	all = 1,
	none = 0,
	born = 1,
	idle = 101,
	fightIdle = 102,
	walk = 105,
	run = 106,
	runAway = 107,
	beHitBack = 110,
	injure = 120,
	dead = 121,
	pre_Attack = 200,
	nor_Attack = 201,
	skill_Attack = 202,
	control = 300,
}

/// <summary>
/// Values rise in steps of 100 or 200 up to 1400, with Absolute at 10000. A numeric comparison
/// between members therefore follows declaration order.
/// </summary>
public enum UnitSateLayerEnum
{
	None = 0,
	Base = 100,
	Nor_Action = 200,
	Advance_Action = 400,
	Skill_Action = 600,
	Obstacle = 800,
	Skill_Obstacle = 1000,
	Control_Obstacle = 1200,
	NotOps_Obstacle = 1400,
	Absolute = 10000,
}

public enum UnitStateEnum
{
	/// <summary>
	/// invalid is 0, so an unassigned UnitStateEnum reads as invalid.
	/// </summary>
	invalid = 0,
	ActorBase = 1,
	ActorMove = 2,
	ActorMoveToActor = 3,
	ActorAttack = 4,
	ActorDead = 5,
	ActorIdle = 6,
	ActorSkill = 7,
	ActorBeHit = 8,
	ActorFaceToActor = 9,
}

public enum ViewEnum
{
	CommonView = 0,
	ItemView = 1,
	EquipView = 2,
}

public enum WarDataSourceEnum
{
	skill = 1,
	buildingBuff = 2,
}

public enum WarEvtId
{
	/// <summary>
	/// invalid is 6000000 rather than 0, so default(WarEvtId) is not invalid. Events follow it in
	/// steps of one, up to 6000035.
	/// </summary>
	invalid = 6000000,
	Unit_Move_End = 6000001,
	Unit_State_Dead = 6000002,
	Unit_State_Injure = 6000003,
	Unit_State_SkillValueCost = 6000004,
	Unit_State_Recover = 6000005,
	Unit_ExecuteState_Change = 6000006,
	Unit_UI_UnitChange = 6000007,
	Unit_Skill_End = 6000008,
	Unit_Buff_UpdateEffect = 6000009,
	Unit_Buff_UpdateAttribute = 6000010,
	Unit_TargetChange = 6000011,
	Event_Battle_Start = 6000012,
	Event_Monster_Bron = 6000013,
	Event_Guide_End = 6000014,
	Event_Player_UseSkill = 6000015,
	Event_Area_Begin = 6000016,
	Event_Area_End = 6000017,
	Event_BrushPoint_Start = 6000018,
	Event_Transfer_Enter = 6000019,
	Event_Unit_Dead = 6000020,
	Event_Unit_Dead_After = 6000021,
	Event_UI_CallBack = 6000022,
	Event_TimeTick_End = 6000023,
	PVP3_playCG = 6000024,
	PVP3_Enter = 6000025,
	PVP3_VS = 6000026,
	PVP3_CamerMove = 6000027,
	PVP3_challenge = 6000028,
	PVP3_buildingBuff = 6000029,
	PVP3_PrepareStage = 6000030,
	PVP3_ShowBattleBegin = 6000031,
	PVP3_BattleRound = 6000032,
	PVP3_End_Dialogue = 6000033,
	PVP3_End_Balance = 6000034,
	OneDialogueEnd = 6000035,
}

public enum WarSkillEffectTypeEnum
{
	skill = 1,
	takeEffect = 2,
	buffTrigger = 3,
	effectFail = 4,
	buffFail = 5,
	skillFail = 6,
	attckCD = 7,
}

public enum WeakGuideEventId
{
	AutoTrigger = 1,
	WeakGuideStep = 2,
	WeakGuideStepTask = 3,
}

public enum WeakGuideTipEnum
{
	None = 0,
	ObtainSkillExp = 1,
	StudySkill = 2,
	UpgradeSkill = 3,
	chuzheng = 4,
}

public enum WinEventType
{
	OnClick = 0,
	OnToggle = 1,
}

public enum ZUIEventType
{
	Click = 0,
	Enter = 1,
	Exit = 2,
	Down = 3,
	Up = 4,
	Drag = 5,
	EndDrag = 6,
	BeginDrag = 7,
	Drop = 8,
}

public enum mapTileType
{
	/// <summary>
	/// Resource members run res9 down to res1 over values 6–14, and res10 is 15. For example, res1
	/// is 14, so the numeric suffix does not map linearly to the value.
	/// </summary>
	zhucheng = 0,
	fencheng = 1,
	chengqu = 2,
	bingzhan = 3,
	baolei = 4,
	shaosuo = 5,
	res9 = 6,
	res8 = 7,
	res7 = 8,
	res6 = 9,
	res5 = 10,
	res4 = 11,
	res3 = 12,
	res2 = 13,
	res1 = 14,
	res10 = 15,
	barrier = 16,
}

public enum resType
{
	titanium = 1,
	crystal = 2,
	H2 = 3,
	water = 4,
	energy = 5,
}

public enum TitleShowMode
{
	single = 0,
	mult = 1,
}

public enum valueTypeEnum
{
	/// <summary>
	/// Members are 0–4 in declared order, so default(valueTypeEnum) is boolType.
	/// </summary>
	boolType = 0,
	intType = 1,
	floatType = 2,
	doubleType = 3,
	stringType = 4,
}
