/*
 * Wraps one hero position inside a troop row. It records the 1-based position and hero data, sets
 * the position marker sprite and hands everything to a HuhuanHeroInfoComp bound to ui_HeorInfo.
 * refreshView only forwards new data to that child, so it needs DoStart to have run first.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;

public class BuduiHuhuanHeroComp : ComponentEx
{
    
    public Transform ui_HeorInfo;

    public Image ui_weizhiImage;

    HuhuanHeroInfoComp heroInfoComp;

    public int pos;

    public c_HeroData curData;

    public BuduiHuhuanHeroComp()
    {
    }

    public void DoStart(GameObject go,int heroIndex,c_HeroData heroSquadData,int armyId,int cityId,int curTroopIndex, TroopItem troopItem)
    {
        this.AutoSetGoProperty(this, go);
        pos = heroIndex;
        curData = heroSquadData;
        heroInfoComp = new HuhuanHeroInfoComp();

        // Positions 1, 2 and 3 map to the marker sprites in reverse numbering; any other position
        // leaves the image unchanged.
        if (pos == 1)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_weizhiImage, "chuzheng_weizhitubiao3");
        }
        else if (pos == 2)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_weizhiImage, "chuzheng_weizhitubiao2");
        }
        else if (pos == 3)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_weizhiImage, "chuzheng_weizhitubiao1");
        }

        heroInfoComp.DoStart(ui_HeorInfo.gameObject, heroIndex, heroSquadData, armyId, cityId, curTroopIndex, troopItem);

    }

    public void refreshView(c_HeroData heroSquadData, int armyId, int cityId, TroopItem troopInfo)
    {
        curData = heroSquadData;
        heroInfoComp.refreshView(heroSquadData, armyId, cityId, troopInfo);
    }
}
