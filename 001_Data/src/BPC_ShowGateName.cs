/*
 * Waits two seconds on the battle timer, then ends the step; the delayed call is tagged with the
 * UI manager's current view name.
 */
using UnityEngine;

/// <summary>
/// 展示关卡名字
/// </summary>
public class BPC_ShowGateName : ProcBase
{
    public BPC_ShowGateName()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {
        string gateName = "111111";
        TimeInfoMgrBattle.instance.ExeDelayFun(2f, delegate
        {
            swithToEnd();
        }, SingletonTemplate<UIMgr>.Singleton.CurViewName);
    }

    public override void ExitState()
    {

    }
}
