/*
 * A button that records from the microphone while it is held down. Dostar must run first: it
 * stores the progress object and text, the recording length and rate, the press and release
 * callbacks, and checks once for microphone permission and picks the first device. A press starts
 * recording and shows the progress; Update counts whole seconds and forces a release once the time
 * limit passes. On release, recording stops and volume is restored, and holds of a second or more
 * are trimmed to the held time and sent out as event 101357.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Data.Beans;
using UnityEngine.Events;

public class VoiceBtnCom : Button {

    public GameObject mGoProgress;
    public Text mTxtProgress;

    public bool mLoop;
    public int mLengthSec;
    public int mFrequency;
    private AudioClip mAudioClip;

    private float mCostTime;
    private int mDisplayTime;
    /// <summary>
    /// True only between a successful press and its release, so Update counts time and OnPointerUp
    /// acts only then.
    /// </summary>
    private bool mFlag;

    private string mDeviceName;
    private bool mHasMicroPhonePermission;
    private bool mHasMicroPhone;

    private UnityAction pointerDownCb;
    private UnityAction pointerUpCb;

    public void Dostar(GameObject TipObj,Text TimeTxt,bool isLoop = false,int timeLimit = 10, int frequency = 8000, UnityAction pointerDownHandle = null, UnityAction pointerUpHandle = null)
    {
        mGoProgress = TipObj;
        mTxtProgress = TimeTxt;

        mLoop = isLoop;
        mLengthSec = timeLimit;
        mFrequency = frequency;

        pointerDownCb = pointerDownHandle;
        pointerUpCb = pointerUpHandle;

        // Permission and devices are checked only here, so later changes are not seen until Dostar
        // runs again.
        if (Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            mHasMicroPhonePermission = true;
            if (Microphone.devices.Length > 0)
            {
                mDeviceName = Microphone.devices[0];
                mHasMicroPhone = true;
            }
            else
            {
                mHasMicroPhone = false;
            }
        }
        else
        {
            mHasMicroPhonePermission = false;
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (!mHasMicroPhonePermission)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10149), PopupBtnType.SingleBtn, null, null, null, null, null);
            return;
        }
        if (!mHasMicroPhone)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10150), PopupBtnType.SingleBtn, null, null, null, null, null);
            return;
        }
        mGoProgress.SetActive(true);
        mCostTime = 0;
        mFlag = true;
        mDisplayTime = 0;
        mTxtProgress.text = mDisplayTime.ToString();
        // Unity records into a clip of mLengthSec seconds at mFrequency Hz, 10 seconds at 8000 Hz
        // by default.
        mAudioClip = Microphone.Start(mDeviceName, mLoop, mLengthSec, mFrequency);
        AudioAssetManager.Singleton.setVolumeFlag(-3);
        if (pointerDownCb != null)
        {
            pointerDownCb();
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // A second release, such as a real one after Update has forced one, does nothing because
        // mFlag is already false.
        if (!mHasMicroPhonePermission || !mHasMicroPhone || !mFlag)
        {
            return;
        }
        mGoProgress.SetActive(false);
        mFlag = false;
        Microphone.End(mDeviceName);
        AudioAssetManager.Singleton.setVolumeFlag();
        if (pointerUpCb != null)
        {
            pointerUpCb();
        }

        // Holds shorter than one second stop recording but send nothing.
        if (mCostTime < 1)
        {
            return;
        }
        // mCostTime can pass the clip length by part of a frame before the forced release, e.g.
        // 10.02 on a 10 second clip, so it is clamped to 10.
        if (mCostTime > mAudioClip.length)
        {
            mCostTime = mAudioClip.length;
        }
        float[] trimData = AudioClipConverter.Trim(mAudioClip, mCostTime);
        if (trimData != null)
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101357, trimData);
        }
    }


    void Update()
    {
        if (mFlag)
        {
            mCostTime += Time.deltaTime;
            // The text changes only when a new whole second is reached, and the limit is checked
            // only then: with a limit of 10, a time of 10.01 shows 10 and forces the release.
            if ((int)mCostTime > mDisplayTime)
            {
                mDisplayTime = (int)mCostTime;
                mTxtProgress.text = mDisplayTime.ToString();
                if (mCostTime > mLengthSec)
                {
                    OnPointerUp(null);
                }
            }
        }
    }
}
