/*
 * Drives the satellite map screen, which has two panels: a planet overview with thirteen planet
 * slots and map marks, and a single-star view that shows one star's background, its city list and
 * its marks. OnLoadCompleted picks the starting panel from a starId saved as JSON under the
 * "StelliteMap" preference, where a value at or below zero means the overview. Map coordinates and
 * panel-local positions are converted through the shared Xscale, Yscale and smallSize, which
 * setScaleValue or setXingxiScaleValue must fill for the active panel before any conversion. The
 * chosen coordinate goes back to SatelliteMapsCtr through setCurPoint and setCurXingxiPoint, and
 * the locate effect draws into a temporary render texture shown on ui_LocRawImage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Data.Beans;
using Message;
using UnityEngine.Events;

public class SatelliteMapsView : UIView
{
    #region 组件声明
    public Transform ui_SatelliteMapsView;                          //整个视图
    public Button ui_SatelliteMaps;                                 //返回按钮

    public Text ui_titleText;                                       //标题
    public Button ui_MyLocaBtn;                                     //我的位置按钮
    public Text ui_MyLocaText;                                      //我的
    public Transform ui_MyLocImage;                                 //我的位置图标
    public Button ui_UnionLocaBtn;                                  //我的联盟位置按钮
    public Text ui_UnionLocaText;                                   //我的位置
    public Transform ui_UnionLocImage;                              //联盟位置图标
    public Button ui_okButton;                                      //坐标按钮
    public InputField ui_xInput;                                    //x位置
    public InputField ui_yInput;                                    //y位置
    public Transform ui_bgContentGroup;                             //坐标及左右两个滚动列表的group
    public Transform ui_LocBg;                                      //左右两个滚动列表
    public Transform ui_UnionLocScrollView;                         //联盟位置列表
    public Transform ui_UnionLocContent;                            //联盟位置列表内容
    public Transform ui_UnionLocCell;                               //联盟位置列表cell
    public Transform ui_LocScrollView;                              //个人位置列表
    public Transform ui_LocContent;                                 //个人位置列表内容
    public Transform ui_LocCell;                                    //个人位置列表cell
    public Text ui_NoLocText;                                       //brief:无标记

    public Transform ui_XingqiuPanel;                               //星球地图
    public Text ui_ZhujidiText;                                     //主基地
    public Text ui_DingjiyaosaiText;                                //顶级要塞
    public Text ui_GuanqiaText;                                     //关卡
    public Text ui_OwnYaosaiText;                                   //自己的要塞

    public Transform ui_starMap1;                                   
    public Transform ui_starMap2;
    public Transform ui_starMap3;
    public Transform ui_starMap4;
    public Transform ui_starMap5;
    public Transform ui_starMap6;
    public Transform ui_starMap7;
    public Transform ui_starMap8;
    public Transform ui_starMap9;
    public Transform ui_starMap10;
    public Transform ui_starMap11;
    public Transform ui_starMap12;
    public Transform ui_starMap13;                                  //13个星球

    public Transform ui_XingqiuPosContent;                          //星球地图内容
    public Transform ui_XingqiuPosPanel;                            //星球地图的那个框

    public Image ui_XingqiuCurPos;

    public Transform ui_XingxiPanel;                                //星系
    public Text ui_YueqianText;                                     //月嵌站
    public Text ui_DuanchuanText;                                   //断川
    public Text ui_MapBianyuanText;                                 //地图边缘
    public Text ui_GYaosaiText;                                     //G级
    public Text ui_ZYaosaiText;                                     //Z级
    public Text ui_DYaosaiText;                                     //D级

    public Button ui_BackToxingqiuBtn;                              //显示星球地图button
    public Button ui_ZoomBtn;                                       //坐标缩放

    public Text ui_MapText;                                         //星图
    public Text ui_CityText;                                        //城邦
    public Text ui_XingqiuNameText;                                 //星球名称
    public Transform ui_MapInfoPanel;                               //星图信息
    public Image ui_StarBg;                                         //星球底图
    public Image ui_StarInfo;                                       //星系信息图
    public Text ui_ShoufuCityName;                                  //首府城邦

    public Transform ui_StartCellPanel;                             //月嵌站城邦头
    public Transform ui_YueqianzhanPanel;                           //月嵌站头
    public Transform ui_MapTileListContent;                         //月嵌站地块列表

    public ZUITable ui_XingxiTag;                                   //切换城邦和星图tag

    public Transform ui_MapTag;                                     //星图tag
    public Transform ui_CityTag;                                    //城邦tag

    public RawImage ui_LocRawImage;                                 //RawImage 
    #endregion

    /// <summary>
    /// Planet slot components, rebuilt with one entry per ui_starMap field each time displayXingqiu
    /// runs.
    /// </summary>
    private List<XingqiuNameComp> xingqiulist;
    private selectStarId selectStar;
    /// <summary>
    /// City rows of the current star in display order; each entry's position equals the index
    /// passed to its DoStart, which displayCurNpcCity relies on to pick the selected row.
    /// </summary>
    private List<NpcCityName> npcCityCmpList;
    public XingQiuMapComp objBtn;
    public Image curXingxiLoc;
    public GameObject curXingxiLocTemp;
    /// <summary>
    /// Star shown by the star panel; set by displayXingxi and by the start-up path, and read by
    /// displayXingxiData to filter which marks belong to it.
    /// </summary>
    private StarInfo curStarInfo;
    private List<UnionMarkPosComp> unionMarkPosCompList;
    private List<MinePowerPosComp> minePowerPosCompList;
    /// <summary>
    /// Open and close animation helper; its DoStart callback starts the map data request, and Back
    /// and skipClose close through it before popping the view.
    /// </summary>
    private PopUpViewComp comp;
    /// <summary>
    /// Map coordinate last sent to the controller from the overview: the camera's recorded centre,
    /// cut to whole numbers.
    /// </summary>
    private Point curPoint;
    private Vector2 smallMapScale;
    /// <summary>
    /// Temporary render texture for the locate effect; set when an effect starts and cleared in
    /// that effect's completion callback.
    /// </summary>
    private RenderTexture texture;
    /// <summary>
    /// Panel units per map coordinate on each axis, shared by both panels: setScaleValue fills them
    /// for the overview and setXingxiScaleValue for the star panel, so every conversion follows
    /// whichever ran last. With a 600-wide panel and a 1500-wide map, Xscale is 0.4.
    /// </summary>
    float Xscale;
    float Yscale;
    /// <summary>
    /// Size of the panel whose scale is in effect; conversions use half of it to move between a
    /// centre origin and a corner origin.
    /// </summary>
    private Vector2 smallSize;
    private Vector2 regionSize;

    /// <summary>
    /// Subtracted from a touch point so the star marker sits 60 units above the finger; a touch at
    /// local (100, 50) places the marker at (100, 110).
    /// </summary>
    private Vector3 fingerOffset = new Vector3(0, -60, 0);

    public override void OnLoadCompleted()
    {
        //重写基类的方法，加载完所有ui资源后执行
        base.OnLoadCompleted();

        // Fills the ui_ fields; every later step reads them, so this stays directly after the base
        // call.
        AutoSetGoProperty(this);
        // Gives the controller a reference to this view, so controller code can call back into the
        // public methods below.
        SingletonEx<SatelliteMapsCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        // The canvas renders through the main UI camera; the same camera is passed to every
        // screen-to-local conversion in this class, so the two must match.
        ui_SatelliteMapsView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        // These lists must exist before displayPosList and setMarkSelectBg touch them.
        npcCityCmpList = new List<NpcCityName>();
        unionMarkPosCompList = new List<UnionMarkPosComp>();
        minePowerPosCompList = new List<MinePowerPosComp>();

        // Fills the fixed labels from language entries by id.
        ui_titleText.text = BeanFactory.getLanguageContent(10338);
        ui_MyLocaText.text = BeanFactory.getLanguageContent(10339);
        ui_UnionLocaText.text = BeanFactory.getLanguageContent(10340);
        ui_ZhujidiText.text = BeanFactory.getLanguageContent(10342);
        ui_DingjiyaosaiText.text = BeanFactory.getLanguageContent(10343);
        ui_GuanqiaText.text = BeanFactory.getLanguageContent(10344);
        ui_OwnYaosaiText.text = BeanFactory.getLanguageContent(10345);
        ui_okButton.transform.FindChild("Text").GetComponent<Text>().text = BeanFactory.getLanguageContent(10341);
        ui_YueqianText.text = BeanFactory.getLanguageContent(10346);
        ui_DuanchuanText.text = BeanFactory.getLanguageContent(10347);
        ui_MapBianyuanText.text = BeanFactory.getLanguageContent(10348);
        ui_GYaosaiText.text = BeanFactory.getLanguageContent(10349);
        ui_ZYaosaiText.text = BeanFactory.getLanguageContent(10350);
        ui_DYaosaiText.text = BeanFactory.getLanguageContent(10351);
        ui_MapText.text = BeanFactory.getLanguageContent(10352);
        ui_CityText.text = BeanFactory.getLanguageContent(10353);
        ui_NoLocText.text = BeanFactory.getLanguageContent(10371);

        // Empty default so curStarInfo.starId can be read before any star is picked.
        curStarInfo = new StarInfo();
        ui_XingxiTag.AddChangeIndexCallback(onTableChanged);

        comp = new PopUpViewComp();
        // The callback handed to DoStart asks the controller for the map data and passes
        // displaySatellView as the function to run with the reply.
        comp.DoStart(ui_SatelliteMapsView.gameObject, ()=>
        {
            SingletonEx<SatelliteMapsCtr>.Singleton.reqMoonMap(displaySatellView);
        });

        //显示月球地图
        SingletonEx<SatelliteMapsCtr>.Singleton.Model = new SatelliteMapsModel(new List<NPCBelongInfo>(), new List<Point>());
        // The controller's Model was just set to empty lists, so a star panel drawn before the
        // data request answers shows no marks; the location lists read DataMgr instead and fill at
        // once.
        displayPosList();

        // While a guide runs, the saved choice is removed and the overview opens; because the key
        // is then missing, the next check also writes -1 and opens the overview a second time.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            if (LocalPlayerPrefs.HasKey("StelliteMap"))
            {
                LocalPlayerPrefs.DeleteKey("StelliteMap");
            }

            openSateShowMap();
        }

        selectStar = new selectStarId();
        // No saved choice yet: store starId -1 and show the overview.
        if (!LocalPlayerPrefs.HasKey("StelliteMap"))
        {
            selectStar.starId = -1;
            var json = JsonUtility.ToJson(selectStar);
            LocalPlayerPrefs.SetString("StelliteMap", json);

            openSateShowMap();
        }
        else
        {
            string prefs = LocalPlayerPrefs.GetString("StelliteMap", string.Empty);
            selectStarId player = JsonUtility.FromJson<selectStarId>(prefs);
            // Saved values at or below zero mean the overview; a positive value opens the star the
            // camera is centred on, not the saved star id itself.
            if (player.starId <= 0)
            {
                openSateShowMap();
            }
            else
            {
                var each = RegionMapManager.Singleton.CenterPos2D;

                // When no star info is found, a blank StarInfo is built with the star id from the
                // camera coordinate and an empty VLimit.
                var info = SingletonEx<PlaceSelectCtr>.Singleton.getStarInfoById(RegionMapManager.Singleton.getStarIdByCoord(each));
                if (info == null)
                {
                    info = new StarInfo();
                    info.starId = RegionMapManager.Singleton.getStarIdByCoord(each);
                    info.bronPointInfo = new VLimit();
                    // Star id 14 is handled like no choice: the saved value is reset to -1 and the
                    // overview opens.
                    if (info.starId == 14)
                    {
                        selectStar.starId = -1;
                        var json = JsonUtility.ToJson(selectStar);
                        LocalPlayerPrefs.SetString("StelliteMap", json);
                        openSateShowMap();
                    }
                    else
                    {
                        curStarInfo = info;
                        openSateShowxingxi();
                    }
                }
                else
                {
                    curStarInfo = info;
                    openSateShowxingxi();
                }
            }
        }
    }

    /// <summary>
    /// Tab 0 shows the city tag and hides the map tag, tab 1 does the reverse; any other index
    /// changes nothing.
    /// </summary>
    private void onTableChanged(int curIndex)
    {
        if (curIndex == 0)
        {
            ui_MapTag.gameObject.SetActive(false);
            ui_CityTag.gameObject.SetActive(true);
        }
        else if (curIndex == 1)
        {
            ui_MapTag.gameObject.SetActive(true);
            ui_CityTag.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the overview without animation: sets the overview scale, rebuilds planet slots and
    /// marks, hides the star panel and sends the camera's recorded centre to the controller. The
    /// scale comes first because displayXingqiuData converts each mark with Xscale and Yscale.
    /// </summary>
    private void openSateShowMap()
    {
        setScaleValue();
        displayAllStar();
        ui_XingqiuPanel.gameObject.GetComponent<CanvasGroup>().alpha = 1;
        ui_XingxiPanel.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        ui_XingxiPanel.gameObject.SetActive(false);

        curPoint = new Point();
        curPoint.x = (int)RegionMapManager.Singleton.RecordCenterCoord.x;
        curPoint.y = (int)RegionMapManager.Singleton.RecordCenterCoord.y;
        SingletonEx<SatelliteMapsCtr>.Singleton.setCurPoint(curPoint);
    }

    /// <summary>
    /// Shows the star panel for curStarInfo without animation. displayXingxi runs before
    /// displayXingxiData because it clears the old marks and creates curXingxiLocTemp, which
    /// displayXingxiData then moves to the top.
    /// </summary>
    private void openSateShowxingxi()
    {
        ui_XingxiPanel.gameObject.SetActive(true);
        ui_XingqiuPanel.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        ui_XingxiPanel.gameObject.GetComponent<CanvasGroup>().alpha = 1;
        displayXingxi(curStarInfo);
        displayXingxiData();
    }

    /// <summary>
    /// Every listener added here is removed in OnDestroy; a new button handler needs a line in both
    /// places.
    /// </summary>
    public override void AddListener()
    {
        //在子类中添加监听
        base.AddListener();
        ui_okButton.onClick.AddListener(onOkBtn);
        ui_SatelliteMaps.onClick.AddListener(Back);
        ui_MyLocaBtn.onClick.AddListener(onMyLoc);
        ui_UnionLocaBtn.onClick.AddListener(onUnionLoc);
        ui_BackToxingqiuBtn.onClick.AddListener(backToXingqiu);
    }

    //当界面被销毁时移除监听
    public override void OnDestroy()
    {
        //物体销毁时取消监听
        base.OnDestroy();
        ui_okButton.onClick.RemoveListener(onOkBtn);
        ui_SatelliteMaps.onClick.RemoveListener(Back);
        ui_MyLocaBtn.onClick.RemoveListener(onMyLoc);
        ui_UnionLocaBtn.onClick.RemoveListener(onUnionLoc);
        ui_BackToxingqiuBtn.onClick.RemoveListener(backToXingqiu);
        // Stops the locate effect in case the view closes while it is still playing.
        SingletonEx<CommonCtr>.Singleton.removeEffect("ditudingwei");
        // A non-null texture means a locate effect started but its completion callback has not yet
        // cleared the field.
        if (texture != null)
        {
            RenderTexture.ReleaseTemporary(texture);
            texture.Release();
        }
    }

    /// <summary>
    /// Closes like Back but without base.Back, and runs closeOver once the view has been popped; a
    /// null closeOver is skipped.
    /// </summary>
    void skipClose(UnityAction closeOver = null)
    {
        comp.onCloseCurScene(() =>
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<SatelliteMapsView>(false, () =>
            {
                if (closeOver != null)
                {
                    closeOver();
                }
            });
        });
    }


    /// <summary>
    /// Plays the close animation through comp and pops this view once it ends.
    /// </summary>
    public override void Back()
    {
        base.Back();

        comp.onCloseCurScene(() =>
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<SatelliteMapsView>(false);
        });
    }

    private void onOkBtn()
    {
        // int.TryParse leaves 0 for empty or non-numeric text, so a blank field sends the map to
        // coordinate 0 on that axis.
        int x = 0;
        int y = 0;
        int.TryParse(ui_xInput.text, out x);
        int.TryParse(ui_yInput.text, out y);
        Vector3 pos = new Vector3(x, y, 0);
        int size_x = (int)RegionMapManager.Singleton.mapCoordSize.x;
        int size_y = (int)RegionMapManager.Singleton.mapCoordSize.y;

        // The bounds are fixed at 1500 on both axes, so each coordinate must lie from 0 to 1499;
        // for example (1500, 10) is rejected and notification 30123 is shown instead.
        size_x = 1500;
        size_y = 1500;
        if (x >= 0 && x < size_y && y >= 0 && y < size_y)
        {
            //根据坐标移动到相对于的位置。
            RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(pos);
            // The view pops right away here, without the close animation that Back plays through
            // comp.
            SingletonTemplate<UIMgr>.Singleton.PopView<SatelliteMapsView>(false);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(30123, 2f, true);
        }
    }
    #region Loc Panel
    /// <summary>
    /// Toggles the personal location list, then restyles both buttons from the lists' new
    /// visibility.
    /// </summary>
    private void onMyLoc()
    {
        displayLocView(true);
        changeBtnImage();
    }

    private void onUnionLoc()
    {
        displayLocView(false);
        changeBtnImage();
    }
    /// <summary>
    /// Picks the button look from which list is visible: personal only, union only, or neither,
    /// where both buttons go back to normal and ui_LocBg stays where it is. In the first two cases
    /// ui_LocBg is moved to the selected button's height.
    /// </summary>
    private void changeBtnImage()
    {
        //位置按钮变化
        if (ui_LocScrollView.gameObject.activeSelf == true && ui_UnionLocScrollView.gameObject.activeSelf == false)
        {
            ui_MyLocaText.color = Color.white;
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu2");
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu");
            ui_UnionLocaText.color = ColorEx.blueNormal;
            ui_LocBg.localPosition = new Vector3(ui_LocBg.localPosition.x, ui_MyLocaBtn.transform.localPosition.y, ui_LocBg.localPosition.z);
        }
        else if (ui_LocScrollView.gameObject.activeSelf == false && ui_UnionLocScrollView.gameObject.activeSelf == true)
        {
            ui_MyLocaText.color = ColorEx.blueNormal;
            ui_UnionLocaText.color = Color.white;
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu");
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu2");
            ui_LocBg.localPosition = new Vector3(ui_LocBg.localPosition.x, ui_UnionLocaBtn.transform.localPosition.y, ui_LocBg.localPosition.z);
        }
        else
        {
            ui_MyLocaText.color = ColorEx.blueNormal;
            ui_UnionLocaText.color = ColorEx.blueNormal;
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu");
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocaBtn.gameObject.GetComponent<Image>(), "ditu_zhankaianniu");
        }
    }
    #endregion
    #region 星图界面

    #region 按钮操作

    //显示星系地图
    private void backToXingqiu()
    {
        // Returns to the overview: clears the star panel's children, restores the overview scale,
        // places the overview marker from the input fields, saves -1 and fades the panels over.
        for (int i = 0; i < ui_StarInfo.transform.childCount; i++)
        {
            MonoBehaviour.DestroyImmediate(ui_StarInfo.transform.GetChild(i).gameObject);
        }

        // Keeps child 0 of the star info panel and destroys each later child: after a destroy, i
        // steps back so the child that moved into the same slot is checked again.
        for (int i = 0; i < ui_MapInfoPanel.childCount; i++)
        {
            if (i > 0)
            {
                MonoBehaviour.DestroyImmediate(ui_MapInfoPanel.GetChild(i).gameObject);
                i--;
            }
        }

        // The i--, i++ pair leaves i at 0, so each pass destroys the first child; DestroyImmediate
        // lowers childCount at once, and the loop ends with the list empty.
        for (int i = 0; i < ui_MapTileListContent.childCount; i--, i++)
        {
            MonoBehaviour.DestroyImmediate(ui_MapTileListContent.GetChild(i).gameObject);
        }

        // The overview scale must be restored before setCurPos, because the star panel had
        // replaced Xscale and Yscale with its own values.
        setScaleValue();

        // The coordinate comes from the input fields, so a caller that wants a specific point,
        // such as setCurTagPos, writes the fields first.
        Point pos = new Point();
        int x = 0;
        int y = 0;
        int.TryParse(ui_xInput.text, out x);
        int.TryParse(ui_yInput.text, out y);
        pos.x = x;
        pos.y = y;
        setCurPos(pos);

        // Saving -1 makes the next open of this view start on the overview.
        selectStar.starId = -1;
        var json = JsonUtility.ToJson(selectStar);
        LocalPlayerPrefs.SetString("StelliteMap", json);
        // Fades the overview in and the star panel out over half a second.
        displayView(true);
    }
    #endregion

    #region 显示月球地图
    /// <summary>
    /// Redraws once the map data request answers: the overview every time, and the star panel's
    /// marks only while that panel is active, with the star scale set for them. Ends by sending the
    /// camera's recorded centre to the controller.
    /// </summary>
    public void displaySatellView()
    {
        setScaleValue();
        displayAllStar();

        if (ui_XingxiPanel.gameObject.activeSelf)
        {
            setXingxiScaleValue();
            displayXingxiData();
        }
        curPoint = new Point();
        curPoint.x = (int)RegionMapManager.Singleton.RecordCenterCoord.x;
        curPoint.y = (int)RegionMapManager.Singleton.RecordCenterCoord.y;
        SingletonEx<SatelliteMapsCtr>.Singleton.setCurPoint(curPoint);
    }
    #endregion

    #region 显示星系背景框
    /// <summary>
    /// Switches to the star panel with a fade and draws the given star with its marks.
    /// </summary>
    public void displayCurXingxi(StarInfo info)
    {
        displayView(false);
        displayXingxi(info);
        displayXingxiData();
    }
    #endregion

    #region 显示星系
    /// <summary>
    /// Builds the star panel for info: name, background, tab index 1 and the city list. An unknown
    /// star id returns right after curStarInfo is set, leaving the rest of the panel as it was.
    /// </summary>
    public void displayXingxi(StarInfo info)
    {
        curStarInfo = info;
        Data.Beans.t_starDesBean xingxibean = BeanFactory.getStarDesBean(info.starId);
        if (xingxibean == null)
        {
            return;
        }
        ui_XingqiuNameText.text = xingxibean.name;

        displayStar(info);
        ui_XingxiTag.SetCurrentIndex(1);

        // The "city" key holds cityType 1 entries and the "yueqian" key holds cityType 2 entries,
        // as built by getCurStarCity.
        Dictionary<string, List<Data.Beans.t_npcCityInfoBean>> data = getCurStarCity(info.starId);
        List<Data.Beans.t_npcCityInfoBean> listYueqian = data["city"];
        List<Data.Beans.t_npcCityInfoBean> listduanchuanyueqian = data["yueqian"];

        for (int i = 0; i < ui_MapTileListContent.childCount; i--, i++)
        {
            MonoBehaviour.DestroyImmediate(ui_MapTileListContent.GetChild(i).gameObject);
        }

        // Rebuilt in step with the rows created below, so list position and row index agree.
        npcCityCmpList.Clear();

        // 月嵌站
        for (int i = 0; i < listYueqian.Count; i++)
        {
            var tempBean = listYueqian[i];

            //显示星球城邦数量
            if (tempBean.executiveLevel >= 13)
            {
                ui_ShoufuCityName.text = BeanFactory.getLanguageContent(10354) + "\n " + tempBean.name;
            }

            var temp = GameObject.Instantiate(ui_StartCellPanel.gameObject) as GameObject;
            temp.transform.SetParent(ui_MapTileListContent);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            NpcCityName type = new NpcCityName();
            type.DoStart(temp, tempBean, i);
            npcCityCmpList.Add(type);
            temp.SetActive(true);
        }

        // 添加段断风月嵌战标志
        var tempObj = GameObject.Instantiate(ui_YueqianzhanPanel.gameObject) as GameObject;
        tempObj.transform.SetParent(ui_MapTileListContent);
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.FindChild("YueqianzhanTitle").GetComponent<Text>().text = BeanFactory.getLanguageContent(11200012);
        tempObj.SetActive(true);

        for (int i = 0; i < listduanchuanyueqian.Count; i++)
        {
            var tempBean = listduanchuanyueqian[i];

            var temp = GameObject.Instantiate(ui_StartCellPanel.gameObject) as GameObject;
            temp.transform.SetParent(ui_MapTileListContent);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            NpcCityName type = new NpcCityName();
            // Indexes continue after the first group: with 4 cityType 1 cities, the first cityType
            // 2 city gets index 4, matching its position in npcCityCmpList.
            type.DoStart(temp, tempBean, i + listYueqian.Count);
            npcCityCmpList.Add(type);
            temp.SetActive(true);
        }
    }

    #region 获取月嵌站和断川数据
    /// <summary>
    /// Splits the star's cities by cityType: 1 goes to the "city" list, 2 to the "yueqian" list,
    /// and any other type is dropped. Both keys are always present, possibly holding empty lists.
    /// </summary>
    private Dictionary<string, List<Data.Beans.t_npcCityInfoBean>> getCurStarCity(int starId)
    {
        List<t_npcCityInfoBean> beanList = ToolsEx.getCurStarCities(starId);
        List<Data.Beans.t_npcCityInfoBean> yueqianList = new List<Data.Beans.t_npcCityInfoBean>();
        List<Data.Beans.t_npcCityInfoBean> duanchuanyueqianList = new List<Data.Beans.t_npcCityInfoBean>();

        Dictionary<string, List<Data.Beans.t_npcCityInfoBean>> data = new Dictionary<string, List<Data.Beans.t_npcCityInfoBean>>();

        for (int i = 0; i < beanList.Count; i++)
        {
            var citybean = beanList[i];
            //1月嵌站，2断川月嵌站
            if (citybean.cityType == 1)
            {
                yueqianList.Add(citybean);
            }

            if (citybean.cityType == 2)
            {
                duanchuanyueqianList.Add(citybean);
            }
        }
        data.Add("city", yueqianList);
        data.Add("yueqian", duanchuanyueqianList);
        return data;
    }
    #endregion

    /// <summary>
    /// Adds one mark per model entry that belongs to the current star. Marks are only added here;
    /// the previous ones are removed when displayStar clears the panel.
    /// </summary>
    private void displayXingxiData()
    {
        // smallMapScale decides how map coordinates stretch over the panel in
        // xingxismallMapToRegionMap.
        smallMapScale = ToolsEx.getSmallMapScale(ui_MapInfoPanel.GetComponent<RectTransform>().sizeDelta);
        List<MapPosData> xingxiList = SingletonEx<SatelliteMapsCtr>.Singleton.Model.posDataList;

        foreach (var each in xingxiList)
        {
            t_npcCityInfoBean temp = each.bean;

            // 标记是否显示
            bool isDisplay = false;

            // 当前星球标记信息
            if (temp != null)
            {
                // A city's starId is a comma list, so a city shows on every star it names; "3,12"
                // shows on star 3 and on star 12. The comparison is done on the text.
                var staridXingqiu = temp.starId.split(',');
                var tempList = new List<string>(staridXingqiu);
                if (tempList.Contains(curStarInfo.starId.ToString()))
                {
                    isDisplay = true;
                }
            }
            else // 城池是否在当前星球
            {
                // Entries without a city bean are matched by their own starId.
                if (each.starId == curStarInfo.starId)
                {
                    isDisplay = true;
                }
            }

            if (isDisplay)
            {
                var pos = xingxismallMapToRegionMap(each.X, each.Y, ui_MapInfoPanel.GetComponent<RectTransform>().sizeDelta);
                Image markIcon = new GameObject().AddComponent<Image>();
                markIcon.name = each.starId + each.X + each.Y + string.Empty;
                SingletonTemplate<Res>.Singleton.SetImageSprite(markIcon, each.icon);
                // Enemy marks are red, friendly marks yellow, all others white.
                if (each.bType == EnumBelongType.enemy)
                {
                    markIcon.color = Color.red;
                }
                else if (each.bType == EnumBelongType.friend)
                {
                    markIcon.color = Color.yellow;
                }
                else
                {
                    markIcon.color = Color.white;
                }

                markIcon.transform.SetParent(ui_MapInfoPanel);
                markIcon.SetNativeSize();
                // Dividing by the panel's scale cancels it, so marks keep their native size; with
                // panel scale 2 the mark scale is 0.5.
                markIcon.transform.localScale = Vector3.one / ui_MapInfoPanel.transform.localScale.x;
                markIcon.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                markIcon.gameObject.AddComponent<IgnoreRaycast>();
            }
        }

        // Moves the current-position marker to the last sibling so it draws above the marks just
        // added.
        curXingxiLocTemp.transform.SetSiblingIndex(ui_MapInfoPanel.childCount - 1);

        // City rows refresh their status after the marks change.
        for(int i=0;i<npcCityCmpList.Count;i++)
        {
            NpcCityName cell = npcCityCmpList[i];
            cell.refreshNpcStatus();
        }
    }

    /// <summary>
    /// Turns a map coordinate into a centre-origin position on the star panel: scale by
    /// smallMapScale, then shift by half the panel. With scale 0.4 and a 600 by 600 panel, (750,
    /// 750) becomes (300, 300) and then (0, 0).
    /// </summary>
    private Vector2 xingxismallMapToRegionMap(float x, float y, Vector2 smallMapSize)
    {
        Vector2 pos = new Vector2();
        pos.x = x * smallMapScale.x;
        pos.y = y * smallMapScale.y;
        pos.x = pos.x - smallMapSize.x * 0.5f;
        pos.y = pos.y - smallMapSize.y * 0.5f;
        return pos;
    }

    /// <summary>
    /// Lays out the star panel. The bean's coordinate text holds three '+'-separated groups of
    /// comma values: background position, info position (x and y used) and panel position; the
    /// panel scale comes from bean.scale. The sprite text holds background sprite, info sprite,
    /// background scale and info scale, in that order. A missing group throws on indexing, and
    /// non-numeric text throws in Convert.ToSingle.
    /// </summary>
    private void displayStar(StarInfo info)
    {
        // The star scale is set first so regionMapToSamllMap and smallMapToRegionMap work in star
        // panel units from here on.
        setXingxiScaleValue();
        t_starDesBean bean = BeanFactory.getStarDesBean(info.starId);

        //坐标位置
        string coord = bean.coordinate;
        string[] coords = coord.split('+');
        string[] bgCoords = coords[0].split(',');
        string[] infoCoords = coords[1].split(',');
        string[] uiPos = coords[2].split(',');
        ui_StarBg.gameObject.SetActive(true);
        float value = (float)Convert.ToSingle(bean.scale);
        ui_MapInfoPanel.localScale = Vector3.one * value;
        ui_MapInfoPanel.localPosition = new Vector3((float)Convert.ToSingle(uiPos[0]), (float)Convert.ToSingle(uiPos[1]), (float)Convert.ToSingle(uiPos[2]));

        //贴图资源
        string sprite = ToolsEx.getStarBgAndSelect(info.starId);
        string[] sprites = sprite.split('+');
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StarBg, sprites[0]);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StarInfo, sprites[1]);
        ui_StarBg.SetNativeSize();
        ui_StarInfo.SetNativeSize();

        //贴图大小
        float value1 = (float)Convert.ToSingle(sprites[2]);
        ui_StarBg.transform.localScale = Vector3.one * value1;
        float value2 = (float)Convert.ToSingle(sprites[3]);
        ui_StarInfo.transform.localScale = Vector3.one * value2;

        //贴图坐标
        ui_StarBg.transform.localPosition = new Vector3((float)Convert.ToSingle(bgCoords[0]), (float)Convert.ToSingle(bgCoords[1]), (float)Convert.ToSingle(bgCoords[2]));
        ui_StarInfo.transform.localPosition = new Vector3((float)Convert.ToSingle(infoCoords[0]), (float)Convert.ToSingle(infoCoords[1]), ui_StarInfo.transform.localPosition.z);

        // Wires the info image's press and drag events to this view's handlers, adding
        // StarMapLocation the first time.
        StarMapLocation temp = ui_StarInfo.gameObject.getOrAddComponent<StarMapLocation>();
        temp.dostart();
        temp.OnDragHandle = OnDragHandle;
        temp.onPointerDownHandle = onPointerDownHandle;

        // Clears old marks and markers, keeping child 0, before new markers are made; markers
        // created before this loop would be destroyed by it.
        for (int i = 0; i < ui_MapInfoPanel.childCount; i++)
        {
            if (i > 0)
            {
                MonoBehaviour.DestroyImmediate(ui_MapInfoPanel.GetChild(i).gameObject);
                i--;
            }
        }

        for (int i = 0; i < ui_StarInfo.transform.childCount; i++)
        {
            MonoBehaviour.DestroyImmediate(ui_StarInfo.transform.GetChild(i).gameObject);
        }

        #region 拖动按钮
        // Drag marker on the info image; it starts hidden and is moved by the press and drag
        // handlers.
        curXingxiLoc = new GameObject().AddComponent<Image>();
        curXingxiLoc.gameObject.SetActive(false);
        curXingxiLoc.name = "starLocation";
        SingletonTemplate<Res>.Singleton.SetImageSprite(curXingxiLoc, "zjm_dingwei");
        curXingxiLoc.transform.SetParent(ui_StarInfo.transform);
        curXingxiLoc.SetNativeSize();
        curXingxiLoc.transform.localScale = Vector3.one;
        curXingxiLoc.transform.localPosition = Vector3.zero;
        // The pivot at (0.5, 0.2) makes the given position land near the bottom of the sprite
        // rather than its centre.
        curXingxiLoc.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.2f);
        curXingxiLoc.transform.SetSiblingIndex(ui_MapInfoPanel.childCount - 1);
        #endregion

        #region 显示当前坐标
        // Small marker on the panel showing the chosen coordinate; scaled against the panel scale
        // the same way as the marks.
        curXingxiLocTemp = new GameObject();
        curXingxiLocTemp.gameObject.SetActive(true);
        var pic = curXingxiLocTemp.AddComponent<Image>();
        SingletonTemplate<Res>.Singleton.SetImageSprite(pic, "zjm_dingwei");
        curXingxiLocTemp.transform.SetParent(ui_MapInfoPanel);
        curXingxiLocTemp.GetComponent<Image>().SetNativeSize();
        curXingxiLocTemp.transform.localScale = Vector3.one / ui_MapInfoPanel.transform.localScale.x;
        curXingxiLocTemp.transform.localPosition = Vector3.zero;
        curXingxiLocTemp.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.2f);
        #endregion

        //显示当前坐标小红点
        Point point = new Point();
        Vector2 curPoint = RegionMapManager.Singleton.CenterPos2D;
        MapPosData data;
        // If the camera is centred on another star, that star's capital from getShoufu is used;
        // with no capital the method returns before telling the controller any point.
        if (RegionMapManager.Singleton.getStarIdByCoord(curPoint) != info.starId)
        {
             data = SingletonEx<SatelliteMapsCtr>.Singleton.getShoufu(info.starId);
            if (data != null)
            {
                point.x = data.X;
                point.y = data.Y;
            }
            else
            {
                return;
            }
        }
        else
        {
            // Otherwise the camera centre, cut to whole numbers, is the point.
            point.x = (int)curPoint.x;
            point.y = (int)curPoint.y;
        }

        // The same point is sent both as the star point and as the general point.
        SingletonEx<SatelliteMapsCtr>.Singleton.setCurXingxiPoint(point);
        SingletonEx<SatelliteMapsCtr>.Singleton.setCurPoint(point);
    }

    /// <summary>
    /// Passes a dragged position straight to the controller's dragCurPosImg.
    /// </summary>
    private void onDragHandle(Vector2 pos)
    {
        SingletonEx<SatelliteMapsCtr>.Singleton.dragCurPosImg(pos);
    }

    /// <summary>
    /// On press, converts the screen point into the info image's local space and moves the drag
    /// marker there, lifted by fingerOffset; a press that misses the rectangle's plane leaves the
    /// marker alone.
    /// </summary>
    private void onPointerDownHandle(UnityEngine.EventSystems.PointerEventData pointer)
    {
        Vector2 local;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            ui_StarInfo.transform as RectTransform, pointer.position,
             SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI, out local))
        {
            var starlocalPos = new Vector3(local.x, local.y, 0) - fingerOffset;
            setUnitStarArrowLocation(starlocalPos);
        }
    }

    /// <summary>
    /// Turns the pointer's screen delta into a local delta by converting both the screen origin and
    /// the delta as points and subtracting, which removes the offset and keeps only the scale. If
    /// the origin maps to (-500, -300) and a delta of (20, 0) maps to (-490, -300), the marker
    /// moves 10 local units right.
    /// </summary>
    private void OnDragHandle(UnityEngine.EventSystems.PointerEventData pointer)
    {
        var ui_camera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        Vector2 zeroPoint = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_StarInfo.rectTransform, zeroPoint, ui_camera, out zeroPoint);

        Vector2 delta = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_StarInfo.rectTransform, pointer.delta, ui_camera, out delta);

        Vector2 localDelta = delta - zeroPoint;
        Vector3 pos = getUnitStarArrowLocalpos();
        pos += new Vector3(localDelta.x, localDelta.y,0);
        setUnitStarArrowLocation(pos);
    }

    #endregion
    #region 显示星球视图
    /// <summary>
    /// Creates one component per planet slot, ids 1 to 13, each bound to the matching ui_starMap
    /// field.
    /// </summary>
    private void displayXingqiu()
    {
        xingqiulist = new List<XingqiuNameComp>();
        xingqiulist.Clear();
        for (int i = 1; i < 14; i++)
        {
            XingqiuNameComp type = new XingqiuNameComp();
            if (i == 1)
            {
                type.doStart(ui_starMap1.gameObject, i);
            }
            else if (i == 2)
            {
                type.doStart(ui_starMap2.gameObject, i);
            }
            else if (i == 3)
            {
                type.doStart(ui_starMap3.gameObject, i);
            }
            else if (i == 4)
            {
                type.doStart(ui_starMap4.gameObject, i);
            }
            else if (i == 5)
            {
                type.doStart(ui_starMap5.gameObject, i);
            }
            else if (i == 6)
            {
                type.doStart(ui_starMap6.gameObject, i);
            }
            else if (i == 7)
            {
                type.doStart(ui_starMap7.gameObject, i);
            }
            else if (i == 8)
            {
                type.doStart(ui_starMap8.gameObject, i);
            }
            else if (i == 9)
            {
                type.doStart(ui_starMap9.gameObject, i);
            }
            else if (i == 10)
            {
                type.doStart(ui_starMap10.gameObject, i);
            }
            else if (i == 11)
            {
                type.doStart(ui_starMap11.gameObject, i);
            }
            else if (i == 12)
            {
                type.doStart(ui_starMap12.gameObject, i);
            }
            else if (i == 13)
            {
                type.doStart(ui_starMap13.gameObject, i);
            }
            else
            {
                continue;
            }
            xingqiulist.Add(type);
        }
    }
    #endregion
    #region 显示星球级别数据
    private void displayXingqiuData()
    {
        // Destroys children from the front until one remains; after each rebuild that last child
        // is ui_XingqiuCurPos, which the end of this method moves into the last slot.
        for (int i = 0; i < ui_XingqiuPosContent.childCount - 1; i--, i++)
        {
            MonoBehaviour.DestroyImmediate(ui_XingqiuPosContent.GetChild(i).gameObject);
        }

        List<MapPosData> xingqiulist = SingletonEx<SatelliteMapsCtr>.Singleton.Model.getMapPos(0);
        foreach (var each in xingqiulist)
        {
            // Each mark is placed with the overview scale, so setScaleValue must have run first,
            // as every caller of displayAllStar does.
            var pos = regionMapToSamllMap(each.X, each.Y);
            Image temp = new GameObject().AddComponent<Image>();
            temp.name = each.starId + each.X + each.Y + string.Empty;
            SingletonTemplate<Res>.Singleton.SetImageSprite(temp, each.icon);

            if (each.bType == EnumBelongType.enemy)
            {
                temp.color = Color.red;
            }
            else if (each.bType == EnumBelongType.friend)
            {
                temp.color = Color.yellow;
            }
            else
            {
                temp.color = Color.white;
            }

            temp.transform.SetParent(ui_XingqiuPosContent);
            temp.SetNativeSize();
            var sizeDelta = temp.transform.GetComponent<RectTransform>().sizeDelta;
            // Width is divided by ui_XingqiuPosPanel's x scale and height by a fixed factor; the
            // scale is then set to 1, so the size set here is the drawn size.
            temp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x / ui_XingqiuPosPanel.transform.localScale.x, sizeDelta.y/1.289649f);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            temp.gameObject.AddComponent<IgnoreRaycast>();
        }
        // Keeps the current-position marker as the last child so it draws over the new marks and
        // survives the next clearing loop.
        ui_XingqiuCurPos.transform.SetSiblingIndex(ui_XingqiuPosContent.childCount - 1);
    }

    /// <summary>
    /// Reverses regionMapToSamllMap: shift from centre origin to corner origin, divide by the scale
    /// and cut to int. With Xscale 0.4 and width 600, x -180 becomes 120 and then 300. The cast
    /// truncates toward zero, so a point just past the left edge still gives 0.
    /// </summary>
    private Point smallMapToRegionMap(float x, float y)
    {
        Point pos = new Point();
        x += smallSize.x * 0.5f;
        y += smallSize.y * 0.5f;
        pos.x = (int)((float)x / (float)Xscale);
        pos.y = (int)((float)y / (float)Yscale);
        return pos;
    }

    /// <summary>
    /// Map coordinate to centre-origin panel position with the scale in effect; with Xscale 0.4 and
    /// a 600-wide panel, x 750 becomes 300 and then 0, the panel centre.
    /// </summary>
    private Vector2 regionMapToSamllMap(int x, int y)
    {
        Vector2 pos = new Vector2();
        pos.x = x * Xscale;
        pos.y = y * Yscale;
        pos.x = pos.x - smallSize.x * 0.5f;
        pos.y = pos.y - smallSize.y * 0.5f;
        return pos;
    }

    /// <summary>
    /// Overview scale: panel size divided by map size on each axis.
    /// </summary>
    private void setScaleValue()
    {
        smallSize = ui_XingqiuPosContent.GetComponent<RectTransform>().sizeDelta;
        regionSize = RegionMapManager.Singleton.mapCoordSize;

        Xscale = (float)smallSize.x / (float)regionSize.x;
        Yscale = (float)smallSize.y / (float)regionSize.y;
    }

    /// <summary>
    /// Same as setScaleValue but measured on the star panel, replacing the overview values.
    /// </summary>
    private void setXingxiScaleValue()
    {
        smallSize = ui_MapInfoPanel.GetComponent<RectTransform>().sizeDelta;
        regionSize = RegionMapManager.Singleton.mapCoordSize;

        Xscale = (float)smallSize.x / (float)regionSize.x;
        Yscale = (float)smallSize.y / (float)regionSize.y;
    }
    #endregion
    #region 设置当前坐标
    /// <summary>
    /// Places the overview marker at a map point and shows the point in the input fields.
    /// Subtracting (7, -7) moves the marker 7 left and 7 up, so a point at panel (0, 0) puts it at
    /// (-7, 7).
    /// </summary>
    public void setCurPos(Point regionPos)
    {
        Vector2 pos = regionMapToSamllMap(regionPos.x, regionPos.y);
        Vector2 offset = new Vector2(7, -7);//需要调整坐标
        ui_XingqiuCurPos.transform.localPosition = pos - offset;
        ui_xInput.text = regionPos.x.ToString();
        ui_yInput.text = regionPos.y.ToString();
    }

    /// <summary>
    /// Moves the star panel marker while that panel is active, then writes the point to the inputs
    /// clamped to 0..1499; the marker itself uses the unclamped point.
    /// </summary>
    public void setCurXingxiPos(Point regionPos)
    {
        Vector2 pos = regionMapToSamllMap(regionPos.x, regionPos.y);

        if (ui_XingxiPanel.gameObject.activeSelf)
        {
            setXingxiLocPostion(pos);
        }

        regionPos.x = Mathf.Clamp(regionPos.x, 0, 1499);
        regionPos.y = Mathf.Clamp(regionPos.y, 0, 1499);
        ui_xInput.text = regionPos.x.ToString();
        ui_yInput.text = regionPos.y.ToString();
    }

    /// <summary>
    /// Plays the locate effect on a map point. On the star panel, a point whose starId equals the
    /// saved one moves the star marker; any other point fills the inputs and returns to the
    /// overview, which reads those inputs. Off the star panel, the overview marker moves. The
    /// location rows then get the point.
    /// </summary>
    public void setCurTagPos(Point regionPos)
    {
        // A 256 by 256 temporary texture is taken on each call and shown through ui_LocRawImage.
        texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        texture.name = "ditudingwei";
        ui_LocRawImage.texture = texture;
        ui_LocRawImage.gameObject.SetActive(true);

        if (ui_XingxiPanel.gameObject.activeSelf)//如果当前在星系界面
        {
            // The saved starId is compared, not curStarInfo; after backToXingqiu or a fresh start
            // it holds -1.
            string prefs = LocalPlayerPrefs.GetString("StelliteMap", string.Empty);
            selectStarId player = JsonUtility.FromJson<selectStarId>(prefs);

            if (regionPos.starId == player.starId)
            {
                setCurXingxiPos(regionPos);
                ui_LocRawImage.transform.position = curXingxiLocTemp.transform.position;
            }
            else
            {
                ui_xInput.text = regionPos.x.ToString();
                ui_yInput.text = regionPos.y.ToString();
                backToXingqiu();
               
                ui_LocRawImage.transform.position = ui_XingqiuCurPos.transform.position;
            }
        }
        else
        {
            setCurPos(regionPos);
            ui_LocRawImage.transform.position = ui_XingqiuCurPos.transform.position;
        }

        setMarkSelectBg(regionPos);

        // When the effect ends, its callback hides the image and the background and drops the
        // texture reference.
        SingletonEx<CommonCtr>.Singleton.addEffect("ditudingwei", ui_LocRawImage);
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
        SingletonEx<CommonCtr>.Singleton.effectComplete("ditudingwei", () =>
        {
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
            ui_LocRawImage.gameObject.SetActive(false);
            SingletonEx<CommonCtr>.Singleton.removeEffect("ditudingwei");
            texture = null;
        });
    }
    /// <summary>
    /// Sets the mark select bg.
    /// </summary>
    /// <param name="point">Point.</param>
    private void setMarkSelectBg(Point point)
    {
        // Hands the point to every personal and union row through setSelectBg; null or empty lists
        // are skipped.
        if (unionMarkPosCompList != null && unionMarkPosCompList.Count > 0)
        {
            foreach (var each in unionMarkPosCompList)
            {
                each.setSelectBg(point);
            }
        }
        if (minePowerPosCompList != null && minePowerPosCompList.Count > 0)
        {
            foreach (var each in minePowerPosCompList)
            {
                each.setSelectBg(point);
            }
        }
    }
    #endregion

    #region Start Map Methods
    /// <summary>
    /// 显示当前位置
    /// </summary>
    private void setXingxiLocPostion(Vector3 localPos)
    {
        // Moves the small marker on the star panel, then puts the drag marker at the same world
        // position, so both show one point even though their parents are scaled differently.
        curXingxiLocTemp.transform.localPosition = localPos;
        curXingxiLoc.transform.position = curXingxiLocTemp.transform.position;
    }

    /// <summary>
    /// Local position of the drag marker, or zero before displayStar has created it.
    /// </summary>
    public Vector3 getUnitStarArrowLocalpos()
    {
        if (curXingxiLoc != null)
        {
            return curXingxiLoc.transform.localPosition;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Moves the drag marker only if StarMapLocation reports the position inside the star view. The
    /// marker's screen point is mapped into ui_MapInfoPanel's space, the small marker goes there,
    /// and that position is turned into a map coordinate with the star scale and sent to the
    /// controller.
    /// </summary>
    public void setUnitStarArrowLocation(Vector2 localPos)
    {
        var starmapLocation = ui_StarInfo.GetComponent<StarMapLocation>();
        var isInStarView = starmapLocation.isLocalPosInView(localPos);

        if (isInStarView)
        {
            curXingxiLoc.transform.localPosition = localPos;

            Vector2 pos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_MapInfoPanel.transform as RectTransform, curXingxiLoc.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI), SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI, out pos))
            {
                //显示小坐标
                curXingxiLocTemp.transform.localPosition = pos;
                var sPos = curXingxiLocTemp.transform.localPosition;
                Vector3 posL;

                posL = new Vector3(sPos.x, curXingxiLocTemp.transform.localPosition.y, 0);
                Point newP = smallMapToRegionMap(posL.x, posL.y);
                SingletonEx<SatelliteMapsCtr>.Singleton.setCurXingxiPoint(newP);
            }
        }
    }

    /// <summary>
    /// 添加坐标拖动事件
    /// </summary>
    /// <param name="screenPos">Screen position.</param>
    public void DragPosImg(Vector2 screenPos)
    {
        // Maps a drag on the overview to a map coordinate: screen to panel point, shifted by (60,
        // -60) to (x - 60, y + 60), clamped to the panel, then converted. With a 600-wide panel x
        // is held to -300..300, and -300 becomes coordinate 0.
        Vector2 localMapPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_XingqiuPosContent.transform as RectTransform, screenPos, SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI, out localMapPos))
        {
            Vector2 offset = new Vector2(60, -60);
            localMapPos -= offset;
            localMapPos.x = Mathf.Clamp(localMapPos.x, -smallSize.x * 0.5f, smallSize.x * 0.5f);
            localMapPos.y = Mathf.Clamp(localMapPos.y, -smallSize.y * 0.5f, smallSize.y * 0.5f);
            var regionPos = smallMapToRegionMap(localMapPos.x, localMapPos.y);
            SingletonEx<SatelliteMapsCtr>.Singleton.setCurPoint(regionPos);
        }
    }
    #endregion

    #region Loc Panel

    /// <summary>
    /// Rebuilds both location lists from DataMgr.
    /// </summary>
    private void displayPosList()
    {
        //刷新我的位置
        displayMinePowerPosList();
        //刷新联盟标记位置
        displayUnionMarkPosList();
    }

    /// <summary>
    /// 显示当前位置列表. 
    /// </summary>
    private void displayMinePowerPosList()
    {
        // The i--, i++ pair holds i at 0 while each pass removes the first child, emptying the
        // list.
        for (int i = 0; i < ui_LocContent.childCount; i--, i++)
        {
            MonoBehaviour.DestroyImmediate(ui_LocContent.GetChild(i).gameObject);
        }
        minePowerPosCompList = new List<MinePowerPosComp>();
        //我的坐标信息
        List<City> powerlist = SingletonEx<DataMgr>.Singleton.getAllCity();

        foreach (var city in powerlist)
        {
            // Each city gets a copy of ui_LocCell, activated and reset to unit scale and zero
            // position under the content.
            GameObject temp = GameObject.Instantiate(ui_LocCell.gameObject) as GameObject;
            temp.SetActive(true);
            temp.transform.SetParent(ui_LocContent);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            MinePowerPosComp type = new MinePowerPosComp();
            type.DoStart(temp, city);
            minePowerPosCompList.Add(type);
        }
    }

    /// <summary>
    /// 显示联盟标记位置列表.
    /// </summary>
    private void displayUnionMarkPosList()
    {
        //清空列表
        for (int i = 0; i < ui_UnionLocContent.childCount; i--, i++)
        {
            MonoBehaviour.DestroyImmediate(ui_UnionLocContent.GetChild(i).gameObject);
        }
        unionMarkPosCompList = new List<UnionMarkPosComp>();

        //联盟标记信息
        List<UnionMarkInfo> unionlist = SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList;
        // One row per union mark, built from ui_UnionLocCell the same way as the personal rows.
        foreach (var each in unionlist)
        {
            GameObject temp = GameObject.Instantiate(ui_UnionLocCell.gameObject) as GameObject;
            temp.SetActive(true);
            temp.transform.SetParent(ui_UnionLocContent);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            UnionMarkPosComp type = new UnionMarkPosComp();
            type.DoStart(temp, each);
            unionMarkPosCompList.Add(type);
        }
    }
    #endregion
    #region Com Methods
    /// <summary>
    /// true fades the overview in and the star panel out over 0.5 s, deactivating the star panel
    /// when the fade ends; false activates the star panel, hides the overview at once and fades the
    /// star panel in. During the fade back to the overview the star panel still reports active,
    /// which setCurXingxiPos, setCurTagPos and displaySatellView read.
    /// </summary>
    void displayView(bool isXingqiu)
    {
        if (isXingqiu == true)
        {
            ui_XingqiuPanel.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
            {
                ui_XingxiPanel.gameObject.SetActive(false);
            });
            ui_XingxiPanel.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        }
        else
        {
            ui_XingxiPanel.gameObject.SetActive(true);
            ui_XingqiuPanel.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            ui_XingxiPanel.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        }
    }

    /// <summary>
    /// Opens, switches or closes the location drawer; isDisplay true means the personal list. If
    /// the other list is showing, the lists swap and the method returns without moving anything.
    /// Otherwise the drawer toggles: open closes it, closed opens it with the requested list.
    /// </summary>
    void displayLocView(bool isDisplay)
    {
        var bgSize = ui_bgContentGroup.gameObject.GetComponent<RectTransform>().sizeDelta;
        var locSize = ui_LocBg.gameObject.GetComponent<RectTransform>().sizeDelta;

        if (isDisplay)
        {
            // The empty label shows when the requested list has no rows.
            ui_NoLocText.gameObject.SetActive(ui_LocContent.childCount > 0 ? false : true);
            if (ui_UnionLocScrollView.gameObject.activeSelf)
            {
                ui_LocScrollView.gameObject.SetActive(true);
                ui_UnionLocScrollView.gameObject.SetActive(false);
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocImage.GetComponent<Image>(), "ditu_zhankaijiantou");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocImage.GetComponent<Image>(), "ditu_zhankaijiantou2");
                return;
            }
            else
            {
                if (ui_LocScrollView.gameObject.activeSelf)
                {
                    SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocImage.GetComponent<Image>(), "ditu_zhankaijiantou2");
                }
                else
                {
                    SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocImage.GetComponent<Image>(), "ditu_zhankaijiantou");
                }
            }
        }
        else
        {
            ui_NoLocText.gameObject.SetActive(ui_UnionLocContent.childCount > 0 ? false : true);
            if (ui_LocScrollView.gameObject.activeSelf)
            {
                ui_LocScrollView.gameObject.SetActive(false);
                ui_UnionLocScrollView.gameObject.SetActive(true);
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MyLocImage.GetComponent<Image>(), "ditu_zhankaijiantou2");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocImage.GetComponent<Image>(), "ditu_zhankaijiantou");
                return;
            }
            else
            {
                if (ui_UnionLocScrollView.gameObject.activeSelf)
                {
                    SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocImage.GetComponent<Image>(), "ditu_zhankaijiantou2");
                }
                else
                {
                    SingletonTemplate<Res>.Singleton.SetImageSprite(ui_UnionLocImage.GetComponent<Image>(), "ditu_zhankaijiantou");
                }
            }
        }
       
        // Finishing running tweens first makes the moves below start from their end positions, so
        // quick repeated taps cannot stack partial offsets.
        ui_LocBg.DOComplete();
        ui_bgContentGroup.DOComplete();
        if (ui_LocBg.gameObject.activeSelf)
        {
            ui_LocBg.gameObject.SetActive(false);
            ui_LocScrollView.gameObject.SetActive(false);
            ui_UnionLocScrollView.gameObject.SetActive(false);

            // Closing: the group moves right by half the drawer width and the drawer left by its
            // full width; with a 400-wide drawer that is 200 and 400.
            var oldValue = ui_bgContentGroup.transform.localPosition.x;
            oldValue += locSize.x * 0.5f;
            ui_bgContentGroup.DOLocalMoveX(oldValue, 0.2f);
            var oldValue1 = ui_LocBg.transform.localPosition.x;
            oldValue1 -= locSize.x;
            ui_LocBg.DOLocalMoveX(oldValue1, 0.2f);
        }
        else
        {
            ui_LocScrollView.gameObject.SetActive(isDisplay);
            ui_UnionLocScrollView.gameObject.SetActive(!isDisplay);
            ui_LocBg.localPosition = new Vector3(ui_LocBg.localPosition.x, ui_LocBg.localPosition.y, ui_LocBg.localPosition.z);
            // Opening reverses those moves; the drawer becomes active only when its slide
            // finishes.
            var oldValue = ui_bgContentGroup.transform.localPosition.x;
            oldValue -= locSize.x * 0.5f;
            ui_bgContentGroup.DOLocalMoveX(oldValue, 0.2f);
            var oldValue1 = ui_LocBg.transform.localPosition.x;
            oldValue1 += locSize.x;
            ui_LocBg.DOLocalMoveX(oldValue1, 0.2f).OnComplete(() =>
            {
                ui_LocBg.gameObject.SetActive(true);
            });
        }
    }

    /// <summary>
    /// Selects a city row and plays the locate effect on its coordinate. The star id is the first
    /// value of the city's comma list, so "3,12" gives 3. Only the row at idx is marked selected.
    /// </summary>
    public void displayCurNpcCity(t_npcCityInfoBean bean, int idx)
    {
        Point point = new Point();
        point.x = bean.coordX;
        point.y = bean.coordY;
        point.starId = Convert.ToInt32(bean.starId.split(',')[0]);

        setCurXingxiPos(point);

        for (int i = 0; i < npcCityCmpList.Count; i++)
        {
            if (i == idx)
            {
                npcCityCmpList[i].refreshCitySelectStatus(true);
            }
            else
            {
                npcCityCmpList[i].refreshCitySelectStatus(false);
            }
        }

        // Unlike setCurTagPos, the completion callback here releases the temporary texture itself
        // before clearing the field.
        texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        texture.name = "ditudingwei";
        ui_LocRawImage.texture = texture;
        ui_LocRawImage.gameObject.SetActive(true);
        ui_LocRawImage.transform.position = curXingxiLocTemp.transform.position;

        SingletonEx<CommonCtr>.Singleton.addEffect("ditudingwei", ui_LocRawImage);
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
        SingletonEx<CommonCtr>.Singleton.effectComplete("ditudingwei", () =>
        {
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
            ui_LocRawImage.gameObject.SetActive(false);
            SingletonEx<CommonCtr>.Singleton.removeEffect("ditudingwei");

            RenderTexture.ReleaseTemporary(texture);
            texture.Release();
            texture = null;
        });
    }

    //显示所有星球
    void displayAllStar()
    {
        // Builds the overview slots and then their marks; callers set the overview scale before
        // this.
        displayXingqiu();
        displayXingqiuData();
    }
    #endregion

    #endregion 星图界面
}
