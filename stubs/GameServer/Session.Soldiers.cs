// Stand-in for the game's server: soldiers (upgrade, tech), heroes (lock, recruit, break for skill exp) and the skill pool.
using System;
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        static readonly Random random = new Random();

        static HeroDataNotice HeroNotice(DataHandleType type, IEnumerable<Hero> heroes)
        {
            HeroDataNotice n = new HeroDataNotice { type = type };
            n.hero.AddRange(heroes);
            return n;
        }

        static SkillNotice SkillNoticeOf(DataHandleType type, SkillInfo skill)
        {
            SkillNotice n = new SkillNotice { type = type };
            n.skill.Add(skill);
            return n;
        }

        // ---------------------------------------------------------------- soldiers

        void On(ReqUpgradeSoldier req)
        {
            Player p = player;
            SoldierData s = p == null ? null : p.Soldier(req.soldierType);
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
            SoldierData s = p.Soldier(tech.soldier);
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
            SoldierData s = p == null ? null : p.Soldier((int)req.type);
            if (s == null || p.TechResets <= 0) return;
            Dictionary<int, t_soldier_techBean> rows = Tables.Map<t_soldier_techBean>();
            foreach (int id in s.techId) s.techPointCount += rows[id].level;
            s.techId.Clear();
            p.TechResets--;
            p.TechResetTime = World.Now();
            Send(new SoldierNotice { soldier = s });
            Send(new SoldierTechCountNotice { count = p.TechResets, time = p.TechResetTime });
        }

        // ---------------------------------------------------------------- heroes

        void On(ReqLockOrUnlockHero req)
        {
            Player p = player;
            Hero h = p == null ? null : p.Hero(req.heroId);
            if (h == null) return;
            h.@protected = req.@lock;
            Send(HeroNotice(DataHandleType.modify, new[] { h }));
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
        static List<Hero> Draw(World world, t_recruitBean bag, int count)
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
                int pick = random.Next(total);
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
            else p.Token -= cost;
            List<Hero> heroes = Draw(world, bag, count);
            p.Heroes.AddRange(heroes);
            Send(HeroNotice(DataHandleType.add, heroes));
            p.Produce(World.Now());
            Send(p.Resources());
            ResRecruitHeroNew res = new ResRecruitHeroNew();
            res.heroIdList.AddRange(heroes.ConvertAll(h => h.uId));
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
                Hero h = p.Hero(id);
                if (h == null || h.troopId != 0 || h.@protected) { Send(new ResBreakHeroForExp { res = false }); return; }
                heroes.Add(h);
                exp += Tables.Map<t_herolistBean>()[h.cId].rank * 100;
            }
            bool gold = req.type == EnumPayType.gold;
            int cost = Tables.Any(gold ? 104 : 105) * heroes.Count;
            if ((gold ? p.Coin : p.Token) < cost) { Send(new ResBreakHeroForExp { res = false }); return; }
            if (gold) p.Coin -= cost;
            else p.Token -= cost;
            p.SkillExp += exp;
            foreach (Hero h in heroes) p.Heroes.Remove(h);
            Send(HeroNotice(DataHandleType.remove, heroes));
            Send(p.RoleData());
            p.Produce(World.Now());
            Send(p.Resources());
            Send(new ResBreakHeroForExp { res = true, AddExp = exp, coin = gold ? cost : 0, token = gold ? 0 : cost });
        }

        // ---------------------------------------------------------------- skills

        void On(ReqDeleteSkill req)
        {
            Player p = player;
            SkillInfo s = p == null ? null : p.Skill(req.skillId);
            if (s == null) return;
            if (s.learnHeroIdList.Count > 0) { Refuse(1037); return; }
            p.Skills.Remove(s);
            Send(SkillNoticeOf(DataHandleType.remove, s));
        }

        // A hero's skill at position 1/2/3 (first, second, awakened): modify upgrades it, remove forgets it.
        void On(ReqHandleHeroSkill req)
        {
            Player p = player;
            Hero h = p == null ? null : p.Hero(req.heroId);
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
                SkillInfo pool = p.Skill(skill.baseId);
                if (pool != null && pool.learnHeroIdList.Remove(h.uId)) Send(SkillNoticeOf(DataHandleType.modify, pool));
                cId = 0;
            }
            if (req.skillPos == 1) h.fristSkillCId = cId;
            else if (req.skillPos == 2) h.secondSkillCId = cId;
            else h.wakeSkillCId = cId;
            Send(HeroNotice(DataHandleType.modify, new[] { h }));
            if (req.type == DataHandleType.modify) Send(p.RoleData());
        }

        void On(ReqStudyHeroSkill req)
        {
            Player p = player;
            Hero h = p == null ? null : p.Hero(req.heroId);
            SkillInfo s = p == null ? null : p.Skill(req.skillId);
            if (h == null || s == null || s.rate < 100) return;
            t_skillResearchBean research;
            if (Tables.Map<t_skillResearchBean>().TryGetValue(s.cId, out research) && research.learnLimit > 0 && s.learnHeroIdList.Count >= research.learnLimit) { Refuse(10182); return; }
            int cId = s.cId * 100 + 1;
            if (req.skillPos == 2) h.secondSkillCId = cId;
            else h.wakeSkillCId = cId;
            s.learnHeroIdList.Add(h.uId);
            Send(HeroNotice(DataHandleType.modify, new[] { h }));
            Send(SkillNoticeOf(DataHandleType.modify, s));
        }
    }
}
