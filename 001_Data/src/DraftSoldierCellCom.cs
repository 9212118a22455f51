/*
 * Drives one squad slot of the soldier draft screen. DoStart binds the cell to a hero, works out
 * how many more soldiers the hero can take, and registers showData with the draft controller's
 * FunctionGroup under the slot index. While a draft for this slot is running, display shows the
 * queued count and a countdown that ticks each second. Otherwise showData sizes the reachable
 * slider area and shows the estimated draft time. Each accepted slider move is stored in the
 * controller's model, and eventHappen then makes every registered cell rerun showData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Message;

public class DraftSoldierCellCom : ComponentEx {

    public Transform ui_SoldierInfo;

    public Text ui_daojishiText;

    public Transform ui_PanelData;

    public Text ui_curSoldierNum;

    public Text ui_draftTime;

    public Text ui_draftTimeTitle; //征兵时长


    public Image ui_DragIngBg;

    public Text ui_DraftingNum;

    public Button ui_cancelBtn;

    public Text ui_cancelTxt;

    public Transform ui_PanelSlider;

    public Slider ui_Slider;

    public Image ui_SelectAreaBg;

    public Text ui_draftNum;

    public Text ui_draftNumTitle; //选择数量

    c_HeroData data;

    Data.Beans.t_soldierBean bean;

    int curIndex;

    /// <summary>
    /// Highest value the slider may hold right now; set in showData and enforced in
    /// valueChangeHandle.
    /// </summary>
    int curMaxNum;//当前上限

    /// <summary>
    /// Room left for this hero, floored at 0; it also becomes the slider's maximum.
    /// </summary>
    int configMaxNum; // 最大上限

    DraftEvent curEvent;

    CityBuff curCityBuff;

    /// <summary>
    /// Id of the countdown timer started in display; -1 until one has been started.
    /// </summary>
    long quitDelayId = -1;

    public void DoStart(GameObject obj, c_HeroData heroSquadData, int index, int troopId) {

        AutoSetGoProperty(this, obj);


        data = heroSquadData;

        curIndex = index;

        ui_cancelTxt.text = BeanFactory.getLanguageContent(10060);


        TroopItemDetailInfoSquadItem comp = new TroopItemDetailInfoSquadItem();
        comp.DoStart(ui_SoldierInfo.gameObject, index, heroSquadData, troopId);

        ui_daojishiText.gameObject.SetActive(false);
        // With no hero the slot only shows the squad info; no listeners or timers are set up.
        if (heroSquadData == null) {

            ui_PanelSlider.gameObject.SetActive(false);
            ui_PanelData.gameObject.SetActive(false);
        }
        else {

            bean = BeanFactory.getSoldierBean(SingletonEx<DataMgr>.Singleton.getSoldierdata(heroSquadData.heroConfig.amrs).soldierCid);


            ui_cancelBtn.onClick.RemoveAllListeners();
            ui_cancelBtn.onClick.AddListener(Oncancel);

            ui_Slider.onValueChanged.RemoveAllListeners();
            // Keyed by slot index. A second registration for the same index is logged and ignored,
            // so the first showData stays bound.
            SingletonEx<DraftSoldierCtr>.Singleton.functionGroup.addFun(curIndex, showData);



            curCityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troop.cityId);
            int curMax = curCityBuff.heroArmyCount;

            // Example: heroArmyCount 500, Level 3 and military 600 give totalLimit 800 and
            // configMaxNum 200.
            int totalLimit = curMax + data.Level * 100;
            configMaxNum = totalLimit - data.heroSD.military;
            configMaxNum = configMaxNum >= 0 ? configMaxNum : 0;
            ui_curSoldierNum.text = string.Format(BeanFactory.getLanguageContent(20249), data.heroSD.military) + "/" + totalLimit;
            ui_Slider.minValue = 0;
            // A maximum of 0 would equal minValue, so 0.1 keeps the slider range open while no
            // soldier can be added.
            ui_Slider.maxValue = configMaxNum == 0 ? 0.1f : configMaxNum;

            //刷新征兵界面
            display();



           


            // The listener is added after display, so the slider value that showData sets during
            // setup does not reach valueChangeHandle.
            ui_Slider.onValueChanged.AddListener(valueChangeHandle);

            StarMapLocation comp1 = ui_Slider.gameObject.getOrAddComponent<StarMapLocation>();
            comp1.onPointerUpHandle = onPointerUpHandle;

        }
    }

    public void Oncancel() {
        SingletonEx<CommonCtr>.Singleton.ShowThirdView(
            BeanFactory.getLanguageContent(20001),
            BeanFactory.getLanguageContent(20240), 
            PopupBtnType.DoubleBtn).setOk(null, suerCancel);
    }

    public void suerCancel() {
        // Sends a recruit request with an empty soldier list, the value 3 and the running event's
        // uId; nothing is sent without an event.
        if (curEvent != null ) {
            SingletonEx<DraftSoldierCtr>.Singleton.reqRecruitSoldier(SingletonEx<DraftSoldierCtr>.Singleton.Model.city.uId, 
                SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId,
                new System.Collections.Generic.List<Message.RecruitSoldierInfo>(), 3, curEvent.uId);



        }
    }

    //刷新征兵界面
    public void display() {
        // Stops the previous countdown first, so repeated calls never leave two timers writing
        // ui_draftTime.
        if (quitDelayId > 0) {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(quitDelayId);
        }

        // Draft events are looked up by a 1-based squad number, hence curIndex + 1.
        curEvent = SingletonEx<DataMgr>.Singleton.getSquadDraftEvent(SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId, curIndex + 1);
        setObjActive(curEvent == null ? false : true);
        if (curEvent == null) {
            showData();
        }
        else {

            ui_DraftingNum.text = BeanFactory.getLanguageContent(20013) + ":" + curEvent.num;
            ui_draftTimeTitle.text = BeanFactory.getLanguageContent(20015);
            //开启定时器刷新 征兵时长
            int remainTime = (int)(curEvent.endTime - TimeUtils.currentMilliseconds(false) )/ 1000;
            ui_draftTime.text = ToolsEx.CoverttoCountdown(remainTime);
            // The first value is already shown, so the timer starts one second lower. It stops
            // once the value drops below 0 or the text is destroyed.
            remainTime = remainTime - 1;
            quitDelayId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, () => {
                if (ui_draftTime != null && remainTime >= 0) {
                    ui_draftTime.text = ToolsEx.CoverttoCountdown(remainTime);
                    remainTime = remainTime - 1;
                }
                else {
                    SingletonBase<TimeInfoMgr>.Singleton.StopTimer(quitDelayId);
                }
            }
            , remainTime, string.Empty);


        }
    }

    //设置正在征兵相关组件的显示
    public void setObjActive(bool hasEvent) {
        ui_DragIngBg.gameObject.SetActive(hasEvent);
        ui_DraftingNum.gameObject.SetActive(hasEvent);
        ui_cancelBtn.gameObject.SetActive(hasEvent);

        ui_PanelSlider.gameObject.SetActive(!hasEvent);
        ui_Slider.gameObject.SetActive(!hasEvent);
        ui_SelectAreaBg.gameObject.SetActive(!hasEvent);
        ui_draftNum.gameObject.SetActive(!hasEvent);
        ui_draftNumTitle.gameObject.SetActive(!hasEvent);
    }



    //刷新征兵滑动组件
    public void showData() {

        // While a draft runs the slider area is hidden, so notifications from FunctionGroup are
        // ignored here.
        if (curEvent != null) {
            return;
        }

        int number = SingletonEx<DraftSoldierCtr>.Singleton.Model.getMaxSoliderNum(bean);

        // Takes the smaller of number plus the slider value and configMaxNum. For example, number
        // 50, slider 30 and cap 60 give 60; number 10 gives 40.
        curMaxNum = number + (int)ui_Slider.value >= configMaxNum ? configMaxNum : number + (int)ui_Slider.value;
        
        // Scales the highlight to curMaxNum / configMaxNum, clamped to 0..1; a cap of 0 gives
        // scale 0 and avoids dividing by zero.
        ui_SelectAreaBg.rectTransform.setScaleX(configMaxNum <= 0 ? 0 : Mathf.Clamp((float)curMaxNum / configMaxNum, 0, 1));

        ui_draftNum.text = string.Format(BeanFactory.getLanguageContent(20249), ((int)ui_Slider.value).ToString());

        Color reset = ui_draftTimeTitle.color;

        //征兵加速开启
        if (SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore) {

            ui_draftTimeTitle.text = BeanFactory.getLanguageContent(20014);  //立即完成
            //tween

            if (ui_draftTime.gameObject.activeSelf) {
                reset.a = 0;
                ui_draftTimeTitle.color = reset;
                reset.a = 1;

                ui_draftTimeTitle.DOColor(reset, 0.5f).SetEase(Ease.InCubic);
            }



            ui_draftTime.gameObject.SetActive(false);
        }
        //无加速
        else {
            reset.a = 1;
            ui_draftTimeTitle.color = reset;

            ui_draftTimeTitle.text = BeanFactory.getLanguageContent(20015);  //征兵时长
            ui_draftTime.gameObject.SetActive(true);
            //需要等待
            int minTime = (int)ui_Slider.value * bean.time / 1000;

            float percent = 1;

            //所有效果的叠加计算
            if (SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troop.cityId == SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troop.curCityId &&  curCityBuff != null) {
                percent = (10000 - (float)curCityBuff.draftTime) / 10000.0f;
            }
            //userBuff
            percent = percent * (10000f + SingletonEx<DataMgr>.Singleton.getSoldierBuff(bean.arms).soldierDraftTime) / 10000f;

            minTime = (int)(minTime * percent);


            ui_draftTime.text = ToolsEx.CoverttoCountdown(minTime);
        }


        // Syncs the slider with the count stored in the model; Unity fires onValueChanged only
        // when this actually changes the value.
        ui_Slider.value = SingletonEx<DraftSoldierCtr>.Singleton.Model.selectNumList[curIndex].curNum;
    }

    public void onPointerUpHandle(PointerEventData eventData) {
        // During the guide the slider is forced to its maximum and locked, and two specific guide
        // steps are advanced by id.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen) {
            ui_Slider.value = ui_Slider.maxValue;
            ui_Slider.enabled = false;

            if (SingletonEx<GuideCtr>.Singleton.curIndex == 63) {
                SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("44");
            }
            else if (SingletonEx<GuideCtr>.Singleton.curIndex == 64) {
                SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("132");
            }

            return;
        }
    }

    void valueChangeHandle(float changeValue) {
        // A cap of 0 only shows a notice; the value is still processed below.
        if (configMaxNum == 0) {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(1024, 2.0f, true);
        }

        int changeNum = (int)ui_Slider.value;

        // Setting the slider back to curMaxNum fires this handler again with the clamped value,
        // which is then recorded.
        if (changeNum > curMaxNum) {
            ui_Slider.value = curMaxNum;
            return;
        }
        else {
            // The model is updated before eventHappen, so the cells that rerun showData read the
            // new selection.
            SingletonEx<DraftSoldierCtr>.Singleton.Model.selectNumList[curIndex].updateData(data.heroSD.uId, changeNum);
            DraftResourseDataStructure temp = SingletonEx<DraftSoldierCtr>.Singleton.Model.selectDataList[curIndex];
            temp.updateData(bean, changeNum);
        }



        SingletonEx<DraftSoldierCtr>.Singleton.functionGroup.eventHappen();
    }


    /// <summary>
    /// Requests the full cap; valueChangeHandle then clamps it to curMaxNum.
    /// </summary>
    public void setSliderToMaxVal() {

        if (null != ui_Slider && SingletonEx<DraftSoldierCtr>.Singleton.Model.IsCanDraftAllSoldier()) {

            ui_Slider.value = configMaxNum;
        }
    }


}
