/*
 * A notice window with two channels. Gain notices queue in notifyGainList and show one at a time:
 * ShowTopGainNotice takes the head and shows it for its time. OnQueueNotifyEnd then hides it and,
 * after NotifySpace, shows the next one, clearing isGainShowing when the list is empty. Normal
 * notices have no queue: each AddNotify overwrites the text, resizes the background and restarts
 * the hide timer, so the newest notice replaces the current one. The static Singleton opens the
 * "NotifyTip" window when no instance is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Data.Beans;
public class TipNotifier : BaseWindowBehavior
{


    public Image imgGainBG;
    public Text textGainContent;

    public Image imgNormalBG;
    public Text textNormalContent;

    public float NotifySpace = 0.1f;

    public Color defaultColor = Color.red;
    //提示队列
    private List<NotifyData> notifyGainList = new List<NotifyData>();
    //通知队列
    private NotifyData normalNotifyData = new NotifyData();
    //是否正在显示提示
    private bool isGainShowing = false;
    /// <summary>
    /// Handles returned by delayCall, kept so the pending gain or normal timer can be cancelled.
    /// </summary>
    private long delayGainId = 0;
    private long notifyId = 0;

    //提示数据结构
    private class NotifyData
    {
        public float time = 3;
        /// <summary>
        /// Each field initialiser runs before the three-argument constructor overwrites it, so the
        /// language lookup runs even then.
        /// </summary>
        public string content = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20658));
        public bool showBG = true;
        public NotifyData()
        {
            // Empty
        }

        public NotifyData(float mTime, string mContent, bool mShowBG)
        {
            time = mTime;
            content = mContent;
            showBG = mShowBG;
        }
    }

    private static TipNotifier instance;

    public override void onWinOpen()
    {
        base.onWinOpen();
        instance = this;
        // If no fields were assigned, the first Image and Text found in the children are used for
        // the gain channel.
        if (imgGainBG == null)
        {
            imgGainBG = GetComponentInChildren<Image>();
        }
        if (textGainContent == null)
        {
            textGainContent = GetComponentInChildren<Text>();
        }
    }

    public void AddGainNotify(string gainName, Color color, int num = 1, float time = 2, bool showBG = true)
    {
        string contentColor = string.Empty;
        string numGainStr = string.Empty;
        //颜色未出错
        {
            // Each channel becomes two hex digits; Color.red (1,0,0) gives "ff0000".
            contentColor += ((int)(color.r * 255)).ToString("x2");
            contentColor += ((int)(color.g * 255)).ToString("x2");
            contentColor += ((int)(color.b * 255)).ToString("x2");
        }

        // Builds rich text as the language prefix plus "[<color=#ff0000> name</color>]", and a
        // count of 3 appends "x3"; counts of 1 or less add nothing.
        string content = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20657) ) + "[<color=#" + contentColor + "> " + gainName + "</color>]";
        if (num > 1)
        {
            content += "x" + num;
        }
        notifyGainList.Add(new NotifyData(time, content, showBG));

        // Display starts only when idle; otherwise the chain in OnQueueNotifyEnd picks up the new
        // entry.
        if (!isGainShowing)
        {
            ShowTopGainNotice();
        }
    }
    //增加语言通知
    public void AddNotify(int languageId, float time = 2, bool showBG = true)
    {
        AddNotify(BeanFactory.getLanguageContent(languageId), defaultColor, time, showBG);
    }
    //增加一般语言提示 色为红色
    public void AddNotify(string content, float time = 2, bool showBG = true)
    {
        AddNotify(content, defaultColor, time, showBG);
    }

    public void AddNotify(int languageId, Color color, float time = 2, bool showBG = true)
    {
        AddNotify(BeanFactory.getLanguageContent(languageId), color, time, showBG);
    }

    public void AddNotify(string content, Color color, float time = 2, bool showBG = true)
    {
        imgNormalBG.enabled = showBG;
        textNormalContent.enabled = true;
        textNormalContent.text = content;
        imgNormalBG.rectTransform.anchoredPosition = new Vector2(0, -80);
        // The text box is preferredWidth plus 100 and the background preferredWidth plus 300, so
        // 200-wide text gives 300 and 500.
        textNormalContent.rectTransform.sizeDelta = new Vector2(textNormalContent.preferredWidth + 100, textNormalContent.rectTransform.sizeDelta.y);
        imgNormalBG.rectTransform.sizeDelta = new Vector2(textNormalContent.preferredWidth + 300, imgNormalBG.rectTransform.sizeDelta.y);
        // Stopping the earlier timer keeps a previous notice's end from hiding this one early.
        stopCoroutine(notifyId);
        notifyId = delayCall(time, OnNormalNotifyEnd);
    }

    private void OnNormalNotifyEnd()
    {
        imgNormalBG.enabled = false;
        textNormalContent.enabled = false;
    }

    /// <summary>
    /// 取消提示
    /// </summary>
    public void CancelCurrentNofity()
    {
        // Runs the end step at once, so any queued gain notice still follows after NotifySpace.
        cancelDelayCall(delayGainId);
        OnQueueNotifyEnd();
    }

    //提示获得  paoma
    private void ShowTopGainNotice()
    {
        if (notifyGainList.Count <= 0)
        {
            return;
        }

        isGainShowing = true;
        imgGainBG.enabled = true;
        textGainContent.enabled = true;
        // Each gain notice starts in defaultColor; the gain name gets its colour from the
        // rich-text tag.
        textGainContent.color = defaultColor;

        NotifyData data = notifyGainList[0];
        // The head is removed before it is shown, so the list holds only notices still waiting.
        notifyGainList.RemoveAt(0);
        imgGainBG.enabled = data.showBG;
        textGainContent.text = data.content;

        delayGainId = delayCall(data.time, OnQueueNotifyEnd);


    }

    private void OnQueueNotifyEnd()
    {
        imgGainBG.enabled = false;
        textGainContent.enabled = false;

        if (notifyGainList.Count > 0)
        {
            delayGainId = delayCall(NotifySpace, ShowTopGainNotice);
        }
        else
        {
            isGainShowing = false;
        }
    }

    public static TipNotifier Singleton
    {
        get
        {
            if (instance == null)
            {
                SingletonTemplate<WindowManager>.Singleton.open("NotifyTip", null, UILayout.Center, UILayer.Notice);
            }
            return instance;
        }
    }
}
