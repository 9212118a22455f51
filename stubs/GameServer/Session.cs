// Stand-in for the game's server: one connected client and the answers to its requests.
using System;
using System.IO;
using System.Reflection;
using Message;

namespace GameServer
{
    public partial class Session
    {
        readonly World world;
        readonly Stream stream;
        Account account;

        public Session(World world, Stream stream)
        {
            this.world = world;
            this.stream = stream;
        }

        Player player
        {
            get { return account == null ? null : account.Player; }
        }

        void Send(object msg)
        {
            Console.WriteLine("  -> " + msg.GetType().Name);
            Wire.Write(stream, msg);
        }

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        // The session that the player is online on, for pushes (null while offline).
        public static void Push(Player p, object msg)
        {
            Session s = p == null ? null : p.Online;
            if (s == null) return;
            try { s.Send(msg); } catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }

        // Each request goes to the On overload taking its type (in this file or in the other Session.*.cs parts);
        // a request with none is one the client waits no answer for (ReqSelectStar, ReqCheckNetwork, ReqCancelQueue).
        public void Handle(object req)
        {
            Console.WriteLine("<- " + req.GetType().Name);
            MethodInfo m = typeof(Session).GetMethod("On", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { req.GetType() }, null);
            if (m == null) return;
            try { m.Invoke(this, new[] { req }); }
            catch (TargetInvocationException e) { Console.WriteLine("error in " + req.GetType().Name + ": " + e.InnerException); }
        }

        // A refusal: a CommonNotice with a language id.
        void Refuse(int languageId)
        {
            Send(new CommonNotice { languageId = languageId });
        }

        public void Closed()
        {
            if (account != null && account.Online == this) account.Online = null;
        }

        void On(ReqLogin req)
        {
            // without an SDK account the client is a guest, known by its device
            string uid = !string.IsNullOrEmpty(req.SDKuid) ? req.SDKuid : !string.IsNullOrEmpty(req.deviceId) ? req.deviceId : req.LoginKey ?? string.Empty;
            account = world.Login(uid);
            if (account.Online != null && account.Online != this)
            {
                // the same account logged in elsewhere: the older client is pushed out
                try { account.Online.Send(new ResForceQuitGame()); } catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }
            account.Online = this;
            Send(new ResLogin { res = 0 });
        }

        void On(ReqCheckPlayerExist req)
        {
            ResCheckPlayerExist res = new ResCheckPlayerExist();
            res.userName = player == null ? string.Empty : player.Name;
            res.stars.AddRange(world.Stars());
            Send(res);
        }

        void On(ReqCreatePlayer req)
        {
            int result = 0;
            if (account == null || player != null) result = 1;
            else if (string.IsNullOrEmpty(req.userName)) result = 4;
            else if (NameRule(req.userName) != 0) result = NameRule(req.userName);
            else if (world.NameTaken(req.userName)) result = 7;
            else if (req.starId < 1 || req.starId > World.StarCount || world.BornOn(req.starId) >= World.BornLimit) result = 12;
            if (result == 0)
            {
                account.Player = world.Create(req.userName, req.starId);
                account.Player.Account = account;
            }
            Send(new ResCreatePlayer { res = result });
        }

