/*
 * Plays a scrolling marquee of text messages on one game object. addNotify queues a message and,
 * when no run is active, starts animFlow on the shared coroutine manager. animFlow fades the
 * object in, scrolls each queued message right to left, and fades out. It repeats while messages
 * remain; otherwise it resets the queues and hides the object. System messages are taken before
 * normal ones, though addNotify fills only the normal queue. DoStart must run first because it
 * sets curGo and creates the queues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollNotifierComp : ComponentEx {
	public Text ui_txtContent;
    private Queue<string> mNormalQueue;
    private Queue<string> mSystemQueue;
    private bool mIsPlaying;
    private GameObject curGo;
    private float mSrcPos;
    private int mSpeed=1;
    private float mImgScaleSpeed = 0.05f;

    public void DoStart (GameObject go) {
        AutoSetGoProperty(this,go);

        curGo = go;
        go.transform.SetSiblingIndex(0);
        mNormalQueue = new Queue<string>();
        mSystemQueue = new Queue<string>();
        mIsPlaying = false;
        mSpeed = 5;
    }

	public void addNotify(string content)
    {
        int height = -150;
        // Every new message moves the panel back to 150 below its anchor, even while a run is
        // playing.
        curGo.transform.rectTransform().anchoredPosition = new Vector2(0f,height);

        curGo.SetActive(true);
        mNormalQueue.Enqueue(content);

        // mIsPlaying stops a second run from starting alongside the first; messages added mid-run
        // are picked up by the scroll loop or the next pass of animFlow.
        if (!mIsPlaying)
        {
            CoroutineManager.Singleton.StartCoroutine(animFlow());
        }
    }

    IEnumerator animFlow()
    {
        mIsPlaying = true;
        yield return CoroutineManager.Singleton.StartCoroutine(playEnterAnim());
        yield return CoroutineManager.Singleton.StartCoroutine(playMoveAnimation());
        yield return CoroutineManager.Singleton.StartCoroutine(playLeaveAnim());
        if (mNormalQueue.Count > 0 || mSystemQueue.Count > 0)
        {
            yield return CoroutineManager.Singleton.StartCoroutine(animFlow());
        }
        else
        {
            mNormalQueue = new Queue<string>();
            mSystemQueue = new Queue<string>();
            mIsPlaying = false;
            curGo.SetActive(false);
        }

    }
    private IEnumerator playMoveAnimation()
    {
        ui_txtContent.enabled = true;
        while (mNormalQueue.Count > 0 || mSystemQueue.Count > 0)
        {
            if (mSystemQueue.Count > 0)
            {
                ui_txtContent.text = mSystemQueue.Dequeue();
            }
            else
            {
                ui_txtContent.text = mNormalQueue.Dequeue();
            }

            ZUITools.FixTextBoundsToItsContent(ui_txtContent);
            mSrcPos = curGo.GetComponent<RectTransform>().rect.width / 2f;
            Vector2 txtSize = ui_txtContent.gameObject.GetComponent<RectTransform>().sizeDelta;
            // The text starts just past the panel's right edge and moves mSpeed (5 after DoStart)
            // per frame until it is fully past the left edge. With a panel 800 wide and text 200
            // wide, it starts at 500, stops past -500, and takes 200 frames.
            ui_txtContent.transform.setLocalX(mSrcPos + txtSize.x * 0.5f);

            yield return null;

            while (ui_txtContent.transform.localPosition.x > -mSrcPos - txtSize.x * 0.5f)
            {
                ui_txtContent.transform.translateLocalX(-mSpeed);
                yield return null;
            }
        }
    }

    private IEnumerator playEnterAnim()
    {

        curGo.getOrAddComponent<CanvasGroup>().alpha = 0;
        ui_txtContent.enabled = false;
        float scale = 0;
        // With a 0.05 step the fade takes about 20 frames; alpha is then set to exactly 1, since
        // float sums need not land on it.
        while (scale < 1)
        {
            scale += mImgScaleSpeed;
            curGo.getOrAddComponent<CanvasGroup>().alpha = scale;
            yield return null;
        }
        curGo.getOrAddComponent<CanvasGroup>().alpha = 1;
    }

    private IEnumerator playLeaveAnim()
    {
        curGo.getOrAddComponent<CanvasGroup>().alpha = 1;
        float scale = 1;
        while (scale > 0)
        {
            scale -= mImgScaleSpeed;
            curGo.getOrAddComponent<CanvasGroup>().alpha = scale;
            yield return null;
        }
        curGo.getOrAddComponent<CanvasGroup>().alpha = 0;
    }
}
