/*
 * Gathers what spawning one soldier needs by copying it out of a c_warHero in init.
 */
using Data.Beans;

/// <summary>
/// 创建一个士兵需要的数据: 阵位, 兵种配置, 模型和行为树
/// </summary>
public class RolePosData
{
    public int batpos;
    public c_warHero hero;
    public t_soldierBean soldierBean;
    public string modelName;
    public string btPath = "Soldier";

    public void init(c_warHero hero)
    {
        this.hero = hero;
        batpos = hero.heroSD.pos;
        soldierBean = hero.soldierBean;
        // The model name is empty when the hero has no soldier config.
        modelName = soldierBean == null ? string.Empty : soldierBean.model;
    }
}
