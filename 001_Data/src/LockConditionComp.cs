/*
 * Shows one unlock requirement and resizes its button to fit the text. For each building already
 * in the current city that shares the requirement's id group, it recolors the text and adds a
 * click handler when the existing id is lower, or removes the handler otherwise. The handler asks
 * BuildingInfoCtr to move to the required building.
 */
using UnityEngine.UI;
using UnityEngine;
using Message;
using Data.Beans;
using System.Collections.Generic;

public class LockConditionComp : ComponentEx
{
    public Text ui_lockConditionText;

    private GameObject curGo;
	private t_buildingBean curBean;

    public void DoStart(GameObject go,t_buildingBean bean)
    {
        AutoSetGoProperty(this, go);
        curGo = go;
		curBean = bean;

        List<Building> existBuildingList = SingletonEx<DataMgr>.Singleton.getCityById(SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId).buildingList;

		//检测前置建筑是否达到条件
		for (int i = 0; i < existBuildingList.Count; i++)
		{
            Building exitstBuilding = existBuildingList[i];
             // Integer division groups ids by hundreds: 1203 and 1205 both give 12, so they count
             // as the same group.
             if (exitstBuilding.cId / 100 == bean.t_id / 100)
            {
				if (exitstBuilding.cId < bean.t_id)
				{
					ui_lockConditionText.color = new Color(1f, 0.02745098f, 0.02745098f);
                    curGo.GetComponent<Button>().onClick.AddListener(onSkipTobuilding);
				}
				else
				{
                    curGo.GetComponent<Button>().onClick.RemoveListener(onSkipTobuilding);

				}
            }
		}

        string text = bean.name + " Lv."+ bean.level;
        // Appends with +=, so any text already in the field stays in front of the name and level.
        ui_lockConditionText.text += text;
        ZUITools.FixTextBoundsToItsContent(ui_lockConditionText, true, false);
		// The button takes the fitted text size so its clickable area matches the label.
		curGo.GetComponent<RectTransform>().sizeDelta = ui_lockConditionText.GetComponent<RectTransform>().sizeDelta;


	}
	private void onSkipTobuilding()
	{
        SingletonEx<BuildingInfoCtr>.Singleton.moveToConditionBuilding(curBean.t_id);
	}
}
