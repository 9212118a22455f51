/*
 * Relays animation events from this object to any subscribers: an int event and a string event,
 * each skipped when no listener is attached.
 */
using UnityEngine;

public class EffectAnimation : MonoBehaviour
{
    public Event_VInt mCallBackInt;
    public Event_VString mCallBackString;
	public EffectAnimation(){}
    private void ChangeATKpropertie(int _index)
    {
        if (mCallBackInt != null)
        {
            mCallBackInt(_index);
        }
    }
    private void AnimationEventCall(string _p1)
    {
        if (mCallBackString != null)
        {
            mCallBackString(_p1);
        }
    }
}
