// Stand-in for the game's server: soldiers (upgrade, tech), heroes (lock, recruit, break for skill exp) and the skill pool (research, decompose).
using System;
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        static readonly Random recruitRandom = new Random();

        static HeroDataNotice HeroesChanged(DataHandleType type, IEnumerable<Hero> heroes)
        {
            HeroDataNotice n = new HeroDataNotice { type = type };
            n.hero.AddRange(heroes);
            return n;
        }

        static SkillNotice SkillChanged(DataHandleType type, SkillInfo skill)
        {
            SkillNotice n = new SkillNotice { type = type };
            n.skill.Add(skill);
            return n;
        }

        // After the player info: the recruit bags, and the upgrades and drafts still running.
        void SendSoldierAreaState(Player p)
        {
            RecruitInfoNotice bags = new RecruitInfoNotice { type = DataHandleType.add };
            bags.recruitInfo.AddRange(p.RecruitBags);
            Send(bags);
            if (p.SoldierEvents.Count > 0)
            {
                SoldierEventNotice upgrades = new SoldierEventNotice();
                upgrades.eventList.AddRange(p.SoldierEvents.Values);
                Send(upgrades);
            }
            if (p.Drafts.Count > 0)
            {
                DraftNotice drafts = new DraftNotice();
                drafts.eventList.AddRange(p.Drafts.ConvertAll(d => d.Event));
                Send(drafts);
            }
        }

        // ---------------------------------------------------------------- soldiers

        void On(ReqUpgradeSoldier req)
        {
            Player p = player;
            SoldierData s = p == null ? null : p.SoldierOfType(req.soldierType);
            if (s == null) return;
            t_soldierBean bean = Tables.Map<t_soldierBean>()[s.soldierCid];
            SoldierEvent running;
            p.SoldierEvents.TryGetValue(s.soldierType, out running);
            if (req.type == SoldierEventHandleType.soldierUpgra)
            {
                if (running != null) return;
                if (p.Coin < bean.upgradeCash) { Refuse(20056); return; }
                if (p.Blue < bean.upgradeBlueprint) { Refuse(20282); return; }
                p.Coin -= bean.upgradeCash;
                p.Blue -= bean.upgradeBlueprint;
                p.Produce(World.Now());
                Send(p.Resources());
                SoldierEvent e = new SoldierEvent { uId = world.NextEventId(), type = SoldierEventHandleType.soldierUpgra, soldierData = s };
                e.startTime = World.Now();
                e.endTime = e.startTime + bean.upgradeTime * 1000L;
                p.SoldierEvents[s.soldierType] = e;
                SoldierEventNotice n = new SoldierEventNotice();
                n.eventList.Add(e);
                Send(n);
                world.At(e.endTime, () => EndSoldierUpgrade(p, e));
            }
            else if (req.type == SoldierEventHandleType.soldierCancel && running != null)
            {
                p.SoldierEvents.Remove(s.soldierType);
                p.Coin += bean.upgradeCash;
                p.Blue += bean.upgradeBlueprint;
                p.Produce(World.Now());
                Send(p.Resources());
                SoldierEventNotice n = new SoldierEventNotice();
                n.eventList.Add(new SoldierEvent { uId = running.uId, type = SoldierEventHandleType.soldierCancel, soldierData = s });
                Send(n);
            }
        }

        // The upgrade's end: the next soldier row (the next level, else the next grade's first) and one more tech point.
        static void EndSoldierUpgrade(Player p, SoldierEvent e)
        {
            SoldierEvent running;
            SoldierData s = e.soldierData;
            if (!p.SoldierEvents.TryGetValue(s.soldierType, out running) || running != e) return;
            p.SoldierEvents.Remove(s.soldierType);
            Dictionary<int, t_soldierBean> rows = Tables.Map<t_soldierBean>();
            t_soldierBean bean = rows[s.soldierCid];
            if (rows.ContainsKey(s.soldierCid + 1)) s.soldierCid++;
            else if (rows.ContainsKey(bean.arms * 10000 + (bean.grade + 1) * 100 + 1)) s.soldierCid = bean.arms * 10000 + (bean.grade + 1) * 100 + 1;
            s.techPointCount++;
            SoldierEventNotice n = new SoldierEventNotice();
            n.eventList.Add(new SoldierEvent { uId = e.uId, type = SoldierEventHandleType.soldierEnd, soldierData = s, startTime = e.startTime, endTime = e.endTime });
            Push(p, n);
        }

        void On(ReqCheckSoldier req)
        {
            Player p = player;
            if (p == null) return;
            Send(new SoldierTechCountNotice { count = p.TechResets, time = p.TechResetTime });
        }

        void On(ReqSoldierTech req)
        {
            Player p = player;
            t_soldier_techBean tech;
            if (p == null || !Tables.Map<t_soldier_techBean>().TryGetValue(req.techId, out tech)) return;
            SoldierData s = p.SoldierOfType(tech.soldier);
            if (s.techPointCount <= 0) { Refuse(16130001); return; }
            if (tech.unlock_t_id != 0 && !s.techId.Exists(id => id / 100 == tech.unlock_t_id / 100 && id >= tech.unlock_t_id)) return;
            s.techId.RemoveAll(id => id / 100 == tech.tech_id);
            s.techId.Add(tech.t_id);
            s.techPointCount--;
            Send(new SoldierNotice { soldier = s });
        }

        void On(ReqResetSoldierTechCount req)
        {
            Player p = player;
            SoldierData s = p == null ? null : p.SoldierOfType((int)req.type);
            if (s == null || p.TechResets <= 0) return;
            Dictionary<int, t_soldier_techBean> rows = Tables.Map<t_soldier_techBean>();
            foreach (int id in s.techId) s.techPointCount += rows[id].level;
            s.techId.Clear();
            p.TechResets--;
            p.TechResetTime = World.Now();
            Send(new SoldierNotice { soldier = s });
            Send(new SoldierTechCountNotice { count = p.TechResets, time = p.TechResetTime });
        }

        // A draft: type 1 soldiers for the heroes of a troop's squads (the hero's position), paid per soldier (t_soldier of the hero's arms)
        // and ended at its time (t_soldier.time ms per soldier) with the soldiers in the hero's squad; type 3 cancels.
        void On(ReqRecruitSoldier req)
        {
            Player p = player;
            Troop troop = p == null ? null : p.Troops.Find(t => t.uId == req.troopId);
            if (troop == null) return;
            DraftNotice notice = new DraftNotice();
            ResRecruitSoldier res = new ResRecruitSoldier { cityId = req.cityId, troop = troop };
            if (req.type == 3)
            {
                Draft d = p.Drafts.Find(x => x.Event.uId == req.eventId);
                if (d == null) return;
                p.Drafts.Remove(d);
                p.Steel += d.Titanium;
                p.H += d.H2;
                p.Water += d.Water;
                p.Coin += d.Cash;
                notice.eventList.Add(new DraftEvent { uId = d.Event.uId, troopId = d.Event.troopId, squadId = d.Event.squadId, cityId = d.Event.cityId, type = DraftEventType.draftEnd });
            }
            else
            {
                p.Produce(World.Now());
                List<Draft> drafts = new List<Draft>();
                int titanium = 0, h2 = 0, water = 0, cash = 0;
                foreach (RecruitSoldierInfo info in req.info)
                {
                    Hero h = p.HeroByUid(info.heroId);
                    int squad = h == null || !troop.HeroIdList.Contains(h.uId) ? 0 : h.position;
                    if (squad == 0 || info.count <= 0 || p.Drafts.Exists(x => x.Event.troopId == troop.uId && x.Event.squadId == squad)) return;
                    t_soldierBean soldier = Tables.Map<t_soldierBean>()[p.SoldierOfType(Tables.Map<t_herolistBean>()[h.cId].amrs).soldierCid];
                    Draft d = new Draft { Hero = h, Titanium = soldier.titanium * info.count, H2 = soldier.H2 * info.count, Water = soldier.water * info.count, Cash = soldier.cash * info.count };
                    d.Event = new DraftEvent { uId = world.NextEventId(), num = info.count, troopId = troop.uId, squadId = squad, cityId = req.cityId, type = DraftEventType.drafting };
                    d.Event.endTime = World.Now() + (long)soldier.time * info.count;
                    drafts.Add(d);
                    titanium += d.Titanium;
                    h2 += d.H2;
                    water += d.Water;
                    cash += d.Cash;
                }
                if (p.Steel < titanium || p.H < h2 || p.Water < water || p.Coin < cash) { Refuse(10032); return; }
                p.Steel -= titanium;
                p.H -= h2;
                p.Water -= water;
                p.Coin -= cash;
                foreach (Draft d in drafts)
                {
                    p.Drafts.Add(d);
                    notice.eventList.Add(d.Event);
                    world.At(d.Event.endTime, () => EndDraft(p, d));
                }
            }
            Send(p.Resources());
            Send(notice);
            Send(res);
        }

        // The draft's end: the soldiers join the hero.
        static void EndDraft(Player p, Draft d)
        {
            if (!p.Drafts.Remove(d)) return;
            d.Hero.military += d.Event.num;
            DraftNotice notice = new DraftNotice();
            notice.eventList.Add(new DraftEvent { uId = d.Event.uId, num = d.Event.num, troopId = d.Event.troopId, squadId = d.Event.squadId, cityId = d.Event.cityId, endTime = d.Event.endTime, type = DraftEventType.draftEnd });
            Push(p, notice);
            Push(p, HeroesChanged(DataHandleType.modify, new[] { d.Hero }));
        }

        // ---------------------------------------------------------------- heroes

        void On(ReqLockOrUnlockHero req)
        {
            Player p = player;
            Hero h = p == null ? null : p.HeroByUid(req.heroId);
            if (h == null) return;
            h.@protected = req.@lock;
            Send(HeroesChanged(DataHandleType.modify, new[] { h }));
        }

        void On(ReqCheckRecruitPage req)
        {
            Player p = player;
            if (p == null) return;
            RecruitInfoNotice n = new RecruitInfoNotice { type = DataHandleType.modify };
            n.recruitInfo.AddRange(p.RecruitBags);
            Send(n);
        }

        // The heroes of a bag by its weight_common "heroId+weight;...".
        static List<Hero> DrawHeroes(World world, t_recruitBean bag, int count)
        {
            List<int[]> weights = new List<int[]>();
            int total = 0;
            foreach (string part in bag.weight_common.Split(';'))
            {
                string[] cells = part.Split('+');
                weights.Add(new[] { int.Parse(cells[0]), int.Parse(cells[1]) });
                total += int.Parse(cells[1]);
            }
            List<Hero> heroes = new List<Hero>();
            for (int i = 0; i < count; i++)
            {
                int pick = recruitRandom.Next(total);
                foreach (int[] w in weights)
                {
                    if (pick < w[1]) { heroes.Add(world.NewHero(w[0])); break; }
                    pick -= w[1];
                }
            }
            return heroes;
        }

        void On(ReqRecruitHeroNew req)
        {
            Player p = player;
            RecruitInfo info = p == null ? null : p.RecruitBags.Find(b => b.UId == req.bagUId);
            if (info == null) return;
            t_recruitBean bag = Tables.Map<t_recruitBean>()[info.bagCId];
            string[] price = (req.isOnce ? bag.button2 : bag.button1).Split('+');
            int goods = int.Parse(price[0]), cost = int.Parse(price[1]), count = int.Parse(price[2]);
            if (p.Heroes.Count + count > p.HeroCountLimit) { Refuse(20263); return; }
            if (goods == (int)GoodsTypeEnum.GoldCoin ? p.Coin < cost : p.Token < cost) { Refuse(20056); return; }
            if (goods == (int)GoodsTypeEnum.GoldCoin) p.Coin -= cost;
            else p.Spend(cost);
            List<Hero> heroes = DrawHeroes(world, bag, count);
            p.Heroes.AddRange(heroes);
            Send(HeroesChanged(DataHandleType.add, heroes));
            p.Produce(World.Now());
            Send(p.Resources());
            ResRecruitHeroNew res = new ResRecruitHeroNew();
            res.heroIdList.AddRange(heroes.ConvertAll(h => h.uId));
            Send(res);
        }

        // Custom recruit: draws of the bag's ten-hero button, type 1 up to the count, 2 as long as the money lasts
        // (at most t_anything 236 heroes), 3 both; reason 1 count reached, 2 money short, 3 hero limit reached.
        void On(ReqCustomRecruitHero req)
        {
            Player p = player;
            RecruitInfo info = p == null ? null : p.RecruitBags.Find(b => b.UId == req.bagUId);
            if (info == null) return;
            t_recruitBean bag = Tables.Map<t_recruitBean>()[info.bagCId];
            string[] price = bag.button1.Split('+');
            int goods = int.Parse(price[0]), cost = int.Parse(price[1]), count = int.Parse(price[2]);
            int limit = req.type == 2 ? Tables.Any(236) : req.count;
            ResCustomRecruitHero res = new ResCustomRecruitHero();
            List<Hero> heroes = new List<Hero>();
            while (true)
            {
                if (heroes.Count >= limit) { res.reason = 1; break; }
                if ((goods == (int)GoodsTypeEnum.GoldCoin ? p.Coin : p.Token) < cost) { res.reason = 2; break; }
                if (p.Heroes.Count + heroes.Count + count > p.HeroCountLimit) { res.reason = 3; break; }
                if (goods == (int)GoodsTypeEnum.GoldCoin) p.Coin -= cost;
                else p.Spend(cost);
                res.recruitMoney += cost;
                heroes.AddRange(DrawHeroes(world, bag, count));
            }
            foreach (Hero h in heroes)
            {
                int rank = Tables.Map<t_herolistBean>()[h.cId].rank;
                if (rank <= 1) res.heroD++;
                else if (rank == 2) res.heroC++;
                else if (rank == 3) res.heroB++;
                else res.heroAIdList.Add(h.cId);
            }
            res.allCount = heroes.Count;
            p.Heroes.AddRange(heroes);
            if (heroes.Count > 0) Send(HeroesChanged(DataHandleType.add, heroes));
            p.Produce(World.Now());
            Send(p.Resources());
            Send(res);
        }

        void On(ReqSetFJSatus req)
        {
            Player p = player;
            if (p == null) return;
            p.AutoFj.isAutoFj = req.isAutoFj;
            p.AutoFj.autoLev = req.autoLev;
            Send(new AutoFjStatusNotice { autoFjStatus = p.AutoFj });
        }

        // Heroes turned into skill exp (rank x 100 each), paid per hero in coin (t_anything 104) or tokens (105).
        void On(ReqBreakHeroForExp req)
        {
            Player p = player;
            if (p == null) return;
            List<Hero> heroes = new List<Hero>();
            int exp = 0;
            foreach (long id in req.heroIdList)
            {
                Hero h = p.HeroByUid(id);
                if (h == null || h.troopId != 0 || h.@protected) { Send(new ResBreakHeroForExp { res = false }); return; }
                heroes.Add(h);
                exp += Tables.Map<t_herolistBean>()[h.cId].rank * 100;
            }
            bool gold = req.type == EnumPayType.gold;
            int cost = Tables.Any(gold ? 104 : 105) * heroes.Count;
            if ((gold ? p.Coin : p.Token) < cost) { Send(new ResBreakHeroForExp { res = false }); return; }
            if (gold) p.Coin -= cost;
            else p.Spend(cost);
            p.SkillExp += exp;
            foreach (Hero h in heroes) p.Heroes.Remove(h);
            Send(HeroesChanged(DataHandleType.remove, heroes));
            Send(p.RoleData(world));
            p.Produce(World.Now());
            Send(p.Resources());
            Send(new ResBreakHeroForExp { res = true, AddExp = exp, coin = gold ? cost : 0, token = gold ? 0 : cost });
        }

        // ---------------------------------------------------------------- skills

        void On(ReqDeleteSkill req)
        {
            Player p = player;
            SkillInfo s = p == null ? null : p.PoolSkill(req.skillId);
            if (s == null) return;
            if (s.learnHeroIdList.Count > 0) { Refuse(1037); return; }
            p.Skills.Remove(s);
            Send(SkillChanged(DataHandleType.remove, s));
        }

        // A hero's skill at position 1/2/3 (first, second, awakened): modify upgrades it, remove forgets it.
        void On(ReqHandleHeroSkill req)
        {
            Player p = player;
            Hero h = p == null ? null : p.HeroByUid(req.heroId);
            if (h == null) return;
            int cId = req.skillPos == 1 ? h.fristSkillCId : req.skillPos == 2 ? h.secondSkillCId : h.wakeSkillCId;
            t_skillBean skill;
            if (!Tables.Map<t_skillBean>().TryGetValue(cId, out skill)) return;
            if (req.type == DataHandleType.modify)
            {
                if (skill.level >= skill.maxLevel) return;
                if (p.SkillExp < skill.upgrade) { Refuse(19801090); return; }
                p.SkillExp -= skill.upgrade;
                cId++;
            }
            else if (req.type == DataHandleType.remove)
            {
                SkillInfo pool = p.PoolSkill(skill.baseId);
                if (pool != null && pool.learnHeroIdList.Remove(h.uId)) Send(SkillChanged(DataHandleType.modify, pool));
                cId = 0;
            }
            if (req.skillPos == 1) h.fristSkillCId = cId;
            else if (req.skillPos == 2) h.secondSkillCId = cId;
            else h.wakeSkillCId = cId;
            Send(HeroesChanged(DataHandleType.modify, new[] { h }));
            if (req.type == DataHandleType.modify) Send(p.RoleData(world));
        }

        void On(ReqStudyHeroSkill req)
        {
            Player p = player;
            Hero h = p == null ? null : p.HeroByUid(req.heroId);
            SkillInfo s = p == null ? null : p.PoolSkill(req.skillId);
            if (h == null || s == null || s.rate < 100) return;
            t_skillResearchBean research;
            if (Tables.Map<t_skillResearchBean>().TryGetValue(s.cId, out research) && research.learnLimit > 0 && s.learnHeroIdList.Count >= research.learnLimit) { Refuse(10182); return; }
            int cId = s.cId * 100 + 1;
            if (req.skillPos == 2) h.secondSkillCId = cId;
            else h.wakeSkillCId = cId;
            s.learnHeroIdList.Add(h.uId);
            Send(HeroesChanged(DataHandleType.modify, new[] { h }));
            Send(SkillChanged(DataHandleType.modify, s));
        }

        // Research: the chosen free, unprotected heroes of t_skillResearch's qualityLimit and armsLimit (soldier types, or
        // hero ids named for sourceProgress) are consumed, each raising the pool skill's rate by progress% (sourceProgress%), up to 100.
        void On(ReqResearchSkill req)
        {
            Player p = player;
            SkillInfo s = p == null ? null : p.PoolSkill(req.skillId);
            t_skillResearchBean research;
            if (s == null || s.rate >= 100 || req.heroIdList.Count == 0 || !Tables.Map<t_skillResearchBean>().TryGetValue(s.cId, out research)) return;
            List<string> limits = new List<string>(research.armsLimit.Split('+'));
            List<Hero> heroes = new List<Hero>();
            int rate = s.rate;
            foreach (long id in req.heroIdList)
            {
                Hero h = p.HeroByUid(id);
                t_herolistBean bean = h == null ? null : Tables.Map<t_herolistBean>()[h.cId];
                if (bean == null || h.troopId != 0 || h.@protected || bean.rank != research.qualityLimit) return;
                if (limits.Contains(bean.t_id.ToString())) rate += research.sourceProgress;
                else if (limits.Contains(bean.amrs.ToString())) rate += research.progress;
                else return;
                heroes.Add(h);
            }
            s.rate = Math.Min(100, rate);
            foreach (Hero h in heroes) p.Heroes.Remove(h);
            Send(HeroesChanged(DataHandleType.remove, heroes));
            Send(SkillChanged(DataHandleType.modify, s));
        }

        // Decompose: a free, unprotected hero without a second or awakened skill is consumed and its t_herolist makeSkill
        // joins the pool at t_skillResearch's baseProgress; refused (1036) when the pool holds it already.
        void On(ReqDecomposeSkill req)
        {
            Player p = player;
            Hero h = p == null ? null : p.HeroByUid(req.heroId);
            int makeSkill = h == null ? 0 : Tables.Map<t_herolistBean>()[h.cId].makeSkill;
            if (makeSkill <= 0) return;
            if (p.PoolSkill(makeSkill) != null) { Refuse(1036); return; }
            if (h.secondSkillCId > 0 || h.wakeSkillCId > 0) { Refuse(10188); return; }
            if (h.@protected) { Refuse(30092); return; }
            if (h.troopId != 0) { Refuse(30093); return; }
            t_skillResearchBean research;
            SkillInfo s = new SkillInfo { cId = makeSkill, rate = Tables.Map<t_skillResearchBean>().TryGetValue(makeSkill, out research) ? research.baseProgress : 0 };
            p.Skills.Add(s);
            p.Heroes.Remove(h);
            Send(HeroesChanged(DataHandleType.remove, new[] { h }));
            Send(SkillChanged(DataHandleType.add, s));
        }
    }
}
