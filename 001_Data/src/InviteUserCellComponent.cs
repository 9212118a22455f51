/*
 * Fills one row of the invitable-player list with name, prestige, star name and distance from the
 * main city. Pressing the row's button sends an invite for that player. origin_Start forwards an
 * InviteUserItemInfo in its first argument to initData, which also greys out and disables the
 * button for players already marked as invited.
 */
using UnityEngine;
using Message;
using Data.Beans;
using UnityEngine.UI;

public class InviteUserCellComponent : ComponentEx
{

    public Text ui_UserName;
    public Text ui_shengwang;
    public Text ui_StarName;
    public Image ui_DisstanceBg;
    public Text ui_DisstanceTxt;
    public Button ui_InviteBtn;
    public Text ui_InviteBtnTxt;

    private InviteUserItemInfo info;

    public override void DoStart(GameObject go, params object[] param)
    {
        AutoSetGoProperty(this, go, param);
    }
    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0)
        {
            if (data[0] is InviteUserItemInfo)
            {
                InviteUserItemInfo tempInfo = data[0] as InviteUserItemInfo;
                initData(tempInfo);
            }

        }
    }
    public void initData(InviteUserItemInfo data)
    {
        info = data;
        ui_InviteBtnTxt.text = BeanFactory.getLanguageContent(20028);

        ui_UserName.text = info.userName;
        ui_shengwang.text = info.prestigeValue+ string.Empty;
        t_starDesBean starDesInfo = BeanFactory.getStarDesBean(info.starId);
        ui_StarName.text = starDesInfo == null?string.Empty:starDesInfo.name;
        // Earlier handlers are cleared before adding, so calling initData again on the same row
        // leaves only one invite handler.
        ui_InviteBtn.onClick.RemoveAllListeners();
        ui_InviteBtn.onClick.AddListener(onInviteClick);
        //流浪情况
        Message.City mainCity = SingletonEx<DataMgr>.Singleton.getMainCity();
        Vector2 selfStarInfo = new Vector2(info.point.x, info.point.y);
        Vector2 mainStarInfo = new Vector2(mainCity.coord.x, mainCity.coord.y);

        ToolsEx.setDesWithDistance(ui_DisstanceBg, ui_DisstanceTxt, info.starId, selfStarInfo, mainCity.starId, mainStarInfo);

        // The grey state is drawn on the button object's Image, fetched here or added if absent.
        Image tempImg = ui_InviteBtn.gameObject.getOrAddComponent<Image>();
        if (info.isInvited)
        {
            ToolsExEVDATO.ImageGreyToggle(tempImg, true);
            // Disabling the Button component blocks clicks while the grey image shows the state;
            // isInvited false restores both.
            ui_InviteBtn.enabled = false;
        }
        else
        {
            ToolsExEVDATO.ImageGreyToggle(tempImg, false);
            ui_InviteBtn.enabled = true;
        }
        
    }

    public void onInviteClick()
    {
        // Invites by userId with an empty name; the search box in UnionManagerView uses the other
        // form, id 0 plus a name.
        SingletonEx<UnionManagerCtr>.Singleton.reqInviteUserIntoUnion(info.userId, string.Empty);
    }

}
