/*
 * Fades an Image's alpha to a value with DOTween and runs a callback when the tween completes or
 * is killed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

    public class ImgAlphaTween
    {
        private Image mTargetImg;
        private float mEndVal;
        private float mDuration;
        private UnityAction mCallBack;

        private Tweener mTweener;

        public void doEffect(Image targetImg, float endVal, float duration, UnityAction callBack = null, bool yoyo = false, int loopTimes = 1)
        {
            mTargetImg = targetImg;
            mEndVal = endVal;
            mDuration = duration;
            mCallBack = callBack;

            mTweener = mTargetImg.DOFade(endVal, duration);
            if (yoyo)
            {
                // Loops are only applied in yoyo mode; each loop reverses direction, so an even
                // loopTimes ends back at the starting alpha.
                mTweener.SetLoops(loopTimes, LoopType.Yoyo);
            }
            mTweener.OnComplete(onEffectCmp);
        }

        private void onEffectCmp()
        {
            kill();
        }

        public void kill()
        {
            mTargetImg = null;
            if (mTweener != null && mTweener.IsActive())
            {
                mTweener.Kill();
            }

            // Clearing the callback after running it means a later kill does not invoke it again.
            if (mCallBack != null)
            {
                mCallBack();
                mCallBack = null;
            }
        }
    }
