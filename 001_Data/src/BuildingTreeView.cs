/*
 * Builds and drives a building tree screen for the player's cities. BuildingTreeView shows a strip
 * of city buttons (BaseCellComp) and, for the selected city, one cell per building, which it
 * rebuilds whenever the selected city changes. BuildingTreeCtr holds the view and a lazily created
 * BuildingTreeModel that stores the selected city, its index and its sorted building list. A build
 * event (id 101329) updates the model and then refreshes every cell. Buildings are matched
 * throughout by cId / 100, the building type, so an upgrade that changes only the lower digits
 * still finds the same entry.
 */
using System;
using System.Collections.Generic;
using Data.Beans;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class BuildingTreeView : UIView{

    #region 定义

    public Transform ui_BuildingTreeView; 
    public Transform ui_DownPanel; 
    public Button ui_BackButton; 
    public Text ui_TitleText; 
    public Transform ui_BuildingCell; 
    public Transform ui_BuildingRCell; 
    public Transform ui_MainBuildingCell; 
    public ScrollRect ui_TreeView; 
    public Transform ui_TreeContent; 
    public Transform ui_BuildingPanel; 

    public Button ui_LocalButton;

    public Text ui_PostionTxt;
    public Text ui_BaseText;
    public Transform ui_BaseButton;
    public Transform ui_BasesScrollContent;
    public UIScrollRectEx ui_BasesScrollView;
    public Transform ui_LineItem;
    #endregion

    /// <summary>
    /// One cell per shown building of the current city. It is filled by displayBuilding and
    /// searched by type in GetBuildingCell and moveToRelateBuilding.
    /// </summary>
    List<BuildingCellComp> buildingCellList;
    public List<lineItemComp> buildingLineList;

    /// <summary>
    /// Run once after the view has been popped by Back, then cleared. BuildingTreeCtr.onBack sets
    /// it just before calling Back.
    /// </summary>
    public UnityAction closeCallback;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        
        // The view registers itself with the controller before the city strip is built, because a
        // city button's click handler reaches the view through BuildingTreeCtr.Singleton.view.
        BuildingTreeCtr.Singleton.view = this;
        RootObject.SetActive(true);
        ui_BuildingTreeView.gameObject.getComponent<Canvas>().worldCamera = CommonCtr.Singleton.view.ui_Camera_MainUI;
        ui_TitleText.text = BeanFactory.getLanguageContent(10026);

        ui_BaseText.text = BeanFactory.getLanguageContent(10056);

        GlobalED.Singleton.ED.addListener(101329, refreshBuildingCell);

        // Both lists must exist before displayBaseCity runs, since it ends in displayBuilding,
        // which clears them.
        buildingCellList = new List<BuildingCellComp>();
        buildingLineList = new List<lineItemComp>();

        closeCallback = null;

        //屏幕适配
        ZUIFixScreen.init(ui_DownPanel);

        // Builds the city buttons, selects the model's current city and draws its buildings.
        displayBaseCity();
        OpenWithAni();

        // While the guide is open, vertical scrolling is turned off so the tree can't be dragged;
        // otherwise it is turned back on.
        if (GuideCtr.Singleton.isGuideOpen) {
            ui_TreeView.vertical = false;
        } else {
            ui_TreeView.vertical = true;
        }

    }

    public override void AddListener()
    {
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
        ui_LocalButton.onClick.AddListener(LocalToBase);
    }

    /// <summary>
    /// Drops the build event listener and stops every cell timer so that no callbacks reach
    /// destroyed cells.
    /// </summary>
    public override void OnDestroy()
    {
        
        base.OnDestroy();
        ui_LocalButton.onClick.RemoveListener(LocalToBase);
        GlobalED.Singleton.ED.removeListener(101329, refreshBuildingCell);
        stopAllTimer();
    }

    void OpenWithAni() {
        ui_BuildingTreeView.gameObject.showViewWithAni(null);
    }

    public void stopAllTimer() {
        for (int i = 0; i < buildingCellList.Count; i++) {
            buildingCellList[i].stopTimer();
        }
    }

    public override void Back()
    {
        base.Back();

        // The callback is taken only after the pop completes, and it is nulled so that a second
        // Back call won't run it again.
        UIMgr.Singleton.PopView(true, () => {
            if (null !=closeCallback) {
                closeCallback();
                closeCallback = null;
            }
        });
    }

    /// <summary>
    /// Scrolls the tree so the cell of the same type as buildingId comes into view, then selects
    /// it. The cell's vertical place comes from the absolute value of the second field in the
    /// building's coordinate string. Example: |y| = 1200, viewport height 800 and cell height 100
    /// give targetY = 1200 - 800 + 50 + 3.25 = 453.25. With a content height of 2000, curMaxY =
    /// 1200 and the normalized target is (1200 - 453.25) / 1200 ≈ 0.62, where 1 is the top.
    /// </summary>
    public void moveToRelateBuilding(int buildingId, bool weakguide = false) {

        for (int i = 0; i < buildingCellList.Count; i++)
        {
            BuildingCellComp curBuildingComp = buildingCellList[i];
            if ((int)(buildingId / 100) == (int)(curBuildingComp.buildingData.cId / 100))
            {

                Vector2 container = new Vector2(ui_TreeView.gameObject.GetComponent<RectTransform>().rect.width, ui_TreeView.gameObject.GetComponent<RectTransform>().rect.height);

                Vector2 content = ui_TreeContent.gameObject.GetComponent<RectTransform>().sizeDelta;

                Vector2 curBuildingSize = curBuildingComp.curGo.GetComponent<RectTransform>().sizeDelta;

                t_buildingBean buildingInfo = BeanFactory.getBuildingInfoBean(curBuildingComp.buildingData.cId);
                string coordinate = buildingInfo.coordinate;
                string[] coordinateStr = coordinate.Split(',');

                double oldPosX = Math.Abs(Convert.ToDouble(coordinateStr[1])); 

                float curMaxY = content.y - container.y;

                float targetY = (float)oldPosX - container.y + curBuildingSize.y * 0.5f + 3.25f;
                // Buildings that already fit in the first screen give a negative target, which is
                // clamped to 0, the top.
                targetY = targetY < 0 ? 0f : targetY;

                // If the content is already at the top and no scroll is needed, the cell is
                // selected at once; otherwise selection waits for the one-second tween to finish.
                if (ui_TreeContent.localPosition.y <= 0f && targetY == 0f)
                {
                    curBuildingComp.selectCurBuilding(weakguide);
                }
                else
                {
                    ui_TreeView.doMoveY(targetY, 0.5f);

                    DOTween.To(()=> ui_TreeView.verticalNormalizedPosition, (x)=>ui_TreeView.verticalNormalizedPosition = x, (curMaxY - targetY) / curMaxY, 1f).SetTarget(ui_TreeView).OnComplete(() => {
                        curBuildingComp.selectCurBuilding(weakguide);
                    });
                }
            }
        }
    }



    /// <summary>
    /// Handles build events for the shown city only. Events without a CityBuildEvent payload,
    /// events for another city, and events whose building type has no cell are ignored.
    /// </summary>
    void refreshBuildingCell(BaseEvent evt) {
        if (null == evt.Data || (!(evt.Data is CityBuildEvent)))
        {
            return;
        }

        CityBuildEvent evtData = (evt.Data as CityBuildEvent);
        BuildingTreeModel treeModel = BuildingTreeCtr.Singleton.Model;
        if (evtData.cityId != treeModel.city.uId)
            return;

        BuildingCellComp curBuildingCell = GetBuildingCell(evtData.curCityBuildCId);

        if (null == curBuildingCell)
            return;

        // Every city button recounts its pending build events, so the badges stay current even
        // when only one building changed.
        for (int i = 0; i < baseCellCompList.Count; i++)
        {
            baseCellCompList[i].displayEvtNum();
        }

        switch (evtData.type) {
            case CityBuildEvtType.cityBuildEnd:
                curBuildingCell.stopTimer();
                break;
            case CityBuildEvtType.cityBuildupgrading:
                break;
            case CityBuildEvtType.cityBuildStop:
                curBuildingCell.stopTimer();
                break;
        }
        // The model is updated first so that GetBuildingData below returns the building with its
        // new cId.
        BuildingTreeCtr.Singleton.RefreshAfterUpgrade(evtData.curCityBuildCId);

        // Setting the cell's cId to the event's cId makes the equality test below true for this
        // cell, so it alone is refreshed together with the event; every other cell is refreshed
        // without one.
        curBuildingCell.buildingData.cId = evtData.curCityBuildCId;
        for (int i = 0; i < buildingCellList.Count; i++) {
            BuildingCellComp buildingCell = buildingCellList[i];
            CityBuildEvent curEvt = evtData.curCityBuildCId == buildingCell.buildingData.cId ? evtData : null;
            buildingCell.refreshBuildingCell(treeModel.GetBuildingData(buildingCell.buildingData.cId), curEvt, curEvt != null);
        }
    }

    /// <summary>
    /// Returns the first cell whose building has the same type (cId / 100) as BuildCId, or null.
    /// Example: 305 matches a cell holding 303.
    /// </summary>
    public BuildingCellComp GetBuildingCell(int BuildCId) {
        for (int i = 0; i < buildingCellList.Count; i++)
        {
            if ((int)(BuildCId / 100) == (int)(buildingCellList[i].buildingData.cId / 100))
            {
                return buildingCellList[i];
            }
        }
        return null;
    }

    //建筑连线
    public lineItemComp GetLineItem(int endBuildCId, int beginBuildCid) {
        for (int i = 0; i < buildingLineList.Count; i++) {
            if ((endBuildCId / 100 == buildingLineList[i].lBuildingId / 100) && (buildingLineList[i].beginBuildCId / 100 == beginBuildCid / 100)) {
                return buildingLineList[i];
            }
        }
        return null;
    }

    #region 同城显示

    /// <summary>
    /// One entry per slot in the city strip, placeholders included, so the indexes match the button
    /// order.
    /// </summary>
    List<BaseCellComp> baseCellCompList;
    List<City> cities;

    /// <summary>
    /// Closes this view, then leaves the building interface if it is on top. If the city view is on
    /// top, that view is closed before the map camera moves; otherwise the camera moves at once.
    /// </summary>
    public void LocalToBase() {
        UIMgr.Singleton.PopView<BuildingTreeView>(true, () => {
            if (UIMgr.IsTopView<BuildingInterfaceView>())
            {
                BuildingInterfaceCtr.Singleton.onBack(null);
            }
            else if (UIMgr.IsTopView<CityView>())
            {
                UIMgr.Singleton.PopView<CityView>(true, () => {
                    mapMove();
                });
            }
            else
            {
                mapMove();
            }
        });
    }

    /// <summary>
    /// Centers the region map camera on the current city's map coordinate over half a second.
    /// </summary>
    public void mapMove() {
        Vector3 cityPos = RegionMapManager.Singleton.PointToViewPos(BuildingTreeCtr.Singleton.Model.city.coord);
        RegionMapManager.Singleton.DoCameraMove(new Vector3(cityPos.x, cityPos.y, cityPos.z), 0.5f, false, null);
    }

    /// <summary>
    /// 显示同城城市
    /// </summary>
    public void displayBaseCity()
    {
        baseCellCompList = new List<BaseCellComp>();
        cities = new List<City>();
        cities = DataMgr.Singleton.getAllBaseCity();

        // The strip always has at least four slots. Example: with two cities, slots 0 and 1 get
        // cities and slots 2 and 3 get placeholders.
        int totalBaseLen = 0;

        if (cities.Count < 4) {
            totalBaseLen = 4;
        } else {
            totalBaseLen = cities.Count;
        }

        for (int i = 0; i < totalBaseLen; i++) {
            GameObject baseCell = GameObject.Instantiate(ui_BaseButton.gameObject);
            baseCell.SetActive(true);
            baseCell.transform.SetParent(ui_BasesScrollContent);
            baseCell.transform.localScale = Vector3.one;
            baseCell.transform.localPosition = Vector3.zero;

            BaseCellComp comp = new BaseCellComp();

            if (i + 1 <= cities.Count) {
                // curIndex is set only when the model's city is in the list; otherwise it keeps
                // its earlier value.
                if (cities[i].uId == BuildingTreeCtr.Singleton.Model.city.uId) {
                    BuildingTreeCtr.Singleton.Model.curIndex = i;
                }
                comp.DoStart(baseCell, cities[i], i);
                baseCellCompList.Add(comp);
            }
            else {
                comp.DoStart(baseCell, null, i);
                baseCellCompList.Add(comp);
            }
        }
        // The current scroll offset is saved and restored around the re-layout so the strip
        // doesn't jump before goToIndex scrolls to the selected city.
        float oldPos =  ui_BasesScrollView.GetOffset();
        ui_BasesScrollView.ReListChildern();
        ui_BasesScrollView.Reposition(true, true);
        ui_BasesScrollView.GotoOffset(oldPos);
        ui_BasesScrollView.goToIndex(BuildingTreeCtr.Singleton.Model.curIndex);
        displayCurBaseCity(BuildingTreeCtr.Singleton.Model.curIndex);
        return;
    }

    /// <summary>
    /// 切换城市
    /// </summary>
    public void refreshCurCity(int curCityIndex)
    {
        BuildingTreeCtr.Singleton.Model.city = cities[curCityIndex];
        BuildingTreeCtr.Singleton.SetBuildingList(cities[curCityIndex].buildingList);
        BuildingInterfaceCtr.Singleton.switchCity(BuildingTreeCtr.Singleton.Model.city);
        displayCurBaseCity(curCityIndex);
        return;
    }

    /// <summary>
    /// Highlights only the button at curBaseCityIndex, shows the city's coordinates as "x,y" and
    /// rebuilds the building cells.
    /// </summary>
    void displayCurBaseCity(int curBaseCityIndex)
    {
        for (int i = 0; i < baseCellCompList.Count; i++)
        {
            if (i == curBaseCityIndex)
            {
                baseCellCompList[i].refreshCitySelectStatus(true);
            }
            else
            {
                baseCellCompList[i].refreshCitySelectStatus(false);
            }
        }

        ui_PostionTxt.text = BuildingTreeCtr.Singleton.Model.city.coord.x + "," + BuildingTreeCtr.Singleton.Model.city.coord.y;

        displayBuilding();
        return;
    }

    #endregion

    #region 建筑列表显示

    /// <summary>
    /// 建筑列表显示
    /// </summary>
    void displayBuilding() {
        //清除上一个城市的数据

        List<CityBuildEvent> CityBuildEvents = new List<CityBuildEvent>();
        CityBuildEvents = DataMgr.Singleton.getCityBuildEventByCityId(BuildingTreeCtr.Singleton.Model.city.uId);

        // The i--, i++ pair keeps i at 0, so each pass destroys the first child. DestroyImmediate
        // removes it at once and lowers childCount, so the loop ends when the panel is empty.
        for (int i = 0; i < ui_BuildingPanel.childCount; i--, i++) {
            GameObject.DestroyImmediate(ui_BuildingPanel.GetChild(i).gameObject);
        }

        buildingCellList.Clear();
        buildingLineList.Clear();
        var c = BuildingTreeCtr.Singleton.Model;
        for(int i = 0; i < c.buildingsList.Count; i++)
        {
            // Battle terminal buildings get no cell in the tree.
            if (BuildingTreeCtr.Singleton.Model.buildingsList[i].cId / 100 == (int)BuildingType.BattleTerminal)
                continue;

            //for层循环创建内容组成员
            GameObject curgo = null;
            // The main building uses its own template. Other buildings use the right-side template
            // when the first field of their coordinate string is positive, and the left-side
            // template when it is zero or negative.
            if (SingletonEx<BuildingTreeCtr>.Singleton.Model.buildingsList[i].cId / 100 == (int)BuildingType.MainBuilding)
            {
                curgo = UnityEngine.GameObject.Instantiate(ui_MainBuildingCell.gameObject);//产生对象
            }
            else {
                t_buildingBean buildingInfo = BeanFactory.getBuildingInfoBean(SingletonEx<BuildingTreeCtr>.Singleton.Model.buildingsList[i].cId);
                string coordinate = buildingInfo.coordinate;
                string[] coordinateStr = coordinate.Split(',');
                double oldPosX = Convert.ToDouble(coordinateStr[0]);
                if (oldPosX > 0)
                {
                    curgo = UnityEngine.GameObject.Instantiate(ui_BuildingRCell.gameObject);//产生对象
                }
                else
                {
                    curgo = UnityEngine.GameObject.Instantiate(ui_BuildingCell.gameObject);//产生对象
                }
            }


            curgo.transform.SetParent(ui_BuildingPanel);
            curgo.SetActive(true);
            curgo.transform.localScale = Vector3.one;

            CityBuildEvent evt = new CityBuildEvent();
            evt = null;
            // Only an event whose cId equals the building's exact cId is attached. If several
            // match, the last one found wins, and null means no pending build.
            for (int j = 0; j < CityBuildEvents.Count; j++) {
                CityBuildEvent tempEvt = CityBuildEvents[j];
                if (tempEvt.curCityBuildCId == SingletonEx<BuildingTreeCtr>.Singleton.Model.buildingsList[i].cId) {
                    evt = tempEvt;
                }
            }

            BuildingCellComp comp = new BuildingCellComp();
            comp.DoStart(curgo, SingletonEx<BuildingTreeCtr>.Singleton.Model.buildingsList[i], evt);
            buildingCellList.Add(comp);
        }
    }
    #endregion

}



