/*
 * SureHintView fills a hint panel with two texts and an optional tip image. GiveUpTileView asks
 * the player to confirm giving up the tile at a coordinate, picking language texts by tile type.
 * Resource, BingZhan and both base types show a cloned hint panel as custom content, ShaoSuo and
 * BaoLei show plain text, and TaiKongYaoSai and YueQianZhan show nothing. Confirming sends a
 * give-up request for the stored coordinate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SureHintView : ComponentEx
{

    public Text ui_sureText;

    public Text ui_tipText;

    public Image ui_tipImage;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);

        go.SetActive(true);

    }

    public SureHintView updateData(string sureStr, string tipStr, string tipImageName = "chuzheng_tishi", bool isShow = true)
    {
        ui_sureText.text = sureStr;
        ui_tipText.text = tipStr;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_tipImage, tipImageName);
        isShowTipImage(isShow);

        return this;
    }

    public SureHintView isShowTipImage(bool isShow)
    {
        // SetActive is called only when the requested state differs from the current one.
        if (isShow != ui_tipImage.gameObject.activeSelf)
        {
            ui_tipImage.gameObject.SetActive(isShow);
        }
        return this;
    }
}

public class GiveUpTileView : ComponentEx
{
    private Vector2 coord;
    public GameObject go;
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        this.go = go;
        this.go.gameObject.SetActive(false);
    }

    public void giveUpTile(TileTypeEnum type, Vector2 coord)
    {
        // Stored so OkGiveUp, called later from the popup, knows which tile to give up.
        this.coord = coord;
        string sureStr = BeanFactory.getLanguageContent(10066);
        string tipStr = string.Empty;
        // Language entry 30024 is formatted with the coordinate, x as {0} and y as {1}.
        string sure = string.Format(BeanFactory.getLanguageContent(30024), coord.x, coord.y);
        switch (type)
        {
            case TileTypeEnum.res:
                tipStr = BeanFactory.getLanguageContent(30025);
                Transform customView = CreateHintConentViwe(sure, tipStr).transform;
                // OkGiveUp is the OK handler; cancel has no handler and only closes the popup.
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, customView, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
            case TileTypeEnum.TaiKongYaoSai:
                break;
            case TileTypeEnum.BingZhan:
                tipStr = BeanFactory.getLanguageContent(30026);
                Transform customView1 = CreateHintConentViwe(sure, tipStr).transform;
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, customView1, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
            case TileTypeEnum.ShaoSuo:
                tipStr = BeanFactory.getLanguageContent(30027);
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, tipStr, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
            case TileTypeEnum.BaoLei:
                tipStr = BeanFactory.getLanguageContent(30028);
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, tipStr, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
            case TileTypeEnum.YueQianZhan:
                break;
            case TileTypeEnum.ZhuJiDi:
                tipStr = BeanFactory.getLanguageContent(30025);
                Transform customView2 = CreateHintConentViwe(sure, tipStr).transform;
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, customView2, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
            case TileTypeEnum.FenJiDi:
                tipStr = BeanFactory.getLanguageContent(30025);
                Transform customView3 = CreateHintConentViwe(sure, tipStr).transform;
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(sureStr, customView3, PopupBtnType.DoubleBtn, null, OkGiveUp, null);
                break;
        }
    }

    public void OkGiveUp()
    {
        SingletonEx<CommonCtr>.Singleton.hidePopUpView(null);
        // Sends ReqGiveUpTile with false and the coordinate saved by giveUpTile.
        SingletonEx<RegionMapviewCtr>.Singleton.ReqGiveUpTile(false, coord);
    }

    public GameObject CreateHintConentViwe(string sureStr, string tipStr)
    {
        // Instantiate names the copy with a "(Clone)" suffix, so PopUpView.resetCustomView
        // destroys it instead of returning it to a parent.
        GameObject viwe = UnityEngine.Object.Instantiate(gameObject);
        SureHintView _SureHintView = new SureHintView();
        _SureHintView.DoStart(viwe);
        _SureHintView.updateData(sureStr, tipStr, "chuzheng_tishi", true);
        return viwe;
    }
}
