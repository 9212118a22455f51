/*
 * Keeps the fetched war report list and talks to the server about it. resFetchWarReport either
 * replaces the list or appends a page depending on the reply's time. When the report view is not
 * open, it instead replays the newest report straight away through BattleCtr.
 */
using System.Collections.Generic;
using Message;

/// <summary>
/// 战报列表的数据
/// </summary>
public class BattleReportModel
{
    /// <summary>
    /// Reset to true by reconnectGoOnGuide before the report view is reopened.
    /// </summary>
    public bool isPresonReport = true;
    public List<WarReport> battleReport = new List<WarReport>();

    public void resetStackData()
    {
        battleReport.Clear();
    }
}

/// <summary>
/// 战报: 拉取战报列表, 标记已读, 分享
/// </summary>
public class BattleReportCtr : Controller<BattleReportCtr>
{
    public BattleReportView view;
    public WarReport guideReport;

    private BattleReportModel _model;

    public BattleReportModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new BattleReportModel();
            }
            return _model;
        }
    }

    public override void initService()
    {
        base.initService();
        this.addMsgReceiver<ResFetchWarReport>(resFetchWarReport);
    }

    /// <summary>
    /// 拉取战报: type 1~3 个人(全部/进攻/防守), 4~6 联盟, 7 攻城; time 为 0 时从最新的开始
    /// </summary>
    public void reqFetchWarReport(int type, long time, int count)
    {
        ReqFetchWarReport msg = new ReqFetchWarReport();
        msg.type = type;
        msg.time = time;
        msg.count = count;
        sendMessage(msg);
    }

    void resFetchWarReport(RMessage msg)
    {
        ResFetchWarReport reply = msg.deserialize<ResFetchWarReport>();
        // With no open view the reply does not touch the model's list.
        if (view == null || view.RootObject == null)
        {
            // 引导里没有打开战报界面时, 直接回放最新的一场
            if (reply.reports.Count > 0)
            {
                DataMgr.Singleton.latestWarReport = reply.reports[0];
                // Union id 0 is passed when the user has no union.
                BattleCtr.Singleton.ReqToEnterBattleScene(reply.reports[0], DataMgr.Singleton.user.userId, DataMgr.Singleton.user.myUnion == null ? 0 : DataMgr.Singleton.user.myUnion.unionId);
            }
            return;
        }
        // time 0 marks a first page, so the list is replaced and re-filtered; any other reply is
        // appended as a further page.
        if (reply.time == 0)
        {
            Model.battleReport.Clear();
            Model.battleReport.AddRange(reply.reports);
            view.filterReport();
        }
        else
        {
            Model.battleReport.AddRange(reply.reports);
            view.addReport(reply.reports);
        }
    }

    /// <summary>
    /// 标记战报已读, type 0 为全部
    /// </summary>
    public void reqMarkReportRead(int type)
    {
        ReqMarkReportRead msg = new ReqMarkReportRead();
        msg.type = type;
        sendMessage(msg);
        // The unread count drops to zero locally right after sending, without waiting for a reply,
        // whatever type is given.
        DataMgr.Singleton.updateUnreadWarReportNum(0);
        GlobalED.dispatchEvent(EventId.updateUnreadWarReportNum, 0);
    }

    public void shareReport(string reportId, ServerWordData title)
    {
        if (view != null && view.RootObject != null)
        {
            // Does nothing when the report view is closed.
            view.shareCurReport(reportId, title);
        }
    }

    /// <summary>
    /// 英雄按阵位排序
    /// </summary>
    public int SortHeroInfoByLocation(WarHero obj1, WarHero obj2)
    {
        // Sorts ascending by position and fits as a Comparison for List.Sort.
        return obj1.pos.CompareTo(obj2.pos);
    }

    /// <summary>
    /// 断线重连后继续战报引导: 重新打开战报界面
    /// </summary>
    public void reconnectGoOnGuide()
    {
        Model.isPresonReport = true;
        UIMgr.Singleton.PushView<BattleReportView>(false);
    }
}