/// <summary>
/// VIEW模型
/// </summary>
public class BuildingTreeModel {
    public int curIndex;    //当前城市index
    public List<Building> buildingsList = new List<Building>();
    public City city;

    /// <summary>
    /// Replaces the list contents in place rather than keeping the caller's list, then sorts it.
    /// </summary>
    public void SetBuildingList(List<Building> list) {
        buildingsList.Clear();
        buildingsList.AddRange(list);
        SortBuilding();
    }

    public void SortBuilding()
    {
        // Sorts by cId in descending order, so higher building types come first. Example: 1203
        // comes before 305.
        buildingsList.Sort((x,y)=> {
            return -x.cId.CompareTo(y.cId);
        });
        Debug.LogError("");
    }

    /// <summary>
    /// Writes the new cId into every building of the same type, so lookups by the upgraded cId keep
    /// working.
    /// </summary>
    public void RefreshAfterUpgrade(int cId) {
        for (int i = 0; i < buildingsList.Count; i++) {
            if ((int)(buildingsList[i].cId / 100) == (int)(cId / 100)) {
                buildingsList[i].cId = cId;
            }
        }
    }

    /// <summary>
    /// Returns the first building of the same type as cId, whatever its lower digits, or null if
    /// there is none.
    /// </summary>
    public Building GetBuildingData(int cId) {
        for (int i = 0; i < buildingsList.Count; i++)
        {
            if ((int)(buildingsList[i].cId / 100) == (int)(cId / 100))
            {
                return buildingsList[i];
            }
        }

        return null;
    }
}


