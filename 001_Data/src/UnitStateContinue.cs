/*
 * A named state that runs beside the unit's single current state; the machine merges a repeated
 * name through Combine and asks CheckConvert before every state change, and the defaults accept
 * all changes and do nothing.
 */
using UnityEngine;


public class UnitStateContinue : UnitState
{
    protected string mName;

    public UnitStateContinue(string _name)
    {
        mName = _name;
    }
    public string name
    {
        get
        {
            return mName;
        }
    }

    public virtual void Combine(UnitStateContinue _predata)
    {
    }

    public virtual bool CheckConvert(UnitStateOnce _predata)
    {
        return true;
    }

    public virtual void GetContinueExeState(UnitStateContinue _predata)
    {
    }

    public virtual void GetExeState(UnitStateOnce _predata)
    {
    }
}
