/*
 * Shows the mall card popup: a title, a diamond icon with the diamond amount from the pay bean for
 * the model's productId, a claim button, and a countdown of the card's remaining time.
 * origin_Start fills these from MallCardCtr.Model and starts a one-second timer whose callback
 * decrements remainTime and stops the timer once the value falls below zero. buyclick sends the
 * claim through MallCardCtr only while the model's type is 1 and time remains, and then closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallCardView : UIView {

    public Transform ui_MallCardView;
    public Button ui_PanelBG;

    public Text ui_TitleTxt;
    public Image ui_PropIcon;
    public Text ui_PropNum;
    public Button ui_GetBtn;
    public Text ui_GetBtnTxt;
    public Text ui_TipTxt;

    // >=0 才显示倒计时
    private int remainTime;

    /// <summary>
    /// Id of the countdown timer, kept so that timerCallback can stop its own timer.
    /// </summary>
    private long timerId = 0;


    #region inherited voids
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Registers this view with the controller so the controller can reach it.
        SingletonEx<MallCardCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        ui_MallCardView.gameObject.GetComponent<Canvas>().worldCamera
            = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }
    public override void Back()
    {
        base.Back();
        UIMgr.Singleton.PopView();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_PanelBG.onClick.RemoveAllListeners();
        ui_GetBtn.onClick.RemoveAllListeners();
    }
    public override void AddListener()
    {
        base.AddListener();
        ui_PanelBG.onClick.AddListener(Back);
        ui_GetBtn.onClick.AddListener(buyclick);
    }
    public override void origin_Start()
    {
        base.origin_Start();

        ui_TitleTxt.text = BeanFactory.getLanguageContent(12630001);
        
        var bean = BeanFactory.getPayBean(int.Parse(
            SingletonEx<MallCardCtr>.Singleton.Model.productId));
        if (bean != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_PropIcon, "chongzhi_zuanshida");
            ui_PropNum.text = bean.diamond.ToString();
        }

        ui_GetBtnTxt.text = BeanFactory.getLanguageContent(20187);
        // The button is grayed for any type other than 1, which matches the only type that
        // buyclick accepts.
        ui_GetBtn.GetComponent<Image>().gameObject.setToGray(
            SingletonEx<MallCardCtr>.Singleton.Model.type != 1);
        
        //剩余时间
        ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(12630002),
            ToolsEx.CoverttoCountdownWithDay(0));
        // The label shows a zero countdown until the first tick replaces it with this value.
        remainTime = (int)ToolsEx.getRemainTime(
            SingletonEx<MallCardCtr>.Singleton.Model.remainTime);
        timerId = TimeInfoMgr.Singleton.AddTimer_LoopNoStartWait(1, timerCallback, remainTime-1);
    }
    private void timerCallback()
    {
        // With remainTime 3, the ticks show 3, 2, 1 and 0, and the fifth tick stops the timer; the
        // timer also stops if the label is gone.
        if (ui_TipTxt != null && remainTime >= 0)
        {
            ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(12630002), 
                ToolsEx.CoverttoCountdownWithDay(remainTime));
            remainTime--;
        }
        else
        {
            TimeInfoMgr.Singleton.StopTimer(timerId);
        }
    }
    #endregion

    //购买
    public void buyclick()
    {
        //剩余时间
        if (SingletonEx<MallCardCtr>.Singleton.Model != null && 
            SingletonEx<MallCardCtr>.Singleton.Model.type == 1 && remainTime > 0)
        {
            // Once the countdown has reached 0, remainTime is no longer above zero and the button
            // does nothing.
            var bean = BeanFactory.getPayBean(int.Parse(
                SingletonEx<MallCardCtr>.Singleton.Model.productId));
            if (bean != null)
            {
                // If ToolsEx.isCanBuyToken rejects the bean's diamond amount, notice 12640005 is
                // shown instead.
                if (ToolsEx.isCanBuyToken(bean.diamond) == true)
                {
                    SingletonEx<MallCardCtr>.Singleton.reqGetMallCardAward(
                        SingletonEx<MallCardCtr>.Singleton.Model.productId);

                    // The popup closes right after the request is sent, without waiting for the
                    // server's reply.
                    Back();
                }
                else
                {
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(12640005, 2, true);
                }
            }

        }
    }
}
