// Stand-in for the game's server: the union requests (create, list, apply, invite, info, log, notice, donate,
// members and their jobs, quit and break, territory, relations, war, marks).
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        // a leader's abdication takes effect this long after it is asked for
        const long AbdicateMs = 60 * 1000;

        static bool HasRight(Union u, Player p, System.Func<t_union_rightBean, int> right)
        {
            t_union_rightBean row;
            return Tables.Map<t_union_rightBean>().TryGetValue((int)u.JobOf(p) + 1, out row) && right(row) == 1;
        }

        // ResCreatUnion{myUnion} tells a player that their union changed.
        void PushMyUnion(Player p)
        {
            Push(p, new ResCreatUnion { myUnion = world.MyUnionOf(p) });
        }

        // The applications a union's leaders and officers see and the invitations a player has, after login.
        void UnionAfterLogin(Player p)
        {
            Union u = world.UnionOf(p);
            if (u != null && u.Applicants.Count > 0 && HasRight(u, p, r => r.join))
            {
                ApplyUserNotice apply = new ApplyUserNotice { type = DataHandleType.add };
                foreach (Player a in u.Applicants) apply.userItemList.Add(ApplyItem(a));
                Send(apply);
            }
            UnionInviteMeNotice invites = new UnionInviteMeNotice { type = DataHandleType.add };
            foreach (Union other in world.Unions.Values)
            {
                if (other.Invited.Contains(p)) invites.unionList.Add(InviteItem(other));
            }
            if (u == null && invites.unionList.Count > 0) Send(invites);
            if (world.AtWar(u)) Send(WarNotice());
        }

        static ApplyUserItemInfo ApplyItem(Player a)
        {
            return new ApplyUserItemInfo { userId = a.UserId, userName = a.Name, prestigeValue = a.Prestige.value, starId = a.StarId, point = World.PointOf(a) };
        }

        static InviteUnionItemInfo InviteItem(Union u)
        {
            return new InviteUnionItemInfo { unionId = u.Id, unionName = u.Name, leaderName = u.Leader.Name, level = u.Level, prestigeValue = u.Renown(), starId = u.StarId };
        }

        void PushApplications(Union u, List<Player> applicants, DataHandleType type)
        {
            ApplyUserNotice notice = new ApplyUserNotice { type = type };
            foreach (Player a in applicants) notice.userItemList.Add(ApplyItem(a));
            foreach (Player m in u.Members)
            {
                if (HasRight(u, m, r => r.join)) Push(m, notice);
            }
        }

        UnionDetailInfo DetailOf(Union u)
        {
            UnionDetailInfo d = new UnionDetailInfo { unionName = string.Empty, leaderName = string.Empty, notice = string.Empty, member = new VLimit() };
            if (u == null) return d;
            d.unionId = u.Id;
            d.level = u.Level;
            d.unionName = u.Name;
            d.leaderName = u.Leader.Name;
            d.member = u.MemberCount();
            d.starId = u.StarId;
            d.exp = u.Exp;
            d.shengwang = u.Renown();
            d.notice = u.Notice;
            d.isOccupied = u.Occupied();
            return d;
        }

        void On(ReqCreatUnion req)
        {
            Player p = player;
            if (p == null) return;
            string name = (req.name ?? string.Empty).Trim();
            if (p.UnionId > 0) { Refuse(20019); return; }
            if (name.Length == 0) { Refuse(20053); return; }
            if (world.UnionNamed(name) != null) { Refuse(20281); return; }
            int coin = Tables.Any((int)AnyThingKey.Union_CREATE_COIN);
            if (p.Coin < coin) { Refuse(20056); return; }
            p.Coin -= coin;
            world.CreateUnion(p, name);
            Send(p.Resources());
            Send(new ResCreatUnion { myUnion = world.MyUnionOf(p) });
        }

        void On(ReqUnionList req)
        {
            ResUnionList res = new ResUnionList();
            List<Union> unions = new List<Union>(world.Unions.Values);
            unions.Sort((a, b) => b.Applicants.Contains(player).CompareTo(a.Applicants.Contains(player)));   // the ones applied to first
            foreach (Union u in unions)
            {
                res.unionItemInfoList.Add(new UnionItemInfo
                {
                    unionId = u.Id, unionName = u.Name, level = u.Level, member = u.MemberCount(), starId = u.StarId,
                    point = World.PointOf(u.Leader), isApplied = u.Applicants.Contains(player), isOccupied = u.Occupied(),
                });
            }
            Send(res);
        }

        void On(ReqApplyIntoUnion req)
        {
            Player p = player;
            if (p == null) return;
            Union u;
            if (!world.Unions.TryGetValue(req.unionId, out u)) u = world.UnionNamed(req.name);
            if (u == null) { Refuse(20023); return; }
            if (p.UnionId > 0) { Refuse(20019); return; }
            if (p.UnionCdEnd > World.Now()) { Refuse(20054); return; }
            if (!u.Applicants.Contains(p))
            {
                u.Applicants.Add(p);
                PushApplications(u, new List<Player> { p }, DataHandleType.add);
            }
            On(new ReqUnionList());
        }

        void On(ReqAgreeUserIntoUnion req)
        {
            Union u = world.UnionOf(player);
            if (u == null) return;
            List<Player> handled = u.Applicants.FindAll(a => req.userId == 0 || a.UserId == req.userId);
            u.Applicants.RemoveAll(handled.Contains);
            PushApplications(u, handled, DataHandleType.remove);
            foreach (Player a in handled)
            {
                if (!req.isAgree || a.UnionId > 0 || u.Members.Count >= u.MemberCount().limit) continue;
                world.Join(u, a, UnionJobType.loser);
                PushMyUnion(a);
            }
        }

        void On(ReqInviteUserList req)
        {
            Union u = world.UnionOf(player);
            if (u == null) return;
            ResInviteUserList res = new ResInviteUserList();
            foreach (Player q in world.Players.Values)
            {
                if (q.UnionId > 0) continue;
                res.UserItemInfoList.Add(new InviteUserItemInfo
                {
                    userId = q.UserId, userName = q.Name, prestigeValue = q.Prestige.value, starId = q.StarId, point = World.PointOf(q), isInvited = u.Invited.Contains(q),
                });
            }
            Send(res);
        }

        void On(ReqInviteUserIntoUnion req)
        {
            Union u = world.UnionOf(player);
            if (u == null) return;
            Player q;
            if (!world.Players.TryGetValue(req.userId, out q)) q = world.PlayerNamed(req.userName);
            if (q == null) { Refuse(20023); return; }
            if (q.UnionId > 0) { Refuse(20019); return; }
            if (!u.Invited.Contains(q)) u.Invited.Add(q);
            UnionInviteMeNotice notice = new UnionInviteMeNotice { type = DataHandleType.add };
            notice.unionList.Add(InviteItem(u));
            Push(q, notice);
            On(new ReqInviteUserList());
        }

        void On(ReqUserAgreeUnion req)
        {
            Player p = player;
            Union u;
            if (p == null || !world.Unions.TryGetValue(req.unionId, out u) || !u.Invited.Contains(p)) return;
            u.Invited.Remove(p);
            UnionInviteMeNotice notice = new UnionInviteMeNotice { type = DataHandleType.remove };
            notice.unionList.Add(InviteItem(u));
            Send(notice);
            if (!req.isAgree) return;
            if (p.UnionId > 0) { Refuse(20019); return; }
            world.Join(u, p, UnionJobType.loser);
            PushMyUnion(p);
        }

        void On(ReqUnionInfo req)
        {
            Union u;
            world.Unions.TryGetValue(req.unionId, out u);
            Send(new ResUnionInfo { unionInfo = DetailOf(u) });
        }

        void On(ReqUnionLog req)
        {
            Union u;
            ResUnionLog res = new ResUnionLog();
            if (world.Unions.TryGetValue(req.unionId, out u)) res.log.AddRange(u.Log);
            Send(res);
        }

        void On(ReqModifyUnionNotice req)
        {
            Union u = world.UnionOf(player);
            if (u == null) return;
            u.Notice = req.notice ?? string.Empty;
            Send(new ResUnionInfo { unionInfo = DetailOf(u) });
        }

        void On(ReqUnionDonate req)
        {
            Player p = player;
            Union u = world.UnionOf(p);
            if (u == null) return;
            p.Produce(Now());
            if (req.steel < 0 || req.crystal < 0 || req.h2 < 0 || req.water < 0 || req.steel + req.crystal + req.h2 + req.water <= 0
                || req.steel > p.Steel || req.crystal > p.Crystal || req.h2 > p.H || req.water > p.Water)
            {
                Refuse(10387);
                return;
            }
            p.Steel -= req.steel;
            p.Crystal -= req.crystal;
            p.H -= req.h2;
            p.Water -= req.water;
            int exp = (req.steel + req.crystal + req.h2 + req.water) / 100;
            u.Exp += exp;
            p.ContributionAll += exp;
            p.ContributionWeek += exp;
            Dictionary<int, t_unionBean> levels = Tables.Map<t_unionBean>();
            while (levels.ContainsKey(u.Level + 1) && u.Exp >= levels[u.Level].exp) u.Level++;
            u.AddLog(World.LogDonated, p.Name, exp.ToString());
            On(new ReqSyncData());
            Send(new ResUnionDonate { level = u.Level, expTotal = u.Exp });
        }

        void On(ReqUnionMemberList req)
        {
            Union u = world.UnionOf(player);
            ResUnionMemberList res = new ResUnionMemberList();
            if (u != null)
            {
                foreach (Player m in u.Members)
                {
                    TerritoryInfo led = world.TerritoriesOf(u).Find(t => t.leaderId == m.UserId);
                    res.MemberList.Add(new UnionMemberInfo
                    {
                        userId = m.UserId, job = u.JobOf(m), nextLeaderId = u.NextLeaderId, userName = m.Name, prestigeValue = m.Prestige.value,
                        contributionAll = m.ContributionAll, contributionWeek = m.ContributionWeek, isOnline = m.Online != null,
                        tileId = led == null ? 0 : led.tileId, kv = m.StarId, point = World.PointOf(m), retireTime = u.RetireTime,
                    });
                }
            }
            Send(res);
        }

        // The player in the asker's union the request names, or null.
        Player MemberOf(Union u, long userId)
        {
            return u == null ? null : u.Members.Find(m => m.UserId == userId);
        }

        void On(ReqKickoutUnion req)
        {
            Union u = world.UnionOf(player);
            Player q = MemberOf(u, req.userId);
            if (q == null || q == player) return;
            world.Leave(u, q);
            u.AddLog(World.LogKicked, q.Name);
            PushMyUnion(q);
            On(new ReqUnionMemberList());
        }

        void On(ReqAppoint req)
        {
            Union u = world.UnionOf(player);
            Player q = MemberOf(u, req.userId);
            if (q == null) return;
            u.Jobs[q.UserId] = req.job;
            u.AddLog(World.LogAppointed, q.Name, ((int)req.job).ToString());
            PushMyUnion(q);
            On(new ReqUnionMemberList());
        }

        void On(ReqAbdicate req)
        {
            Player p = player;
            Union u = world.UnionOf(p);
            Player q = MemberOf(u, req.userId);
            if (q == null || u.JobOf(p) != UnionJobType.leader) return;
            if (req.isCancel)
            {
                u.NextLeaderId = 0;
                u.RetireTime = 0;
            }
            else
            {
                long end = World.Now() + AbdicateMs;
                u.NextLeaderId = q.UserId;
                u.RetireTime = end;
                world.At(end, () =>
                {
                    if (u.NextLeaderId != q.UserId || u.RetireTime != end || !u.Members.Contains(p) || !u.Members.Contains(q)) return;
                    u.Jobs[p.UserId] = u.Jobs[q.UserId];
                    u.Jobs[q.UserId] = UnionJobType.leader;
                    u.NextLeaderId = 0;
                    u.RetireTime = 0;
                    PushMyUnion(p);
                    PushMyUnion(q);
                });
            }
            On(new ReqUnionMemberList());
        }

        void On(ReqPowerDetail req)
        {
            Player q;
            if (!world.Players.TryGetValue(req.userId, out q)) return;
            Union u = world.UnionOf(q);
            PowerDetailInfo info = new PowerDetailInfo { userId = q.UserId, userName = q.Name, unionName = string.Empty, userDse = q.PersonalDes, supUnionName = string.Empty, shengwang = q.Prestige.value, jobType = UnionJobType.loser };
            if (u != null)
            {
                info.unionId = u.Id;
                info.unionName = u.Name;
                info.jobType = u.JobOf(q);
                info.nextLeaderId = u.NextLeaderId;
                info.retireTime = u.RetireTime;
            }
            Send(new ResPowerDetail { info = info });
        }

        void On(ReqQuitUnion req)
        {
            Player p = player;
            Union u = world.UnionOf(p);
            if (u == null) return;
            world.Leave(u, p);
            p.UnionCdEnd = World.Now() + Tables.Any(World.QuitCooldown) * 1000L;
            u.AddLog(World.LogLeft, p.Name);
            PushMyUnion(p);
        }

        void On(ReqBreakUnion req)
        {
            Union u = world.UnionOf(player);
            if (u == null) return;
            foreach (Player m in u.Members.ToArray())
            {
                world.Leave(u, m);
                PushMyUnion(m);
            }
            foreach (Union other in world.Unions.Values) other.Relations.Remove(u.Id);
        }

        void On(ReqTerritory req)
        {
            Union u = world.UnionOf(player);
            ResTerritory res = new ResTerritory();
            if (u != null) res.territoryList.AddRange(world.TerritoriesOf(u));
            Send(res);
        }

        // the players this union holds (their OccupyUnion)
        void On(ReqOccupiedUser req)
        {
            Union u = world.UnionOf(player);
            ResOccupiedUser res = new ResOccupiedUser();
            foreach (Player q in world.Players.Values)
            {
                if (u != null && q.Occupier.unionId == u.Id) res.occupiedUserList.Add(new OccupiedUser { userName = q.Name, starId = q.StarId, point = World.PointOf(q) });
            }
            Send(res);
        }

        void On(ReqTerritoryWithTKYS req)
        {
            Union u = world.UnionOf(player);
            ResTerritoryWithTKYS res = new ResTerritoryWithTKYS();
            if (u != null) res.territoryList.AddRange(world.TerritoriesOf(u));
            Send(res);
        }

        void On(ReqAppointCityLeader req)
        {
            Union u = world.UnionOf(player);
            Player q = MemberOf(u, req.userId);
            if (q == null || !world.TerritoriesOf(u).Exists(t => t.tileId == req.tileId)) return;
            u.CityLeaders[req.tileId] = q.UserId;
        }

        void On(ReqRelationshipList req)
        {
            Union u;
            ResRelationshipList res = new ResRelationshipList();
            if (world.Unions.TryGetValue(req.unionId, out u))
            {
                foreach (KeyValuePair<long, UnionRelationType> r in u.Relations)
                {
                    Union o;
                    if (r.Value == UnionRelationType.peace || !world.Unions.TryGetValue(r.Key, out o)) continue;
                    res.infoList.Add(new RelationshipInfo { unionId = o.Id, unionName = o.Name, level = o.Level, member = o.MemberCount(), shengwang = o.Renown(), type = r.Value, starId = o.StarId });
                }
            }
            Send(res);
        }

        void On(ReqUnionWithName req)
        {
            Union u = world.UnionNamed(req.unionName);
            Send(new ResUnionWithName { unionId = u == null ? 0 : u.Id });
        }

        void On(ReqChangeRelationship req)
        {
            Union u = world.UnionOf(player);
            if (u == null || !world.Unions.ContainsKey(req.unionId) || req.unionId == u.Id) return;
            u.Relations[req.unionId] = req.type;
            foreach (Player m in u.Members) Push(m, new UnionRelationNotice { unionId = req.unionId, type = req.type });
        }

        void On(ReqDeclareWar req)
        {
            Union u = world.UnionOf(player);
            Union o;
            if (u == null || !world.Unions.TryGetValue(req.unionId, out o) || o == u) return;
            if (world.AtWar(u) || world.AtWar(o)) { Refuse(30120); return; }
            u.WarWith = o.Id;
            o.WarWith = u.Id;
            UnionWarNotice notice = WarNotice();
            foreach (Player m in u.Members) Push(m, notice);
            foreach (Player m in o.Members) Push(m, notice);
        }

        // the war the union has declared or has been declared on, where the client reads its state (unionWarStatus)
        static UnionWarNotice WarNotice()
        {
            return new UnionWarNotice { declareWar = new DeclareWar { isDeclareWar = true }, resType = UnionWarEnum.DeclareWarStart };
        }

        void On(ReqHandlerUnionMark req)
        {
            Player p = player;
            Union u = world.UnionOf(p);
            if (u == null || req.point == null) return;
            UnionMarkInfo mark = u.Marks.Find(m => m.starId == req.starId && m.point.x == req.point.x && m.point.y == req.point.y);
            if (req.isCancel)
            {
                if (mark == null) return;
                u.Marks.Remove(mark);
            }
            else
            {
                if (mark == null && u.Marks.Count >= Tables.Any(70)) { Refuse(20208); return; }
                if (mark != null) u.Marks.Remove(mark);
                mark = new UnionMarkInfo
                {
                    userName = p.Name, markName = req.markName ?? string.Empty, markDes = req.markDes ?? string.Empty,
                    point = req.point, starId = req.starId, markTime = World.Now(), type = u.JobOf(p),
                };
                u.Marks.Add(mark);
            }
            UnionMarkNotice notice = new UnionMarkNotice { info = mark, type = req.isCancel ? DataHandleType.remove : DataHandleType.add };
            foreach (Player m in u.Members) Push(m, notice);
        }
    }
}
