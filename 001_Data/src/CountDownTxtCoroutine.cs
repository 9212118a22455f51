/*
 * Counts a float down once per frame on a coroutine and shows the whole seconds left, rounded up,
 * in a Text. When the count ends it hides the text and runs an optional callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

    public class CountDownTxtCoroutine
    {
        private Text mCoolDownTxt;
        private UnityAction mCallBack;

        private long mCoroutineID;

        private float mCoolDownTime = -1;

        public bool IsRunning { get; private set; }

        public void doEffect(float coolDownTime, Text coolDownTxt, UnityAction callBack = null)
        {
            mCoolDownTime = coolDownTime;
            mCoolDownTxt = coolDownTxt;
			mCoolDownTxt.enabled = true;
            mCallBack = callBack;
            mCoroutineID = CoroutineManager.Singleton.startCoroutine(onCoroutine());
            IsRunning = true;
        }

        private IEnumerator onCoroutine()
        {
            while (mCoolDownTime > 0)
            {
                mCoolDownTime -= Time.deltaTime;
                // Truncating and adding one shows the remaining seconds rounded up: 2.3 left shows
                // 3, and 0.4 left shows 1.
                mCoolDownTxt.text = ((int)mCoolDownTime + 1).ToString();
                yield return null;
            }

            onEffectCmp();
        }

        private void onEffectCmp()
        {
            kill();
        }

        public void kill()
        {
            // The IsRunning guard makes kill a no-op after the first call, so the callback fires
            // once; an early call hides the text and stops the coroutine.
            if (IsRunning)
            {
                IsRunning = false;
				mCoolDownTxt.enabled = false;
                mCoolDownTime = -1;
                CoroutineManager.Singleton.stopCoroutine(mCoroutineID);
                if (mCallBack != null)
                {
                    mCallBack();
                    mCallBack = null;
                }
            }
        }
}
