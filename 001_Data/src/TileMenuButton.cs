/*
 * Wraps a tile menu Button. origin_Start finds the Button on this object, its child "Text" label
 * and an optional "IconImage" child, and falls back to the button's own image for the icon.
 * setBtnId stores an id, and setBtnview casts that id to TileMenuButtonType and loads its button
 * config to set the label and sprite. The text and icon are only filled if origin_Start has
 * already found them; otherwise those steps are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class TileMenuButton : ComponentEx
{
    public TileMenuButtonType btnType;
    Button btn;
    public int btnId;
    public string btnStr;
    public t_battleButtonBean btnConfig;

    private Text btnText = null;
    private Image btnIcon = null;
    public Button Btn
    {
        get
        {
            return btn;
        }
    }
    public Text BtnText
    {
        get
        {
            return btnText;
        }
    }
    public Image BtnIcon
    {
        get
        {
            return btnIcon;
        }
    }

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Assumes a Button on this object; every later lookup goes through its transform.
        btn = gameObject.GetComponent<Button>();

        // init button text
        Transform txt_bg = btn.transform.FindChild("Text");
        if (txt_bg != null)
        {
            btnText = txt_bg.GetComponent<Text>();
        }
        else
        {
            // Without a "Text" child, btnText stays null and setBtnview skips setting the label.
            Debug.LogError("The button must have text as child");
        }

        // init button icon
        Transform icon_bg = btn.transform.FindChild("IconImage");
        if (icon_bg != null)
        {
            btnIcon = icon_bg.GetComponent<Image>();
        }
        else
        {
            // No "IconImage" child, so the sprite goes onto the button's own background image.
            btnIcon = btn.image;
        }
    }

    public void setBtnId(int id)
    {
        this.btnId = id;
        setBtnview(this.btnId);
    }
    public void setBtnview(int id)
    {
        // The cast is not checked, so an id with no matching enum member is still stored as
        // btnType.
        this.btnType = (TileMenuButtonType)id;
        this.btnConfig = BeanFactory.getTileMenuButton(id);

        if (this.btnConfig != null)
        {
            this.btnStr = this.btnConfig.name;
            if (BtnText != null)
            {
                BtnText.text = this.btnStr;
            }
            if (this.BtnIcon != null)
            {
                Res.Singleton.SetImageSprite(this.BtnIcon, this.btnConfig.pic);
            }
        }
        else {
            // With no config for this id, the label and icon keep whatever they showed before.
            Debug.LogError("btnConfig != null && BtnText != null");
        }
    }
}
