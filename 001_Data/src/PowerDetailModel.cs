/*
 * Holds the fetched player details and where the popup was opened from.
 */
using Message;

public class PowerDetailModel
{
    public enum OpenType
    {
        inUnion = 0,//联盟内打开
        inWorld = 1,//世界地图打开
    }
    public PowerDetailInfo info;
    public OpenType openType = OpenType.inWorld;

}
