/// <summary>
/// 战斗开始前的双方对阵界面
/// </summary>
public class BattleVSCtr : Controller<BattleVSCtr>
{
    /// <summary>
    /// Reference to the open vs view, or null; Hide clears it after popping the view.
    /// </summary>
    public BattleVSView view;

    public void Show()
    {
        UIMgr.Singleton.PushView<BattleVSView>(false);
    }

    /// <summary>
    /// 关闭对阵界面, 对阵阶段结束
    /// </summary>
    public void Hide()
    {
        UIMgr.Singleton.PopView<BattleVSView>(false);
        view = null;
        // Raised only after the view is popped and the reference cleared, and carries no data.
        GlobalED.dispatchEvent(WarEvtId.PVP3_VS, null);
    }
}
