// Stand-in for the game's server: the star map's tile state (owners, element ids, durability) and what stands on it.
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Player
    {
        public readonly List<MapMark> Marks = new List<MapMark>();
        public readonly List<MarchEvent> Marches = new List<MarchEvent>();
        public readonly List<MapBuildEvent> MapBuilds = new List<MapBuildEvent>();
        public long MoveCityCdEnd;
    }

    public partial class World
    {
        public const int StarWidth = 110;               // each planet a band of the world map this wide (worldmap.json)
        public const int MarchSecondsPerTile = 2;       // the stand-in's march pace (no table names one)
        public const int MoveCityCdSeconds = 3600;
        public readonly Dictionary<long, MarchHandleType> MarchHandles = new Dictionary<long, MarchHandleType>();    // what each march was sent to do
        public readonly Dictionary<long, string> BuildNames = new Dictionary<long, string>();    // the name each map building gets
        int nextMarkId = 1;

        public int NextMarkId()
        {
            return nextMarkId++;
        }

        int nextTroopId = 1;

        public int NextTroopId()
        {
            return nextTroopId++;
        }

        public int NextCityId()
        {
            return nextCityId++;
        }

        public static int Distance(Point a, Point b)
        {
            return System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y));
        }

        /// <summary>The player's land: the cities and the resource tiles held.</summary>
        public VLimit Land(Player p)
        {
            int n = p.Cities.Count;
            foreach (MapTileInfo t in Tiles.Values)
            {
                if (t.playerId == p.UserId && t.elementType < 110000) n++;
            }
            return new VLimit { value = n, limit = 100 };
        }

        /// <summary>
        /// A march reaching a guarded tile that it attacks (occupy / fight): whether the attacker takes it.
        /// </summary>
        public bool Fight(Player attacker, MarchEvent march, MapTileInfo tile)
        {
            return Battle(attacker, march, tile);
        }

        // hero states the client reads a troop's state from (HeroStatusType)
        public const int StatusWait = 0, StatusDepart = 3, StatusNotInTroop = 5, StatusGarrison = 6, StatusGoBack = 7;

        /// <summary>Every hero of the troop gets this state; the notice the client takes hero changes from.</summary>
        public static HeroDataNotice SetStatus(Player p, int troopId, int status)
        {
            HeroDataNotice notice = new HeroDataNotice { type = DataHandleType.modify };
            Troop troop = p.Troops.Find(t => t.uId == troopId);
            if (troop == null) return notice;
            foreach (Hero hero in p.Heroes)
            {
                if (!troop.HeroIdList.Contains(hero.uId)) continue;
                hero.statusList.Clear();
                hero.statusList.Add(new HeroStatus { heroStatus = status });
                notice.hero.Add(hero);
            }
            return notice;
        }

        public void SetTile(MapTileInfo tile)
        {
            Tiles[TileKey(tile.starId, tile.coord.x, tile.coord.y)] = tile;
        }

        public static System.Tuple<int, int, int> TileKey(int starId, int x, int y)
        {
            return System.Tuple.Create(starId, x, y);
        }

        public static MapTileInfo NewTile(int starId, int x, int y, int element)
        {
            MapTileInfo tile = new MapTileInfo();
            tile.starId = starId;
            tile.coord = new Point { x = x, y = y, starId = starId };
            tile.elementType = element;
            tile.durability = Durability(element);
            tile.buildingName = string.Empty;
            return tile;
        }

        public Player Owner(MapTileInfo tile)
        {
            Player p;
            return Players.TryGetValue(tile.playerId, out p) ? p : null;
        }
    }
}
