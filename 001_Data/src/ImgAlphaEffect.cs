/*
 * Pulses an Image's alpha on a coroutine. Each leg lerps from the starting color to the same color
 * with the target alpha, or back again, over the given time. The coroutine then restarts itself
 * with the direction flipped, so the pulse repeats until kill. kill stops the coroutine, clears
 * the state and runs the callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

    public class ImgAlphaEffect
    {
        private Image mTargetImg;
        private UnityAction mCallBack;

        private long mCoroutineID;

        private bool mFadeOut = true;//是否淡出

        private float mPassedTime;//已渲染时间
        private float mTotalTime;//图片闪烁总时间

        private Color mOldColor;
        private Color mTargetColor;

        public void doEffect(Image targetImg, float alpha, float time, UnityAction callBack = null)
        {
            // reset first stops any coroutine left from an earlier call, so one instance drives
            // one pulse at a time.
            reset();
            mTargetImg = targetImg;
            mCallBack = callBack;

            mOldColor = mTargetImg.color;
            mTargetColor = new Color(mOldColor.r,mOldColor.g,mOldColor.b, alpha);
            mTotalTime = time;
            mCoroutineID = CoroutineManager.Singleton.startCoroutine(onCoroutine());
        }

        private IEnumerator onCoroutine()
        {
            while (mPassedTime < mTotalTime)
            {
                mPassedTime += Time.deltaTime;

                if (mFadeOut)
                {
                    // Color.Lerp clamps its factor, so the last frame of a leg lands exactly on
                    // the end color even when the elapsed time passes the total.
                    mTargetImg.color = Color.Lerp(mOldColor, mTargetColor, mPassedTime / mTotalTime);
                }
                else
                {
                    mTargetImg.color = Color.Lerp(mTargetColor, mOldColor, mPassedTime / mTotalTime);
                }
                yield return null;
            }
            mPassedTime = 0;
            mFadeOut = !mFadeOut;
            mCoroutineID = CoroutineManager.Singleton.startCoroutine(onCoroutine());
        }

        public void kill()
        {
            onEffectCmp();
        }

        private void onEffectCmp()
        {
            reset();

            if (mCallBack != null)
            {
                mCallBack();
                mCallBack = null;
            }
        }

        private void reset()
        {
            mPassedTime = 0;
            mTotalTime = 0;
            mTargetImg = null;
            mFadeOut = true;
            CoroutineManager.Singleton.stopCoroutine(mCoroutineID);
        }
    }
