/*
 * Loads one soldier type's current config bean, next-level bean and event, and lists that type's
 * beans by grade. updateModelData has to run first, because getEveryGradeBean reads the
 * soldierType it stores.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using System.Linq;
using UnityEngine.Events;
using Data.Beans;

public class SoldierMianModel
{
    public int soldierType;
    public  t_soldierBean curBean;
    public  t_soldierBean nextBean;
    public SoldierEvent curevent;
    public SoldierData curSoldierData;

    public bool updateModelData(int type)
    {
        soldierType = type;
        curSoldierData = SingletonEx<DataMgr>.Singleton.getSoldierdata(soldierType);
		curBean = BeanFactory.getSoldierBean (curSoldierData.soldierCid);
        if (curBean != null)
        {
			// The next bean is normally the one whose config id is one higher. If there is none,
			// it falls back to the first bean of the same arms at grade plus one.
			nextBean = BeanFactory.getSoldierBean (curSoldierData.soldierCid + 1);
			if(nextBean == null)
			{
				List<t_soldierBean> t_soldierBeanList = BeanFactory.getSoldierBeanByType(curBean.arms, curBean.grade + 1, 1);
				if(t_soldierBeanList.Count > 0)
				{
					nextBean = t_soldierBeanList[0];
				}
			}
            curevent = SingletonEx<DataMgr>.Singleton.getSoldierEventByType(soldierType);
            return true;
        }
        else
        {
			Debug.LogError(soldierType+" (可忽略上面一条)兵种的士兵配置找不到 qrs  !!!!!!!");
            // Returning false tells the caller no config was found; nextBean and curevent keep
            // their earlier values in that case.
            return false;
        }
    }

    public List<t_soldierBean> getEveryGradeBean()
    {
        List<t_soldierBean> list = BeanFactory.getSoldierBeanByType(soldierType,-1,1);
        // OrderBy is stable, so beans of equal grade keep the order the lookup returned.
        IOrderedEnumerable<t_soldierBean> listOreder = list.OrderBy(a=>a.grade);
        return listOreder.ToList();
    }
}
