/*
 * Enter and exit are empty, and this class never calls swithToEnd.
 */
using UnityEngine;

public class BPC_Story : ProcBase
{
    public BPC_Story()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {
    }

    public override void ExitState()
    {

    }
}
