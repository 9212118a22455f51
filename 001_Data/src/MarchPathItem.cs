/*
 * Shows one troop march on the region map: a line effect from start to end coordinate, a soldier
 * model tweened along it, and a countdown panel with remaining time, progress slider and
 * colour-coded icons. MarchPathItem takes a march event through updateEvent, picks a colour from
 * who owns the march, works out elapsed and remaining seconds from the event's millisecond times,
 * and restarts tweens and a countdown timer each time the event changes. Soldier models and panel
 * objects are borrowed from MarchPathMgr pools and handed back in PushSoldier. origin_Start must
 * run before updateEvent or Belong, because it creates marchProgress and the follow component they
 * use.
 */
using UnityEngine;
using UnityEngine.UI;
using CLRSharp;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Message;


/// <summary>
/// Built in origin_Start, filled by updateEvent, and returned to its empty state by reset, which
/// also releases the pooled soldier and panel.
/// </summary>
public class MarchPathItem : ComponentEx
{
	/// <summary>
	/// Line effect instance, created on demand in initProgress; the length setter turns it on only
	/// when the width is over 0.5.
	/// </summary>
	public Transform uf_marchPath;
	/// <summary>
	/// Tween that drives the line material's "_PasssScale" value to 1 over the remaining seconds;
	/// killed before a new one is started.
	/// </summary>
	public DG.Tweening.Tweener pathTweener;

	public MarchEvtModel evt;

	public RectTransform rTs;
	
	/// <summary>
	/// Anchor that the soldier is parented to and that DOMove carries toward the end point; its
	/// mesh renderer is switched off in origin_Start.
	/// </summary>
	public Transform ui_marchPos;

	public GameObject um_soldier;

    public MarchPathProgress marchProgress;
    public GameObject ue_TroopSelect;

    public long evtId;

    /// <summary>
    /// 优先级
    /// </summary>
    public int priority;
    /// <summary>
    /// Seconds left, computed as (endTime - now) in milliseconds times 0.001; countdown sets it to
    /// -1 once the march is over.
    /// </summary>
    public long remainTime;
    /// <summary>
    /// Whole march duration in seconds, from (endTime - startTime) * 0.001; for example 120000 ms
    /// gives 120.
    /// </summary>
    public long mTotalTime;
	/// <summary>
	/// Id of the countdown timer that ticks every interval; stopped before each restart so only one
	/// runs.
	/// </summary>
	public long timerId;
	/// <summary>
	/// Id of the one-shot timer that ends the battle animation phase in initMarchEvent.
	/// </summary>
	public long delayTimerId;
    /// <summary>
    /// Holds the rect width with a height of 1, captured in initBaseObj.
    /// </summary>
    public Vector2 picSize;
    public Vector2 startCoord = Vector2.zero;
    /// <summary>
    /// Only x and y are filled in by SetEvt; z stays zero.
    /// </summary>
    public Vector3 endCoord = Vector3.zero;

	/// <summary>
	/// 是否场上显示的path item
	/// </summary>
	/// <value>The is show battle item.</value>
    public bool isShowPathItem;
    
    /// <summary>
    /// Reused buffer returned by getCurrentTroopMapPosition, so every call overwrites the value an
    /// earlier caller received.
    /// </summary>
    public Vector2 troopPos = Vector2.zero;

    public MarchPathBelongType belong;
    /// <summary>
    /// Setting this picks pathColor: own is green, union is blue, and nature, peace and enemy are
    /// red; any other value keeps the previous colour. It then recolours an existing line helper
    /// and the panel icons, so marchProgress must already exist.
    /// </summary>
    public MarchPathBelongType Belong
    {
        get { return belong; }
        set
        {
            belong = value;

            switch (belong)
            {
                case MarchPathBelongType.nature:
                    pathColor = ColorEx.redNormal;
                    break;
                case MarchPathBelongType.own:
                    pathColor = ColorEx.greenNormal;
                    break;
                case MarchPathBelongType.union:
                    pathColor = ColorEx.blueNormal;
                    break;
                case MarchPathBelongType.peace:
                    pathColor = ColorEx.redNormal;
                    break;
                case MarchPathBelongType.enemy:
                    pathColor = ColorEx.redNormal;
                    break;
                default:
                    break;
            }
            if (uf_marchPath != null)
            {
				var linRender = uf_marchPath.gameObject.FindScriptInChild<LineRenderHelp>();
				linRender.setPathColorWithBelong (belong);
            }
            marchProgress.setIconByBelong(belong);
        }
    }
    /// <summary>
    /// While true, displayItem keeps the item hidden whatever display type is asked for.
    /// </summary>
    public bool isAnimationShowing;

