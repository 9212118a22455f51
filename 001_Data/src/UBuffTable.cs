/*
 * Keeps a 5 by 5 table that decides how a new buff interacts with one already present, plus a
 * lookup of buff data by BuffEnum. Buffs are mapped to table rows and columns through mOldStateMap
 * and mNewStateMap, and GetConflictBuff reads the cell for the pair. A single shared instance is
 * built when the class is first used.
 */
using System.Collections.Generic;
using UnityEngine;

public class UBuffTable
{
    private Dictionary<BuffEnum, BuffData> mDicState;
    /// <summary>
    /// Rows are indexed by the old buff and columns by the new buff; every diagonal cell is Reset.
    /// </summary>
    private BuffControlWorkEnum[,] mBuffWorkMap;
    private Dictionary<BuffEnum, int> mOldStateMap;
    private Dictionary<BuffEnum, int> mNewStateMap;

    public UBuffTable()
    {
        mDicState = new Dictionary<BuffEnum, BuffData>();
        mBuffWorkMap = new BuffControlWorkEnum[5, 5];
        mOldStateMap = new Dictionary<BuffEnum, int>();
        mNewStateMap = new Dictionary<BuffEnum, int>();
        Init();
    }

    public static UBuffTable instance = new UBuffTable();

    public BuffData GetStateSet(BuffEnum _state)
    {
        BuffData data;
        if (mDicState.TryGetValue(_state, out data))
        {
            return data;
        }
        // An unknown buff logs an error and yields null, so callers must check the result.
        Debug.LogError("没有" + _state.ToString() + "这个BUFF！");
        return null;
    }

    void Init()
    {
        // 旧状态 0
        SetCB(0, 0, BuffControlWorkEnum.Reset);
        SetCB(0, 1, BuffControlWorkEnum.Add);
        SetCB(0, 2, BuffControlWorkEnum.Block);
        SetCB(0, 3, BuffControlWorkEnum.Add);
        SetCB(0, 4, BuffControlWorkEnum.Block);
        // 旧状态 1
        SetCB(1, 0, BuffControlWorkEnum.Add);
        SetCB(1, 1, BuffControlWorkEnum.Reset);
        SetCB(1, 2, BuffControlWorkEnum.Add);
        SetCB(1, 3, BuffControlWorkEnum.Add);
        SetCB(1, 4, BuffControlWorkEnum.Add);
        // 旧状态 2
        SetCB(2, 0, BuffControlWorkEnum.Cover);
        SetCB(2, 1, BuffControlWorkEnum.Add);
        SetCB(2, 2, BuffControlWorkEnum.Reset);
        SetCB(2, 3, BuffControlWorkEnum.Add);
        SetCB(2, 4, BuffControlWorkEnum.Cover);
        // 旧状态 3
        SetCB(3, 0, BuffControlWorkEnum.Add);
        SetCB(3, 1, BuffControlWorkEnum.Add);
        SetCB(3, 2, BuffControlWorkEnum.Cover);
        SetCB(3, 3, BuffControlWorkEnum.Reset);
        SetCB(3, 4, BuffControlWorkEnum.Cover);
        // 旧状态 4
        SetCB(4, 0, BuffControlWorkEnum.Block);
        SetCB(4, 1, BuffControlWorkEnum.Add);
        SetCB(4, 2, BuffControlWorkEnum.Block);
        SetCB(4, 3, BuffControlWorkEnum.Add);
        SetCB(4, 4, BuffControlWorkEnum.Reset);
    }

    /// <summary>
    /// Returns None when either buff has no index in its map. Example: old index 3 with new index 4
    /// gives Cover; old 4 with new 1 gives Add.
    /// </summary>
    public BuffControlWorkEnum GetConflictBuff(BuffEnum _newBuff, BuffEnum _oldBuff)
    {
        int oldIndex;
        if (!mOldStateMap.TryGetValue(_oldBuff, out oldIndex))
        {
            return BuffControlWorkEnum.None;
        }
        int newIndex;
        if (!mNewStateMap.TryGetValue(_newBuff, out newIndex))
        {
            return BuffControlWorkEnum.None;
        }
        return mBuffWorkMap[oldIndex, newIndex];
    }

    void AddOne(BuffEnum _state)
    {
        BuffData data = BuffDataList.GetBuffDataByID((int)_state);
        // Dictionary.Add throws if the same buff is added twice.
        mDicState.Add(_state, data);
    }

    void SetCB(int i, int j, BuffControlWorkEnum _work)
    {
        mBuffWorkMap[i, j] = _work;
    }
}
