/*
 * Builds and maintains the main interface's queue list: a scrolling column of cells, one per march
 * event or city build event, each with a ten-segment progress bar. QueneListComponent keys cells
 * in queneCellDict by "march" or "build" plus the event's uId. Adding an event refreshes the cell
 * under that key or instantiates a new one, and removing an event destroys its cell. After a
 * change the panel is reordered with march cells first, then one clearance cell, then build cells,
 * and the scroll view redisplays. Each cell spawns ten TimeCellComponent segments, and each
 * segment runs its own TimeInfoMgr timer until its slice of time has passed.
 */
using Data;
using Data.Containers;
using DG.Tweening;
using GameEngine.Component;
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QueneCellComponent : ComponentEx
{
    public Button QueneCell;
    public Image ui_QueneTypeIcon;
    public Text ui_QueneTitle;
    public Transform ui_TimeCell;
    public Image ui_TimeBg;
    public Transform ui_RemainTimeListView;
    public Transform ui_RemainTimePanel;

    /// <summary>
    /// Only one of marchEvent and cityBuildEvent is set at a time; updateData clears both and then
    /// fills the one matching the event type.
    /// </summary>
    public MarchEvtModel marchEvent;
    public CityBuildEvent cityBuildEvent;
    public List<TimeCellComponent> timeCellList;
    public string Id
    {
        get { return id; }
    }
    public CellType Type
    {
        get { return type; }
    }
    private string id;
    private CellType type;

    public enum CellType
    {
        March,
        build,
    }

    /// <summary>
    /// The event is handed on together with the GameObject; origin_Start expects it as its first
    /// parameter and feeds it to updateData.
    /// </summary>
    public void DoStart<T>(Transform listViewPart, T evt)
    {
        this.AutoSetGoProperty(this, listViewPart.gameObject, evt);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        QueneCell = transform.GetComponent<Button>();
        // Removing the handler before adding it keeps a single click handler if origin_Start runs
        // again on the same button.
        QueneCell.onClick.RemoveListener(toShowEventInfo);
        QueneCell.onClick.AddListener(toShowEventInfo);
        // The list is created here, so updateData cannot run on this component before origin_Start
        // has run.
        timeCellList = new List<TimeCellComponent>();
        object evt = null;
        if (param.Length > 0)
        {
            evt = param[0];
        }
        this.updateData(evt);
    }

    public void toShowEventInfo()
    {
        // The function panel is hidden for both cell types; only march cells then open the march
        // item info by the event's uId, and build cells do nothing further.
        SingletonEx<RegionMapviewCtr>.Singleton.hideFunctionPanel();
        if (type == CellType.March)
        {
            SingletonTemplate<MarchPathMgr>.Singleton.showMarchItemInfo(marchEvent.evtSD.uId);
        }
        else if (type == CellType.build)
        {
        }
    }

    public void updateData<T>(T evt)
    {
        // State is reset before the event is read. An event of neither type leaves an empty title
        // and icon, with all times zero, so every segment is filled at once.
        cityBuildEvent = null;
        marchEvent = null;
        id = string.Empty;
        string icon = string.Empty;
        string title = string.Empty;
        long totalTime = 0;
        long remainTime = 0;
        long cellCount = 0;
        if (evt is MarchEvtModel)
        {
            type = CellType.March;
            marchEvent = evt as MarchEvtModel;
            id = "march" + marchEvent.evtSD.uId;
            Data.Beans.t_iconListBean t_ib = getIconListBeanByMarchEvtType(marchEvent.evtSD.type);
            c_HeroData heroData = getHeroByTroopId(marchEvent.evtSD.troopId) ;
            // A hero found for the troop selects the normal sprites and a white title with the
            // hero's name. No hero selects the red sprite set and the title ???.
            if (heroData != null)
            {
                if (t_ib != null)
                {
                    icon = t_ib.pic;
                }
                if (heroData.heroConfig != null)
                {
                    ui_QueneTitle.color = Color.white; 
                    title = heroData.heroConfig.name;
                }
                SingletonTemplate<Res>.Singleton.SetImageSprite(transform.GetComponent<Image>(), "zjm_duilie");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TimeCell.GetComponent<Image>(), "zjm_jindutiao");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TimeBg, "zjm_jindutiao2");
            }
            else
            {
                icon = "zjm_duiliexingjundiren";
                SingletonTemplate<Res>.Singleton.SetImageSprite(transform.GetComponent<Image>(), "zjm_duiliehong");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TimeCell.GetComponent<Image>(), "zjm_hongjindutiao");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TimeBg, "zjm_jindutiaohong");
                ui_QueneTitle.color = ColorEx.redNormal;
                title = "???";
            }

            // Times are in milliseconds, and cellCount is the length of one of ten segments. For
            // example, startTime 0 and endTime 100000 give totalTime 100000 and cellCount 10000;
            // if 70000 remain, 30000 have elapsed.
            totalTime = marchEvent.evtSD.endTime - marchEvent.evtSD.startTime;
            remainTime = marchEvent.evtSD.endTime - TimeUtils.currentMilliseconds();
            cellCount = totalTime / 10;
        }
        else if (evt is CityBuildEvent)
        {
            type = CellType.build;
            cityBuildEvent = evt as CityBuildEvent;
            id = "build" + cityBuildEvent.uId;
            // Build cells always use icon entry 18 and the building name from curCityBuildCId;
            // unlike march cells, they keep whatever sprites and title color the cell already has.
            Data.Beans.t_iconListBean t_ib = BeanFactory.getIconNameBeanById(18);
            if (t_ib != null)
            {
                icon = t_ib.pic;
            }
            Data.Beans.t_buildingBean t_bb = BeanFactory.getBuildingInfoBean(cityBuildEvent.curCityBuildCId);
            if (t_bb != null)
            {
                title = t_bb.name;
            }
            totalTime = cityBuildEvent.endTime - cityBuildEvent.startTime;
            remainTime = cityBuildEvent.endTime - TimeUtils.currentMilliseconds();
            cellCount = totalTime / 10;
        }

        ui_QueneTitle.text = title;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_QueneTypeIcon,icon);
        // i-- and i++ cancel out, so i stays 0 and each pass destroys the first child. This works
        // because DestroyImmediate detaches the child at once, lowering childCount until the panel
        // is empty.
        for (int i = 0; i < ui_RemainTimePanel.childCount; i--,i++)
        {
            DestroyImmediate(ui_RemainTimePanel.GetChild(i).gameObject);
        }

        // Once the panel is empty, its size is reset to zero and the scroll view is relisted, so
        // it does not keep the old children's extent.
        if (ui_RemainTimePanel.childCount == 0)
        {
            ui_RemainTimePanel.gameObject.getComponent<RectTransform>().sizeDelta = Vector2.zero;
            ui_RemainTimeListView.gameObject.GetComponent<UIScrollRectEx>().ReListChildern();
        }

        // Old segments' timers are stopped before the list is cleared; their GameObjects were
        // already destroyed with the panel's children above.
        for (int i = 0; i < timeCellList.Count; i++)
        {
            timeCellList[i].stopTimer();
        }
        timeCellList.Clear();
        // Ten segments are created in order. With the numbers above, segment i starts at 10000*i
        // ms and lasts 10000 ms, and every segment receives 30 elapsed seconds, because the cast
        // to int happens before the division by 1000.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = GameObject.Instantiate(ui_TimeCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_RemainTimePanel);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            TimeCellComponent timeCellCom = new TimeCellComponent();
            timeCellCom.DoStart(go.transform, cellCount * i, cellCount, (int)(totalTime - remainTime) / 1000);
            timeCellList.add(timeCellCom);
        }
        // The current scroll offset is read before relisting and restored after repositioning, so
        // refreshing a cell does not make the view jump.
        UIScrollRectEx uiScr = ui_RemainTimeListView.gameObject.GetComponent<UIScrollRectEx>();
        float curpos = uiScr.GetOffset();
        uiScr.ReListChildern();
        uiScr.Reposition();
        uiScr.GotoOffset(curpos);
        if (ui_RemainTimeListView.gameObject.GetComponent<ScrollRect>())
        {
            ui_RemainTimeListView.gameObject.GetComponent<ScrollRect>().horizontal = false;
        }

    }

    /// <summary>
    /// 根据行军事件类型获取对应的图标
    /// </summary>
    public Data.Beans.t_iconListBean getIconListBeanByMarchEvtType(MarchEvtType type)
    {
        // A linear scan returns the first icon entry whose typeId equals the enum's integer value
        // and whose type is quene. It returns null when nothing matches, which leaves the march
        // icon empty.
        List<Data.Beans.t_iconListBean> icnconLst = GameDataManager.Instance.t_iconListContainer.getList();
        int temtype = (int)type;
        for (int i = 0; i < icnconLst.Count; i++)
        {
            if (icnconLst[i].typeId == temtype && icnconLst[i].type == "quene") 
            {
                return icnconLst[i];
            }
        }
        return null;
    }

    public c_HeroData getHeroByTroopId(int troopId)
    {
        // The hero comes from a freshly initialized TroopItem for troopId; a null showHeroData is
        // what sends updateData down the red ??? branch.
        Message.Troop troop = SingletonEx<DataMgr>.Singleton.getTroop(marchEvent.evtSD.troopId);
        TroopItem ct = new TroopItem();
        ct.init(troopId);
        return ct.showHeroData;
    }

}

