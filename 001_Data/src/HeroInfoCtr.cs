/*
 * Stores the hero info screen's state on a lazily created model and opens that screen. show writes
 * the hero data, starting index and normal flag onto the singleton model, pushes HeroInfoView,
 * hides the region map and calls RecruitHeroCtr. The lock request goes to sendMessage, and the
 * advance effect goes to the view.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Data.Beans;

public class HeroInfoModel{
	public object herosList;
	public int curIndex;
	public bool isNormal=true;
}

public class HeroInfoCtr:Controller<HeroInfoCtr>{
	public HeroInfoView view;

	private HeroInfoModel _model;
	public HeroInfoModel Model{
		get{
			if(_model==null){
				_model = new HeroInfoModel();
			}
			return _model;
		}
		set{
			_model=value;
		}
	}

	public void reqLockOrUnlockHero(long heroId,bool isLock){
		Message.ReqLockOrUnlockHero req = new Message.ReqLockOrUnlockHero();
		req.heroId = heroId;
		// The request carries the inverse of isLock. Callers pass the hero's current lock state,
		// and the toggled state is what gets sent.
		req.@lock = !isLock;
		sendMessage(req);
	}
		

	public void show(object heroData,bool isNormal = true,int curIndex=0){
		AudioAssetManager.Singleton.PlaySoundById(24);
		SingletonEx<HeroInfoCtr>.Singleton.Model.herosList = heroData;
		SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal = isNormal;
		SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex = curIndex;
		UIMgr.Singleton.PushView<HeroInfoView>(true);
		SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
		SingletonEx<RecruitHeroCtr>.Singleton.showChoukaScene();
	}

	public void showAdvanceEffect(){
		if(this.view!=null){
			if(this.view.RootObject!=null){
				this.view.showAdvanceEffect();
			}
		}
	}
}
