/*
 * A toggleable row in a territory list shows a tile type's name, the level for most types, and how
 * many tiles of it there are in yellow. Its selection mark is saved in LocalPlayerPrefs as a JSON
 * list of selected mapTileType ints, keyed by the user id. DoStart reads that list for the initial
 * state. onSelect flips the state, writes the list back and asks PersonalInfoCtr to refresh the
 * territory view. refreshCell sets the state without saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;
using DG.Tweening;

public class TongjiComp : ComponentEx
{
    public Text ui_LingdiName;
    public Transform ui_SelectIcon;

    Button curButton;
    bool isSelect;
    public mapTileType curType;

    /// <summary>
    /// tileList must be non-empty; the name and level come from its first element.
    /// </summary>
    public void DoStart(GameObject go, mapTileType tileType, List<MapTileInfo> tileList)
    {
        this.AutoSetGoProperty(this, go);
        curType = tileType;
        t_landNameBean tileNameBean = BeanFactory.getLandNameBeanById((ushort)tileList[0].elementType);
        // These five types show the count without a level.
        if(tileType == mapTileType.fencheng ||
           tileType == mapTileType.chengqu ||
           tileType == mapTileType.baolei ||
           tileType == mapTileType.bingzhan ||
           tileType == mapTileType.shaosuo)
        {
            ui_LingdiName.text = tileNameBean.name;
            ui_LingdiName.text += "  <color=#FFD964>";
            ui_LingdiName.text += tileList.Count;
            ui_LingdiName.text += "</color>";
        }
        else
        {
            ui_LingdiName.text = tileNameBean.name;
            ui_LingdiName.text += "Lv." + tileNameBean.level;
            ui_LingdiName.text += "  <color=#FFD964>";
            ui_LingdiName.text += tileList.Count;
            ui_LingdiName.text += "</color>";
        }
        
        selectTileTypeList myList = new selectTileTypeList();
        // With no saved list yet, every type counts as selected.
        if (!LocalPlayerPrefs.HasKey(SingletonEx<DataMgr>.Singleton.user.userId.ToString()))
        {
            isSelect = true;
        }
        else
        {
            string jsonString = LocalPlayerPrefs.GetString(SingletonEx<DataMgr>.Singleton.user.userId.ToString(), string.Empty);
            myList = JsonUtility.FromJson<selectTileTypeList>(jsonString);
            if (myList.list.Contains((int)tileType))
            {
                isSelect = true;
            }
            else
            {
                isSelect = false;
            }
        }
        ui_SelectIcon.gameObject.SetActive(isSelect);

        // getOrAddComponent makes the row clickable even without a Button; old listeners are
        // cleared so repeated DoStart calls add only one.
        curButton = go.getOrAddComponent<Button>();
        curButton.onClick.RemoveAllListeners();
        curButton.onClick.AddListener(onSelect);
    }

    /// <summary>
    /// Changes only the mark; nothing is written to LocalPlayerPrefs.
    /// </summary>
    public void refreshCell(bool isSel)
    {
        isSelect = isSel;
        ui_SelectIcon.gameObject.SetActive(isSelect);
    }

    void onSelect()
    {
        isSelect = !isSelect;
        ui_SelectIcon.gameObject.SetActive(isSelect);

        selectTileTypeList myList = new selectTileTypeList();
        if(!LocalPlayerPrefs.HasKey(SingletonEx<DataMgr>.Singleton.user.userId.ToString()))
        {
            // With no saved list, all types were selected, so every enum value is stored except
            // this one when it was just turned off, e.g. 6 types store 5.
            foreach (mapTileType t in System.Enum.GetValues(typeof(mapTileType)))
            {
                if (t != curType || isSelect)
                {
                    myList.list.Add((int)t);
                }
            }
            string json = JsonUtility.ToJson(myList);
            LocalPlayerPrefs.SetString(SingletonEx<DataMgr>.Singleton.user.userId.ToString(), json);
        }
        else
        {
            string jsonString = LocalPlayerPrefs.GetString(SingletonEx<DataMgr>.Singleton.user.userId.ToString(), string.Empty);
            myList = JsonUtility.FromJson<selectTileTypeList>(jsonString);
            // Otherwise the saved list gains or loses just this type.
            if(isSelect)
            {
                myList.list.Add((int)curType);
            }
            else
            {
                myList.list.Remove((int)curType);
            }
            string json2 = JsonUtility.ToJson(myList);
            LocalPlayerPrefs.SetString(SingletonEx<DataMgr>.Singleton.user.userId.ToString(), json2);
        }

        // Runs after saving so the refresh reads the updated selection.
        SingletonEx<PersonalInfoCtr>.Singleton.refreshTerritory();
    }
}
