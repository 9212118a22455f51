namespace DataCenter2
{
	/// <summary>
	/// 战斗倒计时类型
	/// </summary>
	public enum TimeCountDownTypeEnum
	{
		/// <summary>
		/// None is 0, the value an unset field of this enum holds.
		/// </summary>
		None = 0,
		PVPIn = 1,
		PVPOut = 2,
		NormalFight = 3,
	}
}
