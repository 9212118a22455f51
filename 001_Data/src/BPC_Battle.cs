/*
 * Battle-phase step: on entry it clears LogicSingle, gives the player control and starts a
 * NormalFight countdown of 100 through the fight process. On exit it stops the countdown,
 * unregisters its tick handler and takes control away.
 */
using DataCenter2;
using UnityEngine;

public class BPC_Battle : ProcBase
{
    public BPC_Battle()
        : base(WarEvtId.invalid)
    {
    }

    public override void EnterState()
    {
        BattleSys.instance.mBattleProcess.LogicSingle = false;

        BattleSys.instance.mCanControl = true;

        int time = 100;
        BattleSys.instance.mBattleProcess.SetTime(DataCenter2.TimeCountDownTypeEnum.NormalFight, time, Event_TimeTick_End);
    }

    void Event_TimeTick_End(object _parameter)
    {
        TimeTickEnd_evt tick = _parameter as TimeTickEnd_evt;
        // Only a NormalFight tick is expected here; any other or missing event logs an error.
        if (tick != null && tick.mTimeType == TimeCountDownTypeEnum.NormalFight)
        {
        }
        else
        {
            UnityEngine.Debug.LogError("Time Error!");
        }
    }

    public override void ExitState()
    {

        BattleSys.instance.mBattleProcess.StopTime();

        BattleSys.instance.removeListener(WarEvtId.Event_TimeTick_End, Event_TimeTick_End);

        BattleSys.instance.mCanControl = false;
    }

    public override bool CanUseControl()
    {
        return true;
    }
}
