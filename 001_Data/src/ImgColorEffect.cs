/*
 * Pulses an Image between its current color and a target color on a coroutine. Each leg restarts
 * with the direction flipped until kill. kill restores the original color and runs the callback.
 * The IsRunning flag gates kill, so this cleanup happens once per doEffect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
    public class ImgColorEffect
    {
        private Image mTargetImg;
        private UnityAction mCallBack;

        private long mCoroutineID;

        public bool IsRunning;

        private bool mFadeOut = true;//是否淡出

        private float mPassedTime;//已渲染时间
        private float mTotalTime;//图片闪烁总时间

        private Color mOldColor;
        private Color mTargetColor;

        public void doEffect(Image targetImg, Color32 desColor, float time, UnityAction callBack = null)
        {
            // Calling kill first stops any running pulse, restores that image's color and fires
            // the earlier callback before the new effect takes over.
            kill();
            mTargetImg = targetImg;
            mCallBack = callBack;

            mOldColor = mTargetImg.color;
            // Color32 converts implicitly to Color, mapping 0-255 channels to 0-1.
            mTargetColor = desColor;

            mTotalTime = time;
            mCoroutineID = CoroutineManager.Singleton.startCoroutine(onCoroutine());
            IsRunning = true;
        }

        private IEnumerator onCoroutine()
        {
            while (mPassedTime < mTotalTime)
            {
                mPassedTime += Time.deltaTime;

                if (mFadeOut)
                {
                    // The factor passedTime / totalTime goes from 0 to 1 in each leg; with a time
                    // of 2 and one second elapsed, the color is halfway.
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

        private void onEffectCmp()
        {
            kill();
        }

        public void kill()
        {
            if (IsRunning)
            {
                IsRunning = false;
                mPassedTime = 0;
                mTotalTime = 0;
                mTargetImg.color = mOldColor;
                mTargetImg = null;
                mFadeOut = true;
                CoroutineManager.Singleton.stopCoroutine(mCoroutineID);
                if (mCallBack != null)
                {
                    mCallBack();
                    mCallBack = null;
                }
            }     
        }
    }
