/*
 * Fills one troop row of the swap screen. Given a 1-based index and a troop, it shows either a
 * locked placeholder (for a null troop) or the troop's status, cost, soldiers, siege and speed
 * plus three hero slots. DoStart binds the UI fields, sets the shared icons and builds the hero
 * slots from the ui_HeroItem template into ui_HeroContent, keeping them in heroList in slot order.
 * refreshCell reuses those slots, pushing a new troop's heroes 1, 2 and 3 into entries 0, 1 and 2,
 * so it must follow a DoStart that received a troop.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class BuduiHuahuanCellComp : ComponentEx
{
    
    public Image ui_IndexBg;
    
    public Text ui_IndexText;
    
    public Transform ui_NotroopPanel;

    public Text ui_TroopIndex;

    public Text ui_LockDes;

    public Transform ui_TroopInfo;

    public Text ui_TroopStatusText;

    public Text ui_CostText;

    public Text ui_BingliText;

    public Text ui_SuduText;

    public Text ui_GongchengText;

    public Transform ui_HeroItem;

    public Transform ui_HeroContent;

    public Image ui_BingliImage;

    public Image ui_SuduImage;

    public Image ui_GongchengImage;

    /// <summary>
    /// Slot components in slot order; the list is created empty in DoStart and filled only for a
    /// non-null troop, so a locked row keeps it empty.
    /// </summary>
    public List<BuduiHuhuanHeroComp> heroList; 
    public TroopItem curTroopInfo;

    public BuduiHuahuanCellComp()
	{
	}

    public void DoStart(GameObject go,int curIndex , TroopItem troopInfo)
    {
        this.AutoSetGoProperty(this, go);
        heroList = new List<BuduiHuhuanHeroComp>();
        ui_IndexText.text = curIndex.ToString();
        // The row background sprite is chosen by index, e.g. index 2 loads "budui_2".
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IndexBg, "budui_" + curIndex);
        curTroopInfo = troopInfo;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_BingliImage, "hero_bingli");
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SuduImage, BeanFactory.getIconNameBeanById(51).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GongchengImage, BeanFactory.getIconNameBeanById(50).pic);

        // A null troop renders the locked panel, and both lock texts insert the row index between
        // language entries.
        if (troopInfo == null)
        {
            ui_NotroopPanel.gameObject.SetActive(true);
            ui_TroopInfo.gameObject.SetActive(false);
            ui_TroopIndex.text = BeanFactory.getLanguageContent(10070) + curIndex;
            ui_LockDes.text = BeanFactory.getLanguageContent(20005)+ curIndex + BeanFactory.getLanguageContent(20006);
        }
        else
        {
            HeroStatusType status = troopInfo.getStatus(TroopStatusDisplayType.birthplace);
            ui_NotroopPanel.gameObject.SetActive(false);
            ui_TroopInfo.gameObject.SetActive(true);
            displayView(troopInfo);

            //移除所有曾经生成的英雄对象
            for (int i = 0; i < ui_HeroContent.childCount; i--, i++)
            {
                // The loop header decrements and then increments i, leaving it at 0, so each pass
                // destroys the current first child; DestroyImmediate removes it at once, so
                // childCount drops and the loop ends when the container is empty.
                GameObject.DestroyImmediate(ui_HeroContent.GetChild(i).gameObject);
            }
            heroList.Clear();
            // Exactly three hero slots are built, and slot i+1 gets troop hero i+1 together with
            // the army uid, city id and row index.
            for (int i = 0; i < 3; i++)
            {
                GameObject h = (GameObject)UnityEngine.Object.Instantiate(ui_HeroItem.gameObject);
                h.SetActive(true);
                h.transform.SetParent(ui_HeroContent); //设置父物体
                //新生成的UI 参数设置
                h.transform.localScale = Vector3.one;
                // Scale and position are reset after SetParent so each clone starts at unit scale
                // at the container's origin.
                h.transform.localPosition = Vector3.zero;
                BuduiHuhuanHeroComp cell = new BuduiHuhuanHeroComp();
                if (i == 0) cell.DoStart(h, i + 1, troopInfo.getHero(1), troopInfo.army.uid, troopInfo.cityId, curIndex,troopInfo);
                if (i == 1) cell.DoStart(h, i + 1, troopInfo.getHero(2), troopInfo.army.uid, troopInfo.cityId, curIndex, troopInfo);
                if (i == 2) cell.DoStart(h, i + 1, troopInfo.getHero(3), troopInfo.army.uid, troopInfo.cityId, curIndex, troopInfo);
                heroList.Add(cell);
            }
        }
    }

    public void refreshCell(TroopItem troopInfo)
    {
        curTroopInfo = troopInfo;
        displayView(troopInfo);
        // Entry i receives hero i+1, matching the order in which DoStart built the slots; a row
        // started without a troop has no entries to update.
        for (int i = 0; i < heroList.Count;i++)
        {
            if(i == 0) heroList[i].refreshView(troopInfo.getHero(1), troopInfo.army.uid, troopInfo.cityId, troopInfo);
            if (i == 1) heroList[i].refreshView(troopInfo.getHero(2), troopInfo.army.uid, troopInfo.cityId, troopInfo);
            if (i == 2) heroList[i].refreshView(troopInfo.getHero(3), troopInfo.army.uid, troopInfo.cityId, troopInfo);
        }
    }

    private void displayView(TroopItem troopInfo)
    {
        ui_TroopStatusText.text = troopInfo.statusText(TroopStatusDisplayType.birthplace);
        // The cost limit and the march speed bonus come from the city buff of the troop's city,
        // not from the troop.
        CityBuff cityInfo = SingletonEx<DataMgr>.Singleton.getCityBuff(troopInfo.cityId);
        // Rich text shows the used cost in white against the city limit, e.g. "COST
        // <color=#ffffff>7</color>/12".
        ui_CostText.text = "COST  <color=#ffffff>" + troopInfo.costNum + "</color>/" + cityInfo.cost;
        ui_BingliText.text = troopInfo.totalSoldier + "";
        ui_GongchengText.text = troopInfo.totalSiege + "";
        // The numeric addition is evaluated before the empty string is appended, so a speed of 10
        // plus a city bonus of 2 shows as 12.
        ui_SuduText.text = troopInfo.minSpeed + cityInfo.marchSpeed + "";
    }
}
