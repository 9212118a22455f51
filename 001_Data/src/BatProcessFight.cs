/*
 * Builds the step queue for a fight from its battle type and gives the fight a countdown. Init
 * queues Normal or PVP3 steps and, for every type, adds a BPC_TimeTick global, which the
 * AddGlobalBattleProcessBase override keeps in mTimeTick. SetTime, PauseTime, RestartTime and
 * StopTime all forward to it, so Init must run before any of them. GetBattleState turns the
 * process state into a coarser fight state for outside callers.
 */
using DataCenter2;

public class BatProcessFight : BatProcessBase
{
    BattleSys batSys;
    BPC_TimeTick mTimeTick = null;
    public BatProcessFight(BattleSys _bs) : base()
    {
        batSys = _bs;
    }
    public override void Init(BattleTypeEnum _battleType)
    {
        // Normal queues five Enter steps, one Battle step and four End steps, plus a global. PVP3
        // queues one Enter, three Battle and seven End steps. BPC_CameraMove appears in both Enter
        // and End; its EnterState plays the scene animation only for Enter.
        switch (_battleType)
        {
            case BattleTypeEnum.Normal:
                AddBat_ProcessBase(ProcessState.Enter, new BPC_PlayCG());
                AddBat_ProcessBase(ProcessState.Enter, new BPC_Enter());
                AddBat_ProcessBase(ProcessState.Enter, new BPC_Story());//剧情
                AddBat_ProcessBase(ProcessState.Enter, new BPC_CameraMove());
                AddBat_ProcessBase(ProcessState.Enter, new BPC_ShowGateName());

                AddBat_ProcessBase(ProcessState.Battle, new BPC_Battle());

                AddBat_ProcessBase(ProcessState.End, new BPC_CameraMove());
                AddBat_ProcessBase(ProcessState.End, new BPC_End_Balance());
                AddBat_ProcessBase(ProcessState.End, new BPC_Story());
                AddBat_ProcessBase(ProcessState.End, new BPC_Battle_Close());
                AddGlobalBattleProcessBase(new BPEnd_GameEnd());
                break;

            case BattleTypeEnum.PVP3:
                AddBat_ProcessBase(ProcessState.Enter, new PVP3_playCG(WarEvtId.PVP3_playCG));

                AddBat_ProcessBase(ProcessState.Battle, new PVP3_Enter(WarEvtId.PVP3_Enter));
                AddBat_ProcessBase(ProcessState.Battle, new PVP3_VS(WarEvtId.PVP3_VS));
                AddBat_ProcessBase(ProcessState.Battle, new PVP3_CamerMove(WarEvtId.PVP3_CamerMove));

                AddBat_ProcessBase(ProcessState.End, new PVP3_challenge(WarEvtId.PVP3_challenge));
                AddBat_ProcessBase(ProcessState.End, new PVP3_buildingBuff(WarEvtId.PVP3_buildingBuff));
                AddBat_ProcessBase(ProcessState.End, new PVP3_PrepareStage(WarEvtId.PVP3_PrepareStage));
                AddBat_ProcessBase(ProcessState.End, new PVP3_ShowStartFight(WarEvtId.PVP3_ShowBattleBegin));
                AddBat_ProcessBase(ProcessState.End, new PVP3_BattleRound(WarEvtId.PVP3_BattleRound));
                AddBat_ProcessBase(ProcessState.End, new PVP3_End_Dialogue(WarEvtId.PVP3_challenge));
                AddBat_ProcessBase(ProcessState.End, new PVP3_End_Balance(WarEvtId.PVP3_End_Balance));
                break;
            default:
                // An unknown type queues no steps but still gets the countdown global below.
                UnityEngine.Debug.LogError(" unknow type");
                break;
        }
        AddGlobalBattleProcessBase(new BPC_TimeTick());
    }

    public override void Start()
    {
        base.Start();
    }

    public override void AddGlobalBattleProcessBase(ProcBase _base)
    {
        base.AddGlobalBattleProcessBase(_base);
        BPC_TimeTick temp = _base as BPC_TimeTick;
        if (temp != null)
        {
            mTimeTick = temp;
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_time"></param>
    /// <param name="_callback"></param>
    public void SetTime(TimeCountDownTypeEnum _type, float _time, UnityEngine.Events.UnityAction<BaseEvent> _callback)
    {
        // The callback is added as a listener for Event_TimeTick_End before the countdown is
        // reset; BPC_Battle removes its own handler in ExitState.
        if (_callback != null)
        {
            BattleSys.instance.addListener(WarEvtId.Event_TimeTick_End, _callback);
        }
        mTimeTick.ResetTime(_type, _time);
    }
    public void PauseTime()
    {
        mTimeTick.StopTime();
    }

    public void RestartTime()
    {
        mTimeTick.ReStartTime();
    }
    public void StopTime()
    {
        mTimeTick.Close();
    }


    /// <summary>
    //由于战斗状态可能会包含 None,进入等状态， 所以不能直接用 流程状态。 公开些信息，供外部判断，控制操作。
    /// </summary>
    /// <returns></returns>
    public BattleState GetBattleState()
    {
        // Returns None outside the Battle state or while a break step runs. Otherwise it returns
        // Fight when the scene system exists and Move when it is null.
        if (mNowState != ProcessState.Battle)
        {
            return BattleState.None;
        }

        if (mBreakBP != null)
        {
            return BattleState.None;
        }

        if (BattleSys.instance.mSceneSys != null)
        {
            return BattleState.Fight;
        }
        else
        {
            return BattleState.Move;
        }
    }


    public override void Destory()
    {
        base.Destory();
    }

}
