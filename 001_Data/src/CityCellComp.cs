/*
 * Drives a toggle header cell for one city type. DoStart binds the button to displayCity, and
 * initDate fills the label with the type's localized name, an optional count suffix and an icon.
 * Each click flips isDisplay, rotates the button, and calls handle when opening or handle2 when
 * closing. The button is disabled for the 0.5 s turn and re-enabled by a delayed callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Data;
using ProtoBuf;
using Message;

public class CityCellComp : ComponentEx
{
    public Button ui_Button;
    public Text ui_CityTypeText;
    public Image ui_CityIcon;
    public UnityEngine.Events.UnityAction handle;
    public UnityEngine.Events.UnityAction handle2;
    bool isDisplay;
    long btnEnable;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
        // Clearing listeners first stops a repeated DoStart from stacking several displayCity
        // handlers, which would toggle more than once per click.
        ui_Button.onClick.RemoveAllListeners();
        ui_Button.onClick.AddListener(displayCity);
    }

    public void initDate(TileTypeEnum cityType, int cityCount = 0)
    {
        int city = 0;
        int icon = 0;
        // Only these five types set ids, so any other type leaves both at 0. ZhuJiDi sets only the
        // text id, so its icon stays 0.
        if (cityType == TileTypeEnum.ZhuJiDi)
        {
            city = 10216;
        }
        else if (cityType == TileTypeEnum.FenJiDi)
        {
            city = 10217;
            icon = 57;
        }
        else if (cityType == TileTypeEnum.BingZhan)
        {
            city = 10218;
            icon = 58;
        }
        else if (cityType == TileTypeEnum.ShaoSuo)
        {
            city = 10219;
            icon = 59;
        }
        else if (cityType == TileTypeEnum.BaoLei)
        {
            city = 10220;
            icon = 60;
        }
        // With cityCount 3 this appends a white rich-text " 【3】". A count of 0 or less appends
        // nothing.
        string ccount = cityCount <= 0 ? string.Empty : " <color=#FFFFFF>【" + cityCount + "】</color>";
        ui_CityTypeText.text = BeanFactory.getLanguageContent(city) + ccount;

        t_iconListBean icb = BeanFactory.getIconNameBeanById(icon);
        // When no bean is found, the sprite is left as it was.
        if (icb != null)
        {
            Res.Singleton.SetImageSprite(ui_CityIcon, icb.pic);
        }
    }

    public void displayCity()
    {
        isDisplay = !isDisplay;
        // Blocking clicks during the 0.5 s rotation keeps isDisplay from flipping again
        // mid-animation.
        ui_Button.enabled = false;
        if (isDisplay)
        {
            iTween.RotateBy(ui_Button.gameObject, new Vector3(0, 0, -0.5f), 0.5f);
            if (handle != null)
            {
                handle();
            }
        }
        else
        {
            iTween.RotateBy(ui_Button.gameObject, new Vector3(0, 0, 0.5f), 0.5f);
            if (handle2 != null)
            {
                handle2();
            }
        }
        // The delay matches the tween length. The callback re-enables the button, then stops its
        // own coroutine through the id stored in btnEnable.
        btnEnable = CoroutineManager.Singleton.delayedCall(0.5f, () =>
        {
            ui_Button.enabled = true;
            CoroutineManager.Singleton.stopCoroutine(btnEnable);
        }
        );
    }

}
