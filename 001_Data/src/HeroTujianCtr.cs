/*
 * Lists the heroes a recruit pool can yield. getHeroIdLsit looks up the recruit info by
 * Model.bagId, so bagId must be set first. It joins the weight_common strings of the pool and its
 * child pools, keeps each distinct hero id, builds hero data for each one and sorts the result.
 */
using UnityEngine;
using System.Collections.Generic;
using Data.Beans;

public class HeroTujianModel{
	public long bagId;
}

public class HeroTujianCtr : Controller<HeroTujianCtr> {
	public HeroTujianView view;

	public override void initService(){
		base.initService ();
	}
		
	private HeroTujianModel _model;
	public HeroTujianModel Model{
		get{
			if(_model == null){
				_model = new HeroTujianModel();
			}
			return _model;
		}
		set{
			_model = value;
		}
	}

	public List<c_HeroData> getHeroIdLsit(){
		string weightStr = string.Empty;
		Message.RecruitInfo info = DataMgr.Singleton.getRecruitInfoById(Model.bagId);
		if(info!=null){
			Data.Beans.t_recruitBean recruitBean = BeanFactory.getRecruitBeanById(info.bagCId);
			if(recruitBean!=null){
				weightStr = recruitBean.weight_common;
				if(info.childBagCId!=null&&info.childBagCId.Count>0){
					foreach(int cid in info.childBagCId){
						t_recruitBean child = BeanFactory.getRecruitBeanById(cid);
						if(child!=null){
							// Child entries are appended with ';' so the combined string splits
							// the same way as a single pool.
							weightStr+=(";"+child.weight_common);
						}
					}
				}
			}
		}
		List<int> heroIdList = new List<int>();
		if(!string.IsNullOrEmpty(weightStr)){
			string[] weightEntries = weightStr.split(';');
			for(int i=0;i<weightEntries.Length;i++){
				if(string.IsNullOrEmpty(weightEntries[i])){
					continue;
				}
				// Each entry is read as id+weight, and only the id is kept. The IndexOf check
				// drops an id that already appeared in any pool.
				int[] idAndWeight = weightEntries[i].splitToIntArray('+');
				if(heroIdList.IndexOf(idAndWeight[0])==-1){
					heroIdList.add(idAndWeight[0]);
				}
			}
		}

		List<c_HeroData> retList = new List<c_HeroData>();
		foreach(int n in heroIdList){
			c_HeroData heroData = new c_HeroData();
			heroData.initCId(n);
			retList.Add(heroData);
		}

		// Sorts by t_id/100000 descending, then by t_id%100000 ascending. For example, 312005
		// comes before 210001, and 310002 comes before 310009.
		retList.Sort((a,b)=>{
			int x = a.heroConfig.t_id/100000;
			int y = b.heroConfig.t_id/100000;
			if(x>y) return -1;
			else if(x<y) return 1;
			x = a.heroConfig.t_id%100000;
			y = b.heroConfig.t_id%100000;
			if(x>y) return 1;
			else if(x<y) return -1;
			else return 0;
		});

		return retList;
	}



}