/// <summary>
/// One segment of the progress bar. Its times are in milliseconds relative to the event start,
/// while runTime counts seconds since that start; throughTotalTime holds the seconds already
/// elapsed when the segment was built.
/// </summary>
public class TimeCellComponent : ComponentEx
{
    public Transform ui_TimeBg;
    private long timeId;
    private int runTime;
    private int runTotalTime;
    private long beginTime;
    private long cellTime;
    private int throughTotalTime;

    public void DoStart(Transform listViewPart,long startTime,long totalTime,int throughTime)
    {
        this.AutoSetGoProperty(this, listViewPart.gameObject);
        // runTotalTime first becomes the segment end in whole seconds, rounded up. A segment that
        // has already ended, or ends at or before zero, is filled at once with no timer. Otherwise
        // runTotalTime becomes the seconds still to go, and a TimeInfoMgr timer is added with 1
        // and that count, calling updateCell. For example, start 30000, length 10000 and elapsed
        // 30 give an end of 40 and 10 seconds left; start 20000 ends at 30 and is filled
        // immediately.
        double endtime = (totalTime + startTime) / 1000.0;
        runTotalTime = (int)System.Math.Ceiling(endtime);
        beginTime = startTime;
        cellTime = totalTime;
        throughTotalTime = throughTime;
        runTime += throughTime;
        TimeInfoMgr.Singleton.StopTimer(timeId);
        if (beginTime + totalTime <= throughTime * 1000 || runTotalTime <= 0)
        {
            ui_TimeBg.gameObject.GetComponent<Image>().fillAmount= 1;
        }
        else
        {
            runTotalTime -= throughTime;
            timeId = TimeInfoMgr.Singleton.AddTimer(1, updateCell, runTotalTime, string.Empty);
        }
    }

