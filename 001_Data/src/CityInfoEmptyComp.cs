/*
 * Placeholder slot for one city: it holds an empty transform and its CityTroopItem, under which
 * CityListComp mounts a detail panel.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class CityInfoEmptyComp : ComponentEx
{
    public Transform go;
    public CityTroopItem cityTroopItem;
    public void DoStart(GameObject curgo)
    {
        go = curgo.transform;
    }
    public void initData(CityTroopItem info)
    {
        cityTroopItem = info;
    }
    public void refresh()
    {

    }
}
