// Stand-in for the game's server: chat, mail, the black list, tasks and the chronicle.
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        // t_anything rows of the chat channels: lines a day on the planet (301) and union (302) channel, -1 for
        // no limit; seconds between two lines (303)
        const int ChatCountPerDay = 300, ChatCooldown = 303;
        // the welcome mail's text (t_language) and props (t_Reward)
        const int WelcomeText = 19804010, WelcomeReward = 900;

        // What the client keeps of chat, mail, the black list and tasks, sent after the player info and a reconnect.
        void SendChatMailTaskState()
        {
            Player p = player;
            if (p == null) return;
            ChannelInfoNotice channels = new ChannelInfoNotice { type = DataHandleType.add };
            channels.list.Add(Channel(p, ChannelType.sys));
            channels.list.Add(Channel(p, ChannelType.star));
            if (p.UnionId > 0) channels.list.Add(Channel(p, ChannelType.union));
            else p.Channels.Remove(ChannelType.union);
            Send(channels);
            if (p.Tasks == null)
            {
                // a new player's welcome mail, with the props of its reward row
                MailInfo welcome = NewMail(EnumMailType.system, WelcomeText + "|" + p.Name, string.Empty, p.Name, 0);
                welcome.items.AddRange(Props(Tables.Map<t_RewardBean>()[WelcomeReward].reward));
                welcome.isGet = welcome.items.Count == 0;
                p.Mails.Add(welcome);
            }
            MailNotice mails = new MailNotice { type = DataHandleType.add };
            mails.mailInfoList.AddRange(p.Mails);
            Send(mails);
            BlackListNotice black = new BlackListNotice { type = DataHandleType.add };
            foreach (Player b in p.Blocked.Values) black.blackList.Add(Simple(b));
            Send(black);
            if (p.Tasks == null)
            {
                p.Tasks = new Dictionary<int, TaskInfo>();
                foreach (t_taskBean t in Tables.Map<t_taskBean>().Values)
                {
                    if (t.predecessors1 == 0 && t.unlock == 0) p.Tasks[t.t_id] = new TaskInfo { taskId = t.t_id };
                }
            }
            UpdateTasks(p);
            TaskNotice tasks = new TaskNotice { type = DataHandleType.add };
            tasks.TaskList.AddRange(p.Tasks.Values);
            Send(tasks);
            Watch(p, this);
            Send(new RewardCountNotice { rewardCount = ChronicleRewardCount(p) });
        }

        // ---------------------------------------------------------------- chat
        ChannelInfo Channel(Player p, ChannelType type)
        {
            ChannelInfo info;
            if (!p.Channels.TryGetValue(type, out info))
            {
                info = new ChannelInfo { type = type, remainCount = type == ChannelType.sys ? -1 : Tables.Any(ChatCountPerDay + (int)type) };
                p.Channels[type] = info;
            }
            if (info.recoverTime > 0 && info.recoverTime <= World.Now())
            {
                // a new day: the day's lines again
                info.remainCount = Tables.Any(ChatCountPerDay + (int)type);
                info.recoverTime = 0;
            }
            return info;
        }

        void On(ReqSendChatData req)
        {
            Player p = player;
            ChannelInfo info;
            if (p == null || !p.Channels.ContainsKey(req.channelType) || req.channelType == ChannelType.sys) return;
            info = Channel(p, req.channelType);
            long now = World.Now();
            if (info.remainCount == 0)
            {
                Refuse(20190);
                return;
            }
            if (info.cdTime > now)
            {
                Refuse(20191);
                return;
            }
            if (info.remainCount > 0)
            {
                info.remainCount--;
                if (info.recoverTime == 0) info.recoverTime = (now / World.Day + 1) * World.Day;
            }
            info.cdTime = now + Tables.Any(ChatCooldown) * 1000L;
            ChannelInfoNotice changed = new ChannelInfoNotice { type = DataHandleType.modify };
            changed.list.Add(info);
            Send(changed);

            ChatItemData item = new ChatItemData();
            item.time = now;
            item.channelType = req.channelType;
            item.type = req.type;
            item.userId = p.UserId;
            item.userName = p.Name;
            item.starId = p.StarId;
            item.unionName = world.UnionOf(p) != null ? world.UnionOf(p).Name : string.Empty;
            item.jobType = world.UnionOf(p) != null ? world.UnionOf(p).JobOf(p) : item.jobType;
            item.reportIdstr = req.reportIdstr ?? string.Empty;
            if (req.type == ChatContetnType.VOICE) item.voiceData = req.voiceData;
            else item.wordDate = req.wordDate;
            ChatDataNotice notice = new ChatDataNotice { type = DataHandleType.add };
            notice.list.Add(item);
            foreach (Player o in world.Players.Values)
            {
                bool inChannel = req.channelType == ChannelType.union ? o.UnionId == p.UnionId : o.StarId == p.StarId;
                if (inChannel && o.Channels.ContainsKey(req.channelType)) Push(o, notice);
            }
        }

        // ---------------------------------------------------------------- mail
        MailInfo NewMail(EnumMailType type, string content, string sender, string receiver, long senderId)
        {
            MailInfo m = new MailInfo();
            m.uId = world.NextMailId();
            m.type = type;
            m.mailTime = World.Now();
            m.mailContent = content;
            m.SName = sender;
            m.CName = receiver;
            m.userId = senderId;
            m.isGet = true;
            return m;
        }

        MailInfo MailOf(Player p, long mailId)
        {
            return p == null ? null : p.Mails.Find(m => m.uId == mailId);
        }

        void On(ReqViewMail req)
        {
            MailInfo m = MailOf(player, req.mailId);
            if (m == null) return;
            m.isRead = true;
            MailNotice notice = new MailNotice { type = DataHandleType.modify };
            notice.mailInfoList.Add(m);
            Send(notice);
        }

        void On(ReqMailGetAward req)
        {
            MailInfo m = MailOf(player, req.mailId);
            if (m == null || m.isGet) return;
            m.isGet = true;
            m.isRead = true;
            GiveAward(m.items);
            MailNotice notice = new MailNotice { type = DataHandleType.modify };
            notice.mailInfoList.Add(m);
            Send(notice);
        }

        void On(ReqSendMail req)
        {
            Player p = player;
            if (p == null) return;
            Union union = req.unionId > 0 ? world.UnionOf(p) : null;
            Player to = req.unionId > 0 ? null : world.PlayerNamed(req.userName);
            List<Player> receivers = union != null && union.Id == req.unionId ? union.Members.FindAll(m => m != p) : new List<Player>();
            int res = 0;
            if (req.unionId > 0 && (union == null || union.Id != req.unionId)) res = 20189;     // not in that union
            else if (req.unionId <= 0 && to == null) res = 19804011;   // no such player
            else if (to == p) res = 19804012;                         // not to oneself
            Send(new ResSendMail { res = res });
            if (res != 0) return;
            if (to != null) receivers.Add(to);
            MailInfo copy = NewMail(EnumMailType.send, req.content, p.Name, to != null ? to.Name : string.Empty, p.UserId);
            p.Mails.Add(copy);
            MailNotice mine = new MailNotice { type = DataHandleType.add };
            mine.mailInfoList.Add(copy);
            Send(mine);
            foreach (Player r in receivers)
            {
                MailInfo received = NewMail(union != null ? EnumMailType.group : EnumMailType.receive, req.content, p.Name, r.Name, p.UserId);
                r.Mails.Add(received);
                MailNotice theirs = new MailNotice { type = DataHandleType.add };
                theirs.mailInfoList.Add(received);
                Push(r, theirs);
            }
        }

        // ---------------------------------------------------------------- black list
        UserSimpleData Simple(Player p)
        {
            Union u = world.UnionOf(p);
            return new UserSimpleData { userId = p.UserId, userName = p.Name, userUnion = u != null ? u.Name : string.Empty };
        }

        void On(ReqBlackList req)
        {
            Player p = player;
            Player other;
            if (p == null || !world.Players.TryGetValue(req.userId, out other) || other == p) return;
            if (req.type == DataHandleType.remove)
            {
                if (!p.Blocked.Remove(other.UserId)) return;
            }
            else
            {
                p.Blocked[other.UserId] = other;
            }
            BlackListNotice notice = new BlackListNotice { type = req.type == DataHandleType.remove ? DataHandleType.remove : DataHandleType.add };
            notice.blackList.Add(Simple(other));
            Send(notice);
        }

        // ---------------------------------------------------------------- rewards
        // Adds props to the player and tells the client: the award tips, then the new totals.
        void GiveAward(List<PropItemInfo> items)
        {
            GiveAward(world, player, items);
        }

        /// <summary>The award to a player, online or not (a fight's winner at a march's end).</summary>
        public static void GiveAward(World world, Player p, List<PropItemInfo> items)
        {
            int limit = p.Effect(Player.Warehouse);
            bool role = false;
            foreach (PropItemInfo item in items)
            {
                switch (item.id)
                {
                    case 1: p.Steel = Stored(p.Steel, item.num, limit); break;
                    case 2: p.Crystal = Stored(p.Crystal, item.num, limit); break;
                    case 3: p.H = Stored(p.H, item.num, limit); break;
                    case 4: p.Water = Stored(p.Water, item.num, limit); break;
                    case 5: p.Coin += item.num; break;
                    case 6: p.Token += item.num; break;
                    case 7: p.Prestige.value += item.num; role = true; break;
                    case 8: p.SkillExp += item.num; role = true; break;
                    case 13: p.Blue += item.num; break;
                }
            }
            RewardNotice reward = new RewardNotice();
            reward.awardList.AddRange(items);
            Push(p, reward);
            Push(p, p.Resources());
            if (role) Push(p, p.RoleData(world));
        }

        // a resource past the warehouse is lost
        static int Stored(int have, int add, int limit)
        {
            return Math.Max(have, Math.Min(have + add, limit));
        }

        public static List<PropItemInfo> Props(string list)
        {
            List<PropItemInfo> items = new List<PropItemInfo>();
            foreach (string part in list.Split(';'))
            {
                string[] idNum = part.Split('+');
                if (idNum.Length < 2) continue;
                items.Add(new PropItemInfo { id = int.Parse(idNum[0]), num = int.Parse(idNum[idNum.Length - 1]) });
            }
            return items;
        }

        // ---------------------------------------------------------------- tasks
        // Progress of each objective (building levels for type 1), and whether all are met. True when one changed.
        static bool UpdateTasks(Player p)
        {
            bool changed = false;
            foreach (TaskInfo info in p.Tasks.Values)
            {
                t_taskBean t = Tables.Map<t_taskBean>()[info.taskId];
                string[] targets = t.target.Split(';');
                List<int> rates = new List<int>();
                bool finished = true;
                foreach (string target in targets)
                {
                    int rate = 0, need = 1;
                    t_buildingBean goal;
                    if (t.type == 1 && Tables.Map<t_buildingBean>().TryGetValue(int.Parse(target), out goal))
                    {
                        need = goal.level;
                        foreach (City city in p.Cities)
                        {
                            if (city.elementType != World.MainCityElement) continue;
                            foreach (Building b in city.buildingList)
                            {
                                if (b.cId / 100 == goal.t_id / 100) rate = Math.Max(rate, b.cId % 100);
                            }
                        }
                    }
                    rates.Add(rate);
                    finished &= rate >= need;
                }
                if (finished != info.isFinished || !rates.SequenceEqual(info.rateList))
                {
                    info.isFinished = finished;
                    info.rateList.Clear();
                    info.rateList.AddRange(rates);
                    changed = true;
                }
            }
            return changed;
        }

        // While the player is online, a task whose condition comes true (an upgrade ends) is pushed as it happens,
        // and the union channel comes and goes with the union.
        void Watch(Player p, Session online)
        {
            world.At(World.Now() + 1000, () =>
            {
                if (p.Online != online) return;
                if (UpdateTasks(p))
                {
                    TaskNotice notice = new TaskNotice { type = DataHandleType.modify };
                    notice.TaskList.AddRange(p.Tasks.Values);
                    Push(p, notice);
                }
                if ((p.UnionId > 0) != p.Channels.ContainsKey(ChannelType.union))
                {
                    ChannelInfoNotice channel = new ChannelInfoNotice { type = p.UnionId > 0 ? DataHandleType.add : DataHandleType.remove };
                    channel.list.Add(Channel(p, ChannelType.union));
                    if (p.UnionId == 0) p.Channels.Remove(ChannelType.union);
                    Push(p, channel);
                }
                Watch(p, online);
            });
        }

        void On(ReqGetTaskReward req)
        {
            Player p = player;
            TaskInfo info;
            if (p == null || p.Tasks == null || !p.Tasks.TryGetValue(req.taskId, out info)) return;
            UpdateTasks(p);
            if (!info.isFinished) return;
            p.Tasks.Remove(info.taskId);
            p.TasksDone.Add(info.taskId);
            TaskNotice removed = new TaskNotice { type = DataHandleType.remove };
            removed.TaskList.Add(info);
            Send(removed);
            TaskNotice added = new TaskNotice { type = DataHandleType.add };
            foreach (t_taskBean t in Tables.Map<t_taskBean>().Values)
            {
                if ((t.predecessors1 == info.taskId || t.predecessors2 == info.taskId) && !p.TasksDone.Contains(t.t_id)
                    && (t.predecessors1 == 0 || p.TasksDone.Contains(t.predecessors1))
                    && (t.predecessors2 == 0 || p.TasksDone.Contains(t.predecessors2)))
                {
                    TaskInfo next = new TaskInfo { taskId = t.t_id };
                    p.Tasks[t.t_id] = next;
                    added.TaskList.Add(next);
                }
            }
            UpdateTasks(p);
            if (added.TaskList.Count > 0) Send(added);
            GiveAward(Props(Tables.Map<t_taskBean>()[info.taskId].taskReward));
        }
    
        // ---------------------------------------------------------------- chronicle
        // t_chronicle rows of category 1 are the galaxy's chapters, of category 2 each planet's; a chapter runs
        // from the world's start for its time (seconds), unlocked once its predecessor is reached; its rate is
        // the number of commanders in the galaxy (on the planet)
        GalaxyInfo Chapter(Player p, t_chronicleBean c)
        {
            GalaxyInfo g = new GalaxyInfo();
            g.baseInfo = ChronicleBase(c, 0);
            g.deadline = world.ChronicleStart + c.time * 1000L;
            g.isOver = World.Now() >= g.deadline;
            t_chronicleBean before;
            g.isUnlocked = c.predecessors == 0 || (Tables.Map<t_chronicleBean>().TryGetValue(c.predecessors, out before)
                && ChronicleBase(before, 0).isFinished);
            g.rewardPrivilege = true;
            g.isGetReward = p.ChroniclesClaimed.Contains(c.t_id);
            return g;
        }

        BaseInfo ChronicleBase(t_chronicleBean c, int starId)
        {
            BaseInfo b = new BaseInfo();
            b.cId = c.t_id;
            foreach (Player o in world.Players.Values)
            {
                if (starId == 0 || o.StarId == starId) b.rate++;
            }
            b.isProgressBar = true;
            b.isFinished = b.rate >= c.targetValue;
            if (b.isFinished)
            {
                long done;
                if (!world.ChronicleDone.TryGetValue(c.t_id * 100 + starId, out done)) world.ChronicleDone[c.t_id * 100 + starId] = done = World.Now();
                b.finishTime = done;
            }
            return b;
        }

        int ChronicleRewardCount(Player p)
        {
            int n = 0;
            foreach (t_chronicleBean c in Tables.Map<t_chronicleBean>().Values)
            {
                if (c.category != 1) continue;
                GalaxyInfo g = Chapter(p, c);
                if (g.isOver && g.baseInfo.isFinished && g.rewardPrivilege && !g.isGetReward) n++;
            }
            return n;
        }

        void SendChronicle()
        {
            ResCheckChronicle res = new ResCheckChronicle();
            foreach (t_chronicleBean c in Tables.Map<t_chronicleBean>().Values)
            {
                if (c.category == 1) res.galaxyInfo.Add(Chapter(player, c));
                if (c.category != 2) continue;
                foreach (t_starDesBean star in Tables.Map<t_starDesBean>().Values)
                {
                    res.starInfoList.Add(new PlanetInfo { starId = star.t_id, baseInfo = ChronicleBase(c, star.t_id) });
                }
            }
            Send(res);
        }

        void On(ReqCheckChronicle req)
        {
            if (player != null) SendChronicle();
        }

        void On(ReqRefreshOnTimeOver req)
        {
            if (player != null) SendChronicle();
        }

        void On(ReqGetChronicleReward req)
        {
            Player p = player;
            t_chronicleBean c;
            if (p == null || !Tables.Map<t_chronicleBean>().TryGetValue(req.cId, out c) || c.category != 1) return;
            GalaxyInfo g = Chapter(p, c);
            if (!g.isOver || !g.baseInfo.isFinished || !g.rewardPrivilege || g.isGetReward) return;
            p.ChroniclesClaimed.Add(c.t_id);
            List<PropItemInfo> items = new List<PropItemInfo>();
            foreach (string part in c.targetReward.Split(';'))
            {
                string[] kindIdNum = part.Split('+');     // 1+prop+count
                if (kindIdNum.Length == 3) items.Add(new PropItemInfo { id = int.Parse(kindIdNum[1]), num = int.Parse(kindIdNum[2]) });
            }
            GiveAward(items);
            Send(new RewardCountNotice { rewardCount = ChronicleRewardCount(p) });
            SendChronicle();
        }
}
}
