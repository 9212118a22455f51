/*
 * Draws one troop row in the dispatch list and handles its button. DoStart binds widgets and
 * decides whether the troop counts as stationed elsewhere or at its home city. It reads status,
 * index and soldier total from the TroopItem and fills a normal-mode TroopHeroInfoComponent for
 * the troop's hero. It then greys the hero area for any troop not in wait status. isShowWarnInfo
 * compares the troop's soldiers with an estimate for the target tile, and onClick opens the detail
 * panel.
 */
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TroopsCellComponent : ComponentEx
{
	public Transform ui_WarnImage;			//  警示
	public Text ui_WarnText;				//  警示内容
	public Button ui_TroopInfoButton;
	public Transform ui_HeroItem;			//  部队信息
    public Text ui_troopIndex;				//  部队编号
	public Text ui_TroopStatusText;			//  部队状态
	public Text ui_SoldierNumText;			//	部队兵总量
	public Image ui_SoldierIconImage;		//	部队兵种图标

	public TroopItem troop;

	public CityTroopItem cityTroopItem;

	/// <summary>
	/// outstation when the troop's cityId differs from the given city, otherwise birthplace; both
	/// the status and its text are read with this value.
	/// </summary>
	private TroopStatusDisplayType disType;

	private HeroStatusType troopStatus = HeroStatusType.invalid;

	public TroopsCellComponent()
	{

	}

	public void DoStart (GameObject go, TroopItem troop, CityTroopItem cityTroop)
	{
		AutoSetGoProperty(this,go);
		
		// Listeners are cleared first so a reused row does not fire onClick more than once.
		ui_TroopInfoButton.onClick.RemoveAllListeners ();
		ui_TroopInfoButton.onClick.AddListener (onClick);
		this.troop = troop;
		cityTroopItem = cityTroop;

		if(cityTroop != null && troop.troop != null)
		{
			if(cityTroop.city.uId !=  troop.troop.cityId)
			{
				disType = TroopStatusDisplayType.outstation;
			}
			else
			{
				disType = TroopStatusDisplayType.birthplace;
			}
		}
		else
		{
			disType = TroopStatusDisplayType.birthplace;
		}

		troopStatus = troop.getStatus (disType);

		ui_troopIndex.text = (troop.army.uid + 1).ToString();
		ui_TroopStatusText.text = troop.statusText (disType);
		ui_SoldierNumText.text = troop.totalSoldier.ToString();

		TroopHeroInfoComponent heroItem = new TroopHeroInfoComponent();
		heroItem.DoStart(ui_HeroItem.gameObject);
		heroItem.showData(troop.showHeroData, TroopHeroInfoComponent.TroopHeroInfoType.normal);
		bool isHaveHero = heroItem.isCanPaiBing;

		isShowWarnInfo ();

		// Greys the images and texts under the hero area for non-waiting troops, then calls
		// setToGray with false on the hero area's root object itself.
		WindowEventExtension.setToGrayIncludeChilds<Image>(this.ui_HeroItem.gameObject, troopStatus != HeroStatusType.wait);
		WindowEventExtension.setTextToGrayIncludeChilds(this.ui_HeroItem.gameObject, troopStatus != HeroStatusType.wait);
		WindowEventExtension.setToGray (this.ui_HeroItem.gameObject, false);

		// Runs after isShowWarnInfo, so a non-waiting troop never shows the warning.
		if (troopStatus != HeroStatusType.wait) {
			ui_WarnImage.gameObject.SetActive(false);
				}
	}

	public HeroStatusType getTroopStatus()
	{
		return troopStatus;
	}

	//是否显示提示信息
	public void isShowWarnInfo()
	{
		bool isShow = false;
		MapTile tile = SingletonEx<PaibingCtr>.Singleton.model.tile;
		// Only res tiles can warn; for other tiles isShow stays false and the icon is hidden.
		if (tile.elementType == TileTypeEnum.res)
		{
			//  兵数
			int shuliang = troop.totalSoldier; 
			t_guardBean guardBean = BeanFactory.getGuardBean(tile.ElementTypeId);
			//  驻军等级 
			int zhujunlv = guardBean.guardLv;
			//  土匪 
			int tufeiId = 10000 + zhujunlv*100 + 1;
			t_guardTroopBean guard = BeanFactory.getGuardTroopBean(tufeiId);
			//  士兵总数 
			int count = guard.hero1Army + guard.hero2Army + guard.hero3Army;
			float distance = cityTroopItem.getDistance(SingletonEx<PaibingCtr>.Singleton.model.tile.MCoord2);
			
			//  加上距离所需的兵数 
			count += (int)( count * (distance * BeanFactory.getAnythingBean(37).value/100));
			// Either of the two result ids sets its matching warning text, and getTroopWranTip for
			// the current button type then decides visibility.
			int resultId = ToolsEx.getChuzhengTipId(shuliang, count);
			if (resultId == 19801028)
			{
				ui_WarnText.text = BeanFactory.getLanguageContent(19801100); 
				isShow = true;
				isShow = ToolsEx.getTroopWranTip(SingletonEx<PaibingCtr>.Singleton.model.btnType);
			}
			else if(resultId == 19801029)
			{
				ui_WarnText.text = BeanFactory.getLanguageContent(19801101); 
				isShow = true;
				isShow = ToolsEx.getTroopWranTip(SingletonEx<PaibingCtr>.Singleton.model.btnType);
			}
			else
			{
				isShow = false;
			}
		}
		ui_WarnImage.gameObject.SetActive(isShow);
	}

	public void onClick()
	{
		TroopItemDetailInfo detailInfo = new TroopItemDetailInfo ();
		detailInfo.DoStart (SingletonEx<PaibingCtr>.Singleton.view.ui_PanelTroopInfo.gameObject, troop, cityTroopItem);

		// 新手引导   选择部队
		if(SingletonEx<GuideCtr>.Singleton.isGuideOpen)
		{
			// During the guide, dispatches event 5000014 with the current window's name.
			SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000014,UIMgr.Current.Name);
		}
	}
}
