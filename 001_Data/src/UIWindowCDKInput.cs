/// <summary>
/// Code-entry window. Confirm sends non-empty input to CDKService and closes the window; the close
/// button only closes it. Buttons are wired in Awake after the UI references are bound.
/// </summary>
public class UIWindowCDKInput : BaseWindowBehavior
{
    public UnityEngine.UI.InputField ui_InputField;

    public UnityEngine.UI.Button ui_btnClose;
    public UnityEngine.UI.Button ui_btnConfirm;

	public override void Awake()
    {
        base.Awake();

        this.AutoSetUIProperty<UIWindowCDKInput>(this);

        ui_btnClose.onClick.AddListener(closeWindow);
        ui_btnConfirm.onClick.AddListener(onConfirm);
    }

    public void onConfirm()
    {
        // Empty or null input is ignored and the window stays open.
        if (ui_InputField.text.isNullOrEmpty())
        {
            return;
        }

        SingletonTemplate<CDKService>.Singleton.reqCDKeySubmit(ui_InputField.text);
        closeWindow();
    }
}
