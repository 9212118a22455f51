using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗特效: 特效根节点, 按配置生成特效, 统一暂停
/// </summary>
public class EftSys
{
    public GameObject mEffectRoot;
    private List<EffectMono> mEffects = new List<EffectMono>();

    public EftSys()
    {
        mEffectRoot = new GameObject("EffectRoot");
    }

    public static EftData getEftById(int id)
    {
        return EftDataList.getEftById(id);
    }

    /// <summary>
    /// 按特效表生成特效, 特效结束时回调
    /// </summary>
    public EffectMono instantiateEft(int eftId, Vector3 _bornPos, Event_Void_EffectMono callback = null)
    {
        EftData eftData = getEftById(eftId);
        EffectMono eft = null;
        // An id missing from the effect table creates nothing and returns null.
        if (eftData != null)
        {
            GameObject eftObj = instantiateEft(eftData.name, _bornPos);
            eft = eftObj.getOrAddComponent<EffectMono>();
            eft.eftData = eftData;
            eft.mCallBack = callback;
            // Only effects created by id are tracked for SetPause. Effects created by resource
            // name alone are not paused.
            mEffects.Add(eft);
        }
        return eft;
    }

    /// <summary>
    /// 按资源名生成特效, 放在特效根节点下
    /// </summary>
    public GameObject instantiateEft(string res, Vector3 _bornPos)
    {
        GameObject eftObj = SingletonTemplate<Res>.Singleton.InstantiateCEffect(StrFixed.Add_After_assetbundle(res), mEffectRoot.transform);
        if (eftObj != null)
        {
            eftObj.transform.position = _bornPos;
        }
        return eftObj;
    }

    public void SetPause(bool isPause)
    {
        // Destroyed Unity objects compare equal to null, so effects destroyed elsewhere are
        // dropped before pausing.
        mEffects.RemoveAll(eft => eft == null);
        foreach (EffectMono eft in mEffects)
        {
            eft.SetPause(isPause);
        }
    }
}
