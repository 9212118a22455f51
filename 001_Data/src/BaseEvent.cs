/// <summary>
/// 事件: 事件号和携带的数据
/// </summary>
public class BaseEvent
{
    public int EventId;
    public object Data;

    /// <summary>
    /// Leaves EventId at 0 and Data null until the fields are assigned.
    /// </summary>
    public BaseEvent()
    {
    }

    public BaseEvent(int eventId, object data)
    {
        EventId = eventId;
        Data = data;
    }
}
