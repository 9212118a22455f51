/*
 * Fills one row of the union application list with an applicant's name, prestige, star name and
 * distance from the player's main city. It also turns the row's two buttons into accept and reject
 * requests. Data arrives through origin_Start, which passes its first argument to initData only
 * when that argument is an ApplyUserItemInfo. Both buttons then send the stored applicant's userId
 * to UnionManagerCtr.
 */
using UnityEngine;
using Message;
using Data.Beans;
using UnityEngine.UI;

public class ApplyUserCellComponent : ComponentEx
{
    public Text ui_UserName;
    public Text ui_shengwang;
    public Text ui_StarName;
    public Image ui_DisstanceBg;
    public Text ui_DisstanceTxt;
    public Button ui_AgreeBtn;
    public Button ui_RejectBtn;
    public Text ui_AgreeBtnTxt;
    public Text ui_RejectBtnTxt;

    /// <summary>
    /// Set by initData; both button handlers read its userId, so they rely on initData having run
    /// first.
    /// </summary>
    private ApplyUserItemInfo info;
    public override void DoStart(GameObject go, params object[] param)
    {
        AutoSetGoProperty(this, go, param);
    }
    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0)
        {
            if (data[0] is ApplyUserItemInfo)
            {
                ApplyUserItemInfo tempInfo = data[0] as ApplyUserItemInfo;
                initData(tempInfo);
            }

        }
    }
    public void initData(ApplyUserItemInfo data)
    {
        info = data;
        ui_AgreeBtnTxt.text = BeanFactory.getLanguageContent(20084);
        ui_RejectBtnTxt.text = BeanFactory.getLanguageContent(20052);

        ui_UserName.text = info.userName;
        ui_shengwang.text = info.prestigeValue+string.Empty;

        // Cleared first so that a starId with no star description shows blank rather than whatever
        // text the label held before.
        ui_StarName.text = string.Empty;
        t_starDesBean starDesInfo = BeanFactory.getStarDesBean(info.starId);
        if (starDesInfo != null)
        {
            ui_StarName.text = starDesInfo.name;
        }
        //流浪情况
        Message.City mainCity = SingletonEx<DataMgr>.Singleton.getMainCity();
        Vector2 selfStarInfo = new Vector2(info.point.x, info.point.y);
        Vector2 mainStarInfo = new Vector2(mainCity.coord.x, mainCity.coord.y);

        // The applicant's point and the main city's coord are copied into Vector2 values only to
        // pass their x and y to ToolsEx.setDesWithDistance along with each side's star id.
        ToolsEx.setDesWithDistance(ui_DisstanceBg, ui_DisstanceTxt, info.starId, selfStarInfo, mainCity.starId, mainStarInfo);

        ui_AgreeBtn.onClick.AddListener(agreeApply);
        ui_RejectBtn.onClick.AddListener(rejectApply);
    }

    /// <summary>
    /// Reject and agree differ only in the isAgree flag sent with this row's userId.
    /// </summary>
    public void rejectApply()
    {
        SingletonEx<UnionManagerCtr>.Singleton.reqAgreeUserIntoUnion(info.userId, false);
    }

    public void agreeApply()
    {
        SingletonEx<UnionManagerCtr>.Singleton.reqAgreeUserIntoUnion(info.userId,true);
    }
}
