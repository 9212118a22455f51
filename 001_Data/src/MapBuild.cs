/*
 * Build menu for one map coordinate, offering fenCheng and yaoSai buildings and graying each
 * button whose conditions fail. show stores starId and coord, fills the texts and re-evaluates the
 * conditions. Those conditions combine tile checks from RegionMapviewCtr, prestige thresholds read
 * from BeanFactory beans and current building counts from DataMgr. A click on a buildable option
 * hides the menu, sets MapBuildInfoCtr's model and pushes MapBuildInfoView. Child panels are
 * tracked by name on popViewStack, and the close button is moved in sibling order just below the
 * topmost open panel. init, called from origin_Start, must run before show because it creates the
 * stack and comp.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class MapBuild : ComponentEx
{

    #region UI组件声明
    /// <summary>
    /// Names of open child panels; the top entry is the panel the close button sits beneath. It is
    /// created in init.
    /// </summary>
    public Stack<string> popViewStack;
    public Button ui_closeButton;
    public Transform ui_buildMenuImage;
    public Text ui_buildMenuTitleText;
    public Button ui_tipButton;

    public Button ui_fenCheng;
    public Text ui_fenChengTypeText;
    public Text ui_fenChengTitleText;
    public Text ui_fenChengDesText;
    public Button ui_yaoSai;
    public Text ui_yaoSaiTypeText;
    public Text ui_yaoSaiTitleText;
    public Text ui_yaoSaiDesText;

    public Transform ui_buildCityTip;
    public Transform ui_buildCityTipImage;
    public Text ui_buildCityTipText;
    public Transform ui_countTip;
    public Transform ui_countTipBgImage;
    public MapBuildCountTip countTipComp;

    public Transform ui_dismantleSureView;
    public Text ui_dismantleSureText;
    public Text ui_dismantleTipText;
    #endregion


    public int starId;
    public Vector2 coord;

    /// <summary>
    /// Built on first use (the first tip click) and bound to ui_countTip with this menu as its
    /// owner, so its OK button can call hideChildView.
    /// </summary>
    public MapBuildCountTip CountTipComp
    {
        get
        {
            if (countTipComp == null)
            {
                countTipComp = new MapBuildCountTip();
                countTipComp.DoStart(ui_countTip.gameObject, this);
            }
            return countTipComp;
        }
    }
    #region 条件参数
    /// <summary>
    /// These threshold properties read their bean on every access and are never cached, so each
    /// condition check sees the current bean values.
    /// </summary>
    public int FirstYaoSaiPrestige
    {
        get { return BeanFactory.getAnythingBean(1).value; }
    }

    public int perYaoSaiAddPrestige
    {
        get { return BeanFactory.getAnythingBean(2).value; }
    }

    public int FirstFenChengPrestige
    {
        get { return BeanFactory.getAnythingBean(3).value; }
    }

    public int perFenChengAddPrestige
    {
        get { return BeanFactory.getAnythingBean(4).value; }
    }

    public int maxFenChengCount
    {
        get { return BeanFactory.getAnythingBean(5).value; }
    }

    public int curFenChengCount
    {
        get { return SingletonEx<DataMgr>.Singleton.getCityByType(TileTypeEnum.FenJiDi).Count; }
    }

    public int initMaxPrestige
    {
        get { return BeanFactory.getAnythingBean(7).value; }
    }

    /// <summary>
    /// Number of yaoSai rows listed in the count tip. With initMaxPrestige 100, first 20 and per
    /// 10, this gives (100 - 20) / 10 = 8. Integer division drops any remainder, and a per value of
    /// 0 throws DivideByZeroException.
    /// </summary>
    public int disYaoSaiCount
    {
        get
        {
            int count = (initMaxPrestige - FirstYaoSaiPrestige) / perYaoSaiAddPrestige;
            return count;
        }
    }

    public int maxYaoSaiCount
    {
        get { return BeanFactory.getAnythingBean(7).value; }
    }

    public int curYaoSaiCount
    {
        get { return SingletonEx<DataMgr>.Singleton.getCityByType(TileTypeEnum.BingZhan).Count; }
    }

    /// <summary>
    /// All six checks must pass. &amp;&amp; short-circuits, so the prestige checks run only once
    /// the tile checks around coord succeed.
    /// </summary>
    public bool isCanBuildFenCheng
    {
        get { return isTileConnected() && SingletonEx<RegionMapviewCtr>.Singleton.isAllAroundCoordIsRes(coord) && SingletonEx<RegionMapviewCtr>.Singleton.isAllAroundCoordWithOutEvt(coord) && isCanBuildFirstFenCheng() && !isReachMaxFenChengCount() && isEnoughPrestigeForNextFenCheng(); }
    }

    /// <summary>
    /// Unlike fenCheng, yaoSai has no tile checks, only prestige and count limits.
    /// </summary>
    public bool isCanBuildYaoSai
    {
        get { return isCanBuildFirstYaoSai() && !isReachMaxYaoSaiCount() && isEnoughPrestigeForNextYaoSai(); }
    }

    #endregion 条件参数

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty<MapBuild>(this, go, param);
    }
    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        init();
    }
    


    public void init()
    {
        popViewStack = new Stack<string>();
        ui_countTip.gameObject.SetActive(false);
        ui_yaoSaiTypeText.gameObject.SetActive(false);
        ui_fenChengTypeText.gameObject.SetActive(false);

        // Sibling index 0 draws the close button behind every other child, so it acts as a
        // backdrop that catches clicks outside the menu.
        ui_closeButton.transform.SetSiblingIndex(0);
        addListeners();
        comp = new PopUpViewComp();
    }

    void showTxt()
    {
        ui_buildMenuTitleText.text = BeanFactory.getLanguageContent(30004);
        ui_fenChengTitleText.text = BeanFactory.getLanguageContent(30063);
        ui_fenChengDesText.text = BeanFactory.getLanguageContent(30007);
        ui_yaoSaiTitleText.text = BeanFactory.getLanguageContent(30062);
        ui_yaoSaiDesText.text = BeanFactory.getLanguageContent(30008);
        ui_buildCityTipText.text = BeanFactory.getLanguageContent(30127);
    }

    public void addListeners()
    {
        // Removing first keeps repeated calls from stacking duplicate handlers on the buttons.
        removeListeners();
        this.ui_closeButton.onClick.AddListener(onClose);
        this.ui_tipButton.onClick.AddListener(onClickTip);
        this.ui_fenCheng.onClick.AddListener(ToBuildFenCheng);
        this.ui_yaoSai.onClick.AddListener(ToBuildYaoSai);
    }

    public void removeListeners()
    {
        this.ui_closeButton.onClick.RemoveListener(onClose);
        this.ui_tipButton.onClick.RemoveListener(onClickTip);
        this.ui_fenCheng.onClick.RemoveListener(ToBuildFenCheng);
        this.ui_yaoSai.onClick.RemoveListener(ToBuildYaoSai);
    }


    /// <summary>
    /// Both values must be set before updateData, because every condition reads coord, and ToBuild
    /// later passes starId and coord on.
    /// </summary>
    public void show(int starId, Vector2 coord)
    {
        this.starId = starId;
        this.coord = coord;

        gameObject.SetActive(true);
        ui_buildMenuImage.gameObject.SetActive(true);
        showTxt();
        updateData();
    }

    #region 更新数据

    void updateData()
    {
        updateDataFenCheng();
        updateDataYaoSai();

    }

    void updateDataFenCheng()
    {
        // The button stays clickable while grayed, so ToBuildFenCheng can explain why building is
        // not allowed.
        ui_fenCheng.gameObject.setToGrayIncludeChilds<Image>(!isCanBuildFenCheng);
    }

    void updateDataYaoSai()
    {
        ui_yaoSai.gameObject.setToGrayIncludeChilds<Image>(!isCanBuildYaoSai);
    }

    #endregion 更新数据

    #region 建造条件

    bool isTileConnected()
    {
        bool ret = SingletonEx<RegionMapviewCtr>.Singleton.isAllAroundCoordBelongOwn(coord);
        return ret;
    }

    bool isCanBuildFirstFenCheng()
    {
        int ownPrestige = SingletonEx<DataMgr>.Singleton.user.prestige.value;
        return FirstFenChengPrestige <= ownPrestige;
    }

    bool isReachMaxFenChengCount()
    {
        return maxFenChengCount <= curFenChengCount;
    }

    bool isEnoughPrestigeForNextFenCheng()
    {
        int ownPrestige = SingletonEx<DataMgr>.Singleton.user.prestige.value;
        return getNextFenChengPrestige() <= ownPrestige;
    }

    /// <summary>
    /// Cost of the next fenCheng. With 2 built, per 50 and first 100, this is 2 * 50 + 100 = 200.
    /// </summary>
    int getNextFenChengPrestige()
    {
        int ret = curFenChengCount * perFenChengAddPrestige + FirstFenChengPrestige;
        return ret;
    }
    bool isCanBuildFirstYaoSai()
    {
        int ownPrestige = SingletonEx<DataMgr>.Singleton.user.prestige.value;
        return FirstYaoSaiPrestige <= ownPrestige;
    }

    bool isReachMaxYaoSaiCount()
    {
        return maxYaoSaiCount <= curYaoSaiCount;
    }

    bool isEnoughPrestigeForNextYaoSai()
    {
        int ownPrestige = SingletonEx<DataMgr>.Singleton.user.prestige.value;
        return getNextYaoSaiPrestige() <= ownPrestige;
    }

    /// <summary>
    /// Same formula as fenCheng. With 3 yaoSai, per 10 and first 20, it gives 50.
    /// </summary>
    int getNextYaoSaiPrestige()
    {
        int ret = curYaoSaiCount * perYaoSaiAddPrestige + FirstYaoSaiPrestige;
        return ret;
    }
    #endregion 建造条件

    /// <summary>
    /// Resets the close button to the backdrop position, as init does, so the next show starts with
    /// no panel above it.
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
        ui_closeButton.transform.SetSiblingIndex(0);
    }

    /// <summary>
    /// The name is pushed even if no child of that name is found. A found panel is activated, and
    /// the close button moves one index below it: a panel at index 5 puts the button at 4, directly
    /// beneath it.
    /// </summary>
    public void showChildView(Transform childView)
    {
        popViewStack.Push(childView.name);
        Transform findTrans = gameObject.transform.FindChild(childView.name);
        if (findTrans != null)
        {
            findTrans.gameObject.SetActive(true);
            int sibIdx = findTrans.GetSiblingIndex();
            ui_closeButton.transform.SetSiblingIndex(sibIdx - 1);
        }
    }

    /// <summary>
    /// Pop on an empty stack throws InvalidOperationException, which is why onClose checks Count
    /// first. If other panels remain, the button goes one index below the closed panel's index;
    /// otherwise it returns to 0.
    /// </summary>
    public void hideChildView()
    {
        string childViewName = popViewStack.Pop();
        Transform findTrans = gameObject.transform.FindChild(childViewName);
        if (findTrans != null)
        {
            int sibIdx = findTrans.GetSiblingIndex();
            findTrans.gameObject.SetActive(false);
            if (popViewStack.Count > 0)
            {
                sibIdx = sibIdx - 1;
            }
            else
            {
                sibIdx = 0;
            }
            ui_closeButton.transform.SetSiblingIndex(sibIdx);
        }
    }

    PopUpViewComp comp;
    /// <summary>
    /// With a panel open, closing goes through comp, whose callback pops that panel. Otherwise the
    /// whole menu hides.
    /// </summary>
    public void onClose()
    {
        if (popViewStack.Count > 0)
        {
            comp.onCloseCurScene(popUpViewClose);
        }
        else
        {
            hide();
        }
    }
    void popUpViewClose()
    {
        hideChildView();
    }


    /// <summary>
    /// The tip content is rebuilt before the panel shows, so its costs reflect the current
    /// prestige. comp is then started on the panel's background image.
    /// </summary>
    public void onClickTip()
    {
        CountTipComp.updateData();
        showChildView(ui_countTip);
        comp.DoStart(ui_countTipBgImage.gameObject, null);
    }
    
    /// <summary>
    /// Tile failures open the build-city tip panel. Otherwise one notification is shown, and the
    /// IsNullOrEmpty guards keep the first failing message in this order: first threshold, next
    /// cost, max count.
    /// </summary>
    public void ToBuildFenCheng()
    {
        if (isCanBuildFenCheng)
        {
            ToBuild(MapBuildType.FenCheng);
        }
        else
        {
            if (!isTileConnected() || !SingletonEx<RegionMapviewCtr>.Singleton.isAllAroundCoordIsRes(coord) || !SingletonEx<RegionMapviewCtr>.Singleton.isAllAroundCoordWithOutEvt(coord))
            {
                showChildView(ui_buildCityTip);
                comp.DoStart(ui_buildCityTipImage.gameObject, null);
            }
            else
            {
                string errorValue = string.Empty;
                if (!isCanBuildFirstFenCheng())
                {
                    errorValue = BeanFactory.getLanguageContent(30029);
                }
                if (!isEnoughPrestigeForNextFenCheng() && string.IsNullOrEmpty(errorValue))
                {
                    // The message template receives the computed next cost, for example 200.
                    errorValue = string.Format(BeanFactory.getLanguageContent(30030), getNextFenChengPrestige());
                }
                if (isReachMaxFenChengCount() && string.IsNullOrEmpty(errorValue))
                {
                    errorValue = BeanFactory.getLanguageContent(30031);
                }
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(errorValue,2f,true);
            }

        }
    }
    
    /// <summary>
    /// Failing the first threshold notifies and returns at once. The other failures appear in a
    /// single-button popup whose button closes that popup.
    /// </summary>
    public void ToBuildYaoSai()
    {
        if (isCanBuildYaoSai)
        {
            ToBuild(MapBuildType.YaoSai);
        }
        else
        {
            string errorValue = string.Empty;
            if (!isCanBuildFirstYaoSai())
            {
                errorValue = BeanFactory.getLanguageContent(30033);
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(errorValue, 2f, true);
                return;
            }
            if (!isEnoughPrestigeForNextYaoSai() && string.IsNullOrEmpty(errorValue))
            {
                errorValue = string.Format(BeanFactory.getLanguageContent(30034), getNextYaoSaiPrestige());
            }
            if (isReachMaxYaoSaiCount() && string.IsNullOrEmpty(errorValue))
            {
                errorValue = BeanFactory.getLanguageContent(30032);
            }
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(null, errorValue, PopupBtnType.SingleBtn, null,
                            () =>
                            {
                                SingletonEx<CommonCtr>.Singleton.hidePopUpView(null);
                            }, null, null, null);
        }
    }
    /// <summary>
    /// The menu hides first. The model is then set so the pushed MapBuildInfoView reads the new
    /// target, and the callback hides the map once the view is pushed.
    /// </summary>
    public void ToBuild(MapBuildType buildType)
    {
        hide();
        SingletonEx<MapBuildInfoCtr>.Singleton.setModel(starId, coord, MapBuildInfoHandleType.create, buildType);
        SingletonTemplate<UIMgr>.Singleton.PushView<MapBuildInfoView>(true, LoadingType.invalid, (View view) =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        }, true);
    }
}
