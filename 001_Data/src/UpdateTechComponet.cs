/*
 * Shows the upgrade panel for one soldier tech and sends the upgrade request. display fills in the
 * icon, the name and the next level's property text. It then picks one of three states: maximum
 * level, locked behind a prerequisite, or upgradable for one point, with the button greyed when
 * points run short. refresh re-reads the tech from the model's beanDic by tech_id, plays the
 * effect and redisplays, so it belongs after a model update. showEffect renders an effect into a
 * temporary RenderTexture that its completion callback releases. onclick requests the next level's
 * t_id and may advance the guide.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using UnityEngine.Events;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.CustomPlugins;

using Message;
public class UpdateTechComponet :ComponentEx
{
	public RawImage ui_IconRawImage;
	public Text ui_UpdateTitle;
	public Text ui_UpdateTip1;

	public Image ui_IconImg;
	public ZUIScrollText ui_UpdateTipTxt1;
	public Text ui_UpdateTipTxt2;

	public Button ui_UpdateBtn;
	public Text ui_UpdateBtnTxt;
	public Text ui_LockTip;

	/// <summary>
	/// 当前科技数据
	/// </summary>
	SoldierTechData info;

	/// <summary>
	/// Render target for the effect. It is created in showEffect, then released and set back to
	/// null when the effect completes.
	/// </summary>
	RenderTexture texture;

	public  void DoStart (GameObject go)
	{
		AutoSetGoProperty<UpdateTechComponet>(this,go);

		ui_UpdateBtn.onClick.AddListener(onclick);
		ui_UpdateTitle.text = BeanFactory.getLanguageContent (16120003);
		ui_UpdateBtnTxt.text = BeanFactory.getLanguageContent (30083);
	}

	public void display (SoldierTechData data)
	{
		info = data;
		SingletonTemplate<Res>.Singleton.SetImageSprite (ui_IconImg, info.bean.name);
		ui_UpdateTip1.text = info.bean.tech_name;
		//提示
		var beanList = BeanFactory.getSoldierTechBeanByType (info.bean.soldier,info.bean.tech_id,info.curLev != info.bean.max_level ? info.curLev+1:info.curLev);
		if (beanList.Count >0) {
			// Wraps the first match in a one-item list, since setTechPropTxt takes a list.
			ui_UpdateTipTxt1.SetText (SingletonEx<SoldierTechCtr>.Singleton.setTechPropTxt (new System.Collections.Generic.List<SoldierTechData>{new SoldierTechData(beanList[0].level,beanList[0])}));
		}else {
			ui_UpdateTipTxt1.SetText (string.Empty);
		}

		// Hides all three optional widgets first, so each branch below shows only what its state
		// needs.
		ui_LockTip.gameObject.SetActive (false);
		ui_UpdateBtn.gameObject.SetActive (false);
		ui_UpdateTipTxt2.gameObject.SetActive (false);

		if (info.curLev == info.bean.max_level) {
			ui_LockTip.gameObject.SetActive (true);
			ui_LockTip.text = BeanFactory.getLanguageContent (20224);
			ui_LockTip.color = ColorEx.yellowNormal;
		} else if (SingletonEx<SoldierTechCtr>.Singleton.Model.IsLocked (info.bean)) {
			//锁
			var unBean = BeanFactory.getSoldierTechBean (info.bean.unlock_t_id);
			if (unBean != null)
			{
				ui_LockTip.gameObject.SetActive (true);
				ui_LockTip.text = string.Format (BeanFactory.getLanguageContent (16120004), unBean.tech_name);
				ui_LockTip.color = ColorEx.redNormal;
			}
		} else {
			// Cost of one upgrade in tech points; it goes into both the shortage check and the tip
			// text.
			var optPoint = 1;
			ui_UpdateTipTxt2.gameObject.SetActive (true);
			ui_UpdateBtn.gameObject.SetActive (true);

			string str = string.Empty;

			// For example, 0 points gives 0 - 1 < 0, which greys the button and selects the first
			// text. With 2 points the button stays active and the other text is used.
			if (SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.techPointCount - optPoint < 0) {
				ui_UpdateBtn.gameObject.setToGray (true);
				str = BeanFactory.getLanguageContent (20331);
			} else {
				ui_UpdateBtn.gameObject.setToGray (false);
				str = BeanFactory.getLanguageContent (20249);
			}

			ui_UpdateTipTxt2.text = string.Format (BeanFactory.getLanguageContent (16120002), string.Format (str, SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.techPointCount), optPoint);
		}
	}

	public void refresh ()
	{
		SoldierTechData data = null;
		// Redisplays only when the panel is active, a tech is shown and the model still has an
		// entry for its tech_id. display then swaps that fresh entry into info.
		if (gameObject.activeSelf && info != null && SingletonEx<SoldierTechCtr>.Singleton.Model.beanDic.TryGetValue (info.bean.tech_id, out data) && data != null)
		{
			showEffect ();
			display (data);
		}
	}

	public void showEffect ()
	{
		// Removes any running instance of this effect before starting it again.
		SingletonEx<CommonCtr>.Singleton.removeEffect ("bingzhongyanjiu");

		if (texture == null)
		{
			// Kept while an earlier effect is still running, so back-to-back refreshes reuse one
			// texture.
			texture = RenderTexture.GetTemporary (256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
			texture.name = "bingzhongyanjiuRender";
		}
		
		ui_IconRawImage.texture = texture;
		ui_IconRawImage.gameObject.SetActive (true);
		
		SingletonEx<CommonCtr>.Singleton.addEffect ("bingzhongyanjiu", ui_IconRawImage);
		
		SingletonEx<CommonCtr>.Singleton.effectComplete ("bingzhongyanjiu", () =>
		                                                 {
			ui_IconRawImage.gameObject.SetActive (false);
			SingletonEx<CommonCtr>.Singleton.removeEffect ("bingzhongyanjiu");
			
			RenderTexture.ReleaseTemporary (texture);
			texture.Release ();
			texture = null;
		});
	}

	public void onclick ()
	{
		if (info == null)
		{
			return;
		}
		// Repeats display's checks, so only a tech below max level that is unlocked can be
		// requested.
		if (info.curLev < info.bean.max_level && !SingletonEx<SoldierTechCtr>.Singleton.Model.IsLocked (info.bean)) {

			if (SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.techPointCount > 0) {
				// Fetches level curLev + 1 of the same tech, whose t_id is sent. More than one
				// match is logged as an error.
				var nextBeans = BeanFactory.getSoldierTechBeanByType (info.bean.soldier,info.bean.tech_id,info.curLev + 1);
				if (nextBeans.Count >0)
				{
					SingletonEx<SoldierTechCtr>.Singleton.reqSoldierTech (nextBeans [0].t_id);

					if (nextBeans.Count >1) {
						Debug.LogError("有问题，请呼叫李明。。。。。。。");

					}
				}


			} else {
				// Shown when the soldier has no tech points left.
				SingletonEx<CommonCtr>.Singleton.view.AddNotify (16130001, 2f, true);
			}
		} else {
			Debug.LogError ("达到最高级或者未解锁导致不能解锁 ");
		}
		//buttonClick
		if (SingletonEx<GuideCtr>.Singleton.isGuideOpen) {
			if (SingletonEx<GuideCtr>.Singleton.curIndex == 77) {
				SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("125");
			}
		}
	}
}
