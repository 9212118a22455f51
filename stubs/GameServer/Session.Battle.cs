// Stand-in for the game's server: battle reports (the list by kind and page, marking them read) and the steps of a
// fight for its replay and text report.
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Session
    {
        /// <summary>type 1 all personal reports, 2 those the player attacked in, 3 those defended; 4-7 (union, siege): none without a union.
        /// Newest first, at most count, older than time when time is not 0; time echoed.</summary>
        void On(ReqFetchWarReport req)
        {
            Player p = player;
            if (p == null) return;
            ResFetchWarReport res = new ResFetchWarReport { type = req.type, time = req.time };
            foreach (KeyValuePair<WarReport, bool> r in p.Reports)
            {
                WarReport report = r.Key;
                if (res.reports.Count >= req.count) break;
                if (req.time != 0 && report.time >= req.time) continue;
                bool mine = report.type == 0 && (req.type == 1 || req.type == 2 && report.atkUId == p.UserId || req.type == 3 && report.dfdUId == p.UserId);
                if (mine) res.reports.Add(report);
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
