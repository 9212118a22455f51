// Stand-in for the game's server: fights on the star map (a troop against a tile's guard) and the battle reports
// and fight processes each player keeps.
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The player's reports, newest first, with whether each is read.</summary>
        public readonly List<KeyValuePair<WarReport, bool>> Reports = new List<KeyValuePair<WarReport, bool>>();

        public int UnreadReports
        {
            get { return Reports.FindAll(r => !r.Value).Count; }
        }
    }

    public partial class World
    {
        public const int MaxRounds = 8;                 // ReportRoundItem titles rounds 1..8
        // language rows of the text report's lines (make_tables.py, area battles)
        public const int BriefEnter = 14200030, BriefHit = 14200031, BriefDie = 14200032, BriefWin = 14200033, BriefLose = 14200034;
        // the fight's steps by process id, and the text report of each
        public readonly Dictionary<long, ResFetchWarProcess> Processes = new Dictionary<long, ResFetchWarProcess>();
        long nextReportId = 1;

        class Side
        {
            public Player Player;
            public WarUser User = new WarUser { unionName = string.Empty };
            public readonly List<Hero> Heroes = new List<Hero>();       // the player's heroes, to write the losses back
        }

        /// <summary>
        /// A march of this player reaching a tile it attacks: its troop's heroes and soldiers against the tile's
        /// guard (t_guard guardLv → t_guardTroop heroes), round by round. Writes the losses back, keeps the report and
        /// its process for both players and tells them. Whether the attacker won.
        /// </summary>
        public bool Battle(Player attacker, MarchEvent march, MapTileInfo tile)
        {
            Side atk = new Side { Player = attacker };
            atk.User.userName = attacker.Name;
            Troop troop = attacker.Troops.Find(t => t.uId == march.troopId);
            foreach (Hero h in attacker.Heroes)
            {
                if (troop == null || !troop.HeroIdList.Contains(h.uId)) continue;
                t_herolistBean bean = Tables.Map<t_herolistBean>()[h.cId];
                SoldierData soldier = attacker.SoldierOfType(bean.amrs);
                atk.Heroes.Add(h);
                atk.User.heros.Add(NewWarHero(h.cId, soldier == null ? 0 : soldier.soldierCid, h.position, h.military, HeroLevel(h.exp), h.advancedCount));
            }
            Union atkUnion = UnionOf(attacker);
            atk.User.unionName = atkUnion == null ? string.Empty : atkUnion.Name;
            Side dfd = new Side { Player = Owner(tile) };
            Union dfdUnion = UnionOf(dfd.Player);
            dfd.User.unionName = dfdUnion == null ? string.Empty : dfdUnion.Name;
            dfd.User.userName = dfd.Player != null ? dfd.Player.Name : LanguageText(GuardName);
            t_guardBean guard;
            t_guardTroopBean guardTroop;
            if (Tables.Map<t_guardBean>().TryGetValue(tile.elementType, out guard)
                && Tables.Map<t_guardTroopBean>().TryGetValue(10000 + guard.guardLv * 100 + 1, out guardTroop))
            {
                int[,] rows = {
                    { guardTroop.hero1, guardTroop.hero1Lv, guardTroop.hero1Army, guardTroop.hero1ArmyLevel },
                    { guardTroop.hero2, guardTroop.hero2Lv, guardTroop.hero2Army, guardTroop.hero2ArmyLevel },
                    { guardTroop.hero3, guardTroop.hero3Lv, guardTroop.hero3Army, guardTroop.hero3ArmyLevel },
                };
                for (int i = 0; i < 3; i++)
                {
                    t_herolistBean bean;
                    if (!Tables.Map<t_herolistBean>().TryGetValue(rows[i, 0], out bean)) continue;
                    dfd.User.heros.Add(NewWarHero(bean.t_id, bean.amrs * 10000 + 100 + System.Math.Max(1, rows[i, 3]), -(i + 1), rows[i, 2], System.Math.Max(1, rows[i, 1]), 0));
                }
            }

            bool fought = Alive(atk.User);
            ResFetchWarProcess process = new ResFetchWarProcess { brief = new BattleBrief() };
            BriefRoundData before = new BriefRoundData { index = 0 };
            foreach (WarHero h in atk.User.heros) before.texts.Add(BriefText(BriefEnter, HeroParam(h, true), Param(h.soldierBegin.ToString(), 4, true)));
            foreach (WarHero h in dfd.User.heros) before.texts.Add(BriefText(BriefEnter, HeroParam(h, false), Param(h.soldierBegin.ToString(), 4, false)));
            process.brief.brief.Add(before);
            int round = 0;
            while (Alive(atk.User) && Alive(dfd.User) && round < MaxRounds)
            {
                round++;
                WarProcessStep step = new WarProcessStep { step = round };
                BriefRoundData text = new BriefRoundData { index = round };
                List<WarHero> order = new List<WarHero>(atk.User.heros);
                order.AddRange(dfd.User.heros);
                foreach (WarHero from in order)
                {
                    bool attacking = from.pos > 0;
                    WarUser enemy = attacking ? dfd.User : atk.User;
                    WarHero target = enemy.heros.Find(e => e.soldierEnd > 0);
                    if (from.soldierEnd <= 0 || target == null) continue;
                    int loss = System.Math.Min(target.soldierEnd, Damage(from, target));
                    target.soldierEnd -= loss;
                    from.hurtAtk += loss;       // the soldiers lost are dead (lost), none come back wounded
                    WarProcessAction action = new WarProcessAction();
                    action.skills.Add(new WarSkillEffect { type = 1, id = NormalAttack, fromHeroId = from.cId, targetHeroId = from.cId, fromSkillId = NormalAttack });
                    action.atks.Add(new WarSkillEffect { type = 2, id = HitEffect, fromHeroId = from.cId, targetHeroId = target.cId, result = -loss, fromSkillId = NormalAttack });
                    step.actions.Add(action);
                    text.texts.Add(BriefText(BriefHit, HeroParam(from, attacking), HeroParam(target, !attacking), Param(loss.ToString(), 4, !attacking), Param(target.soldierEnd.ToString(), 4, !attacking)));
                    if (target.soldierEnd == 0)
                    {
                        target.beDie = true;
                        text.texts.Add(BriefText(BriefDie, HeroParam(target, !attacking)));
                    }
                }
                process.process.Add(step);
                process.brief.brief.Add(text);
            }
            // 1 attacker won, 2 defender won; a fight that ends at the round limit is the defender's; 0 no fight (no soldiers came)
            bool won = Alive(atk.User) && !Alive(dfd.User);
            if (fought) process.brief.brief.Add(new BriefRoundData { index = -1, texts = { BriefText(won ? BriefWin : BriefLose, Param(attacker.Name, 1, true)) } });

            WarReport report = new WarReport();
            report.type = 0;
            report.atkUId = attacker.UserId;
            report.dfdUId = dfd.Player == null ? 0 : dfd.Player.UserId;
            report.atkUnId = atkUnion == null ? 0 : atkUnion.Id;
            report.dfdUnId = dfdUnion == null ? 0 : dfdUnion.Id;
            report.atkUser = atk.User;
            report.dfdUser = dfd.User;
            report.result = !fought ? 0 : won ? 1 : 2;
            report.tiledName = tile.buildingName;
            report.tiledType = tile.elementType;
            report.tiledLevel = guard == null ? 1 : guard.landLv;
            report.starId = tile.starId;
            report.x = tile.coord.x;
            report.y = tile.coord.y;
            // the tip: who won; with no fight, the guard's soldiers left (10138)
            report.desc = !fought ? 0 : won ? WonTip : HeldTip;
            dfd.User.heros.ForEach(h => report.restCount += h.soldierEnd);
            // the winner's award: the tile's t_guard reward and kill reward
            Player winner = won ? attacker : fought ? dfd.Player : null;
            if (guard != null && winner != null)
            {
                List<PropItemInfo> award = Session.Props(guard.reward + ";" + guard.killReward);
                award.ForEach(a => report.items.Add(new GameItem { id = a.id, count = a.num }));
                Session.GiveAward(this, winner, award);
            }
            report.sDesc = string.Empty;
            report.sPara = string.Empty;
            report.warReportId = nextReportId++;
            report.processId = report.warReportId;
            report.time = Now();
            Processes[report.processId] = process;

            // the losses: the attacker's heroes keep the soldiers left
            foreach (Hero h in atk.Heroes)
            {
                h.military = atk.User.heros.Find(w => w.pos == h.position).soldierEnd;
            }
            if (atk.Heroes.Count > 0)
            {
                HeroDataNotice heroes = new HeroDataNotice { type = DataHandleType.modify };
                heroes.hero.AddRange(atk.Heroes);
                Session.Push(attacker, heroes);
                Session.Push(attacker, new TroopDataNotice { type = DataHandleType.modify, troop = troop });
            }
            NotifyWarInMap fight = new NotifyWarInMap { atkEId = march.uId, x = tile.coord.x, y = tile.coord.y, starId = tile.starId };
            foreach (Side side in new[] { atk, dfd })
            {
                if (side.Player == null) continue;
                side.Player.Reports.Insert(0, new KeyValuePair<WarReport, bool>(report, false));
                Session.Push(side.Player, fight);
                Session.Push(side.Player, new NotifyWarReportInfo { count = side.Player.UnreadReports, warReport = report });
            }
            return won;
        }

        public const int NormalAttack = 1000000;        // t_skill: the normal attack
        public const int HitEffect = 1;                 // t_skillEffect: soldiers lost
        public const int GuardName = 10091;             // t_language: the guard's name in reports
        public const int WonTip = 10139, HeldTip = 10140;   // t_language: a report's tip when the attacker won / the defence held

        static WarHero NewWarHero(int cId, int soldierCId, int pos, int soldiers, int level, int advance)
        {
            return new WarHero
            {
                cId = cId, soldierCId = soldierCId, pos = pos, soldierBegin = soldiers, soldierEnd = soldiers,
                levelBegin = level, levelEnd = level, advanceCount = advance,
            };
        }

        static bool Alive(WarUser user)
        {
            return user.heros.Exists(h => h.soldierEnd > 0);
        }

        /// <summary>Soldiers a hero's troop kills in one blow: half its soldiers, scaled by its soldiers' attack against the target's armour (t_soldier).</summary>
        static int Damage(WarHero from, WarHero target)
        {
            t_soldierBean atk, dfd;
            int attack = Tables.Map<t_soldierBean>().TryGetValue(from.soldierCId, out atk) ? atk.attack : 1;
            int armor = Tables.Map<t_soldierBean>().TryGetValue(target.soldierCId, out dfd) ? dfd.armor : 1;
            return System.Math.Max(1, (int)((long)from.soldierEnd * attack / (attack + armor) / 2));
        }

        /// <summary>A hero's level from its exp, as the client counts it (each level needs level × t_anything 124).</summary>
        static int HeroLevel(int exp)
        {
            int per = System.Math.Max(1, Tables.Any(124));
            int level = 1;
            for (int need = per; exp >= need; need = level * per)
            {
                exp -= need;
                level++;
            }
            return level;
        }

        static string LanguageText(int id)
        {
            t_languageBean row;
            return Tables.Map<t_languageBean>().TryGetValue(id, out row) ? row.english : string.Empty;
        }

        static BriefItemText BriefText(int languageId, params BriefTextParam[] param)
        {
            BriefItemText text = new BriefItemText { cId = languageId, showLevel = 1 };
            text.param.AddRange(param);
            return text;
        }

        static BriefTextParam HeroParam(WarHero hero, bool attacking)
        {
            return new BriefTextParam { type = 1, isTextId = true, text = Tables.Map<t_herolistBean>()[hero.cId].m_name, isAttack = attacking };
        }

        static BriefTextParam Param(string text, int type, bool attacking)
        {
            return new BriefTextParam { type = type, text = text, isAttack = attacking };
        }
    }
}
