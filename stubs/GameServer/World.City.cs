// Stand-in for the game's server: the state of the city and buildings area per player (open building events, the
// day's tax list, the occupation of the main city and the resources bought with tokens).
using System;
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Player
    {
        public readonly List<CityBuildEvent> BuildEvents = new List<CityBuildEvent>();
        public readonly List<TaxInfo> Taxes = new List<TaxInfo>();
        public long LastTaxTime;
        public int BuyResNum;
        public OccupyUnion Occupier = new OccupyUnion();
        public long RedeemDeadline;
        public RoleBuff RoleBuff = new RoleBuff { isUnlockExchange = 1 };

        /// <summary>The city's building of the same type as cId (cId = type * 100 + level).</summary>
        public Building BuildingOf(City city, int cId)
        {
            return city.buildingList.Find(b => b.cId / 100 == cId / 100);
        }

        /// <summary>The tax view as the client keeps it; the list is the day's (server time).</summary>
        public TaxViewInfo TaxView(long now)
        {
            Taxes.RemoveAll(t => t.taxTime / World.Day != now / World.Day);
            TaxViewInfo info = new TaxViewInfo { curTaxCityNum = Effect(TaxBase), LastTaxTime = LastTaxTime };
            info.taxInfoList.AddRange(Taxes);
            return info;
        }
    }

    public partial class World
    {
        long nextEventId = 1;
        public const int RedeemSeconds = 3600;     // how long an occupied player redeems with resources before it is free (no table names it)

        public static bool IsMainCity(int element)
        {
            return element >= CityCentreElement && element < SubBaseElement;
        }

        /// <summary>A union member's win at another player's main city: that player comes under the winner's union.</summary>
        public void Occupy(Player owner, Player winner)
        {
            Union u = UnionOf(winner);
            if (u == null || owner.UnionId == u.Id) return;
            owner.Occupier = new OccupyUnion { unionId = (int)u.Id, unionName = u.Name };
            owner.RedeemDeadline = Now() + RedeemSeconds * 1000L;
            Session.Push(owner, new OccupyUnionNotice { occupyUnion = owner.Occupier, redeemDeadline = owner.RedeemDeadline });
        }

        public long NextEventId()
        {
            return nextEventId++;
        }
    }
}