public class BuildingTreeCtr : Controller<BuildingTreeCtr>
{
    public BuildingTreeView view;



    private BuildingTreeModel _model;
    /// <summary>
    /// Created on first access, so Model never returns null unless null is assigned through the
    /// setter.
    /// </summary>
    public BuildingTreeModel Model
    {
        get
        {
            if (null == _model)
                _model = new BuildingTreeModel();
            return _model;
        }
        set { _model = value; }
    }

    public void SetBuildingList(List<Building> buildingList) {
        Model.SetBuildingList(buildingList);
    }

    public void RefreshAfterUpgrade(int UpgradedBuildingCId) {
        Model.RefreshAfterUpgrade(UpgradedBuildingCId);
    }

    /// <summary>
    /// Does nothing unless the view exists and still has its root object. The callback is stored
    /// before Back so that it runs after the pop.
    /// </summary>
    public void onBack(UnityAction closeCallback = null) {
        if (view != null && view.RootObject != null) {
            view.closeCallback = closeCallback;
            view.Back();
        }
    }

    public void moveToDes(int buildingId, bool weakguide = false) {
        if (view != null) {
            view.moveToRelateBuilding(buildingId, weakguide);
        }
    }

    /// <summary>
    /// Reads the building's unlock condition as a ';'-separated list of cIds. The result is true as
    /// soon as one listed building type exists in the model with a cId lower than the listed one.
    /// Example: condition "305" with building 303 present gives true; with 305 or 306 present, or
    /// no building of type 3, that entry does not count. An empty condition gives false.
    /// </summary>
    public bool isBuildingLock(int curbuildingId) {
        t_buildingBean buildingBean = BeanFactory.getBuildingInfoBean(curbuildingId);
        string unlockCondition = buildingBean.unlockCondition;

        bool unLock = false;
        if (!unlockCondition.isNullOrEmpty())
        {
            string[] unlockConditions = unlockCondition.Split(';');
            foreach (string conditionStr in unlockConditions)
            {
                int condition = Convert.ToInt32(conditionStr);

                Building building = BuildingTreeCtr.Singleton.Model.GetBuildingData(condition);
                //如果建筑存在
                if (building != null)
                {
                    if (building.cId < condition)
                    {
                        unLock = true;
                        break;
                    }

                }
            }
        }

        return unLock;

    }

