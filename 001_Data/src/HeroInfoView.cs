/*
 * Shows one hero at a time from the list held by HeroInfoCtr's model. OnLoadCompleted binds the
 * fields and reads herosList, which is either a hero list or a single c_HeroData. displayView then
 * takes curHeroList[Model.curIndex] and fills the info, property and skill panels. Model.curIndex
 * lives in the controller singleton; onNext, onLast and refreshView move it, and curHeroId lets
 * refreshView find the same hero in a rebuilt list. Event 101335 triggers refreshView from
 * AddListener until OnDestroy removes it. Back pops the view and returns the temporary render
 * texture.
 */
using System.Collections.Generic;
using UnityEngine;
using Data.Beans;
using UnityEngine.UI;
using System;
using Message;
using UnityEngine.EventSystems;
using DG.Tweening;

public class HeroInfoView : UIView
{
	/// <summary>
	/// True while ui_HerocardImage (card face) is active and false while ui_HeroDesBg is active.
	/// flipHeroCard toggles it, and onfadeView sets it back to true before showing another hero.
	/// </summary>
	private bool isShowHeroCard = true;
	public Transform ui_HerosInfoView;
	public Button ui_BackButton;//返回按钮
	public Button ui_LeftButton;//上一个
	public Button ui_RightButton;//下一个
	public Button ui_ProtectButton;//锁定按钮
	public Image ui_LockImage;//锁里头的图片
	public Text ui_ProtectText;//保护文本
	public Transform ui_MiddlePanel;

	public Image ui_ExpProgress;//经验条
	public Image ui_BingliProgress;//兵力条
	public Image ui_TiliProgress;//体力条
	public Image ui_ExpMaxTip;//提供表示经验条已经满了

	public Text ui_LevelText;//等级文本
	public Text ui_BingliText;//兵力文本
	public Text ui_TiliText;//体力文本
	public Text ui_ExpNumText;//可以点去查看--的文本
	public Text ui_BingliNumText;//可以点去查看--的文本
	public Text ui_TiliNumText;//可以点去查看--的文本
	public Text ui_NameText;
	public Text ui_JinjieText;

	public Text ui_PinzhiDesText;
	public Text ui_GongjijuliDesText;

	public Button ui_JinjieButton;
	public Image ui_JinjieTip;//阶新好兵提示
	//我是分割线
	public Image ui_HeroImage;//武将图片
	public Text ui_SoldierNumText;//士兵数量文本
	public Text ui_HeroLvText;//有wu将Lv.10
	public Text ui_SoldierLvText;//十兵Lv 10
	public Text ui_HeroName;//武将名字
	public Text ui_CostText;//武将cost
	public Image ui_SoldierType;//士兵类型图标
	public Image ui_StarLv;//武将品质
	public Text ui_JinjieShuxing;//这个是+3或者+6按钮里头的文本
	public Button ui_HeroCardButton;
	public Transform ui_HeroCardPanel;
	public Transform ui_HeroDesBg;
	public Transform ui_HerocardImage;
	public Image ui_HeroAwakeStatusImage;//武将状态图标
	public ZUIScrollText ui_HeroDesList;

	public Text ui_HeroTextText;//武将描述
	public Text ui_HeroDesTitle;//武将派系

	public Image ui_SoldierDingwei;
	public RawImage ui_ModuleJinjieRawImage;

	public Text ui_DaibingNumAniTxt;

	public Text ui_HeroCostText;
	public Text ui_HeroDingweiText;
	public Text ui_BingzhongTypeText;
	public Image ui_BingzhongTypeIcon;
	public UIScrollRectEx ui_BingzhongSystem;
	public Transform ui_BingzhongContent;
	public Button ui_FirstSkill;
	public Button ui_SecondSkill;
	public Button ui_ThirdSkill;
	public Button ui_ChaijieSkill;
	public Text ui_ChaijieText;

	/// <summary>
	/// Created once in OnLoadCompleted and reused for every hero shown; displaySkillPanel calls
	/// DoStart on all three each time it runs.
	/// </summary>
	HeroSkillInfoComp skill1Comp;
	HeroSkillInfoComp skill2Comp;
	HeroSkillInfoComp skill3Comp;


	public Image ui_AttackIcon;
	public Image ui_DefenceIcon;
	public Image ui_GongchengIcon;
	public Image ui_MarchIcon;
	public Image ui_SkillIcon;

	public Text ui_AttackText;
	public Text ui_DefenceText;
	public Text ui_GongchengText;
	public Text ui_MarchText;
	public Text ui_SkillText;
	public Text ui_AttackNum;
	public Text ui_DefenceNum;
	public Text ui_GongchengNum;
	public Text ui_MarchNum;
	public Text ui_SkillNum;

