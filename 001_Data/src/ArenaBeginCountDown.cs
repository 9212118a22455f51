/*
 * Plays a countdown by stepping through the children of ui_ShowImage, one per second, and then
 * reports that it has finished. Awake copies those children into ImgList, wires the two buttons
 * and hides them. Update advances the countdown while isBegin is set: it hides the current image
 * and shows the next one. After the last image it calls End, which fires mEndCallbak and
 * deactivates the object. Both button handlers hide the buttons and pass true (ui_AutoBtn) or
 * false (ui_SelfBtn) to mSetState.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ArenaBeginCountDown : BaseBehaviour
{
    public Transform[] ImgList;
    public Button ui_AutoBtn;
    public Button ui_SelfBtn;
    public Transform ui_ShowImage;
    private bool isBegin;
    private int showIndex;
    private float curTime = 0f;

    private UnityAction<bool> mSetState;
    private UnityAction mEndCallbak;

    public override void Awake()
    {
        this.AutoSetUIProperty<ArenaBeginCountDown>(this);
        SetImageList();
        ui_AutoBtn.onClick.AddListener(OnAutoBtnClick);
        ui_SelfBtn.onClick.AddListener(OnSelfBtnClick);
        SetBtnState(false);
    }

    public override void Update()
    {
        if (isBegin)
        {
            curTime += Time.deltaTime;
            // The timer resets only when a step happens, so each image stays up about one second,
            // and time beyond 1 is dropped rather than carried over.
            if (curTime >= 1)
            {
                ImgList[showIndex].gameObject.SetActive(false);
                showIndex++;
                // With three images, indices 0, 1 and 2 show in turn; when showIndex reaches 3
                // there is nothing left to show, so the countdown ends before indexing past the
                // array.
                if (showIndex == ImgList.Length)
                {
                    isBegin = false;
                    End();
                    return;
                }
                ImgList[showIndex].gameObject.SetActive(true);
                curTime = 0f;
            }
        }
    }

    private void End()
    {
        if (mEndCallbak != null)
        {
            mEndCallbak();
        }
        gameObject.SetActive(false);
    }

    private void SetBtnState(bool state)
    {
        ui_AutoBtn.gameObject.SetActive(state);
        ui_SelfBtn.gameObject.SetActive(state);
    }

    private void OnAutoBtnClick()
    {
        SetBtnState(false);
        if (mSetState != null)
        {
            mSetState(true);
        }
    }

    private void OnSelfBtnClick()
    {
        SetBtnState(false);
        if (mSetState != null)
        {
            mSetState(false);
        }
    }

    private void SetImageList()
    {
        int num = ui_ShowImage.childCount;
        // ImgList is rebuilt from the hierarchy, replacing any array set in the inspector; child
        // order sets the countdown order.
        ImgList = new Transform[num];
        for (int i = 0; i < num; i++)
        {
            ImgList[i] = ui_ShowImage.GetChild(i);
        }
    }
}
