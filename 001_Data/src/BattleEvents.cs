using DataCenter2;

/// <summary>
/// 倒计时结束事件
/// </summary>
public class TimeTickEnd_evt : BaseEvent
{
    public TimeCountDownTypeEnum mTimeType;
}

/// <summary>
/// 单位事件
/// </summary>
public class Unit_evt : BaseEvent
{
    public Unit fromUnit;
}

/// <summary>
/// 血量变化
/// </summary>
public class Hp_evt : BaseEvent
{
}