    private void updateCell()
    {
        // Each tick advances runTime by one second. Nothing shows until runTime reaches the
        // segment start. From then on, the fill is the seconds past the start over the segment
        // length: start 30000, length 10000 and runTime 31 give 0.1. Once runTime -
        // throughTotalTime exceeds runTotalTime, the fill is set to 1 and the timer stops; it also
        // stops if ui_TimeBg is gone.
        runTime++;
        if (runTime * 1000 >= beginTime )
        {
            if (ui_TimeBg == null)
            {
                TimeInfoMgr.Singleton.StopTimer(timeId);
                return;
            }

            ui_TimeBg.gameObject.SetActive(true);

            if (runTime - throughTotalTime > runTotalTime )
            {
                ui_TimeBg.gameObject.GetComponent<Image>().fillAmount = 1;
                TimeInfoMgr.Singleton.StopTimer(timeId);
            }
            else
            {
                ui_TimeBg.gameObject.GetComponent<Image>().fillAmount = (runTime - beginTime / 1000) * 1000.0f / cellTime;
            }
        }
    }

    public  void stopTimer()
    {
        // QueneCellComponent.updateData calls this before discarding the segment, so the timer
        // stops updating it.
        TimeInfoMgr.Singleton.StopTimer(timeId);
    }
}
            


