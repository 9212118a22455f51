/*
 * Holds one applied buff's source, skill and attack data; Init sets its timers from the attack
 * data.
 */
using UnityEngine;

public class UBuffContainer
{
    public BuffEnum mBuffEnum;
    public BuffData mData;
    public Unit mFrom;
    public SkillData mSkillData;
    public AttackPropertyData mAtkData;
    public RaycastHit mRayHit;
    public float mLeftTime;
    public bool mIsUseTime;
    public float mPreWorkTime;

    public void Init()
    {
        // Only a positive bufftime starts a timed buff; otherwise mLeftTime and mIsUseTime keep
        // their values. Example: a bufftime of 3 gives 3 and true.
        if (mAtkData.bufftime > 0)
        {
            mLeftTime = (float)mAtkData.bufftime;
            mIsUseTime = true;
        }
        mPreWorkTime = (float)mAtkData.AtkPreTime;
    }
}
