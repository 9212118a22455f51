/*
 * Animates a cooldown on a coroutine. The image's fillAmount drops from 1 to 0 over the cooldown
 * time, while an optional text shows the seconds left rounded up. At the end, reset hides both and
 * the callback runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class ImgCoolDownEffect
{
    private Image mCoolDownImg;

    private Text mCoolDownTxt;

    private UnityAction mCallBack;

    private long mCoroutineID;

    private bool mShowTxt;

    private float mCooledTime;
    private float mCoolDownTime = -1;

    /// <param name="coolDownTime">The time you want it cooldown</param>
    /// <param name="showTxt">是否要显示时间文字(真实时间)</param>
    public void doEffect(float coolDownTime,Text coolDownTxt, Image coolDownImg, bool showTxt = true, UnityAction callBack = null)
    {
        reset();
        mCoolDownTime = coolDownTime;
        mCoolDownImg = coolDownImg;
        mCoolDownTxt = coolDownTxt;
        mShowTxt = showTxt;
        if (showTxt)
        {
            mCoolDownTxt.enabled = true;
        }
        mCoolDownImg.enabled = true;
        mCallBack = callBack;
        mCoroutineID = CoroutineManager.Singleton.startCoroutine(onCoroutine());
    }

    private IEnumerator onCoroutine()
    {
        while (mCoolDownTime - mCooledTime > 0)
        {
            mCooledTime += Time.deltaTime;
            if (mCoolDownImg != null)
            {
                // A 5 second cooldown with 1.2 seconds passed gives a fill of 0.76 and the text 4.
                mCoolDownImg.fillAmount = 1 - mCooledTime / mCoolDownTime;
                if (mShowTxt)
                {
                    mCoolDownTxt.text = ((int)(mCoolDownTime - mCooledTime) + 1).ToString();
                }
            }
            yield return null;
        }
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

    public void reset()
    {
        // The image is hidden only inside the text's null check, so both must have been set by
        // doEffect.
        if (mCoolDownTxt != null)
        {
            mCoolDownTxt.enabled = false;
            mCoolDownImg.enabled = false;
        }
        mShowTxt = false;
        mCoolDownTime = -1;
        mCooledTime = 0;
        // The null check lets reset run when no coroutine manager instance exists.
        if (CoroutineManager.Singleton != null)
        {
            CoroutineManager.Singleton.stopCoroutine(mCoroutineID);
        }
    }
}
