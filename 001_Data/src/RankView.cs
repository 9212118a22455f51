/*
 * Shows the player and union rank lists in one scroll container and switches between them with a
 * two-tab table. On load the view registers itself with RankCtr, sizes the scroll view, requests
 * rank data and registers the tab callback. displayView then runs on each tab change and on each
 * onRankNotice event. It builds one cell per entry from the model's rankInfo and adds an extra
 * cell when the own rank lies beyond the listed entries. It also records myInfoIndex so the
 * location button can scroll to the own row. On destroy the view removes its listeners, clears
 * rankInfo and empties the object pool.
 */
using System.Collections.Generic;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 排行
/// </summary>
public class RankView : UIView
{
    public Transform ui_RankView;
    public Button ui_BackButton;
    public Text ui_TitleText;
    public Transform ui_DownLineImage;
    public ZUITable ui_RankTag;
    public Text ui_PersonalRankText;
    public Text ui_UnionRankText;
    
    public Button ui_LocaltionBtn;
    public Text ui_MyRank;
    public Text ui_RankNumText;
    public Text ui_NameText;
    public Text ui_StarText;
    public Text ui_LevelText;
    public Text ui_OwenNumText;
    public Text ui_OccupyNumText;
    public Text ui_ShiliText;
    public Button ui_InfoButton;
    public Transform ui_ImageContent;

    public ScrollRect ui_RankScrollView;
    public Transform ui_RankCell;
    public Transform ui_RankContent;
    public Transform ui_ImageForFont;
    public Transform ui_RankInfoPanel;
    /// <summary>
    /// Fills the info panel that onInfo opens; it is created and started in OnLoadCompleted.
    /// </summary>
    private RankInfoComp rankInfoComp;
    /// <summary>
    /// 排行的速度
    /// </summary>
    private float RankTimeScale = 1.0f;
    private List<PlayerInfoInRank> playerRank;
    private List<UnionInfoInRank> unionRank;
    private List<RankComp> RankCellCompList;
    /// <summary>
    /// Position of the own row in the current cell list: the player's row on tab 0, the union's row
    /// on tab 1. It is -1 when there is none, and onLocation then skips scrolling.
    /// </summary>
    private int myInfoIndex = -1;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Registering here lets RankCtr.closeView find this view and check its RootObject.
        SingletonEx<RankCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        // Draws this view's canvas with the main UI camera held by CommonCtr's view.
        ui_RankView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        
        Vector2 recSize = ui_ImageContent.rectTransform().rect.size;
        ui_RankScrollView.transform.rectTransform().setPivot(new Vector2(0.5f,1));
        // Anchors the scroll view at its top edge and makes it 26 units narrower and 204 shorter
        // than the image content. For example, a 700x1200 content rect gives a 674x996 scroll
        // view.
        ui_RankScrollView.transform.rectTransform().sizeDelta = new Vector2(recSize.x-26,recSize.y-204);
        
        ZUIFixScreen.init(ui_DownLineImage);

        ui_MyRank.text = BeanFactory.getLanguageContent(10301);

        // displayView returns early until rankInfo is set; the onRankNotice listener redraws the
        // list when notified.
        SingletonEx<ReqCtr>.Singleton.reqRank();
        // Pools the font image object; OnDestroy calls removeAll on the same pool.
        SingletonBehaviour<MonoObjectPool>.Singleton.add(ui_ImageForFont.gameObject, 1, true);
        playerRank = new List<PlayerInfoInRank>();
        unionRank = new List<UnionInfoInRank>();
        RankCellCompList = new List<RankComp>();

        ui_TitleText.text = BeanFactory.getLanguageContent(10292);
        ui_PersonalRankText.text = BeanFactory.getLanguageContent(10293);
        ui_UnionRankText.text = BeanFactory.getLanguageContent(10088);
        ui_RankNumText.text = BeanFactory.getLanguageContent(10294);
        ui_StarText.text = BeanFactory.getLanguageContent(10266);
        // onTableChanged relabels the header columns and redraws the list for the selected tab.
        ui_RankTag.AddChangeIndexCallback(onTableChanged);

        rankInfoComp = new RankInfoComp();
        rankInfoComp.DoStart(this.ui_RankInfoPanel.gameObject);
        
