/*
 * Fills one row of the relationship list from a RelationshipInfo. It shows the union name, level,
 * member count, prestige, relation and star name, and turns the union name into a link that opens
 * that union's main view through UnionWaijiaoCtr.openOtherUnionmain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;

public class WaijiaoCellComponet : ComponentEx
{
    public Text ui_UnionName;
    public Text ui_UnderLine;
    public Text ui_UnionLvel;
    public Text ui_UnionMember;
    public Text ui_StarName;
    public Text ui_Shengwang;
    public Text ui_RelationTxt;
    
	private RelationshipInfo _info;

    public void DoStart(GameObject go, RelationshipInfo data)
	{
		// This fills the ui_ fields and must run before the text assignments below.
		AutoSetGoProperty (this, go);

        this._info = data;

        ui_UnionName.text = data.unionName;
        ui_UnionLvel.text = data.level + "";
        // Members are shown as value over limit, e.g. 18 of 30 becomes "18/30".
        ui_UnionMember.text = data.member.value + "/" + data.member.limit;
        ui_Shengwang.text = data.shengwang + "";
        ui_RelationTxt.text = ToolsEx.getRelationStr(data.type);

        var starBean = BeanFactory.getStarDesBean(data.starId);

        // When no star entry is found, the star name text is left unchanged.
        if(starBean != null)
        {
            ui_StarName.text = starBean.name;
        }

        // A click on the name goes to onUnionNameClick.
        ToolsEx.CreateTxtLink(ui_UnionName, ui_UnderLine, onUnionNameClick);
    }

    public void onUnionNameClick()
    {
        // A click does nothing when no info is bound or the union id is 0 or below.
        if(_info != null && _info.unionId > 0)
        {
            SingletonEx<UnionWaijiaoCtr>.Singleton.openOtherUnionmain(_info.unionId);
        }
    }
}
