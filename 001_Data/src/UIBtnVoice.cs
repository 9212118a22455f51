/*
 * Records voice while a button is held and converts audio to and from narrowband Speex. UIBtnVoice
 * checks microphone permission and picks the first device in Awake. Pointer down starts recording
 * and sets a volume flag; Update counts whole seconds on the progress text and stops at
 * mLengthSec. Pointer up ends recording, drops takes under one second, trims the clip to the held
 * time and dispatches the samples as event 101357. AudioClipConverter turns float samples into a
 * length-prefixed Speex byte block and back, using one static encoder and decoder shared by all
 * callers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AudioClipConverter
{
    private static NSpeex.SpeexEncoder speexEnc = new NSpeex.SpeexEncoder(NSpeex.BandMode.Narrow);
    private static NSpeex.SpeexDecoder speexDec = new NSpeex.SpeexDecoder(NSpeex.BandMode.Narrow, true);

    public static byte[] AudioClipToBytes(AudioClip clip)
    {
        // The array is sized by clip.samples, which covers the whole clip only when it has one
        // channel.
        float[] data = new float[clip.samples];
        clip.GetData(data, 0);

        return AudioClipToBytes(data);
    }

    public static byte[] AudioClipToBytes(float[] data)
    {
        short[] data1 = new short[data.Length];

        for (int i = 0; i < data.Length; i++)
        {
            // Converts floats in [-1, 1] to 16-bit PCM with clamping: 0.5 becomes 16383, and 1.2
            // would give 39320, which is clamped to 32767.
            data1[i] = (short)Mathf.Clamp((int)(data[i] * short.MaxValue), short.MinValue, short.MaxValue);
        }

        // The output buffer is a 4-byte header followed by room for as many bytes as there are
        // input samples.
        byte[] compData = new byte[data.Length + 4];
        int compSize = speexEnc.Encode(data1, 0, data1.Length, compData, 4, compData.Length - 4);
        // The encoded length goes into the first 4 bytes in BitConverter's machine byte order, and
        // Decompress reads it back the same way.
        byte[] bytes = System.BitConverter.GetBytes(compSize);
        for (int i = 0; i < 4; i++)
        {
            compData[i] = bytes[i];
        }

        // Only the header and the compSize encoded bytes are returned; for example, 1000 encoded
        // bytes give a 1004-byte array.
        byte[] tempDatas = new byte[compSize + 4];
        System.Array.Copy(compData, 0, tempDatas, 0, compSize + 4);
        return tempDatas;
    }

    public static AudioClip BytesToAudioClip(byte[] data, float length = -1, int channels = 1, int frequency = 8000, bool threedimensional = false, float gain = 1)
    {
        float[] data1 = Decompress(data, channels, frequency);
        AudioClip ac;
        // A length of -1 sizes the clip from the decoded samples; otherwise the clip is frequency
        // * length / channels frames, so 3 s at 8000 Hz mono gives 24000.
        if (length == -1)
        {
            ac = AudioClip.Create("clip", data1.Length / channels, channels, frequency, threedimensional, false);
        }
        else
        {
            ac = AudioClip.Create("clip", (int)(frequency * length / channels), channels, frequency, threedimensional, false);
        }

        ac.SetData(data1, 0);
        return ac;
    }

    private static float[] Decompress(byte[] data, int channels, int frequency)
    {
        // The decode buffer holds 15 seconds of samples for the given channels and frequency: 1 *
        // 15 * 8000 = 120000 shorts by default.
        short[] tempData = new short[channels * 15 * frequency];
        byte[] tempBytes = new byte[4];
        for (int i = 0; i < 4; i++)
        {
            tempBytes[i] = data[i];
        }

        // This is the byte count of the Speex data after the 4-byte header, as written by
        // AudioClipToBytes.
        int dataLength = System.BitConverter.ToInt32(tempBytes, 0);

        // p is the number of decoded samples, and only those are scaled back to floats by dividing
        // by short.MaxValue.
        int p = speexDec.Decode(data, 4, dataLength, tempData, 0, false);
        float[] shortdata = new float[p];
        for (int i = 0; i < p; i++)
        {
            shortdata[i] = tempData[i] / (float)short.MaxValue;
        }
        return shortdata;
    }

    public static float[] Trim(AudioClip audioClip, float costTime)
    {
        // Keeps the first ceil(costTime) seconds: at 8000 samples per second, costTime 2.3 gives
        // 8000 * 3 = 24000 samples, capped at the clip's sample count. Returns null when costTime
        // rounds up to 0 or less.
        int time = Mathf.CeilToInt(costTime);
        if(time > 0)
        {
            float frequency = audioClip.samples / audioClip.length;

            float[] data = new float[audioClip.samples];
            audioClip.GetData(data, 0);

            int count = Mathf.CeilToInt(frequency * time);
            count = count <= audioClip.samples ? count : audioClip.samples;
            float[] result = new float[count];
            System.Array.Copy(data, result, count);
            return result;
        }
        return null;
    }

    public static int getTime(byte[] datas, int frequency = 8000)
    {
        int times = 0;
        int totalBytes = (datas.Length - 4) * 4;   //byte占8位   sample是单个采样  char占了16位  所以这里要处于4
        // Rounds totalBytes / frequency to the nearest whole number, with halves rounding up: a
        // 3004-byte array gives 12000, and 12000 / 8000 is 1 plus 1 for the remainder of 4000, so
        // the result is 2.
        times = totalBytes / frequency + (totalBytes % frequency < (frequency / 2) ? 0 : 1);
        return times;
    }
}

public class UIBtnVoice : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    public GameObject mGoProgress;
    public Text mTxtProgress;

    /// <summary>
    /// Seconds held so far, advanced in Update while mFlag is set.
    /// </summary>
    private float mCostTime;
    /// <summary>
    /// True between a successful pointer down and the stop that ends it.
    /// </summary>
    private bool mFlag;
    /// <summary>
    /// The last whole second shown on mTxtProgress.
    /// </summary>
    private int mDisplayTime;

    private string mDeviceName;
    private bool mHasMicroPhonePermission;
    private bool mHasMicroPhone;

    public bool mLoop = false;
    public int mLengthSec; //最长录制时间--跟策划确定不要去改
    public int mFrequency;//采用率--不要改 不然解码要出问题
    private AudioClip mAudioClip;

    void Awake()
    {
        // Permission and device are checked only once, here, so later changes go unseen by this
        // component.
        if (Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            mHasMicroPhonePermission = true;
            if (Microphone.devices.Length > 0)
            {
                mDeviceName = Microphone.devices[0];
                mHasMicroPhone = true;
            }
            else //沒有话筒
            {
                mHasMicroPhone = false;
            }
        }
        else //没有权限访问麦克风
        {
            mHasMicroPhonePermission = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Without permission or a device, a single-button popup shows language entry 20001 with
        // 10149 or 10150, and nothing is recorded.
        if (!mHasMicroPhonePermission)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10149), PopupBtnType.SingleBtn);
            return;
        }
        if (!mHasMicroPhone)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10150), PopupBtnType.SingleBtn);
            return;
        }
        mGoProgress.SetActive(true);
        mCostTime = 0;
        mFlag = true;
        mDisplayTime = 0;
        mTxtProgress.text = mDisplayTime.ToString();

        // Records into a clip of mLengthSec seconds at mFrequency; when mLoop is false, recording
        // does not wrap around at the end of the clip.
        mAudioClip = Microphone.Start(mDeviceName, mLoop, mLengthSec, mFrequency);
        // Sets the record-voice volume flag for the length of the recording; OnPointerUp resets it
        // with (-1, -1).
        AudioAssetManager.Singleton.setVolumeFlag((int)VolumeFlag.FLAG_RecordVoice, -1);
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!mHasMicroPhonePermission || !mHasMicroPhone) return;
        // mFlag stops a real pointer up that follows Update's automatic stop from running the stop
        // a second time.
        if (!mFlag) return;

        mGoProgress.SetActive(false);
        mFlag = false;
        Microphone.End(mDeviceName);
        AudioAssetManager.Singleton.setVolumeFlag(-1, -1);

        if(mCostTime < 1) //小于一秒钟的录音不要
        {
            return;
        }

        //由于camera开启后有些机器上不能关掉,会继续后台录音,因此 这里要把超过15秒的数去掉--其实就是修剪数组
        if (mCostTime > mAudioClip.length)
        {
            mCostTime = mAudioClip.length;
        }
        

        // Trim rounds up to whole seconds, so a 2.3 s hold keeps 3 s of samples, at most the whole
        // clip.
        float[] datas = AudioClipConverter.Trim(mAudioClip, mCostTime);
        if (datas != null)
        {
            // Listeners of event 101357 receive the raw float samples, not Speex bytes.
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101357, datas);
        }
    }

    void Update()
    {
        if(mFlag)
        {
            mCostTime += Time.deltaTime;
            // The text and the time-limit check run only when a new whole second is reached; with
            // mLengthSec 15, the stop fires on the frame where mCostTime first passes 15.
            if((int)mCostTime > mDisplayTime)
            {
                mDisplayTime = (int)mCostTime;
                mTxtProgress.text = mDisplayTime.ToString();

                if (mCostTime > mLengthSec) //大于限定时间就自动结束
                {
                    OnPointerUp(null);
                }
            }
        }
    }
}
