/// <summary>
/// Quantity picker dialog. setParameter takes a BatchData, resets the count to 1 and shows the
/// title and content. Four buttons step the count by 1 or 10, always clamped to the range from 1 to
/// Amount. Confirm passes the count to the callback, then closes. The button listeners are attached
/// in onWinOpen.
/// </summary>
public class PanelBatchChoose : BaseWindowBehavior
{
    public UnityEngine.UI.Text ui_TextTitle;
    public UnityEngine.UI.Text ui_TextDes;
    public UnityEngine.UI.Text ui_TextNum;
    public UnityEngine.UI.Text ui_TextYes;
    public UnityEngine.UI.Text ui_TextNo;

    public UnityEngine.UI.Button ui_ImageR1;
    public UnityEngine.UI.Button ui_ImageR10;
    public UnityEngine.UI.Button ui_ImageA1;
    public UnityEngine.UI.Button ui_ImageA10;

    public UnityEngine.UI.Button ui_ButtonYes;
    public UnityEngine.UI.Button ui_ButtonNo;
    public UnityEngine.UI.Button ui_ButtonClose;
    public UnityEngine.UI.Button ui_ButtonFrameClose;

    /// <summary>
    /// Chosen count. The step handlers keep it between 1 and data.Amount.
    /// </summary>
    int cureent = 0;
    BatchData data = null;

    public override void onWinOpen()
    {
        base.onWinOpen();

        ui_TextYes.text = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_4066));
        ui_TextNo.text = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_4067));

        ui_ImageR1.onClick.AddListener(onMinus);
        ui_ImageR10.onClick.AddListener(onTenMinus);
        ui_ImageA1.onClick.AddListener(onPlus);
        ui_ImageA10.onClick.AddListener(onTenPlus);

        ui_ButtonYes.onClick.AddListener(onSure);
        ui_ButtonNo.onClick.AddListener(onCancel);
        ui_ButtonClose.onClick.AddListener(closeWindow);
        ui_ButtonFrameClose.onClick.AddListener(closeWindow);
    }

    public override void setParameter(object param)
    {
        base.setParameter(param);

        // param must be a BatchData; any other type leaves data null, and the title assignment
        // below then throws.
        this.AutoSetUIProperty<PanelBatchChoose>(this);

        cureent = 1;
        data = param as BatchData;

        ui_TextTitle.text = data.Title;
        ui_TextDes.text   = data.Content;
        ui_TextNum.text   = cureent.ToString();
    }



    public void onCancel()
    {
        closeWindow();
    }

    public void onSure()
    {
        // The callback runs before the window closes.
        data.Callback(cureent);
        closeWindow();
    }

    public void onPlus()
    {
        // Example: with Amount 12 and a count of 5, plus ten gives min(12, 15) = 12.
        cureent = UnityEngine.Mathf.Min(data.Amount, cureent + 1);

        refreshSet();
    }

    public void onTenPlus()
    {
        cureent = UnityEngine.Mathf.Min(data.Amount, cureent + 10);

        refreshSet();
    }

    public void onMinus()
    {
        // Lower bound is 1: a count of 1 stays 1.
        cureent = UnityEngine.Mathf.Max(1, cureent - 1);

        refreshSet();
    }

    public void onTenMinus()
    {
        // Example: a count of 7 minus ten gives max(1, -3) = 1.
        cureent = UnityEngine.Mathf.Max(1, cureent - 10);

        refreshSet();
    }

    void refreshSet()
    {
        ui_TextNum.text = cureent.ToString();       
    }
}

/// <summary>
/// Dialog input: Amount is the upper bound for the count, Title and Content are the displayed
/// texts, and Callback receives the chosen count.
/// </summary>
public class BatchData
{
    public int Amount;
    public string Title;
    public string Content;
    public UnityEngine.Events.UnityAction<int> Callback;
}
