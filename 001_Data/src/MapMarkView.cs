/*
 * Hosts the map-mark window: a tab bar for all, normal, good and bad marks, a scrolling list of
 * MapMarkCellComp rows, and a share popup. OnLoadCompleted registers the view with MapMarkCtr,
 * sets texts and listeners, and starts the opening popup animation, whose callback sets
 * isShowComplete. Tab changes and change events both rebuild the list through displayList with the
 * tab index. Closing through Back or MapMarkCtr runs the PopUpViewComp close animation before the
 * given callback.
 */
using System.Collections.Generic;
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 坐标标签
/// </summary>
public class MapMarkView : UIView
{
    public Transform ui_MapMarkView;
    public Text ui_MarkTitle;
    public Button ui_CloseBtn;
    public Transform ui_MidPanel;
    public Transform ui_MapMarkPanel;

    public ZUITable ui_TopTogPanel;
    public Text ui_AllMarkTogTxt;
    public Text ui_NormalMarkTogTxt;
    public Text ui_GoodMarkTogTxt;
    public Text ui_BadMarkTogTxt;
    public Text ui_NOMarkTipText;
    public Transform ui_MarkListPanel;
    public Text ui_titleTxt1;
    public Text ui_titleTxt2;
    public Text ui_titleTxt3;
    public Text ui_titleTxt4;
    public Transform ui_MarkCell;
    public Transform ui_MarkListContent;
    public SampleVerticalContainer ui_MarkListView;

    public Button ui_SharePanel;

    PopUpViewComp comp;

    PopUpViewComp compShare;

    MapMarkShareComp shareCom;

    bool isShowComplete;
    float mapMarkTimeScale = 1;//时间缩放

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<MapMarkCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        // The canvas renders with CommonCtr's main UI camera, so CommonCtr's view must exist
        // before this loads.
        ui_MapMarkView.gameObject.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ui_MarkTitle.text = BeanFactory.getLanguageContent(20196);
        ui_CloseBtn.onClick.AddListener(Back);
        // Clicks on the backing panel behave like the close button.
        ui_MapMarkPanel.gameObject.getOrAddComponent<Button>().onClick.AddListener(Back);
        ui_TopTogPanel.AddChangeIndexCallback(togIndexChanged);
        ui_AllMarkTogTxt.text = BeanFactory.getLanguageContent(20197);
        ui_NormalMarkTogTxt.text = BeanFactory.getLanguageContent(20198);
        ui_GoodMarkTogTxt.text = BeanFactory.getLanguageContent(20199);
        ui_BadMarkTogTxt.text = BeanFactory.getLanguageContent(20200);
        ui_NOMarkTipText.text = BeanFactory.getLanguageContent(20201);
        ui_titleTxt1.text = BeanFactory.getLanguageContent(20048);
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20091);
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20113);
        ui_titleTxt4.text = BeanFactory.getLanguageContent(10123);
        // The row template stays hidden and serves only as the source for SampleCell rows.
        ui_MarkCell.gameObject.SetActive(false);
        ui_MarkListPanel.gameObject.SetActive(false);

        compShare = new PopUpViewComp();
        ui_SharePanel.onClick.AddListener(hideSharePanel);
        // The share component's DoStart hides ui_SharePanel, so the popup starts closed.
        shareCom = new MapMarkShareComp();
        shareCom.DoStart(ui_SharePanel.gameObject);

        ui_TopTogPanel.CurrentIndex = 0;
        isShowComplete = false;
        comp = new PopUpViewComp();
        // comp is created here, so oncloseWithAction and both close paths need this method to have
        // run first.
        comp.DoStart(ui_MapMarkView.gameObject, showComp);
    }

    public void showComp()
    {
        isShowComplete = true;
    }

    public override void Back()
    {
        base.Back();
        // Back closes only the share popup while it is open, and the whole window otherwise.
        if (ui_SharePanel.gameObject.activeSelf)
        {
            hideSharePanel();
        }
        else
        {
            oncloseWithAction(popUpViewClose);
        }

    }

    public void popUpViewClose()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView> (false, null);
    }

    public void oncloseWithAction(UnityAction action)
    {
        comp.onCloseCurScene(action);
    }

    private void togIndexChanged(int index)
    {
        displayList(index, true);
    }

    /// <summary>
    /// type从0开始  0是所有
    /// </summary>
    /// <param name="type"></param>
    public void displayList(int type, bool hasAni = true)
    {
        // type is the tab index: 0 lists cities plus every mark, and n lists marks of enum value
        // n-1.
        List<MapMarkModel> list = SingletonEx<MapMarkCtr>.Singleton.getMapMarkDataByType(type);
        hasAni = false;
        if (hasAni)
        {
            ui_MarkListContent.GetComponent<RectTransform>().sizeDelta = new Vector2(ui_MarkListContent.GetComponent<RectTransform>().sizeDelta.x, 0);
        }
        // An empty result hides the list and shows the no-mark tip instead.
        if (list.Count == 0)
        {
            ui_MarkListPanel.gameObject.SetActive(false);
            ui_NOMarkTipText.gameObject.SetActive(true);
        }
        else
        {
            ui_MarkListPanel.gameObject.SetActive(true);
            ui_NOMarkTipText.gameObject.SetActive(false);
            List<SampleCell> sampleCells = new List<SampleCell>();
            foreach (var item in list)
            {
                // Each row is described by the template, its model and the component type
                // MapMarkCellComp.
                SampleCell cell = new SampleCell();
                cell.init(ui_MarkCell.gameObject, item, typeof(MapMarkCellComp));
                sampleCells.Add(cell);
            }
            ui_MarkListView.setDatas(sampleCells);
            ui_MarkListView.display();

            if (isShowComplete)
            {
                if (hasAni)
                {
                    ToolsEx.displayCell(0, ui_MarkListContent, ui_MarkListView.transform, mapMarkTimeScale, 0.5f);
                }
            }
        }

    }

    void hideSharePanel()
    {
        // The panel is switched off only after the close animation finishes, in
        // popUpViewShareClose.
        compShare.onCloseCurScene(popUpViewShareClose);
    }

    void popUpViewShareClose()
    {
        ui_SharePanel.gameObject.SetActive(false);
    }

    public void showSharePanel(string name, Point point)
    {
        if (shareCom != null)
        {
            shareCom.display(name, point);
            // The open animation runs on the first child of the share panel, after display has set
            // the share text and activated the panel.
            compShare.DoStart(ui_SharePanel.transform.GetChild(0).gameObject);
        }
    }

    public void refreshList()
    {
        // Keeps the current tab and passes false for the animation flag.
        displayList(ui_TopTogPanel.CurrentIndex, false);
    }
}
