/*
 * Builds the troop rows of the swap screen for the city currently selected in ArmyConfigCtr's
 * model. It finds that city's troops in a freshly built CityTroopGroup and clears old rows from
 * the container. It then instantiates one row per troop from the ui_TroopCell template. Each row
 * is registered in the controller view's buduiHuhuanCellList so later refreshes can reach it.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;


public class BuduiHuHuanComponent : ComponentEx
{

    public Transform ui_ConfigurateTroopsContent;

    public Transform ui_TroopCell;

    public BuduiHuHuanComponent()
    {
    }

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);

        // The group is scanned for the current city; if several entries match, the last one wins,
        // and if none matches, the list stays empty and no rows are built.
        CityTroopGroup group = new CityTroopGroup(-1);
        List<TroopItem> troopList = new List<TroopItem>();
        for (int i = 0; i < group.cityTroop.Count; i++)
        {
            CityTroopItem men = group.cityTroop[i];
            if (SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity == men.city)
            {
                troopList = men.troops;
            }
        }
        //移除所有曾经生成的兵种对象
        for (int i = 0; i < ui_ConfigurateTroopsContent.childCount;i--,i++)
        {
            // The increment clause keeps i at 0, so each pass destroys the current first child
            // until DestroyImmediate has emptied the container.
            GameObject.DestroyImmediate(ui_ConfigurateTroopsContent.GetChild(i).gameObject);
        }
        // The list is cleared together with the GameObjects, so it never holds rows that were just
        // destroyed.
        SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList.Clear();
        for (int i = 0; i < troopList.Count; i++)
        {
            GameObject h = (GameObject)UnityEngine.Object.Instantiate(ui_TroopCell.gameObject);
            h.SetActive(true);
            h.transform.SetParent(ui_ConfigurateTroopsContent); //设置父物体
            //新生成的UI 参数设置
            h.transform.localScale = Vector3.one;
            h.transform.localPosition = Vector3.zero;
            BuduiHuahuanCellComp cell = new BuduiHuahuanCellComp();

            int curTroopMax = SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.uId).troopsCount;

            // Rows past the city's troop count get a null troop and render locked; with a limit of
            // 3 and 5 troops, rows 1 to 3 show troops and rows 4 and 5 show the lock panel.
            if (i <= curTroopMax - 1)
            {
                cell.DoStart(h, (i+1),troopList[i]);
            }
            else
            {
                cell.DoStart(h, (i + 1), null);
            }
            SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList.Add(cell);
        }
    }
}
