// Stand-in for the game's server: the star map (tile details, the satellite map), marches, map marks, map buildings.
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Session
    {
        void On(ReqTiledDetailInfo req)
        {
            MapTileInfo tile = world.Tile(req.starId, req.point.x, req.point.y);
            ResTiledDetailInfo res = new ResTiledDetailInfo();
            res.durable = tile.durability;
            Player owner = world.Owner(tile);
            if (owner != null)
            {
                res.userId = owner.UserId;
                res.userName = owner.Name;
            }
            Send(res);
        }

        // The satellite map: owners of NPC cities and the union members' cities (no NPC cities are held here).
        void On(ReqMoonMap req)
        {
            Send(new ResMoonMap());
        }
    }
}
