/*
 * show stores the report in the model and requests its battle process by processId; the matching
 * response builds the model's per-round items and shows them as text in a single-button popup.
 */
using System.Text;
using Message;

/// <summary>
/// 文字战报: 取战斗过程, 整理成逐回合的描述并显示
/// </summary>
public class WarReportCtr : Controller<WarReportCtr>
{
    private WarReportModel _model;
    private bool mWaitProcess;

    public WarReportModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new WarReportModel();
            }
            return _model;
        }
    }

    public override void initService()
    {
        base.initService();
        this.addMsgReceiver<ResFetchWarProcess>(resFetchWarProcess);
    }

    public void show(WarReport report, long uId, long unionId)
    {
        Model.initWarReport(report, uId, unionId);
        ReqFetchWarProcess msg = new ReqFetchWarProcess();
        msg.processId = report.processId;
        // Replies arriving without a pending show are ignored, and only the first reply after each
        // show is used.
        mWaitProcess = true;
        sendMessage(msg);
    }

    void resFetchWarProcess(RMessage msg)
    {
        if (!mWaitProcess)
        {
            return;
        }
        mWaitProcess = false;
        ResFetchWarProcess process = msg.deserialize<ResFetchWarProcess>();
        Model.initWarProcess(process);
        // A missing brief is replaced by an empty one so the text report can still be built.
        Model.InitWarTextReport(process.brief ?? new BattleBrief());

        StringBuilder text = new StringBuilder();
        foreach (ReportRoundItem round in Model.items)
        {
            text.AppendLine(round.title);
            // Each round is its title line, followed by its content line only when content is
            // non-empty.
            if (!StringExtension.isNullOrEmpty(round.content))
            {
                text.AppendLine(round.content);
            }
        }
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10084), text.ToString(), PopupBtnType.SingleBtn, null, null, null, null, null);
    }
}
