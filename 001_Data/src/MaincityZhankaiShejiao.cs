/*
 * Slides a content panel vertically into and out of a list. Hide and Show snap to position, while
 * HideFunction and ShowFunction animate with DOTween. ReSize lays the list out again, derives the
 * hidden and shown y positions from the heights of the list and the moving content, and then
 * reapplies the current state. showing changes as soon as a move starts, and clicks are ignored
 * while tweening is set. Opening by click also dispatches guild-help and level-up bonus events.
 * With HideWhenInactive set, the panel snaps shut on taps elsewhere or when a popup opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MaincityZhankaiShejiao : BaseBehaviour
{
    public bool FromRight = true;
    public bool IsMainBottom;
    public UIScrollRectEx contentList;
    public GameObject moveContent;
    public Button ShrinkBtn;
    public float aniTime = 1f;
    public float Space;
    public bool FirstHideOrShow = true;
    public bool HideWhenInactive;


    private bool tweening = false;
    private bool showing = false;
    /// <summary>
    /// hideX and showX hold y positions, which Hide, Show and the tweens write to localPosition.y.
    /// </summary>
    private float hideX;
    private float showX;
    private Tweener tween;
    void Start()
    {
        if (ShrinkBtn != null)
        {
            ShrinkBtn.onClick.AddListener(OnShrinkClicked);
        }

        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.EventStepBegin, onStepBegin);
        // Positions are computed before the first snap, because Hide and Show read them.
        ReSize();
        if (FirstHideOrShow)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// Only the bottom variant reacts, and only while hidden; it snaps open without animation.
    /// </summary>
    void onStepBegin(BaseEvent evt)
    {
        if (IsMainBottom && !showing)
        {
            Show();
        }
    }

    /// <summary>
    /// With FromRight, hideX is the list height and showX is that height minus the content height:
    /// a 500 list and 300 content give 500 and 200. Otherwise only hideX is set, to 0, and showX
    /// keeps whatever value it already held, 0 by default.
    /// </summary>
    public void ReSize()
    {
        if (contentList != null)
        {
            contentList.ReListChildern();
            contentList.Reposition();
            contentList.ScrollAble = false;

        }

        if (FromRight)
        {
            hideX = contentList.GetComponent<RectTransform>().rect.height;
            showX = contentList.GetComponent<RectTransform>().rect.height - moveContent.GetComponent<RectTransform>().rect.height;
        }
        else
        {
            hideX = 0;
        }

        // Re-snaps to the current state so the new positions take effect.
        if (showing)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Kills any tween, snaps to hideX, and leaves the list image and mask enabled while hidden.
    /// </summary>
    private void Hide()
    {
        if (tween != null)
        {
            tween.Kill();
        }
        showing = false;
        tweening = false;
        var pos = moveContent.transform.localPosition;
        pos.y = hideX;
        moveContent.transform.localPosition = pos;
        if (contentList != null)
        {
            contentList.GetComponent<Image>().enabled = true;
            contentList.GetComponent<Mask>().enabled = true;
        }
    }

    /// <summary>
    /// Snaps to showX and disables the list image and mask while open.
    /// </summary>
    private void Show()
    {
        if (tween != null)
        {
            tween.Kill();
        }
        showing = true;
        tweening = false;
        var pos = moveContent.transform.localPosition;
        pos.y = showX;
        moveContent.transform.localPosition = pos;
        if (contentList != null)
        {
            contentList.GetComponent<Image>().enabled = false;
            contentList.GetComponent<Mask>().enabled = false;
        }
    }

    /// <summary>
    /// First dispatches a guild-help event whose argument is the string "14+" followed by the
    /// UIMainCityLevelRelated value. Then it animates to showX with an OutBack ease and sets
    /// showing at once.
    /// </summary>
    public void ShowFunction()
    {

        tweening = true;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventDefine.EventShowGuildHelp, 14 + "+" + (int)UIPath.UIMainCityLevelRelated);
        contentList.GetComponent<Mask>().enabled = true;
        tween = moveContent.transform.DOLocalMoveY(showX, aniTime).OnComplete(OnTweenComplete).SetEase(Ease.OutBack);
        showing = true;
        if (contentList != null)
        {
            contentList.GetComponent<Image>().enabled = true;
            contentList.GetComponent<Mask>().enabled = true;
        }
    }

    /// <summary>
    /// Animates to hideX with an InBack ease. The list mask stays enabled, and OnTweenComplete sets
    /// the image and mask again.
    /// </summary>
    public void HideFunction()
    {

        tweening = true;
        contentList.GetComponent<Mask>().enabled = true;
        tween = moveContent.transform.DOLocalMoveY(hideX, aniTime).OnComplete(OnTweenComplete).SetEase(Ease.InBack);
        showing = false;
    }

    /// <summary>
    /// Touches or releases over a selected object other than the shrink button close the open
    /// panel, as does any window on the Popup layer.
    /// </summary>
    private void Update()
    {
        if (HideWhenInactive && showing)
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
            {
                if (EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null
                    && EventSystem.current.currentSelectedGameObject != ShrinkBtn.gameObject)
                {
                    Hide();
                }
            }
        }
        if (HideWhenInactive && showing && SingletonTemplate<WindowManager>.Singleton.hasWindowOnLayer(UILayer.Popup))
        {
            Hide();
        }
    }

    /// <summary>
    /// Clears tweening. After a close, it turns the list image and mask back on.
    /// </summary>
    private void OnTweenComplete()
    {
        tweening = false;
        if (contentList != null && !showing)
        {
            contentList.GetComponent<Image>().enabled = true;
            contentList.GetComponent<Mask>().enabled = true;
        }
    }

    /// <summary>
    /// Clicks are ignored mid-animation. An opening click runs ShowFunction and then dispatches
    /// guild-help 15 and a level-up bonus event for UIMainCityLevelRelated; a closing click
    /// dispatches nothing.
    /// </summary>
    private void OnShrinkClicked()
    {
        if (tweening)
        {
            return;
        }
        if (showing)
        {
            HideFunction();
        }
        else
        {
            ShowFunction();
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventDefine.EventShowGuildHelp, 15);
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventDefine.EventShowLevelUpBunus, (int)UIPath.UIMainCityLevelRelated);
        }
    }
    /// <summary>
    /// Kills the tween before removing the listener, so no completion callback runs after
    /// destruction.
    /// </summary>
    public override void OnDestroy()
    {
        if (tween != null)
        {
            tween.Kill();
        }
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.EventStepBegin, onStepBegin);
        base.OnDestroy();
    }
}
