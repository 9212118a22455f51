/*
 * Fills one row of a union-invitation list from an InviteUnionItemInfo and wires its two buttons
 * to answer that invitation. DoStart binds the UI fields from the GameObject, copies name, leader,
 * level and prestige into the texts, and looks up the star name in the bean table. Agree and
 * reject both send reqUserAgreeUnion with the row's union id and a true or false flag, and agree
 * also passes closeViewAndOpenMian as a callback.
 */
using Message;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class InviteUnionCellComponent : ComponentEx
{
    public Text ui_UnionName;

    public Text ui_UnionLeader;

    public Text ui_UnionLvel;

    public Text ui_StarName;

    public Text ui_shengwang;

    public Button ui_AgreeBtn;

    public Button ui_RejectBtn;

    InviteUnionItemInfo info;

    public void DoStart(GameObject go, InviteUnionItemInfo data)
    {
        this.AutoSetGoProperty(this, go);

        info = data;
        ui_UnionName.text = info.unionName;
        ui_UnionLeader.text = info.leaderName;
        ui_UnionLvel.text = info.level + "";
        ui_shengwang.text = info.prestigeValue + "";

        t_starDesBean tme = BeanFactory.getStarDesBean(info.starId);
        // Cleared first so a star id with no bean leaves the label empty.
        ui_StarName.text = string.Empty;
        if (tme != null)
        {
            ui_StarName.text = tme.name;
        }

        ui_AgreeBtn.onClick.AddListener(agreeJoin);
        ui_RejectBtn.onClick.AddListener(rejectJoin);
    }

    /// <summary>
    /// 拒绝加入联盟
    /// </summary>
    public void rejectJoin()
    {
        SingletonEx<JoinUnionCtr>.Singleton.reqUserAgreeUnion(info.unionId, false);
    }

    /// <summary>
    /// 接受联盟
    /// </summary>
    public void agreeJoin()
    {
        // A positive union id means the player is already in a union, so accepting is refused with
        // a single-button notice and no request is sent.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20019), PopupBtnType.SingleBtn);
            return;
        }
        SingletonEx<JoinUnionCtr>.Singleton.reqUserAgreeUnion(info.unionId, true, SingletonEx<JoinUnionCtr>.Singleton.closeViewAndOpenMian);
    }
}
