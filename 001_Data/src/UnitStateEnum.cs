/*
 * A lookup table built once in the static instance's constructor that gives each motion a layer
 * and a weight within that layer. A lookup returns null for any motion that Init does not add.
 * UnitStateWeight holds these three values and exposes the layer as an integer.
 */
using System.Collections.Generic;


public class UnitMotionTable
{
    Dictionary<UnitMotionEnum, UnitStateWeight> mDicState;

    public UnitMotionTable()
    {
        mDicState = new Dictionary<UnitMotionEnum, UnitStateWeight>();
        Init();
    }

    /// <summary>
    /// The static initializer runs the constructor and Init, so the table is full before its first
    /// use. Dictionary.Add throws if Init lists the same motion twice.
    /// </summary>
    public static UnitMotionTable instance = new UnitMotionTable();

    public UnitStateWeight GetStateSet(UnitMotionEnum _state)
    {
        UnitStateWeight _value;

        bool _gotValue = mDicState.TryGetValue(_state, out _value);
        if (_gotValue)
        {
            return _value;
        }
        // Any motion missing from Init, for example none, comes back as null.
        return null;
    }

    void Init()
    {
        // Motions in the same layer are ordered by weight. For example, walk and runAway both sit
        // in Nor_Action, with walk at 0 and runAway at 1.
        AddOne(UnitMotionEnum.idle, UnitSateLayerEnum.Base, 0);
        AddOne(UnitMotionEnum.walk, UnitSateLayerEnum.Nor_Action, 0);
        AddOne(UnitMotionEnum.runAway, UnitSateLayerEnum.Nor_Action, 1);
        AddOne(UnitMotionEnum.pre_Attack, UnitSateLayerEnum.Advance_Action, 0);
        AddOne(UnitMotionEnum.nor_Attack, UnitSateLayerEnum.Advance_Action, 1);
        AddOne(UnitMotionEnum.injure, UnitSateLayerEnum.Obstacle, 0);
        AddOne(UnitMotionEnum.skill_Attack, UnitSateLayerEnum.Skill_Obstacle, 1);
        AddOne(UnitMotionEnum.dead, UnitSateLayerEnum.Absolute, 0);
    }

    void AddOne(UnitMotionEnum _state, UnitSateLayerEnum _Layer, int _level)
    {
        mDicState.Add(_state, new UnitStateWeight(_state, _Layer, _level));
    }
}

public class UnitStateWeight
{
    public UnitMotionEnum mStateEnum;
    /// <summary>
    /// 层优先级
    /// </summary>
    public UnitSateLayerEnum mLayer;

    /// <summary>
    /// 层内优先级
    /// </summary>
    public int mLayer_weight;

    public UnitStateWeight(UnitMotionEnum _state, UnitSateLayerEnum _Layer, int _level)
    {
        this.mStateEnum = _state;
        this.mLayer = _Layer;
        this.mLayer_weight = _level;
    }

    /// <summary>
    /// This is the numeric value of mLayer, which lets layers be compared as integers.
    /// </summary>
    public int layerindex
    {
        get
        {
            return (int)mLayer;
        }
    }
}
