/*
 * Wraps one hero's battle data from the server (WarHero) with its hero and soldier config rows and
 * its camp, for the battle UI. init must run first: it stores the data, looks up both config rows
 * by the ids in the server data, and records the attack side and result in resultInfo. The string
 * properties give an empty string when their row was not found, but campPos and isAwake read
 * heroSD directly.
 */
using Data.Beans;
using Message;

/// <summary>
/// 战斗里的一个英雄(一支队伍): 服务器的英雄数据加上配置和阵营
/// </summary>
public class c_warHero
{
    /// <summary>
    /// 英雄台词(值为语言表id)
    /// </summary>
    public enum HeroDialogueEnum
    {
        fightBegin = 14200021,
        fightVictory = 14200022,
        fightDefeat = 14200023,
    }

    public WarHero heroSD;
    public t_herolistBean heroBean;
    public t_soldierBean soldierBean;
    public CampEnum camp;
    public BattleResultInfo resultInfo = new BattleResultInfo();

    public void init(WarHero info, CampEnum camp, bool isAttack, int resultType)
    {
        heroSD = info;
        this.camp = camp;
        heroBean = BeanFactory.getHerolistBean(info.cId);
        soldierBean = BeanFactory.getSoldierBean(info.soldierCId);
        resultInfo.isAttack = isAttack;
        // The int is cast straight to BattleResultType, so a value with no matching member is kept
        // as it is.
        resultInfo.resultType = (BattleResultType)resultType;
    }

    /// <summary>
    /// 在己方阵营里的位置: 我方为正, 敌方为负
    /// </summary>
    public int campPos
    {
        // The server's sign is ignored: pos 3 or -3 gives -3 in the enemy camp and 3 in any other
        // camp.
        get { return camp == CampEnum.enemy ? -System.Math.Abs(heroSD.pos) : System.Math.Abs(heroSD.pos); }
    }

    public string name
    {
        get { return heroBean == null ? string.Empty : heroBean.name; }
    }

    public bool isAwake
    {
        get { return heroSD.beAwake; }
    }

    public string heroAvatar
    {
        get { return heroBean == null ? string.Empty : heroBean.avatarBattle; }
    }

    public string heroCard
    {
        get { return heroBean == null ? string.Empty : heroBean.cardPic; }
    }

    public string soldierPic
    {
        get { return soldierBean == null ? string.Empty : soldierBean.icon; }
    }

    public string qualityPic
    {
        // A rank of 4 gives the sprite name hero_pinzhi4.
        get { return heroBean == null ? string.Empty : "hero_pinzhi" + heroBean.rank; }
    }

    public string GetHeroDialogue(HeroDialogueEnum type)
    {
        return BeanFactory.getLanguageContent((int)type);
    }
}
