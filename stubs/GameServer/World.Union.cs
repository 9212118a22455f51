// Stand-in for the game's server: the unions (members and their jobs, applicants, invitations, log, notice, level
// and exp, relations, marks, territories) and each player's union and cool-down.
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Player
    {
        public long UnionId;
        public long UnionCdEnd;     // until when (ms) the player may not apply after quitting (MyUnion.cdRemainTime)
        public int ContributionAll, ContributionWeek;
    }

    public class Union
    {
        public long Id;
        public string Name;
        public int StarId;
        public int Level = 1;
        public int Exp;
        public string Notice = string.Empty;
        public readonly List<Player> Members = new List<Player>();
        public readonly Dictionary<long, UnionJobType> Jobs = new Dictionary<long, UnionJobType>();
        public long NextLeaderId;
        public long WarWith;    // the union this one has declared war on or has been declared on by, kept while both stand
        public long RetireTime;
        public readonly List<Player> Applicants = new List<Player>();
        public readonly List<Player> Invited = new List<Player>();
        public readonly List<UnionLog> Log = new List<UnionLog>();
        public readonly Dictionary<long, UnionRelationType> Relations = new Dictionary<long, UnionRelationType>();
        public readonly List<UnionMarkInfo> Marks = new List<UnionMarkInfo>();
        public readonly Dictionary<int, long> CityLeaders = new Dictionary<int, long>();     // t_npcCityInfo id -> member

        public Player Leader
        {
            get { return Members.Find(m => Jobs[m.UserId] == UnionJobType.leader); }
        }

        public UnionJobType JobOf(Player p)
        {
            return Jobs[p.UserId];
        }

        /// <summary>Members limit of the union's level (t_union UpperLimit).</summary>
        public VLimit MemberCount()
        {
            Data.Beans.t_unionBean row;
            int limit = Tables.Map<Data.Beans.t_unionBean>().TryGetValue(Level, out row) ? row.UpperLimit : 0;
            return new VLimit { value = Members.Count, limit = limit };
        }

        /// <summary>The union's renown: its members' prestige.</summary>
        public int Renown()
        {
            int sum = 0;
            foreach (Player m in Members) sum += m.Prestige.value;
            return sum;
        }

        /// <summary>A union has fallen when its leader is occupied (the union list's and info's isOccupied).</summary>
        public bool Occupied()
        {
            return Leader.Occupier.unionId > 0;
        }

        /// <summary>A log line: a language id and its parameters, "id|p1|p2".</summary>
        public void AddLog(int languageId, params string[] parms)
        {
            Log.Add(new UnionLog { time = World.Now(), word = languageId + (parms.Length > 0 ? "|" + string.Join("|", parms) : string.Empty) });
        }
    }

    public partial class World
    {
        // language ids of the union log lines
        public const int LogCreated = 19809001, LogJoined = 19809002, LogLeft = 19809003, LogKicked = 19809004,
            LogDonated = 19809005, LogAppointed = 19809006;
        public const int QuitCooldown = 72;     // t_anything: seconds after quitting before applying again


        public readonly Dictionary<long, Union> Unions = new Dictionary<long, Union>();
        long nextUnionId = 1;

        public Union UnionOf(Player p)
        {
            Union u;
            return p != null && Unions.TryGetValue(p.UnionId, out u) ? u : null;
        }

        /// <summary>Whether the union is in a war, with a union that still stands.</summary>
        public bool AtWar(Union u)
        {
            return u != null && u.WarWith != 0 && Unions.ContainsKey(u.WarWith);
        }

        public Union UnionNamed(string name)
        {
            foreach (Union u in Unions.Values)
            {
                if (u.Name == name) return u;
            }
            return null;
        }

        public Player PlayerNamed(string name)
        {
            foreach (Player p in Players.Values)
            {
                if (p.Name == name) return p;
            }
            return null;
        }

        public Union CreateUnion(Player leader, string name)
        {
            Union u = new Union { Id = nextUnionId++, Name = name, StarId = leader.StarId };
            Unions[u.Id] = u;
            Join(u, leader, UnionJobType.leader);
            u.Log.Clear();
            u.AddLog(LogCreated, leader.Name);
            return u;
        }

        public void Join(Union u, Player p, UnionJobType job)
        {
            u.Members.Add(p);
            u.Jobs[p.UserId] = job;
            u.Applicants.Remove(p);
            u.Invited.Remove(p);
            p.UnionId = u.Id;
            p.ContributionAll = p.ContributionWeek = 0;
            u.AddLog(LogJoined, p.Name);
        }

        /// <summary>The player leaves (quit, kicked, broken up); a union left without members is gone.</summary>
        public void Leave(Union u, Player p)
        {
            u.Members.Remove(p);
            u.Jobs.Remove(p.UserId);
            if (u.NextLeaderId == p.UserId) u.NextLeaderId = 0;
            p.UnionId = 0;
            if (u.Members.Count == 0) Unions.Remove(u.Id);
        }

        /// <summary>The player's union as the client keeps it (ResPlayerInfo.myUnion, ResCreatUnion).</summary>
        public MyUnion MyUnionOf(Player p)
        {
            MyUnion my = new MyUnion();
            my.unionName = string.Empty;
            my.cdRemainTime = p.UnionCdEnd;
            Union u = UnionOf(p);
            if (u == null) return my;
            my.unionId = u.Id;
            my.unionName = u.Name;
            my.unionJobType = u.JobOf(p);
            my.markInfoList.AddRange(u.Marks);
            foreach (KeyValuePair<long, UnionRelationType> r in u.Relations)
            {
                if (r.Value == UnionRelationType.good) my.friendUnionIdList.Add(r.Key);
                else if (r.Value == UnionRelationType.bad) my.badUnionIdList.Add(r.Key);
            }
            return my;
        }

        public const int UnionCity = 1;     // t_guard.occupyType of a union city (the client's OccupyType.UNION_CITY)
        public const int NpcCityElement = 150001;   // the map element the NPC cities of t_npcCityInfo stand as

        // the t_npcCityInfo rows by their place (star, x, y), read once: every tile asked for is looked up here
        static readonly System.Lazy<Dictionary<System.Tuple<int, int, int>, Data.Beans.t_npcCityInfoBean>> npcCities =
            new System.Lazy<Dictionary<System.Tuple<int, int, int>, Data.Beans.t_npcCityInfoBean>>(() =>
            {
                Dictionary<System.Tuple<int, int, int>, Data.Beans.t_npcCityInfoBean> map = new Dictionary<System.Tuple<int, int, int>, Data.Beans.t_npcCityInfoBean>();
                foreach (Data.Beans.t_npcCityInfoBean city in Tables.Map<Data.Beans.t_npcCityInfoBean>().Values)
                {
                    map[TileKey(int.Parse(city.starId), city.coordX, city.coordY)] = city;
                }
                return map;
            });

        /// <summary>The t_npcCityInfo row of the NPC city at a place, or null.</summary>
        public static Data.Beans.t_npcCityInfoBean NpcCityAt(int starId, int x, int y)
        {
            Data.Beans.t_npcCityInfoBean city;
            return npcCities.Value.TryGetValue(TileKey(starId, x, y), out city) ? city : null;
        }

        /// <summary>The union's cities: the tiles its members hold whose t_guard row is a union city's, each with the
        /// t_npcCityInfo row at its place and the leader appointed there.</summary>
        public List<TerritoryInfo> TerritoriesOf(Union u)
        {
            List<TerritoryInfo> list = new List<TerritoryInfo>();
            foreach (MapTileInfo tile in Tiles.Values)
            {
                Data.Beans.t_guardBean guard;
                Player owner;
                if (!Players.TryGetValue(tile.playerId, out owner) || owner.UnionId != u.Id
                    || !Tables.Map<Data.Beans.t_guardBean>().TryGetValue(tile.elementType, out guard) || guard.occupyType != UnionCity) continue;
                TerritoryInfo t = new TerritoryInfo { type = tile.elementType, starId = tile.starId, point = tile.coord, leaderName = string.Empty };
                Data.Beans.t_npcCityInfoBean city = NpcCityAt(tile.starId, tile.coord.x, tile.coord.y);
                if (city != null) t.tileId = city.t_id;
                long leaderId;
                Player leader;
                if (u.CityLeaders.TryGetValue(t.tileId, out leaderId) && Players.TryGetValue(leaderId, out leader) && leader.UnionId == u.Id)
                {
                    t.leaderId = leader.UserId;
                    t.leaderName = leader.Name;
                }
                list.Add(t);
            }
            return list;
        }

        /// <summary>The main city's place, where a player is shown in the union's lists.</summary>
        public static Point PointOf(Player p)
        {
            Message.City c = p.Cities.Count > 0 ? p.Cities[0] : null;
            return c != null && c.coord != null ? c.coord : new Point { starId = p.StarId };
        }
    }
}
