/*
 * Fills one war report row and can clone itself under a sub-panel to list more reports. desplay
 * stores the report and fills the row through loadChild(false). mIsLoaded guards that call so it
 * runs once per report. loadChild(true) destroys the clones kept in mMoreCells.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战报列表的一行: 标题, 时间, 结果; 点开查看详情
/// </summary>
public class BattleReportListCellComp : ComponentEx
{
    public Text ui_ReportTitleText;
    public Text ui_ReportTimeText;
    public Text ui_ReportResultText;
    public Button ui_ChakanButton;
    public Transform ui_MoreReportPanel;

    public WarReport curbattleReportInfo;

    private bool mIsLoaded;
    private List<GameObject> mMoreCells = new List<GameObject>();

    public void desplay(WarReport report)
    {
        curbattleReportInfo = report;
        mIsLoaded = false;
        // Listeners are cleared first so that reusing the row for another report doesn't stack
        // click handlers.
        ui_ChakanButton.onClick.RemoveAllListeners();
        ui_ChakanButton.onClick.AddListener(onChakan);
        loadChild(false);
    }

    /// <summary>
    /// false: 显示本行的内容; true: 卸下展开的子行
    /// </summary>
    public void loadChild(bool isUnload)
    {
        if (isUnload)
        {
            foreach (GameObject cell in mMoreCells)
            {
                GameObject.DestroyImmediate(cell);
            }
            mMoreCells.Clear();
            mIsLoaded = false;
            return;
        }
        if (mIsLoaded || curbattleReportInfo == null)
        {
            return;
        }
        mIsLoaded = true;
        WarReport report = curbattleReportInfo;
        string atkName = report.atkUser == null ? string.Empty : report.atkUser.userName;
        string dfdName = report.dfdUser == null ? string.Empty : report.dfdUser.userName;
        ui_ReportTitleText.text = atkName + " VS " + dfdName;
        ui_ReportTimeText.text = System.DateTimeOffset.FromUnixTimeMilliseconds(report.time).LocalDateTime.ToString("yyyy-MM-dd HH:mm");
        bool selfIsAttacker = report.atkUId == DataMgr.Singleton.user.userId;
        // Result 1 is a win for the attacker and 2 is a win for the defender. Example: the user
        // defended and the result is 2, so text 10089 is shown. Result 0 shows 10132 on either
        // side.
        bool win = selfIsAttacker ? report.result == 1 : report.result == 2;
        ui_ReportResultText.text = BeanFactory.getLanguageContent(report.result == 0 ? 10132 : win ? 10089 : 10092);
    }

    /// <summary>
    /// 展开同一位置的更多战报
    /// </summary>
    public void onDisplay(List<WarReport> moreReport)
    {
        // Unloading then reloading removes the old clones and refills this row before new clones
        // are added.
        loadChild(true);
        loadChild(false);
        foreach (WarReport report in moreReport)
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(ui_MoreReportPanel);
            go.transform.localScale = Vector3.one;
            // Each clone gets its own component bound to it and is tracked, so the next unload
            // destroys it.
            BattleReportListCellComp cell = new BattleReportListCellComp();
            cell.DoStart(go);
            cell.desplay(report);
            mMoreCells.Add(go);
        }
    }

    void onChakan()
    {
        SingletonEx<BattleReportCtr>.Singleton.view.chaKanZhanbao(curbattleReportInfo);
    }
}
