/// <summary>
/// Holds the hero id chosen for decomposition. When the id is positive and that hero's list entry
/// has a positive makeSkill, it also keeps a SkillModel built from it; otherwise skillMode stays
/// null.
/// </summary>
public class DecomposeSkillModel
{
    /// <summary>
    /// 英雄数据
    /// </summary>
    public long heroId;

    /// <summary>
    /// 当前英雄的制造技能
    /// </summary>
    public SkillModel skillMode;

    
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="heroId">Hero id.</param>
    public void setModel(long heroId=-1)
    {
        this.heroId = heroId;
        skillMode = null;
        if (heroId > 0)
        {
            var b= BeanFactory.getHerolistBean(SingletonEx<DataMgr>.Singleton.getHero(heroId).cId);
            if (b != null)
            {
                if (b.makeSkill > 0)
                {
                    skillMode = new SkillModel(b.makeSkill);
                }
            }
        }else
        {
            skillMode = null;
        }
    }
    
}
