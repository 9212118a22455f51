// Stand-in for the game's server: the answers of the city and buildings area (building upgrades and their queue,
// resource output, tax, exchange, redeeming the occupied main city). Costs and times come from t_building.
using System;
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        void On(ReqUpgradeCityBuild req)
        {
            Player p = player;
            City city = p == null ? null : p.Cities.Find(c => c.uId == req.cityId);
            Building building = city == null ? null : p.BuildingOf(city, req.buildTechId);
            if (building == null) return;
            Dictionary<int, t_buildingBean> rows = Tables.Map<t_buildingBean>();
            CityBuildEvent open = p.BuildEvents.Find(e => e.cityId == city.uId && e.curCityBuildCId / 100 == building.cId / 100);
            long now = Now();
            p.Produce(now);
            if (req.type == CityBuildHandleType.cityBuildUpgrade)
            {
                t_buildingBean cur = rows[building.cId];
                t_buildingBean next;
                if (open != null) return;
                if (cur.level >= cur.levelCap || !rows.TryGetValue(building.cId + 1, out next))
                {
                    Refuse(10035);
                    return;
                }
                foreach (string id in (cur.unlockCondition ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Building need = p.BuildingOf(city, int.Parse(id));
                    if (need == null || need.cId < int.Parse(id))
                    {
                        Refuse(10034);
                        return;
                    }
                }
                int free = p.BuildEvents.FindAll(e => e.cityId == city.uId && e.isFreeQueue).Count;
                int paid = p.BuildEvents.FindAll(e => e.cityId == city.uId && !e.isFreeQueue).Count;
                int coin = 0;
                if (free >= Tables.Any(42))
                {
                    if (paid >= Tables.Any(43))
                    {
                        Refuse(10065);
                        return;
                    }
                    coin = Tables.Any(49 + paid);
                    if (coin > p.Coin)
                    {
                        Refuse(20056);
                        return;
                    }
                }
                if (p.Steel < next.titanium || p.Crystal < next.crystal || p.H < next.H2 || p.Water < next.water)
                {
                    Refuse(10032);
                    return;
                }
                p.Coin -= coin;
                p.Steel -= next.titanium;
                p.Crystal -= next.crystal;
                p.H -= next.H2;
                p.Water -= next.water;
                CityBuildEvent evt = new CityBuildEvent
                {
                    uId = world.NextEventId(), curCityBuildCId = building.cId, startTime = now,
                    endTime = now + next.time * 1000L, type = CityBuildEvtType.cityBuildupgrading, cityId = city.uId,
                    isFreeQueue = coin == 0,
                };
                p.BuildEvents.Add(evt);
                world.At(evt.endTime, () => { if (p.BuildEvents.Contains(evt)) FinishBuild(p, city, evt); });
                Send(p.Resources());
                CityBuildTechNotice notice = new CityBuildTechNotice();
                notice.eventList.Add(evt);
                Send(notice);
            }
            else if (req.type == CityBuildHandleType.cityBuildComplete && open != null)
            {
                // the client's price (ToolsEx.getUpgradeNeedMoney): a token for each minute left, begun
                long seconds = (open.endTime - now + 999) / 1000;
                int cost = seconds <= 0 ? 0 : (int)((seconds + 59) / 60);
                if (cost > p.Token)
                {
                    Refuse(10229);
                    return;
                }
                p.Spend(cost);
                Send(p.Resources());
                FinishBuild(p, city, open);
            }
            else if (req.type == CityBuildHandleType.cityBuildCancel && open != null)
            {
                // a share of the costs back (t_anything 44, in 1/10000)
                t_buildingBean next = rows[building.cId + 1];
                int share = Tables.Any(44);
                p.Steel += next.titanium * share / 10000;
                p.Crystal += next.crystal * share / 10000;
                p.H += next.H2 * share / 10000;
                p.Water += next.water * share / 10000;
                p.BuildEvents.Remove(open);
                Send(p.Resources());
                CityBuildTechNotice notice = new CityBuildTechNotice();
                notice.eventList.Add(new CityBuildEvent
                {
                    uId = open.uId, curCityBuildCId = building.cId, startTime = open.startTime, endTime = now,
                    type = CityBuildEvtType.cityBuildStop, cityId = city.uId, isFreeQueue = open.isFreeQueue,
                });
                Send(notice);
            }
        }

        /// <summary>The end of an upgrade: the building one level up, pushed with what it changes.</summary>
        static void FinishBuild(Player p, City city, CityBuildEvent evt)
        {
            p.BuildEvents.Remove(evt);
            p.Produce(World.Now());     // what the old level gathered, before the new rises
            Building building = p.BuildingOf(city, evt.curCityBuildCId);
            building.cId = evt.curCityBuildCId + 1;
            CityBuildTechNotice notice = new CityBuildTechNotice();
            notice.eventList.Add(new CityBuildEvent
            {
                uId = evt.uId, curCityBuildCId = building.cId, startTime = evt.startTime, endTime = World.Now(),
                type = CityBuildEvtType.cityBuildEnd, cityId = city.uId, isFreeQueue = evt.isFreeQueue,
            });
            Push(p, notice);
            Push(p, p.Resources());
            ResCityBuff buff = new ResCityBuff { type = DataHandleType.modify };
            buff.cityBuff.Add(p.CityBuff(city));
            Push(p, buff);
        }

        /// <summary>The city area's part of the player info.</summary>
        static void CityInfo(Player p, ResPlayerInfo res)
        {
            res.taxViewInfoNotice = p.TaxView(Now());
            res.roleBuffNotice = p.RoleBuff;
            res.BuyResourceNotice = p.BuyResNum;
            res.occupyUnion = p.Occupier;
            res.redeemDeadline = p.RedeemDeadline;
        }

        /// <summary>The open building events again, after login.</summary>
        void SendBuildEvents(Player p)
        {
            if (p.BuildEvents.Count == 0) return;
            CityBuildTechNotice notice = new CityBuildTechNotice();
            notice.eventList.AddRange(p.BuildEvents);
            Send(notice);
        }

        void On(ReqResourceBonus req)
        {
            Player p = player;
            if (p == null) return;
            // territory: the land tiles held; union: the union's cities; city: those of them the player leads
            int[] territory = new int[4], union = new int[4], city = new int[4];
            foreach (MapTileInfo tile in world.Tiles.Values)
            {
                if (tile.playerId == p.UserId && tile.elementType < 110000) Output(tile.elementType, territory);
            }
            Union u = world.UnionOf(p);
            if (u != null)
            {
                foreach (TerritoryInfo t in world.TerritoriesOf(u))
                {
                    Output(t.type, union);
                    if (t.leaderId == p.UserId) Output(t.type, city);
                }
            }
            Send(new ResResourceBonus
            {
                BuildingProSteel = p.Effect(Player.SteelRise), BuildingProCrystal = p.Effect(Player.CrystalRise),
                BuildingProH = p.Effect(Player.HRise), BuildingProWater = p.Effect(Player.WaterRise),
                TerritoryProSteel = territory[0], TerritoryProCrystal = territory[1], TerritoryProH = territory[2], TerritoryProWater = territory[3],
                UnionProSteel = union[0], UnionProCrystal = union[1], UnionProH = union[2], UnionProWater = union[3],
                CityProSteel = city[0], CityProCrystal = city[1], CityProH = city[2], CityProWater = city[3],
            });
        }

        /// <summary>A tile's output an hour, as its tile menu shows it (t_output all "resource+amount;...", resource 1 to
        /// 4: steel, crystal, H, water), added to into.</summary>
        static void Output(int element, int[] into)
        {
            t_outputBean row;
            if (!Tables.Map<t_outputBean>().TryGetValue(element, out row) || string.IsNullOrEmpty(row.all)) return;
            foreach (string item in row.all.Split(';'))
            {
                string[] part = item.Split('+');
                into[int.Parse(part[0]) - 1] += int.Parse(part[1]);
            }
        }

        void On(ReqTax req)
        {
            Player p = player;
            if (p == null) return;
            // tax opens with the main city's Barracks (602) at level 1
            City main = p.Cities.Find(c => c.elementType == World.MainCityElement);
            Building barracks = main == null ? null : p.BuildingOf(main, 60200);
            if (barracks == null || barracks.cId % 100 < 1)
            {
                Refuse(19801188);
                return;
            }
            long now = Now();
            TaxViewInfo view = p.TaxView(now);
            bool free = p.Taxes.Count == 0 || (p.Taxes.Count < 3 && now - p.LastTaxTime >= 7200000L);
            if (p.Taxes.Count >= 6)
            {
                Refuse(10203);
                return;
            }
            if (!free && p.Token < Tables.Any(116))
            {
                Refuse(10229);
                return;
            }
            if (!free) p.Spend(Tables.Any(116));
            TaxInfo tax = new TaxInfo { taxNum = view.curTaxCityNum + view.curTaxNPCNum, taxTime = now };
            p.Taxes.Add(tax);
            p.LastTaxTime = now;
            p.Coin += tax.taxNum;
            Send(new TaxNotice { taxViewInfo = p.TaxView(now) });
            Send(p.Resources());
        }

        void On(ReqExchange req)
        {
            Player p = player;
            if (p == null) return;
            p.Produce(Now());
            // the client's rate: what one unit spent buys, in tenths; with tokens 100 units a token
            int rate = Tables.Any(119) / 10 + p.RoleBuff.exchange / 10;
            int spent = 0, bought = 0;
            foreach (ExchangeData d in req.dataList)
            {
                if (d.num <= 0 || d.type == req.type) return;
                spent += req.type == EnumResourceType.token ? (d.num + 99) / 100 : d.num * 10 / rate;
                bought += d.num;
            }
            if (spent > Amount(p, req.type))
            {
                Refuse(req.type == EnumResourceType.token ? 10229 : 10032);
                return;
            }
            if (req.type == EnumResourceType.token && p.BuyResNum + bought > p.Effect(Player.Warehouse))
            {
                Refuse(10231);
                return;
            }
            Add(p, req.type, -spent);
            foreach (ExchangeData d in req.dataList) Add(p, d.type, d.num);
            Send(p.Resources());
            if (req.type == EnumResourceType.token)
            {
                p.BuyResNum += bought;
                Send(new BuyResourceNotice { num = p.BuyResNum });
            }
            Send(new ResExchange());
        }

        static int Amount(Player p, EnumResourceType type)
        {
            switch (type)
            {
                case EnumResourceType.steel: return p.Steel;
                case EnumResourceType.crystal: return p.Crystal;
                case EnumResourceType.H: return p.H;
                case EnumResourceType.water: return p.Water;
                case EnumResourceType.token: return p.Token;
            }
            return 0;
        }

        static void Add(Player p, EnumResourceType type, int num)
        {
            switch (type)
            {
                case EnumResourceType.steel: p.Steel += num; break;
                case EnumResourceType.crystal: p.Crystal += num; break;
                case EnumResourceType.H: p.H += num; break;
                case EnumResourceType.water: p.Water += num; break;
                case EnumResourceType.token: p.Token += num; break;
            }
        }

        void On(ReqShuhui req)
        {
            Player p = player;
            if (p == null || p.Occupier.unionId <= 0) return;
            p.Produce(Now());
            // before the deadline the city is bought back with resources, after it for free
            if (req.type == (int)EnumShuhuiType.resource || Now() < p.RedeemDeadline)
            {
                int total = 0;
                foreach (ExchangeData d in req.dataList) total += d.num;
                if (total < (long)p.Effect(Player.Warehouse) * Tables.Any(90) / 10000)
                {
                    Refuse(19801095);
                    return;
                }
                foreach (ExchangeData d in req.dataList)
                {
                    if (d.num > Amount(p, d.type))
                    {
                        Refuse(10032);
                        return;
                    }
                }
                foreach (ExchangeData d in req.dataList) Add(p, d.type, -d.num);
            }
            p.Occupier = new OccupyUnion();
            Send(p.Resources());
            Send(new OccupyUnionNotice { occupyUnion = p.Occupier, redeemDeadline = p.RedeemDeadline });
        }
    }
}
