/*
 * Builds and queries one soldier's tech state. setSoldierData must run first: it fills beanDic,
 * keyed by tech_id, with every tech of the soldier type at the level found in the soldier's owned
 * tech ids. IsLocked, getUnlockPos and getTechStudyPoint then read that dictionary. A tech id
 * holds its tech group as id / 100 and its level as id % 100. getResetInfo tops up the reset count
 * from elapsed time, and the static helpers derive tech points from the soldier table.
 */
using UnityEngine;
using System.Collections.Generic;
using Data.Beans;
using Message;
using System.Linq;

public class SoldierTechModel
{
	public SoldierData soldierData;
	public  Dictionary<int,SoldierTechData> beanDic;
	public ResetData resetData;
	//兵种表
	public t_soldierBean curSoldierBean;
	//设置科技数据
	public void setSoldierData (SoldierData data)
	{
		soldierData = data;
		beanDic = new Dictionary<int, SoldierTechData> ();
	
 		curSoldierBean = BeanFactory.getSoldierBean (SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.soldierCid);

		var list = BeanFactory.getSoldierTechBeanByType (soldierData.soldierType);
		foreach (var bean in list) {
			//找出科技等级
			var curBean = bean;
			int lv = 0;
			foreach (var id in soldierData.techId) {
				// For example, an owned id 1203 matches tech_id 12; if it differs from the base
				// bean's t_id, the bean for 1203 is loaded and its level is used. A tech with no
				// owned id stays at level 0 with the base bean.
				if (id / 100 == bean.tech_id) {
					if (id != bean.t_id) {
						curBean = BeanFactory.getSoldierTechBean (id);
					}
					lv = curBean.level;
					break;
				}
			}
			beanDic.Add (bean.tech_id, new SoldierTechData (lv, curBean));
		}
	}
	//是否解锁 true表示锁住
	public bool IsLocked (t_soldier_techBean bean)
	{
		if (bean.unlock_t_id == 0) {
			return false;
		} else {
			SoldierTechData data = null;
			// unlock_t_id 1203 needs tech 12 at level 3 or higher. A null beanDic or a missing
			// entry leaves the tech locked.
			if (beanDic != null && beanDic.TryGetValue (bean.unlock_t_id / 100, out data) && data != null && bean.unlock_t_id % 100 <= data.curLev) {
				return false;
			}
		}
		return true;
	}
	//获取解锁位置
	public Point getUnlockPos (t_soldier_techBean bean)
	{
		Point pos = null;
		SoldierTechData data = null;
		if (beanDic != null && beanDic.TryGetValue (bean.unlock_t_id / 100, out data) && data != null)
		{
			pos = new Point ();
			// Reads the prerequisite tech's position as two semicolon-separated ints. The result
			// is null when there is no prerequisite entry.
			var tem = StringExtension.splitToIntArray (data.bean.position,';');
			pos.x = tem [0];
			pos.y = tem [1];
		}
		return pos;
	}
	//根据数据更新重置
	public ResetData getResetInfo ()
	{
		if (resetData == null) return null;
		var maxcount = BeanFactory.getAnythingBean (253).value;
		long cd = BeanFactory.getAnythingBean (254).value * 3600;
		if (resetData.resetRemainCount < maxcount) {
			var lasttime = ToolsEx.getUsedTime (resetData.resetRemainTime);
			if (lasttime > 0) {
				// Only whole periods count. For example, with cd 28800 seconds and 70000 elapsed,
				// count is 2, clamped to the room left below maxcount. resetRemainTime then
				// advances by exactly count * cd.
				var count = (int)(lasttime / cd);
				count = Mathf.Clamp (count, 0, maxcount - resetData.resetRemainCount);
				resetData.resetRemainCount += count;
				resetData.resetRemainTime += count * cd;
			}
		}
		return resetData;
	}
	public static int getTechPointByBean (t_soldierBean bean)
	{	
		// For example, grade 2 and level 3 give (2 - 1) * 10 + 3 - 1 = 12.
		return (bean.grade - 1) * 10 + bean.level - 1;
	}
	//科技研究点数
	public int getTechStudyPoint ()
	{
		
		var list = beanDic.Values.ToList ();		
		int count = 0;
		
		foreach (var item in list) {	
			count += item.curLev;
		}
		return count;
	}
	public static int getTechStudyPoint (SoldierData soldierData)
	{
		int count = 0;
		var data = BeanFactory.getSoldierBean (soldierData.soldierCid);
		count = getTechPointByBean (data);
		// Subtracts the soldier's remaining techPointCount from the total the soldier table
		// allows.
		count -= soldierData.techPointCount;
		return count;
	}

}
