/*
 * Takes control away from the player, then calls swithToEnd straight away.
 */
using UnityEngine;
using DataCenter2;

public class BPC_Enter : ProcBase
{
    public BPC_Enter()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {
        BattleSys.instance.mCanControl = false;

        swithToEnd();


    }

    public override void ExitState()
    {

    }
}
