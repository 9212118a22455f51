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
        public const int MarchSecondsPerTile = 3;       // the stand-in's march pace (no table names one)
        public const int MoveCityCdSeconds = 3600;
        public readonly Dictionary<long, MarchHandleType> MarchHandles = new Dictionary<long, MarchHandleType>();    // what each march was sent to do
        public readonly Dictionary<long, string> BuildNames = new Dictionary<long, string>();    // the name each map building gets
        long nextMapEventId = 1;
        int nextMarkId = 1;

        public long NextMapEventId()
        {
            return nextMapEventId++;
        }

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

        /// <summary>The player's land: tiles held on the map besides the main city.</summary>
        public VLimit Land(Player p)
        {
            int n = 0;
            foreach (MapTileInfo t in Tiles.Values)
            {
                if (t.playerId == p.UserId) n++;
            }
            return new VLimit { value = n + 1, limit = 100 };
        }

        /// <summary>
        /// A march reaching a guarded tile that it attacks (occupy / fight): whether the attacker takes it.
        /// The battle itself is not played here; the attacker wins.
        /// </summary>
        public bool Fight(Player attacker, MarchEvent march, MapTileInfo tile)
        {
            return true;
        }

        public void SetTile(MapTileInfo tile)
        {
            Tiles[TileKey(tile.starId, tile.coord.x, tile.coord.y)] = tile;
        }

        public const int NatureResElement = 100001;     // untouched tiles: level-1 resource land
        public const int MainCityCentre = 120000;
        public const int MainCityRing = 120002;

        /// <summary>Tiles that are not plain nature (owned or built on), by TileKey; cities' tiles come from the cities.</summary>
        public readonly Dictionary<string, MapTileInfo> Tiles = new Dictionary<string, MapTileInfo>();

        public static string TileKey(int starId, int x, int y)
        {
            return starId + "_" + x + "_" + y;
        }

        /// <summary>The tile as the map shows it: a city's centre or ring, a changed tile, or nature resource land.</summary>
        public MapTileInfo Tile(int starId, int x, int y)
        {
            MapTileInfo tile;
            if (Tiles.TryGetValue(TileKey(starId, x, y), out tile)) return tile;
            foreach (Player p in Players.Values)
            {
                foreach (City c in p.Cities)
                {
                    if (c.starId != starId || c.elementType != MainCityElement) continue;
                    int dx = x - c.coord.x, dy = y - c.coord.y;
                    if (dx < -1 || dx > 1 || dy < -1 || dy > 1) continue;
                    tile = NewTile(starId, x, y, dx == 0 && dy == 0 ? MainCityCentre : MainCityRing);
                    tile.playerId = p.UserId;
                    tile.buildingName = c.name;
                    return tile;
                }
            }
            return NewTile(starId, x, y, NatureResElement);
        }

        public static MapTileInfo NewTile(int starId, int x, int y, int element)
        {
            MapTileInfo tile = new MapTileInfo();
            tile.starId = starId;
            tile.coord = new Point { x = x, y = y, starId = starId };
            tile.elementType = element;
            t_guardBean guard;
            int limit = Tables.Map<t_guardBean>().TryGetValue(element, out guard) ? guard.durability : 0;
            tile.durability = new VLimit { value = limit, limit = limit };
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