        void On(ReqPlayerInfo req)
        {
            ResPlayerInfo res = new ResPlayerInfo();
            Player p = player;
            res.curTime = Now();
            res.myUnion = new MyUnion();
            res.prestige = new VLimit();
            res.land = new VLimit();
            res.decree_limit = new VLimit();
            res.occupyUnion = new OccupyUnion();
            res.personalDes = string.Empty;
            res.roleBuffNotice = new RoleBuff();
            res.switchBuffNotice = new SwitchBuff();
            res.taxViewInfoNotice = new TaxViewInfo();
            res.chronicleVariableNotice = new ChronicleVariable();
            res.autoFjStatusNotice = new AutoFjStatus();
            if (p == null)
            {
                res.res = 1;
                res.userName = string.Empty;
                Send(res);
                return;
            }
            res.res = 0;
            res.userId = p.UserId;
            res.userName = p.Name;
            res.sessionToken = p.SessionToken;
            p.Produce(Now());
            resourseNotice r = p.Resources();
            res.steel = r.steel;
            res.H = r.H;
            res.water = r.water;
            res.crystal = r.crystal;
            res.coin = r.coin;
            res.token = r.token;
            res.blue = r.blue;
            res.warehouse = r.resourceLimit;
            res.steelRise = r.steelRise;
            res.HRise = r.HRise;
            res.waterRise = r.waterRise;
            res.crystalRise = r.crystalRise;
            BasicRoleDataNotice role = p.RoleData(world);
            res.land = role.land;
            res.prestige = role.prestige;
            res.forces = role.forces;
            res.oldMaxForces = role.oldMaxForces;
            res.skillExp = role.skillExp;
            res.decree_limit = role.decree_limit;
            res.decreeRecoveTime = role.decreeRecoveTime;
            res.buyDecreeRemainCount = role.buyDecreeRemainCount;
            res.newbieBuffDeadline = p.NewbieBuffDeadline;
            res.personalDes = p.PersonalDes;
            res.pushNotiflist.AddRange(p.PushNotifList());
            CityInfo(p, res);
            res.cityList.AddRange(p.Cities);
            res.heroList.AddRange(p.Heroes);
            res.troopList.AddRange(p.Troops);
            res.soldierDataList.AddRange(p.Soldiers);
            res.skillInfoList.AddRange(p.Skills);
            res.chronicleVariableNotice.heroCountLimit = p.HeroCountLimit;
            res.switchBuffNotice.recruitBatch = true;
            res.autoFjStatusNotice = p.AutoFj;
            res.myUnion = world.MyUnionOf(p);
            Send(res);
            ResCityBuff buff = new ResCityBuff();
            foreach (City city in p.Cities) buff.cityBuff.Add(p.CityBuff(city));
            Send(buff);
            SendActivitiesAtLogin();
            SendLoginNotices(p);
            SendBuildEvents(p);
            SendSoldierAreaState(p);
            SendMapState(p);
            SendWarReportInfo(p);
            UnionAfterLogin(p);
            SendChatMailTaskState();
        }

        void On(ReqReconnect req)
        {
            Player p;
            ResReconnect res = new ResReconnect();
            res.curTime = Now();
            if (world.Players.TryGetValue(req.roleId, out p) && p.SessionToken == req.token)
            {
                foreach (Account a in world.Accounts.Values)
                {
                    if (a.Player == p) account = a;
                }
                account.Online = this;
                p.SessionToken = Guid.NewGuid().ToString("N");
                res.res = 0;
                res.sessionToken = p.SessionToken;
            }
            else
            {
                res.res = 1;
                res.sessionToken = string.Empty;
            }
            Send(res);
            if (res.res == 0) SendChatMailTaskState();
        }

        void On(ReqSyncData req)
        {
            Player p = player;
            if (p == null) return;
            p.Produce(Now());
            ResSyncData res = new ResSyncData();
            res.curTime = 0;    // int field: 0 keeps the client's clock (it only applies values > 0)
            res.steel = p.Steel;
            res.H = p.H;
            res.water = p.Water;
            res.crystal = p.Crystal;
            res.leadership = p.Prestige.value;      // the client sets its prestige from this
            Send(res);
        }

        void On(ReqChangeLanguuageType req)
        {
            if (player != null) player.Language = req.type;
        }

        void On(ReqMapRefresh req)
        {
            ResMapRefresh res = new ResMapRefresh();
            Point a = req.rectPoint.leftTop, b = req.rectPoint.rightBottom;
            for (int x = Math.Min(a.x, b.x); x <= Math.Max(a.x, b.x); x++)
            {
                for (int y = Math.Min(a.y, b.y); y <= Math.Max(a.y, b.y); y++)
                {
                    res.mapList.Add(world.Tile(req.starId, x, y));
                }
            }
            Send(res);
        }
    }
}
