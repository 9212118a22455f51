/*
 * Builds battle-effect records from t_battle_effect beans and caches them by id in one static
 * dictionary shared by all callers. getEftById checks the cache first. Only on a miss does it ask
 * BeanFactory for the bean, wrap it in an EftData and store it.
 */
using System.Collections.Generic;
using Data.Beans;

/// <summary>
/// 一个战斗特效的配置: 资源名, 挂点, 飞行方式, 击中特效
/// </summary>
public class EftData
{
    public int id;
    public string name;
    public int hangType;
    public int flyAction;
    public float flySpeed;
    public int hitType;
    public int hitEftId;
    public int isdelete;

    public EftData(t_battle_effectBean bean)
    {
        id = bean.t_id;
        name = bean.name;
        hangType = bean.hangType;
        flyAction = bean.flyAction;
        flySpeed = bean.flySpeed;
        hitType = bean.hitType;
        hitEftId = bean.hitEftId;
        isdelete = bean.isdelete;
    }
}

/// <summary>
/// 战斗特效配置表(t_battle_effect)的缓存
/// </summary>
public class EftDataList
{
    private static Dictionary<int, EftData> mEfts = new Dictionary<int, EftData>();

    public static EftData getEftById(int id)
    {
        // Ids of zero or below mean no effect and return null without any lookup.
        if (id <= 0)
        {
            return null;
        }
        EftData data;
        if (!mEfts.TryGetValue(id, out data))
        {
            t_battle_effectBean bean = BeanFactory.getEffectBean(id);
            if (bean == null)
            {
                // A missing bean is not cached, so every later call for that id asks BeanFactory
                // again.
                return null;
            }
            data = new EftData(bean);
            mEfts[id] = data;
        }
        return data;
    }
}
