/*
 * Close step: it calls swithToEnd on entry, then queues an empty delayed call after 0.001 on the
 * battle timer.
 */
using UnityEngine;

public class BPC_Battle_Close : ProcBase
{
    public BPC_Battle_Close()
        : base(WarEvtId.invalid)
    {

    }
    public override void EnterState()
    {
        swithToEnd();

  


        TimeInfoMgrBattle.instance.ExeDelayFun(0.001f,delegate { }, string .Empty );
    }

    public override void ExitState()
    {

    }

   
}
