/*
 * Receives animation events carrying a string and forwards them to the end callback or the
 * attack/collider callback, doing nothing when unset.
 */
using UnityEngine;
using Data;
using Data.Beans;

public class UnitAnimationEventMono : MonoBehaviour
{
    public Event_Void_str mCallBack;
    public Event_Void_str mColliderCallBack;

    void OnEndEvent(string _str)
    {

        if (mCallBack != null)
        {
            mCallBack(_str);
        }
    }

    public void OnAttackEvent( string str)
    {
        //防止动作 未和ondead 前执行
        if (mColliderCallBack != null)
        {
            mColliderCallBack(str);
        }

    }
}
