/*
 * Runs one battle replay. Create builds the scene holder, effect and role systems, resets the
 * battle clock and starts the fight process, then stores the result in the static instance. Update
 * ticks the clock, the process and the roles in that order, and Destory tears them down. A
 * per-battle event table maps WarEvtId values to handlers for dispatchEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 战斗场景: 根节点和主相机
/// </summary>
public class BattleSceneSys
{
    public GameObject mRoot;
    public Camera mMainCamera;
}

/// <summary>
/// 一场战斗的回放: 流程, 角色, 特效和战斗内的事件
/// </summary>
public class BattleSys
{
    public static BattleSys instance;

    public BatProcessFight mBattleProcess;
    public BattleRoleSys mRoleSys;
    public EftSys eftSys;
    public BattleSceneSys mSceneSys;
    public bool mCanControl;

    private Dictionary<int, List<UnityAction<BaseEvent>>> mListeners = new Dictionary<int, List<UnityAction<BaseEvent>>>();

    /// <summary>
    /// 创建战斗并开始流程
    /// </summary>
    public static BattleSys Create(GameObject root, Camera mainCamera, BattleTypeEnum battleType)
    {
        // Replaces any previous instance without destroying it.
        instance = new BattleSys();
        instance.Init(root, mainCamera, battleType);
        return instance;
    }

    void Init(GameObject root, Camera mainCamera, BattleTypeEnum battleType)
    {
        mSceneSys = new BattleSceneSys();
        mSceneSys.mRoot = root;
        mSceneSys.mMainCamera = mainCamera;
        eftSys = new EftSys();
        mRoleSys = new BattleRoleSys();
        mRoleSys.Init(root);
        // The battle clock is reset before the process starts.
        TimeInfoMgrBattle.instance.initTime();
        mBattleProcess = new BatProcessFight(this);
        mBattleProcess.Init(battleType);
        mBattleProcess.Start();
    }

    public void Update()
    {
        TimeInfoMgrBattle.instance.Update();
        mBattleProcess.Update();
        mRoleSys.Update();
    }

    public void Destory()
    {
        mBattleProcess.Destory();
        mRoleSys.Destory();
        mListeners.Clear();
        // Clears the static reference only when it still points here, so destroying an older
        // battle leaves a newer one in place.
        if (instance == this)
        {
            instance = null;
        }
    }

    public void addListener(WarEvtId evtId, UnityAction<BaseEvent> handler)
    {
        List<UnityAction<BaseEvent>> list;
        if (!mListeners.TryGetValue((int)evtId, out list))
        {
            list = new List<UnityAction<BaseEvent>>();
            mListeners[(int)evtId] = list;
        }
        // A handler is kept once per event, however often it is added.
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public void removeListener(WarEvtId evtId, UnityAction<BaseEvent> handler)
    {
        List<UnityAction<BaseEvent>> list;
        if (mListeners.TryGetValue((int)evtId, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// 派发战斗事件: 事件本身是 BaseEvent 时原样交给监听者
    /// </summary>
    public void dispatchEvent(WarEvtId evtId, object parameter = null)
    {
        BaseEvent evt = parameter as BaseEvent;
        if (evt == null)
        {
            evt = new BaseEvent((int)evtId, parameter);
        }
        // A passed BaseEvent has its EventId overwritten with evtId.
        evt.EventId = (int)evtId;
        List<UnityAction<BaseEvent>> list;
        if (mListeners.TryGetValue((int)evtId, out list))
        {
            // Iterates a copy so that handlers may add or remove listeners during dispatch.
            foreach (UnityAction<BaseEvent> handler in list.ToArray())
            {
                handler(evt);
            }
        }
    }
}
