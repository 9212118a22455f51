/*
 * Builds and refreshes the chronicle screen. On the left is a title list: one galaxy entry, then
 * one entry per star from the star description table. On the right is a content list that shows
 * either all GalaxyInfo rows or the PlanetInfo rows of one star, plus a popup detail panel. All
 * data comes from the ChronicleCtr model's res, so that response must be set before the view
 * loads. OnLoadCompleted registers the view, resets the selection to index 0 and the galaxy type,
 * then calls displayView. Title clicks return through the controller into displayCurChronicle and
 * displayChronicleInfoList, and cell clicks into displayChronicleInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Data.Containers;
using UnityEngine.Events;
using DG.Tweening;
using Message;

public class ChronicleView : UIView
{
    public Transform ui_ChronicleView;
    public Button ui_BackButton;
    public Text ui_TitleText;

    //背景
    public Transform ui_DownLineImage;

    public Transform ui_MiddleContentPlane;

    public Transform ui_GalaxyCell;
    public Transform ui_StarCell;

    //星系列表
    public Transform ui_ChronicleType;

    public SampleVerticalContainer ui_ChronicleTypeScrollView;
    public Transform ui_ChronicleTypeViewport;

    public Transform ui_GalaxyInfoPanel;

    public Transform ui_StarInfoPanel;

    //编年史列表
    public SampleVerticalContainer ui_ChronicleContentScrollView;

    public Transform ui_ChronicleContent;

    public SampleVerticalContainer ui_ChronicleContentScrollView1;
    public Transform ui_ChronicleContent1;

    public Button ui_ChronicleInfoPanel;
    public Transform ui_StartInfoImage;
    public Transform ui_GalaxyInfoImage;

    private GalaxyInfoComp galaxyInfoComp;
    private StarInfoComp starInfoComp;

    /// <summary>
    /// Maps star id to a map of chronicle id to PlanetInfo. displayView fills it from
    /// res.starInfoList, and it is read when a star title is selected.
    /// </summary>
    private Dictionary<int, Dictionary<int, PlanetInfo>> plantInfoDic;

    //当前选中的界面类型
    private ChronicleType curType;

    //选中的星系id
    private int curStarId;
    /// <summary>
    /// The record shown in the detail panel, either a GalaxyInfo or a PlanetInfo. It is kept so
    /// refreshes can swap in a newer galaxy record with the same chronicle id.
    /// </summary>
    private object curparam;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        // The controller forwards selection and detail calls only while this field is set, so
        // registering here is what lets title and cell clicks reach this view.
        SingletonEx<ChronicleCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        ui_ChronicleView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ZUIFixScreen.init(ui_DownLineImage);

        // The lists are sized from the middle panel. For a 1920 by 1080 panel, the title list
        // becomes 930 by 954 and both content lists 1590 by 954, each anchored at top centre by
        // its pivot.
        var sizeDel = ui_MiddleContentPlane.rectTransform().rect.size;
        ui_ChronicleTypeScrollView.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_ChronicleTypeScrollView.rectTransform().sizeDelta = new Vector2(sizeDel.x - 990, sizeDel.y - 126);

        ui_ChronicleTypeViewport.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_ChronicleTypeViewport.rectTransform().sizeDelta = new Vector2(sizeDel.x - 990, sizeDel.y - 126);

        ui_ChronicleContentScrollView.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_ChronicleContentScrollView.rectTransform().sizeDelta = new Vector2(sizeDel.x - 330, sizeDel.y - 126);

        ui_ChronicleContentScrollView1.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_ChronicleContentScrollView1.rectTransform().sizeDelta = new Vector2(sizeDel.x - 330, sizeDel.y - 126);

        //设置标题
        ui_TitleText.text = BeanFactory.getLanguageContent(20264);
        // These resets make each opening start on the galaxy entry with no detail bound.
        // plantInfoDic is recreated, so planet entries from a previous opening are dropped.
        curparam = null;
        curType = ChronicleType.GalaxyType;
        curStarId = 0;
        plantInfoDic = new Dictionary<int, Dictionary<int, PlanetInfo>>();
        SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx = 0;

        // Both detail components are created once per load and reused by every
        // displayChronicleInfo call. onCloseInfo stops the galaxy component's timer.
        galaxyInfoComp = new GalaxyInfoComp();
        galaxyInfoComp.DoStart(ui_GalaxyInfoImage.gameObject);

        starInfoComp = new StarInfoComp();
        starInfoComp.DoStart(ui_StartInfoImage.gameObject);

        //显示数据
        displayView();

        openWithAni();
    }

    public override void AddListener()
    {
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
        ui_ChronicleInfoPanel.onClick.AddListener(onCloseInfo);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_BackButton.onClick.RemoveListener(Back);
        ui_ChronicleInfoPanel.onClick.RemoveListener(onCloseInfo);
    }

    private void openWithAni()
    {
        ui_ChronicleView.gameObject.showViewWithAni();
    }

    public override void Back()
    {
        base.Back();
        // Back first closes an open detail panel and returns, so a second Back is needed to pop
        // the whole view.
        if (ui_ChronicleInfoPanel.gameObject.activeSelf)
        {
            onCloseInfo();
            return;
        }

        SingletonTemplate<UIMgr>.Singleton.PopView();
    }

    public void onCloseInfo()
    {
        galaxyInfoComp.stopCurTime();
        // The panel is deactivated in the hide animation's callback rather than immediately.
        ui_ChronicleInfoPanel.gameObject.hideViewWithAni(() =>
        {
            popUpViewClose();
        });
    }

    private void popUpViewClose()
    {
        ui_ChronicleInfoPanel.gameObject.SetActive(false);
    }

    //主要用于倒计时的刷新
    public void refreshView()
    {
        // Only an open galaxy detail is re-bound, by matching cId against the latest response; an
        // open planet detail keeps its PlanetInfo. The lists are then rebuilt either way.
        if (ui_ChronicleInfoPanel.gameObject.activeSelf && ui_GalaxyInfoImage.gameObject.activeSelf && curparam is GalaxyInfo)
        {
            for (int i = 0; i < SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Count; i++)
            {
                GalaxyInfo curInfo = curparam as GalaxyInfo;
                if (curInfo.baseInfo.cId == SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[i].baseInfo.cId)
                {
                    curparam = SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[i];
                    galaxyInfoComp.displayView(curparam as GalaxyInfo);
                }
            }
        }

        displayView();
    }

    //刷新当前界面数据
    public void refreshCurChronicle(List<GalaxyInfo> infoList)
    {
        // Same cId re-binding as refreshView, but against a list supplied by the caller and
        // without rebuilding any list.
        for (int i = 0; i < infoList.Count; i++)
        {
            if (ui_ChronicleInfoPanel.gameObject.activeSelf && ui_GalaxyInfoImage.gameObject.activeSelf && curparam is GalaxyInfo)
            {
                GalaxyInfo curInfo = curparam as GalaxyInfo;
                if (curInfo.baseInfo.cId == infoList[i].baseInfo.cId)
                {
                    curparam = infoList[i];
                    galaxyInfoComp.displayView(curparam as GalaxyInfo);
                }
            }
        }
    }

    /// <summary>
    /// 显示编年史界面UI
    /// </summary>
    private void displayView()
    {
        GalaxyInfo curInfo = null;

        // The sort is in place on the model's list, so displayChronicleInfoList and refreshView
        // see the same order by chronicle table id.
        SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Sort(sortGalaxyByChronicleId);
        for (int i = 0; i < SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Count; i++)
        {
            // count is the number of whole seconds left before the deadline. A deadline 5000 ms
            // ahead gives 5; one 500 ms past gives 0, because integer division truncates toward
            // zero, so that entry is not skipped.
            long count = (SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[i].deadline - TimeUtils.currentMilliseconds()) / 1000;
            if (count < 0)
            {
                continue;
            }

            curInfo = SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[i];
            break;

        }

        // If every deadline has passed, the last entry in sorted order is used, so res.galaxyInfo
        // needs at least one entry here.
        if (curInfo == null)
        {
            curInfo = SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Count - 1];
        }

        //当前选中的界面类型，默认是选中的银河系编年史
        List<SampleCell> cellList = new List<SampleCell>();
        // Exactly one galaxy title is built. Its curIdx is 0, and its second text is the name of
        // the first chronicle still within its deadline.
        for (int i = 0; i < 1; i++)
        {
            SampleCell cell = new SampleCell();
            var chronicleData = new ChronicleTitleData(SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx, ChronicleType.GalaxyType, BeanFactory.getLanguageContent(10305), i, 0, BeanFactory.getChronicleBean(curInfo.baseInfo.cId).name);
            cell.init(ui_GalaxyCell.gameObject, chronicleData, typeof(ChronicleTitleComp));
            cell.setIgnoreSameData(false);
            cellList.Add(cell);
        }

        var starList = GameDataManager.Instance.t_starDesContainer.getList();
        // Records merge into per-star maps keyed by cId. A repeated cId replaces the earlier
        // PlanetInfo, and maps from earlier calls in the same opening are kept.
        foreach (var plantInfo in SingletonEx<ChronicleCtr>.Singleton.Model.res.starInfoList)
        {
            var starPlantInfo = getStarPlanetInfo(plantInfo.starId);
            if (starPlantInfo == null)
            {
                starPlantInfo = new Dictionary<int, PlanetInfo>();
                plantInfoDic[plantInfo.starId] = starPlantInfo;
            }

            starPlantInfo[plantInfo.baseInfo.cId] = plantInfo;
        }

        // Star titles take indices after the galaxy entry. With three stars they get curIdx 1, 2
        // and 3, which is what the selection check compares against.
        for (int i = 0; i < starList.Count; i++)
        {
            SampleCell cell = new SampleCell();
            var chronicleData = new ChronicleTitleData(SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx, ChronicleType.StarType, starList[i].name, cellList.Count, starList[i].t_id);
            cell.init(ui_StarCell.gameObject, chronicleData, typeof(ChronicleTitleComp));
            cell.setIgnoreSameData(false);
            cellList.Add(cell);
        }


        ui_ChronicleTypeScrollView.setDatas(cellList);
        ui_ChronicleTypeScrollView.display();
        // Redraws the content list with the stored type and star id, so a refresh keeps the
        // current selection.
        displayChronicleInfoList(SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx, curType, curStarId);
    }

    public Dictionary<int, PlanetInfo> getStarPlanetInfo(int starId)
    {
        Dictionary<int, PlanetInfo> result = null;
        // Returns null, not an empty map, when the star has no planet records yet.
        if (plantInfoDic.ContainsKey(starId))
        {
            result = plantInfoDic[starId];
        }

        return result;
    }
    //当前选中的章节
    public void displayCurChronicle(int idx)
    {
        // The highlight comes from the controller model's index, which selectCurChronicle sets
        // before calling this, so idx is not read here.
        ui_ChronicleTypeScrollView.refreshIfVisible();
    }

    //当前选中的章节的信息
    public void displayChronicleInfoList(int idx, ChronicleType chronicleType, int starId)
    {
        curType = chronicleType;
        curStarId = starId;
        // Both content lists are hidden first, then only the one for the chosen type is shown.
        ui_ChronicleContentScrollView.gameObject.SetActive(false);
        ui_ChronicleContentScrollView1.gameObject.SetActive(false);
        if (curType == ChronicleType.GalaxyType)
        {
            SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Sort(sortGalaxyByChronicleId);
            ui_ChronicleContentScrollView.gameObject.SetActive(true);
            int curIndex = -1;
            List<SampleCell> cellList = new List<SampleCell>();
            for (int i = 0; i < SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo.Count; i++)
            {
                GalaxyInfo curInfo = SingletonEx<ChronicleCtr>.Singleton.Model.res.galaxyInfo[i];
                SampleCell cell = new SampleCell();
                cell.init(ui_GalaxyInfoPanel.gameObject, new GalaxyCellData(curInfo, i), typeof(GalaxyCellComp));
                cellList.Add(cell);
                // The first row that is unexpired, finished but unclaimed, or still locked becomes
                // the scroll target; if none matches, the list goes to row 0. Example: rows
                // claimed, claimed, unexpired scroll to index 2.
                if (curIndex == -1)
                {
                    if (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(curInfo) == UITaskStatus.OverFinishUnget || SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(curInfo) == UITaskStatus.Unover
                            || curInfo.isUnlocked == false)
                    {
                        curIndex = i;
                    }
                }
            }

            ui_ChronicleContentScrollView.setDatas(cellList);
            ui_ChronicleContentScrollView.display();
            ui_ChronicleContentScrollView.goToIndex(curIndex == -1 ? 0 : curIndex);
        }
        else
        {
            // Reads the per-star planet map built by displayView, then shows its values sorted by
            // chronicle table id.
            Dictionary<int, PlanetInfo> plantInfo = plantInfoDic[starId];
            List<PlanetInfo> planetInfoList = new List<PlanetInfo>();
            planetInfoList.Clear();
            planetInfoList.AddRange(plantInfo.Values);
            planetInfoList.Sort(sortStarByChronicleId);
            ui_ChronicleContentScrollView1.gameObject.SetActive(true);
            List<SampleCell> cellList = new List<SampleCell>();
            for (int i = 0; i < planetInfoList.Count; i++)
            {

                SampleCell cell = new SampleCell();
                cell.init(ui_StarInfoPanel.gameObject, planetInfoList[i], typeof(StarCellComp));
                cellList.Add(cell);
            }

            ui_ChronicleContentScrollView1.setDatas(cellList);
            ui_ChronicleContentScrollView1.display();
        }

    }

    //显示编年史详情
    public void displayChronicleInfo(object param)
    {
        // curparam is set first so refreshView can later find the open galaxy record by cId.
        curparam = param;
        ui_ChronicleInfoPanel.gameObject.SetActive(true);
        // Any param that is not a GalaxyInfo shows the planet panel and is passed on as a
        // PlanetInfo.
        ui_StartInfoImage.gameObject.SetActive(!(param is GalaxyInfo));
        ui_GalaxyInfoImage.gameObject.SetActive((param is GalaxyInfo));
        if (param is GalaxyInfo)
        {
            galaxyInfoComp.displayView(param as GalaxyInfo);
        }
        else
        {
            starInfoComp.displayView(param as PlanetInfo);
        }
        ui_ChronicleInfoPanel.gameObject.showViewWithAni();
    }

    /// <summary>
    /// 按编年史id排序星系列表
    /// </summary>
    private int sortGalaxyByChronicleId(GalaxyInfo obj1, GalaxyInfo obj2)
    {
        // Nulls sort after non-null entries. Non-null entries are ordered ascending by the t_id of
        // the chronicle bean looked up from their cId.
        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        else
        {
            if (obj1 != null && obj2 == null)
            {
                return -1;
            }
            else if (obj1 == null && obj2 != null)
            {
                return 1;
            }
        }

        t_chronicleBean curBean = BeanFactory.getChronicleBean(obj1.baseInfo.cId);
        t_chronicleBean nextBean = BeanFactory.getChronicleBean(obj2.baseInfo.cId);
        if (curBean.t_id > nextBean.t_id)
        {
            return 1;
        }
        else if (curBean.t_id < nextBean.t_id)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// 按编年史id排序星球列表
    /// </summary>
    private int sortStarByChronicleId(PlanetInfo obj1, PlanetInfo obj2)
    {
        // Same ordering rule as the galaxy comparer, applied to planet records.
        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        else
        {
            if (obj1 != null && obj2 == null)
            {
                return -1;
            }
            else if (obj1 == null && obj2 != null)
            {
                return 1;
            }
        }

        t_chronicleBean curBean = BeanFactory.getChronicleBean(obj1.baseInfo.cId);
        t_chronicleBean nextBean = BeanFactory.getChronicleBean(obj2.baseInfo.cId);
        if (curBean.t_id > nextBean.t_id)
        {
            return 1;
        }
        else if (curBean.t_id < nextBean.t_id)
        {
            return -1;
        }

        return 0;
    }
}
