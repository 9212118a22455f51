// Stand-in for the game's server: answers of the login and profile screens (name checks, rank, other players'
// detail and the black list, the notice list).
using System;
using System.Collections.Generic;
using System.IO;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        // A new name's refusal: 6 under 2 characters, 5 over t_anything 183, 13 holding a word of t_sensitive_word.
        static int NameRule(string name)
        {
            if (name.Length < 2) return 6;
            if (name.Length > Tables.Any(183)) return 5;
            foreach (t_sensitive_wordBean word in Tables.Map<t_sensitive_wordBean>().Values)
            {
                if (!string.IsNullOrEmpty(word.t_name) && name.Contains(word.t_name)) return 13;
            }
            return 0;
        }

        void On(ReqRank req)
        {
            if (player == null) return;
            ResRank res = new ResRank();
            List<Player> ranked = world.Ranked();
            int shown = Math.Min(ranked.Count, Tables.Any(123));
            for (int i = 0; i < shown; i++) res.playerList.Add(RankInfo(ranked[i], i + 1));
            res.selfInfo = RankInfo(player, ranked.IndexOf(player) + 1);
            // unions in renown order, then the earlier id
            List<Union> unions = new List<Union>(world.Unions.Values);
            unions.Sort((a, b) => a.Renown() != b.Renown() ? b.Renown().CompareTo(a.Renown()) : a.Id.CompareTo(b.Id));
            for (int i = 0; i < Math.Min(unions.Count, Tables.Any(123)); i++) res.unionList.Add(UnionRankInfo(unions[i], i + 1));
            Union mine = world.UnionOf(player);
            if (mine != null) res.myUnionInfo = UnionRankInfo(mine, unions.IndexOf(mine) + 1);
            Send(res);
        }

        static UnionInfoInRank UnionRankInfo(Union u, int rank)
        {
            return new UnionInfoInRank { rank = rank, starId = u.StarId, unionName = u.Name, unionId = u.Id };
        }

        static PlayerInfoInRank RankInfo(Player p, int rank)
        {
            return new PlayerInfoInRank { rank = rank, starId = p.StarId, userName = p.Name, userId = p.UserId };
        }

        void On(ReqPersonalRank req)
        {
            if (player == null) return;
            Send(new ResPersonalRank { rank = world.Ranked().IndexOf(player) + 1 });
        }

        void On(ReqPersonalDes req)
        {
            if (player == null) return;
            player.PersonalDes = req.des ?? string.Empty;
            Send(new ResPersonalDes { result = true, des = player.PersonalDes });
        }

        void On(ReqSetPushNotif req)
        {
            if (player == null) return;
            foreach (PushNotifItem item in req.pushNotifList) player.PushNotif[item.cId] = item.isOpen;
            ResSetPushNotif res = new ResSetPushNotif { res = 0 };
            res.pushNotifList.AddRange(req.pushNotifList);
            Send(res);
        }

        // Buying decree: t_anything 310 points for t_anything 311 coins, while buys remain and the decree is not full.
        void On(ReqBuyDecree req)
        {
            Player p = player;
            if (p == null) return;
            VLimit decree = p.DecreeNow(Now());
            int refusal = p.BuyDecreeRemainCount <= 0 ? NoDecreeBuysLeft : decree.value >= decree.limit ? DecreeFull
                : p.Coin < Tables.Any(311) ? NotEnoughCoin : 0;
            if (refusal != 0)
            {
                Send(new ResPrompt { type = 1, content = refusal.ToString() });
                return;
            }
            p.Coin -= Tables.Any(311);
            p.BuyDecreeRemainCount--;
            decree.value = Math.Min(decree.limit, decree.value + Tables.Any(310));
            Send(p.Resources());
            Send(p.RoleData(world));
        }

        // language rows of the refusals (make_tables.py, login and profile)
        const int NoDecreeBuysLeft = 90100101, DecreeFull = 90100102, NotEnoughCoin = 90100103;

        // After the player info: AnnouncementNotice while the shipped notice list is one the
        // player was not told of yet.
        void SendLoginNotices(Player p)
        {
            string notices = Path.Combine(AppContext.BaseDirectory, "ResEx", "Android", "Notice.bytes");
            string version = File.Exists(notices) ? File.ReadAllText(notices) : string.Empty;
            if (version.Length > 0 && version != p.NoticesAnnounced)
            {
                p.NoticesAnnounced = version;
                Send(new AnnouncementNotice());
            }
        }
    }
}