	public Button ui_LevelButton;
	public Button ui_BingliButton;
	public Button ui_TiliButton;
	public Button ui_AttackButton;
	public Button ui_AttackParaButton;
	public Button ui_DefendButton;
	public Button ui_DefendParaButton;
	public Button ui_GongchengButton;
	public Button ui_GongchengParaButton;
	public Button ui_MarchButton;
	public Button ui_MarchParaButton;
	public Button ui_SkillTechButton;
	public Button ui_SkillTechParaButton;
	public Button ui_BingzhongButton;
	public Button ui_CostButton;
	public Button ui_DingweiButton;

	public Transform ui_ShuxingDesImage;
	public Text ui_ShuxingDesText;
	/// <summary>
	/// At most one tooltip clone exists at a time; tempName holds the GameObject name of the button
	/// that owns it, and empty means no owner.
	/// </summary>
	private GameObject curDesObj;

	/// <summary>
	/// Always curHeroList[Model.curIndex] as last picked by displayView.
	/// </summary>
	private c_HeroData curHeroData;
	private List<c_HeroData> curHeroList;
	private string tempName = string.Empty;
	/// <summary>
	/// heroSD.uId for heroes with server data, otherwise heroConfig.t_id; refreshView matches it
	/// against uId in the rebuilt list.
	/// </summary>
	private long curHeroId;
	private bool isSingleHero;
	private long btnEnable = 0;
	/// <summary>
	/// Temporary render texture for the effect on ui_ModuleJinjieRawImage. It is created lazily,
	/// reused while the view is open and released in Back's pop callback.
	/// </summary>
	private RenderTexture texture;
	//领主府buff
	private Message.CityBuff curCityBuff;


	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		// Binds the ui_ fields before anything below reads them.
		AutoSetGoProperty(this);
		SingletonEx<HeroInfoCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		ui_HerosInfoView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

		// Created here so the single-hero branch has a list to add to; the list branch replaces it
		// with the model's own list.
		curHeroList = new List<c_HeroData>();

