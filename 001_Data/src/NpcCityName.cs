/*
 * Drives the label button of one NPC city in the star map list. It shows the city name and level,
 * reports taps to SatelliteMapsCtr with the city row and its list index, and recolors the name by
 * ownership from the current model. The selection highlight swaps the button's background sprite
 * and is set from outside through refreshCitySelectStatus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class NpcCityName : ComponentEx
{
    public Text ui_CityName;
    GameObject curGo;
    public t_npcCityInfoBean curBean;
    int curTaskIndex;
    public NpcCityName() : base()
    {
    }

    public void DoStart(GameObject go, t_npcCityInfoBean bean,int idx)
    {
        this.AutoSetGoProperty(this, go);

        // For example, a city named Alpha at level 3 shows "Alpha Lv3".
        ui_CityName.text = bean.name + " Lv" + bean.level;
        curGo = go;
        curBean = bean;
        curTaskIndex = idx;
        // Removing before adding keeps a single listener when DoStart runs again on a reused
        // object.
        curGo.GetComponent<Button>().onClick.RemoveListener(selectTask);
        curGo.GetComponent<Button>().onClick.AddListener(selectTask);
    }

    public void refreshNpcStatus() {
        // starId is a comma-separated string, and only its first entry is used as the star;
        // Convert.ToInt32 throws if that entry is not a number. The markers come from the
        // controller's current model, so colors reflect the last ResMoonMap reply.
        List<MapPosData> tempList=SingletonEx<SatelliteMapsCtr>.Singleton.Model.getMapPos(Convert.ToInt32(curBean.starId.split(',')[0]));
        for (int i = 0; i < tempList.Count; i++)
        {
            MapPosData bean = tempList[i];
            // Markers without a bean are skipped. The first marker with the same t_id decides the
            // color and ends the search; if none matches, the color is left as it was.
            if (bean.bean!=null&& curBean.t_id== bean.bean.t_id)
            {
                if (bean.bType== EnumBelongType.friend)
                {
                    ui_CityName.color = new Color32(50, 255, 254, 255);
                }
                else if(bean.bType == EnumBelongType.enemy){
                    ui_CityName.color = new Color32(255, 7, 7, 255);
                }
                else{
                    ui_CityName.color = Color.white;
                }
                break;
            }
        }
    }

    private void selectTask() {
        SingletonEx<SatelliteMapsCtr>.Singleton.selectCurCity(curBean,curTaskIndex);
    }

    public void refreshCitySelectStatus(bool isSelect) {
        // Guards against a call before DoStart has stored the object.
        if (curGo==null)
        {
            return;
        }
        if (isSelect)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), "ditu_xuanxiangxuanzhong");
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), "ditu_xuanxiang");
        }
    }
}
