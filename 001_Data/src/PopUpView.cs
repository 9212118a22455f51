/*
 * A modal popup whose text, buttons and content are set by chained setters that write straight to
 * the bound widgets. DoStart binds the UI fields from a GameObject and places it under the common
 * controller's panel when that panel exists. It then plays a 0.25 s scale-and-fade entrance, and
 * button listeners are attached only when that entrance completes. The OK and cancel buttons first
 * play a button animation. They then either hide the popup through the common controller, running
 * their handler once, or keep it open and run the handler on every click. Custom content
 * transforms are borrowed and later either returned to their former parent or destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopUpView : ComponentEx
{

    private PopupViewType viewType;

    private string okBtnStr;

    private string cancelBtnStr;

    private string title;

    public PopupBtnType mType;

    public PopupViewType ViewType
    {
        get { return this.viewType; }
        set
        {
            this.viewType = value;
        }
    }

    public string OkBtnStr
    {
        get { return this.okBtnStr; }
        set
        {
            this.okBtnStr = value;
            // Writes the label to the Text component on the button's child named "Text"; the
            // string is cached even when that component is absent.
            Text text = this.ui_okButton.transform.FindChild("Text").GetComponent<Text>();
            if (text != null)
            {
                text.text = value;
            }
        }
    }

    public string CancelBtnStr
    {
        get { return this.cancelBtnStr; }
        set
        {
            this.cancelBtnStr = value;
            Text text = this.ui_cancelButton.transform.FindChild("Text").GetComponent<Text>();
            if (text != null)
            {
                text.text = value;
            }
        }
    }

    public string Title
    {
        get { return this.title; }
        set
        {
            // A null or empty title falls back to language entry 30011, the same id used for the
            // default OK label.
            if (value.isNullOrEmpty())
            {
                title = BeanFactory.getLanguageContent(30011);
            }
            else
            {
                this.title = value;
            }
            this.ui_titleText.text = this.title;
        }
    }

    private string content = string.Empty;
    public string Content
    {
        get { return this.content; }
        set
        {
            this.content = value;
            // The text object is re-activated here because setContent with a Transform turns it
            // off.
            this.ui_contentText.gameObject.SetActive(true);
            this.ui_contentText.text = value;
        }
    }

    private TextAnchor mTextAnchor = TextAnchor.MiddleCenter;
    public TextAnchor MTextAnchor
    {
        get { return this.mTextAnchor; }
        set
        {
            this.mTextAnchor = value;
            this.ui_contentText.alignment = mTextAnchor;
        }
    }

    public Button viewBtn;

    public Transform ui_bgImage;

    public Text ui_titleText;

    public Image ui_anNiuBg;

    public Button ui_cancelButton;

    public Button ui_okButton;

    public Button ui_closeButton;

    public Text ui_contentText;

    public Transform ui_contentView;

    public Button ui_FrameClose;

    private bool isShowBtnBg;

    public bool IsShowBtnBg
    {
        get { return this.isShowBtnBg; }
        set
        {
            this.isShowBtnBg = value;
            // Toggles only the Image component, so the GameObject and any children stay active.
            this.ui_anNiuBg.enabled = this.isShowBtnBg;
        }
    }

    private bool isFullView;

    public bool IsFullView
    {
        get
        {
            return this.isFullView;
        }

        set
        {
            isFullView = value;
            // When not full view, the content view's bottom edge is raised to 72 units; in full
            // view it reaches the bottom. The horizontal offset is kept as it was.
            float offsetMinValue = !isFullView ? 72 : 0;
            ui_contentView.GetComponent<RectTransform>().offsetMin = new Vector2(ui_contentView.GetComponent<RectTransform>().offsetMin.x,offsetMinValue);
        }
    }

    private PopupBtnType btnType;

    public PopupBtnType BtnType
    {
        get { return this.btnType; }
        set
        {
            this.btnType = value;
            // Single mode re-centres the OK button with resetLocalPosition. Double mode puts OK at
            // x = 100 and cancel at x = -100. Custom hides both, leaving any actions to the custom
            // content.
            switch (this.btnType)
            {
                case PopupBtnType.SingleBtn://单按钮
                    this.ui_okButton.gameObject.SetActive(true);
                    this.ui_cancelButton.gameObject.SetActive(false);
                    ui_okButton.transform.resetLocalPosition();
                    break;
                case PopupBtnType.DoubleBtn://双按钮
                    this.ui_okButton.gameObject.SetActive(true);
                    this.ui_cancelButton.gameObject.SetActive(true);
                    this.ui_okButton.transform.localPosition = new Vector3(100f, 0f, 0f);
                    this.ui_cancelButton.transform.localPosition = new Vector3(-100f, 0f, 0f);
                    break;
                case PopupBtnType.Custom://自定义
                    this.ui_okButton.gameObject.SetActive(false);
                    this.ui_cancelButton.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Labels and handlers set before the entrance finishes are kept, but clicks are ignored until
    /// init runs from the fade's OnComplete.
    /// </summary>
    public void DoStart(GameObject go, PopupViewType viewType)
    {
        this.AutoSetGoProperty(this, go);
        this.ViewType = viewType;

        if (SingletonEx<CommonCtr>.Singleton.view != null && SingletonEx<CommonCtr>.Singleton.view.RootObject != null)
        {
            // Zero offsets make the popup's rect match its anchors inside the panel. When the
            // controller view or its RootObject is missing, the popup stays where it is.
            RectTransform transform = go.GetComponent<RectTransform>();
            go.transform.SetParent(SingletonEx<CommonCtr>.Singleton.view.ui_Panel);
            transform.offsetMin = Vector2.zero;
            transform.offsetMax = Vector2.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }

        go.SetActive(true);

        // Starts the background at 0.8 scale and 0.2 alpha. Killing earlier tweens on both targets
        // keeps a reopened popup from fighting a previous animation.
        ui_bgImage.localScale = Vector3.one*0.8f;
        ui_bgImage.GetComponent<CanvasGroup>().alpha = 0.2f;
        ui_bgImage.DOKill();
        this.ui_bgImage.GetComponent<CanvasGroup>().gameObject.GetComponent<CanvasGroup>().DOKill();

        Tween tween = this.ui_bgImage.DOScale(1f, 0.25f);

        // Default labels are set now; the setters and show called later overwrite them.
        this.OkBtnStr = BeanFactory.getLanguageContent(30011);
        this.CancelBtnStr = BeanFactory.getLanguageContent(10060);

        // SetAs copies the scale tween's settings onto the fade, so both animations run alike.
        this.ui_bgImage.GetComponent<CanvasGroup>().DOFade(1f, 0.25f).SetAs(tween).OnComplete(() =>
        {
            this.init();
        });
    }

    private void init()
    {
        // The Button on the popup's own GameObject becomes viewBtn, which triggers onViewBtn.
        this.viewBtn = gameObject.getComponent<Button>();
        this.addListeners();
    }

    #region [ Add Listeners ]

    public void addListeners()
    {
        // Removing first makes repeated calls safe, since UnityEvent would otherwise register the
        // same handler twice.
        this.removeListeners();
        this.viewBtn.onClick.AddListener(this.onViewBtn);
        this.ui_okButton.onClick.AddListener(this.onOkBtn);
        this.ui_cancelButton.onClick.AddListener(this.onCancelBtn);
        this.ui_closeButton.onClick.AddListener(this.onCloseBtn);
        this.ui_FrameClose.onClick.AddListener(this.onCloseBtn);
    }

    #endregion

    #region [ Remove Listeners ]

    public void removeListeners()
    {
        this.viewBtn.onClick.RemoveListener(this.onViewBtn);
        this.ui_okButton.onClick.RemoveListener(this.onOkBtn);
        this.ui_cancelButton.onClick.RemoveListener(this.onCancelBtn);
        this.ui_closeButton.onClick.RemoveListener(this.onCloseBtn);
        this.ui_FrameClose.onClick.RemoveListener(this.onCloseBtn);
    }

    #endregion

    #region [ Btn Handle ]

    /// <summary>
    /// Runs the close handler at most once and does not hide the popup.
    /// </summary>
    public void onViewBtn()
    {
        if (this.closeHandle != null)
        {
            this.closeHandle();
            this.closeHandle = null;
        }
    }

    /// <summary>
    /// Both flags start true and stay set across later shows; hideOnOk(false) keeps the popup open
    /// after OK.
    /// </summary>
    private bool isHideOnOk = true;
    private bool isHideOnCancel = true;

    public PopUpView hideOnOk(bool isHide = true)
    {
        isHideOnOk = isHide;
        return this;
    }

    public PopUpView hideOnCancel(bool isHide = true)
    {
        isHideOnCancel = isHide;
        return this;
    }

    public void onOkBtn()
    {
        // The rest of the click is handled in the callback passed to TweenerMgr.moveAni. When
        // hiding, the handler is passed into hide and then cleared, so it runs once. Without
        // hiding it is kept, so each click runs it again.
        TweenerMgr.moveAni(this.ui_okButton.transform, () =>
        {
            if (isHideOnOk)
            {
                hide(() =>
                {
                    if (this.okHandle != null)
                    {
                        this.okHandle();
                        this.okHandle = null;
                    }
                });
            }
            else if (this.okHandle != null)
            {
                this.okHandle();
            }
        }, 0f, 0.2f, 0f, 1.5f, popUpBtnTimeScale, HideAnimEnum.onClickBtn);
    }
    /// <summary>
    /// Time scale passed to moveAni for both the OK and cancel button animations.
    /// </summary>
    public float popUpBtnTimeScale = 1f;

    public void onCancelBtn()
    {
        TweenerMgr.moveAni(this.ui_cancelButton.transform, () =>
        {
            if (isHideOnCancel)
            {
                hide(() =>
                {
                    if (this.cancelHandle != null)
                    {
                        this.cancelHandle();
                        this.cancelHandle = null;
                    }
                });
            }
            else if (this.cancelHandle != null)
            {
                this.cancelHandle();
            }
        }, 0f, 0.2f, 0f, 1.5f, popUpBtnTimeScale, HideAnimEnum.onClickBtn);
    }

    /// <summary>
    /// Shared by the close button and ui_FrameClose. It hides at once, with no button animation.
    /// </summary>
    public void onCloseBtn()
    {
        this.hide(() =>
        {
            if (this.closeHandle != null)
            {
                this.closeHandle();
                this.closeHandle = null;
            }
        });
    }

    #endregion

    /// <summary>
    /// Handlers are replaced by show, setOk, setCancel and setCloseHandle, and cleared by reset.
    /// </summary>
    public UnityAction okHandle;

    public UnityAction cancelHandle;

    public UnityAction closeHandle;

    /// <summary>
    /// Content is set before show; show then resets IsFullView to false because it is called
    /// without that argument.
    /// </summary>
    public PopUpView ShowThirdView<T>(string title, T content, PopupBtnType type = PopupBtnType.DoubleBtn, string okStr = null,
                                      UnityAction okHandle = null, string cancelStr = null, UnityAction cancelHandle = null,
                                      UnityAction closeHandle = null)
    {
        setContent(content);
        return ShowThirdView(title, type, okStr, okHandle, cancelStr, cancelHandle, closeHandle);
    }

    public PopUpView ShowThirdView(string title, PopupBtnType type = PopupBtnType.DoubleBtn, string okStr = null,
                       UnityAction okHandle = null, string cancelStr = null, UnityAction cancelHandle = null,
                       UnityAction closeHandle = null)
    {
        IsShowBtnBg = false;
        return show(title, type, okStr, okHandle, cancelStr, cancelHandle, closeHandle);
    }

    /// <summary>
    /// 设置此弹窗的内容信息，内容可以为：字符串、自定义界面
    /// </summary>
    /// <param name="content">内容</param>
    public PopUpView setContent<T>(T content)
    {
        // Only string and Transform are handled; any other T changes nothing but the button
        // background. A string discards the current custom view so it cannot cover the text.
        IsShowBtnBg = false;
        if (content is string)
        {
            string setContentStr = content as string;
            Content = setContentStr;
            resetCustomView();
        }
        else if (content is Transform)
        {
            Transform customView = content as Transform;
            ui_contentText.gameObject.SetActive(false);
            addCustomView(ref customView);
        }
        return this;
    }

    /// <summary>
    /// 设置此弹窗的标题信息
    /// </summary>
    /// <param name="titleType">标题</param>
    /// <returns></returns>
	public PopUpView setTitle(EnumPopupTitleType titleType)
    {
        // Any unlisted title type leaves languageID at 0, and id 0 is then looked up.
        int languageID = 0;
        switch (titleType)
        {
            case EnumPopupTitleType.tip:
                languageID = 20001;
                break;
            case EnumPopupTitleType.sure:
                languageID = 10066;
                break;
            case EnumPopupTitleType.pay:
                languageID = 30022;
                break;
        } 
        return setTitle(languageID);
    }

    public PopUpView setTitle(int languageId)
    {
        // Goes through Title, so an empty lookup result falls back to the default title.
        string titleStr = BeanFactory.getLanguageContent(languageId);
        return setTitle(titleStr);
    }

    public PopUpView setTitle(string title)
    {
        this.Title = title;
        return this;
    }

    public PopUpView setTextAnchor(TextAnchor textAnchor)
    {
        this.MTextAnchor = textAnchor;
        return this;
    }

    /// <summary>
    /// 设置此弹窗的按钮类型
    /// </summary>
    /// <param name="type">按钮类型</param>
    private PopUpView setBtnType(PopupBtnType type = PopupBtnType.DoubleBtn)
    {
        BtnType = type;
        return this;
    }

    /// <summary>
    /// Passing null labels restores the default texts, and handlers are always replaced, so null
    /// clears them.
    /// </summary>
    public PopUpView setType(PopupBtnType type = PopupBtnType.DoubleBtn, string okStr = null, UnityAction okHandle = null,
                             string cancelStr = null, UnityAction cancelHandle = null)
    {
        return setBtnType(type).setOk(okStr, okHandle).setCancel(cancelStr, cancelHandle);
    }

    public PopUpView setOk(string okStr = null, UnityAction okHandle = null)
    {

        // Only null selects the default; an empty string gives an empty label.
        if (okStr != null)
        {
            OkBtnStr = okStr;
        }
        else
        {
            OkBtnStr = BeanFactory.getLanguageContent(30011);
        }

        this.okHandle = okHandle;
        return this;
    }

    public PopUpView setCancel(string cancelStr = null, UnityAction cancelHandle = null)
    {
        if (cancelStr != null)
        {
            CancelBtnStr = cancelStr;
        }
        else
        {
            CancelBtnStr = BeanFactory.getLanguageContent(10060);
        }

        this.cancelHandle = cancelHandle;
        return this;
    }

    public PopUpView setCloseHandle(UnityAction closeHandle = null)
    {
        this.closeHandle = closeHandle;
        return this;
    }
    public PopUpView setIsFullView(bool isFullView = false)
    {
        this.IsFullView = isFullView;
        return this;
    }

    /// <summary>
    /// Unlike the separate setters, this also replaces the close handler and sets IsFullView, which
    /// defaults to false.
    /// </summary>
    private PopUpView show(string title, PopupBtnType type = PopupBtnType.DoubleBtn, string okStr = null, UnityAction okHandle = null,
                           string cancelStr = null, UnityAction cancelHandle = null, UnityAction closeHandle = null, bool isFullView = false)
    {
        this.Title = title;
        this.BtnType = type;
        if (okStr != null)
        {
            OkBtnStr = okStr;
        }
        else
        {
            OkBtnStr = BeanFactory.getLanguageContent(30011);
        }

        if (cancelStr != null)
        {
            CancelBtnStr = cancelStr;
        }
        else
        {
            CancelBtnStr = BeanFactory.getLanguageContent(10060);
        }

        this.okHandle = okHandle;
        this.cancelHandle = cancelHandle;
        this.closeHandle = closeHandle;
        this.IsFullView = isFullView;

        return this;
    }

    /// <summary>
    /// Returns the popup unchanged.
    /// </summary>
    public PopUpView setSize()
    {
        return this;
    }

    public void hide(UnityAction callback = null)
    {
        // Listeners go first so no click is handled while the popup closes; the callback is handed
        // to the controller.
        removeListeners();
        SingletonEx<CommonCtr>.Singleton.hidePopUpView(callback);
    }

    public Transform CustomView;

    public Transform customViewParent;

    public void addCustomView(ref Transform customView)
    {
        // Any previous custom view is freed first, and the new view's parent is remembered so
        // resetCustomView can return it.
        resetCustomView();

        customViewParent = customView.parent;

        this.CustomView = customView;
        this.CustomView.gameObject.SetActive(true);
        this.CustomView.SetParent(ui_contentView);
        this.CustomView.localPosition = Vector3.zero;
        this.CustomView.localScale = Vector3.one;
    }

    public void resetCustomView()
    {
        if (CustomView != null)
        {
            // The check ignores case. Objects whose names contain "(clone)" are destroyed. Named
            // objects that have a remembered parent are moved back and hidden, and all others are
            // destroyed.
            if (CustomView.name.ToLower().Contains("(clone)"))
            {
                UnityEngine.Object.DestroyImmediate(CustomView.gameObject);
            }
            else if (customViewParent != null)
            {
                CustomView.SetParent(customViewParent);
                CustomView.gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(CustomView.gameObject);
            }
            CustomView = null;
        }
    }

    public void reset()
    {
        // The custom view is handled before the popup is destroyed, so a borrowed view is returned
        // instead of going down with the popup's children.
        resetCustomView();

        this.okHandle = null;
        this.cancelHandle = null;
        this.closeHandle = null;
        UnityEngine.Object.DestroyImmediate(this.gameObject);
    }
}
