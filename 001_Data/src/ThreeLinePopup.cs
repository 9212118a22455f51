/*
 * Popup with a title, two text lines and an input field between them, which returns the entered
 * text to a caller. Show stores the callback and fills the texts. OnYes rejects input that is too
 * long or empty with a tip and keeps the popup open; otherwise it passes the text to the callback
 * and hides. Hide restores the defaults, including a limit of 13, for the next use. CheckHint
 * shows the hint as placeholder while the input is empty and can gate the Yes button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class ThreeLinePopup : BaseBehaviour {
    public Text ui_TextTitle;
    public Text ui_TextOne;
    public Text ui_TextThree;
    public Text ui_Placeholder;
    public InputField ui_InputFieldTwo;

    public Button ui_ButtonYes;
    public Button ui_ButtonNo;
    public Text ui_TextYes;
    public Text ui_TextNo;

    public Button ui_ButtonClose;
    public Button ui_ButtonFrameClose;

    /// <summary>
    /// When true, CheckHint makes Yes clickable only while the input has text.
    /// </summary>
    public bool YesBtnMustNoNull = false;

    UnityAction<string> callBack;
    static ThreeLinePopup instance;
    private string hint = string.Empty;
    /// <summary>
    /// -1 skips the length check in OnYes; Hide sets it to 13.
    /// </summary>
    private int maxLen = -1;

    void Start() {
        // Yes and No are cleared before adding, so these are their only handlers; the two close
        // buttons are not cleared.
        ui_ButtonYes.onClick.RemoveAllListeners();
        ui_ButtonNo.onClick.RemoveAllListeners();

        ui_ButtonYes.onClick.AddListener(OnYes);
        ui_ButtonNo.onClick.AddListener(OnNo);
        ui_ButtonClose.onClick.AddListener(OnNo);
        ui_ButtonFrameClose.onClick.AddListener(OnNo);

        ui_TextYes.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_30031));
        ui_TextNo.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_30234));
        ui_InputFieldTwo.onValueChange.AddListener(a => {
                CheckHint();
        });
    }

    public void OnYes() {
        // E.g. with maxLen 13, a 14-character input shows a tip and the popup stays open; maxLen 0
        // or -1 skips this check.
        if (maxLen > 0 && ui_InputFieldTwo.text.Length > maxLen) {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_4946)), 2.0f);
            return;
        }
        if (ui_InputFieldTwo.text.Length == 0) {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_5046)), 2.0f);
            return;
        }
        // A null callback is allowed; the popup still hides.
        if (callBack != null) {
            callBack(ui_InputFieldTwo.text);
        }
        Hide();
    }

    public void OnNo() {
        Hide();
    }

    /// <summary>
    /// Only swaps the callback and shows the popup; the texts and hint stay from the earlier use,
    /// and CheckHint is not run.
    /// </summary>
    public void Show(UnityAction<string> yesCallback) {
        callBack = yesCallback;
        gameObject.SetActive(true);
    }

    public void Show(string title, string one, string two, string three, UnityAction<string> yesCallback, string hintStr = ""){
        callBack = yesCallback;

        ui_TextOne.text = one;
        ui_InputFieldTwo.text = two;
        ui_TextThree.text = three;
        ui_TextTitle.text = title;
        hint = hintStr;
        // Moving to the last sibling makes the popup draw above the other children of its parent.
        transform.SetSiblingIndex(transform.parent.childCount - 1);
        gameObject.SetActive(true);
        // Run after setting two, so an empty initial value shows hintStr.
        this.CheckHint();
    }

    public void setBtnString(int yesId, int noId = -1) {
        string yesText = BeanFactory.getLanguageContent(yesId);
        // noId defaults to -1; No is relabelled only when the lookup returns non-null.
        string noText = BeanFactory.getLanguageContent(noId);
        if (yesText != null) {
            ui_ButtonYes.GetComponentInChildren<Text>().text = yesText;
        }
        if (noText != null) {
            ui_ButtonNo.GetComponentInChildren<Text>().text = noText;
        }
    }

	public void CheckHint() {
		if (string.IsNullOrEmpty (ui_InputFieldTwo.text)) {
			ui_Placeholder.text = hint;
            ui_Placeholder.enabled = true;
		} else {
            ui_Placeholder.enabled = false;
		}
        if (YesBtnMustNoNull) {
            // An enabled placeholder means the input is empty.
            ui_ButtonYes.interactable = !ui_Placeholder.enabled;
        }
	}

    public void SetMaxLen(int len) {
        maxLen = len;
        // Also sets the field's characterLimit, so typing is capped as well as checked in OnYes.
        ui_InputFieldTwo.characterLimit = maxLen;
    }

    void Hide() {
        this.AutoSetUIProperty(this);
        gameObject.SetActive(false);
        // Restores limit 13 and left alignment, so a later Show starts from these defaults.
        SetMaxLen(13);
        ui_TextThree.alignment = TextAnchor.MiddleLeft;
    }

    public static ThreeLinePopup GetInstance() {
        if (instance == null) {
        }
        return instance;
    }
}
