/*
 * Shows the hero catalogue screen. Once loaded, it registers itself with HeroTujianCtr, points its
 * canvas at the main UI camera and hides the card template. It then fills the card container with
 * one clone per hero from getHeroIdLsit and plays the open animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HeroTujianView:UIView {

	[AutoSetAttribute]
	public Transform ui_HeroTujianView;
	[AutoSetAttribute]
	public Transform ui_DownLineImage;
	[AutoSetAttribute]
	public Text ui_TitleText;
	[AutoSetAttribute]
	public Button ui_BackButton;
	[AutoSetAttribute]
	public Transform ui_HerosCardsContent;
	[AutoSetAttribute]
	public Transform ui_HeroCardItem;
	

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		AutoSetGoProperty(this);
		SingletonEx<HeroTujianCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		ui_HeroTujianView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

		ZUIFixScreen.init(ui_DownLineImage);

		ui_HeroCardItem.gameObject.SetActive(false);
		ui_TitleText.text = BeanFactory.getLanguageContent(20324);
		ui_BackButton.onClick.AddListener(Back);
		displayView();
		openWithAni();
	}


	private void displayView(){
		List<c_HeroData> herosList = SingletonEx<HeroTujianCtr>.Singleton.getHeroIdLsit();
		// The i--,i++ step leaves i at 0, so each pass destroys the current first child.
		// DestroyImmediate lowers childCount at once, and the loop ends when the container is
		// empty.
		for(int i=0;i<ui_HerosCardsContent.childCount;i--,i++){
			GameObject.DestroyImmediate(ui_HerosCardsContent.GetChild(i).gameObject);
		}
		for(int i=0;i<herosList.Count;i++){
			GameObject nGo = GameObject.Instantiate(ui_HeroCardItem.gameObject);
			// Each card receives the whole hero list plus its own index, not a single hero.
			new HeroCardCellComponent().DoStart(nGo,new HeroCardCellData{heroDatas = herosList,heroIndex=i});
			nGo.SetActive(true);
			nGo.transform.SetParent(ui_HerosCardsContent);
			nGo.transform.localScale = Vector3.one;
			nGo.transform.localPosition = Vector3.zero;
		}

	}

	private void openWithAni(){
		ui_HeroTujianView.gameObject.showViewWithAni(null);
	}

	public override void Back() {
		base.Back();
		UIMgr.Singleton.PopView();
	}



}
