/*
 * Registers an end-of-clip callback on a legacy Animation component. SetEndCallBack stores the
 * delegate, and InitComponent inserts an AnimationEvent at the clip's final time. Unity later
 * dispatches that event by name to OnAnimationEnd or OnAnimationEndByParam on this object, which
 * invoke the stored delegate. The two overloads use different event function names, so one clip
 * can carry one event of each kind.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationCall : MonoBehaviour
{


    private UnityAction mEndCall;
    private UnityAction<object> mEndCallParam;

    private Animation mAnimation;
   
   
    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    private void OnAnimationEnd()
    {
        if (mEndCall != null)
        {
            mEndCall();
        }
    }
    /// <summary>
    /// 动画播放完成回调 并且可以回调 动画配置时候填入的参数
    /// </summary>
    private void OnAnimationEndByParam(Object param)
    {
        if (mEndCallParam != null)
        {
            mEndCallParam(param);
        }
    }


    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    /// <param name="clipName"></param> 动画名字
    /// <param name="call"></param> 回调
    public void SetEndCallBack(string clipName,UnityAction call)
    {
        // The callback is stored even when InitComponent logs an error and adds no event; in that
        // case it never fires.
        InitComponent(clipName);
        mEndCall = call;
    }


    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    /// <param name="clipName"></param> 动画名字
    /// <param name="call"></param> 回调 (带参数的)
    /// <param name="param"></param> 用于传参数的
    public void SetEndCallBack(string clipName, UnityAction<object> call, object param)
    {
        InitComponent(clipName, param);
        mEndCallParam = call;
    }
    /// <summary>
    /// 缓存一下 动画组件
    /// </summary>
    /// <param name="clipName"></param> 动画名字
    /// <param name="param"></param>  会调用的参数
    private void InitComponent(string clipName, object param = null)
    {
        mAnimation = GetComponent<Animation>();
        if (mAnimation == null)
        {
            Logger.err("找不到动画组件, 不能使用此脚本");
            return;
        }
        AnimationClip cl = mAnimation.GetClipExt(clipName);
        if (cl == null)
        {
            Logger.err("当前动画组件上没有该动画   : " + clipName);
            return;
        }
        AnimationEvent ai = new AnimationEvent();
        // Placing the event at the clip length makes it fire at the end of playback.
        ai.time = cl.length;
        if (param != null)
        {
            // The parameter must be a UnityEngine.Object for this cast to succeed, since
            // objectReferenceParameter only holds that type.
            ai.objectReferenceParameter = (Object)param;
            ai.functionName = "OnAnimationEndByParam";
        }
        else
        {
            ai.functionName = "OnAnimationEnd";

        }
        
        // An existing event with the same function name is replaced rather than duplicated, so
        // repeated calls never stack end callbacks; the edited array is assigned back to cl.events
        // so the clip takes the change.
        AnimationEvent[] events = cl.events;
        for (int i = 0; i < events.Length; i++)
        {
            if (events[i].functionName == ai.functionName)
            {
                events[i] = ai;
                cl.events = events;
                return;
            }
        }
        cl.AddEvent(ai);
    }


   
}
