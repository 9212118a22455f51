/*
 * Waits on entry for Event_UI_CallBack and ends the step when it arrives; ExitState does nothing.
 */
using UnityEngine;

public class BPC_End_Balance : ProcBase
{
    public BPC_End_Balance()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {
        BattleSys.instance.addListener(WarEvtId.Event_UI_CallBack, Event_UI_CallBack);
    }

    public override void ExitState()
    {
    }

    void Event_UI_CallBack(object _parameter)
    {
        swithToEnd();
    }
}
