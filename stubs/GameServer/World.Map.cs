// Stand-in for the game's server: the star map's tile state (owners, element ids, durability) and what stands on it.
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class World
    {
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