        openWithAni();
    }

    public override void AddListener()
    {
        base.AddListener();
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
        ui_LocaltionBtn.onClick.AddListener(onLocation);
        ui_InfoButton.onClick.AddListener(onInfo);
        // Each rank notice redraws the current tab from the model.
        GlobalED.addListener(EventId.onRankNotice,rankNotice);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_BackButton.onClick.RemoveListener(Back);
        ui_LocaltionBtn.onClick.RemoveListener(onLocation);
        ui_InfoButton.onClick.RemoveListener(onInfo);
        GlobalED.removeListener(EventId.onRankNotice,rankNotice);
        // Clearing the shared model means a reopened view shows no list until rankInfo is set
        // again.
        SingletonEx<RankCtr>.Singleton.Model.rankInfo = null;
        SingletonBehaviour<MonoObjectPool>.Singleton.removeAll(true);
    }

    private void rankNotice(BaseEvent evt = null)
    {
        displayView();
    }
    
    private void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_RankView.gameObject);
    }

    public override void Back()
    {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView();
    }
    /// <summary>
    /// 定位
    /// </summary>
    private void onLocation()
    {
        // On the union tab, a player with no union of their own is sent to the join-union view
        // instead of scrolling.
        if (ui_RankTag.CurrentIndex == 1 && SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo == null)
        {
            SingletonEx<JoinUnionCtr>.Singleton.openJoinUnionView(1, false);
        }
        else
        {
            var scrollContainer = ui_RankScrollView.gameObject.GetComponent<SampleVerticalContainer>();
            // myInfoIndex stays -1 when no own row was found, so nothing scrolls.
            if (scrollContainer != null && myInfoIndex > -1)
            {
                scrollContainer.goToIndex(myInfoIndex);
            }
        }
    }
    /// <summary>
    /// 说明信息
    /// </summary>
    private void onInfo()
    {
        SingletonEx<CommonCtr>.Singleton.showThirdView<Transform>(ui_RankInfoPanel,BeanFactory.getLanguageContent(30005)).setType(PopupBtnType.Custom);
        // The panel text follows the tab: 0 for player ranks, 1 for union ranks.
        rankInfoComp.displayView(ui_RankTag.CurrentIndex);
    }

    private void onTableChanged(int curIndex)
    {
        // Tab 0 is the player ranking and tab 1 the union ranking; any other index keeps the old
        // headers but still redraws.
        if (curIndex == 0)
        {
            ui_NameText.text = BeanFactory.getLanguageContent(20083);
            ui_LevelText.text = BeanFactory.getLanguageContent(19802009);
            ui_OwenNumText.text = BeanFactory.getLanguageContent(30063);
            ui_OccupyNumText.text = BeanFactory.getLanguageContent(10273);
            ui_ShiliText.text = BeanFactory.getLanguageContent(10296);
        }
        else if (curIndex == 1)
        {
            ui_NameText.text = BeanFactory.getLanguageContent(10298);
            ui_LevelText.text = BeanFactory.getLanguageContent(20046);
            ui_OwenNumText.text = BeanFactory.getLanguageContent(10295);
            ui_OccupyNumText.text = BeanFactory.getLanguageContent(10195);
            ui_ShiliText.text = BeanFactory.getLanguageContent(10297);
        }
        displayView();
    }

    /// <summary>
    /// 展示视图
    /// </summary>
    private void displayView()
    {
        // Resetting before the early return means a null rankInfo leaves no stale index or cells.
        myInfoIndex = -1;
        RankCellCompList.Clear();
        List<SampleCell> datas = new List<SampleCell>();
        if (SingletonEx<RankCtr>.Singleton.Model.rankInfo == null)
        {
            return;
        }

        if (ui_RankTag.CurrentIndex == 0)
        {
            playerRank = SingletonEx<RankCtr>.Singleton.Model.rankInfo.playerList;
            for (int i = 0; i < playerRank.Count; i++)
            {
                SampleCell cell = new SampleCell();
                var playerRankInfo = playerRank[i];
                cell.init(ui_RankCell.gameObject, new RanKCellDataModel(playerRankInfo),typeof(RankComp));
                datas.Add(cell);

                // Matching by userId marks the player's own row among the listed entries.
                if (playerRankInfo.userId == SingletonEx<RankCtr>.Singleton.Model.rankInfo.selfInfo.userId)
                {
                    myInfoIndex = i;
                }
            }

            // A self rank larger than the list length means the player is not listed. For example,
            // rank 120 with 100 entries appends a flagged self cell at index 100 and points
            // myInfoIndex there. Otherwise the label shows the rank number.
            if (SingletonEx<RankCtr>.Singleton.Model.rankInfo.selfInfo.rank > playerRank.Count)
            {
                ui_MyRank.text = BeanFactory.getLanguageContent(10301);
                SampleCell selfRankCell = new SampleCell();
                selfRankCell.init(ui_RankCell.gameObject, new RanKCellDataModel(SingletonEx<RankCtr>.Singleton.Model.rankInfo.selfInfo,null,true),typeof(RankComp));
                datas.Add(selfRankCell);
                myInfoIndex = datas.Count - 1;
            }
            else
            {
                ui_MyRank.text = BeanFactory.getLanguageContent(10302) + " "+ string.Format(BeanFactory.getLanguageContent(20333),SingletonEx<RankCtr>.Singleton.Model.rankInfo.selfInfo.rank);
            }
        }
        else
        {
            unionRank = SingletonEx<RankCtr>.Singleton.Model.rankInfo.unionList;
            for (int i = 0; i < unionRank.Count; i++)
            {
                SampleCell cell = new SampleCell();
                var unionRankInfo = unionRank[i];
                cell.init(ui_RankCell.gameObject, new RanKCellDataModel(null,unionRankInfo),typeof(RankComp));
                datas.Add(cell);

                // The null check is needed because a player without a union has no myUnionInfo.
                if (SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo != null && unionRankInfo.unionId == SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo.unionId)
                {
                    myInfoIndex = i;
                }
            }
            if (SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo != null)
            {
                // The same out-of-list rule as the player tab: the union's own cell goes last and
                // myInfoIndex points to it.
                if (SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo.rank > unionRank.Count)
                {
                    ui_MyRank.text = BeanFactory.getLanguageContent(10301);
                    SampleCell selfRankCell = new SampleCell();
                    selfRankCell.init(ui_RankCell.gameObject, new RanKCellDataModel(null,SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo,true),typeof(RankComp));
                    datas.Add(selfRankCell);
                    myInfoIndex = datas.Count - 1;
                }
                else
                {
                    ui_MyRank.text = BeanFactory.getLanguageContent(10303) + " "+ string.Format(BeanFactory.getLanguageContent(20333),SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo.rank);
                }
            }
            else
            {
                // Without a union no self cell is added, and the label shows its own text.
                ui_MyRank.text = BeanFactory.getLanguageContent(20031);
            }
        }
        // The new list replaces whatever the container showed before, and display then draws it.
        var container = ui_RankScrollView.gameObject.GetComponent<SampleVerticalContainer>();
        container.setDatas(datas);
        container.display();
    }
}
