/*
 * Shows one troop's march panel: start and end coordinates, status, soldier count, and hero or
 * owner card. For the user's own troop it also shows the retreat and speed-up actions. DoStart
 * passes the troop to AutoSetGoProperty, and origin_Start uses the first parameter as the troop
 * for updateTroopInfo. For outgoing marches a one-second timer counts elapsed seconds toward a
 * retreat limit. The limit is a configured base plus a city buff. Once it is passed, the retreat
 * button is grayed and retreat is refused. Retreat and instant completion both send a march
 * request to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Message;
using Data.Beans;

public class TroopInfoItem : ComponentEx {
    public TroopInfoItem() { }
    public TroopItem    troopItem;
    public GameObject mGo;
    public Image ui_QitaWanjiaItem;
    public Transform ui_HeroItem;
    public Button ui_chetuiButton;
    public Button ui_LocationImageBgF;
    public Button ui_LocationImageBgT;
    public Text ui_chetuiText;
    public Button ui_speedButton;
    public Text ui_speedButtonText;
    public Text ui_speedDiamondText;
    public Text ui_SoldierNumText;
    public Text ui_TroopStatusText;
    public Text ui_LocationF;
    public Text ui_LocationT;
    private Button herocardBtn;
    /// <summary>
    /// The retreat rule for outgoing marches. Graying the button alone does not block clicks, so
    /// retreat checks this flag.
    /// </summary>
    public bool isCanRetreat = true;
    /// <summary>
    /// Default speed-up cost. origin_Start replaces it with the value of anything bean 65 when that
    /// bean exists.
    /// </summary>
    private int speedCost = 20;

    public void DoStart(GameObject go, TroopItem troop) {
        AutoSetGoProperty(this, go, troop);
    }

    public override void origin_Start(params object[] param) {
        base.origin_Start();
        mGo = gameObject;
        addListeners();
        t_anythingBean bean = BeanFactory.getAnythingBean(65);
        if (bean!=null)
        {
            speedCost = bean.value;
            ui_speedDiamondText.text = ""+bean.value;
        }
        ui_speedButtonText.text = BeanFactory.getLanguageContent(30111);
        TroopItem troop = null;
        // With no parameters the troop stays null.
        if (param.Length>0) {
            troop = (TroopItem)param[0];
        }
        updateTroopInfo(troop);
    }

    public void addListeners() {
        // Existing listeners are cleared first, so repeated calls never attach a handler twice.
        removeListeners();
        ui_LocationImageBgT.onClick.AddListener(onTapEndCoordButton);
        ui_LocationImageBgF.onClick.AddListener(onTapStartCoordButton);
        ui_speedButton.onClick.AddListener(onCompleteMarchEvt);
        ui_chetuiButton.onClick.AddListener(retreat);
    }

    public void removeListeners() {
        ui_LocationImageBgT.onClick.RemoveAllListeners();
        ui_LocationImageBgF.onClick.RemoveAllListeners();
        ui_chetuiButton.onClick.RemoveAllListeners();
        ui_speedButton.onClick.RemoveAllListeners();
    }

    public void updateTroopInfo(TroopItem troop) {
        troopItem = troop;
        ui_LocationF.text = troopItem.Evt.evtSD.startPoint.coordToString();
        ui_LocationT.text = troopItem.Evt.evtSD.endPoint.coordToString();
        // Any countdown left from a previously shown troop is stopped before the panel is
        // refilled.
        TimeInfoMgr.Singleton.StopTimer(timer);

        herocardBtn = ui_HeroItem.gameObject.getOrAddComponent<Button>();
        herocardBtn.onClick.RemoveAllListeners();
        // The panel shows the full view and actions only when the event's user id matches the
        // current user.
        if (DataMgr.Singleton.user.userId == troopItem.Evt.evtSD.userId)
        {
            ui_TroopStatusText.text = troopItem.statusText(TroopStatusDisplayType.outstation);
            ui_SoldierNumText.text = troopItem.totalSoldier.ToString();
            ui_HeroItem.gameObject.SetActive(true);
            ui_QitaWanjiaItem.gameObject.SetActive(false);
            
            TroopHeroInfoComponent heroInfo = new TroopHeroInfoComponent();
            heroInfo.DoStart(ui_HeroItem.gameObject);
            heroInfo.showData(troopItem.showHeroData,TroopHeroInfoComponent.TroopHeroInfoType.normal);
            // Button states and the retreat countdown are set only for the user's own troop.
            // Another player's troop just has both action buttons hidden.
            handleMarchTime(troopItem.Evt.evtSD);
            herocardBtn.onClick.AddListener(heroCardClick);
        }
        else
        {
            ui_TroopStatusText.text = troopItem.Evt.evtStatusTxt;
            ui_SoldierNumText.text = BeanFactory.getLanguageContent(19801125);
            ui_HeroItem.gameObject.SetActive(false);
            ui_QitaWanjiaItem.gameObject.SetActive(true);
            ui_chetuiButton.gameObject.SetActive(false);
            ui_speedButton.gameObject.SetActive(false);

            string resName = null;
            // A troop counts as friendly only when it has a positive union id equal to the user's
            // union id.
            if (troopItem.Evt.evtSD.unionId > 0 && troopItem.Evt.evtSD.unionId == DataMgr.Singleton.user.myUnion.unionId) {
                resName = "chuzheng_troop_youhao";
            }
            else {
                resName = "chuzheng_troop_didui";
            }
            Res.Singleton.SetImageSprite(ui_QitaWanjiaItem, resName);

            OtherTroopHeroInfo otherInfo = new OtherTroopHeroInfo();
            otherInfo.DoStart(ui_QitaWanjiaItem.gameObject, troopItem.Evt);
        }
    }
    void heroCardClick()
    {
        TroopBasicInfoCtr.Singleton.openTroopBasicInfoView(troopItem);
    }

    private void setCheTuiButton(int languageId) {
        string btnText = BeanFactory.getLanguageContent(languageId);
        setCheTuiButton(btnText);
    }

    private void setCheTuiButton(string btnText) {
        ui_chetuiText.text = btnText;
    }

    private void setCheTuiButtonEnable(bool enable) {
        if (ui_chetuiButton != null) {
            // Disabling only grays the button and its child images. The button still receives
            // clicks.
            ui_chetuiButton.gameObject.setToGrayIncludeChilds<Image>(!enable);
        }
    }

    public void handleMarchTime(MarchEvent evt) {
        TimeInfoMgr.Singleton.StopTimer(timer);
        // Defaults before the switch: speed-up hidden, retreat visible and enabled with label
        // 30109, and retreat allowed. Each case then overrides what it needs.
        ui_speedButton.gameObject.SetActive(false);
        ui_chetuiButton.gameObject.SetActive(true);
        setCheTuiButtonEnable(true);
        setCheTuiButton(BeanFactory.getLanguageContent(30109));
        isCanRetreat = true;
        if (evt != null) {
            switch (evt.type) {
                case MarchEvtType.evtGoOut:
                    setCheTuiButton(BeanFactory.getLanguageContent(30109));
                    // usedTime is seeded from the march start time. countdown then adds one per
                    // timer tick.
                    usedTime = ToolsEx.getUsedTime(evt.startTime);
                    var needTime = checkCheTui();
                    if (needTime > 0) {
                        // Example: a limit of 300 and a usedTime of 120 give needTime 180. A timer
                        // with a 1-second interval then runs with 180 passed as its third
                        // argument. If needTime is already zero or less, checkCheTui has already
                        // disabled retreat and no timer starts.
                        timer = TimeInfoMgr.Singleton.AddTimer(1f, countdown, needTime);
                    }
                    break;
                case MarchEvtType.evtGoBack:
                    ui_speedButton.gameObject.SetActive(true);
                    // The speed-up button is shown for returning marches. It is grayed when the
                    // user cannot afford speedCost, and retreat is hidden.
                    ui_speedButton.gameObject.setToGrayIncludeChilds<Image>(!ToolsEx.isCanUseToken(speedCost ));
                    ui_chetuiButton.gameObject.SetActive(false);
                    break;
                case MarchEvtType.eveOver:
                    break;
                case MarchEvtType.evtFightDraw:
                    setCheTuiButton(30109);
                    break;
                case MarchEvtType.evtTunTian:
                    setCheTuiButton(30109);
                    break;
                case MarchEvtType.evtTraining:
                    setCheTuiButton(30109);
                    break;
                case MarchEvtType.evtSweeping:
                    setCheTuiButton(30109);
                    break;
                case MarchEvtType.evtQuartere:
                    setCheTuiButton(30109);
                    break;
                case MarchEvtType.evtDispatch:
                    // Dispatch uses label 30110. The other stationed types keep 30109.
                    setCheTuiButton(30110);
                    break;
            }
        }
    }

    public void countdown() {
        // Each tick advances the elapsed count by one and re-checks the limit. When the limit is
        // reached, retreat is disabled.
        usedTime++;
        checkCheTui();
    }

    public long timer;
    public long usedTime;

    private int checkCheTui() {
        var limitTime = getRetreatHandleTime();
        // needTime is the limit minus the elapsed count. Zero or less turns off retreat and grays
        // the button.
        var needTime = limitTime - (int)usedTime;
        if (needTime <= 0) {
            isCanRetreat = false;
            setCheTuiButtonEnable(false);
        }
        return needTime;
    }

    public void onTapStartCoordButton() {
        toPositionToCoord(ui_LocationF.text);
    }

    public void onTapEndCoordButton() {
        toPositionToCoord(ui_LocationT.text);
    }

    public void toPositionToCoord(string coordStr) {
        Vector2 v2 = coordStr.stringToCoord();
        // The string parsed from the coordinate label is used only when both of its components are
        // non-negative.
        if (v2.x >= 0 && v2.y >= 0) {
            RegionMapManager.Singleton.toPositionToCoordinate(v2);
        }
    }

    public void onCompleteMarchEvt() {
        // The request is not sent when the token check fails.
        if (!ToolsEx.ShowIsCanUseToken(speedCost))
        {
            return;
        }
        var handleType = MarchHandleType.mapComplete;
        MarchEvent evt = troopItem.Evt.evtSD;
        // Sends a mapComplete request for this event, passing the end point before the start
        // point, the troop id, 0, and the event's unique id.
        PaibingCtr.Singleton.reqMarchEvent(DataMgr.Singleton.user.userId, evt.starId, evt.endPoint, evt.startPoint, evt.troopId, 0, handleType, evt.uId);
    }

    public void retreat() {
        switch (troopItem.Evt.evtSD.type) {
            case MarchEvtType.evtGoOut:
                // Outgoing marches need confirmation while retreat is still allowed. Once the
                // limit has passed, the user instead sees the limit converted to minutes. Example:
                // 600 becomes 10.
                if (isCanRetreat) {
                    CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066),BeanFactory.getLanguageContent(30113),PopupBtnType.DoubleBtn,null,OnRetreat);
                }
                else {
                    int handleTimeMinute = getRetreatHandleTime() / 60;
                    CommonCtr.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(10106), handleTimeMinute), 2f, true);
                }
                break;
            case MarchEvtType.evtGoBack:
                break;
            case MarchEvtType.eveOver:
                break;
            case MarchEvtType.evtFightDraw:
                // The stationed types share confirmation text 30112, and dispatch uses 30114.
                // Returning, finished and sweeping marches ignore the tap.
                CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), BeanFactory.getLanguageContent(30112), PopupBtnType.DoubleBtn, null, OnRetreat);
                break;
            case MarchEvtType.evtTunTian:
                CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), BeanFactory.getLanguageContent(30112), PopupBtnType.DoubleBtn, null, OnRetreat);
                break;
            case MarchEvtType.evtTraining:
                CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), BeanFactory.getLanguageContent(30112), PopupBtnType.DoubleBtn, null, OnRetreat);
                break;
            case MarchEvtType.evtQuartere:
                CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), BeanFactory.getLanguageContent(30112), PopupBtnType.DoubleBtn, null, OnRetreat);
                break;
            case MarchEvtType.evtDispatch:
                CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), BeanFactory.getLanguageContent(30114), PopupBtnType.DoubleBtn, null, OnRetreat);
                break;
            case MarchEvtType.evtSweeping:
                break;
            default:

                break;
        }
    }
    private void querenRetreat()
    {
        // Checks the wall clock directly instead of the timer's count. Over the limit, it shows
        // notice 10108 with the limit in minutes. Otherwise it retreats without confirmation.
        var ret1 = isRetreatTimeOut();
        if (ret1)
        {
            int handleTimeMinute = getRetreatHandleTime() / 60;
            CommonCtr.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(10108), handleTimeMinute), 2f, true);
        }
        else
        {
            OnRetreat();
        }
    }
    private void OnRetreat()
    {
        var handleType = MarchHandleType.mapRetreat;
        MarchEvent evt = troopItem.Evt.evtSD;
        // Same request shape as onCompleteMarchEvt, but with the mapRetreat handle type.
        PaibingCtr.Singleton.reqMarchEvent(DataMgr.Singleton.user.userId, evt.starId, evt.endPoint, evt.startPoint, evt.troopId, 0, handleType, evt.uId);
    }

    private bool isRetreatTimeOut() {
        var isTimeOut = false;
        var confTime = getRetreatHandleTime();
        // Elapsed seconds are the milliseconds since the march start, scaled by 0.001. Only a
        // value strictly greater than the limit counts as timed out.
        var time = (long)((TimeUtils.currentMilliseconds(false) - troopItem.Evt.evtSD.startTime) * 0.001f);
        if (time > confTime) {
            isTimeOut = true;
        }
        else {
            isTimeOut = false;
        }

        return isTimeOut;
    }

    private int getRetreatHandleTime() {
        int time = 0;
        // The limit in seconds is the value of anything bean 58 plus the city buff's withdrawTime.
        // A missing bean or a missing buff adds 0.
        t_anythingBean bean = BeanFactory.getAnythingBean(58);
        if (bean != null) {
            time += bean.value;
        }

        CityBuff buff = DataMgr.Singleton.getCityBuff(troopItem.troop.cityId);
        if (buff != null) {
            time += buff.withdrawTime;
        }

        return time;
    }

    public void reset() {

    }
}
