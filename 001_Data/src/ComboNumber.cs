/*
 * Shows a combo counter that jolts on each hit and then drains away. Start caches the Image,
 * forces Filled type with fill 0 and subscribes updateComboNumber to COMBO_NUMBER_ADD. Each event
 * raises mComboNumber: the first hit only schedules a fade, and later hits fill the image, show
 * the background and call nextShake. nextShake restarts the fade and, when no shake is running and
 * unshown hits remain, plays a normal or critical shake coroutine. Every shake ends by calling
 * nextShake again, so hits arriving mid-shake are caught up in one shake. A finished fade resets
 * the counters and hides the background.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ComboNumber : BaseBehaviour
{
    private int mComboNumber;
    private int mShakeNumber;
    private bool mShakeCoroutineEnd = true;
    private bool mIsCritical;
    public ImgFont Img_Font;
    public Image mImageBg;

    private Image mImage;
    private GameObject mGoSelf;
    private RectTransform mTransSelf;

    private Vector2 mOldPos;
    public Vector2 mNormalDownPos;
    public Vector2 mNormalUpPos;
    public Vector2 mCriticalCritPos;
    public Vector2 mCriticalDownPos;
    public Vector2 mCriticalUpPos;
    public int mRandom;
    /// <summary>
    /// This is a scale in ten-thousandths: setScale divides by 10000, so 15000 means 1.5 times.
    /// </summary>
    public int CriticalShakeScale = 15000;

    /// <summary>
    /// Holds the CoroutineManager handle of the running fade, or -1 if none has started; disappear
    /// stops the previous fade before starting a new one.
    /// </summary>
    private long mCoroutineDisappear = -1;
    private int DisappearDelayTime = 1000; //消失前延时
    private int DisappearKeepTime = 2000; //消失持续时间

    public override void Start()
    {
        base.Start();
        mGoSelf = this.gameObject;
        mImage = GetComponent<Image>();
        mTransSelf = this.transform as RectTransform;

        if (mImage.sprite == null)
        {
            Debug.LogError("mImage.sprite is null!");
            // Falls back to the sprite of the UISprite child when none is assigned.
            mImage.sprite = getChild("UISprite").GetComponent<Image>().sprite;
        }

        if (mImage.type != Image.Type.Filled)
        {
            mImage.type = Image.Type.Filled;
        }

        mOldPos = mTransSelf.anchoredPosition;
        mImage.fillAmount = 0;

        mImageBg.enabled = false;

        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)CommandID.COMBO_NUMBER_ADD, updateComboNumber);
    }

    private void updateComboNumber(BaseEvent e)
    {
        mComboNumber++;
        // On the first hit the counter stays invisible: a fade from 0 to 0 is scheduled, and after
        // a 1 s delay and a 2 s run it clears the count, unless a second hit's nextShake stops it
        // first.
        if (mComboNumber <= 1)
        {
            mCoroutineDisappear = CoroutineManager.Singleton.startCoroutine(disappearProgress(DisappearDelayTime / 1000f, 0, 0, DisappearKeepTime / 1000f));
            return; //不到1就不显示
        }

        mImage.fillAmount = 1;
        // e.Data must be a bool saying whether the hit was critical; it decides the kind of the
        // next shake that starts.
        mIsCritical = (bool)e.Data;
        if (mImageBg != null)
        {
            mImageBg.enabled = true;
        }

        nextShake();
    }

    private void disappear()
    {
        if (mCoroutineDisappear != -1)
        {
            CoroutineManager.Singleton.stopCoroutine(mCoroutineDisappear);
        }
        mCoroutineDisappear = CoroutineManager.Singleton.startCoroutine(disappearProgress(DisappearDelayTime / 1000f, 1, 0, DisappearKeepTime / 1000f));
    }

    private void disappearProgress(float parm)
    {
        mImage.fillAmount = parm;
    }

    /// <summary>
    /// Waits delayTime, then lerps fill from 'from' to 'to' over durTime; with the defaults that is
    /// 1 s of waiting, then 2 s of fading. At the end, or with a durTime of 0, both counters reset
    /// so the next hit starts again at 1.
    /// </summary>
    private IEnumerator disappearProgress(float delayTime, float from, float to, float durTime)
    {
        yield return new WaitForSeconds(delayTime);
        float time = 0;
        while (time < durTime)
        {
            if (durTime == 0)
            {
                break;
            }
            if (mImage == null)
            {
                break;
            }
            mImage.fillAmount = Mathf.Lerp(from, to, time / durTime);
            time += Time.deltaTime;
            yield return 1;
        }

        mComboNumber = 0;
        mShakeNumber = 0;
        if (mImageBg != null)
        {
            mImageBg.enabled = false;
        }
    }

    private void setScale(object scale)
    {
        // scale arrives boxed as an int: 10000 gives 1.0 on x and y, and 15000 gives 1.5.
        mTransSelf.setScaleXY((int)scale / 10000.0f, (int)scale / 10000.0f);
    }

    /// <summary>
    /// Runs over seven frames: it holds the down offset for three, eases to 66%, jumps to the up
    /// offset, eases to 66%, then rests at mOldPos.
    /// </summary>
    private IEnumerator normalShakeCoroutine(Vector2 downPos, Vector2 upPos)
    {
        mTransSelf.anchoredPosition = mOldPos + downPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + downPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + downPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + downPos * 0.66f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + upPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + upPos * 0.66f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos;
        yield return null;

        // Clearing the flag before nextShake lets a hit that arrived during this shake start the
        // next shake at once.
        mShakeCoroutineEnd = true;
        nextShake();
    }

    public override void OnDestroy()
    {
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)CommandID.COMBO_NUMBER_ADD, updateComboNumber);
    }

    /// <summary>
    /// The critical variant pops to 1.5 scale at critPos and eases back over four frames. It then
    /// returns to normal scale and plays a down settle and an up settle before resting.
    /// </summary>
    private IEnumerator criticalShakeCoroutine(Vector2 critPos, Vector2 downPos, Vector2 upPos)
    {
        setScale(CriticalShakeScale);
        mTransSelf.anchoredPosition = mOldPos + critPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + critPos * 0.86f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + critPos * 0.66f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + critPos * 0.5f;
        yield return null;
        setScale(10000);
        mTransSelf.anchoredPosition = mOldPos + critPos * 0.33f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos;
        yield return null;

        mTransSelf.anchoredPosition = mOldPos + downPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + downPos * 0.86f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + downPos * 0.66f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos;
        yield return null;

        mTransSelf.anchoredPosition = mOldPos + upPos;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + upPos * 0.86f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + upPos * 0.66f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos + upPos * 0.33f;
        yield return null;
        mTransSelf.anchoredPosition = mOldPos;
        yield return null;


        mShakeCoroutineEnd = true;
        nextShake();
    }

    private void nextShake()
    {
        // The fade restarts on every call, even when no shake starts, so the counter stays full
        // while hits keep coming.
        disappear();

        // Returns while a shake runs or when every counted hit has been shown. For example, a hit
        // 3 arriving during hit 2's shake is shown by one shake once that shake ends, which sets
        // mShakeNumber to 3.
        if (!mShakeCoroutineEnd || mShakeNumber >= mComboNumber)
        {
            return;
        }
        setScale(10000);
        mShakeNumber = mComboNumber;
        mShakeCoroutineEnd = false;

        if (!mIsCritical)
        {
            // Random.Range with int arguments returns an int in [-mRandom, mRandom), and the
            // division by 10000 makes mRandom a count of ten-thousandths; the same jitter goes on
            // x and y. Critical crit positions get no jitter.
            StartCoroutine(normalShakeCoroutine(mNormalDownPos + Vector2.one * Random.Range(-mRandom, mRandom) / 10000.0f,
                mNormalUpPos + Vector2.one * Random.Range(-mRandom, mRandom) / 10000.0f));
        }
        else
        {
            StartCoroutine(criticalShakeCoroutine(mCriticalCritPos, mCriticalDownPos + Vector2.one * Random.Range(-mRandom, mRandom) / 10000.0f,
                mCriticalUpPos + Vector2.one * Random.Range(-mRandom, mRandom) / 10000.0f));
        }
    }
}
