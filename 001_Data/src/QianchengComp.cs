/*
 * Runs the third interior tab, which has three panels. The main panel shows either a cooldown, a
 * blocked message, or a city picker with a token price. A city list panel lets the user pick a
 * city. A confirm panel requires typed text before the request is sent. The chosen city id lives
 * in selectCityId: CitySelectClick sets it from the list cells, and showMainPanel, showSurePanel
 * and onSureBtn read it. A one-second timer counts the cooldown down in remainTime and rebuilds
 * the main panel at zero. Before the confirm panel opens, showSurePanel checks the token price and
 * checks build events, troop states and draft events in both the main city and the chosen city.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Message;

public class QianchengComp : ComponentEx
{
    public Transform ui_QianchengMainPanel;
    public Text ui_MainLeftTitle;
    public ZUIScrollText ui_MainLeftContent;
    public Text ui_MainLeftContentTxt;
    public Text ui_QianchengDesText;
    public Text ui_QianchengCdTip;

    public Transform ui_XuanzeObj;
    public Text ui_XuanzefenchengText;
    public Button ui_XuanzeCityBtn;
    public Text ui_XuanzeText;
    public Text ui_ZhuanshiNum;

    public Button ui_QianchengButton;
    public Text ui_QianchengBtnTxt;

    public Button ui_CitySelectClose;
    public Transform ui_CitySelectPanel;
    public Text ui_SelectRightTip;
    public Button ui_SelectBtn;
    public Text ui_SelectBtnTxt;
    public Transform ui_CityListContent;
    public Transform ui_CityCell;
    public Text ui_NoCityTxt;
    
    public Transform ui_QianchengSuerPanel;
    public Text ui_SureTitleTxt;
    public Text ui_SureTipContent;
    public Text ui_SureBtnTip;
    public InputField ui_InputFieldSure;
    public Text ui_PlaceholderEx;
    public Button ui_SureBtn;
    public Text ui_SureBtnTxt;
    public Button ui_CancelBtn;
    public Text ui_CancelBtnTxt;
    /// <summary>
    /// Created once in DoStart and restarted against the input field each time the confirm panel
    /// opens.
    /// </summary>
    InputfieldComp inputfieldComp;

    /// <summary>
    /// Starts at 0. onSureBtn sends no request while it is 0 or below.
    /// </summary>
    private int selectCityId;
    List<FenCityCellComp> citylistCom;
    
    /// <summary>
    /// Handle of the running cooldown timer, or 0 when none runs. showMainPanel stops any old timer
    /// before it may start another, so repeated display calls do not stack timers.
    /// </summary>
    private long timerId = 0;
    /// <summary>
    /// Seconds left, truncated by the int cast in showMainPanel and lowered by one in each
    /// CdCountdownCB call.
    /// </summary>
    private int remainTime = 0;
    #region 展示
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);

        selectCityId = 0;
        citylistCom = new List<FenCityCellComp>();
        timerId = 0;
        remainTime = 0;

        ui_MainLeftTitle.text = BeanFactory.getLanguageContent(20156);
        ui_MainLeftContent.SetText(BeanFactory.getLanguageContent(19803001));
        ui_QianchengDesText.text = BeanFactory.getLanguageContent(20157);
        ui_XuanzefenchengText.text = BeanFactory.getLanguageContent(20158);
        ui_XuanzeCityBtn.onClick.AddListener(showSelectPanel);
        // The value of bean 120 is the token price. It is shown here and checked again in
        // showMainPanel and showSurePanel.
        ui_ZhuanshiNum.text = BeanFactory.getAnythingBean(120).value.ToString();
        ui_QianchengButton.onClick.AddListener(showSurePanel);
        ui_QianchengBtnTxt.text = BeanFactory.getLanguageContent(20268);
        ui_QianchengMainPanel.gameObject.SetActive(true);


        ui_CitySelectClose.onClick.AddListener(hideSelectPanel);
        ui_SelectRightTip.text = BeanFactory.getLanguageContent(20159);
        ui_SelectBtn.onClick.AddListener(CitySelectClick);
        ui_SelectBtnTxt.text = BeanFactory.getLanguageContent(30011);
        // The template cell stays hidden. showCityList clones it and activates each copy.
        ui_CityCell.gameObject.SetActive(false);
        ui_CitySelectPanel.gameObject.SetActive(false);
        ui_NoCityTxt.text = BeanFactory.getLanguageContent(19803004);

        ui_SureTitleTxt.text = BeanFactory.getLanguageContent(10096);
        ui_SureTipContent.text = BeanFactory.getLanguageContent(19803002);
        ui_PlaceholderEx.text = BeanFactory.getLanguageContent(20155);
        ui_SureBtn.onClick.AddListener(onSureBtn);
        ui_SureBtnTxt.text = BeanFactory.getLanguageContent(30011);
        ui_CancelBtn.onClick.AddListener(hideSurePanel);
        ui_CancelBtnTxt.text = BeanFactory.getLanguageContent(10060);
        ui_QianchengSuerPanel.gameObject.SetActive(false);
        inputfieldComp = new InputfieldComp();

        display();
    }

    public void display()
    {
        showMainPanel();
    }

    void showMainPanel()
    {
        if (timerId != 0)
        {
            TimeInfoMgr.Singleton.StopTimer(timerId);
            timerId = 0;
        }

        remainTime = (int)ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.QianchengCdTime);

        // Both the tip and the picker are hidden first. The branch order then sets priority: a
        // running cooldown beats the occupied check, and the picker appears only when neither
        // applies.
        ui_QianchengCdTip.gameObject.SetActive(false);
        ui_XuanzeObj.gameObject.SetActive(false);
        if (remainTime > 0)
        {
            ui_QianchengCdTip.gameObject.SetActive(true);
            ui_QianchengCdTip.text = string.Format(BeanFactory.getLanguageContent(20153), ToolsEx.CoverttoCountdownWithDay(remainTime));
            // For example, a cooldown ending 90 seconds from now gives remainTime 90. The tip
            // shows 90, and CdCountdownCB lowers it once per tick until it reaches 0.
            timerId = TimeInfoMgr.Singleton.AddTimer(1.0f, CdCountdownCB, remainTime, string.Empty);
        }
        else if (SingletonEx<DataMgr>.Singleton.isOccupied())
        {
            ui_QianchengCdTip.gameObject.SetActive(true);
            ui_QianchengCdTip.text = BeanFactory.getLanguageContent(20152);
        }
        else
        {
            ui_XuanzeObj.gameObject.SetActive(true);
            // Too few tokens only colors the price red. The actual block happens in showSurePanel.
            if (SingletonEx<DataMgr>.Singleton.user.token < BeanFactory.getAnythingBean(120).value)
            {
                ui_ZhuanshiNum.color = Color.red;
            }
            else
            {
                ui_ZhuanshiNum.color = Color.white;
            }

            City city = SingletonEx<DataMgr>.Singleton.getCityById(selectCityId);
            if (city != null)
            {
                ui_XuanzeText.text = city.name + "(" + city.coord.x + "," + city.coord.y + ")";

                ui_QianchengButton.gameObject.setToGray(false);
            }
            else
            {
                ui_XuanzeText.text = BeanFactory.getLanguageContent(20154);

                // The button is only grayed; its click listener stays attached, which is why
                // showSurePanel checks for a null city again.
                ui_QianchengButton.gameObject.setToGray(true);
            }
        }
    }

    void CdCountdownCB()
    {
        remainTime -= 1;

        // A null tip means the widget is gone, so the timer stops itself instead of updating.
        if (ui_QianchengCdTip != null)
        {
            if (remainTime > 0)
            {
                ui_QianchengCdTip.text = string.Format(BeanFactory.getLanguageContent(20153), ToolsEx.CoverttoCountdownWithDay(remainTime));
            }
            else
            {
                // At zero the main panel is rebuilt. That stops this timer and switches the panel
                // to the blocked text or the picker.
                showMainPanel();
            }
        }
        else
        {
            TimeInfoMgr.Singleton.StopTimer(timerId);
            timerId = 0;
        }
    }

    void showSelectPanel()
    {
        ui_CitySelectPanel.gameObject.SetActive(true);
        showCityList();
    }

    public void hideSelectPanel()
    {
        ui_CitySelectPanel.gameObject.SetActive(false);
    }

    void showCityList()
    {
        //clean
        for (int i = 0; i < ui_CityListContent.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so index 0 always holds the next child.
            // The i-- keeps i at 0 until childCount reaches 0.
            UnityEngine.Object.DestroyImmediate(ui_CityListContent.GetChild(i).gameObject);
            i--;
        }
        citylistCom.Clear();

        List<City> fenglist = getFenChengList();
        foreach (City city in fenglist)
        {
            GameObject celObj = UnityEngine.Object.Instantiate(ui_CityCell.gameObject) as GameObject;
            celObj.SetActive(true);
            celObj.transform.SetParent(ui_CityListContent);
            celObj.transform.localScale = Vector3.one;
            celObj.transform.localPosition = Vector3.zero;
            FenCityCellComp fencity = new FenCityCellComp();
            // Each new cell gets the current selectCityId, so the previously chosen city shows its
            // highlight.
            fencity.DoStart(celObj, city, selectCityId);
            citylistCom.Add(fencity);
        }
        // The empty-list text shows only when no city passed the filter in getFenChengList.
        ui_NoCityTxt.gameObject.SetActive(fenglist.Count == 0);
    }

    public void oneCityCellClick(int cityId)
    {
        // Every cell receives the same id, so each of them stores the latest click and any one can
        // report it.
        foreach (FenCityCellComp comp in citylistCom)
        {
            comp.setSelected(cityId);
        }
    }

    public void CitySelectClick()
    {
        // The first cell is read because all cells hold the same last id. Cells start with the old
        // selectCityId, so pressing select without clicking keeps the old choice. With no cells,
        // the choice becomes 0.
        int selectCityId = 0;
        if (citylistCom != null && citylistCom.Count > 0)
        {
            selectCityId = citylistCom[0].getLastSelectCityID();
        }

        this.selectCityId = selectCityId;
        showMainPanel();
        hideSelectPanel();
    }

    public List<City> getFenChengList()
    {
        List<City> tmpCityList = new List<City>();

        List<City> fenlist = SingletonEx<DataMgr>.Singleton.getCityByType(TileTypeEnum.FenJiDi);

        foreach (City city in fenlist)
        {
            MapBuildEvent eventcity = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(city.starId, city.coord);
            // A city is dropped when its map build event is dismantle, giveUp or build. Cities
            // with no event, or with any other event type, are kept.
            if (eventcity != null && (eventcity.type == MapBuildEvtType.dismantle || eventcity.type == MapBuildEvtType.giveUp || eventcity.type == MapBuildEvtType.build))
            {
                continue;
            }
            else
            {
                tmpCityList.Add(city);
            }
        }

        return tmpCityList;
    }
    #endregion

    #region 迁城
    void showSurePanel()
    {
        City city = SingletonEx<DataMgr>.Singleton.getCityById(selectCityId);
        City mainCity = SingletonEx<DataMgr>.Singleton.getMainCity();

        // Checks run in this order: city, tokens, build events, troop state, draft events. The
        // first failure shows its notice and returns. ShowIsCanUseToken shows no notice from this
        // method.
        if (city == null) 
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20160), 2, true);
            return;
        }

        if (!ToolsEx.ShowIsCanUseToken(BeanFactory.getAnythingBean(120).value))
        {
            return;
        }

        if (!IsBuildEventCanQiancheng(mainCity.uId, city.uId))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20161), 2, true);
            return;
        }

        if (!IsTroopCanQiancheng(mainCity.uId, city.uId))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(20162, 2, true);
            return;
        }

        if (!IsTroopInDraft(mainCity.uId, city.uId))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(20163, 2, true);
            return;
        }

        showSurePaneData(city);
    }
    void showSurePaneData(City city)
    {

        string cityname = city.name + "(" + city.coord.x + "," + city.coord.y + ")";
        // The prompt names the text that onSureBtn requires, which is bean 34's text, together
        // with the chosen city's label.
        ui_SureBtnTip.text = string.Format(BeanFactory.getLanguageContent(20151), BeanFactory.getAnythingBean(34).text, cityname);
        ui_QianchengSuerPanel.gameObject.SetActive(true);
        inputfieldComp.DoStart(ui_InputFieldSure.gameObject, ui_PlaceholderEx);
    }

    public void hideSurePanel()
    {
        // The input is cleared on every close, so each opening of the confirm panel starts empty.
        ui_InputFieldSure.text = string.Empty;
        ui_QianchengSuerPanel.gameObject.SetActive(false);
    }

    void onSureBtn()
    {
        // Only an exact match of bean 34's text passes. A match hides the panel even when no city
        // id is set. A mismatch keeps the panel open and shows a notice repeating the needed text.
        if (ui_InputFieldSure.text == BeanFactory.getAnythingBean(34).text)
        {
            if (selectCityId > 0)
            {
                SingletonEx<InteriorCtr>.Singleton.reqQianCheng(selectCityId);
            }
            hideSurePanel();
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20155) + "  " + BeanFactory.getAnythingBean(34).text, 2, true);
        }
    }

    public bool IsBuildEventCanQiancheng(int maincityId, int fenCityId)
    {
        // The two cities' build events are combined into one list. Any entry in either city makes
        // the check fail.
        List<CityBuildEvent> mainBuildings = SingletonEx<DataMgr>.Singleton.getCityBuildEventByCityId(maincityId);
        mainBuildings.AddRange(SingletonEx<DataMgr>.Singleton.getCityBuildEventByCityId(fenCityId));

        bool isCanChange = true;

        if (mainBuildings.Count > 0)
        {
            isCanChange = false;
        }

        return isCanChange;
    }

    public bool IsTroopCanQiancheng(int maincityId, int fenCityId)
    {
        bool isCanChange = true;

        List<Message.Troop> TroopList = SingletonEx<DataMgr>.Singleton.getCityTroops(maincityId);
        TroopList.AddRange(SingletonEx<DataMgr>.Singleton.getCityTroops(fenCityId));

        // A troop fails when its cityId differs from curCityId, or when its birthplace status is
        // anything other than wait, tired or hurt. The first failing troop ends the loop.
        foreach (Message.Troop trp in TroopList)
        {
            if (trp.cityId != trp.curCityId)
            {
                isCanChange = false;
                break;
            }

            switch (SingletonEx<DataMgr>.Singleton.getTroopStatus(trp, TroopStatusDisplayType.birthplace))
            {
                case HeroStatusType.wait:
                case HeroStatusType.tired:
                case HeroStatusType.hurt:
                    break;
                default:
                    isCanChange = false;
                    break;
            }

            if (!isCanChange)
            {
                break;
            }
        }

        return isCanChange;
    }

    public bool IsTroopInDraft(int maincityId, int fenCityId)
    {
        int count = 0;
        // Only the Count of each returned list is used. The check passes when both cities have
        // zero draft events.
        count += SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(maincityId).Count;
        count += SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(fenCityId).Count;

        return count == 0;
    }

    public void qianchengSuccess()
    {
        // Called by InteriorView on a zero res reply, just before the view runs Back.
        RegionMapManager.Singleton.toPositionToMainCity(successFlash);
    }

    public void successFlash()
    {
    }
    #endregion
}
