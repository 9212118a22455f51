// Stand-in for the game's server: battle reports (the list by kind and page, marking them read) and the steps of a
// fight for its replay and text report.
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Session
    {
        /// <summary>type 1 the player's reports, 2 those they attacked in, 3 those they defended in; 4 their union's, 5 its
        /// attacks, 6 its defences, 7 its sieges (city tiles), sent as union reports. Newest first, at most count, older
        /// than time when time is not 0; time echoed.</summary>
        void On(ReqFetchWarReport req)
        {
            Player p = player;
            if (p == null) return;
            ResFetchWarReport res = new ResFetchWarReport { type = req.type, time = req.time };
            List<WarReport> reports = p.Reports.ConvertAll(r => r.Key);
            Union union = world.UnionOf(p);
            if (req.type > 3)
            {
                reports.Clear();
                foreach (Player member in union == null ? new List<Player>() : union.Members)
                {
                    foreach (KeyValuePair<WarReport, bool> r in member.Reports)
                    {
                        if (!reports.Exists(k => k.warReportId == r.Key.warReportId)) reports.Add(r.Key);
                    }
                }
                reports.Sort((a, b) => b.time.CompareTo(a.time));
            }
            long unionId = union == null ? 0 : union.Id;
            foreach (WarReport report in reports)
            {
                if (res.reports.Count >= req.count) break;
                if (req.time != 0 && report.time >= req.time) continue;
                bool atk = req.type > 3 ? report.atkUnId == unionId : report.atkUId == p.UserId;
                bool dfd = req.type > 3 ? report.dfdUnId == unionId : report.dfdUId == p.UserId;
                bool kind = req.type == 2 || req.type == 5 ? atk : req.type == 3 || req.type == 6 ? dfd
                    : req.type == 7 ? report.tiledType >= World.CityCentreElement : true;
                if (!kind) continue;
                if (req.type <= 3)
                {
                    res.reports.Add(report);
                    continue;
                }
                WarReport unionReport = ProtoBuf.Serializer.DeepClone(report);
                unionReport.type = 1;
                res.reports.Add(unionReport);
            }
            Send(res);
        }

        void On(ReqFetchWarProcess req)
        {
            ResFetchWarProcess process;
            Send(world.Processes.TryGetValue(req.processId, out process) ? process : new ResFetchWarProcess());
        }

        /// <summary>Marks the player's reports read (type 0: all); the client awaits no answer.</summary>
        void On(ReqMarkReportRead req)
        {
            Player p = player;
            if (p == null) return;
            for (int i = 0; i < p.Reports.Count; i++) p.Reports[i] = new KeyValuePair<WarReport, bool>(p.Reports[i].Key, true);
        }

        /// <summary>After login: the unread count and the latest report.</summary>
        void SendWarReportInfo(Player p)
        {
            Send(new NotifyWarReportInfo { count = p.UnreadReports, warReport = p.Reports.Count > 0 ? p.Reports[0].Key : null });
        }
    }
}
