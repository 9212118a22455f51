/*
 * Global step for Normal battles that subscribes to Event_Unit_Dead on entry. The handler only
 * checks that the payload is a Unit_evt, and Update and ExitState are empty.
 */
using UnityEngine;

/// <summary>
/// 因为这个业 经常有变化。
/// 项目经常， 改成 非流程，全局的方式，
/// </summary>
public class BPEnd_GameEnd : ProcBase
{
    public BPEnd_GameEnd()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {

        BattleSys.instance.addListener(WarEvtId.Event_Unit_Dead, Event_Unit_Dead);
    }

    public override void ExitState()
    {

    }

    public override void Update()
    {


    }

    void Event_Unit_Dead(object _parameter)
    {

        Unit_evt evt = _parameter as Unit_evt;
        if (evt == null) { return; }
    }
}