    public Color pathColor;
    public UIFollowModel follow;

    private bool isCheck = false;

    /// <summary>
    /// 是否为选中
    /// </summary>
    public bool IsCheck
    {
        get { return isCheck; }
        set
        {
            isCheck = value;

            if (isCheck)
            {
                if (ue_TroopSelect == null && SingletonEx<RegionMapviewCtr>.Singleton.isLoadView)
                {
                    ue_TroopSelect = SingletonEx<RegionMapviewCtr>.Singleton.getTroopSelect(evt.Belong);
                    if (ue_TroopSelect != null && um_soldier != null)
                    {
                        ue_TroopSelect.transform.SetParent(um_soldier.transform);
                        ue_TroopSelect.transform.localScale = Vector3.one * 0.5f;
                        ue_TroopSelect.gameObject.SetActive(true);
                        ue_TroopSelect.transform.localPosition = new Vector3(0, 0.1f, 0);
                    }
                }
            }
            else
            {
                resetTroopSelect();
            }
        }
    }

    /// <summary>
    /// Calls the controller's reset only when this item holds a marker, then drops the reference so
    /// the next selection fetches a new one.
    /// </summary>
    public void resetTroopSelect()
    {
        if (ue_TroopSelect != null)
        {
            SingletonEx<RegionMapviewCtr>.Singleton.resetTroopSelect();
            ue_TroopSelect = null;
        }
    }

    #region
    // override function

