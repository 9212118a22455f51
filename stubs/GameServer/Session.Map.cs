// Stand-in for the game's server: the star map (tile details, the satellite map), marches, map marks, map buildings,
// giving up tiles and moving the city.
using System.Collections.Generic;
using Data.Beans;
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
                Union union = world.UnionOf(owner);
                if (union != null)
                {
                    res.unionName = union.Name;
                    res.unionPrestige = union.Renown();
                }
            }
            Send(res);
        }

        // The satellite map: the unions holding NPC cities and the other union members' main cities.
        void On(ReqMoonMap req)
        {
            ResMoonMap res = new ResMoonMap();
            foreach (t_npcCityInfoBean city in Tables.Map<t_npcCityInfoBean>().Values)
            {
                MapTileInfo tile = world.Tile(int.Parse(city.starId), city.coordX, city.coordY);
                if (tile.unionId > 0) res.NPCBelongInfoList.Add(new NPCBelongInfo { CId = city.t_id, unionId = tile.unionId });
            }
            Union union = player == null ? null : world.UnionOf(player);
            if (union != null)
            {
                foreach (Player m in union.Members)
                {
                    if (m == player) continue;
                    City main = m.Cities.Find(c => c.elementType == World.MainCityElement);
                    if (main != null) res.unionMemPosList.Add(main.coord);
                }
            }
            Send(res);
        }

        /// <summary>After login: the player's marks, marches and map buildings, which the client loads only from these notices.</summary>
        void SendMapState(Player p)
        {
            MapMarkNotice marks = new MapMarkNotice { type = DataHandleType.add };
            marks.markList.AddRange(p.Marks);
            Send(marks);
            if (p.Marches.Count > 0)
            {
                MarchEventNotice marches = new MarchEventNotice();
                marches.eventList.AddRange(p.Marches);
                Send(marches);
            }
            if (p.MapBuilds.Count > 0)
            {
                MapBuildNotice builds = new MapBuildNotice();
                builds.eventList.AddRange(p.MapBuilds);
                Send(builds);
            }
        }

        // ---------------------------------------------------------------- map marks
        void On(ReqMapMark req)
        {
            Player p = player;
            if (p == null || req.markInfo == null) return;
            MapMark mark = p.Marks.Find(m => m.uId == req.markInfo.uId);
            if (req.handleType == DataHandleType.add)
            {
                mark = req.markInfo;
                mark.uId = world.NextMarkId();
                p.Marks.Add(mark);
            }
            else if (mark == null)
            {
                return;
            }
            else if (req.handleType == DataHandleType.modify)
            {
                mark.name = req.markInfo.name;
            }
            else
            {
                p.Marks.Remove(mark);
            }
            MapMarkNotice notice = new MapMarkNotice { type = req.handleType };
            notice.markList.Add(mark);
            Send(notice);
        }

        // ---------------------------------------------------------------- marches
        void On(ReqMarchEvent req)
        {
            Player p = player;
            if (p == null) return;
            long now = World.Now();
            if (req.type == MarchHandleType.mapRetreat || req.type == MarchHandleType.mapComplete)
            {
                MarchEvent evt = p.Marches.Find(e => e.uId == req.eventId);
                if (evt == null) return;
                if (req.type == MarchHandleType.mapComplete)
                {
                    evt.endTime = now;      // the march ends now
                    world.At(now, () => MarchEnd(world, p, evt.uId, now));
                    return;
                }
                // back home: as long as the way out took so far (from a tile it stays on: the whole way)
                long back = evt.type == MarchEvtType.evtGoOut ? now - evt.startTime : (long)World.Distance(evt.startPoint, evt.endPoint) * World.MarchSecondsPerTile * 1000;
                GoBack(world, p, evt, req.startPoint, req.endPoint, back);
                return;
            }
            Troop troop = p.Troops.Find(t => t.uId == req.troopId);
            if (troop == null || p.Marches.Exists(e => e.troopId == req.troopId)) return;
            MarchEvent march = new MarchEvent();
            march.uId = world.NextEventId();
            march.type = MarchEvtType.evtGoOut;
            march.troopId = req.troopId;
            march.userId = p.UserId;
            march.userName = p.Name;
            march.starId = req.starId;
            march.startPoint = req.startPoint;
            march.endPoint = req.endPoint;
            march.startTime = now;
            march.endTime = now + (long)System.Math.Max(1, World.Distance(req.startPoint, req.endPoint)) * World.MarchSecondsPerTile * 1000;
            march.filedType = EnumFieldType.warnField;
            world.MarchHandles[march.uId] = req.type;
            p.Marches.Add(march);
            Send(World.SetStatus(p, march.troopId, World.StatusDepart));
            SendMarch(p, march);
            long end = march.endTime;
            world.At(end, () => MarchEnd(world, p, march.uId, end));
        }

        static void SendMarch(Player p, MarchEvent evt)
        {
            MarchEventNotice notice = new MarchEventNotice();
            notice.eventList.Add(evt);
            Push(p, notice);
        }

        /// <summary>A march's end time: on the way out it arrives and does what it was sent for; on the way back it is over.</summary>
        static void MarchEnd(World world, Player p, long uId, long endTime)
        {
            MarchEvent evt = p.Marches.Find(e => e.uId == uId);
            if (evt == null || evt.endTime != endTime) return;     // retreated or sped up meanwhile
            if (evt.type != MarchEvtType.evtGoOut)
            {
                evt.type = MarchEvtType.eveOver;
                p.Marches.Remove(evt);
                world.MarchHandles.Remove(uId);
                Push(p, World.SetStatus(p, evt.troopId, World.StatusWait));
                SendMarch(p, evt);
                return;
            }
            MarchHandleType handle;
            world.MarchHandles.TryGetValue(uId, out handle);
            MapTileInfo tile = world.Tile(evt.starId, evt.endPoint.x, evt.endPoint.y);
            if ((handle == MarchHandleType.mapExpedition || handle == MarchHandleType.mapFight) && tile.playerId != p.UserId
                && world.Fight(p, evt, tile) && handle == MarchHandleType.mapExpedition)
            {
                Player old = world.Owner(tile);
                if (old != null && World.IsMainCity(tile.elementType))
                {
                    // a main city is not taken: its owner comes under the winner's union
                    world.Occupy(old, p);
                    GoBack(world, p, evt, evt.endPoint, evt.startPoint, evt.endTime - evt.startTime);
                    return;
                }
                MapTileInfo taken = World.NewTile(tile.starId, tile.coord.x, tile.coord.y, tile.elementType);
                taken.playerId = p.UserId;
                taken.unionId = p.UnionId;
                world.SetTile(taken);
                MapTiledNotice changed = new MapTiledNotice();
                changed.tiledInfoList.Add(taken);
                foreach (Player online in world.Players.Values) Push(online, changed);
                // the prestige the tile's guard row gives its taker
                t_guardBean guard;
                if (Tables.Map<t_guardBean>().TryGetValue(tile.elementType, out guard))
                    p.Prestige.value = System.Math.Min(p.Prestige.limit, p.Prestige.value + guard.prestige);
                Push(p, p.RoleData(world));
                Push(p, new tiledChangeNotice { land = world.Land(p), forces = p.Forces, oldMaxForces = p.OldMaxForces });
                if (old != null) Push(old, new tiledChangeNotice { land = world.Land(old), forces = old.Forces, oldMaxForces = old.OldMaxForces });
            }
            if (handle == MarchHandleType.mapDefend || handle == MarchHandleType.mapDispatch)
            {
                // garrisoned: it stays on the tile until called back
                evt.type = MarchEvtType.evtQuartere;
                Push(p, World.SetStatus(p, evt.troopId, World.StatusGarrison));
                SendMarch(p, evt);
                return;
            }
            GoBack(world, p, evt, evt.endPoint, evt.startPoint, evt.endTime - evt.startTime);
        }

        static void GoBack(World world, Player p, MarchEvent evt, Point from, Point home, long duration)
        {
            long now = World.Now();
            evt.type = MarchEvtType.evtGoBack;
            evt.startPoint = from;
            evt.endPoint = home;
            evt.startTime = now;
            evt.endTime = now + System.Math.Max(1000, duration);
            Push(p, World.SetStatus(p, evt.troopId, World.StatusGoBack));
            SendMarch(p, evt);
            long end = evt.endTime;
            world.At(end, () => MarchEnd(world, p, evt.uId, end));
        }
    
        // ---------------------------------------------------------------- troops: heroes into squads
        void On(ReqHeroShangzhen req)
        {
            Player p = player;
            if (p == null) return;
            City city = p.Cities.Find(c => c.uId == req.cityId);
            Army army = city == null ? null : city.armyList.Find(a => a.uid == req.armyId);
            Hero hero = p.Heroes.Find(h => h.uId == req.heroId);
            if (army == null || hero == null)
            {
                Send(new ResHeroShangzhen { res = 1 });
                return;
            }
            ResHeroShangzhen res = new ResHeroShangzhen();
            Troop from = p.Troops.Find(t => t.HeroIdList.Contains(hero.uId));
            int fromPosition = hero.position;
            // the target troop is found before the hero leaves: a troop that she empties is gone from the list then
            Troop to = p.Troops.Find(t => t.uId == army.troopid);
            if (from != null) LeaveTroop(p, from, hero, res);
            if (req.flag)
            {
                if (to == null)
                {
                    to = new Troop { uId = world.NextTroopId(), cityId = city.uId, curCityId = city.uId };
                    army.troopid = to.uId;
                    p.Troops.Add(to);
                }
                // a hero already at that place swaps to the place the dropped one came from
                Hero there = p.Heroes.Find(h => to.HeroIdList.Contains(h.uId) && h.position == req.squadId);
                if (there != null)
                {
                    LeaveTroop(p, to, there, res);
                    if (from != null) JoinTroop(p, from, there, fromPosition, res);
                }
                JoinTroop(p, to, hero, req.squadId, res);
            }
            foreach (City c in p.Cities)
            {
                foreach (Army a in c.armyList)
                {
                    if (a.troopid != -1 && !p.Troops.Exists(t => t.uId == a.troopid)) a.troopid = -1;
                }
                CityArmy ca = new CityArmy { cityId = c.uId };
                ca.armyList.AddRange(c.armyList);
                res.cityArmyList.Add(ca);
            }
            res.res = 0;
            Send(res);
        }

        static void LeaveTroop(Player p, Troop troop, Hero hero, ResHeroShangzhen res)
        {
            troop.HeroIdList.Remove(hero.uId);
            hero.troopId = 0;
            hero.position = 0;
            hero.statusList.Clear();
            hero.statusList.Add(new HeroStatus { heroStatus = World.StatusNotInTroop });
            if (troop.HeroIdList.Count == 0) p.Troops.Remove(troop);
            else if (!res.troopList.Contains(troop)) res.troopList.Add(troop);
            if (!res.heroList.Contains(hero)) res.heroList.Add(hero);
        }

        // (a troop that emptied on the way is kept, as the hero joins it again)
        static void JoinTroop(Player p, Troop troop, Hero hero, int position, ResHeroShangzhen res)
        {
            if (!p.Troops.Contains(troop)) p.Troops.Add(troop);
            troop.HeroIdList.Add(hero.uId);
            hero.troopId = troop.uId;
            hero.position = position;
            hero.statusList.Clear();
            hero.statusList.Add(new HeroStatus { heroStatus = World.StatusWait });
            if (!res.troopList.Contains(troop)) res.troopList.Add(troop);
            if (!res.heroList.Contains(hero)) res.heroList.Add(hero);
        }

        // ---------------------------------------------------------------- map buildings and giving up tiles
        void On(ReqBuildCommand req)
        {
            Player p = player;
            if (p == null) return;
            long now = World.Now();
            MapBuildEvent evt = p.MapBuilds.Find(e => e.uId == req.eventId && req.eventId != 0);
            switch (req.type)
            {
                case MapBuildHandleType.handlecancel:
                    if (evt == null) return;
                    p.MapBuilds.Remove(evt);
                    evt.type = MapBuildEvtType.end;
                    SendBuild(p, evt);
                    return;
                case MapBuildHandleType.handleComplete:
                    if (evt == null) return;
                    evt.endTime = now;
                    world.At(now, () => MapBuildEnd(world, p, evt.uId, now));
                    return;
            }
            MapTileInfo tile = world.Tile(req.starId, req.point.x, req.point.y);
            if (tile.playerId != p.UserId || p.MapBuilds.Exists(e => e.starId == req.starId && e.point.x == req.point.x && e.point.y == req.point.y)) return;
            MapBuildEvtType type = req.type == MapBuildHandleType.handleupgrade ? MapBuildEvtType.upgrade
                : req.type == MapBuildHandleType.handledismantle ? MapBuildEvtType.dismantle : MapBuildEvtType.build;
            long seconds = 0;
            if (type != MapBuildEvtType.dismantle)
            {
                t_buildBean bean;
                if (!Tables.Map<t_buildBean>().TryGetValue(req.buildCId, out bean)) return;
                if (p.Steel < bean.titanium || p.Crystal < bean.crystal || p.H < bean.H2 || p.Water < bean.water)
                {
                    Refuse(10355);
                    return;
                }
                p.Steel -= bean.titanium;
                p.Crystal -= bean.crystal;
                p.H -= bean.H2;
                p.Water -= bean.water;
                seconds = bean.time;
            }
            else
            {
                t_buildBean bean;
                seconds = Tables.Map<t_buildBean>().TryGetValue(tile.elementType, out bean) ? bean.time : 0;
            }
            City city = p.Cities.Find(c => c.starId == req.starId && c.coord.x == req.point.x && c.coord.y == req.point.y);
            MapBuildEvent build = new MapBuildEvent();
            build.uId = world.NextEventId();
            build.type = type;
            build.starId = req.starId;
            build.point = req.point;
            build.elementType = type == MapBuildEvtType.dismantle ? tile.elementType : req.buildCId;
            build.startTime = now;
            build.endTime = now + seconds * 1000;
            build.userId = p.UserId;
            build.cityId = city == null ? 0 : city.uId;
            build.filedType = EnumFieldType.warnField;
            world.BuildNames[build.uId] = req.name;
            p.MapBuilds.Add(build);
            SendBuild(p, build);
            long end = build.endTime;
            world.At(end, () => MapBuildEnd(world, p, build.uId, end));
        }

        void On(ReqFangQiTiled req)
        {
            Player p = player;
            if (p == null) return;
            if (req.isCancel)
            {
                MapBuildEvent evt = p.MapBuilds.Find(e => e.uId == req.eventId && e.type == MapBuildEvtType.giveUp);
                if (evt == null) return;
                p.MapBuilds.Remove(evt);
                evt.type = MapBuildEvtType.end;
                SendBuild(p, evt);
                return;
            }
            MapTileInfo tile = world.Tile(req.starId, req.point.x, req.point.y);
            if (tile.playerId != p.UserId || !world.Tiles.ContainsKey(World.TileKey(req.starId, req.point.x, req.point.y))) return;
            t_guardBean guard;
            long seconds = Tables.Map<t_guardBean>().TryGetValue(tile.elementType, out guard) ? guard.time : 0;
            long now = World.Now();
            MapBuildEvent giveUp = new MapBuildEvent();
            giveUp.uId = world.NextEventId();
            giveUp.type = MapBuildEvtType.giveUp;
            giveUp.starId = req.starId;
            giveUp.point = req.point;
            giveUp.elementType = tile.elementType;
            giveUp.startTime = now;
            giveUp.endTime = now + seconds * 1000;
            giveUp.userId = p.UserId;
            giveUp.filedType = EnumFieldType.warnField;
            p.MapBuilds.Add(giveUp);
            SendBuild(p, giveUp);
            long end = giveUp.endTime;
            world.At(end, () => MapBuildEnd(world, p, giveUp.uId, end));
        }

        static void SendBuild(Player p, MapBuildEvent evt)
        {
            MapBuildNotice notice = new MapBuildNotice();
            notice.eventList.Add(evt);
            Push(p, notice);
        }

        static void SendTile(World world, MapTileInfo tile)
        {
            MapTiledNotice notice = new MapTiledNotice();
            notice.tiledInfoList.Add(tile);
            foreach (Player online in world.Players.Values) Push(online, notice);
        }

        /// <summary>A map building's end time: the tile gets the new building (a city), loses it, or is given up.</summary>
        static void MapBuildEnd(World world, Player p, long uId, long endTime)
        {
            MapBuildEvent evt = p.MapBuilds.Find(e => e.uId == uId);
            if (evt == null || evt.endTime != endTime) return;
            p.MapBuilds.Remove(evt);
            MapTileInfo tile = world.Tile(evt.starId, evt.point.x, evt.point.y);
            City city = p.Cities.Find(c => c.starId == evt.starId && c.coord.x == evt.point.x && c.coord.y == evt.point.y);
            string name;
            world.BuildNames.TryGetValue(uId, out name);
            world.BuildNames.Remove(uId);
            MapTileInfo changed;
            if (evt.type == MapBuildEvtType.giveUp)
            {
                world.Tiles.Remove(World.TileKey(evt.starId, evt.point.x, evt.point.y));
                changed = world.Tile(evt.starId, evt.point.x, evt.point.y);
            }
            else
            {
                int element = evt.type == MapBuildEvtType.dismantle ? World.NatureElement : evt.elementType;
                changed = World.NewTile(evt.starId, evt.point.x, evt.point.y, element);
                changed.playerId = p.UserId;
                changed.unionId = p.UnionId;
                changed.buildingName = evt.type == MapBuildEvtType.dismantle ? string.Empty : !string.IsNullOrEmpty(name) ? name : city != null ? city.name : p.Name;
                world.SetTile(changed);
                if (evt.type != MapBuildEvtType.dismantle)
                {
                    DataHandleType how = DataHandleType.modify;
                    if (city == null)
                    {
                        city = new City { uId = world.NextCityId(), starId = evt.starId, coord = evt.point, name = changed.buildingName };
                        if (element == World.SubBaseElement) World.AddBuildings(city);
                        p.Cities.Add(city);
                        how = DataHandleType.add;
                    }
                    city.elementType = element;
                    t_buildBean bean;
                    city.level = Tables.Map<t_buildBean>().TryGetValue(element, out bean) ? bean.level : 1;
                    Push(p, new CityChangeNotice { cityId = city.uId, type = how, City = city });
                    ResCityBuff buff = new ResCityBuff();
                    buff.cityBuff.Add(p.CityBuff(city));
                    Push(p, buff);
                }
            }
            // a city given up or dismantled is gone with its tile
            if (city != null && (evt.type == MapBuildEvtType.giveUp || evt.type == MapBuildEvtType.dismantle))
            {
                p.Cities.Remove(city);
                Push(p, new CityChangeNotice { cityId = city.uId, type = DataHandleType.remove, City = city });
            }
            evt.type = MapBuildEvtType.end;
            SendBuild(p, evt);
            SendTile(world, changed);
            Push(p, new tiledChangeNotice { land = world.Land(p), forces = p.Forces, oldMaxForces = p.OldMaxForces });
        }

        // ---------------------------------------------------------------- moving the main city to a sub-base
        void On(ReqQianCheng req)
        {
            Player p = player;
            if (p == null) return;
            City main = p.Cities.Find(c => c.elementType == World.MainCityElement);
            City sub = p.Cities.Find(c => c.uId == req.cityId);
            long now = World.Now();
            if (main == null || sub == null || sub == main || p.MoveCityCdEnd > now)
            {
                Send(new ResQianCheng { res = 1 });
                return;
            }
            // the tokens the client asks for (t_anything 120)
            if (p.Token < Tables.Any(120))
            {
                Refuse(10229);
                return;
            }
            p.Spend(Tables.Any(120));
            Send(p.Resources());
            // the two swap places: the main city (its centre and ring) stands where the sub-base stood, the sub-base where the main city stood
            Point mainAt = main.coord, subAt = sub.coord;
            MapTileInfo subTile = world.Tile(sub.starId, subAt.x, subAt.y);
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++) world.Tiles.Remove(World.TileKey(main.starId, mainAt.x + dx, mainAt.y + dy));
            main.coord = subAt;
            sub.coord = mainAt;
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    MapTileInfo t = World.NewTile(main.starId, subAt.x + dx, subAt.y + dy, dx == 0 && dy == 0 ? World.CityCentreElement : World.CityRingElement);
                    t.playerId = p.UserId;
                    t.buildingName = main.name;
                    world.SetTile(t);
                }
            }
            MapTileInfo moved = World.NewTile(sub.starId, mainAt.x, mainAt.y, subTile.elementType);
            moved.playerId = p.UserId;
            moved.buildingName = subTile.buildingName;
            world.SetTile(moved);
            p.MoveCityCdEnd = now + World.MoveCityCdSeconds * 1000L;
            Send(new ResQianCheng { res = 0 });
            Send(new QianChengCDTimeNotice { endTime = p.MoveCityCdEnd });
            Send(new CityChangeNotice { cityId = main.uId, type = DataHandleType.modify, City = main });
            Send(new CityChangeNotice { cityId = sub.uId, type = DataHandleType.modify, City = sub });
            MapTiledNotice tiles = new MapTiledNotice();
            foreach (Point c in new[] { main.coord, sub.coord })
            {
                for (int dx = -1; dx <= 1; dx++)
                    for (int dy = -1; dy <= 1; dy++) tiles.tiledInfoList.Add(world.Tile(sub.starId, c.x + dx, c.y + dy));
            }
            foreach (Player online in world.Players.Values) Push(online, tiles);
        }
    }
}
