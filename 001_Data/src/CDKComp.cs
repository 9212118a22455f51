/*
 * Builds the redeem-code panel. On start it fills the title, info, placeholder and button texts
 * from language entries, sets up the input field and binds the confirm button. Pressing the button
 * sends the typed code through ActivityCtr.reqUseCDKey, or shows a notice when the field is empty.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;

public class CDKComp : ComponentEx
{
    public Text ui_CDKTitle;
    public Transform ui_InputFieldSearch;
    public Button ui_SDKSureBtn;
    public Text ui_SDKSureTxt;
    public Text ui_CDKInfo;
    public Text ui_Placeholder;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty<CDKComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        ui_CDKTitle.text = BeanFactory.getLanguageContent(10380);
        ui_CDKInfo.text = BeanFactory.getLanguageContent(19801086);
        ui_Placeholder.text = BeanFactory.getLanguageContent(19801088);
        ui_SDKSureTxt.text = BeanFactory.getLanguageContent(10381);
        InputfieldComp inputfieldCompScript = new InputfieldComp();
        inputfieldCompScript.DoStart(ui_InputFieldSearch.gameObject, ui_Placeholder, false);

        // Removing the listener before adding it keeps a single onSure listener if origin_Start
        // runs more than once.
        ui_SDKSureBtn.onClick.RemoveListener(onSure);
        ui_SDKSureBtn.onClick.AddListener(onSure);
    }

    private void onSure()
    {
        if (!ui_InputFieldSearch.GetComponent<InputField>().text.isNullOrEmpty())
        {
            SingletonEx<ActivityCtr>.Singleton.reqUseCDKey(ui_InputFieldSearch.GetComponent<InputField>().text);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801088), 2f, true);
        }
    }
}
