/*
 * Shows buff visuals on a unit in three slots: root, body and head. In each slot the buff with the
 * highest showLevel wins. Its effect is spawned under the slot's anchor with the buff's duration,
 * refreshed while the same buff kind stays, and destroyed when the slot empties or changes kind.
 * SetUnit and then ResetBuffEffectPos must run before any update, since updates index the three
 * slots.
 */
using System.Collections.Generic;
using UnityEngine;


public class UnitBuff {
    public Unit mUnit;
    private List<BuffEffectContainer> mBuffeffectList;
    public UnitBuff()
    {
    }
    #region effect
    public void SetUnit(Unit _unit)
    {
        this.mUnit = _unit;
        this.mBuffeffectList = new List<BuffEffectContainer>();

        mUnit.addListener(WarEvtId.Unit_Buff_UpdateEffect, EffectUpdateCallBack);
    }
    /// <summary>
    /// Slot order matters: showPosType 0 is the root, 1 is the body and 2 is the head.
    /// </summary>
    public void ResetBuffEffectPos()
    {
        mBuffeffectList.Clear();
        BuffEffectContainer be = new BuffEffectContainer();
        be.mRootPos = this.mUnit.Root;
        mBuffeffectList.Add(be);

        BuffEffectContainer be2 = new BuffEffectContainer();
        be2.mRootPos = this.mUnit.bodyObj;
        mBuffeffectList.Add(be2);

        BuffEffectContainer be3 = new BuffEffectContainer();
        be3.mRootPos = this.mUnit.headObj;
        mBuffeffectList.Add(be3);

    }
    void EffectUpdateCallBack(object _par)
    {

        List<UnitStateContinue> result = this.mUnit.machine.GetAllContinueState();
        List<UBuffContainer> list = new List<UBuffContainer>();
        for (int i = 0; i < result.Count;i++ )
        {
        }
        EffectUpdate(list);
    }
    void EffectUpdate(List<UBuffContainer> _buffList)
    {
        // One winner per display position; a showPosType outside 0 to 2 throws. On equal
        // showLevel, the buff seen first keeps the slot.
        UBuffContainer[] topUBuff = new UBuffContainer[3];
        for (int i=0;i<_buffList.Count;i++)
        {
            UBuffContainer buffcounter = _buffList[i];
            int pos = buffcounter.mData.showPosType;
            UBuffContainer buffcounterPos = topUBuff[pos];
            if(buffcounterPos ==null)
            {
                topUBuff[pos] = buffcounter;
            }
            else 
            {
                if (buffcounter.mData.showLevel > buffcounterPos.mData.showLevel)
                {
                    topUBuff[pos] = buffcounter;
                }
            }
        }
        for (int i = 0; i < topUBuff.Length; i++)
        {
            UBuffContainer buffcounter = topUBuff[i];
            BuffEffectContainer beffect = mBuffeffectList[i];
            if (buffcounter == null)
            {
                beffect.mBuff = null;
                if (beffect.mEffect != null)
                {
                    GameObject.Destroy(beffect.mEffect);
                }
                continue;
            }
            if (beffect.mBuff != null)
            {
                // When the buff kind matches the one already shown, only the effect lifetime is
                // refreshed and no new effect is spawned.
                if (beffect.mBuff.mBuffEnum == buffcounter.mBuffEnum)
                {
                    if(beffect.mEffect != null)
                    {
                        EffectMono eft = beffect.mEffect.GetComponent<EffectMono>();
                        eft.SetLive((float)buffcounter.mAtkData.bufftime);
                    }
                    
                    continue;
                }
                else
                {
                    beffect.mBuff = null;
                    if (beffect.mEffect != null)
                    {
                        GameObject.Destroy(beffect.mEffect);
                    }
                }
            }
            
            // An effectID of 0 means the buff has no visual, so the slot stays empty.
            if(buffcounter.mData.effectID == 0)
            {
                continue;
            }
           GameObject effectObj = mUnit.unitEft.PlayEft(buffcounter.mData.effectID);
            if (effectObj != null)
            {
                beffect.mBuff = buffcounter;
                // Parenting to the slot anchor makes the effect follow that part of the body; the
                // spawned object must carry an EffectMono.
                GraphTools.ResetTransformParent(effectObj.transform, beffect.mRootPos.transform);
                EffectMono eft = effectObj.GetComponent<EffectMono>();
                eft.SetLive((float)buffcounter.mAtkData.bufftime);
                beffect.mEffect = effectObj;
            }
        }
    }
    #endregion
    public void Destory()
    {

    }
}
