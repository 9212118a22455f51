/*
 * Drives a GM command panel: DOStart binds the UI fields from obj, shows obj only when the config
 * value OpenGM equals 1, and starts with the input panel hidden. The GM button toggles that panel,
 * and the send button passes the raw input text to GMService.reqGm.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMComponet : ComponentEx 
{
    public Button ui_GMBtn;
    public Transform ui_GMInputPanel;
    public InputField ui_GMInputField;
    public Button ui_GMSend;
    public void DOStart(GameObject obj)
    {
        this.AutoSetGoProperty<GMComponet>(this, obj);

        obj.gameObject.SetActive(AppConfigList.Current.OpenGM == 1);
        
        ui_GMInputPanel.gameObject.SetActive(false);
        ui_GMBtn.onClick.AddListener(this.btnGmClicked);
        ui_GMSend.onClick.AddListener(this.btnConfirmClicked);
    }
    public void btnGmClicked()
    {
       ui_GMInputPanel.gameObject.SetActive(!ui_GMInputPanel.gameObject.activeInHierarchy);
    }

    public void btnConfirmClicked()
    {
        SingletonTemplate<GMService>.Singleton.reqGm(ui_GMInputField.text);
    }

}
