
/// <summary>
/// 触发选中的指针事件
/// </summary>
public enum ButtonTrigger
{
    /// <summary>
    /// Each member has an explicit number, so the values do not depend on declaration order.
    /// </summary>
    PointerClick = 0,
    PointerEnter = 1,
    PointerExit = 2,
    PointerDown = 3,
    PointerUp = 4,
}
