/*
 *  战斗进入时，的引导播放
 * 
 */
using UnityEngine;
using DG.Tweening;

public class BPC_PlayCG : ProcBase
{
    public BPC_PlayCG()
        : base(WarEvtId.invalid)
    {

    }

    public override void EnterState()
    {
        // Calls swithToEnd straight away; this step has no other work on entry or exit.
        swithToEnd();
    }

    public override void ExitState()
    {

    }
}
