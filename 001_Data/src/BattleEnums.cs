/// <summary>
/// 阵营
/// </summary>
public enum CampEnum
{
	/// <summary>
	/// BattleModel gives the two sides only mine and enemy; all equals mine and enemy combined as
	/// bits, 1 | 2 = 3.
	/// </summary>
	None = 0,
	mine = 1,
	enemy = 2,
	all = 3,
}

/// <summary>
/// 新旧BUFF相遇时的处理
/// </summary>
public enum BuffControlWorkEnum
{
	None = 0,
	Add = 1,
	Block = 2,
	Cover = 3,
	Reset = 4,
}

/// <summary>
/// BUFF的处理类型(值与服务器效果类型一致)
/// </summary>
public enum BuffHandleTypeEnum
{
	invalid = 0,
	obtain = 1,
	/// <summary>
	/// BattleCtr.ShowWarSkillEnd changes HP only for entries of this type.
	/// </summary>
	takeEffect = 2,
	buffTrigger = 3,
}

/// <summary>
/// 特效挂点(值为特效表的 hangType)
/// </summary>
public enum EffectHangTypeEnum
{
	None = 0,
	Root_Move = 1,
	Root_Move_Rotation = 2,
	Root_Out = 3,
	Hand_Move_Rotation = 4,
	Hand_Out = 5,
	Weapon_Move_Rotation = 6,
	Weapon_Out = 7,
	Target_Root_Out = 8,
	Target_Root_Move = 9,
	Collider_Pos = 10,
	Target_Root_Out_noRotation = 11,
	attack = 12,
	skill = 13,
	standby = 14,
	walk = 15,
	buff = 16,
	hit = 17,
	dead = 18,
	attack_out = 19,
	trail = 20,
}

/// <summary>
/// BUFF编号(值为BUFF的id)
/// </summary>
public enum BuffEnum
{
	None = 0,
	Weaken = 500001,
}

/// <summary>
/// BUFF数值的计算方式
/// </summary>
public static class EBuffFormulaType
{
	/// <summary>
	/// These are plain int constants rather than an enum, so they compare with int fields without a
	/// cast.
	/// </summary>
	public const int Value = 0;
	public const int MulHP = 1;
	public const int MulAtk = 2;
	public const int MaxHP = 3;
	public const int MulMaxHP = 4;
	public const int LostHP = 5;
	public const int WPhysicalAtk = 6;
	public const int WMagicAtk = 7;
	public const int WCrit = 8;
	public const int RealValue = 9;
}

/// <summary>
/// 霸体类型
/// </summary>
public enum BuffSuperArmorEnum
{
	None = 0,
	Player = 1,
	Boss = 2,
	PVP = 3,
}

/// <summary>
/// 特效飞行方式(值为特效表的 flyAction)
/// </summary>
public enum EffectFlyTypeEnum
{
	/// <summary>
	/// Values come from the effect table's flyAction, so renumbering members would change which
	/// flight an effect uses.
	/// </summary>
	None = 0,
	LiearFly = 1,
	RandomTranslate = 2,
	Connect = 3,
	Bezier = 4,
}

/// <summary>
/// 战斗结果
/// </summary>
public enum BattleResultType
{
	/// <summary>
	/// BattleModel passes these values cast to int into c_warHero.init, so the numbers must stay
	/// fixed.
	/// </summary>
	noWar = 0,
	win = 1,
	fail = 2,
	exit = 3,
}

/// <summary>
/// 战斗对外公开的状态
/// </summary>
public enum BattleState
{
	None = 0,
	Move = 1,
	Fight = 2,
}

/// <summary>
/// 文字战报参数类型
/// </summary>
public enum ReportParamType
{
	normalParam = 0,
	heroParam = 1,
	skillParam = 2,
	buffParam = 3,
	soliderParam = 4,
}

public enum BattleTypeEnum
{
	Normal = 0,
	/// <summary>
	/// BattleCtr.OnViewLoaded creates the battle with this type.
	/// </summary>
	PVP3 = 1,
}

public enum ColliderEventType
{
	None = 0,
	Unit = 1,
}