public class QueneListComponent : ComponentEx
{
    /// <summary>
    /// Keyed by the same strings that getQueneCellKey builds and QueneCellComponent.Id holds; the
    /// two must stay in step or lookups and removals miss.
    /// </summary>
    public Dictionary<string, QueneCellComponent> queneCellDict;
    public Transform ui_ClearanceCell;
    public Button ui_QueneCell;
    public Transform ui_QueneListView;
    public Transform ui_QueneListPanel;

    public void DoStart(GameObject obj)
    {
        this.AutoSetGoProperty(this, obj);
    }

    public override void origin_Start(params object[] param)
    {
        // Any children already under the panel are cleared, then one clone of the clearance cell
        // is added. The clone is renamed to the template's name because Unity appends (Clone) on
        // Instantiate, and sortQueneCell finds the clearance cell by that name.
        base.origin_Start(param);
        queneCellDict = new Dictionary<string, QueneCellComponent>();
        ui_QueneListView.GetComponent<UIScrollRectEx>().DisableInvisileObj = false;
        for (int i = 0; i < ui_QueneListPanel.childCount; i--,i++)
        {
            DestroyImmediate(ui_QueneListPanel.GetChild(i).gameObject);
        }

        if (ui_QueneListPanel.childCount == 0)
        {
            ui_QueneListPanel.gameObject.getComponent<RectTransform>().sizeDelta = Vector2.zero;
            ui_QueneListView.gameObject.GetComponent<UIScrollRectEx>().ReListChildern();
        }

        GameObject go = GameObject.Instantiate(ui_ClearanceCell.gameObject);
        go.gameObject.name = ui_ClearanceCell.name;
        go.SetActive(true);
        go.transform.SetParent(ui_QueneListPanel);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }

    public QueneCellComponent getQueneCellComp(string id)
    {
        if (queneCellDict.ContainsKey(id))
        {
            return queneCellDict[id];
        }
        return null;
    }

    public void addQueneEvent<T>(params T[] evts)
    {
        // Events whose key is already present update their cell in place. Only new events are
        // instantiated and collected, then registered together, so sorting and redisplay run once
        // per call, even when nothing new was added.
        List<QueneCellComponent> qcellLst = new List<QueneCellComponent>();
        for (int i = 0; i < evts.Length; i++)
        {
            T evt = evts[i];
            string cellKey = getQueneCellKey<T>(evt);
            if (queneCellDict.ContainsKey(cellKey))
            {
                QueneCellComponent queneCell = queneCellDict[cellKey];
                queneCell.updateData<T>(evt);
            }
            else
            {
                QueneCellComponent queneCell = createQueneCellWithEvent<T>(evt);
                qcellLst.Add(queneCell);
            }
        }

        addQueneCell(qcellLst.ToArray());
    }

    public void removeQueneEvent<T>(params T[] evts)
    {
        // Events with no cell are skipped silently, so removeQueneCell only receives cells that
        // existed when this list was collected.
        List<QueneCellComponent> qcellLst = new List<QueneCellComponent>();
        for (int i = 0; i < evts.Length; i++)
        {
            T evt = evts[i];
            string cellKey = getQueneCellKey<T>(evt);
            if (queneCellDict.ContainsKey(cellKey))
            {
                QueneCellComponent queneCell = queneCellDict[cellKey];
                qcellLst.Add(queneCell);
            }
        }
        removeQueneCell(qcellLst.ToArray());
    }

