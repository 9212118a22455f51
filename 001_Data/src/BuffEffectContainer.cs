/*
 * Holds a UBuffContainer together with two GameObject references.
 */
using UnityEngine;

public class BuffEffectContainer
{
    public UBuffContainer mBuff;
    public GameObject mEffect;
    public GameObject mRootPos;
}
