// Stand-in for the game's server: the player's soldier types, heroes, skill pool and recruit bags.
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Player
    {
        public int HeroCountLimit = 12;
        public readonly List<SoldierData> Soldiers = new List<SoldierData>();
        public readonly Dictionary<int, SoldierEvent> SoldierEvents = new Dictionary<int, SoldierEvent>();
        public int TechResets = Tables.Any(253);
        public long TechResetTime;
        public readonly List<SkillInfo> Skills = new List<SkillInfo>();
        public readonly List<RecruitInfo> RecruitBags = new List<RecruitInfo>();
        public readonly List<Draft> Drafts = new List<Draft>();
        public readonly AutoFjStatus AutoFj = new AutoFjStatus { isAutoFj = false, autoLev = 1 };

        public SoldierData SoldierOfType(int soldierType)
        {
            return Soldiers.Find(s => s.soldierType == soldierType);
        }

        public Hero HeroByUid(long uId)
        {
            return Heroes.Find(h => h.uId == uId);
        }

        public SkillInfo PoolSkill(int baseId)
        {
            return Skills.Find(s => s.cId == baseId);
        }
    }

    /// <summary>A running draft: its event, the hero it is for and what it cost.</summary>
    public class Draft
    {
        public DraftEvent Event;
        public Hero Hero;
        public int Titanium, H2, Water, Cash;
    }

    public partial class World
    {
        long nextHeroId = 1;
        /// <summary>A new hero of the t_herolist row cId, with its first skill at level 1.</summary>
        public Hero NewHero(int cId)
        {
            Hero h = new Hero();
            h.uId = nextHeroId++;
            h.cId = cId;
            h.fristSkillCId = Tables.Map<t_herolistBean>()[cId].skill;
            return h;
        }

        /// <summary>What a new player starts with: blueprints, skill exp, level-1 soldiers of each type, two heroes, a skill pool, a recruit bag.</summary>
        public void StartSoldiersAndHeroes(Player p)
        {
            p.Blue = 20;
            p.SkillExp = 150;
            for (int type = 1; type <= 3; type++)
            {
                p.Soldiers.Add(new SoldierData { soldierType = type, soldierCid = type * 10000 + 100 + 1 });
            }
            Hero first = NewHero(1001);
            Hero second = NewHero(1002);
            second.exp = 4500;
            second.wakeSkillCId = 10301;
            p.Heroes.Add(first);
            p.Heroes.Add(second);
            p.Skills.Add(new SkillInfo { cId = 101, rate = 100 });
            SkillInfo learnt = new SkillInfo { cId = 103, rate = 100 };
            learnt.learnHeroIdList.Add(second.uId);
            p.Skills.Add(learnt);
            p.Skills.Add(new SkillInfo { cId = 104, rate = 40 });
            foreach (t_recruitBean bag in Tables.Map<t_recruitBean>().Values)
            {
                p.RecruitBags.Add(new RecruitInfo { UId = bag.t_id, bagCId = bag.t_id, isUnLock = true, remainCount = bag.daily });
            }
        }
    }
}
