/*
 * Fills one row of the joinable-union list and handles its join button. origin_Start passes the
 * first parameter to initData when it is a UnionItemInfo. initData resets the button, tip and
 * listeners first so a refill keeps nothing from earlier data. It then shows name, level, member
 * count, star name and distance from the player's main city, and greys the button for unions
 * already applied to. applyUnionWithID checks membership and cooldown before sending the
 * application.
 */
using System;
using Message;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class UnionCellComponet : ComponentEx
{
    public Text ui_UnionName;

    public Text ui_UnionLvel;

    public Text ui_UnionMember;

    public Text ui_StarName;

    public Image ui_DistanceBg;

    public Text ui_Distance;

    public Button ui_JoinBtn;

    public Text ui_JoinBtnTxt;

    public Image ui_TipImage;

    public Image ui_LunxianIcon;//轮显
    UnionItemInfo info;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0 && data[0] is UnionItemInfo)
        {
            UnionItemInfo info = data[0] as UnionItemInfo;
            initData(info);
        }

    }

    public void initData(UnionItemInfo data)
    {
        ui_TipImage.gameObject.SetActive(false);
        Image img = ui_JoinBtn.gameObject.getOrAddComponent<Image>();
        ToolsExEVDATO.ImageGreyToggle(img, false);
        // Re-enables and un-greys the button before the applied check, because the cell may have
        // been greyed for earlier data.
        ui_JoinBtn.enabled = true;
        ui_JoinBtn.onClick.RemoveAllListeners();

        info = data;
        ui_UnionName.text = data.unionName;
        ui_UnionLvel.text = data.level + "";
        // Shown as current/limit, for example 12/30.
        ui_UnionMember.text = data.member.value + "/" + data.member.limit;

        ui_JoinBtnTxt.text = BeanFactory.getLanguageContent(20050);

        t_starDesBean tme = BeanFactory.getStarDesBean(data.starId);
        ui_StarName.text = tme == null ? string.Empty : tme.name;
        City city = SingletonEx<DataMgr>.Singleton.getMainCity();
        Vector2 starCoord = new Vector2(data.point.x, data.point.y);
        Vector2 cityCoord = new Vector2(city.coord.x, city.coord.y);
        // The star and main-city coordinates, with their star ids, go to setDesWithDistance, which
        // writes the distance widgets.
        ToolsEx.setDesWithDistance(ui_DistanceBg, ui_Distance, data.starId, starCoord, city.starId, cityCoord);


        if (data.isApplied)
        {
            ToolsExEVDATO.ImageGreyToggle(img, true);
            ui_JoinBtn.enabled = false;
            ui_JoinBtnTxt.text = BeanFactory.getLanguageContent(20284);
        }
        else if (!SingletonEx<JoinUnionCtr>.Singleton.Model.isShowTip)
        {
            // The flag lives on JoinUnionCtr's shared model, so only the first non-applied cell
            // drawn while it is false gets the shining tip.
            SingletonEx<JoinUnionCtr>.Singleton.Model.isShowTip = true;
            ui_TipImage.gameObject.SetActive(true);
            GuideNotice noticeEffect =   ui_TipImage.gameObject.getOrAddComponent<GuideNotice>();
            noticeEffect.Type =  GuideNotice.NoticeType.Shine;
        }

        ui_JoinBtn.onClick.AddListener(applyUnionWithID);

        ui_LunxianIcon.gameObject.SetActive(info.isOccupied);    //轮显
    }

    /// <summary>
    /// 申请加盟
    /// </summary>
    void applyUnionWithID()
    {
        // Clicking removes the tip and its GuideNotice so the shine stops.
        if (ui_TipImage.gameObject.activeSelf)
        {
            ui_TipImage.gameObject.SetActive(false);
            ui_TipImage.gameObject.removeComponent<GuideNotice>();
        }

        // Membership is checked before the cooldown. Either one shows a single-button notice and
        // sends nothing.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20019), PopupBtnType.SingleBtn);
            return;
        }
        else if (ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.myUnion.cdRemainTime) > 0)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(1060), PopupBtnType.SingleBtn);
            return;
        }
        if (info != null)
        {
            SingletonEx<JoinUnionCtr>.Singleton.reqApplyIntoUnion(info.unionId, string.Empty);
        }


    }
}
