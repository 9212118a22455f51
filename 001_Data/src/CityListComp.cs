/*
 * Builds one collapsible list of cities that share a type. initData refreshes the header cell and
 * gives each city a placeholder, taken from the unUseEmp stack or newly created, parented under
 * the list panel. displayChild stacks the active children vertically and resizes both the panel
 * and the root to fit. Header clicks show or hide every child except the first, then ask
 * CityViewCtr to redraw. refreshWhenScroll mounts pooled CityInfoComp panels into visible
 * placeholders and returns panels from hidden ones. DoStart must run first, since it creates the
 * lists and the stack.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CityListComp : ComponentEx
{
    public Transform ui_CityCellPanel;
    public Transform ui_CityListViewPanel;
    GameObject curGo;
    List<CityInfoEmptyComp> emptyComList;
    List<CityTroopItem> curCityList;
    /// <summary>
    /// Pool of detached placeholders parked under ui_TempObj. popEmpty takes from it before
    /// creating a new one.
    /// </summary>
    public Stack<CityInfoEmptyComp> unUseEmp;

    public CityCellComp cityCellComp;
    Transform _cityInfoPanel;

    TileTypeEnum curCityType;

    public void DoStart(GameObject go, Transform CityInfoPanel)
    {
        AutoSetGoProperty(this, go);
        curGo = go;
        _cityInfoPanel = CityInfoPanel;
        curCityList = new List<CityTroopItem>();
        emptyComList = new List<CityInfoEmptyComp>();
        unUseEmp = new Stack<CityInfoEmptyComp>();
    }
    public void initData(List<CityTroopItem> cityList, TileTypeEnum cityType)
    {
        curCityList = cityList;
        curCityType = cityType;

        displayView();
        displayChild();
    }
    void displayView()
    {
        if (cityCellComp == null)
        {
            // The header is created once, but its handlers are reassigned on every initData.
            cityCellComp = new CityCellComp();
            cityCellComp.DoStart(ui_CityCellPanel.gameObject);
        }
        cityCellComp.initDate(curCityType, curCityList.Count);
        cityCellComp.handle = onDisplayCities;
        cityCellComp.handle2 = onCloseCities;


        // Every previous placeholder is recycled first. For example, reloading a 5-city list with
        // 3 cities reuses 3 of them and leaves 2 in the stack.
        for (int i = 0; i < emptyComList.Count; i++)
        {
            pushEmpty(emptyComList[i]);
        }
        emptyComList.Clear();

        for (int i = 0; i < curCityList.Count; i++)
        {
            CityInfoEmptyComp temp = popEmpty();
            temp.go.SetParent(ui_CityListViewPanel);
            // Appends the placeholder after the existing children, keeping city order.
            // displayCities treats child 0 as always visible.
            temp.go.SetSiblingIndex(ui_CityListViewPanel.childCount);
            temp.initData(curCityList[i]);
            emptyComList.Add(temp);
        }
    }

    public CityInfoEmptyComp popEmpty()
    {
        if (unUseEmp.Count > 0)
        {
            return unUseEmp.Pop();
        }
        CityInfoEmptyComp emptyComp = new CityInfoEmptyComp();
        emptyComp.DoStart(CreateEmptyObj());
        return emptyComp;
    }

    public void pushEmpty(CityInfoEmptyComp emptyComp)
    {
        unUseEmp.Push(emptyComp);
        removeEmptyChild(emptyComp);
        // The order matters: the slot is pooled, its mounted panels are returned, then it is moved
        // out of the list panel so layout skips it.
        emptyComp.go.SetParent(SingletonEx<CityViewCtr>.Singleton.view.ui_TempObj);
    }
    GameObject CreateEmptyObj()
    {
        GameObject obj = new GameObject();
        // New placeholders start inactive, so displayChild ignores them until a header click
        // activates them.
        obj.SetActive(false);
        obj.transform.SetParent(SingletonEx<CityViewCtr>.Singleton.view.ui_TempObj);
        // The top-center anchor and pivot make the y set by displayChild measure downward from the
        // parent's top. The size is copied from the detail panel so one CityInfoComp fits each
        // slot.
        obj.getOrAddComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
        obj.getOrAddComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
        obj.getOrAddComponent<RectTransform>().setPivot(new Vector2(0.5f, 1));
        obj.getOrAddComponent<RectTransform>().sizeDelta = _cityInfoPanel.rectTransform().sizeDelta;

        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        return obj;
    }
#region 显示child
    void displayChild()
    {
        // Example: active children of heights 80, 200 and 200 get y values of 0, -80 and -280, and
        // the panel height becomes 480. Inactive children are skipped.
        float spaceHeight = 0;
        for (int i = 0; i < ui_CityListViewPanel.childCount; i++)
        {
            if (ui_CityListViewPanel.GetChild(i).gameObject.activeSelf)
            {
                Vector3 temp = ui_CityListViewPanel.GetChild(i).gameObject.GetComponent<RectTransform>().localPosition;
                ui_CityListViewPanel.GetChild(i).localPosition = new Vector3(temp.x, -spaceHeight, temp.z);
                spaceHeight += ui_CityListViewPanel.GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta.y;
            }
        }
        ui_CityListViewPanel.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(ui_CityListViewPanel.gameObject.GetComponent<RectTransform>().sizeDelta.x, spaceHeight);
        // The root copies the list size, so its parent sees the current expanded or collapsed
        // height.
        curGo.GetComponent<RectTransform>().sizeDelta = ui_CityListViewPanel.gameObject.GetComponent<RectTransform>().sizeDelta;
    }
    #endregion

#region 点击城市种类按钮的回调函数
    void onDisplayCities()
    {
        displayCities(true);
    }

    void onCloseCities()
    {
        displayCities(false);
    }
    void displayCities(bool isDisplay)
    {
        for (int i = 0; i < ui_CityListViewPanel.childCount; i++)
        {
            // Child 0 is never toggled, so it stays shown while the list is collapsed.
            if (i > 0)
            {
                ui_CityListViewPanel.GetChild(i).gameObject.SetActive(isDisplay);
            }
        }
        displayChild();
        SingletonEx<CityViewCtr>.Singleton.reDisplayView();
    }
#endregion

    public void refreshWhenScroll()
    {
        if (curGo != null)
        {
            if (curGo.activeSelf)
            {
                foreach (CityInfoEmptyComp item in emptyComList)
                {
                    // activeInHierarchy is false for collapsed rows, so only shown rows get a
                    // detail panel.
                    if (item.go.gameObject.activeInHierarchy)
                    {
                        // A placeholder with no child has no panel yet, which keeps it to at most
                        // one.
                        if (item.go.childCount == 0)
                        {
                            CityInfoComp cic = SingletonEx<CityViewCtr>.Singleton.Model.popCityInfoCompComp(_cityInfoPanel.gameObject);
                            cic.curObj.transform.SetParent(item.go);
                            cic.curObj.transform.localScale = Vector3.one;
                            cic.curObj.transform.localPosition = Vector3.zero;
                            // The holder on the panel root lets removeEmptyChild recover the
                            // CityInfoComp from its transform.
                            cic.curObj.gameObject.getOrAddComponent<battleReportHolder>().item = cic;
                            cic.initData(item.cityTroopItem);
                        }
                    }
                    else
                    {
                        removeEmptyChild(item);
                    }
                }
            }
            else
            {
                // With the root inactive, every placeholder returns its panel.
                foreach (CityInfoEmptyComp item in emptyComList)
                {
                    removeEmptyChild(item);

                }
            }
        }
    }

    public void removeEmptyChild(CityInfoEmptyComp item)
    {
        // Each child's CityInfoComp is read from the holder attached at mount time and handed back
        // to CityViewCtr's pool. The placeholder itself stays where it is.
        for (int i = item.go.childCount - 1; i >= 0; i--)
        {
            Transform tran = item.go.GetChild(i);
            CityInfoComp cic = tran.gameObject.getOrAddComponent<battleReportHolder>().item as CityInfoComp;
            SingletonEx<CityViewCtr>.Singleton.Model.pushCityInfoCompComp(cic);
        }
    }
}
