/*
 * Binds one skill slot object to a hero. DoStart reads the slot's Image and Button and stores the
 * skill id, the open and awakened flags, the slot index and the hero. displayView then picks a
 * sprite, a label and an EnmuSkillType. onClickSkill switches on that stored type, so displayView
 * has to run before any click; DoStart runs it and clears old listeners so a reused object only
 * fires the new handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class HeroSkillInfoComp:ComponentEx {

	[AutoSetAttribute]
	public Transform ui_SkillLvBgImage;
	[AutoSetAttribute]
	public Text ui_SkillLvText;
	[AutoSetAttribute]
	public Text ui_SkillNameText;
	[AutoSetAttribute]
	public Image ui_SkillTypeIcon;

	private GameObject curObj;
	private Button iconButton;
	private Image skillIcon;
	private bool skillIsOpen;
	private bool heroIsAwark;
	private int idx;
	private int skillid;

	private EnmuSkillType skillType;
	private Message.Hero curHeroInfo;
	public void DoStart(GameObject go,int skillId,bool isOpen,bool isAwark,int skillIndex,Message.Hero heroInfo){
		AutoSetGoProperty(this,go);
		curObj = go;
		skillIcon = curObj.GetComponent<Image>();
		iconButton = curObj.GetComponent<Button>();
		skillIsOpen = isOpen;
		heroIsAwark = isAwark;
		idx = skillIndex;
		skillid = skillId;
		curHeroInfo = heroInfo;
		iconButton.onClick.RemoveAllListeners();
		iconButton.onClick.AddListener(onClickSkill);
		displayView();
	}

	private void displayView(){
		// A positive skill id is a learned skill: its level and name come from the skill config
		// and the slot becomes avalid. A zero or negative id falls through to the locked and empty
		// cases below.
		if(skillid>0){
			ui_SkillLvBgImage.gameObject.SetActive(true);
			t_skillBean skillBean = BeanFactory.getSkillBean(skillid);
			ui_SkillLvText.text = "Lv"+skillBean.level;
			ui_SkillLvText.gameObject.SetActive(true);
			ui_SkillNameText.text = skillBean.name;
			skillType = EnmuSkillType.avalid;
			Res.Singleton.SetImageSprite(skillIcon,skillBean.icon);
		}else{
			ui_SkillLvBgImage.gameObject.SetActive(false);
			ui_SkillLvText.gameObject.SetActive(false);
			if(!skillIsOpen){
				// Closed slots 1 and 2 unlock by level, with the required level read from config
				// entry 55 and appended after "Lv". Any other closed slot becomes unAwark.
				if(idx==1||idx==2){
					t_anythingBean lvelBean = BeanFactory.getAnythingBean(55);
					Res.Singleton.SetImageSprite(skillIcon,"hero_weijuexing");
					ui_SkillNameText.text = BeanFactory.getLanguageContent(10116)+"Lv"+lvelBean.value;
					skillType = EnmuSkillType.unOpen;
				}else{
					Res.Singleton.SetImageSprite(skillIcon,"hero_weijuexing");
					ui_SkillNameText.text = BeanFactory.getLanguageContent(10115);
					skillType = EnmuSkillType.unAwark;
				}
			}else{
				if(idx==1||idx==2){
					Res.Singleton.SetImageSprite(skillIcon,"hero_xuexi");
					ui_SkillNameText.text = BeanFactory.getLanguageContent(10117);
					skillType = EnmuSkillType.canStudy;
				}else if(!heroIsAwark){
					Res.Singleton.SetImageSprite(skillIcon,"hero_xuexi");
					ui_SkillNameText.text = BeanFactory.getLanguageContent(10118);
					skillType = EnmuSkillType.canAwark;
				}else{
					Res.Singleton.SetImageSprite(skillIcon,"hero_xuexi");
					ui_SkillNameText.text = BeanFactory.getLanguageContent(10117);
					skillType = EnmuSkillType.canStudy;
				}
			}
		}
	}

	void onClickSkill(){
		switch(skillType){
		case EnmuSkillType.avalid:
			// With a hero, details come from that hero and this slot index. Without one,
			// skillid/100 goes to the config lookup; for example, 12305 gives 123.
			if(curHeroInfo!=null){
				SingletonEx<CommonCtr>.Singleton.showSkillDetailWithUserHero(curHeroInfo,idx);
			}else{
				SingletonEx<CommonCtr>.Singleton.showSkillDetailWithConfig(skillid/100);
			}
			break;
		case EnmuSkillType.canAwark:
			// Awakening and studying only open when the info screen was shown with isNormal true;
			// otherwise the click does nothing.
			if(SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal){
				SingletonEx<AwakHeroCtr>.Singleton.Model.awakHeroInfo=curHeroInfo;
				// The hero is placed in AwakHeroCtr's model before AwakHeroView replaces the
				// current view, and the callback hides the region map.
				UIMgr.Singleton.ReplaceView<AwakHeroView>(true,LoadingType.invalid,(View view)=>{
					SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
				});
			}
			break;
		case EnmuSkillType.canStudy:
			if(SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal){
				goToStudySkillList();
			}
			break;
		case EnmuSkillType.unOpen:
			t_anythingBean lvelBean = BeanFactory.getAnythingBean(55);
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(10114),lvelBean.value),2.0f);
			break;
		case EnmuSkillType.unAwark:
			t_anythingBean quility1 = BeanFactory.getAnythingBean(76);
			t_anythingBean quility2 = BeanFactory.getAnythingBean(77);
			string contentStr = string.Format(BeanFactory.getLanguageContent(10120),quility1.value)+"\n"+string.Format(BeanFactory.getLanguageContent(10121),quility2.value);
			SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10119),contentStr);
			break;
		}
	}

	public void goToStudySkillList(){
		Debug.LogError("goToStudySkillList");
		// Reads curHeroInfo.uId, so this path needs a non-null hero, unlike the avalid case, which
		// falls back to config.
		SingletonEx<StudySkillListCtr>.Singleton.show(curHeroInfo.uId,idx);
	}
}