    /// <summary>
    /// Returns true when, for any condition cId, some model building has the same type and a cId 1
    /// to 98 below it. Example: condition 305 and building 303 differ by 2, so the result is true.
    /// Unlike isBuildingLock, it checks every building rather than only the first of its type.
    /// </summary>
    public bool isLockBuilding(int curbuildingId) {

        t_buildingBean buildingBean = BeanFactory.getBuildingInfoBean(curbuildingId);
        string unlockCondition = buildingBean.unlockCondition;

        bool isLock = false;
        if (!unlockCondition.isNullOrEmpty())
        {
            string[] unlockConditions = unlockCondition.Split(';');

            foreach (string conditionStr in unlockConditions)
            {
                int condition = Convert.ToInt32(conditionStr);

                for (int i = 0; i < BuildingTreeCtr.Singleton.Model.buildingsList.Count; i++)
                {
                    int bId = BuildingTreeCtr.Singleton.Model.buildingsList[i].cId;
                    if (condition - bId > 0 && condition - bId < 99 && ((int)(condition / 100)) == (int)(bId / 100))
                    {
                        isLock = true;
                    }
                }
            }
        }

        
        return isLock;
    }
}

public class BaseCellComp : ComponentEx
{
    public Button ui_BaseIconImage;
    public Text ui_BaseNameText;
    public Transform ui_BaseEventNumBg;
    public Text ui_BaseEventNumText;