		ui_ChaijieText.text = BeanFactory.getLanguageContent(30085);
		ui_AttackText.text = BeanFactory.getLanguageContent(10125);
		ui_DefenceText.text = BeanFactory.getLanguageContent(10126);
		ui_GongchengText.text = BeanFactory.getLanguageContent(10127);
		ui_MarchText.text = BeanFactory.getLanguageContent(10128);
		ui_SkillText.text = BeanFactory.getLanguageContent(10129);
		ui_JinjieText.text = BeanFactory.getLanguageContent(19815051);
		//设置属性后面的图片
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_AttackIcon, BeanFactory.getIconNameBeanById(48).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_DefenceIcon, BeanFactory.getIconNameBeanById(49).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GongchengIcon, BeanFactory.getIconNameBeanById(50).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MarchIcon, BeanFactory.getIconNameBeanById(51).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SkillIcon, BeanFactory.getIconNameBeanById(52).pic);

		skill1Comp = new HeroSkillInfoComp();
		skill2Comp = new HeroSkillInfoComp();
		skill3Comp = new HeroSkillInfoComp();

		// herosList holds either a list or a single hero. A single hero is wrapped in a
		// one-element list with curIndex forced to 0, so displayView and the paging checks work
		// the same for both.
		if (SingletonEx<HeroInfoCtr>.Singleton.Model.herosList is List<c_HeroData>)
		{
			isSingleHero = false;
			curHeroList = SingletonEx<HeroInfoCtr>.Singleton.Model.herosList as List<c_HeroData>;
		}
		else if (SingletonEx<HeroInfoCtr>.Singleton.Model.herosList is c_HeroData)
		{
			isSingleHero = true;
			SingletonEx<HeroInfoCtr >.Singleton.Model.curIndex = 0;
			curHeroData = SingletonEx<HeroInfoCtr>.Singleton.Model.herosList as c_HeroData;
			curHeroList.Add(curHeroData);
		}
		// Fills the content first, then plays the opening animation on ui_HerosInfoView.
		displayView();
		openWithAni();
	}

	public override void AddListener()
	{
		base.AddListener();
		ui_BackButton.onClick.AddListener(Back);
		ui_LeftButton.onClick.AddListener(onLast);
		ui_RightButton.onClick.AddListener(onNext);
		ui_ChaijieSkill.onClick.AddListener(onResearchSkill);
		ui_ProtectButton.onClick.AddListener(onLockHero);
		ui_JinjieButton.onClick.AddListener(onJinjie);
		// Event 101335 rebuilds the hero data through refreshView; OnDestroy removes the same
		// handler.
		SingletonTemplate<GlobalED>.Singleton.ED.addListener(101335, refreshView);

		// Every info button maps press to OnButtonDown and both exit and release to OnButtonExit,
		// so the tooltip lives only while the pointer is held down on its button.
		EventTriggerListener.Get(ui_LevelButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_LevelButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_LevelButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_BingliButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_BingliButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_BingliButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_TiliButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_TiliButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_TiliButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_AttackButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_AttackButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_AttackButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_AttackParaButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_AttackParaButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_AttackParaButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_DefendButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_DefendButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_DefendButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_DefendParaButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_DefendParaButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_DefendParaButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_GongchengButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_GongchengButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_GongchengButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_GongchengParaButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_GongchengParaButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_GongchengParaButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_MarchButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_MarchButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_MarchButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_MarchParaButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_MarchParaButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_MarchParaButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_SkillTechButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_SkillTechButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_SkillTechButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_SkillTechParaButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_SkillTechParaButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_SkillTechParaButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_BingzhongButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_BingzhongButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_BingzhongButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_CostButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_CostButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_CostButton.gameObject).onUp = OnButtonExit;
		EventTriggerListener.Get(ui_DingweiButton.gameObject).onDown = OnButtonDown;
		EventTriggerListener.Get(ui_DingweiButton.gameObject).onExit = OnButtonExit;
		EventTriggerListener.Get(ui_DingweiButton.gameObject).onUp = OnButtonExit;

	}
	private void OnButtonDown(GameObject go, BaseEventData eventData)
	{
		// While another button owns a tooltip, presses elsewhere are ignored. Ownership is
		// compared by GameObject name, so buttons with equal names count as one owner.
		if (!tempName.Equals(go.name) && !StringExtension.isNullOrEmpty(tempName))
		{
			return;
		}
		tempName = go.name;
		// A repeated press on the owning button replaces its old clone instead of stacking a
		// second one.
		if (curDesObj != null)
		{
			DestroyImmediate(curDesObj);
		}

		curDesObj = Instantiate(ui_ShuxingDesImage.gameObject);
		// Parenting to the pressed button's parent puts the clone in the button's local
		// coordinates, so the button's localPosition can be reused below.
		curDesObj.transform.SetParent(go.transform.parent);
		curDesObj.transform.localPosition = Vector3.zero;
		curDesObj.transform.localScale = Vector3.one;
		// Picks the language id of the tooltip text; all five Para buttons share one id. A button
		// not listed keeps desid 0.
		int desid = 0;
		if (go == ui_LevelButton.gameObject)
		{
			desid = 19817007;
		}
		else if (go == ui_BingliButton.gameObject)
		{
			desid = 19817008;
		}
		else if (go == ui_TiliButton.gameObject)
		{
			desid = 19817009;
		}
		else if (go == ui_BingzhongButton.gameObject)
		{
			desid = 19817010;
		}
		else if (go == ui_CostButton.gameObject)
		{
			desid = 19817012;
		}
		else if (go == ui_DingweiButton.gameObject)
		{
			desid = 19817011;
		}
		else if (go == ui_AttackButton.gameObject)
		{
			desid = 19817001;
		}
		else if (go == ui_DefendButton.gameObject)
		{
			desid = 19817002;
		}
		else if (go == ui_GongchengButton.gameObject)
		{
			desid = 19817003;
		}
		else if (go == ui_MarchButton.gameObject)
		{
			desid = 19817004;
		}
		else if (go == ui_SkillTechButton.gameObject)
		{
			desid = 19817005;
		}
		else if (go == ui_AttackParaButton.gameObject ||
			go == ui_DefendParaButton.gameObject ||
			go == ui_GongchengParaButton.gameObject ||
			go == ui_MarchParaButton.gameObject ||
			go == ui_SkillTechParaButton.gameObject)
		{
			desid = 19817006;
		}
		// With desid 0 the clone's text, size and position are left as instantiated, and it is not
		// explicitly activated.
		if (desid > 0)
		{
			curDesObj.transform.FindChild("ShuxingDesText").GetComponent<Text>().text = BeanFactory.getLanguageContent(desid);
			ZUITools.FixTextBoundsToItsContent(curDesObj.transform.FindChild("ShuxingDesText").GetComponent<Text>(), false, true, 0f);
			Vector2 textSize = curDesObj.transform.FindChild("ShuxingDesText").GetComponent<RectTransform>().sizeDelta;
			// The box height is the fitted text height plus 10; for example, text 40 high gives a
			// box 50 high.
			curDesObj.GetComponent<RectTransform>().sizeDelta = new Vector2(curDesObj.GetComponent<RectTransform>().sizeDelta.x, textSize.y + 10f);
			// Places the box centre 80 plus half its height above the button. With a button at y
			// 100 and a box 50 high, y is 100 + 80 + 25 = 205, so a centred box's lower edge sits
			// at 180.
			curDesObj.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 80f + curDesObj.GetComponent<RectTransform>().sizeDelta.y * 0.5f, go.transform.localPosition.z);
			curDesObj.SetActive(true);
		}
	}
	private void OnButtonExit(GameObject go, BaseEventData eventData)
	{
		// Only the owner's exit or release removes the tooltip; exits from other buttons leave it
		// in place.
		if (curDesObj == null || !tempName.Equals(go.name))
		{
			return;
		}
		curDesObj.SetActive(false);
		// Clearing the owner lets the next press on any button open a tooltip.
		tempName = string.Empty;
		DestroyImmediate(curDesObj);
	}
	void OnButtonCancle(BaseEventData eventData)
	{
		// Same teardown as OnButtonExit but without the owner check.
		if (curDesObj == null)
		{
			return;
		}
		curDesObj.SetActive(false);
		tempName = string.Empty;
		DestroyImmediate(curDesObj);
	}

	void setIsCanDecompse()
	{
		bool isCanDecompse = curHeroData.isHaveDecomposeSkill();
		// Grays the decompose button and its child images when the hero lacks a decompose skill.
		// The button stays clickable, and onResearchSkill shows a notice in that case.
		ui_ChaijieSkill.gameObject.setToGrayIncludeChilds<Image>(!isCanDecompse);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Clears the controller's reference before the click handlers are removed.
		SingletonEx<HeroInfoCtr>.Singleton.view = null;
		ui_BackButton.onClick.RemoveListener(Back);
		ui_LeftButton.onClick.RemoveListener(onLast);
		ui_RightButton.onClick.RemoveListener(onNext);
		ui_ChaijieSkill.onClick.RemoveListener(onResearchSkill);
		ui_ProtectButton.onClick.RemoveListener(onLockHero);
		ui_JinjieButton.onClick.RemoveListener(onJinjie);
		SingletonTemplate<GlobalED>.Singleton.ED.removeListener(101335, refreshView);

	}
	public void showAdvanceEffect()
	{

		// The texture is fetched once at 256x256 and reused on later calls until Back releases it.
		if (texture == null)
		{
			texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
			texture.name = "JinjieEffect";
		}
		ui_ModuleJinjieRawImage.texture = texture;
		ui_ModuleJinjieRawImage.gameObject.SetActive(true);
		// Removing the effect before adding it restarts it instead of running two copies. The
		// completion callback hides the raw image and removes the effect again.
		SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_jinjie");
		SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_jinjie", ui_ModuleJinjieRawImage);
		SingletonEx<CommonCtr>.Singleton.effectComplete("UIeffect_jinjie", delegate ()
		{
			ui_ModuleJinjieRawImage.gameObject.SetActive(false);
			SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_jinjie");
		});



		var startPos = ui_DaibingNumAniTxt.transform.localPosition;
		// Each call makes its own floating "+ advancedCount" clone from the template, at the
		// template's position and parent.
		var txt = Instantiate(ui_DaibingNumAniTxt.gameObject).getComponent<Text>();
		txt.text = "+ " + curHeroData.heroSD.advancedCount;
		txt.gameObject.SetActive(true);
		txt.transform.SetParent(ui_DaibingNumAniTxt.transform.parent);
		txt.transform.localPosition = startPos;
		txt.transform.localScale = Vector3.one;
		int fontsize = 22;
		// Font size grows from 22 to 55 over 0.3s, then after a 0.1s delay shrinks to 16 over
		// 0.12s, and the clone is destroyed. The null checks use Unity's destroyed-object equality
		// so updates stop if the clone is gone.
		DOTween.To(() => fontsize, x => fontsize = x, 55, 0.3f).OnUpdate(() =>
		{
			if (txt != null)
				txt.fontSize = fontsize;
		}).OnComplete(delegate ()
		{
			DOTween.To(() => fontsize, x => fontsize = x, 16, 0.12f).SetDelay(0.1f).OnUpdate(() =>
			{
                if (txt != null)
                    txt.fontSize = fontsize;
			}).OnComplete(() =>
			{
				DestroyImmediate(txt.gameObject);
			});
		});
	}
	private void refreshView(BaseEvent evt)
	{
		// The list is rebuilt from DataMgr and sorted with ArmyConfigCtr's comparer before the
		// recruit view is told to refresh.
		List<c_HeroData> infos = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad();
		infos.Sort(SingletonEx<ArmyConfigCtr>.Singleton.SortHeroInfoByStatusAndStar);
		GlobalED.dispatchEvent(EventId.onRefreshRecruitView, null);
		// In list mode the refreshed list replaces curHeroList, and curIndex moves to wherever
		// curHeroId now sits. If no uId matches, curIndex keeps its previous value.
		if (!isSingleHero)
		{
			for (int i = 0; i < infos.Count; i++)
			{
				if (infos[i].heroSD.uId == curHeroId)
				{
					SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex = i;
				}
			}
			curHeroList = infos;
		}
		else
		{
			// In single mode only the entry at curIndex is replaced, and only when the refreshed
			// list contains the same uId.
			for (int i = 0; i < infos.Count; i++)
			{
				if (infos[i].heroSD.uId == curHeroId)
				{
					// Compares advancedCount before the old entry is overwritten. A change
					// restarts the effect on the raw image, using the same lazy texture as
					// showAdvanceEffect.
					if (curHeroList[SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex].heroSD.advancedCount != infos[i].heroSD.advancedCount)
					{
						if (texture == null)
						{
							texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
						}
						ui_ModuleJinjieRawImage.texture = texture;
						SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_jinjie");
						SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_jinjie", ui_ModuleJinjieRawImage);
					}
					curHeroList[SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex] = infos[i];
				}
			}
		}
		// Redraws from whichever list and index the branch above left in place.
		displayView();
	}
	private void openWithAni()
	{
		ToolsEx.showViewWithAni(ui_HerosInfoView.gameObject, null);
	}

	public override void Back()
	{
		base.Back();
		// The cleanup runs in the pop callback, after the view is popped: it shows the
		// choukaScene, stops the effect and returns the texture so it is not held after the view
		// closes.
		SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
		{
			SingletonEx<RecruitHeroCtr>.Singleton.showChoukaScene();
			SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_jinjie");
			if (texture != null)
			{
				RenderTexture.ReleaseTemporary(texture);
				texture.Release();
				texture = null;
			}
		});
	}

	//----------------------------
	//下面是监听方法
	//----------------------------
	public void onResearchSkill()
	{
		// Uses the same check as setIsCanDecompse. It opens the makeSkill detail of the hero's
		// herolist bean and passes -1 as the uid for heroes without server data; otherwise it
		// shows a notice for 2 seconds.
		bool isCanDecompse = curHeroData.isHaveDecomposeSkill();

		if (isCanDecompse)
		{
			t_herolistBean herolistBean = BeanFactory.getHerolistBean(curHeroData.heroConfig.t_id);
			SingletonEx<CommonCtr>.Singleton.ShowSkillDetailByDecompose(
				herolistBean.makeSkill,
				curHeroData.heroSD == null ? -1 : curHeroData.heroSD.uId
				);
		}
		else
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10191), 2f);
		}
	}
	private void onLockHero()
	{
		// Passes the protected flag as currently stored and leaves the lock or unlock choice to
		// the controller. The lock icon and text change only when displayView runs again.
		SingletonEx<HeroInfoCtr>.Singleton.reqLockOrUnlockHero(curHeroData.heroSD.uId, curHeroData.heroSD.@protected);
	}

	private void onJinjie()
	{
		// Opening the advance screen is allowed only in the model's isNormal mode, which also
		// decides the button's visibility in displayPropertyPanel.
		if (SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal)
		{
			SingletonEx<AdvanceHeroCtr>.Singleton.show(curHeroData);
		}
	}
	private void onNext()
	{
		// Stops at the last entry; with 3 heroes at index 2 nothing happens, matching displayView
		// hiding the right button there.
		if (SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex + 1 < curHeroList.Count)
		{
			SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex++;
			onfadeView();

		}
	}
	private void onLast()
	{
		// Stops at index 0, matching displayView hiding the left button there.
		if (SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex > 0)
		{
			SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex--;
			onfadeView();
		}

	}
	private void onfadeView()
	{
		// Fades the middle panel to half alpha over 0.5s, swaps content, then fades back to full
		// over 0.5s. curIndex has already moved, but the new hero is drawn only when the first
		// fade completes.
		ui_MiddlePanel.gameObject.GetComponent<CanvasGroup>().DOFade(0.5f, 0.5f).OnComplete(() =>
		{
			// If the card shows its back, Rotate adds -180 degrees to the -180 left by
			// flipHeroCard, so the new hero always appears face up.
			if (!isShowHeroCard)
			{
				isShowHeroCard = !isShowHeroCard;
				ui_HeroCardPanel.Rotate(new Vector3(0, -180f, 0));
				ui_HeroDesBg.gameObject.SetActive(!isShowHeroCard);
				ui_HerocardImage.gameObject.SetActive(isShowHeroCard);
			}
			displayView();
			ui_MiddlePanel.gameObject.GetComponent<CanvasGroup>().DOFade(1f, 0.5f).OnComplete(() =>
			{

			});
		});
	}
	private void flipHeroCard()
	{
		isShowHeroCard = !isShowHeroCard;
		// Blocks further flips until the second tween ends, so a flip cannot start halfway through
		// another.
		ui_HeroCardButton.interactable = false;
		// Each flip is two 0.5s turns: face to back goes to -90 then -180 degrees, back to face
		// goes to -270 then -360. The children swap at -90 or -270, where the card is edge-on, so
		// the swap is not seen.
		if (isShowHeroCard)
		{
			ui_HeroCardPanel.DORotate(new Vector3(0, -270f, 0), 0.5f).OnComplete(() =>
			{
				ui_HeroDesBg.gameObject.SetActive(!isShowHeroCard);
				ui_HerocardImage.gameObject.SetActive(isShowHeroCard);
				ui_HeroCardPanel.DORotate(new Vector3(0, -360f, 0), 0.5f).OnComplete(() =>
				{
					ui_HeroCardButton.interactable = true;
				});
			});
		}
		else
		{
			ui_HeroCardPanel.DORotate(new Vector3(0, -90f, 0), 0.5f).OnComplete(() =>
			{
				ui_HeroDesBg.gameObject.SetActive(!isShowHeroCard);
				ui_HerocardImage.gameObject.SetActive(isShowHeroCard);
				ui_HeroCardPanel.DORotate(new Vector3(0, -180f, 0), 0.5f).OnComplete(() =>
				{
					ui_HeroCardButton.interactable = true;
				});
			});
		}
	}
	//-----------我是手动匹配分割线---------
	public void displayView()
	{
		// The skill and decompose buttons take clicks only in isNormal mode.
		ui_ChaijieSkill.enabled = SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal;
		ui_FirstSkill.enabled = SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal;
		ui_SecondSkill.enabled = SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal;
		ui_ThirdSkill.enabled = SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal;
		int max = curHeroList.Count;
		int curIndex = SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex;
		// Left is hidden at index 0 and right at the last index; a one-hero list hides both.
		ui_LeftButton.gameObject.SetActive(curIndex == 0 ? false : true);
		ui_RightButton.gameObject.SetActive(curIndex + 1 == max ? false : true);
		curHeroData = curHeroList[SingletonEx<HeroInfoCtr>.Singleton.Model.curIndex];
		// Heroes without heroSD are identified by their config id.
		curHeroId = curHeroData.heroSD == null ? curHeroData.heroConfig.t_id : curHeroData.heroSD.uId;
		setIsCanDecompse();
		displayHeroInfo();
		displayPropertyPanel();
		displaySkillPanel();
		// Heroes without server data cannot be locked, so the protect button is hidden for them.
		if (curHeroData.heroSD == null)
		{
			ui_ProtectButton.gameObject.SetActive(false);
		}
	}

	private void displayHeroInfo()
	{
		// Lock sprite and text follow the protected flag; heroes without heroSD show the unlocked
		// state.
		if (curHeroData.heroSD != null && curHeroData.heroSD.@protected)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LockImage, "hero_tubiao");
			ui_ProtectText.text = BeanFactory.getLanguageContent(10110);
		}
		else
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LockImage, "hero_tubiao2");
			ui_ProtectText.text = BeanFactory.getLanguageContent(10109);
		}

		//显示经验进度条--------------------------------
		if (curHeroData.heroSD != null)
		{
			var curExpPro = ToolsEx.getHeroExp(curHeroData.heroSD.exp, curHeroData.heroSD.cId);
			// At or above the level cap for the current advancedCount, the bar is full, the number
			// text is empty and the max tip is shown.
			if (curHeroData.Level >= ToolsEx.getHeroLvLimit(curHeroData.heroSD.advancedCount))
			{
				ui_ExpProgress.fillAmount = 1;
				ui_ExpNumText.text = string.Empty;
				ui_ExpMaxTip.gameObject.SetActive(true);
			}
			else
			{
				// The fraction uses limit + 1; value 30 with limit 99 gives 0.3 and the text
				// "30/100".
				ui_ExpProgress.fillAmount = (float)curExpPro.value / (curExpPro.limit + 1.0f);
				ui_ExpNumText.text = curExpPro.value + "/" + (curExpPro.limit + 1);
				ui_ExpMaxTip.gameObject.SetActive(false);
			}
			t_anythingBean heroPowerLimit = BeanFactory.getAnythingBean(62);
			// Power is shown against anything bean 62's value.
			ui_TiliProgress.fillAmount = (float)SingletonEx<DataMgr>.Singleton.getHeroPower(curHeroData.heroSD) / (float)heroPowerLimit.value;
			ui_TiliNumText.text = SingletonEx<DataMgr>.Singleton.getHeroPower(curHeroData.heroSD) + "/" + heroPowerLimit.value;
			int soldierMax = ToolsEx.getSoldierLimit(curHeroData.Level, curHeroData.city);
		}
		else
		{
			// Heroes without server data show empty bars and "--/--".
			ui_ExpProgress.fillAmount = 0;
			ui_ExpNumText.text = "--/--";
			ui_ExpMaxTip.gameObject.SetActive(false);
			ui_TiliProgress.fillAmount = 0;
			ui_TiliNumText.text = "--/--";
		}
		if (curHeroData.IsInTroop)
		{
			//计算兵力加成
			if ((RegionMapManager.Singleton.GetMapElementTypeById(curHeroData.city.elementType) == TileTypeEnum.FenJiDi ||
				RegionMapManager.Singleton.GetMapElementTypeById(curHeroData.city.elementType) == TileTypeEnum.ZhuJiDi))
			{
				curCityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(curHeroData.city.uId);
			}
			else
			{
				curCityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(curHeroData.birthCity.uId);
			}
			// This branch reads heroSD.military, so heroes in a troop must have heroSD. At level 5
			// with heroArmyCount 200 the maximum is 700, and military 350 gives fill 0.5 and
			// "350/700".
			int soldierMax = curCityBuff.heroArmyCount + curHeroData.Level * 100;
			ui_BingliProgress.fillAmount = (float)curHeroData.heroSD.military / soldierMax;
			ui_BingliNumText.text = curHeroData.heroSD.military + "/" + soldierMax;
			ui_SoldierNumText.text = curHeroData.heroSD.military.ToString();
		}
		else
		{
			ui_BingliProgress.fillAmount = 0;
			ui_BingliNumText.text = "--";
			ui_SoldierNumText.text = "--";
		}
		// The awake flag picks one of two sprites for the card status icon.
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroAwakeStatusImage.GetComponent<Image>(), curHeroData.isAwake ? "hero_kapaijuexing" : "hero_dakapai2");

		ui_LevelText.text = "Lv. " + curHeroData.Level;
		ui_BingliText.text = BeanFactory.getLanguageContent(10029);
		ui_TiliText.text = BeanFactory.getLanguageContent(10111);
		ui_HeroLvText.text = "Lv. " + curHeroData.Level;
		ui_SoldierLvText.text = curHeroData.heroConfig.range.ToString();
		ui_HeroName.text = curHeroData.heroConfig.name;
		ui_CostText.text = curHeroData.heroConfig.cost + string.Empty;
		//武将类型图标，士兵类型图标
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierType, curHeroData.soldierPic);
		//武将定位
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierDingwei, curHeroData.heroConfig.tag);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StarLv, curHeroData.qualityPic);
		//设置武将图片
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroImage, curHeroData.heroConfig.big_card);
		ui_NameText.text = curHeroData.heroConfig.name;
		//品质和攻击距离
		ui_PinzhiDesText.text = BeanFactory.getLanguageContent(19801129) + ":  " + ToolsEx.getHeroQualityName(curHeroData.heroConfig.rank);
		ui_GongjijuliDesText.text = BeanFactory.getLanguageContent(19801130) + ": <color=#8dd0ff>" + curHeroData.heroConfig.range + "</color>";
		ui_HeroDesTitle.text = BeanFactory.getLanguageContent(10122);
		ui_HeroTextText.text = curHeroData.heroConfig.desc;
	}

	private void displayPropertyPanel()
	{
		int level = curHeroData.Level;
		// Each stat line combines level, the hero's ratio and grow values, and the soldier
		// config's base value through ToolsEx.propertyText.
		ui_AttackNum.text = ToolsEx.propertyText(level, curHeroData.heroConfig.attackRatio, curHeroData.heroConfig.attackGrow, curHeroData.soldierConfig.attack, curHeroData);
		ui_DefenceNum.text = ToolsEx.propertyText(level, curHeroData.heroConfig.armorRatio, curHeroData.heroConfig.armorGrow, curHeroData.soldierConfig.armor, curHeroData);
		ui_GongchengNum.text = ToolsEx.propertyText(level, curHeroData.heroConfig.siegeRatio, curHeroData.heroConfig.siegeGrow, curHeroData.soldierConfig.siege, curHeroData);
		ui_MarchNum.text = ToolsEx.propertyText(level, curHeroData.heroConfig.speed, curHeroData.heroConfig.speedGrow, curHeroData.soldierConfig.speed, curHeroData);
		ui_SkillNum.text = ToolsEx.propertyText(level, curHeroData.heroConfig.technic, curHeroData.heroConfig.technicGrow, curHeroData.soldierConfig.technic, curHeroData);

		if (curHeroData.heroSD != null)
		{
			// Shown only in isNormal mode while advancedCount is below the advance limit for the
			// hero's rank.
			ui_JinjieButton.gameObject.SetActive((SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal && curHeroData.heroSD.advancedCount < ToolsEx.getAdvanceLimit(curHeroData.heroConfig.rank)));
			ui_JinjieShuxing.gameObject.SetActive(true);
			// A count of 0 or less shows nothing; 3 shows "+3".
			ui_JinjieShuxing.text = curHeroData.heroSD.advancedCount <= 0 ? string.Empty : ("+" + curHeroData.heroSD.advancedCount);
		}
		else
		{
			ui_JinjieButton.gameObject.SetActive(false);
			ui_JinjieShuxing.gameObject.SetActive(true);
			ui_JinjieShuxing.text = string.Empty;
		}
		// Runs only when the button is active, which the branches above allow only with heroSD
		// set. The tip shows when more than one Hero shares this cId.
		if (ui_JinjieButton.gameObject.activeSelf)
		{
			List<Hero> dataList = SingletonEx<DataMgr>.Singleton.getHeroByHeroCid(curHeroData.heroSD.cId);
			ui_JinjieTip.gameObject.SetActive(dataList.Count > 1);
		}
	}

	private void displaySkillPanel()
	{
		ui_HeroCostText.text = "Cost: <color=#8dd0ff>" + curHeroData.heroConfig.cost + "</color>";
		ui_HeroDingweiText.text = BeanFactory.getLanguageContent(10112) + ": <color=#8dd0ff>" + curHeroData.heroConfig.tagText + "</color>";
		ui_BingzhongTypeText.text = BeanFactory.getLanguageContent(10113) + ":";
		ZUITools.FixTextBoundsToItsContent(ui_BingzhongTypeText, true, false);
		// Both i-- and i++ leave i at 1, so each pass destroys the child at index 1 until only the
		// first child remains; DestroyImmediate lowers childCount at once.
		for (int i = 1; i < ui_BingzhongContent.childCount; i--, i++)
		{
			DestroyImmediate(ui_BingzhongContent.GetChild(i).gameObject);
		}

		// Adds one icon and one text cloned from the templates, so the row holds the kept first
		// child plus these two.
		GameObject obj = Instantiate(ui_BingzhongTypeIcon.gameObject);
		obj.SetActive(true);
		obj.transform.SetParent(ui_BingzhongContent);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		SingletonTemplate<Res>.Singleton.SetImageSprite(obj.GetComponent<Image>(), curHeroData.soldierPic);
		GameObject obj1 = Instantiate(ui_BingzhongTypeText.gameObject);
		obj1.SetActive(true);
		obj1.transform.SetParent(ui_BingzhongContent);
		obj1.transform.localScale = Vector3.one;
		obj1.transform.localPosition = Vector3.zero;
		obj1.getComponent<Text>().text = ToolsEx.getSoldierTypeName(curHeroData.soldierConfig.arms);
		ZUITools.FixTextBoundsToItsContent(obj1.getComponent<Text>(), true, false);
		// The scroll offset is saved before relisting and repositioning, so the row does not jump
		// back.
		float curOffset = ui_BingzhongSystem.GetOffset();
		ui_BingzhongSystem.ReListChildern();
		ui_BingzhongSystem.Reposition(true);
		ui_BingzhongSystem.GotoOffset(curOffset);

		if (curHeroData.heroSD != null)
		{
			// For owned heroes slot 1 is always open. Slot 2 opens when Level reaches anything
			// bean 55's value. Slot 3 opens when Level reaches bean 76's value and the first
			// skill's level reaches bean 77's value.
			skill1Comp.DoStart(ui_FirstSkill.gameObject, curHeroData.heroSD.fristSkillCId, true, curHeroData.heroSD.canUseWakeSkill, 1, curHeroData.heroSD);
			t_anythingBean sencondSkillOpen = BeanFactory.getAnythingBean(55);
			bool isOpen = false;
			if (curHeroData.Level >= sencondSkillOpen.value)
			{
				isOpen = true;
			}
			else
			{
				isOpen = false;
			}
			skill2Comp.DoStart(ui_SecondSkill.gameObject, curHeroData.heroSD.secondSkillCId, isOpen, curHeroData.heroSD.canUseWakeSkill, 2, curHeroData.heroSD);

			t_anythingBean awakeSkillLeveLimit = BeanFactory.getAnythingBean(76);
			t_anythingBean awakeSkillSkillLeveLimit = BeanFactory.getAnythingBean(77);
			t_skillBean skillbean = BeanFactory.getSkillBean(curHeroData.heroSD.fristSkillCId);
			if (curHeroData.Level >= awakeSkillLeveLimit.value && skillbean.level >= awakeSkillSkillLeveLimit.value)
			{
				isOpen = true;
			}
			else
			{
				isOpen = false;
			}

			skill3Comp.DoStart(ui_ThirdSkill.gameObject, curHeroData.heroSD.wakeSkillCId, isOpen, curHeroData.heroSD.canUseWakeSkill, 3, curHeroData.heroSD);
		}
		else
		{
			// Heroes without server data show the config skill in slot 1; slots 2 and 3 get id 0
			// and stay closed.
			skill1Comp.DoStart(ui_FirstSkill.gameObject, curHeroData.heroConfig.skill, true, false, 1, curHeroData.heroSD);
			skill2Comp.DoStart(ui_SecondSkill.gameObject, 0, false, false, 2, curHeroData.heroSD);
			skill3Comp.DoStart(ui_ThirdSkill.gameObject, 0, false, false, 3, curHeroData.heroSD);
		}
	}
}
