/*
 * Paged carousel window. The children of the mask transform are the pages, and the left and right
 * buttons slide the mask one page width over mSmoothTime seconds, wrapping at both ends. onShow
 * collects the pages and their width. The click handlers move the next page beside the current one
 * and set a target position, and onUpdate moves the mask toward that target each frame. While a
 * slide runs, clipping and all pages are enabled; when it ends, MaskToggle(false) hides every page
 * except mCurPage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class PracticeWindow : BaseWindow {

    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static PracticeWindow mSingleton;
    /// <summary>
    /// Filled from the PageTag children in cacheComponents and indexed by mCurPage, so it needs at
    /// least as many entries as there are pages.
    /// </summary>
    private List<PracticePage> mPageTag = new List<PracticePage>();
    private const float mSmoothTime = 1.0f; // 过渡时间

    private GameObject mCloseBtn;
    private GameObject mLeftBtn;
    private GameObject mRightBtn;
    private Transform mMask; // 遮罩
    private Mask mMaskComponent;
    private Image mMaskImg;

    private int mCurPage; // 当前被显示的页面
    private int mPageCount; // 一共有多少页
    private float mContentWidth; // 每一页内容的宽度
    /// <summary>
    /// Distance per second that covers exactly one page width in mSmoothTime; e.g. a width of 800
    /// gives 800 per second.
    /// </summary>
    private float mSmoothSpeed; // 过渡速度
    private float mCurSmoothTime; // 当前过渡剩余时间
    private List<Transform> mContents;
    private bool mIsSmooth; // 是否正在过渡
    private Vector2 mSmoothPos; // 过渡目标位置

    public PracticeWindow(string name)
        : base(name)
    {
        mSingleton = this;
    }

    protected override void onShow()
    {
        base.onShow();

        mContents = new List<Transform>();
        // Pages are the direct children of the mask, in sibling order.
        mPageCount = mMask.childCount;
        for (int i = 0; i < mPageCount; ++i)
        {
            mContents.Add(mMask.GetChild(i));
        }

        // With no pages, mContentWidth keeps its earlier value (0 on the first show).
        if (mPageCount > 0)
        {
            mContentWidth = mContents[0].rectTransform().rect.width;
        }
        mSmoothSpeed = mContentWidth / mSmoothTime;

        // mCurPage is 0 here on a first open or after clearComponents, so the first tag is marked.
        SetPageState(true);

        // Idle state: clipping off and only the current page active.
        MaskToggle(false);
    }

    protected override void cacheComponents()
    {
        base.cacheComponents();

        mCloseBtn = getChild("ImgFrame/ButtonClose").gameObject;
        mLeftBtn = getChild("ImgFrame/PreBtn").gameObject;
        mRightBtn = getChild("ImgFrame/NextBtn").gameObject;
        mMask = getChild("ImgFrame/Content/Mask");
        mMaskComponent = getChild("ImgFrame/Content").GetComponent<Mask>();
        mMaskImg = getChild("ImgFrame/Content").GetComponent<Image>();
        GameObject pageTag = getChild("ImgFrame/PageTag").gameObject;
        mPageTag.AddRange(pageTag.GetComponentsInChildren<PracticePage>());
    }

    protected override void clearComponents()
    {
        base.clearComponents();

        mCloseBtn = null;
        mLeftBtn = null;
        mRightBtn = null;
        mMask = null;
        mMaskImg = null;
        mMaskComponent = null;
        mPageTag.Clear();

        // Reset so the next open starts on the first page with no slide in progress.
        mCurPage = 0;
        mIsSmooth = false;
    }

    protected override void addListeners()
    {
        base.addListeners();

        addUIEventListeners(mCloseBtn, OnCloseBtnClick, UIEventType.OnClick);
        addUIEventListeners(mLeftBtn, OnLeftBtnClick, UIEventType.OnClick);
        addUIEventListeners(mRightBtn, OnRightBtnClick, UIEventType.OnClick);
    }

    private void SetPageState(bool state) {
        mPageTag[mCurPage].SetState(state);
    }

    private void OnCloseBtnClick(GameObject go, BaseEventData evt)
    {
        this.onClose();
    }

    public override void onUpdate(float deltaTime)
    {
        base.onUpdate(deltaTime);

        // Moves a fixed distance per frame. The timer, not the position, ends the slide, and the
        // mask then snaps to mSmoothPos to absorb any shortfall or overshoot. E.g. width 800 with
        // 0.25 s frames moves 200 per frame and ends on the fourth frame.
        if (mIsSmooth)
        {
            Vector2 pos = mMask.rectTransform().anchoredPosition;
            float dis = mSmoothSpeed * deltaTime;
            if (mSmoothPos.x > pos.x)
            {
                pos.x += dis;
            }
            else if (mSmoothPos.x < pos.x)
            {
                pos.x -= dis;
            }
            mCurSmoothTime -= deltaTime;
            if (mCurSmoothTime <= 0)
            {
                mMask.rectTransform().anchoredPosition = mSmoothPos;
                mIsSmooth = false;
                this.MaskToggle(false);
            }
            else
            {
                mMask.rectTransform().anchoredPosition = pos;
            }
        }
    }

    private void OnLeftBtnClick(GameObject go, BaseEventData evt)
    {
        // Ignored while a slide runs or when there are fewer than two pages.
        if (mIsSmooth || mContents.Count < 2)
        {
            return;
        }

        // Position of the page being left; the previous page is placed one width to its left so it
        // enters from that side.
        Vector3 targetPos = mContents[mCurPage].localPosition;
        this.SetPageState(false);
        this.MaskToggle(true);

        // Wraps from the first page to the last; e.g. with 3 pages, 0 becomes 2.
        mCurPage--;
        if (mCurPage < 0)
        {
            mCurPage = mPageCount - 1;
        }

        this.SetPageState(true);
        Transform nextPage = mContents[mCurPage];
        targetPos.x -= mContentWidth;
        nextPage.localPosition = targetPos;

        // Target is the mask's current position moved right by one width, which brings the placed
        // page into view.
        mSmoothPos = mMask.rectTransform().anchoredPosition;
        mSmoothPos.x += mContentWidth;
        mIsSmooth = true;
        mCurSmoothTime = mSmoothTime;
    }

    private void OnRightBtnClick(GameObject go, BaseEventData evt)
    {
        // Dispatched on every right click, even when the slide below is then refused.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000016, "129" + "+" + "147");
        if (mIsSmooth || mContents.Count < 2)
        {
            return;
        }

        Vector3 targetPos = mContents[mCurPage].localPosition;
        this.SetPageState(false);
        this.MaskToggle(true);

        // Wraps from the last page to the first; e.g. with 3 pages, 2 becomes 0.
        mCurPage++;
        if (mCurPage == mPageCount)
        {
            mCurPage = 0;
        }

        this.SetPageState(true);
        Transform nextPage = mContents[mCurPage];
        // The next page goes one width to the right of the current one, and the mask target moves
        // left by the same amount.
        targetPos.x += mContentWidth;
        nextPage.localPosition = targetPos;

        mSmoothPos = mMask.rectTransform().anchoredPosition;
        mSmoothPos.x -= mContentWidth;
        mIsSmooth = true;
        mCurSmoothTime = mSmoothTime;
    }

    private void MaskToggle(bool flag)
    {
        // Clipping and its image are enabled only during a slide.
        mMaskImg.enabled = flag;
        mMaskComponent.enabled = flag;
        for (int i = 0; i < mPageCount; ++i)
        {
            // The current page stays active either way; the others are active only while flag is
            // true.
            if (i != mCurPage)
            {
                mContents[i].gameObject.SetActive(flag);
            }
        }
    }
}