    City curCityInfo;
    int curCityIndex;
    /// <summary>
    /// Binds one strip slot. A null cityInfo makes a placeholder that shows language text 90007
    /// with a fixed color and sprite, and it gets no click listener, so it can't be selected.
    /// </summary>
    public void DoStart(GameObject go, City cityInfo, int cityIndex) {
        AutoSetGoProperty(this, go);
        curCityInfo = cityInfo;
        curCityIndex = cityIndex;
        if (curCityInfo != null)
        {
            ui_BaseNameText.text = cityInfo.name;
            ui_BaseIconImage.onClick.AddListener(qiehuanCityTroop);

            displayEvtNum();
        }
        else {
            ui_BaseNameText.text = BeanFactory.getLanguageContent(90007);
            ui_BaseNameText.color = new Color(37/255f, 77/255f, 108/255f);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_BaseIconImage.gameObject.transform.GetComponent<Image>(), "chengjian_lc2");
             
        }
    }

    /// <summary>
    /// Shows the badge only when the city has at least one pending build event, and the text shows
    /// the count. Placeholders are skipped.
    /// </summary>
    public void displayEvtNum() {
        if (curCityInfo == null)
            return;

        List<CityBuildEvent> evt = DataMgr.Singleton.getCityBuildEventByCityId(curCityInfo.uId);
        ui_BaseEventNumBg.gameObject.SetActive( (evt.Count > 0 ? true : false ));
        ui_BaseEventNumText.text = evt.Count + "";
    }
    
    /// <summary>
    /// Clicking the city that is already selected does nothing. curIndex is set before
    /// refreshCurCity so the model agrees with the redraw.
    /// </summary>
    void qiehuanCityTroop() {
        if (BuildingTreeCtr.Singleton.Model.curIndex != curCityIndex) {
            BuildingTreeCtr.Singleton.Model.curIndex = curCityIndex;
            BuildingTreeCtr.Singleton.view.refreshCurCity(curCityIndex);
        }
    }

    /// <summary>
    /// A selected city gets the highlight color, the selected sprite and a scale of 1.1; the others
    /// get the default color, sprite and scale. Placeholder slots keep their look.
    /// </summary>
    public void refreshCitySelectStatus(bool isSelect) {
        if (curCityInfo == null)
            return;
        if (isSelect == true)
        {
            ui_BaseNameText.color = new Color(141/255f, 208/255f, 1f);
            ui_BaseEventNumText.color = new Color(141 / 255f, 208 / 255f, 1f);
            ui_BaseIconImage.transform.localScale = Vector3.one * 1.1f;
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_BaseIconImage.gameObject.transform.GetComponent<Image>(), "chengjian_lc0");
        }
        else
        {
            ui_BaseNameText.color = new Color(51/255f, 153/255f, 213 / 255f);
            ui_BaseEventNumText.color = new Color(51 / 255f, 153 / 255f, 213 / 255f);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_BaseIconImage.gameObject.transform.GetComponent<Image>(), "chengjian_lc1");
            ui_BaseIconImage.transform.localScale = Vector3.one;
        }

    }

}
