/*
 * Settings window. On open it binds the option buttons, shows the music and sound state from
 * AudioManager, chooses the support text and account button by SDK channel type, and shows the
 * code button only when the CommonCtr model reports IsPassd. Clicking music or sound flips the
 * AudioManager flag and redraws the two-state button. While the window is open, event 101255
 * starts a wait for one 101199 reply, which closes all windows and loads the login scene in
 * Character state. onWinClose removes the addListener bindings and the 101255 listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UIWindowSystem:BaseWindowBehavior{
    public ZUIOnlyOne ui_btnHZ;                 //清晰度
    public ZUIOnlyOne ui_btnYY;                 //音乐
    public ZUIOnlyOne ui_btnYX;                 //音效
    public ZUIOnlyOne ui_btnYG;                 //遥感
    public ZUIOnlyOne ui_btnCB;                 //翅膀
    public Transform ui_btnGHJS;                //官方交流
    public Transform ui_btnGHZH;                //官方账号
    public Button ui_btnYHZX;                   //用户中心
    public Button ui_btnClose;
    public Button ui_btnCDK;
    public Text ui_TextGM;                      //客服文本设置

    public Text ui_Btn_YY_Text;
    public Text ui_Btn_YY_Open_Text;
    public Text ui_Btn_YY_Close_Text;
    public Text ui_Btn_YX_Text;
    public Text ui_Btn_YX_Open_Text;
    public Text ui_Btn_YX_Close_Text;
    public Text ui_Btn_HZ_Text;
    public Text ui_Btn_HZ_Open_Text;
    public Text ui_Btn_HZ_Close_Text;

    public override void onWinOpen() {
        this.AutoSetUIProperty(this);
        // Paired with the removal in onWinClose, so the handler is bound only while the window is
        // open.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101255, confirmQuite);
        addListener();
        displayHuazhi();
        displayYinyue();
        displayYinxiao();
        displayYaogan();
        displayChibang();

        // Any channel other than 32 gets the lang_5231 text and loses the official-account button;
        // channel 32 gets lang_5230 and keeps it.
        if (SingletonTemplate <  QuickSDKMgr>.Singleton.getChannelType() != 32)
        {
            ui_TextGM.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_5231));
            ui_btnGHZH.gameObject.SetActive(false);
        }
        else
        {
            ui_TextGM.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_5230));
        }

        WindowEventExtension.addListener(ui_btnClose.gameObject, WinEventType.OnClick, closeWindow);
        ui_btnCDK.onClick.AddListener(onLibaoduihuan);
        setText();
        // The code button is visible only when IsPassd is true.
        if (SingletonEx<CommonCtr>.Singleton.Model.IsPassd)
        {
            ui_btnCDK.gameObject.SetActive(true);
        }
        else
        {
            ui_btnCDK.gameObject.SetActive(false);
        }
    }

    void setText()
    {
        // These labels are assigned straight from StrFixedLanguage fields, unlike the
        // getLanguageContent lookups in onWinOpen.
        ui_Btn_YY_Text.text = StrFixedLanguage.lang_xt_yinyue;
        ui_Btn_YY_Open_Text.text = StrFixedLanguage.lang_xt_kaiqi;
        ui_Btn_YY_Close_Text.text = StrFixedLanguage.lang_xt_guanbi;
        ui_Btn_YX_Text.text = StrFixedLanguage.lang_xt_yinxiao;
        ui_Btn_YX_Open_Text.text = StrFixedLanguage.lang_xt_kaiqi;
        ui_Btn_YX_Close_Text.text = StrFixedLanguage.lang_xt_guanbi;
        ui_Btn_HZ_Text.text = StrFixedLanguage.lang_xt_huazhi;
        ui_Btn_HZ_Open_Text.text = StrFixedLanguage.lang_xt_gao;
        ui_Btn_HZ_Close_Text.text = StrFixedLanguage.lang_xt_di;
    }


    public override void onWinClose() {
        base.onWinClose();
        removeListener();
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(101255, confirmQuite);
    }

    /// <summary>
    /// onWinOpen calls this and onWinClose calls removeListener, which unbinds exactly these six
    /// handlers.
    /// </summary>
    public void addListener() {
        WindowEventExtension.addListener(ui_btnHZ.gameObject, WinEventType.OnClick, onHuazhi);
        WindowEventExtension.addListener(ui_btnYY.gameObject, WinEventType.OnClick, onYinyue);
        WindowEventExtension.addListener(ui_btnYX.gameObject, WinEventType.OnClick, onYinxiao);
        WindowEventExtension.addListener(ui_btnYG.gameObject, WinEventType.OnClick, onYaogan);
        WindowEventExtension.addListener(ui_btnCB.gameObject, WinEventType.OnClick, onChibang);
        ui_btnYHZX.onClick.AddListener(onZhanghaoxinxi);
    }

    public void removeListener() {
        WindowEventExtension.removeListener(ui_btnHZ.gameObject, WinEventType.OnClick, onHuazhi);
        WindowEventExtension.removeListener(ui_btnYY.gameObject, WinEventType.OnClick, onYinyue);
        WindowEventExtension.removeListener(ui_btnYX.gameObject, WinEventType.OnClick, onYinxiao);
        WindowEventExtension.removeListener(ui_btnYG.gameObject, WinEventType.OnClick, onYaogan);
        WindowEventExtension.removeListener(ui_btnCB.gameObject, WinEventType.OnClick, onChibang);
        ui_btnYHZX.onClick.RemoveListener(onZhanghaoxinxi);
    }

    public void onHuazhi() {
        displayHuazhi();
    }

    private void displayHuazhi() {
    }

    public void onYinyue() {
        // Flips the global music flag, then redraws from the new value.
        SingletonBehaviour<AudioManager>.Singleton.MusicFlag = !SingletonBehaviour<AudioManager>.Singleton.MusicFlag;
        displayYinyue();
    }

    private void displayYinyue() {
        // Index 0 is shown when the flag is off and 1 when it is on; sound effects use the same
        // mapping.
        if (!SingletonBehaviour<AudioManager>.Singleton.MusicFlag) {
            ui_btnYY.show(0);
        } else {
            ui_btnYY.show(1);
        }
    }

    public void onYinxiao() {
        // Same toggle-then-redraw pattern as music, on the sound-effect flag.
        SingletonBehaviour<AudioManager>.Singleton.YinxiaoFlag = !SingletonBehaviour<AudioManager>.Singleton.YinxiaoFlag;
        displayYinxiao();
    }

    private void displayYinxiao() {
        if (!SingletonBehaviour<AudioManager>.Singleton.YinxiaoFlag) {
            ui_btnYX.show(0);
        } else {
            ui_btnYX.show(1);
        }

    }

    public void onYaogan() {

    }

    private void displayYaogan() {

    }

    public void onChibang() {

    }

    private void displayChibang() {

    }

    public void onLibaoduihuan() {
    }

    public void onLianxiGM() {
        // Channel 32 opens the SDK's BBS; other channels get a tip instead.
        if (SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType() == 32)
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.enterBBS();
        }
        else 
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_4915)), 2.0f);
        }
    }

    public void onZhanghaoxinxi() {
        CallFunRes res = SingletonTemplate<QuickSDKMgr>.Singleton.enterUserCenter();
        // Only SUCCEEDED counts as success; any other result shows a tip.
        if (res == CallFunRes.SUCCEEDED)
        {
            Logger.err("进入用户中心成功");
        }
        else
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_4915)), 2.0f);
        }
    }

    void confirmQuite(BaseEvent e)
    {
        // Shows the connecting indicator and registers onMsgBack for event 101199 with
        // addListenerOnce; the indicator is hidden only in onMsgBack.
        ConnectingService.show(true, true);
        SingletonTemplate<GlobalED>.Singleton.ED.addListenerOnce(101199, onMsgBack);

    }

    public void onChangeCount()
    {
        // Logs out only on channel 32; other channels do nothing.
        if (SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType() == 32)
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.doLogout(LogoutPurpose.Normal);
        }
    }

    void onMsgBack(BaseEvent evt)
    {
        // Closes this window, hides the indicator and closes all other windows before the scene
        // load starts.
        this.closeWindow();
        ConnectingService.hide();
        SingletonTemplate<WindowManager>.Singleton.closeAllWindow();
        // The two flags are passed unchanged to loadSceneWithLoadingParam.
        bool[] b = new bool[2] { true, false };
        SingletonBehaviour<Main>.Singleton.loadSceneWithLoadingParam(StrFixedWnd.wnd_loginmainfinalview, Main.EnumGameState.Character, b);
    }

}