    //行军相关的队列用march + 唯一uid
    //建筑相关队列用build + 唯一uid
    public string getQueneCellKey<T>(T evt)
    {
        string id = string.Empty;
        if (evt is MarchEvtModel)
        {
            MarchEvtModel model = evt as MarchEvtModel;
            id = "march" + model.evtSD.uId;
        }
        else if (evt is CityBuildEvent)
        {
            CityBuildEvent model = evt as CityBuildEvent;
            id = "build" + model.uId;
        }
        else
        {
            // Any other type logs an error and yields an empty key, so all such events map to the
            // same key.
            Debug.LogError("add the Quene event with unknow type");
        }

        return id;
    }

    public QueneCellComponent createQueneCellWithEvent<T>(T evt)
    {
        GameObject go = GameObject.Instantiate(ui_QueneCell.gameObject);
        go.transform.SetParent(ui_QueneListPanel);
        go.SetActive(true);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // The cell is attached to the clone through DoStart and returned unregistered;
        // addQueneCell adds it to the dictionary under its Id.
        QueneCellComponent queneCellCom = new QueneCellComponent();
        queneCellCom.DoStart(go.transform, evt);
        string cellKey = getQueneCellKey(evt);
        return queneCellCom;
    }

    public void addQueneCell(params QueneCellComponent[] cells)
    {
        // A duplicate Id is logged and that cell is not registered, while the other cells still
        // are; sorting and redisplay follow in every case.
        for (int i = 0; i < cells.Length; i++)
        {
            QueneCellComponent cell = cells[i];
            if (queneCellDict.ContainsKey(cell.Id))
            {
                Debug.LogError("error:add the same event by id:" + cell.Id);
            }
            else
            {
                queneCellDict[cell.Id] = cell;
            }
        }
        sortQueneCell();
        reDisplayQueneView();
    }

    //按照队列类型显示出推和建筑
    private void sortQueneCell()
    {
        // Sibling order places march cells from index 1, then the clearance cell, then build
        // cells, each group in dictionary enumeration order. With two march cells and one build
        // cell, march cells take 1 and 2, the clearance cell 3, and the build cell 4; index 0 is
        // never assigned here.
        int index = 0;
        foreach (var item in queneCellDict.Values)
        {
            if (item.Type == QueneCellComponent.CellType.March)
            {
                index++;
                item.gameObject.transform.SetParent(ui_QueneListPanel);
                item.gameObject.transform.SetSiblingIndex(index);
            }
        }
        index++;
        Transform clearanceTrans = ui_QueneListPanel.FindChild(ui_ClearanceCell.name);
        clearanceTrans.SetParent(ui_QueneListPanel);
        clearanceTrans.SetSiblingIndex(index);


        foreach (var item in queneCellDict.Values)
        {
            if (item.Type == QueneCellComponent.CellType.build)
            {
                index++;
                item.gameObject.transform.SetParent(ui_QueneListPanel);
                item.gameObject.transform.SetSiblingIndex(index);
            }
        }
    }

    public void reDisplayQueneView()
    {
        // The log lines are diagnostics only; the reDisplay call at the end is what updates the
        // scroll view.
        DebugEX.LogError("redisplay queneView");
        foreach (var item in queneCellDict.Values)
        {
            if (item.marchEvent != null)
            {
                DebugEX.LogError("id:" + item.marchEvent.evtSD.uId);
            }
        }
        UIScrollRectEx uiSR = ui_QueneListView.gameObject.GetComponent<UIScrollRectEx>();
        uiSR.reDisplay();
    }

    public void removeQueneCell(params QueneCellComponent[] cells)
    {
        // Removal drops the dictionary entry before DestroyImmediate, so the cell leaves both
        // together; no re-sort runs, because removing cells keeps the remaining order.
        for (int i = 0; i < cells.Length; i++)
		{
            QueneCellComponent cell = cells[i];
            if (queneCellDict.ContainsKey(cell.Id))
            {
                queneCellDict.Remove(cell.Id);
                DestroyImmediate(cell.gameObject);
            }
            else
            {
               Debug.LogError("error:remove the not exist event  by id:" + cell.Id);
            }
        }
        reDisplayQueneView();
    }
}
