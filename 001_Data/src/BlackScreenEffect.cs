/*
 * Drives a full-screen fade on an Image with DOTween: fade to opaque, optionally hold, fade back
 * to transparent, then finish. Each stage's completion handler starts the next stage, and kill
 * ends the sequence from any stage, clears the references and runs the callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BlackScreenEffect
{
    private Image mTargetImg;
    private UnityAction mCallBack;

    private float mPassedTime;
    private float mFadeInTime;
    private float mFadeOutTime;
    private float mHoldTime;

    private Tweener mTweener;
    private DoActionInterval mHoldInterval;
    public bool IsActive { get; private set; }

    public void doEffect(Image targetImg, float fadeInTime, float fadeOutTime, float holdTime = 0, UnityAction callBack = null)
    {
        mTargetImg = targetImg;
        mFadeInTime = fadeInTime;
        mFadeOutTime = fadeOutTime;
        mHoldTime = holdTime;
        mCallBack = callBack;

        IsActive = true;

        doFadeIn();
    }

    private void doFadeIn()
    {
        // Killing any live tween first keeps a single fade acting on the image.
        if (mTweener != null && mTweener.IsActive())
        {
            mTweener.Kill();
        }
        mTweener = mTargetImg.DOFade(1, mFadeInTime);
        mTweener.OnComplete(onFadeIn);
    }

    private void onFadeIn()
    {
        if (mHoldTime > 0)
        {
            if (mHoldInterval == null)
            {
                mHoldInterval = new DoActionInterval();
            }
            // The interval object is created once and reused across runs; its completion leads to
            // the fade-out.
            mHoldInterval.doAction(mHoldTime, onHoldCmp);
        }
        else
        {
            doFadeOut();
        }
    }

    private void onHoldCmp(object param)
    {
        if (mHoldInterval != null)
        {
            mHoldInterval.kill();
        }
        doFadeOut();
    }

    private void doFadeOut()
    {
        if (mTweener != null && mTweener.IsActive())
        {
            mTweener.Kill();
        }
        mTweener = mTargetImg.DOFade(0, mFadeOutTime);
        mTweener.OnComplete(onFadeOut);
    }

    private void onFadeOut()
    {
        kill();
    }

    public void kill()
    {
        // The IsActive guard turns repeat calls into no-ops, so the callback runs at most once per
        // doEffect; calling kill early still runs it and leaves the image at whatever alpha it had
        // reached.
        if (IsActive)
        {
            IsActive = false;
            mTargetImg = null;
            if (mHoldInterval != null)
            {
                mHoldInterval.kill();
                mHoldInterval = null;
            }
            if (mTweener != null && mTweener.IsActive())
            {
                mTweener.Kill();
            }
            mTweener = null;
            if (mCallBack != null)
            {
                mCallBack();
                mCallBack = null;
            }
        }
    }

}
