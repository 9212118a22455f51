/// <summary>
/// 头像上飘出的 buff 说明(复制技能名文本后绑定)
/// </summary>
public class BuffDesComp : ComponentEx
{
}
