/*
 * Fills one currency row: binds the UI, sets the icon sprite from Tj and icon through Res, and
 * writes the title and value texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyItem : BaseBehaviour
{

    public Image ui_ImageMoneyIcon;
    public Text ui_TextMoneyTitle;
    public Text ui_TextMoneyValue;

    public void init(string type, string value, string icon, string Tj)
    {
        AutoSetUIProperty(this);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ImageMoneyIcon, Tj, icon);
        ui_TextMoneyTitle.text = type;
        ui_TextMoneyValue.text = value;
    }

}
