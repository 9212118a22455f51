/*
 * A marquee window that scrolls queued messages across a strip. addNotify puts text in the normal
 * or the system queue and, if nothing is playing, starts animFlow. The strip scales open, messages
 * scroll one at a time with system ones first, and then the strip scales shut. The window closes
 * once both queues are empty. The static Singleton opens the window when no instance is set, and
 * onWinOpen records the instance and resets the queues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollNotifier : BaseWindowBehavior
{
    //显示文本
    public Text mTxtContent;
    //显示容器
    public RectTransform mTxtTransform;
    public RectTransform mImgTransform;
    //跑马灯队列
    private Queue<string> mNormalQueue;
    private Queue<string> mSystemQueue;
    //移动速度
    private int mSpeed = 1;
    //播放状态
    private bool mIsPlaying = false;
    //滚动长度
    private float mSrcPos;
    //缩放速度
    private float mImgScaleSpeed = 0.05f;

    public enum NotifyType
    {
        NORAML,//正常提示
        SYSTEM//系统提示
    }


    private static RollNotifier instance;

    public override void onWinOpen()
    {
        base.onWinOpen();
        // Index 0 puts this window first among its siblings, so later siblings draw over it.
        transform.SetSiblingIndex(0);
        instance = this;
        mNormalQueue = new Queue<string>();
        mSystemQueue = new Queue<string>();
        mIsPlaying = false;
    }


    public void addNotify(string content, NotifyType type)
    {
        switch (type)
        {
            case NotifyType.NORAML:
                mNormalQueue.Enqueue(content);
                break;
            case NotifyType.SYSTEM:
                mSystemQueue.Enqueue(content);
                break;
        }

        // mIsPlaying is set by animFlow and cleared only in onWinOpen. While playing, new text
        // just joins a queue and is picked up by the loop in playMoveAnimation or by the recheck
        // after the leave animation.
        if (!mIsPlaying)
        {
            StartCoroutine(animFlow());
        }
    }

    IEnumerator animFlow()
    {
        mIsPlaying = true;
        yield return StartCoroutine(playEnterAnim());
        yield return StartCoroutine(playMoveAnimation());
        yield return StartCoroutine(playLeaveAnim());
        // Items added during the leave animation restart the whole cycle, including a new open
        // animation.
        if (mNormalQueue.Count > 0 || mSystemQueue.Count > 0)
        {
            yield return StartCoroutine(animFlow());
        }
        else
        {
            closeWindow();
        }
    }

    IEnumerator playMoveAnimation()
    {
        mTxtContent.enabled = true;
        while (mNormalQueue.Count > 0 || mSystemQueue.Count > 0)
        {

            // The queues are checked again before each message, so system messages always go ahead
            // of waiting normal ones.
            if (mSystemQueue.Count > 0)
            {
                mTxtContent.text = mSystemQueue.Dequeue();
            }
            else
            {
                mTxtContent.text = mNormalQueue.Dequeue();
            }



            // The start point is half of the text width plus the reference screen width. Text 400
            // wide on a 1280 screen gives 840, so the text starts fully off the right and scrolls
            // until it passes -840.
            mSrcPos = (mTxtContent.preferredWidth + WindowManager.ReferenceScreenWidth) / 2;

            mTxtTransform.setLocalX(mSrcPos);
            yield return null;
            while (mTxtTransform.localPosition.x > -mSrcPos)
            {
                // Moves mSpeed (1) unit per frame, so the 840 to -840 example takes about 1680
                // frames.
                mTxtTransform.translateLocalX(-mSpeed);
                yield return null;
            }
        }
    }

    IEnumerator playEnterAnim()
    {
        mImgTransform.setScaleY(0);
        mTxtContent.enabled = false;
        float scale = 0;
        // At 0.05 per frame the strip opens in about 20 frames; the final setScaleY(1) removes any
        // float overshoot.
        while (scale < 1)
        {
            scale += mImgScaleSpeed;
            mImgTransform.setScaleY(scale);
            yield return null;
        }
        mImgTransform.setScaleY(1);
    }

    IEnumerator playLeaveAnim()
    {
        mImgTransform.setScaleY(1);
        float scale = 1;
        while (scale > 0)
        {
            // Closing mirrors opening, and the final setScaleY(0) clears a slightly negative last
            // step.
            scale -= mImgScaleSpeed;
            mImgTransform.setScaleY(scale);
            yield return null;
        }
        mImgTransform.setScaleY(0);
    }

    public static RollNotifier Singleton
    {
        get
        {
            if (instance == null)
            {
                // The getter returns instance as it stands after this call; onWinOpen is the only
                // place in this class that sets it.
                SingletonTemplate<WindowManager>.Singleton.open("RollNotifier", null, UILayout.Center, UILayer.Notice);
            }
            return instance;
        }
    }



}
