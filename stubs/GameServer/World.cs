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
        public int Token = 100, Blue, SkillExp, Forces, OldMaxForces, BuyDecreeRemainCount = 5;
        public Message.VLimit Prestige = new Message.VLimit { value = 0, limit = 10000 };
        public Message.VLimit Decree = new Message.VLimit { value = 50, limit = 100 };
        public long DecreeRecoveTime, NewbieBuffDeadline, LastSync;
        public string PersonalDes = string.Empty;
        // what each resource has gathered short of a whole unit since the last sync
        readonly double[] gathered = new double[4];
        public List<Message.City> Cities = new List<Message.City>();
        public List<Message.Hero> Heroes = new List<Message.Hero>();
        public List<Message.Troop> Troops = new List<Message.Troop>();
        public HashSet<string> UsedCdKeys = new HashSet<string>();
        public Account Account;

        public Session Online
        {
            get { return Account == null ? null : Account.Online; }
        }

        /// <summary>The sum of an effect (t_building buff1/buff2) over the buildings of one city, or of all.</summary>
        public int Effect(int effect, Message.City only = null)
        {
            int sum = 0;
            foreach (Message.City city in Cities)
            {
                if (only != null && city != only) continue;
                foreach (Message.Building b in city.buildingList)
                {
                    Data.Beans.t_buildingBean row;
                    if (!Tables.Map<Data.Beans.t_buildingBean>().TryGetValue(b.cId, out row)) continue;
                    if (row.buff1 == effect) sum += row.value1;
                    if (row.buff2 == effect) sum += row.value2;
                }
            }
            return sum;
        }

        // t_building effects (make_tables.py names them)
        public const int Warehouse = 1, SteelRise = 2, CrystalRise = 3, HRise = 4, WaterRise = 5, TroopsCount = 6,
            Cost = 7, DraftQueue = 8, ReserveLimit = 9, CityDurability = 10, CenterDurability = 11,
            DefenseTroops = 12, TaxBase = 13, ViewField = 14, Forward = 15;

        /// <summary>Adds each resource's rise (per hour) for the time since the last sync, up to the warehouse.</summary>
        public void Produce(long now)
        {
            double hours = LastSync == 0 ? 0 : (now - LastSync) / 3600000.0;
            LastSync = now;
            int cap = Effect(Warehouse);
            Steel = Gather(0, Steel, SteelRise, hours, cap);
            Crystal = Gather(1, Crystal, CrystalRise, hours, cap);
            H = Gather(2, H, HRise, hours, cap);
            Water = Gather(3, Water, WaterRise, hours, cap);
        }

        int Gather(int i, int value, int rise, double hours, int cap)
        {
            if (value >= cap) return value;
            gathered[i] += Effect(rise) * hours;
            int whole = (int)gathered[i];
            gathered[i] -= whole;
            return Math.Min(cap, value + whole);
        }

        /// <summary>The decree with the points recovered since decreeRecoveTime (one per t_anything 21 seconds).</summary>
        public Message.VLimit DecreeNow(long now)
        {
            long unit = Tables.Any(21) * 1000L;
            if (Decree.value >= Decree.limit || unit <= 0)
            {
                DecreeRecoveTime = now;
            }
            else
            {
                long add = (now - DecreeRecoveTime) / unit;
                Decree.value = (int)Math.Min(Decree.limit, Decree.value + add);
                DecreeRecoveTime += add * unit;
            }
            return Decree;
        }

        /// <summary>The whole resource record, as the client copies it.</summary>
        public Message.resourseNotice Resources()
        {
            return new Message.resourseNotice
            {
                coin = Coin, token = Token, steel = Steel, H = H, water = Water, crystal = Crystal,
                steelRise = Effect(SteelRise), HRise = Effect(HRise), crystalRise = Effect(CrystalRise),
                waterRise = Effect(WaterRise), resourceLimit = Effect(Warehouse), blue = Blue,
            };
        }

        /// <summary>The whole role record, as the client copies it; its land is the world's count of the tiles held.</summary>
        public Message.BasicRoleDataNotice RoleData(World world)
        {
            // the forces are the prestige kept (its tiles won, its rewards), the highest forces stay
            Forces = Prestige.value;
            OldMaxForces = Math.Max(OldMaxForces, Forces);
            return new Message.BasicRoleDataNotice
            {
                decree_limit = DecreeNow(World.Now()), forces = Forces, prestige = Prestige,
                land = world.Land(this), skillExp = SkillExp,
                decreeRecoveTime = DecreeRecoveTime, buyDecreeRemainCount = BuyDecreeRemainCount,
                oldMaxForces = OldMaxForces,
            };
        }

        /// <summary>A city's buff, computed from its buildings.</summary>
        public Message.CityBuff CityBuff(Message.City city)
        {
            return new Message.CityBuff
            {
                cityId = city.uId, cost = Effect(Cost, city), troopsCount = Effect(TroopsCount, city),
                draftQueue = Effect(DraftQueue, city), taxBase = Effect(TaxBase, city),
                forward = Effect(Forward, city), cityDurability = Effect(CityDurability, city),
                centerDurability = Effect(CenterDurability, city), defenseTroops = Effect(DefenseTroops, city),
                reserveLimit = Effect(ReserveLimit, city), viewField = Effect(ViewField, city),
            };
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
        public const int CommandCenter = 600;
        public const int CityCentreElement = 120000, CityRingElement = 120002, NatureElement = 100001, SubBaseElement = 130000;
        public const int ArmySlots = 5;
        public const int NewbieBuffDays = 3;

        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly Dictionary<long, Player> Players = new Dictionary<long, Player>();
        long nextUserId = 10001;
        int nextCityId = 1;
        readonly List<KeyValuePair<long, Action>> timers = new List<KeyValuePair<long, Action>>();

        /// <summary>Every tile that is not untouched nature, by (star, x, y).</summary>
        public readonly Dictionary<Tuple<int, int, int>, Message.MapTileInfo> Tiles = new Dictionary<Tuple<int, int, int>, Message.MapTileInfo>();

        /// <summary>The tile at a place: its state, or untouched nature or NPC city.</summary>
        public Message.MapTileInfo Tile(int starId, int x, int y)
        {
            Message.MapTileInfo tile;
            if (!Tiles.TryGetValue(TileKey(starId, x, y), out tile)) return NewTile(starId, x, y, NpcCityAt(starId, x, y) != null ? NpcCityElement : NatureElement);
            Player owner = Owner(tile);
            if (owner != null)
            {
                // the owner's union and the union occupying the owner, as they are now
                tile.unionId = owner.UnionId;
                tile.supUnionId = owner.Occupier.unionId;
            }
            return tile;
        }

        /// <summary>A full tile's durability: its t_guard row's.</summary>
        public static Message.VLimit Durability(int element)
        {
            Data.Beans.t_guardBean row;
            int full = Tables.Map<Data.Beans.t_guardBean>().TryGetValue(element, out row) ? row.durability : 0;
            return new Message.VLimit { value = full, limit = full };
        }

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
            city.coord = new Message.Point { x = (starId - 1) * StarWidth + 10 + (born % 20) * 5, y = 10 + (born / 20) * 5, starId = starId };
            AddBuildings(city);
            // the city's centre tile and the ring of tiles around it
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    Message.MapTileInfo tile = NewTile(starId, city.coord.x + dx, city.coord.y + dy,
                        dx == 0 && dy == 0 ? CityCentreElement : CityRingElement);
                    tile.buildingName = name;
                    tile.playerId = p.UserId;
                    SetTile(tile);
                }
            }
            for (int slot = 0; slot < ArmySlots; slot++)
            {
                city.armyList.Add(new Message.Army { uid = slot, troopid = -1 });
            }
            p.LastSync = p.DecreeRecoveTime = Now();
            p.NewbieBuffDeadline = p.LastSync + NewbieBuffDays * Day;
            p.Cities.Add(city);
            StartSoldiersAndHeroes(p);
            Players[p.UserId] = p;
            return p;
        }

        /// <summary>A new city's buildings, one of each type: the Command Center at level 1, the others at level 0 (cId = type * 100 + level).</summary>
        public static void AddBuildings(Message.City city)
        {
            foreach (int cId in Tables.Map<Data.Beans.t_buildingBean>().Keys)
            {
                if (cId % 100 == (cId / 100 == CommandCenter ? 1 : 0)) city.buildingList.Add(new Message.Building { cId = cId });
            }
        }
    }
}