    /// <summary>
    /// 初始化
    /// </summary>
    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
    }

    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    #endregion
    /// <summary>
    /// Fresh panel wrapper with no game object yet; it only becomes usable after ShowAtParent binds
    /// a pooled UI object to it.
    /// </summary>
    public override void origin_Start(params object[] parma)
    {
        base.origin_Start();

        marchProgress = new MarchPathProgress();

        gameObject.transform.localScale = Vector3.one;
        follow = gameObject.getOrAddComponent<UIFollowModel>();

		ui_marchPos.GetComponent<MeshRenderer>().enabled = false;


        // Removing before adding keeps a repeated start from registering the map-show handler
        // twice.
        GlobalED.removeListener(EventId.regionMapShow, regionMapShow);
        GlobalED.addListener(EventId.regionMapShow, regionMapShow);


        SingletonEx<RegionMapviewCtr>.Singleton.addTo3DLayer(ui_marchPos.gameObject, EnumMap3DLayer.ground);

        // Starts hidden; visibility is decided later by updateEvent and displayItem.
        displayItem(DisplayType.none);
    }

    /// <summary>
    /// With no soldier yet, the pool manager is asked to supply one for this item; an existing
    /// soldier is set up again through HandleShowSoldier. Passing false does nothing.
    /// </summary>
    public void ShowMarchSoldier(bool show)
    {
		if (show) {
			if (um_soldier == null) {
                MarchPathMgr.Singleton.PopSoldier(this);
			} else {
				HandleShowSoldier (um_soldier);
			}
		} else if (um_soldier != null) {
		}
    }

    /// <summary>
    /// Handler for the time scale reset event; rebuilds the march from the current event data so
    /// tweens and timers match the clock again.
    /// </summary>
    public void resetMarchAnimation(BaseEvent baseEvent)
    {
        if (evt != null)
        {
            initMarchEvent(evt.evtSD);
        }
    }

    // 刷新避免士兵被销毁
    public void ResetSoldierTapData()
    {
        if (um_soldier != null)
        {
            um_soldier.setData(this);

            var collider = um_soldier.getOrAddComponent<BoxCollider>();
            collider.size = new Vector3(0.2f, 0.1f, 0.3f);
            collider.center = new Vector3(0f, 0.4f, 0f);
        }
    }

    /// <summary>
    /// 显示士兵
    /// </summary>
    public void HandleShowSoldier(GameObject soldier)
    {
        um_soldier = soldier;
        um_soldier.setData(this);

        soldier.transform.SetParent(ui_marchPos);
        soldier.transform.localPosition = new Vector3(0, 0.8f, 0);
        soldier.transform.localScale = Vector3.one * 1;
        soldier.transform.localRotation = Quaternion.identity;

        soldier.SetActive(true);

        var holder = soldier.getOrAddComponent<MarchSoldierHolder>();
        holder.DoStart(this);

        Transform followPoint = soldier.transform.FindChild("uiPos");
        if (followPoint == null)
        {
            followPoint = soldier.transform;
        }

        follow.DoStart(followPoint.gameObject, -1, true, true);

        marchProgress.ShowAtParent(this.gameObject.transform, remainTime);
        marchProgress.setIconByBelong(Belong);
    }
    /// <summary>
    /// Runs when the region map is shown and restarts the soldier's looping attack animation.
    /// </summary>
    public void regionMapShow(BaseEvent data = null)
    {
        playSoldierAnimation(um_soldier);
    }

    /// <summary>
    /// Only the parameter is checked for null, but the body reads this.evt, so both must be set;
    /// updateEvent passes this.evt. The destination flag is refreshed and a new TroopItem is pushed
    /// to the main interface.
    /// </summary>
    public void updateRelationEvt(MarchEvtModel marchEvent)
    {
        if (marchEvent != null)
        {
            SingletonTemplate<MarchPathMgr>.Singleton.handleDesFlag(evt.evtSD);

            TroopItem item = new TroopItem();
            item.init(evt);
            MainInterfaceCtr.Singleton.updateTroopInfo(item);
        }
    }

    /// <summary>
    /// Start and end coordinates are copied only when the event and its data exist; otherwise the
    /// previous coordinates stay in place.
    /// </summary>
    public void SetEvt(MarchEvtModel marchEvt)
    {
        evt = marchEvt;

        if (evt != null && evt.evtSD != null)
        {
            startCoord.x = evt.evtSD.startPoint.x;
            startCoord.y = evt.evtSD.startPoint.y;

            endCoord.x = evt.evtSD.endPoint.x;
            endCoord.y = evt.evtSD.endPoint.y;
        }
    }
    /// <summary>
    /// Stores the event, updates related UI, and stops early when there is no event or the field
    /// type is noField. Otherwise it rebinds the soldier, registers the time scale listener once,
    /// and hides the base object before choosing between an animated path and a static item at the
    /// end point.
    /// </summary>
    public void updateEvent(MarchEvtModel marchEvent)
    {
        SetEvt(marchEvent);
        updateRelationEvt(this.evt);

        RegionMapManager.Singleton.CheckShouldCleanFollowObj(this);

        if (this.evt == null || evt.evtSD.filedType == EnumFieldType.noField)
        {
            return;
        }

        this.evtId = evt.evtSD.uId;
        ResetSoldierTapData();
        GlobalED.removeListener(EventId.OnTimeScaleReset, resetMarchAnimation);
        GlobalED.addListener(EventId.OnTimeScaleReset, resetMarchAnimation);

        initBaseObj();

        isShowPathItem = false;
        if (evt.evtSD.filedType != EnumFieldType.noField)
        {
            // Only evtGoOut and evtGoBack show a moving path; every other type, listed or not,
            // leaves isShowPathItem false.
            switch (evt.evtSD.type)
            {
                case MarchEvtType.evtGoOut:
                    {
                        isShowPathItem = true;
                        break;
                    }
                case MarchEvtType.evtGoBack:
                    {

                        isShowPathItem = true;
                        break;
                    }
                case MarchEvtType.eveOver:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtFightDraw:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtTunTian:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtTraining:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtSweeping:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtQuartere:
                    {
                        isShowPathItem = false;
                        break;
                    }
                case MarchEvtType.evtDispatch:
                    {
                        isShowPathItem = false;
                        break;
                    }
            }
        }

        if (isShowPathItem)
        {
            // Colour is set after the march is built, so the Belong setter recolours the line
            // helper that initProgress has just made.
            initMarchEvent(marchEvent.evtSD);

			setBelong(evt.evtSD);
        }
        else
        {
			// Places the static item at the view position of the end coordinate, names it after
			// that coordinate, and resetRect then hides it.
			this.rTs.transform.localPosition = RegionMapManager.Singleton.CoordToViewPos(endCoord);
            this.name = endCoord.ToString();

            resetRect();
        }

    }
    /// <summary>
    /// Hides the object and takes its RectTransform, which the length property needs before it is
    /// read or written.
    /// </summary>
    public void initBaseObj()
    {
        gameObject.SetActive(false);
        displayItem(DisplayType.none);

        this.rTs = gameObject.getOrAddComponent<RectTransform>();
        picSize = new Vector2(rTs.sizeDelta.x, 1);
    }

    #region 归属
    /// <summary>
    /// Current user gives own; otherwise a unionId of 0 or less gives nature, the player's own
    /// union gives union, and anything else gives peace. For example, another player with unionId 0
    /// gets nature, which is red. enemy is never assigned here.
    /// </summary>
    public void setBelong(long userId, long unionId)
	{
        if (userId == SingletonEx<DataMgr>.Singleton.user.userId)
        {
            this.Belong = MarchPathBelongType.own;
        }
        else if (unionId <= 0)
        {
            this.Belong = MarchPathBelongType.nature;

        }
        else if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId == unionId)
        {
			
            this.Belong = MarchPathBelongType.union;

        }
        else
        {
            this.Belong = MarchPathBelongType.peace;

        }
	}

	public void setBelong(Message.MarchEvent marchEvt)
	{
		if (marchEvt != null) {
			setBelong (marchEvt.userId, marchEvt.unionId);
		}
	}
    #endregion

    /// <summary>
    /// resetRect runs first, stopping the earlier countdown, tweens and delay timer. Priority is 1
    /// when userId is 1, else 2 when unionId is 1, else 3. Only evtGoBack marches ask
    /// MarchBattleMgr whether a battle animation is playing at the start coordinate.
    /// </summary>
    public void initMarchEvent(Message.MarchEvent marchEvent)
    {
        resetRect();

        if (marchEvent.userId == 1)
        {
            priority = 1;
        }
        else if (marchEvent.unionId == 1)
        {
            priority = 2;
        }
        else
        {
            priority = 3;
        }
        isAnimationShowing = false;
        if (evt.evtSD.type == MarchEvtType.evtGoBack)
        {
            isAnimationShowing = SingletonTemplate<MarchBattleMgr>.Singleton.isShowMarchBattle(evt.evtSD.starId, (int)startCoord.x, (int)startCoord.y, evt.evtSD.uId);
        }

        TimeInfoMgr.Singleton.StopTimer(delayTimerId);
        // While the battle animation plays, the item is hidden but progress is still prepared. If
        // the march lasts longer than showTime, a delayed timer clears the flag and shows the item
        // again with the current display type, provided DataMgr still holds the event. Otherwise
        // the flag stays set until the next reset.
        if (isAnimationShowing)
        {
            displayItem(DisplayType.none);

            initProgress();
            mTotalTime = (long)((evt.evtSD.endTime - evt.evtSD.startTime) * 0.001f);
            if (mTotalTime > SingletonTemplate<MarchBattleMgr>.Singleton.showTime)
            {
                delayTimerId =
                    TimeInfoMgr.Singleton.AddTimer(SingletonTemplate<MarchBattleMgr>.Singleton.showTime,
                        () =>
                        {
                            isAnimationShowing = false;

                            MarchEvtModel curMarchEvt = DataMgr.Singleton.getMarchEvent(evt.evtSD.uId);
                            if (curMarchEvt != null)
                            {
                                displayItem(SingletonTemplate<MarchPathMgr>.Singleton.CurDisplayType);
                            }

                        }
                        );
            }
        }
        else
        {
            initProgress();
            displayItem(SingletonTemplate<MarchPathMgr>.Singleton.CurDisplayType);
        }
    }

    /// <summary>
    /// Uses the anchor's world x and z as map x and y; returns zero when there is no anchor.
    /// </summary>
    public Vector2 getCurrentTroopMapPosition()
    {
        if(ui_marchPos != null)
        {
            troopPos.x = ui_marchPos.transform.position.x;
            troopPos.y = ui_marchPos.transform.position.z;
            return troopPos;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// 创建路径点
    /// </summary>
    public List<Vector3> createPath(Vector2 startCoord, Vector2 endCoord)
    {

        List<Vector3> pathPoints = new List<Vector3>();

        Vector2 itemPos = (endCoord - startCoord) * 0.2f;
		for (int i = 0; i < 1; i++)
		{
			Vector3 pos = new Vector3(startCoord.x + itemPos.x * i, 0, startCoord.y + itemPos.y * i);
			pathPoints.Add(pos);
		}

        pathPoints.Add(new Vector3(endCoord.x, 0, endCoord.y));
        return pathPoints;
    }

    /// <summary>
    /// 初始化当前路线
    /// </summary>
    public void initProgress()
    {
        if (evt == null) return;

        ShowMarchSoldier(true);

        MarchEvent evtModel = evt.evtSD;

        long curMilSec = TimeUtils.currentMilliseconds(false);

        mTotalTime = (long)((evtModel.endTime - evtModel.startTime) * 0.001f);
        remainTime = (long)((evtModel.endTime - curMilSec) * 0.001f);
        long totalTime = mTotalTime - remainTime;
        if (remainTime > 0)
        {
            marchProgress.SetRemainTime((long)remainTime);
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }


        float progress = mTotalTime <= 0 ? 1 : (float)totalTime / (float)mTotalTime;


        stopAnimation();

        if (uf_marchPath == null || uf_marchPath.gameObject == null)
        {
            // Creates the line effect on first use under this item and keeps it for later
            // rebuilds.
            GameObject hole = Res.Singleton.InstantiateCEffect("general_xunlu_01");
            hole.transform.parent = this.gameObject.transform;
            uf_marchPath = hole.transform;
        }

        float len = ((int)ToolsEx.getDistance(startCoord, endCoord)) * 2;

        LineRenderer lineRender = uf_marchPath.gameObject.FindScriptInChild<LineRenderer>();
		lineRender.SetColors(pathColor, pathColor);

        LineRenderHelp lineHelp = lineRender.gameObject.getOrAddComponent<LineRenderHelp>();
        List<Vector3> points = createPath(startCoord, endCoord);
        lineHelp.DoStart(lineRender, 0.1f, points, 0.26f, progress);


        
        // Sets the rect width from the view distance, which also decides whether the line effect
        // is active.
        SetStartToEndCoord(startCoord, endCoord);
        Vector2 size = rTs.sizeDelta;
        marchProgress.SetProgress(progress);
        float pos = progress * size.x;

        Vector3 endPos = new Vector3(evtModel.endPoint.x, 0, evtModel.endPoint.y);

        SingletonEx<RegionMapviewCtr>.Singleton.addTo3DLayer(ui_marchPos.gameObject, startCoord, 0, EnumMap3DLayer.ground);


        ui_marchPos.localScale = Vector3.one;
        ui_marchPos.setLocalRotation(0, 0, 0);
        ui_marchPos.setLocalY(1);
        Vector3 pathPos = new Vector3(startCoord.x, 0, startCoord.y);

        // Places the soldier anchor at the progress fraction between start and end, faces it
        // toward the end, then tweens it linearly to the end over the remaining seconds while
        // keeping its current height.
        Vector3 dirPos = (endPos - pathPos) * progress + pathPos;

        ui_marchPos.localPosition = dirPos;
        ui_marchPos.rotation = ToolsEx.SetForwardtoTarget(ui_marchPos, endPos);

        ui_marchPos.DOKill();
        ui_marchPos.DOMove(new Vector3(evtModel.endPoint.x, ui_marchPos.position.y, evtModel.endPoint.y), (float)remainTime).SetEase(Ease.Linear);

        if (pathTweener != null)
        {
            pathTweener.Kill();
        }
        pathTweener =
        lineRender.material.DOFloat(1, "_PasssScale", (float)remainTime).SetEase(Ease.Linear);


        TimeInfoMgr.Singleton.StopTimer(timerId);
        // Starts a timer with interval 1 and repeat count -1 that calls countdown.
        timerId = TimeInfoMgr.Singleton.AddTimer(1, countdown, -1);

        Vector3 endPosToView = RegionMapManager.Singleton.CoordToViewPos(startCoord);
    }

    /// <summary>
    /// Each tick recomputes the seconds left from the clock. At zero or below it marks -1, stops
    /// the timer and hides the item. Otherwise it updates the panel with the remaining time and the
    /// elapsed fraction of mTotalTime.
    /// </summary>
    public void countdown()
    {

        long curMilSec = TimeUtils.currentMilliseconds(false);
        remainTime = (long)((evt.evtSD.endTime - curMilSec) * 0.001f);
        if (remainTime <= 0)
        {
            remainTime = -1;
            stopCountDown();
            displayItem(DisplayType.none);
        }
        else
        {
            long totalTime = mTotalTime - remainTime;
            float progress = (float)totalTime / (float)mTotalTime;
            marchProgress.SetRemainTime((long)remainTime);
            marchProgress.SetProgress(progress);
        }
    }

    /// <summary>
    /// Hides both the item and the soldier anchor and stops the countdown timer; the delay timer
    /// and tweens are handled elsewhere.
    /// </summary>
    public void stopCountDown()
    {
        this.gameObject.SetActive(false);
        ui_marchPos.gameObject.SetActive(false);
        TimeInfoMgr.Singleton.StopTimer(timerId);
    }

    /// <summary>
    /// Shows the item only when it is a moving path and no battle animation is playing. all shows
    /// the soldier and panel; one keeps the item active but hides the soldier and panel; two and
    /// three leave the current state unchanged.
    /// </summary>
    public void displayItem(DisplayType type)
    {
        if (isShowPathItem && !isAnimationShowing)
        {
            switch (type)
            {
                case DisplayType.none:
                    {
                        this.gameObject.SetActive(false);
                        break;
                    }
                case DisplayType.all:
                    {
                        this.gameObject.SetActive(true);
                        setModelActive(ui_marchPos.gameObject, true);

                        marchProgress.Show(true);

                        break;
                    }
                case DisplayType.one:
                    {
                        this.gameObject.SetActive(true);
                        setModelActive(ui_marchPos.gameObject, false);

                        marchProgress.Show(false);

                        break;
                    }
                case DisplayType.two:
                    break;
                case DisplayType.three:
                    break;
                default:
                    break;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activating the object also restarts the soldier's looping animation.
    /// </summary>
    public void setModelActive(GameObject obj, bool isActive)
    {
        if (obj == null) return;

        obj.SetActive(isActive);
        if (isActive)
        {
            playSoldierAnimation(um_soldier);
        }
    }

    /// <summary>
    /// Looks up a script type named after this class's full name plus "_L". If that type defines a
    /// parameterless onClickSoldier, it is called on lsInstance; otherwise the built-in
    /// onClickSoldierEx handles the click.
    /// </summary>
    public void onClickSoldier()
    {
        CLRSharp.ICLRType type = LSHelp.env.GetType(GetType().FullName + "_L");
        if (type != null)
        {
            IMethod method = type.GetMethod("onClickSoldier", MethodParamList.constEmpty());
            if (method == null)
                onClickSoldierEx();
            else
                LSHelp.CallMethod(
                    type,
                    lsInstance,
                    "onClickSoldier",
                    MethodParamList.constEmpty());
        }
        else
        {
            onClickSoldierEx();
        }
    }

    /// <summary>
    /// Clicks are ignored while the guide is open; otherwise all tile menus are closed and the
    /// manager shows this march's info.
    /// </summary>
    public void onClickSoldierEx()
    {
        if (GuideCtr.Singleton.isGuideOpen)
        {
            return;
        }
        SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
        if (Main.isRunInEditor)
        {
        }
        MarchPathMgr.Singleton.showMarchItemInfo(this);


    }

    public void showMarchInfo()
    {
        this.gameObject.transform.SetParent(this.gameObject.transform.parent);
    }

    /// <summary>
    /// Deselecting also hands back the selection marker through the IsCheck setter.
    /// </summary>
    public void hideMarchInfo()
    {
        this.IsCheck = false;
    }

    /// <summary>
    /// Stops every timer and tween, puts the anchor back under this item at the world end point
    /// (the origin when there is no event), disables follow and hides the item. Setting length to 0
    /// turns the line effect off.
    /// </summary>
    public void resetRect()
    {
		isAnimationShowing = false;
		TimeInfoMgr.Singleton.StopTimer(delayTimerId);
		stopCountDown();
        stopAnimation();
		ui_marchPos.transform.SetParent(this.gameObject.transform);
		Vector3 maxPos = Vector3.zero;

		if (evt != null) {
			maxPos = new Vector3 (evt.evtSD.endPoint.x, 0, evt.evtSD.endPoint.y);
				
		}
		ui_marchPos.position = maxPos;
        if (follow != null)
        {
            follow.enabled = false;
        }
        displayItem(DisplayType.none);

        length = 0f;
    }
    /// <summary>
    /// Maps to the RectTransform width; rTs must be set by initBaseObj first.
    /// </summary>
    public float length
    {
        get
        {
			return this.rTs.sizeDelta.x;
        }
        set
        {
            Vector2 _size = this.rTs.sizeDelta;
            _size.x = value;
            this.rTs.sizeDelta = _size;

            

            if (uf_marchPath != null && uf_marchPath.gameObject != null)
            {
                uf_marchPath.gameObject.SetActive(value > 0.5f);
            }
        }
    }
    /// <summary>
    /// Euclidean distance between the two view positions, for example (0,0) and (3,4) give a length
    /// of 5.
    /// </summary>
    public void SetStartToEndCoord(Vector2 startCoord, Vector2 endCoord)
    {
        var _Startpos = RegionMapManager.Singleton.CoordToViewPos(startCoord);
        var _Endpos = RegionMapManager.Singleton.CoordToViewPos(endCoord);
        float posX = System.Math.Abs(_Startpos.x - _Endpos.x);
        float posZ = System.Math.Abs(_Startpos.y - _Endpos.y);
        length = (float)System.Math.Sqrt(posX * posX + posZ * posZ);
        SetStartToEndPos(_Startpos, _Endpos);
    }

    public void SetStartToEndPos(Vector3 _Startpos, Vector3 _Endpos)
    {
        float value = ToolsEx.angle_360(new Vector2(1, 0), (_Endpos - _Startpos).normalized);
        Vector3 euler = new Vector3(0f, 0f, value);
    }

    /// <summary>
    /// resetRect runs while evt is still set, so the anchor goes to the old end point. Pooled
    /// objects are returned before the event and coordinates are cleared.
    /// </summary>
    public void reset()
    {
        GlobalED.removeListener(EventId.OnTimeScaleReset, resetMarchAnimation);
        RegionMapManager.Singleton.CheckShouldCleanFollowObj(this);

        IsCheck = false;
        resetRect();
        resetTroopSelect();
        PushSoldier();

        evt = null;
        startCoord = Vector2.zero;
        endCoord = Vector2.zero;
    }

    /// <summary>
    /// 回收士兵
    /// </summary>
    public void PushSoldier()
    {
        MarchPathMgr.Singleton.PushSoldier(um_soldier);
        um_soldier = null;

        MarchPathMgr.Singleton.PushMarchUI(marchProgress.gameObject);
        marchProgress.Reset();
    }

    /// <summary>
    /// Plays attack1 on loop on the first Animation found under the model; does nothing if there is
    /// no model or no Animation.
    /// </summary>
    public void playSoldierAnimation(GameObject modelObj)
    {
        if (modelObj != null)
        {
            var anim = modelObj.FindScriptInChild<Animation>();
            if (anim != null)
            {
                anim.wrapMode = WrapMode.Loop;
                anim.PlayExt(AnimStateEnum.attack1, null);
            }
        }
    }

    /// <summary>
    /// Kills the DOTween tweens on the soldier anchor and the line effect transform.
    /// </summary>
    public void stopAnimation()
    {
        ui_marchPos.transform.DOKill();
        if (uf_marchPath != null)
        {
            uf_marchPath.DOKill();
        }
    }

    public void setObjToLayerAtCoord(ref Transform obj, Transform objParent, bool isRotaion = false)
    {
    }
    /// <summary>
    /// Rebuilds everything from the stored event so remaining time and positions are computed again
    /// from the clock.
    /// </summary>
    public void RefeshOnApplicationBecomeActive()
    {
        updateEvent(this.evt);
    }

}
/// <summary>
/// Created with new by MarchPathItem and usable only once ShowAtParent binds a pooled UI object;
/// until then every method does nothing.
/// </summary>
public class MarchPathProgress : ComponentEx
{
    public Transform soldierBtn;
    public Text ui_remainTime;
    public Transform ui_soldierType;
    public Slider ui_countDownSlider;
    public Image ui_Fill;
    public Image ui_Background;

    /// <summary>
    /// True only while a pooled UI object is bound; Reset clears it.
    /// </summary>
    public bool IsCanUse
    {
        get { return gameObject != null; }
    }


    #region
    // override function

    /// <summary>
    /// 初始化
    /// </summary>
    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
    }

    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    #endregion
    public override void origin_Start(params object[] parma)
    {
        base.origin_Start(parma);

        this.gameObject.SetActive(false);
    }

    public void Show(bool isShow = true)
    {
        if (IsCanUse)
        {
            this.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// If already bound, it is only activated, and the parent and time stay as they were. Otherwise
    /// it takes a UI object from the pool, binds to it, reparents it and sets the time. An empty
    /// pool leaves it unbound, so later calls do nothing.
    /// </summary>
    public void ShowAtParent(Transform parent, long remainTime = 0L)
    {
        if (IsCanUse)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            var go = MarchPathMgr.Singleton.PopMarchUI();
            if (go == null)
                return;

            DoStart(go);
            this.gameObject.transform.ResetParent(parent);
            this.soldierBtn = go.transform;
            SetRemainTime(remainTime);
            this.gameObject.SetActive(true);
        }
    }

    public void setIconByBelong(MarchPathBelongType belong)
    {

        if (!IsCanUse) return;

        // Icon id and sprite names by owner: red for nature, peace and enemy, green-style for own,
        // blue for union. An unknown value keeps id 0 and empty sprite names.
        int iconId = 0;
        string fill = String.Empty;
        string bg = String.Empty;
        switch (belong)
        {
            case MarchPathBelongType.nature:
            case MarchPathBelongType.peace:
            case MarchPathBelongType.enemy:
                {
                    iconId = 36;
                    fill = Const.chuzheng_hong;
                    bg = Const.chuzheng_hong2;
                    break;
                }
            case MarchPathBelongType.own:
                {
                    iconId = 31;
                    fill = Const.chuzheng_02;
                    bg = Const.chuzheng_01;
                    break;
                }
            case MarchPathBelongType.union:
                {
                    iconId = 37;
                    fill = Const.chuzheng_lan2;
                    bg = Const.chuzheng_lan;
                    break;
                }
            default:
                break;
        }
        if (ui_soldierType != null)
        {
            Res.Singleton.SetImageSprite(ui_soldierType.GetComponent<Image>(), BeanFactory.getTileMenuButton(iconId).pic);
        }
        if (ui_Fill != null)
        {
            Res.Singleton.SetImageSprite(ui_Fill, fill);
        }
        if (ui_Background != null)
        {
            Res.Singleton.SetImageSprite(ui_Background, bg);
        }

    }

    /// <summary>
    /// Takes seconds and formats them as milliseconds with the "HH-MM-SS" pattern.
    /// </summary>
    public void SetRemainTime(float time)
    {
        if (IsCanUse)
        {
            ui_remainTime.text = StringUtils.NumberTimeFormat((long)(time * 1000), "HH-MM-SS");
        }
    }

    /// <summary>
    /// Progress is the elapsed fraction, with 0 at the start and 1 at arrival.
    /// </summary>
    public void SetProgress(float progress)
    {
        if (IsCanUse)
        {
            ui_countDownSlider.value = progress;
        }
    }

    /// <summary>
    /// Drops references only; the UI object itself is returned to the pool by PushSoldier before
    /// this is called.
    /// </summary>
    public void Reset()
    {
        gameObject = null;
        soldierBtn = null;
    }

}
