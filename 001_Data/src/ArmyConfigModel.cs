/*
 * Holds the army screen's selection state: the current city, its troop list and the chosen index
 * into that list, which ArmyConfigCtr reads when placing heroes.
 */
using Message;
using System.Collections.Generic;

public class ArmyConfigModel
{
    /// <summary>
    /// 上一次部队配置所选择城市的招募中的军队index(和出征中的部队的ui位置一致)，
    /// 操作流程的中间以及操作完成之后，切换前后的军队index将会改变。
    /// </summary>
    public int CurIndex;

    public List<TroopItem> curCityTroops;

    public City curCity;

    public bool isShowHeroList;  //是否显示上阵武将列表 默认英雄面板

    /// <summary>
    /// Returns the index in curCityTroops of the entry with a matching army uid, or -1 when the
    /// list is null, empty or has no match.
    /// </summary>
    public int getIndexByArmy(Army army)
    {
        int index = -1;
        if (curCityTroops != null && curCityTroops.Count > 0)
        {
            for (int i = 0; i < curCityTroops.Count; i++)
            {
                TroopItem info = curCityTroops[i];
                if (info.army.uid == army.uid)
                {
                    index = i;
                    break;
                }
            }
        }
        return index;
    }
}
