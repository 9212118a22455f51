/*
 * Round step: starts unit behaviour on entry and stops it on exit. It ends at once when the
 * player's own result is noWar or exit, or when no war happened. Otherwise it asks the battle
 * controller to show the stage battle after 0.5 s and waits for isEndNotice to end it.
 */
using UnityEngine;
using DataCenter2;

/// <summary>
/// 展示回合
/// </summary>
public class PVP3_BattleRound : ProcBase
{
    public PVP3_BattleRound(WarEvtId id) : base(id			)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        BattleSys.instance.mRoleSys.StartBehavior();

        BattleResultType battleResultType = SingletonEx<BattleCtr>.Singleton.Model.selfResultInfo.resultType;
        if (battleResultType == BattleResultType.noWar || battleResultType == BattleResultType.exit)
        {
            swithToEnd();
        }
        else
        {
            if (SingletonEx<BattleCtr>.Singleton.Model.IsHappenWar == true)
            {
                //战斗阶段
                SingletonEx<BattleCtr>.Singleton.delayCall(0.5f, () =>
                {
                    SingletonEx<BattleCtr>.Singleton.ShowStageBattleProcess();
                });
            }
            else
            {
                swithToEnd();
            }
        }
    }

    public override void ExitState()
    {
        BattleSys.instance.mRoleSys.DisableBehavior();
    }
    protected override void isEndNotice(object _parameter)
    {
        base.isEndNotice(_parameter);
        swithToEnd();
    }
}
