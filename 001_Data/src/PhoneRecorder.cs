/// <summary>
/// Window that collects a phone number and a QQ number, checks their format, and reacts to a share
/// result that arrives through a global event. show registers the window under a name and opens it.
/// onWinOpen subscribes to the event and OnDestroy unsubscribes. A result containing "1" sends the
/// numbers to PhoneRecordService and closes the window. Any other result, or the cancel button,
/// opens a two-button dialog whose confirm sends a refusal and closes. The phone and qq fields are
/// only set by checkFormat, so record requests use whatever it last read.
/// </summary>
public class PhoneRecorder : BaseWindowBehavior
{
    public UnityEngine.UI.InputField TxtPhone;
    public UnityEngine.UI.InputField TxtQQ;
    private string phone;
    private string qq;

    /// <summary>
    /// Registers the window definition and then opens it centred on the view layer; registration
    /// happens on every call.
    /// </summary>
    public static void show(){
        SingletonTemplate<WindowManager>.Singleton.registerWindows(
            new BaseWindow("RecordPhone")
            );
        SingletonTemplate<WindowManager>.Singleton.open("RecordPhone", 
            null, 
            UILayout.Center, 
            UILayer.View);
    }

    public override void onWinOpen()
    {
        base.onWinOpen();
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)UIEventType.FXJieGo4CilckSelf, onFenXiangJieGuo);
    }

    public void onQueDing()
    {
        // A failed check has already shown its own tip. On success, a tip is shown except on
        // iPhone, and nothing is sent from here.
        if (checkFormat())
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                TipNotifier.Singleton.AddNotify(
                    BeanFactory.getLanguageContent(System.Convert.ToInt16(
                    StrFixedLanguage.lang_20162)),
                    2f, true
                    );
            }
    }

    private void onFenXiangJieGuo(BaseEvent evt)
    {
        // The result is tested as text: any Data whose string contains "1", such as "1" or "10",
        // counts. Data must be non-null because ToString is called on it.
        if (evt.Data.ToString().Contains("1"))
        {
            TipNotifier.Singleton.AddNotify(
                BeanFactory.getLanguageContent(System.Convert.ToInt16(
                    StrFixedLanguage.lang_20163)),
                    UnityEngine.Color.red, 2f, true);
            SingletonTemplate<PhoneRecordService>.Singleton.reqRecordPhone(phone, qq);
            closeWindow();
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(
                    BeanFactory.getLanguageContent(10162),
                    BeanFactory.getLanguageContent(10163),
                    PopupBtnType.DoubleBtn, null,
                    onSureQuXiao);
        }
    }

    public void onQueXiao()
    {
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(
                BeanFactory.getLanguageContent(20001),
                BeanFactory.getLanguageContent(10163),
                PopupBtnType.DoubleBtn, null,
                onSureQuXiao);
    }

    private void onSureQuXiao()
    {
        SingletonTemplate<PhoneRecordService>.Singleton.reqRefuseRecord();
        closeWindow();
    }

    public void onFenXiangBack()
    {
        // Sends the phone and qq values that checkFormat last stored; they are null if it has
        // never run.
        SingletonTemplate<PhoneRecordService>.Singleton.reqRecordPhone(phone, qq);
    }

    /// <summary>
    /// Reads both inputs, then checks them in order. The first failure logs, shows a red tip and
    /// returns false, so each attempt shows only one message.
    /// </summary>
    private bool checkFormat()
    {
        qq = TxtQQ.text;
        phone = TxtPhone.text;
        // Only ASCII digits are allowed, so full-width or other Unicode digits fail.
        string str = "0123456789";
        // The phone number must be exactly 11 characters, all digits. For example, "12345" fails
        // on length before the digit check runs.
        if (phone.Length != 11)
        {
            Logger.err("电话号码长度不对");
            TipNotifier.Singleton.AddNotify(
                    BeanFactory.getLanguageContent(System.Convert.ToInt16(
                        StrFixedLanguage.lang_20166)),
                    UnityEngine.Color.red, 2f, true);
            return false;
        }
        foreach (char s in phone.ToCharArray())
        {
            if (!str.Contains(s.ToString()))
            {
                Logger.err("电话号码格式不对");
                TipNotifier.Singleton.AddNotify(
                    BeanFactory.getLanguageContent(System.Convert.ToInt16(
                        StrFixedLanguage.lang_20167)),
                    UnityEngine.Color.red, 2f, true);
                return false;
            }
        }
        // The QQ number must be 5 to 15 digits inclusive: "1234" fails the length check, "12345"
        // passes it.
        if (qq.Length < 5 || qq.Length > 15)
        {
            Logger.err("QQ号长度不对: " + qq.Length);
            TipNotifier.Singleton.AddNotify(
                BeanFactory.getLanguageContent(System.Convert.ToInt16(
                    StrFixedLanguage.lang_20168)),
                    UnityEngine.Color.red, 2f, true);
            return false;
        }

        foreach (char s in qq.ToCharArray())
        {
            if (!str.Contains(s.ToString()))
            {
                Logger.err("QQ号格式不对");
                TipNotifier.Singleton.AddNotify(
                    BeanFactory.getLanguageContent(System.Convert.ToInt16(
                    StrFixedLanguage.lang_20169)),
                    UnityEngine.Color.red, 2f, true);
                return false;
            }
        }

        return true;
    }

    public override void OnDestroy()
    {
        // The listener is removed before base teardown.
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)UIEventType.FXJieGo4CilckSelf, onFenXiangJieGuo);
        base.OnDestroy();
    }
}
