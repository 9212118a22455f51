// Stand-in for the game's server: the small state it keeps per account and player.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public long UserId;
        public string Name;
        public int StarId;
        public string SessionToken;
        public string Language;
        public int Steel = 5000, H = 5000, Water = 5000, Crystal = 5000, Coin = 100;
        public List<Message.City> Cities = new List<Message.City>();
        public List<Message.Hero> Heroes = new List<Message.Hero>();
        public List<Message.Troop> Troops = new List<Message.Troop>();
        public HashSet<string> UsedCdKeys = new HashSet<string>();
        public Account Account;

        public Session Online
        {
            get { return Account == null ? null : Account.Online; }
        }
    }

    public class Account
    {
        public string Uid;
        public Player Player;
        public Session Online;
    }

    public partial class World
    {
        public const int StarCount = 3;
        public const int BornLimit = 1000;
        public const int MainCityElement = 120001;

        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly Dictionary<long, Player> Players = new Dictionary<long, Player>();
        long nextUserId = 10001;
        int nextCityId = 1;
        readonly List<KeyValuePair<long, Action>> timers = new List<KeyValuePair<long, Action>>();

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>What a timed action ends in runs at its end time (ms), under the world's lock.</summary>
        public void At(long time, Action action)
        {
            timers.Add(new KeyValuePair<long, Action>(time, action));
        }

        public void RunDue()
        {
            long now = Now();
            List<KeyValuePair<long, Action>> due = timers.FindAll(t => t.Key <= now);
            timers.RemoveAll(t => t.Key <= now);
            foreach (KeyValuePair<long, Action> t in due)
            {
                try { t.Value(); } catch (Exception e) { Console.WriteLine("timer: " + e); }
            }
        }

        public Account Login(string uid)
        {
            Account acc;
            if (!Accounts.TryGetValue(uid, out acc))
            {
                acc = new Account { Uid = uid };
                Accounts[uid] = acc;
            }
            return acc;
        }

        public bool NameTaken(string name)
        {
            foreach (Player p in Players.Values)
            {
                if (p.Name == name) return true;
            }
            return false;
        }

        public int BornOn(int starId)
        {
            int n = 0;
            foreach (Player p in Players.Values)
            {
                if (p.StarId == starId) n++;
            }
            return n;
        }

        public List<Message.StarInfo> Stars()
        {
            List<Message.StarInfo> stars = new List<Message.StarInfo>();
            for (int id = 1; id <= StarCount; id++)
            {
                Message.StarInfo s = new Message.StarInfo();
                s.starId = id;
                s.bronPointInfo = new Message.VLimit { value = BornOn(id), limit = BornLimit };
                s.status = 1;
                stars.Add(s);
            }
            return stars;
        }

        /// <summary>New player with a level-1 main city on the chosen star, at a free spot.</summary>
        public Player Create(string name, int starId)
        {
            Player p = new Player();
            p.UserId = nextUserId++;
            p.Name = name;
            p.StarId = starId;
            p.SessionToken = Guid.NewGuid().ToString("N");
            int born = BornOn(starId);
            Message.City city = new Message.City();
            city.uId = nextCityId++;
            city.name = name;
            city.level = 1;
            city.starId = starId;
            city.elementType = MainCityElement;
            city.coord = new Message.Point { x = 10 + (born % 20) * 5, y = 10 + (born / 20) * 5, starId = starId };
            p.Cities.Add(city);
            StartSoldiersAndHeroes(p);
            Players[p.UserId] = p;
            return p;
        }
    }
}
