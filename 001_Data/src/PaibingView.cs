/*
 * Runs the dispatch panel. On load it registers itself as PaibingCtr's view. displayView then
 * centers the map on the target tile, lists the cities that have valid troops sorted by distance,
 * selects the first one and animates the panels in. Selecting a city goes through
 * FortressCellComponent.setSelected to displayTroopView, which builds the troop cells and sets the
 * weakGuideToDraft and fullsoldier flags. The animation's completion callback reads those flags.
 * goTemp is shared with the fortress rows to track the selected frame, and isClosed makes
 * closeView act only once.
 */
using Data.Beans;
using Data;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class PaibingView : UIView
{
	/* 用这种电脑自动生成的变量，而不要用自己创建的变量 */
	public Transform ui_PaibingView;
	public Button ui_CloseForPlane;
	public Text ui_PaibingTypeText;
	public Transform ui_PaibingTitleBg;
	public Text ui_DepartText;
	public Transform ui_FortressesTitleImageBg;
	public Transform ui_FortressesImageBg;
	public Transform ui_FortressesListPanel;
	public Transform ui_FortressesListView;
	public Transform ui_FortressesCell;
	public Transform ui_PanelDown;
	public Transform ui_TroopsViewBg;
	public Transform ui_TroopItem;
	public Transform ui_TroopsScrollView;
	public Transform ui_TroopsContent;
	public Transform ui_ChooseTroopBg;
	public Text ui_ChooseTroopText;
    public Transform ui_PanelTroopInfo;

	/// <summary>
	/// This is the troop background's width at load time. displayTroopView uses it as the base
	/// width for a single troop cell.
	/// </summary>
	float troopsViewBgWith;
	/* 结束 */
	
	public Transform goTemp = null;
	
	public List<FortressCellComponent> fortressCellList;
	public List<TroopsCellComponent> troopsCellList;
	/// <summary>
	/// Set by closeView so that repeated close requests pop the view only once.
	/// </summary>
	public bool isClosed;

    /// <summary>
    /// displayTroopView sets these two flags for the selected city, and the completion callback of
    /// the slide-in tween in displayView reads them.
    /// </summary>
    public bool weakGuideToDraft;
    public bool fullsoldier;
    /// <summary>
    /// curCityTroopItem is set whenever a fortress row is selected. curTroopItem is set in
    /// displayTroopView only when weakGuideToDraft becomes true. openArmyconfig reads both.
    /// </summary>
    public CityTroopItem curCityTroopItem;
    public TroopItem curTroopItem;
	
	public PaibingModel model { get { return SingletonEx<PaibingCtr>.Singleton.model;  } }

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		this.isClosed = false;

		// This fills the ui_ fields and must run before any of them are used.
		AutoSetGoProperty (this);
		// Registering here lets FortressCellComponent and PaibingCtr reach this view through the
		// controller.
		SingletonEx<PaibingCtr>.Singleton.view = this;

		this.RootObject.SetActive (true);
		ui_TroopItem.gameObject.SetActive (false);

        ui_PaibingView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        isHideDetailTroopInfoView(true);

		// The controller's model getter never returns null, so this branch always runs.
		if (SingletonEx<PaibingCtr>.Singleton.model != null) {
			ui_PaibingTypeText.text = SingletonEx<PaibingCtr>.Singleton.model.titleText;
		}

		fortressCellList = new List<FortressCellComponent>();
		troopsCellList = new List<TroopsCellComponent>();
		// The close plane stays disabled until the fade in displayView completes, so a tap during
		// the animation does not close the panel.
		ui_CloseForPlane.enabled = false;
		
		// Resetting goTemp keeps a frame from an earlier opening from being treated as the current
		// selection.
		goTemp = null;
		
		// Removing before adding keeps exactly one closeView listener across repeated loads.
		ui_CloseForPlane.onClick.RemoveListener (this.closeView);
		ui_CloseForPlane.onClick.AddListener (this.closeView);

		ui_TroopsScrollView.gameObject.GetComponent<ScrollRect>().horizontal = false;
		// The width is captured before displayView calls displayTroopView, which resizes this
		// background, so every rebuild starts from the original width.
		troopsViewBgWith = ui_TroopsViewBg.gameObject.GetComponent<RectTransform>().sizeDelta.x;
		ui_DepartText.text = BeanFactory.getLanguageContent(20317);
		displayView ();
	}

    /*
     * 下标从0开始
     */
    public void SelectfortressCell(int index)
    {
        // An index at or beyond the count is ignored, e.g. index 0 on an empty list selects
        // nothing.
        if(index < fortressCellList.Count)
        {
            var comp = fortressCellList[index];
            comp.setSelected();
        }
    }
	
	private void displayView(){
		RegionMapManager.Singleton.toMoveToCoordinate (SingletonEx<PaibingCtr>.Singleton.model.tile.MCoord2,null,0.5f,0);
		
		displayFortressView();
		
		// Killing earlier tweens before starting new ones keeps animations from a previous opening
		// from stacking.
		ui_PaibingTitleBg.transform.DOKill ();
		ui_PanelDown.transform.DOKill ();
		ui_PaibingTitleBg.gameObject.GetComponent<CanvasGroup> ().DOFade (1, 1);
		ui_PanelDown.gameObject.GetComponent<CanvasGroup> ().DOFade (1, 1).OnComplete (()=>{
			ui_CloseForPlane.enabled = true;
		});
		
		Vector2 canvesPoint = ui_PaibingView.gameObject.getComponent<CanvasScaler> ().referenceResolution;
		float sHeight = canvesPoint.y * 0.5f;
		float panelDownHeight = ui_PanelDown.gameObject.GetComponent<RectTransform> ().sizeDelta.y * 0.5f;
		// h is half of the lower panel's rect height, and every panel below is placed relative to
		// it. For example, with a height of 400, h is 200: TroopsViewBg starts at y -90 and moves
		// to -18, the scroll view goes from -76 to -28, and ChooseTroopBg goes from -200 to -163.
		float h = ui_PanelDown.gameObject.GetComponent<RectTransform> ().rect.size.y * 0.5f; 
		ui_TroopsViewBg.transform.DOKill ();
		ui_TroopsScrollView.transform.DOKill ();
        ui_ChooseTroopBg.transform.DOKill();
		ui_TroopsViewBg.transform.localPosition = new Vector3 (ui_TroopsViewBg.localPosition.x, (110 - h ), 0);
		ui_TroopsScrollView.transform.localPosition = new Vector3(ui_TroopsScrollView.localPosition.x, (124 - h), 0);
        ui_ChooseTroopBg.transform.localPosition = new Vector3(ui_ChooseTroopBg.localPosition.x, (0 - h), 0);
		ui_TroopsViewBg.transform.DOLocalMoveY(182- h,1).SetEase(Ease.OutBack);
		ui_TroopsScrollView.transform.DOLocalMoveY(172- h,1).SetEase(Ease.OutBack);
		// displayFortressView runs synchronously before this, so the flags already reflect the
		// first city. If weakGuideToDraft is set, a two-button prompt appears whose confirm action
		// opens the army config. Otherwise, if fullsoldier is set, weak guide 1040 is created.
		ui_ChooseTroopBg.transform.DOLocalMoveY(37- h,1).SetEase(Ease.OutBack).OnComplete(()=>{
            if(weakGuideToDraft)
            {
                String title1 = BeanFactory.getLanguageContent(19801216);
                String title2 = BeanFactory.getLanguageContent(19801217);
                SingletonEx<CommonCtr>.Singleton.ShowThirdView(title1, title2, PopupBtnType.DoubleBtn, null, ()=>
                {
                    openArmyconfig();
                }, null, null, null);
            }
            else if(fullsoldier)
            {
                SingletonEx<GuideCtr>.Singleton.createWeakGuide(1040);
            }
        });
	}

    /// <summary>
    /// Loads the current city and its filtered troops into ArmyConfigCtr's model, then looks up the
    /// index of curTroopItem's army. A valid index opens the army config view at that index. An
    /// invalid index falls back to the troop's own city instead.
    /// </summary>
    public void openArmyconfig()
    {
        SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(curCityTroopItem.troops); ;
        SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity = curCityTroopItem.city;

        // 给明星预置值
        int index = SingletonEx<ArmyConfigCtr>.Singleton.Model.getIndexByArmy(curTroopItem.army);
        // This branch covers an empty troop list or an index outside 0..Count-1. It always returns
        // at its end, so guide 1027 is not created here.
        if (SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count == 0 || 
            SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count <= index || index < 0)
        {
            //外事所配军满出兵
            if (curTroopItem.troop != null)
            {
                BuildingInterfaceView bView = SingletonEx<BuildingInterfaceCtr>.Singleton.view;
                // When the building interface is open, it is told to select the troop's current
                // city. Otherwise the star's cities are searched for that city.
                if (bView != null && bView.RootObject != null)
                {
                    SingletonEx<BuildingInterfaceCtr>.Singleton.toCityCurTroopIn(curTroopItem.troop.curCityId); //对归属城池调整为选中
                }
                else
                {
                    for (int i = 0; i < SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count; i++)
                    {
                        CityTroopItem starCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[i];
                        if (starCity.city.uId == curTroopItem.troop.curCityId)
                        {
                            // The army config model is switched to the matching city before the
                            // index is looked up again there.
                            SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(starCity.troops);
                            SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity = starCity.city;
                            for(int j = 0; j < starCity.troops.Count; j++)
                            {
                                var troopitem = starCity.troops[j];
                                if (troopitem.troopId == curTroopItem.troopId)
                                {
                                    index = SingletonEx<ArmyConfigCtr>.Singleton.Model.getIndexByArmy(troopitem.army);
                                    for (int n = 0; n < starCity.troops.Count; n++)
                                    {
                                        if (starCity.troops[n].troopId == troopitem.troopId)
                                        {
                                            replaceArmyconfigView(index);
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            
                        }
                    }
                }
            }

            return;
        }

        // Troops that are neither ZhuJiDi nor FenJiDi and that have no troop data stop here
        // without opening anything.
        if (curTroopItem.type != TileTypeEnum.ZhuJiDi && curTroopItem.type != TileTypeEnum.FenJiDi && curTroopItem.troop == null)
        {
            return;
        }

        replaceArmyconfigView(index);
        SingletonEx<GuideCtr>.Singleton.createWeakGuide(1027);
    }

    /// <summary>
    /// Clears the march preview and the tile menu, stores the index for the army config, and
    /// replaces this view with ArmyConfigView, hiding the map once it has loaded.
    /// </summary>
    public void replaceArmyconfigView(int index)
    {
        SingletonEx<RegionMapviewCtr>.Singleton.hidePreMarchPath();
        SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
        SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex = index;
        SingletonTemplate<UIMgr>.Singleton.ReplaceView<ArmyConfigView>(true, LoadingType.invalid, (view) =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        }, true);
    }
	
	public float getDistance(Vector2 fromCoord,Vector2 toCoord){
		return 1;
	}

    /* 建筑列表 */
	private void displayFortressView(){
		// The width is kept as it is, while the height is recomputed from the list view below.
		float imageWidth = ui_FortressesImageBg.gameObject.GetComponent<RectTransform>().sizeDelta.x;
		float imageHeightTotal = ui_FortressesImageBg.gameObject.GetComponent<RectTransform>().sizeDelta.y;

		// Because i-- and i++ cancel out, i stays 0, so child 0 is destroyed until none remain.
		// DestroyImmediate drops childCount at once, and that is what ends the loop.
		for (int i = 0; i < ui_FortressesListPanel.childCount; i--,i++) {
			GameObject.DestroyImmediate(ui_FortressesListPanel.GetChild(i).gameObject);
		}

		// After the clearing loop, childCount is 0, so this always resets the panel size and
		// relists the scroll view.
		if (ui_FortressesListPanel.childCount == 0) {
			ui_FortressesListPanel.gameObject.getComponent<RectTransform>().sizeDelta = Vector2.zero;
			ui_FortressesListView.gameObject.GetComponent<UIScrollRectEx>().ReListChildern();
		}

		int starId = SingletonEx<PaibingCtr>.Singleton.model.tile.starId;

		CityTroopGroup group = new CityTroopGroup(-1);

        // 按出兵点距离排序
        group.sortWithEndCoord(SingletonEx<PaibingCtr>.Singleton.model.tile.MCoord2);
        List<CityTroopItem> validTroops = group.getValidTroops();

        // Only the first city whose coordinate equals the target tile is removed, because the
        // search breaks on the first match.
        if (model.handleType == MarchHandleType.mapDispatch)
        {
            // 调度时，不出现当前调度点
            CityTroopItem curOwnItem = null;
            foreach (var item in validTroops)
            {
                if (ToolsEx.isEqualCoord(item.city.coord, model.tile.MCoord2))
                {
                    curOwnItem = item;
                    break;
                }
            }

            if(curOwnItem != null)
            {
                validTroops.Remove(curOwnItem);
            }
        }
        
		int fortresses = validTroops.Count;
		// The rows measure distance and draw paths against the tile menu's tile, while displayView
		// centers the map on model.tile.
		MapTile tile = SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.tile;
		
		fortressCellList.Clear ();
		// The template stays hidden, and only its clones are activated.
		ui_FortressesCell.gameObject.SetActive (false);
		for (int i = 0; i < fortresses; i++) {
			GameObject cell = UIWindow.Instantiate (ui_FortressesCell.gameObject) as GameObject;
			cell.SetActive (true);
			cell.transform.SetParent (ui_FortressesListPanel);
			cell.transform.localScale = Vector3.one;
			cell.transform.localPosition = Vector3.zero;

			FortressCellComponent item = new FortressCellComponent();
			CityTroopItem cityTroopItem = validTroops [i];
			item.DoStart(cell.transform,cityTroopItem,tile);
			
			fortressCellList.Add(item);
			
			// The height is overwritten on every pass, so only the last pass counts. For example,
			// a list view height of 300 gives 312, and then 350 after the 38 below. With no
			// fortresses, the background's own height is used.
			imageHeightTotal = ui_FortressesListView.gameObject.GetComponent<RectTransform>().sizeDelta.y + 12;
		}
		
		ui_FortressesImageBg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (imageWidth, (imageHeightTotal + 38));

		UIScrollRectEx scrollView = ui_FortressesListView.gameObject.GetComponent<UIScrollRectEx>();
		// The scroll offset is saved and restored around the relayout so the list keeps its
		// position.
		float orignOffset = scrollView.GetOffset();
		scrollView.ReListChildern();
		scrollView.Reposition(true, true);
		scrollView.GotoOffset(orignOffset);

        // Selecting the first row builds the troop view. With an empty list, nothing is selected
        // and the troop view is not rebuilt.
        SelectfortressCell(0);
        ui_FortressesTitleImageBg.gameObject.SetActive(true);
        ui_FortressesImageBg.gameObject.SetActive(true);
        ui_FortressesListView.gameObject.SetActive(true);
    }
	
	/// <summary>
	/// Rebuilds the troop cells for the selected city, sizes the background to fit them, picks the
	/// hint text, and decides whether a guide prompt is due.
	/// </summary>
	public void displayTroopView(CityTroopItem cityTroopItem){
        curCityTroopItem = cityTroopItem;
		float troopsViewBgWithLength = troopsViewBgWith;
		
		float troopsViewBgHeight = ui_TroopsViewBg.gameObject.GetComponent<RectTransform>().sizeDelta.y;
		
		// This uses the same clearing pattern as the fortress list: child 0 is destroyed until
		// none remain.
		for (int i = 0; i < ui_TroopsContent.childCount; i--,i++) {
			GameObject.DestroyImmediate(ui_TroopsContent.GetChild(i).gameObject);
		}
		
		List<TroopItem> validTroops = cityTroopItem.getValidTroops();
		int troopsNum = validTroops.Count;
		
		ui_TroopItem.gameObject.SetActive (false);
		bool isHasRestTroop = false;
		this.troopsCellList = new List<TroopsCellComponent> ();
		troopsCellList.Clear ();
		for (int i = 0; i < troopsNum; i++) {
			GameObject cell = UIWindow.Instantiate (ui_TroopItem.gameObject) as GameObject;
			cell.SetActive (true);
			cell.transform.SetParent (ui_TroopsContent);
			cell.transform.localScale = Vector3.one;
			cell.transform.localPosition = Vector3.zero;

			TroopItem troopItem = validTroops [i];
			TroopsCellComponent item = new TroopsCellComponent();
			item.DoStart(cell,troopItem,cityTroopItem);

			// The first cell fits the base width, and each extra cell adds its own width plus 20.
			// For example, a base of 200, a cell width of 150 and 3 troops give 200 + 170 + 170 =
			// 540.
			if (i > 0) {
				troopsViewBgWithLength = troopsViewBgWithLength + cell.GetComponent<RectTransform>().sizeDelta.x+20;
			}
			// Text 20318 is shown if any troop has the wait status, and text 19801214 otherwise.
			if (!isHasRestTroop && item.getTroopStatus() == HeroStatusType.wait)
			{
				isHasRestTroop = true;
			}
			
			troopsCellList.add(item);
		}
		
		
		if (isHasRestTroop) {
			ui_ChooseTroopText.text = BeanFactory.getLanguageContent(20318);
		} else {
			ui_ChooseTroopText.text = BeanFactory.getLanguageContent(19801214);
		}
		
		ui_TroopsViewBg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (troopsViewBgWithLength,troopsViewBgHeight);
        // Both flags are reset on every rebuild, so only the most recently selected city decides
        // the prompt.
        weakGuideToDraft = false;
        fullsoldier = false;

        if (SingletonEx<DataMgr>.Singleton.user.forces <= BeanFactory.getAnythingBean(289).value && //新手期没打过5个据点
            troopsCellList.Count > 1 && //城内有预备队
            SingletonEx<PaibingCtr>.Singleton.model.tile.elementType == TileTypeEnum.res) //出征目标是资源地
        {
            t_landNameBean LandName = BeanFactory.getLandNameBeanById(SingletonEx<PaibingCtr>.Singleton.model.tile.ElementTypeId);
            if (LandName.level == 2) //选择创建指引的时候弹出战损建议的提示
            {
                TroopsCellComponent cell1 = null;
                TroopsCellComponent cell2 = null;
                cell1 = troopsCellList[0];
                cell2 = troopsCellList[1];
                // The guide applies only when the first troop is tired. The second troop must then
                // have exactly two non-null heroes and be waiting.
                if (cell1.getTroopStatus() == HeroStatusType.tired)
                {
                    //如果满编出兵的士气大于等于920，则不需要提示了，而且要给出满编出兵的指引
                    int l = 0;
                    bool isAll920 = true;
                    var buffData = SingletonEx<DataMgr>.Singleton.getCityBuff(cell2.troop.troop.cityId);
                    foreach (var hero in cell2.troop.heros.Values)
                    {
                        if (hero != null)
                        {
                            l++;
                            // Each hero's cap is the city's heroArmyCount plus 100 per level, e.g.
                            // 820 + 1 * 100 = 920. A hero with 900 military is below that cap and
                            // clears isAll920.
                            int maxMil = buffData.heroArmyCount + hero.Level * 100;
                            if (hero.heroSD.military < maxMil)
                            {
                                isAll920 = false;
                            }
                        }
                    }
                    if (l == 2 && cell2.getTroopStatus() == HeroStatusType.wait)
                    {
                        if (!isAll920)
                        {
                            // When any hero is short, the second troop becomes the one
                            // openArmyconfig will configure.
                            curTroopItem = cell2.troop;
                            weakGuideToDraft = true;
                        }
                        else
                        {
                            fullsoldier = true;
                        }
                    }
                }
            }
        }
    }


	/// <summary>
	/// The first Back closes the troop detail panel if it is open, and a later Back closes the
	/// whole view.
	/// </summary>
	public override void Back(){
		base.Back();

        if (this.ui_PanelTroopInfo.gameObject.activeSelf)
        {
            isHideDetailTroopInfoView(true);
        }
        else
        {
            this.closeView();
        }
    }

	public void closeView(){
        
		// isClosed keeps the path hiding, the guide handling and PopView from running twice.
		if (!isClosed) {
			isClosed = true;
			SingletonEx<RegionMapviewCtr>.Singleton.hidePreMarchPath ();
			SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu (MapTileMenu.HideType.all);
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                // During guide steps 22 or 85, the mask is shown and the map recenters on the main
                // city.
                if(SingletonEx<GuideCtr>.Singleton.curIndex == 22 || SingletonEx<GuideCtr>.Singleton.curIndex == 85)
                {
                    SingletonEx<GuideCtr>.Singleton.displayMask(true);
                    RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMainCity().coord), null, 0.5f, 0);
                }
            }
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                // During guide step 113, the map recenters on the coordinate returned by
                // getMaincityWaiweiZ.
                if(SingletonEx<GuideCtr>.Singleton.curIndex == 113)
                {
                    SingletonEx<GuideCtr>.Singleton.displayMask(true);
                    RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiZ().coord), null, 0.5f, 0);
                }
            }
            SingletonTemplate<UIMgr>.Singleton.PopView(true, (UnityAction)null);
		}
	}

    public void isHideDetailTroopInfoView(bool isHide)
    {
        ui_PanelTroopInfo.gameObject.SetActive(!isHide);
    }
}
