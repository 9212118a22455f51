/*
 * Keeps one on-screen path item for each march event and pools the map objects those items use:
 * path items, soldier models and progress UI. Callers add or update paths with
 * addMarchItemWithEvent and remove them with removeMarchItemWithEventId. Both do nothing until the
 * region map view is loaded. Removed items are reset and pushed onto a shared free stack for
 * reuse. Soldier models and march UI share one GameObjectPool, capped at a configured maximum.
 * Showing a march's details selects its item, raises it to the top and has the camera follow it.
 * That call goes to a script-side method instead when the script type defines one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Message;
using CLRSharp;

public class MarchPathMgr : SingletonTemplate<MarchPathMgr> {
    /// <summary>
    /// Script type found in LSHelp.env under this class's full name plus "_L". It stays null when
    /// no such type exists, and then every showMarchItemInfo call runs the local
    /// doShowMarchItemInfo.
    /// </summary>
    public ICLRType     wantType;
    public CLRSharp.CLRSharp_Instance lsInstance;

    public MarchPathMgr()
    {
        // The script instance is created only when the type lookup succeeds, so lsInstance is null
        // whenever wantType is null.
        wantType = LSHelp.env.GetType(this.GetType().FullName+"_L");
        if(wantType!=null)
        {
            lsInstance = LSHelp.Instantiate(wantType);
        }

        // The collections must exist before displayItem at the end of the constructor, because
        // displayItem iterates items.
        tempCoords = new List<Vector2>();
        items = new List<MarchPathItem>();
        mFreeList = new Stack<MarchPathItem>();
        desFlagDict = new Dictionary<string, GameObject>();
        soldierPool = new GameObjectPool();
        // The value of anything bean 258 is used in four places: as the pool cap for both soldier
        // and UI objects, as the soldier count at which models are hidden, and as the free-stack
        // size limit.
        max = BeanFactory.getAnythingBean(258).value;
        soldierPool.setGameobjectMaxCount(Const.marchSoldier, max);
        soldierPool.setGameobjectMaxCount(Const.marchUI, max);
        // displayItem returns early when the type already equals curDisplayType. Items added later
        // therefore get their display mode from addMarchItemWithEvent, not from here.
        displayItem(DisplayType.all);
    }

    /// <summary>
    /// Keyed by ToolsEx.coordToKey(starId, point), so each coordinate on each star holds at most
    /// one flag.
    /// </summary>
    public Dictionary<string, GameObject> desFlagDict;
    public Dictionary<string, GameObject> fightDrawDict;
    public Dictionary<string, GameObject> zhuFangDict;
    public Dictionary<string, GameObject> tondenDict;
    public GameObjectPool soldierPool;

    /// <summary>
    /// Incremented in PopSoldier just before each new soldier model is loaded. No shown code
    /// decrements it.
    /// </summary>
    public int curMarchSoldierCount = 0;

    private DisplayType curDisplayType;
    public DisplayType CurDisplayType { get { return curDisplayType; } }

    /// <summary>
    /// Switches every item to the single-soldier display once the created soldier count reaches
    /// max. It does nothing if that mode is already active.
    /// </summary>
    public void CheckShouldHideSoldierModel() {
        if (IsShouldHideSoldier() && curDisplayType != DisplayType.one) {
            displayItem(DisplayType.one);
        }
    }

    public bool IsShouldHideSoldier() {
        return curMarchSoldierCount >= max;
    }

    public int max = 20;

    /// <summary>
    /// Scans all march events held by DataMgr and returns true on the first evtFightDraw event
    /// whose end point equals the coordinate.
    /// </summary>
    public bool isHaveFightDraw(Point coord) {
        var flag = false;
        List<MarchEvtModel> list = DataMgr.Singleton.getMarchEvents();
        for (int i = 0; i < list.Count; i++) {
            var evtItem = list[i].evtSD;
            if (evtItem.type == MarchEvtType.evtFightDraw && coord.isEqualCoord(evtItem.endPoint)) {
                flag = true;
                break;
            }
        }
        return flag;
    }

    //判断是否是影响耐久度的事件
    public bool isDurabilityEvent(MarchEvent marchEvt) {
        var isDurability = false;
        // True for the fight-draw, stationing, training and dispatch march types, and false for
        // all other types.
        if (marchEvt.type == MarchEvtType.evtFightDraw || marchEvt.type == MarchEvtType.evtQuartere || marchEvt.type == MarchEvtType.evtTunTian || marchEvt.type == MarchEvtType.evtTraining || marchEvt.type == MarchEvtType.evtDispatch) {
            isDurability = true;
        }
        else {
            isDurability = false;
        }
        return isDurability;
    }

    public bool isDurabilityEvent(MapBuildEvent evt) {
        var isDurability = false;
        // True only for build, dismantle and give-up map build events.
        if (evt.type == MapBuildEvtType.build || evt.type == MapBuildEvtType.dismantle || evt.type == MapBuildEvtType.giveUp) {
            isDurability = true;
        }
        else {
            isDurability = false;
        }
        return isDurability;
    }

    public void handleTileMarchAndBuildEvents(List<MapBuildEvent> list) {
        if (!SingletonEx<RegionMapviewCtr>.Singleton.isLoadView) {
            return;
        }
        for (int i = 0; i < list.Count; i++) {
        }
    }

    public GameObject PopMarchUI() {
        GameObject marchUI = soldierPool.popItem(Const.marchUI);
        // A pool miss creates a fresh UI node only while the UI count is below the limit. The
        // constructor sets both pool keys to the same max. When the cap is reached, the caller
        // receives null.
        if (marchUI == null && soldierPool.GetCurCount(Const.marchUI) < soldierPool.GetGameobjectMaxCount(Const.marchSoldier)) {
            marchUI = createMarchUI();
        }

        return marchUI;
    }

    public void PushMarchUI(GameObject obj) {
        if (obj != null) {
            obj.SetActive(false);
            // Pooled UI is deactivated and reparented under the march UI layer, so it is out of
            // view until popped again.
            obj.transform.SetParent(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchUILayer);
            soldierPool.pushItem(obj);
        }
    }

    public void PopSoldier(MarchPathItem item, UnityAction <GameObject> OnComplete = null) {
        // A pooled soldier is handed over synchronously. A pool miss loads the model
        // asynchronously, so OnComplete may run on a later frame or never run at all.
        GameObject soldier = soldierPool.popItem(Const.marchSoldier);
        if (soldier == null) {
            if (curMarchSoldierCount < soldierPool.GetGameobjectMaxCount(Const.marchSoldier)) {
                // The count is raised before the load starts, so several quick calls cannot all
                // pass the cap while their loads are still pending.
                curMarchSoldierCount++;
                Res.Singleton.AsyncLoadModel(Const.marchSoldier, (GameObject asset) => {
                    if (asset == null) {
                        return;
                    }

                    GameObject soldier1 = GameObject.Instantiate(asset);
                    soldier1.setResName(Const.marchSoldier);
                    soldier1.SetActive(true);
                    // With no item, the new soldier goes straight into the pool. This lets callers
                    // pre-fill the pool.
                    if (item == null) {
                        PushSoldier(soldier1);
                    }
                    else {
                        item.HandleShowSoldier(soldier1);
                    }

                    if (OnComplete != null) {
                        OnComplete(soldier1);
                    }
                });
            }
        }
        else {
            if (item == null) {
                PushSoldier(soldier);
            }
            else {
                item.HandleShowSoldier(soldier);
            }
            if (OnComplete != null) {
                OnComplete(soldier);
            }
        }
    }

    /// <summary>
    /// Pooled soldiers are deactivated and reparented under the soldier layer before the pool takes
    /// them back.
    /// </summary>
    public void PushSoldier(GameObject obj) {
        if (obj != null) {
            obj.SetActive(false);
            obj.transform.SetParent(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchSoldierLayer);
            soldierPool.pushItem(obj);
        }
    }

    public void showMarchEvtTime(MarchEvtModel evt) {
        // The slider lives on the map tile at the event's handle coordinate. The call is skipped
        // when that tile is not loaded or has no event component.
        Vector2 coord = evt.handleCoord;
        MapTile tile = RegionMapManager.Singleton.getTileByCoord(coord);
        if (tile != null) {
            if (tile.tileEvtComp != null) {
                tile.tileEvtComp.handleSliderIsShow(evt, false);
            }
        }
    }

    /// <summary>
    /// Linear search over the active items. Items whose evt is null are skipped.
    /// </summary>
    public MarchPathItem getMarchPathItemByEvtId(long evtId) {
        for (int i = 0; i < items.Count; i++) {
            if (items[i].evt != null) {
                if (evtId == items[i].evt.evtSD.uId) {
                    return items[i];
                }
            }
        }

        return null;
    }

    public void handleDesFlag(MarchEvent marchEvt) {
        Point flagPoint = null;
        // Outgoing and stationed march types put the flag at the end point. Every other type uses
        // the start point.
        if (marchEvt.type == MarchEvtType.evtGoOut || marchEvt.type == MarchEvtType.evtFightDraw || marchEvt.type == MarchEvtType.evtQuartere || marchEvt.type == MarchEvtType.evtTunTian || marchEvt.type == MarchEvtType.evtTraining || marchEvt.type == MarchEvtType.evtDispatch) {
            flagPoint = marchEvt.endPoint;
        }
        else {
            flagPoint = marchEvt.startPoint;
        }

        string tempKey = ToolsEx.coordToKey(marchEvt.starId, flagPoint);
        // The flag's presence follows isHaveFlag. A flag is created once when required, and an
        // existing one is removed and destroyed immediately when it is no longer required.
        if (isHaveFlag(flagPoint)) {
            if (!desFlagDict.ContainsKey(tempKey)) {
                desFlagDict[tempKey] = createFlag(flagPoint);
            }
        }
        else {
            if (desFlagDict.ContainsKey(tempKey)) {
                GameObject obj = desFlagDict[tempKey];
                desFlagDict.Remove(tempKey);
                GameObject.DestroyImmediate(obj);
            }
        }
    }

    public GameObject createFlag(Point point) {
        Vector2 coord = point.pointToVec2();
        return createFlag(coord);
    }

    public GameObject createFlag(Vector2 coord) {
        GameObject node = GameObject.Instantiate(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchFlag.gameObject);
        SingletonEx<RegionMapviewCtr>.Singleton.addToLayer(node, EnumMapLayer.marchFlagLayer);
        // Both anchors are set to (0, 0.5): the left edge, halfway up the parent.
        node.GetComponent<RectTransform>().anchorMin = Vector2.up * 0.5f;
        node.GetComponent<RectTransform>().anchorMax = Vector2.up * 0.5f;
        node.transform.position = RegionMapManager.CoordToWorldPos(coord);
        return node;
    }

    /// <summary>
    /// True when any outgoing march event with a field type other than noField ends at this
    /// coordinate. Events without an end point are skipped.
    /// </summary>
    public bool isHaveFlag(Point coord) {
        var flag = false;
        List<MarchEvtModel> list = DataMgr.Singleton.getMarchEvents();
        for (int i = 0; i < list.Count; i++) {
            var evtItem = list[i].evtSD;
            if (evtItem.endPoint == null) {
                continue;
            }

            if (evtItem.type == MarchEvtType.evtGoOut && evtItem.filedType != EnumFieldType.noField && coord.isEqualCoord(evtItem.endPoint)) {
                flag = true;
                break;
            }
        }
        return flag;
    }

    //只增加用于复用，行军路线应使用addMarchItemWithEvent和removeMarchItemWithEventId api
    private MarchPathItem popMarchItem() {
        MarchPathItem item = null;
        // Reuses a node from the free stack when one is available, and otherwise builds a new one.
        if (mFreeList.Count <= 0) {
            item = createMarchPathItem();
        }
        else {
            item = mFreeList.Pop();
        }
        return item;
    }

    private void pushMarchItem(MarchPathItem marchPathItem) {
        // Also detaches the item from the active list, so the item cannot be both active and free.
        if (items.Contains(marchPathItem)) {
            items.Remove(marchPathItem);
        }
        marchPathItem.reset();
        // Once the free stack holds max items, any further released item has its game object
        // destroyed instead of being kept.
        if (mFreeList.Count >= max) {
            GameObject.DestroyImmediate(marchPathItem.gameObject);
        }
        else {
            mFreeList.Push(marchPathItem);
        }
    }

    private GameObject createMarchUI() {
        GameObject progressNode = GameObject.Instantiate(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchProgress.gameObject);
        progressNode.setResName(Const.marchUI);
        progressNode.transform.SetParent(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchUILayer);
        return progressNode;
    }

    private MarchPathItem createMarchPathItem() {
        // Each path item gets its own node under the path layer. DoStart binds the item to that
        // node before the item is returned.
        GameObject pathItemNode = GameObject.Instantiate(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchPathItem.gameObject);
        pathItemNode.transform.SetParent(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchPathLayer);
        MarchPathItem item = new MarchPathItem();
        item.DoStart(pathItemNode);
        return item;
    }

    //增加新的行军，这个api会重复利用已经创建的node
    public void addMarchItemWithEvent(params MarchEvtModel[] marchEvents) {
        if (!SingletonEx<RegionMapviewCtr>.Singleton.isLoadView) {
            return;
        }
        for (int i = 0; i < marchEvents.Length; i++) {
            MarchEvtModel evtItem = marchEvents[i];
            if (new Vector2(188, 233).isEqualCoord(evtItem.evtSD.endPoint)) {
                Debug.LogError("find it");
            }
            // An event that already has an item only updates that item. Only new events take a
            // pooled item and join the active list.
            MarchPathItem item = getMarchPathItemByEvtId(evtItem.evtSD.uId);
            if (item != null) {
                item.updateEvent(evtItem);
            }
            else {
                item = popMarchItem();
                item.updateEvent(evtItem);
                items.Add(item);
            }
            // Applied on every call, because displayItem on the manager only acts when the mode
            // changes.
            item.displayItem(CurDisplayType);
        }
    }

    //删除行军路线
    public void removeMarchItemWithEventId(long id) {
        if (!SingletonEx<RegionMapviewCtr>.Singleton.isLoadView) {
            return;
        }
        removeMarchItem(getMarchPathItemByEvtId(id));
    }

    private void removeMarchItem(MarchPathItem marchPathItem) {
        // A null item or an untracked item is only logged. Only tracked items hide their troop's
        // info panel and go back to the pool.
        if (marchPathItem == null) {
            Debug.LogError("marchPathItem is not exist.");
            return;
        }
        if (items.Contains(marchPathItem)) {
            if (marchPathItem.evt != null) {
                MainInterfaceCtr.Singleton.hideTroopInfo(marchPathItem.evt.evtSD.troopId);
            }
            pushMarchItem(marchPathItem);
        }
        else {
            if (marchPathItem.evt != null) {
                Debug.LogError("[fatal error]:" + marchPathItem.evt.evtSD.uId);
            }
        }
    }

    private MarchPathItem replaceLessUseWithEvent(MarchEvtModel marchEvent) {
        // Sorts the active items by ascending priority and retargets the last one, the
        // highest-priority item, to the new event. It returns null when the list is empty.
        items.Sort(new MarchPathItemCompare());
        MarchPathItem item = null;
        if (items.Count > 0) {
            item = items[items.Count - 1];
            item.updateEvent(marchEvent);
        }
        return item;
    }

    public void addDrawAnimation() {

    }

    public void removeDrawAnimation() {

    }

    public void addDesImage() {

    }

    public void removeDesImage() {

    }

    class MarchPathItemCompare : IComparer<MarchPathItem> {
        /// <summary>
        /// Orders items by priority, smallest first.
        /// </summary>
        public int Compare(MarchPathItem x, MarchPathItem y) {
            if (x.priority < y.priority) {
                return -1;
            }
            else if (x.priority > y.priority) {
                return 1;
            }
            else {
                return 0;
            }
        }
    }

    //将item移到最上层
    public void setToViewTop(MarchPathItem item, bool forceDisplay = true) {
        if (item != null) {
            // An index equal to childCount puts the item last among its siblings, so it draws
            // above the other paths.
            item.gameObject.transform.SetSiblingIndex(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchPathLayer.childCount);
            if (forceDisplay) {
                displayItem(DisplayType.all);
            }
        }
    }

    //设置所有item为非选择状态
    public void unCheckAllMarchItem() {
        // Clears the checked flag on every active item before another item is selected.
        foreach (MarchPathItem item in items) {
            if (item.IsCheck) {
                item.IsCheck = false;
            }
        }
    }

    public List<Vector2> tempCoords;

    public List<MarchPathItem> items;

    public TroopInfoItem marchDetailInfo;

    public void showMarchItemInfo(long evtId)
    {
        // The lookup may return null. The overload below handles that case.
        MarchPathItem item = getMarchPathItemByEvtId(evtId);
        showMarchItemInfo(item);
    }

    //显示一条行军所有相关路线
    public void showMarchItemInfo(MarchPathItem item) {
        if(wantType!=null)
        {
            // The script method is called only if the script type defines showMarchItemInfo with a
            // MarchPathItem parameter. Otherwise the local implementation runs.
            if(wantType.GetMethod("showMarchItemInfo",MethodParamList.Make(LSHelp.context.environment.GetType(typeof(MarchPathItem))))==null)
            {
                doShowMarchItemInfo(item);
            }
            else
            {
                LSHelp.CallMethod(wantType,lsInstance,"showMarchItemInfo",MethodParamList.Make(LSHelp.context.environment.GetType(typeof(MarchPathItem))),item);
            }
            
        }
        else
        {
            doShowMarchItemInfo(item);
        }
    }

    public void doShowMarchItemInfo(MarchPathItem item) {
        // Steps run in this order: deselect all items, select this one, raise it, remember it as
        // curShowItem, show its info, make the camera follow its current troop position, open the
        // troop panel, then show the tile's event slider.
        if (item == null) {
            Debug.LogError("showMarchItemInfo:MarchPathItem is not exist:" + item);
            return;
        }
        unCheckAllMarchItem();
        item.IsCheck = true;
        setToViewTop(item, true);
        curShowItem = item;
        curShowItem.showMarchInfo();
        
        TroopItem troop = new TroopItem();
        troop.init(item.evt);
        DebugEX.LogError("beginMove");
        RegionMapManager.Singleton.toPositionAndFollowObj(item.getCurrentTroopMapPosition(),item);
        MainInterfaceCtr.Singleton.showMarchTroopInfo(troop);
        showMarchEvtTime(item.evt);
    }

    public MarchPathItem curShowItem;

    public void hideMarchItemInfo() {
        // Hides the troop panel even when no item is shown, then clears curShowItem.
        MainInterfaceCtr.Singleton.hideTroopInfo();
        if (curShowItem != null) {
            curShowItem.hideMarchInfo();
            curShowItem = null;
        }
    }

    public void displayItem(DisplayType type) {
        // Unchanged modes are ignored. Items without an event are skipped because they are free or
        // have been reset.
        if (curDisplayType == type) {
            return;
        }
        curDisplayType = type;
        for (int i = 0; i < items.Count; i++) {
            var item = items[i];
            if (item.evt != null) {
                item.displayItem(type); 
            }
        }
    }

    /// <summary>
    /// Static, so every instance shares one free stack. The constructor replaces it with a new,
    /// empty stack.
    /// </summary>
    public static Stack<MarchPathItem> mFreeList;

    public void reset() {
        // Drops every reference to active and free items after closing the details view. Their
        // game objects are not destroyed here.
        hideMarchItemInfo();
        items.Clear();
        mFreeList.Clear();
    }

    public void RefeshOnApplicationBecomeActive() {
        // Forwards the application-resume refresh to each active item.
        foreach (MarchPathItem item in items) {
            item.RefeshOnApplicationBecomeActive();
        }
    }
}
