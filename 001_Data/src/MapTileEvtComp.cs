/*
 * Draws the event overlay for one region-map tile: march events (fight draw, TunTian, training,
 * garrison) and build events (build, dismantle, give up) tied to that tile. updateData stores the
 * tile's lasting events in marchEvts and buildEvts. displayeView then picks one event per type,
 * places 3D effects at mCoord, clones garrison and fight-draw badges, and chooses a single top
 * event for the countdown bar. That countdown runs on a TimeInfoMgr timer, registered with a 1
 * second interval, whose id is kept in timerId. origin_Start must run first because it creates the
 * collections, and reset returns the object to a hidden state for reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class MapTileEvtComp : ComponentEx {

    /// <summary>
    /// Thin wrapper over the private count field; no other method shown here reads or writes it.
    /// </summary>
    public int Count{
        get {
            return this.count;
        }
        set {
            this.count = value;
        }
    }

    /// <summary>
    /// Seconds left on the countdown bar. countDownEvt sets it from the server clock and countdown
    /// takes one off per tick.
    /// </summary>
    [HideInInspector]public long remainTime;

    /// <summary>
    /// Total length of the shown event in seconds, taken as (endTime - startTime) * 0.001. It is
    /// the denominator of the slider fraction.
    /// </summary>
    [HideInInspector]public long mTotalTime;

    /// <summary>
    /// Id of the repeating timer that drives countdown. stopCountDown passes it to StopTimer before
    /// any new timer is added, so only one countdown runs per tile.
    /// </summary>
    [HideInInspector]public long timerId;

    private int count;

    [HideInInspector]
    public GameObject ue_marchFightDraw;

    [HideInInspector]
    //建造特效
    public GameObject um_BuildEffect;

    [HideInInspector]
    public Transform ui_zhuShouObj;

    [HideInInspector]
    public Transform ui_zhuShouBgNum;

    [HideInInspector]
    public Text ui_zhuShouNum;

    [HideInInspector]
    public GameObject ue_evtStatusEft;

    [HideInInspector]
    public Transform ui_countDown;

    [HideInInspector]
    public  Slider ui_countDownSlider;

    [HideInInspector]
    public Text ui_countDownText;

    [HideInInspector]
    public Image ui_typeImage;

    [HideInInspector]
    public Image ui_numImage;

    [HideInInspector]
    public Text ui_numText;

    [HideInInspector]
    public Dictionary<long,MarchEvtModel> marchEvts;

    [HideInInspector]
    public Dictionary<long, MapBuildEvent> buildEvts;

    [HideInInspector]
    public List<GameObject> tempCloneOjbs;

    [HideInInspector]
    public Vector2 mCoord;

    [HideInInspector]
    public Dictionary<string, GameObject> aroundCoordImages;

    /// <summary>
    /// Holds the MarchEvtModel or MapBuildEvent last passed to handleSliderIsShow with isSaveTopEvt
    /// set, or null when no event won. showDefaultSlider replays it.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 每个区域显示顶级事件时的具体对象
    /// </summary>
    private object curTopEvt;

    /// <summary>
    /// Created lazily in updateData and only disabled, never removed, in reset, so one component is
    /// reused across tiles.
    /// </summary>
    private UIFollowModel follow;

    /// <summary>
    /// Tile whose events are shown, stored by updateData. Its uf_ground is the follow target.
    /// </summary>
    private MapTile tile;

    public MapTileEvtComp() { }
    public void DoStart(GameObject go) {
        AutoSetGoProperty(this,go);
    }

    /// <summary>
    /// Creates every collection the other methods read. Calling updateData, displayeView or reset
    /// before this runs would meet null dictionaries or a null clone list. The object is also added
    /// to the marchEventHandleLayer map layer here.
    /// </summary>
    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        RegionMapviewCtr.Singleton.addToLayer(this.gameObject,EnumMapLayer.marchEventHandleLayer);
        aroundCoordImages = new Dictionary<string, GameObject>();
        this.marchEvts = new Dictionary<long, MarchEvtModel>();
        this.buildEvts = new Dictionary<long, MapBuildEvent>();
        this.tempCloneOjbs = new List<GameObject>();
        setDefalutHideObj();
    }

    /// <summary>
    /// Hides the countdown bar, the garrison template and any existing effect objects. ui_countDown
    /// and ui_zhuShouObj are used without null checks, so they must be bound; the three effects may
    /// still be null because they are instantiated on demand.
    /// </summary>
    public void setDefalutHideObj()
    {
        this.ui_countDown.gameObject.SetActive(false);
        this.ui_zhuShouObj.gameObject.SetActive(false);
        if(this.ue_marchFightDraw != null){
            this.ue_marchFightDraw.gameObject.SetActive(false);
        }
        if(this.ue_evtStatusEft != null){
            this.ue_evtStatusEft.gameObject.SetActive(false);
        }
		if(this.um_BuildEffect != null){
			this.um_BuildEffect.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Counts only events with isMainEvt set. With the default belong of invalid, every main event
    /// of the type counts; otherwise Belong must match. Example: two own main evtQuartere events
    /// plus one non-main gives 2 for own and 2 for invalid.
    /// </summary>
    public int getMarchEvtCount(MarchEvtType type, EnumEvtBelong belong = EnumEvtBelong.invalid)
    {
        int result = 0;
        List<MarchEvtModel> evts = getMarchEvts(type);
        if (evts != null)
        {
            foreach (MarchEvtModel evt in evts)
            {
                if (evt.isMainEvt)
                {
                    if (belong == EnumEvtBelong.invalid)
                    {
                        result++;
                    }
                    else
                    {
                        if (belong == evt.Belong)
                        {
                            result++;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 获得时间事件列表
    /// </summary>
    public List<MarchEvtModel> getMarchEvts(MarchEvtType type)
    {
        // Returns null rather than an empty list when no stored event has the type, so callers
        // null-check before looping.
        List<MarchEvtModel> result = null;
        foreach (var evt in marchEvts.Values)
        {
            if (evt.evtSD.type == type)
            {
                if (result == null)
                {
                    result = new List<MarchEvtModel>();
                }
                result.Add(evt);
            }
        }
        return result;
    }

    /// <summary>
    /// Same filter as getMarchEvts but over buildEvts by MapBuildEvent.type. It also returns null
    /// when nothing matches.
    /// </summary>
    public List<MapBuildEvent> getBuildEvts(MapBuildEvtType type)
    {
        List<MapBuildEvent> result = null;
        foreach (MapBuildEvent evt in buildEvts.Values)
        {
            if (evt.type == type)
            {
                if (result == null)
                {
                    result = new List<MapBuildEvent>();
                }
                result.Add(evt);
            }
        }
        return result;
    }

    /// <summary>
    /// 获得当前事件类型的图片名称
    /// </summary>
    public string getEvtTypeImageName<T>(T evt)
    {

        // butthonId stays -1 for types with no case (go out, go back, sweeping, upgrade and so
        // on). The lookup then yields whatever BeanFactory gives for -1, and the method returns an
        // empty name whenever the bean is null.
        string imageName = string.Empty;
        int butthonId = -1;
        MarchEvent marchEvt = null;
        MapBuildEvent buildEvt = null;
        if (evt is MarchEvtModel)
        {
            marchEvt = (evt as MarchEvtModel).evtSD;
            switch (marchEvt.type)
            {
                case MarchEvtType.evtGoOut:
                    break;
                case MarchEvtType.evtGoBack:
                    break;
                case MarchEvtType.eveOver:
                    break;
                case MarchEvtType.evtFightDraw:
                    butthonId = 20;
                    break;
                case MarchEvtType.evtTunTian:
                    butthonId = 15;
                    break;
                case MarchEvtType.evtTraining:
                    butthonId = 16;
                    break;
                case MarchEvtType.evtSweeping:
                    break;
                case MarchEvtType.evtQuartere:
                    break;
                case MarchEvtType.evtDispatch:
                    break;
            }
        }
        else if (evt is MapBuildEvent)
        {
            buildEvt = evt as MapBuildEvent;
            switch (buildEvt.type)
            {
                case MapBuildEvtType.end:
                    break;
                case MapBuildEvtType.build:
                    butthonId = 17;
                    break;
                case MapBuildEvtType.upgrade:
                    break;
                case MapBuildEvtType.dismantle:
                    butthonId = 18;
                    break;
                case MapBuildEvtType.giveUp:
                    butthonId = 19;
                    break;
            }
        }
        t_battleButtonBean bean = BeanFactory.getTileMenuButton(butthonId);
        if (bean != null)
        {
            imageName = bean.pic;
        }
        return imageName;
    }

    /// <summary>
    /// Only activates obj; coord and layer are not used by the shown body. setSliderCoord is its
    /// only caller here.
    /// </summary>
    public void setObjToLayerAtCoord(GameObject obj, Vector2 coord, EnumMapLayer layer, bool isRotaion = false)
    {
        obj.SetActive(true);
        if (isRotaion)
        {
        }
       
    }

    /// <summary>
    ///    添加到3d 地图上
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="coord"></param>
    /// <param name="layer"></param>
    /// <param name="isRotaion"></param>
    public void setObjTo3DLayerAtCoord(GameObject obj, Vector2 coord, bool isRotaion = false, EnumMap3DLayer layer = EnumMap3DLayer.ground)
    {
        // The layer argument is not passed on. Every object goes to the ground 3D layer at coord
        // with 0 as the third argument, and is activated after placement.
        RegionMapviewCtr.Singleton.addTo3DLayer(obj, coord, 0, EnumMap3DLayer.ground);
        obj.SetActive(true);
        if (isRotaion)
        {
        }
    }

    /// <summary>
    /// 刷新当前视图
    /// </summary>
    public void refreshView()
    {
        // Exists so outside callers can redraw without going through updateData; it does not
        // reload any event data.
        displayeView();
    }

    /// <summary>
    /// DestroyImmediate removes the badge clones made by getZhuShouObj and
    /// handleFightDrawIconAndCount at once rather than at frame end, so a redraw in the same frame
    /// does not find stale copies. Clearing the list afterwards keeps a later call from touching
    /// destroyed objects.
    /// </summary>
    public void destroyCloneOjbs(){
        foreach (var go in tempCloneOjbs)
        {
            GameObject.DestroyImmediate(go);
        }
        tempCloneOjbs.Clear();
    }

    /// <summary>
    /// Puts a pooled overlay back to its idle state: clones gone, object inactive, follow disabled,
    /// effects and UI moved back under this transform, everything hidden and the timer stopped. The
    /// stored dictionaries are left as they are; updateData clears them on next use.
    /// </summary>
    public void reset()
    {
        destroyCloneOjbs();
        this.gameObject.SetActive(false);
        if (this.follow != null)
        {
            this.follow.enabled = false;
        }
        if (this.ue_marchFightDraw != null)
        {
            this.ue_marchFightDraw.transform.SetParent(this.gameObject.transform);
        }
        if (this.um_BuildEffect != null)
        {
            this.um_BuildEffect.transform.SetParent(this.gameObject.transform);
        }
        if (this.ue_evtStatusEft != null)
        {
            this.ue_evtStatusEft.transform.SetParent(this.gameObject.transform);
        }
        this.ui_countDown.SetParent(this.gameObject.transform);
        this.ui_zhuShouObj.SetParent(this.gameObject.transform);
        setDefalutHideObj();
        stopCountDown();
    }

    /// <summary>
    /// Drives one full refresh for a tile. It clears both dictionaries, names the object after the
    /// tile coordinate and stores mCoord, then filters the incoming events. Follow and display run
    /// only when at least one event was stored, so a tile with nothing lasting keeps whatever
    /// active state it had.
    /// </summary>
    public void updateData(MapTile tile, MarchEvtModel[] evts, MapBuildEvent buildEvt)
    {
        resetData();
        this.tile = tile;
        // The object name becomes the coordinate string, for example "(12.0, 7.0)". That makes
        // pooled instances easy to tell apart in the hierarchy.
        this.gameObject.name = tile.MCoord2.ToString();
        this.mCoord = tile.MCoord2;
        // Both filters run even if the first returns true; the || only combines their results
        // afterwards.
        bool result1 = isHandleMarchEvent(evts);
        bool result2 = isHandleBuildEvent(buildEvt);
        if (result1 || result2)
        {
            //设置跟随父节点移动
            if (this.follow == null)
            {
                // The UIFollowModel is attached once and then reused. DoStart re-targets it at the
                // new tile's ground object on every update.
                this.follow = this.gameObject.getOrAddComponent<UIFollowModel>();
            }
            this.follow.DoStart(tile.uf_ground, 257, true, true);
            displayeView();
        }
    }

    /// <summary>
    /// Called before the new events are applied, so nothing from the previously shown tile
    /// survives.
    /// </summary>
    private void resetData()
    {
        this.marchEvts.Clear();
        this.buildEvts.Clear();
    }

    /// <summary>
    /// Private partial refresh for march events only; it redraws just when the filter reports a
    /// change.
    /// </summary>
    private void updateMarchData(MarchEvtModel[] evts)
    {
        if (isHandleMarchEvent(evts))
        {
            displayeView();
        }
    }

    /// <summary>
    /// Private partial refresh for the build event only; same rule as updateMarchData.
    /// </summary>
    private void updateBuildData(MapBuildEvent evt)
    {
        if (isHandleBuildEvent(evt))
        {
            displayeView();
        }
    }

    /// <summary>
    /// Stores an item only when isDurabilityEvent is true and its filedType is not noField. Because
    /// marchEvts is cleared first, the lookup finds an entry only if the same uId appeared earlier
    /// in this evts array; that later item then replaces or removes it. Returns true if any item
    /// was stored, replaced or removed. Example: [durable uId 5, short uId 6] stores 5, skips 6 and
    /// returns true.
    /// </summary>
    public bool isHandleMarchEvent(MarchEvtModel[] evts)
    {
        bool isMainEvt = false;
        bool isDurabilityEvent = false;
        bool result = false;
        marchEvts.Clear();
        foreach (MarchEvtModel item in evts)
        {
            isMainEvt = item.isMainEvt;
            isDurabilityEvent = item.isDurabilityEvent;
            MarchEvtModel evt = getMarchEvt(item.evtSD.uId);
            bool isChange = true;
            if (evt == null)
            {
                if (isDurabilityEvent && item.evtSD.filedType != EnumFieldType.noField)
                {
                    marchEvts[item.evtSD.uId] = item;
                }
                else
                {
                    isChange = false;
                }
            }
            else
            {
                if (isDurabilityEvent && item.evtSD.filedType != EnumFieldType.noField)
                {
                    replaceMarchEvent(item);
                }
                else
                {
                    removeMarchEvt(item.evtSD.uId);
                }
            }
            if (isChange)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// After the Clear the lookup always returns null for the single event. The result is true only
    /// when evt is non-null, MarchPathMgr reports it as a durability event and its filedType is not
    /// noField; in that case it is stored under evt.uId.
    /// </summary>
    public bool isHandleBuildEvent(MapBuildEvent evt)
    {
        bool result = true;
        buildEvts.Clear();
        if (evt == null)
        {
            result = false;
        }
        else
        {
            MapBuildEvent tempEvt = getBuildEvt(evt.uId);
            bool isDurabilityEvent = SingletonTemplate<MarchPathMgr>.Singleton.isDurabilityEvent(evt);
            if (tempEvt == null)
            {
                if (isDurabilityEvent && evt.filedType != EnumFieldType.noField)
                {
                    buildEvts[evt.uId] = evt;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                if (isDurabilityEvent && evt.filedType != EnumFieldType.noField)
                {
                    replaceBuildEvent(evt);
                }
                else
                {
                    removeBuildEvt(evt.uId);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 根据事件id 移除事件驻守
    /// </summary>
    /// <param name="evtId"></param>
    private void removeMarchEvt(long evtId)
    {
        if (marchEvts.ContainsKey(evtId))
        {
            marchEvts.Remove(evtId);
        }
    }

    /// <summary>
    /// Replaces only an existing key and reports whether it did; it never inserts.
    /// </summary>
    private bool replaceMarchEvent(MarchEvtModel evt)
    {
        bool result = false;
        if (marchEvts.ContainsKey(evt.evtSD.uId))
        {
            marchEvts[evt.evtSD.uId] = evt;
            result = true;
        }
        return result;
    }

    private void removeBuildEvt(long evtId)
    {
        if (buildEvts.ContainsKey(evtId))
        {
            buildEvts.Remove(evtId);
        }
    }

    /// <summary>
    /// Build-event twin of replaceMarchEvent: it overwrites only a present uId.
    /// </summary>
    private bool replaceBuildEvent(MapBuildEvent evt)
    {
        bool result = false;
        if (buildEvts.ContainsKey(evt.uId))
        {
            buildEvts[evt.uId] = evt;
            result = true;
        }
        return result;
    }

    /// <summary>
    /// isMainEvt is not used in the lookup; the result depends on evtId alone and is null when
    /// absent.
    /// </summary>
    public MarchEvtModel getMarchEvt(long evtId, bool isMainEvt = true)
    {
        if (this.marchEvts.ContainsKey(evtId))
        {
            return this.marchEvts[evtId];
        }
        return null;
    }

    public MapBuildEvent getBuildEvt(long evtId)
    {
        if (this.buildEvts.ContainsKey(evtId))
        {
            return this.buildEvts[evtId];
        }
        return null;
    }

    /// <summary>
    /// 区域数据显示
    /// </summary>
    public void displayeView()
    {
        // When a script type and instance are bound through wantType and lsInstance, the whole
        // display is handed to that instance's "displayeView" method and none of the local logic
        // below runs.
        if (this.wantType != null && lsInstance != null)
        {
            LSHelp.CallMethod(this.wantType, lsInstance, "displayeView", CLRSharp.MethodParamList.constEmpty());
        }
        else
        {
            this.gameObject.SetActive(true);
            // Clones from the previous display must go first, because handleFightDraw and
            // handleZhuFangShow below add new ones to the same list.
            destroyCloneOjbs();

            MarchEvtModel fightEvt = getMostTimeFightDrawEvt();
            handleFightDraw(fightEvt);

            MapBuildEvent createEvt = getMostTimeCreateEvt();
            handleCreateBuildShow(createEvt);

            MapBuildEvent dismantleEvt = getMostTimeDismantleEvt();
            MapBuildEvent giveupEvt = getMostTimeGiveUpEvt();

            MarchEvtModel collectEvt = getMostTimeCollectEvt();
            MarchEvtModel yanXiEvt = getMostTimeYanXiEvt();
            MarchEvtModel zhuShouEvt = getMostTimeZhuShou();

            // A build-in-progress suppresses the TunTian, training and garrison ground effect. The
            // call with no arguments reaches setZhuFangTonden with null, which hides
            // ue_evtStatusEft.
            if (createEvt != null)
            {
                handleZhuFangTonden();
            }
            else
            {
                handleZhuFangTonden(zhuShouEvt, yanXiEvt, collectEvt);
            }

            // Non-main garrison and collect events can still drive the ground effect above, but
            // they are dropped here so they cannot claim the countdown bar.
            if (zhuShouEvt != null && zhuShouEvt.isMainEvt == false)
            {
                zhuShouEvt = null;
            }
            if (collectEvt != null && collectEvt.isMainEvt == false)
            {
                collectEvt = null;
            }

            handleZhuFangShow();

            handleCountDownSlider(zhuShouEvt,yanXiEvt,collectEvt, giveupEvt, dismantleEvt, createEvt, fightEvt);
            HandleAllEffectDisplay();
        }
    }

    /// <summary>
    /// The methods from here down to getMostTimeZhuShou pick the single displayed event for one
    /// type each, using the two selectors below.
    /// </summary>
    public MarchEvtModel getMostTimeFightDrawEvt()
    {
        MarchEvtModel result = null;
        result = getMostTimeMarchEvt(MarchEvtType.evtFightDraw);
        return result;
    }
    public MapBuildEvent getMostTimeCreateEvt()
    {
        MapBuildEvent result = null;
        result = getMostTimeBuildEvt(MapBuildEvtType.build);
        return result;
    }

    public MapBuildEvent getMostTimeDismantleEvt()
    {
        MapBuildEvent result = null;
        result = getMostTimeBuildEvt(MapBuildEvtType.dismantle);
        return result;
    }

    public MapBuildEvent getMostTimeGiveUpEvt()
    {
        MapBuildEvent result = null;
        result = getMostTimeBuildEvt(MapBuildEvtType.giveUp);
        return result;
    }

    public MarchEvtModel getMostTimeCollectEvt()
    {
        MarchEvtModel result = null;
        result = getMostTimeMarchEvt(MarchEvtType.evtTunTian);
        return result;
    }

    public MarchEvtModel getMostTimeYanXiEvt()
    {
        MarchEvtModel result = null;
        result = getMostTimeMarchEvt(MarchEvtType.evtTraining);
        return result;
    }

    public MarchEvtModel getMostTimeZhuShou()
    {
        MarchEvtModel result = null;
        result = getMostTimeMarchEvt(MarchEvtType.evtQuartere);
        return result;
    }

    /// <summary>
    /// 获得时间最长的事件模型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public MarchEvtModel getMostTimeMarchEvt(MarchEvtType type)
    {
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        List<MarchEvtModel> evts = getMarchEvts(type);
        MarchEvtModel result = null;
        long time = -1;
        if (evts != null)
        {
            for (int i = 0; i < evts.Count; i++)
            {
                MarchEvtModel evt = evts[i];
                long remainTime = getRemainTime(evt.evtSD);
                if (result != null)
                {
                    bool isMyResultEvt = result.evtSD.userId == userId;
                    bool isMyEvt = evt.evtSD.userId == userId;
                    if (result.isMainEvt && !evt.isMainEvt)
                    {
                        continue;
                    }
                    else if (!result.isMainEvt && evt.isMainEvt)
                    {
                        time = remainTime;
                        result = evt;
                    }
                    else if (!isMyResultEvt && isMyEvt)
                    {
                        time = remainTime;
                        result = evt;
                    }
                    //都是自己的或都不是自己的时间比较
                    else if ((isMyResultEvt && isMyEvt) || (!isMyResultEvt && !isMyEvt))
                    {
                        if (remainTime < time)
                        {
                            time = remainTime;
                            result = evt;
                        }
                    }
                }
                else
                {
                    time = remainTime;
                    result = evt;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 获得时间最长的建筑事件
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public MapBuildEvent getMostTimeBuildEvt(MapBuildEvtType type)
    {
        // time starts at -1, so the first event is taken only if its remaining time is 0 or more.
        // After that, a held event belonging to someone else is replaced by the next one
        // unconditionally; an own held event is replaced only by a longer remaining time. Example:
        // own 100 s then own 200 s picks 200 s.
        MapBuildEvent result = null;
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        List<MapBuildEvent> evts = getBuildEvts(type);
        long time = -1;
        if (evts != null)
        {
            for (int i = 0; i < evts.Count; i++)
            {
                MapBuildEvent evt = evts[i];
                long remainTime = getRemainTime(evt);
                if (result != null)
                {
                    //result 显示的不是己方的事件
                    if (result.userId != userId)
                    {
                        time = remainTime;
                        result = evt;
                    }
                    else if (time < remainTime)
                    {
                        time = remainTime;
                        result = evt;
                    }
                }
                else
                {
                    if (time < remainTime)
                    {
                        time = remainTime;
                        result = evt;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Later checks overwrite earlier ones, which gives the bar's priority. Fight draw is highest;
    /// then build events in the order create over dismantle over give up, each clearing any march
    /// choice; then collect over training over garrison. With nothing chosen, null is still saved
    /// as the top event, which hides the bar.
    /// </summary>
    public void handleCountDownSlider(MarchEvtModel zhuFangEvt, MarchEvtModel yanXiEvt, MarchEvtModel collectEvt, MapBuildEvent giveupEvt, MapBuildEvent dismantleEvt, MapBuildEvent createEvt,MarchEvtModel fightDrawEvt)
    {
        MarchEvtModel marchEvt = null;
        MapBuildEvent buildEvt = null;
        if (zhuFangEvt != null)
        {
            marchEvt = zhuFangEvt;
        }
        if (yanXiEvt != null)
        {
            marchEvt = yanXiEvt;
        }
        if (collectEvt != null)
        {
            marchEvt = collectEvt;
        }

        if (giveupEvt != null)
        {
            buildEvt = giveupEvt;
            marchEvt = null;
        }
        if (dismantleEvt != null)
        {
            buildEvt = dismantleEvt;
            marchEvt = null;
        }
        if (createEvt != null)
        {
            buildEvt = createEvt;
            marchEvt = null;
        }
        if (fightDrawEvt != null)
        {
            marchEvt = fightDrawEvt;
            buildEvt = null;
        }
        if (buildEvt == null && marchEvt == null)
        {
            handleSliderIsShow(marchEvt, true);
        }
        else
        {
            if (marchEvt != null)
            {
                handleSliderIsShow(marchEvt, true);
            }
            else if (buildEvt != null)
            {
                handleSliderIsShow(buildEvt, true);
            }
        }
        
    }

    /// <summary>
    /// When the fight-draw effect is active the status effect is switched off, so the two ground
    /// effects never show together.
    /// </summary>
    public void HandleAllEffectDisplay()
    {
        bool isFightDisplay = this.ue_marchFightDraw != null && this.ue_marchFightDraw.gameObject.activeSelf;
        if (isFightDisplay)
        {
            if (this.ue_evtStatusEft != null)
            {
                this.ue_evtStatusEft.SetActive(false);
            }
        }
        else
        {
            isFightDisplay = this.ue_evtStatusEft != null && this.ue_evtStatusEft.activeSelf;
        }
    }

    /// <summary>
    /// Re-shows the saved top event without overwriting it. It lets callers restore the bar after
    /// something else has used it.
    /// </summary>
    public void showDefaultSlider(){
        handleSliderIsShow(this.curTopEvt, false);
    }

    /// <summary>
    /// 倒记时栏显示
    /// </summary>
    public void handleSliderIsShow<T>(T evt, bool isSaveTopEvt = false)
    {
        // A march event is shown when isHaveCountDown is set. A build event is shown when
        // MarchPathMgr calls it a durability event. Anything else, including null, hides both bar
        // parts and stops the timer.
        if (isSaveTopEvt)
        {
            this.curTopEvt = evt;
        }
        bool isShow = false;
        if (evt != null)
        {
            if (evt is MarchEvtModel)
            {
                MarchEvtModel model = evt as MarchEvtModel;
                isShow = model.isHaveCountDown;
            }
            else if (evt is MapBuildEvent)
            {
                isShow = SingletonTemplate<MarchPathMgr>.Singleton.isDurabilityEvent(evt as MapBuildEvent);
            }
        }
        if (!isShow)
        {
            isShowCountDownSlider(false);
            isShowCountDownNumber(false);
            stopCountDown();
            return;
        }
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        bool isMainMarchEvt = false;
        long startTime = 0L;
        long endTime = 0L;
        this.ui_countDown.gameObject.SetActive(true);
        this.ui_countDownSlider.value = 0;
        if (evt is MarchEvtModel)
        {
            MarchEvent marchEvt = (evt as MarchEvtModel).evtSD;
            startTime = marchEvt.startTime;
            endTime = marchEvt.endTime;
            isMainMarchEvt = marchEvt.userId == userId ? true : false;
            // Both conditions reduce to: the event belongs to the current user and is not a
            // garrison. The badge count is the number of own main events of that type, so a single
            // event shows no number.
            isShowCountDownNumber((marchEvt.type == MarchEvtType.evtFightDraw && isMainMarchEvt) || (isMainMarchEvt && marchEvt.type != MarchEvtType.evtQuartere) ? true : false, getMarchEvtCount(marchEvt.type, EnumEvtBelong.own));
            isShowCountDownSlider(isMainMarchEvt && marchEvt.type != MarchEvtType.evtQuartere ? true : false);
        }
        else if (evt is MapBuildEvent)
        {
            MapBuildEvent buildEvt = evt as MapBuildEvent;
            startTime = buildEvt.startTime;
            endTime = buildEvt.endTime;
            isMainMarchEvt = buildEvt.userId == userId ? true : false;
            // Build events show the icon and bar only for the current user, with count 0 so the
            // number badge stays hidden.
            isShowCountDownNumber(isMainMarchEvt, 0);
            isShowCountDownSlider(isMainMarchEvt);
        }
        setEvtTypeImage(evt);
        countDownEvt(startTime, endTime);
    }

    /// <summary>
    /// Depends on getEvtTypeImageName. For types without a mapped id the sprite is set from an
    /// empty name, then the image is resized to native size.
    /// </summary>
    public void setEvtTypeImage<T>(T evt)
    {
        //根据事件类型显示图标
        string imageName = getEvtTypeImageName<T>(evt);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_typeImage, imageName);
        this.ui_typeImage.gameObject.setNativeSize();
    }

    /// <summary>
    /// 获取剩余时间
    /// </summary>
    /// <returns></returns>
    public long getRemainTime(MarchEvent evt)
    {
        // Seconds until endTime measured against TimeUtils.currentMilliseconds(false), truncated
        // toward zero and negative once the end has passed. Null gives -1. Example: 2500 ms left
        // becomes 2.5 and then 2.
        long result = -1;
        if (evt != null)
        {
            long servertime = TimeUtils.currentMilliseconds(false);
            result = (long)((evt.endTime - servertime) * 0.001f);
        }
        return result;
    }

    /// <summary>
    /// Same calculation as the MarchEvent overload, for build events.
    /// </summary>
    public long getRemainTime(MapBuildEvent evt)
    {
        long result = -1;
        if (evt != null)
        {
            long servertime = TimeUtils.currentMilliseconds(false);
            result = (long)((evt.endTime - servertime) * 0.001f);
        }
        return result;
    }
    /// <summary>
    /// 倒记时
    /// </summary>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
    public void countDownEvt(long startTime, long endTime)
    {
        // The old timer is always stopped first. With endTime 0 or less no new timer starts and
        // the bar keeps the zero value that handleSliderIsShow set. Example: start 0, end 600000
        // ms, now 180000 ms gives total 600 s, remaining 420 s, used 180 s, slider 0.3.
        stopCountDown();
        if (endTime > 0)
        {
            this.timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, new UnityEngine.Events.UnityAction(countdown), -1, string.Empty);
            //倒计时总时间;
            this.mTotalTime = (long)((endTime - startTime) * 0.001f);
            long servertime = TimeUtils.currentMilliseconds(false);
            //倒记时剩余时间;
            this.remainTime = (long)((endTime - servertime) * 0.001f);
            //倒计时已用时间;
            long useTime = mTotalTime - remainTime;
            //显示剩余时间文本;
            this.ui_countDownText.text = StringUtils.NumberTimeFormat(this.remainTime * 1000, "HH-MM-SS");
            //计算时间百分比;
            float param = (float)useTime / (float)mTotalTime;
            //显示剩余时间进度条;
            this.ui_countDownSlider.value = param;
        }
    }

    /// <summary>
    /// Each tick removes one second locally rather than re-reading the server clock. Example: with
    /// remainTime 1, the tick shows 0 and a full slider; the next tick reaches -1 and stops the
    /// timer.
    /// </summary>
    public void countdown()
    {
        remainTime--;
        if (remainTime < 0)
        {
            stopCountDown();
        }
        else
        {
            this.ui_countDownText.text = StringUtils.NumberTimeFormat(this.remainTime * 1000L, "HH-MM-SS");
            long useTime = this.mTotalTime - this.remainTime;
            //计算时间百分比;
            this.ui_countDownSlider.value = (float)useTime / (float)mTotalTime;
        }
    }

    /// <summary>
    /// 是否有其他事件
    /// </summary>
    /// <returns></returns>
    public bool isHaveTileEvents()
    {
        // True when either dictionary has an entry, so a tile with only a stored build event still
        // counts as having events.
        bool result = true;
        if (this.marchEvts.Count <= 0 && this.buildEvts.Count <= 0)
        {
            result = false;
        }
        return result;
    }


	/// <summary>
	/// 是否显示倒数计时滑动条控件.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
    public  void isShowCountDownSlider(bool isShow)
	{
        // Toggles the slider and its time text together; the type icon and number badge are
        // handled by isShowCountDownNumber.
        this.ui_countDownSlider.gameObject.SetActive(isShow);
        this.ui_countDownText.gameObject.SetActive(isShow);
	}

    /// <summary>
    /// The icon always follows isShow, but the number badge needs a count above 1. Example: count 1
    /// shows the icon with no badge, count 3 shows "3", and count 0 hides the badge.
    /// </summary>
    public void isShowCountDownNumber(bool isShow, int count = 0)
    {
        this.ui_typeImage.gameObject.SetActive(isShow);
        this.ui_numImage.gameObject.SetActive(isShow);
        this.ui_numText.gameObject.SetActive(isShow);
        if (isShow)
        {
            if (count > 0)
            {
                if (count > 1)
                {
                    this.ui_numImage.gameObject.SetActive(true);
                    this.ui_numText.gameObject.SetActive(true);
                    this.ui_numText.text = count.ToString();
                }
                else
                {
                    this.ui_numImage.gameObject.SetActive(false);
                    this.ui_numText.gameObject.SetActive(false);
                }
            }
            else
            {
                this.ui_numImage.gameObject.SetActive(false);
                this.ui_numText.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置倒记时坐标
    /// </summary>
    /// <param name="coord"></param>
    public void setSliderCoord(Vector2 coord)
    {
        // Moves the real countdown bar, not a clone, and with the shown setObjToLayerAtCoord it is
        // only made active.
        setObjToLayerAtCoord(this.ui_countDown.gameObject, coord, EnumMapLayer.marchCountDownLayer, true);
    }

    /// <summary>
    /// Safe to call on each reset and before each new countdown, so timers do not stack.
    /// </summary>
    public void stopCountDown(){
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timerId);
    }

    /// <summary>
    /// Filters neighbours from RegionMapviewCtr. TunTian keeps neighbours owned by the current user
    /// whose element type is res; garrison keeps neighbours in the user's union. Any other type
    /// returns an empty list.
    /// </summary>
    public List<Vector2> getAroundCoords(Vector2 coord, MarchEvtType type)
    {
        List<Vector2> coords = RegionMapviewCtr.Singleton.getAroundCoords(coord);
        List<Vector2> targetCoords = new List<Vector2>();//新区域的屯田坐标点;
        for (int i = 0; i < coords.Count; i++)
        {
            MapTileInfo info = RegionMapviewCtr.Singleton.GetMapInfoByCoor(coords[i]);
            bool isHandle = false;
            switch (type)
            {
                case MarchEvtType.evtTunTian:
                    //坐标是属于人口战略点才有屯田
                    if (info != null && info.playerId == SingletonEx<DataMgr>.Singleton.user.userId && RegionMapManager.Singleton.GetMapElementTypeById(info.elementType) == TileTypeEnum.res)
                    {
                        isHandle = true;
                    }
                    break;
                case MarchEvtType.evtQuartere:
                    if (info != null)
                    {
                        if (info.unionId.Equals(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId))
                        {
                            isHandle = true;
                        }
                    }
                    break;
            }
            if (isHandle)
            {
                targetCoords.Add(coords[i]);
            }
            
        }
        return targetCoords;
    }

     /// <summary>
     /// 建造类型的处理
     /// </summary>
     /// <param name="evt"></param>
     public void handleCreateBuildShow(MapBuildEvent evt)
     {
         //建造中的事件显示,分为两种,evtFort,evtCity;
         if (evt != null)
         {
             // Only FenJiDi and BingZhan map to a model name; other element types leave resName
             // empty before instantiation.
             string resName = string.Empty;
             TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(evt.elementType);
             switch (type)
             {
                 case TileTypeEnum.FenJiDi:
                     resName = "city_130100";
                     break;
                 case TileTypeEnum.BingZhan:
                     resName = "build_140100";
                     break;
             }

			 // The existing model is kept when its name matches resName and rebuilt otherwise.
			 // Setting the name right after instantiation is what makes the next comparison work.
			 if (this.um_BuildEffect == null) {
                 this.um_BuildEffect = SingletonTemplate<Res>.Singleton.InstantiateModel(resName);
				 this.um_BuildEffect.gameObject.name = resName;
			 }
             else if (!this.um_BuildEffect.name.Equals(resName))
             {
				 GameObject.DestroyImmediate(this.um_BuildEffect);
				 this.um_BuildEffect = SingletonTemplate<Res>.Singleton.InstantiateModel(resName);
                 this.um_BuildEffect.gameObject.name = resName;
			 }
             setObjTo3DLayerAtCoord(this.um_BuildEffect, mCoord);
         }
		 else if(this.um_BuildEffect != null)
		{
			this.um_BuildEffect.SetActive(false);
		}
     }


     /// <summary>
     /// 驻守
     /// </summary>
     public void handleZhuFangShow()
     {
         // Garrison badges are drawn at this tile's own coordinate, mCoord.
         setZhuShouImage(this.mCoord);
     }

     /// <summary>
     /// Only main garrison events are counted, grouped into own, union and other. Belongs with a
     /// zero count are left out, so each dictionary entry produces exactly one badge.
     /// </summary>
     public void setZhuShouImage(Vector2 coord)
     {
         int ourCount = getMarchEvtCount(MarchEvtType.evtQuartere, EnumEvtBelong.own);
         int unionCount = getMarchEvtCount(MarchEvtType.evtQuartere, EnumEvtBelong.union);
         int otherCount = getMarchEvtCount(MarchEvtType.evtQuartere, EnumEvtBelong.other);
         Dictionary<EnumEvtBelong, int> zhuShou = new Dictionary<EnumEvtBelong, int>();
         if (ourCount > 0)
         {
             zhuShou[EnumEvtBelong.own] = ourCount;
         }
         if (unionCount > 0)
         {
             zhuShou[EnumEvtBelong.union] = unionCount;
         }
         if (otherCount > 0)
         {
             zhuShou[EnumEvtBelong.other] = otherCount;
         }
         handleZhuShouCount(zhuShou);
     }

     /// <summary>
     /// Count is never negative, so the else branch always runs. Position and icon depend on
     /// belong: own goes to (10, 25), union and other to (-5, 20), with icon ids 21, 33 and 35 read
     /// through BeanFactory. The number shows only above 1.
     /// </summary>
     public void handleZhuShouCount(Dictionary<EnumEvtBelong, int> zhuShou)
     {
         if (zhuShou.Values.Count < 0)
         {
             this.ui_zhuShouObj.gameObject.SetActive(false);
         }
         else
         {
             int i = 0;
             foreach (EnumEvtBelong key in zhuShou.Keys)
             {
                 GameObject go = getZhuShouObj();
                 go.name = go.name + "驻守";
                 i++;
                 int num = zhuShou[key];
                 Transform bgNum = go.FindScriptInChilds<Transform>("zhuShouBgNum");
                 Image typeImage = go.FindScriptInChilds<Image>("zhuShouTypeImage");
                 Text text = go.FindScriptInChilds<Text>("zhuShouNum");
                 int butthonId = 0;
                 Vector2 coord = Vector2.zero;
                 switch (key)
                 {
                     case EnumEvtBelong.invalid:
                         break;
                     case EnumEvtBelong.own:
                         //我方
                         butthonId = 21;
                         coord = new Vector2(10, 25);
                         break;
                     case EnumEvtBelong.union:
                         butthonId = 33;
                         coord = new Vector2(-5, 20);
                         //联盟
                         break;
                     case EnumEvtBelong.other:
                         //他方的
                         butthonId = 35;
                         coord = new Vector2(-5, 20);
                         break;
                 }
                 
                 go.transform.localPosition = coord;
                 t_battleButtonBean bean = BeanFactory.getTileMenuButton(butthonId);
                 string imageName = string.Empty;
                 if (bean != null)
                 {
                     imageName = bean.pic;
                 }
                 SingletonTemplate<Res>.Singleton.SetImageSprite(typeImage, imageName);
                 typeImage.SetNativeSize();
                 //设置图片和数值
                 if (num > 0)
                 {
                     go.SetActive(true);
                     //大于0时才会显示
                     if (num > 1)
                     {
                         //大于1的时候显示角标和数值
                         bgNum.gameObject.SetActive(true);
                         text.gameObject.SetActive(true);
                         text.text = num.ToString();
                     }
                     else
                     {
                         bgNum.gameObject.SetActive(false);
                         text.gameObject.SetActive(false);
                     }
                 }
                 else
                 {
                     bgNum.gameObject.SetActive(false);
                     text.gameObject.SetActive(false);
                 }
             }
             
         }
     }

     /// <summary>
     /// 返回一个准备好的驻守图标对象
     /// </summary>
     /// <returns></returns>
     public GameObject getZhuShouObj()
     {
         // The template itself is handed out only while it is active. setDefalutHideObj
         // deactivates it, so normally a clone is made under this object and recorded in
         // tempCloneOjbs for the next destroyCloneOjbs.
         if (this.ui_zhuShouObj.gameObject.activeSelf)
         {
             return this.ui_zhuShouObj.gameObject;
         }
         else
         {
             GameObject cloneObj = GameObject.Instantiate(this.ui_zhuShouObj.gameObject) as GameObject;
             cloneObj.transform.parent = this.gameObject.transform;
             cloneObj.transform.localScale = Vector3.one;
             tempCloneOjbs.Add(cloneObj);
             return cloneObj;
         }
     }


     /// <summary>
     /// 中心点屯田与练习，中心点并不是，就某坐标为中心，周围显示
     /// </summary>
     public void handleZhuFangTonden(MarchEvtModel zhuFangEvt = null, MarchEvtModel yanXiEvt = null, MarchEvtModel tunTianEvt = null)
     {
         // Later non-null arguments overwrite earlier ones, so TunTian beats training, which beats
         // garrison, when picking the single ground effect.
         MarchEvtModel evt=null ;
         if (zhuFangEvt != null)
         {
             evt = zhuFangEvt;
         }
         if (yanXiEvt != null)
         {
             evt = yanXiEvt;
         }
         if (tunTianEvt != null)
         {
             evt = tunTianEvt;
         }
         setZhuFangTonden(evt);
     }


     /// <summary>
     /// 设置屯田
     /// </summary>
    public void setZhuFangTonden(MarchEvtModel evt = null)
     {
         // The effect needs both an event and tile info for mCoord, and the tile's element type
         // must be res or invalid. TunTian also needs the tile owner to be the event's user and
         // type res. Training has no further check.
         MapTileInfo tileInfo = SingletonEx<DataMgr>.Singleton.getMapInfo(RegionMapManager.Singleton.getStarIdByCoord(mCoord), mCoord);
         bool result = evt != null && tileInfo != null;
         if (result)
         {
             //因为屯田和练习只存在于战略点，所以不存在则显示，存在与否由服务器判断;
             //判断是否是使人口点，如果不是，则直接显示;
             TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(tileInfo.elementType);

             if (type != TileTypeEnum.res && type != TileTypeEnum.invalid)
             {
                 result = false;
             }
             if (result)
             {
                 switch (evt.evtSD.type)
                 {
                     case MarchEvtType.evtTunTian:
                         //屯田只能存在于自己领地的人口点，否则返回;
                         if (tileInfo.playerId != evt.evtSD.userId || type != TileTypeEnum.res)
                         {
                             result = false;
                         }
                         break;
                     case MarchEvtType.evtQuartere:
                         if (type != TileTypeEnum.res && type != TileTypeEnum.invalid)
                         {
                             result = false;
                         }
                         else
                         {
                             //只能存在于己方帮派的人口点或则其他地方，否则不显示;
                             if (tileInfo.playerId != evt.evtSD.userId)
                             {
                                 if (tileInfo.unionId > 0)
                                 {
                                     if (tileInfo.supUnionId > 0)
                                     {
                                         //曾经被占领过;
                                         if (tileInfo.supUnionId != evt.evtSD.unionId)
                                         {
                                             result = false;
                                         }
                                     }
                                     else
                                     {
                                         if (tileInfo.unionId != evt.evtSD.unionId)
                                         {
                                             result = false;
                                         }
                                     }
                                 }
                                 else if (tileInfo.supUnionId > 0)
                                 {
                                     if (tileInfo.supUnionId != evt.evtSD.unionId)
                                     {
                                         result = false;
                                     }
                                 }
                                 else
                                 {
                                     result = false;
                                 }
                             }
                         }
                        
                         break;
                 }
             }
         }
         if (result)
         {
             setCenterCoordImage(this.mCoord, evt);
         }
         else if(this.ue_evtStatusEft != null)
		 {
			this.ue_evtStatusEft.SetActive(result);
		 }
     }

    public void setCenterCoordImage(Vector2 centerCoord, MarchEvtModel evt)
    {
        // Non-main events use the same effect name with "_2" appended. Because the object is
        // renamed to resName after placement, the next call reuses it when the name matches and
        // otherwise destroys and re-instantiates it.
        string resName = getEvtStatusEffecttName(evt.evtSD.type);
        if (evt.isMainEvt == false)
        {
            resName = resName + "_2";
        }
        if (!(this.ue_evtStatusEft != null && this.ue_evtStatusEft.name.Equals(resName)))
        {
            GameObject.DestroyImmediate(this.ue_evtStatusEft);
            this.ue_evtStatusEft = SingletonTemplate<Res>.Singleton.InstantiateCEffect(resName);
        }
        // InstantiateCEffect may return null, so placement and renaming happen only when an object
        // exists.
        if (this.ue_evtStatusEft != null)
        {
            this.ue_evtStatusEft.SetActive(true);
            setObjTo3DLayerAtCoord(this.ue_evtStatusEft, centerCoord, false, EnumMap3DLayer.ground);
            ue_evtStatusEft.name = resName;
        }
    }

    /// <summary>
    /// Maps march type to a TileMenuButton id for the ground-effect resource: fight draw 26,
    /// TunTian 22, training 27, garrison 24. Unlisted types use -1, and a missing bean gives an
    /// empty name.
    /// </summary>
    public string getEvtStatusEffecttName(MarchEvtType type)
    {
        string imageName = string.Empty;
        int butthonId = -1;
        switch (type)
        {
            case MarchEvtType.evtFightDraw:
                butthonId = 26;
                break;
            case MarchEvtType.evtTunTian:
                butthonId = 22;
                break;
            case MarchEvtType.evtTraining:
                butthonId = 27;
                break;
            case MarchEvtType.evtQuartere:
                butthonId = 24;
                break;
        }
        t_battleButtonBean bean = BeanFactory.getTileMenuButton(butthonId);
        if (bean != null)
        {
            imageName = bean.pic;
        }
        return imageName;
    }

    #region 战平显示
    public void handleFightDraw(MarchEvtModel marchEvt)
    {
        // Runs for null, which hides the effect, or for an event whose start and end times are
        // both positive. An event with a zero time changes neither the effect nor the badges.
        if (marchEvt == null || (marchEvt != null && marchEvt.evtSD.startTime > 0 && marchEvt.evtSD.endTime >0))
        {
            setFightDrawEffectShow(marchEvt == null ? false : true);
                setFightDrawIconAndCount();
            }

    }
    /// <summary>
    /// Only union and other fight draws get separate badges. The current user's own count appears
    /// on the main countdown bar through handleSliderIsShow.
    /// </summary>
    private void setFightDrawIconAndCount()
    {
        int unionCount = getMarchEvtCount(MarchEvtType.evtFightDraw, EnumEvtBelong.union);
        int otherCount = getMarchEvtCount(MarchEvtType.evtFightDraw, EnumEvtBelong.other);
        Dictionary<EnumEvtBelong, int> infos = new Dictionary<EnumEvtBelong, int>();
        if (otherCount > 0)
        {
            infos[EnumEvtBelong.other] = otherCount;
        }
        if (unionCount > 0)
        {
            infos[EnumEvtBelong.union] = unionCount;
        }
        handleFightDrawIconAndCount(infos);
    }

    /// <summary>
    /// Each entry clones ui_countDown, turns off all of the clone's children, then re-enables only
    /// the type icon and the number. Union sits at (45, -25) and other at (30, -15). Clones join
    /// tempCloneOjbs so the next display removes them.
    /// </summary>
    private void handleFightDrawIconAndCount(Dictionary<EnumEvtBelong, int> infos)
    {
        if (infos.Values.Count < 0)
        {
            return;
        }
        else
        {
            int i = 0;
            foreach (EnumEvtBelong key in infos.Keys)
            {
                i++;
                GameObject go = GameObject.Instantiate(this.ui_countDown.gameObject) as GameObject;
                go.gameObject.SetActive(true);
                go.name = go.name + "战平" + key;
                go.transform.parent = this.gameObject.transform;
                go.transform.localScale = Vector3.one;
                tempCloneOjbs.Add(go);
                //关闭所有的内容
                int chCount = go.transform.childCount;
                for (int j = 0; j < chCount; j++)
                {
                    Transform child = go.transform.GetChild(j);
                    child.gameObject.SetActive(false);
                }
                switch (key)
                {
                    case EnumEvtBelong.union:
                        go.transform.localPosition = new Vector2(45, -25);
                        break;
                    case EnumEvtBelong.other:
                        go.transform.localPosition = new Vector2(30, -15);
                        break;
                    case EnumEvtBelong.own:
                        go.transform.localPosition = new Vector2(60, -35);
                        break;
                }
                int num = infos[key];
                Transform bgNum = go.FindScriptInChilds<Transform>("numImage");
                bgNum.gameObject.SetActive(true);
                Image typeImage = go.FindScriptInChilds<Image>("typeImage");
                Text text = go.FindScriptInChilds<Text>("numText");
                text.gameObject.SetActive(true);
                int butthonId = 0;
                Vector2 coord = Vector2.zero;
                switch (key)
                {
                    case EnumEvtBelong.invalid:
                        break;
                    case EnumEvtBelong.own:
                        butthonId = 20;
                        break;
                    case EnumEvtBelong.union:
                        butthonId = 32;
                        break;
                    case EnumEvtBelong.other:
                        butthonId = 34;
                        break;
                }

                t_battleButtonBean bean = BeanFactory.getTileMenuButton(butthonId);
                string imageName = string.Empty;
                if (bean != null)
                {
                    imageName = bean.pic;
                }
                SingletonTemplate<Res>.Singleton.SetImageSprite(typeImage, imageName);
                typeImage.gameObject.SetActive(true);
                typeImage.SetNativeSize();
                //设置图片和数值
                if (num > 0)
                {
                    go.SetActive(true);
                    // The real countdown bar is shifted to (60, -35) and ordered just after this
                    // clone when a fight draw is selected; otherwise it goes to (20, -25) as the
                    // first sibling.
                    if (getMostTimeFightDrawEvt() != null)
                    {
                        this.ui_countDown.localPosition = new Vector2(60, -35);
                        this.ui_countDown.transform.SetSiblingIndex(go.transform.GetSiblingIndex() + 1);
                    }
                    else
                    {
                        this.ui_countDown.localPosition = new Vector2(20, -25);
                        this.ui_countDown.transform.SetSiblingIndex(0);
                    }
                    //大于0时才会显示
                    if (num > 1)
                    {
                        //大于1的时候显示角标和数值
                        bgNum.gameObject.SetActive(true);
                        text.gameObject.SetActive(true);
                        text.text = num.ToString();
                    }
                    else
                    {
                        bgNum.gameObject.SetActive(false);
                        text.gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.ui_countDown.localPosition = new Vector2(20, -25);
                    this.ui_countDown.transform.SetSiblingIndex(0);
                    typeImage.gameObject.SetActive(false);
                    bgNum.gameObject.SetActive(false);
                    text.gameObject.SetActive(false);
                }
            }

        }
    }
    //区域战平坐标点
    public void setFightDrawEffectShow(bool isShow)
    {
        // The effect is instantiated once from button id 26 and then only toggled. It is
        // positioned at mCoord only while shown.
        if (isShow)
        {
			if(this.ue_marchFightDraw == null){
			    t_battleButtonBean bean = BeanFactory.getTileMenuButton(26);
				string resName = bean == null ? string.Empty : bean.pic;
				this.ue_marchFightDraw = SingletonTemplate<Res>.Singleton.InstantiateCEffect(resName);
            }
            this.ue_marchFightDraw.SetActive(isShow);
        }
        else
        {
            if (this.ue_marchFightDraw != null)
			{
			    this.ue_marchFightDraw.SetActive(isShow);
            }
        }
        if (isShow)
        {
            setFightDrawEffect(mCoord);
        }
    }
    /// <summary>
    /// 设置战斗平局显示
    /// </summary>
    /// <param name="coord"></param>
    public void setFightDrawEffect(Vector2 coord)
    {
        // Placed on the ground layer through setObjTo3DLayerAtCoord, which also activates it.
        setObjTo3DLayerAtCoord(this.ue_marchFightDraw, coord, false, EnumMap3DLayer.ground);
    }
    /// <summary>
    /// 是否存在战平事件;
    /// </summary>
    /// <returns></returns>
    public bool isHaveFightDraw()
    {
        // Requires a fight-draw event aimed at this tile, not just any stored one.
        return isHaveMarchEvtType(MarchEvtType.evtFightDraw);
    }
    //是否存在这种事件
    public bool isHaveMarchEvtType(MarchEvtType evtType)
    {
        // An event matches only when its type is evtType and its endPoint equals mCoord according
        // to ToolsEx.isEqualCoord. The loop stops at the first match.
        bool result = false;
        foreach (MarchEvtModel item in marchEvts.Values)
        {
            //战斗平局需要根据针对的坐标
            if (item.evtSD.type == evtType &&
                ToolsEx.isEqualCoord(this.mCoord, item.evtSD.endPoint))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    #endregion
}
