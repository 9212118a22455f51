/// <summary>
/// 杂项表（t_anything）中按名称取用的配置ID
/// </summary>
public enum AnyThingKey
{
    Union_CREATE_LV = 66,       //创建联盟需要的主城等级
    Union_CREATE_COMMAND = 67,  //创建联盟需要的政令
    Union_CREATE_COIN = 68,     //创建联盟需要的金币
    Union_NAME_MAX_LEN = 69,    //联盟名称最大长度
}
