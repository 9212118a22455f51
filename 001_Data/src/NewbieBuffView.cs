/*
 * Popup that describes the newbie buff: it lists title and description pairs taken from config and
 * counts down to the user's buff deadline. OnLoadCompleted builds the content first and then
 * creates the PopUpViewComp, which Back uses to run the closing step before the view is popped. A
 * timer ticks every second, decrementing the cached remaining seconds and updating the time label,
 * and it stops itself once the count runs out. OnDestroy removes the button listeners and stops
 * that timer.
 */
using UnityEngine;
using System;


using UnityEngine.UI;

public class NewbieBuffView : UIView {

    public Transform ui_NewbiwBuffView;

    public Button ui_FrameClose;
    public Button ui_okButton;
    public Text ui_titleText;
    public Text ui_TimeText;

    public UIScrollRectEx ui_contentView;
    public Transform ui_ContentPanel;
    public Transform ui_TitleCellBg;
    public Transform ui_contentText;
    public Transform ui_bgImage;

    PopUpViewComp comp;

    long newbiebuffTimeId;
    long newbieBudffRemaintime;

    public override void OnLoadCompleted() {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<NewbieBuffCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        ui_NewbiwBuffView.gameObject.GetComponent<Canvas>()
            .worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ui_titleText.text = BeanFactory.getLanguageContent(19815007);
        showNewbieBuff();

        comp = new PopUpViewComp();
        comp.DoStart(ui_NewbiwBuffView.gameObject);
    }

    public void showNewbieBuff() {
        // Entries are separated by ';', and each entry holds two language ids joined by '+'. For
        // example, "1+2;3+4" gives two title and content pairs.
        string text = BeanFactory.getAnythingBean(201).text;
        string[] spllitText = text.split(';');
        foreach (string str in spllitText) {
            string[] curStr = str.split('+');
            GameObject titleGo = GameObject.Instantiate(ui_TitleCellBg.gameObject);
            titleGo.transform.SetParent(ui_ContentPanel);
            titleGo.transform.localPosition = Vector3.zero;
            titleGo.transform.localScale = Vector3.one;
            titleGo.SetActive(true);
            titleGo.transform.FindChild("TitleDesText").GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(curStr[0]));

            GameObject contentGo = GameObject.Instantiate(ui_contentText.gameObject);
            contentGo.transform.SetParent(ui_ContentPanel);
            contentGo.transform.localPosition = Vector3.zero;
            contentGo.transform.localScale = Vector3.one;
            contentGo.SetActive(true);
            contentGo.GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(curStr[1]));
            // Sizes the text to its content so the relayout below gets the right height.
            ZUITools.FixTextBoundsToItsContent(contentGo.GetComponent<Text>());
        }

        // The scroll offset is saved and restored so that relisting the children does not move the
        // scroll position.
        float originalOffSet = ui_contentView.GetOffset();
        ui_contentView.ReListChildern();
        ui_contentView.Reposition(true, true);
        ui_contentView.GotoOffset(originalOffSet);
        // A deadline of 0 means there is no active buff, so text 10372 is shown instead of a
        // countdown.
        if (SingletonEx<DataMgr>.Singleton.user.newbieBuffDeadline > 0L) {
            // Stops any earlier timer so a repeated call does not leave two timers updating the
            // label.
            TimeInfoMgr.Singleton.StopTimer(newbiebuffTimeId);
            newbieBudffRemaintime = ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.newbieBuffDeadline);
            ui_TimeText.text = BeanFactory.getLanguageContent(19815008) + ToolsEx.CoverttoCountdown((int)newbieBudffRemaintime);
            newbiebuffTimeId = TimeInfoMgr.Singleton.AddTimer(1, showNewbieBuffTime);
        }
        else {
            ui_TimeText.text = BeanFactory.getLanguageContent(10372);
        }
    }
    void showNewbieBuffTime() {
        // From 1, the next tick shows 0, and the tick after that goes to -1, which stops the timer
        // and shows the expiry text.
        newbieBudffRemaintime--;
        if (newbieBudffRemaintime < 0L) {
            TimeInfoMgr.Singleton.StopTimer(newbiebuffTimeId);
            ui_TimeText.text = BeanFactory.getLanguageContent(10372);
        }
        else {
            ui_TimeText.text = BeanFactory.getLanguageContent(19815008) + ToolsEx.CoverttoCountdown((int)newbieBudffRemaintime);
        }


    }

    public override void AddListener() {
        base.AddListener();

        ui_FrameClose.onClick.AddListener(Back);
        ui_okButton.onClick.AddListener(Back);
    }

    public override void OnDestroy() {
        base.OnDestroy();
        ui_FrameClose.onClick.RemoveListener(Back);
        ui_okButton.onClick.RemoveListener(Back);
        // Stopping the timer here keeps its callback from touching the label after the view is
        // gone.
        TimeInfoMgr.Singleton.StopTimer(newbiebuffTimeId);

    }
    public override void Back() {
        base.Back();

        // The view is popped in popUpViewClose, which PopUpViewComp calls back after it finishes
        // closing.
        comp.onCloseCurScene(popUpViewClose);
    }
    void popUpViewClose()
    {
        UIMgr.Singleton.PopView<NewbieBuffView>(false);

    }

}
