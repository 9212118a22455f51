/*
 * Runs the union power screen, with one tab for union cities and one for subordinate forces. On
 * load it binds widgets, sets the texts and builds one filter row per city type into
 * cityTypeComDic. It then runs the select-all handler once, which turns every type toggle on.
 * Switching tabs asks UnionPowerCtr for data only when the cached list is empty. When territories
 * arrive, refreshCityListData counts them per type. Each count update re-reports that row's
 * toggle, which adds the type to the model's selection and redraws the filtered city list. Back
 * resets the controller's model before popping the view.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Data;

/// <summary>
/// 联盟势力
/// </summary>

public class UnionPowerView : UIView
{
    /// <summary>
    /// 联盟势力
    /// </summary>
	public Transform ui_UnionPowerView;
    /// <summary>
    /// 背景
    /// </summary>
    public Transform ui_ImageBg;
    /// <summary>
    /// 城池附属
    /// </summary>
    public Text ui_TitleText;
    /// <summary>
    /// 返回
    /// </summary>
    public Button ui_BackButton;
    /// <summary>
    /// Top Tog Panel
    /// </summary>
    public ZUITable ui_TopTogPanel;
    /// <summary>
    /// 联盟城池
    /// </summary>
    public Text ui_UnionCityTogTxt;
    /// <summary>
    /// 联盟附属
    /// </summary>
    public Text ui_UnionUnderTogTxt;
    /// <summary>
    /// 当前没有联盟城池
    /// </summary>
    public Text ui_NOUniontCityText;
    /// <summary>
    /// List Panel
    /// </summary>
    public Transform ui_ListPanel;
    /// <summary>
    /// 城池名
    /// </summary>
    public Text ui_titleTxt1;
    /// <summary>
    /// 类型
    /// </summary>
    public Text ui_titleTxt2;
    /// <summary>
    /// 星域
    /// </summary>
    public Text ui_titleTxt3;
    /// <summary>
    /// 坐标
    /// </summary>
    public Text ui_titleTxt4;
    /// <summary>
    /// 自定义cell 联盟城池
    /// </summary>
    public Transform ui_CityCell;
    /// <summary>
    /// 联盟城池列表内容
    /// </summary>
    public Transform ui_CityListContent;
    /// <summary>
    /// 城池滑动窗口
    /// </summary>
    public Transform ui_CityViewPort;
    /// <summary>
    /// 城池滑动控件
    /// </summary>
    public SampleVerticalContainer ui_CityListView;
    /// <summary>
    /// 城池类型
    /// </summary>
    public Text ui_titleTxt11;
    /// <summary>
    /// OneKeyBtn
    /// </summary>
    public Button ui_OneKeyBtn;
    /// <summary>
    /// GouImage
    /// </summary>
    public Image ui_OneKeyBtnGou;
    /// <summary>
    /// 一键全选
    /// </summary>
    public Text ui_OneKeyBtnTxt;
    /// <summary>
    /// 自定义cell 联盟城池类型
    /// </summary>
    public Transform ui_TypeCell;
    /// <summary>
    /// 联盟城池类型列表内容
    /// </summary>
    public Transform ui_TypeListContent;
    /// <summary>
    /// 当前没有联盟附属
    /// </summary>
    public Text ui_NOUnionUnderText;
    /// <summary>
    /// 联盟附属 List Panel
    /// </summary>
    public Transform ui_UnderListPanel;
    /// <summary>
    /// 附属名
    /// </summary>
    public Text ui_titleTxt21;
    /// <summary>
    /// 星域
    /// </summary>
    public Text ui_titleTxt22;
    /// <summary>
    /// 坐标
    /// </summary>
    public Text ui_titleTxt23;
    /// <summary>
    /// 自定义cell 联盟附属
    /// </summary>
    public Transform ui_UnderCell;
    /// <summary>
    /// 联盟附属列表内容
    /// </summary>
    public Transform ui_UnderListContent;
    /// <summary>
    /// 附属滑动窗口
    /// </summary>
    public Transform ui_UnderViewPort;
    /// <summary>
    /// 附属滑动控件
    /// </summary>
    public SampleVerticalContainer ui_UnderListView;
    /// <summary>
    /// Keyed by the guard config t_id, which is compared with each territory's type when cities are
    /// counted.
    /// </summary>
    private Dictionary<int, UnionCityTypeCellComponent> cityTypeComDic = null;
    /// <summary>
    /// Mirrors the select-all button. Each press flips it, and the next press applies its opposite
    /// to every row.
    /// </summary>
    private bool isAllSelected = false;

    public override void OnLoadCompleted() {
		base.OnLoadCompleted();
		AutoSetGoProperty(this);
        // Registers this view so the controller's reply handlers can reach it.
        SingletonEx<UnionPowerCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_UnionPowerView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_ImageBg);
        // Pins the viewport to its top centre and sizes it to the list container, so rows start
        // from the top.
        ui_CityViewPort.rectTransform().setPivot(new Vector2(0.5f, 1f));
        ui_CityViewPort.rectTransform().sizeDelta = ui_CityListView.rectTransform().rect.size;
        ui_UnderViewPort.rectTransform().setPivot(new Vector2(0.5f, 1f));
        ui_UnderViewPort.rectTransform().sizeDelta = ui_UnderListView.rectTransform().rect.size;

        // Must exist before displayCityTypeList below, which clears and fills it.
        cityTypeComDic = new Dictionary<int, UnionCityTypeCellComponent>();
        isAllSelected = false;
        // 标题
        ui_TitleText.text = BeanFactory.getLanguageContent(20108);
        // back
        ui_BackButton.onClick.AddListener(Back);
        //TopTog
        ui_TopTogPanel.AddChangeIndexCallback(indexchangedCallBack);
        // 联盟城池
        ui_UnionCityTogTxt.text = BeanFactory.getLanguageContent(20109);
        // 联盟附属
        ui_UnionUnderTogTxt.text = BeanFactory.getLanguageContent(20110);
        // 当前没有联盟城池
        ui_NOUniontCityText.text = BeanFactory.getLanguageContent(20111);
        // 城池名
        ui_titleTxt1.text = BeanFactory.getLanguageContent(20112);
        // 类型
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20113);
        // 星域
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20048);
        // 坐标
        ui_titleTxt4.text = BeanFactory.getLanguageContent(20091);
        //自定义cell 联盟城池
        ui_CityCell.gameObject.SetActive(false);
        // 城池类型
        ui_titleTxt11.text = BeanFactory.getLanguageContent(20114);
        // 一键全选
        ui_OneKeyBtnTxt.text = BeanFactory.getLanguageContent(20115);
        //自定义cell 联盟城池类型
        ui_TypeCell.gameObject.SetActive(false);
        ui_OneKeyBtn.onClick.AddListener(oneKeyTogStatus);
        // Runs before oneKeyTogStatus at the end of this method, so that call finds the rows it
        // turns on.
        displayCityTypeList();
        // 当前没有联盟附属
        ui_NOUnionUnderText.text = BeanFactory.getLanguageContent(20116);
        // 附属名
        ui_titleTxt21.text = BeanFactory.getLanguageContent(20083);
        // 星域
        ui_titleTxt22.text = BeanFactory.getLanguageContent(20048);
        // 坐标
        ui_titleTxt23.text = BeanFactory.getLanguageContent(20091);
        //自定义cell 联盟附属
        ui_UnderCell.gameObject.SetActive(false);

        // The subordinate panel stays hidden until displayUnderList receives a non-empty list.
        ui_NOUnionUnderText.gameObject.SetActive(true);
        ui_UnderListPanel.gameObject.SetActive(false);
        // isAllSelected is false at this point, so this shows the checkmark, turns every type
        // toggle on and sets the flag to true. The toggles report nothing yet because every count
        // is still 0.
        oneKeyTogStatus();
        openWithAni();
	}
    private void openWithAni() {
        ToolsEx.showViewWithAni(ui_UnionPowerView.gameObject);
    }
	public override void Back()
	{
		base.Back();
        // A fresh model drops the cached lists and selection, so the next opening requests
        // everything again.
        SingletonEx<UnionPowerCtr>.Singleton.Model = new UnionPowerModel();
		SingletonTemplate<UIMgr>.Singleton.PopView();
	}
    /// <summary>
    /// 一键全选
    /// </summary>
    public void oneKeyTogStatus()
    {
        // Applies the opposite of the current flag to the checkmark and to every row, then flips
        // the flag. For example, with the flag true, the checkmark is hidden and all toggles are
        // turned off.
        ui_OneKeyBtnGou.gameObject.SetActive(!isAllSelected);
        if (cityTypeComDic != null && cityTypeComDic.Count > 0) {
            foreach (var item in cityTypeComDic) {
                item.Value.setTogStatus(!isAllSelected);
            }
        }
        isAllSelected = !isAllSelected;
    }
    /// <summary>
    /// Tab 页切换回调
    /// </summary>
    /// <param name="index">Index.</param>
    public void indexchangedCallBack(int index) {
        // Index 0 is the city tab and index 1 is the subordinate tab. Any other index does
        // nothing. A request is sent only when the cached list is empty, so returning to a tab
        // reuses the data it already has.
        if (index == 0) {
            if (SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityList == null || SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityList.Count == 0) {
                SingletonEx<UnionPowerCtr>.Singleton.reqTerritory();
            }
        }else if (index == 1) {
            if (SingletonEx<UnionPowerCtr>.Singleton.Model.unionUnderList == null || SingletonEx<UnionPowerCtr>.Singleton.Model.unionUnderList.Count == 0) {
                SingletonEx<UnionPowerCtr>.Singleton.reqOccupiedUser();
            }
        }
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    public void refreshCityListData() {
        // With no cities, the type rows keep their counts and no list is drawn.
        if (SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityList == null || SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityList.Count == 0) {
            Debug.LogError("没有联盟城池列表数据");
            return;
        }
        // Each city adds one to its type row. For example, three cities of type 7 call
        // SetTypeNum(1), (2) and (3), and each call re-reports that row's toggle. Cities whose
        // type has no row are not counted and can never be selected.
        if (cityTypeComDic != null && cityTypeComDic.Count > 0) {
            foreach (var item in SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityList) {
                UnionCityTypeCellComponent comp;
                if(cityTypeComDic.TryGetValue(item.type, out comp)) {
                    comp.SetTypeNum(comp._typeNum + 1);
                }
            }
        }
    }
    /// <summary>
    ///显示城池列表数据
    /// </summary>
    public void displayCityList() {
        // Only cities whose type is in the model's selected set are included. An empty result is
        // still passed to the container.
        List<Message.TerritoryInfo> _dataList = SingletonEx<UnionPowerCtr>.Singleton.Model.getSelectedCityList();
        List<SampleCell> arrays = new List<SampleCell>();
        if (_dataList != null && _dataList.Count > 0) {
            foreach (var item in _dataList) {
                var arr = new SampleCell();
                arr.init(ui_CityCell.gameObject, item, typeof(UnionCityCellComponent));
                arrays.Add(arr);
            }
        }
        ui_CityListView.setDatas(arrays);
        ui_CityListView.display();
    }
    /// <summary>
    /// 显示城池类型
    /// </summary>
    public void displayCityTypeList() {
        // DestroyImmediate removes the child at once, so the index is stepped back to keep reading
        // child 0 until childCount reaches 0.
        for (int i = 0; i < ui_TypeListContent.childCount; i++) {
            GameObject.DestroyImmediate(ui_TypeListContent.GetChild(i).gameObject);
            i--;
        }
        cityTypeComDic.Clear();
        List<t_guardBean> _dataList = SingletonEx<UnionPowerCtr>.Singleton.Model.unionCityTypeList;
        // Orders rows by sortCityType: by t_id minus landLv, with the higher level first on ties.
        _dataList.Sort(UnionPowerModel.sortCityType);
        // An empty type list hides the city list panel and shows the no-city text instead.
        if (_dataList == null || _dataList.Count == 0) {
            Debug.LogError("没有联盟城池类型数据");
            ui_ListPanel.gameObject.SetActive(false);
            ui_NOUniontCityText.gameObject.SetActive(true);
            return;
        }else {
            ui_ListPanel.gameObject.SetActive(true);
            ui_NOUniontCityText.gameObject.SetActive(false);
        }
        foreach (var item in _dataList) {//显示为GameObject格式
            var floor = GameObject.Instantiate(ui_TypeCell.gameObject) as GameObject;
            floor.SetActive(true);
            floor.transform.SetParent(ui_TypeListContent);
            floor.transform.localScale = Vector3.one;
            floor.transform.localPosition = Vector3.zero;
            // The component is created with new and bound to the clone by DoStart. A duplicate
            // t_id would make Add throw.
            UnionCityTypeCellComponent comp = new UnionCityTypeCellComponent();
            comp.DoStart(floor, item);
            cityTypeComDic.Add(item.t_id, comp);
        }
    }

    /// <summary>
    ///显示附属列表数据
    /// </summary>
    public void displayUnderList() {
        // An empty list hides the subordinate panel and shows the no-subordinate text.
        if (SingletonEx<UnionPowerCtr>.Singleton.Model.unionUnderList == null || SingletonEx<UnionPowerCtr>.Singleton.Model.unionUnderList.Count == 0) {
            Debug.LogError("没有附属势力列表数据");
            ui_UnderListPanel.gameObject.SetActive(false);
            ui_NOUnionUnderText.gameObject.SetActive(true);
            return;
        }else {
            ui_UnderListPanel.gameObject.SetActive(true);
            ui_NOUnionUnderText.gameObject.SetActive(false);
        }
        // Each subordinate becomes a SampleCell that builds an UnionUnderCellComponent from the
        // hidden template row.
        List<SampleCell> arrays = new List<SampleCell>();
        foreach (var item in SingletonEx<UnionPowerCtr>.Singleton.Model.unionUnderList) {
            var arr = new SampleCell();
            arr.init(ui_UnderCell.gameObject, item, typeof(UnionUnderCellComponent));
            arrays.Add(arr);
        }
        ui_UnderListView.setDatas(arrays);
        ui_UnderListView.display();
    }
}
