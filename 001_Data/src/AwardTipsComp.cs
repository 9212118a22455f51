/*
 * Shows rewards in stages from an AwardTipModel. A round shows one hero card, or else all skill
 * rewards together, or else normal and limited props as a grid of number tips with an effect and a
 * tween animation. DoStart must run first to bind the fields, hide the panels and hook the click
 * handlers. display(list) then starts a chain: each hero click, skill click or finished number-tip
 * animation calls display() again, which takes the next stage from the shared _data until nothing
 * is left and the object hides. The static canGetProps overloads check hero, currency and storage
 * limits and report through one stored callback.
 */
using System.Collections.Generic;
using Data.Beans;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Message;
using DG.Tweening.Core.Enums;

public class AwardTipsComp : ComponentEx
{
    public Button ui_NumTipPanel;

    public Transform ui_NumTipBg;

    public Text ui_NumTipTitle;

    public GridLayoutGroup ui_NumTipShowContent;

    public Transform ui_NumTipItem;

    public Transform ui_NumTipItem_new;
    
    public RawImage ui_AwardRawImage;
    //武将卡片
    public Button ui_HeroTipPanel;
    public Transform ui_HeroCardPanel;
    public Transform ui_HeroTipShowContent;

    //技能
    public Button ui_SkillTipPanel;
    public Transform ui_SkillTipContent;
    public Transform ui_skillTipCell;

    public GameObject go;
    /// <summary>
    /// Pending rewards shared by every display() call; each call empties the lists it shows, and
    /// display(list) replaces the whole model.
    /// </summary>
    AwardTipModel _data;
    /// <summary>
    /// Render texture created lazily when number tips appear and released in the effect's
    /// completion callback; null means none is held.
    /// </summary>
    RenderTexture texture;
    

    public void DoStart(GameObject go)
    {
        // Binds this component's fields to go, so it has to come before any of the ui_ fields are
        // used below.
        this.AutoSetGoProperty(this, go);
        this.go = go;
        // Stretches the root to its parent's rect so the panels cover the parent area; skipped
        // when there is no parent.
        if (this.go.transform.parent != null)
            this.go.transform.rectTransform().sizeDelta = this.go.transform.parent.rectTransform().rect.size;
        // An empty model, so a display() call before any display(list) finds nothing to show and
        // just hides the object.
        _data = new AwardTipModel();
        go.SetActive(false);
        ui_NumTipPanel.gameObject.SetActive(false);
        // The item, card and cell objects act as templates: they stay hidden and only their clones
        // are activated.
        ui_NumTipItem.gameObject.SetActive(false);
        ui_NumTipItem_new.gameObject.SetActive(false);
        ui_HeroTipPanel.gameObject.SetActive(false);
        ui_HeroCardPanel.gameObject.SetActive(false);
        ui_SkillTipPanel.gameObject.SetActive(false);
        ui_skillTipCell.gameObject.SetActive(false);
        // The hero and skill handlers close their panel and call display() to continue; the number
        // panel's handler instead fast-forwards its tweens.
        ui_NumTipPanel.onClick.AddListener(hideNumTipClick);
        ui_HeroTipPanel.onClick.AddListener(heroTipPanelClick);
        ui_SkillTipPanel.onClick.AddListener(skillTipPanelClick);
    }

    /// <summary>
    /// 点击武将卡片框后，移除相应的计数
    /// </summary>
    void heroTipPanelClick(){
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            // During guide steps 8 and 1001 the guide mask is shown and event 5000020 is sent with
            // the current UI's name.
            if (SingletonEx<GuideCtr>.Singleton.curIndex == 8||SingletonEx<GuideCtr>.Singleton.curIndex == 1001)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask (true);
                SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000020, UIMgr.Current.Name);
            }
        }
        // The card is hidden before display(), so the next hero or the next stage takes its place.
        ui_HeroTipPanel.gameObject.SetActive(false);
        display();
    }

    void skillTipPanelClick(){
        ui_SkillTipPanel.gameObject.SetActive(false);
        display();
    }

    public void display(List<PropItemInfo> list=null)
    {
        this.gameObject.SetActive(true);
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            if (SingletonEx<GuideCtr>.Singleton.curIndex == 8||SingletonEx<GuideCtr>.Singleton.curIndex == 1001)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask (true);
            }
        }
        // A null list continues with the existing _data; a non-null list discards whatever was
        // still pending.
        if (list != null)
        {
            _data = new AwardTipModel(list);
        }
        List<TipCellModel> totalTipList = new List<TipCellModel>();
        // One hero per round, with its count decremented; a reward of two of the same hero shows
        // two cards over two clicks.
        TipCellModel heroModel = _data.getHeroInfoWithDel();
        if (heroModel != null)
        {
            showHeroTips(heroModel);
            return;
        }
        // All skills show at once, and emptying the list makes the next display() skip this stage.
        totalTipList.AddRange(_data.skillPropList);
        _data.skillPropList = new List<TipCellModel>();
        if (totalTipList.Count > 0)
        {
            showSkillTips(totalTipList);
            return;
        }
        // Normal and limited props are merged into one grid and both lists are emptied, so this
        // stage runs once per model.
        totalTipList.AddRange(_data.normalPropList);
        _data.normalPropList = new List<TipCellModel>();
        totalTipList.AddRange(_data.limitPropList);
        _data.limitPropList = new List<TipCellModel>();
        if (totalTipList.Count>0)
        {
            // Reuses a texture still held from an earlier round instead of creating another.
            if (this.texture == null)
            {
                this.texture = RenderTexture.GetTemporary (256, 256, 1, RenderTextureFormat.ARGB32
                    , RenderTextureReadWrite.sRGB);
                this.texture.name = "awardTexture";
            }
            ui_AwardRawImage.gameObject.SetActive(true);
            SingletonEx<GuideCtr>.Singleton.displayMask (true);
            SingletonEx<CommonCtr>.Singleton.addEffect("renwujiangli", ui_AwardRawImage);
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
            // When the effect finishes, the background, raw image, effect and texture are all
            // cleared; texture becomes null so the next round creates a new one.
            SingletonEx<CommonCtr>.Singleton.effectComplete("renwujiangli",()=>{
                SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
                ui_AwardRawImage.gameObject.SetActive(false);
                SingletonEx<CommonCtr>.Singleton.removeEffect("renwujiangli");
                RenderTexture.ReleaseTemporary (this.texture);
                this.texture.Release();
                texture=null;
            });
            showNumTipsNew(totalTipList);
            return;
        }
        // Reached only when every list is empty, which ends the chain by hiding this object.
        this.gameObject.SetActive(false);
    }

#region showNumTips

    void showNumTipsNew(List<TipCellModel> list)
    {
        // DestroyImmediate removes the child at once and childCount drops, so i-- keeps the loop
        // at index 0 until every old clone is gone.
        for (int i = 0; i < ui_NumTipShowContent.transform.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_NumTipShowContent.transform.GetChild(i).gameObject);
            i--;
        }
        foreach(var data in list)
        {
            GameObject go = GameObject.Instantiate(ui_NumTipItem_new.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_NumTipShowContent.transform);
            go.transform.localScale=Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Each clone shows the prop's name, amount and icon.
            NumTipsComp comp = new NumTipsComp();
            comp.DoStart(go, data, null);
        }
        // More than five items use a constraintCount of 2, otherwise 1; for example, 7 items give
        // 2 and 5 items give 1.
        if (list.Count>5)
        {
            ui_NumTipShowContent.constraintCount = 2;
        }
        else
        {
            ui_NumTipShowContent.constraintCount = 1;
        }
        ui_NumTipTitle.text = BeanFactory.getLanguageContent (19801137);
        ui_NumTipPanel.gameObject.SetActive(true);
        CanvasGroup canvasGroup = ui_NumTipPanel.gameObject.getComponent<CanvasGroup>();
        canvasGroup.alpha = 1;
        ui_NumTipShowContent.gameObject.SetActive(false);
		float width = 100f;
		// The height scales with constraintCount; an item height of 80 with a count of 2 gives
		// 160.
		float Height = ui_NumTipItem_new.transform.rectTransform().sizeDelta.y * ui_NumTipShowContent.constraintCount;
        // The background starts collapsed and hidden. After a 0.2 s delay it grows to height + 23
        // (183 in the example above) and is shown only when that tween begins playing.
        ui_NumTipBg.transform.rectTransform().sizeDelta = new Vector2(width,-29);
        ui_NumTipBg.gameObject.SetActive(false);
        ui_NumTipBg.transform.rectTransform().DOSizeDelta(new Vector2(width, Height+23), 0.2f).SetEase(Ease.OutQuint).SetDelay (0.2f).OnComplete(() =>
        {
        }).OnPlay(()=> {
            ui_NumTipBg.gameObject.SetActive(true);
        });
        // The content starts at alpha 0 and fades in over 0.15 s after a 0.45 s delay, once the
        // background has mostly grown.
        ui_NumTipShowContent.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0;
        ui_NumTipShowContent.gameObject.SetActive(true);
        ui_NumTipShowContent.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1f, 0.15f).SetEase(Ease.InCubic).SetDelay (0.45f).OnComplete(() =>
        {
            // The panel group is already at alpha 1, so this fade only waits 0.5 s plus 0.5 s.
            // showAllNumTipOver therefore runs about 1.6 s after the popup opens, unless a click
            // completes the tweens sooner.
            canvasGroup.DOFade(1f, 0.5f).SetEase(Ease.InCubic).SetDelay (0.5f).OnComplete(showAllNumTipOver);
        });
    }

    void hideNumTipClick()
    {
        // Completing a tween moves it to its end and fires its OnComplete. The content group must
        // complete before the panel group, because finishing the content fade is what starts the
        // panel fade that calls showAllNumTipOver.
        ui_NumTipPanel.DOComplete ();
        ui_NumTipShowContent.DOComplete ();
        ui_NumTipShowContent.gameObject.getOrAddComponent<CanvasGroup> ().DOComplete ();
        ui_NumTipPanel.gameObject.getOrAddComponent<CanvasGroup> ().DOComplete ();
    }

    void showAllNumTipOver()
    {
        // Advances the guide with step "109" and broadcasts event 3, then hides the panel and
        // calls display() again, which hides the root once every list is empty.
        SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("109");
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(3, null);
        ui_NumTipPanel.gameObject.SetActive(false);
        display();
    }

    #endregion

    void showHeroTips(TipCellModel model)
    {
        ui_HeroTipPanel.gameObject.SetActive(true);
        for (int i = 0; i < ui_HeroTipShowContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_HeroTipShowContent.GetChild(i).gameObject);
            i--;
        }
        // The card is built from the hero's cId alone; num on the model only tracks how many cards
        // are still to show.
        c_HeroData heroData = new c_HeroData();
        heroData.initCId(model.cId);
        GameObject go = GameObject.Instantiate(ui_HeroCardPanel.gameObject);
        go.SetActive(true);
        go.transform.SetParent(ui_HeroTipShowContent);
        go.transform.localScale=Vector3.one;
        go.transform.localPosition = Vector3.zero;
        HightLevHeroCellComponent c_gameData = new HightLevHeroCellComponent();
        // The clone is parented under the content, which was emptied above, so only this one card
        // is visible.
        c_gameData.DoStart(go, heroData, GetCardEnum.awardGot, Vector3.one);
    }

    void showSkillTips(List<TipCellModel> list)
    {
        ui_SkillTipPanel.gameObject.SetActive(true);
        for (int i = 0; i < ui_SkillTipContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_SkillTipContent.GetChild(i).gameObject);
            i--;
        }
        foreach(var item in list){
            // Each skill gets a cloned cell that SkillCell fills from a SkillModel; SkillTipsComp
            // then fades the cell in from transparent.
            SkillModel model = new SkillModel(item.cId,-1);
            GameObject go = GameObject.Instantiate(ui_skillTipCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_SkillTipContent);
            go.transform.localScale=Vector3.one;
            go.transform.localPosition = Vector3.zero;
            SkillCell cell = new SkillCell();
            cell.DoStart(go);
            cell.updateData(model,EnumSkillListType.skillPool);
            SkillTipsComp comp = new SkillTipsComp();
            comp.DoStart(go);
        }
    }

    /*
    *检查该道具领取后到期上限
	*/
    public static void canGetProps(int awardId, UnityEngine.Events.UnityAction<bool> callback)
    {
        // The reward config's reward string is split on ';' into "id+num" entries that
        // AwardTipModel parses. An id with no config answers false at once.
        t_RewardBean awardConfig = BeanFactory.getRewardBean(awardId);
        if (awardConfig != null)
        {
            string[] awardStr = awardConfig.reward.split(';');
            canGetProps(awardStr, callback);
        }
        else
        {
            if (callback != null)
                callback(false);
        }
    }
    public static void canGetProps(string[] list, UnityEngine.Events.UnityAction<bool> callback)
    {
        canGetProps(new AwardTipModel(list), callback);
    }
    public static void canGetProps(List<PropItemInfo> list, UnityEngine.Events.UnityAction<bool> callback)
    {
        canGetProps(new AwardTipModel(list), callback);
    }
    /// <summary>
    /// One static slot for the pending answer. A new canGetProps call replaces a callback still
    /// waiting on a popup, and OKCallBack/CancelCallBack clear it so it runs at most once.
    /// </summary>
    static private UnityEngine.Events.UnityAction<bool> getPropCb = null;
    public static void canGetProps(AwardTipModel data, UnityEngine.Events.UnityAction<bool> callback)
    {
		getPropCb = callback;
        AwardTipModel model = data;
        int heroAddNum = model.getHeroCount();
        // For example, with 48 heroes owned, a limit of 50 and 3 heroes in the reward, 48 + 3 = 51
        // > 50: a notice is shown and the answer is false.
        if (heroAddNum > 0 && SingletonEx<DataMgr>.Singleton.getAllHeros().Count + heroAddNum > SingletonEx<DataMgr>.Singleton.getHeroCountLimit ())
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20172), 2f, true);
			CancelCallBack ();
            return;
        }
        // The first loop compares cIds 5, 6, 13 and 8 against the user's Coin, token, blue and
        // skillExp. The caps come from config values 169, 191, 193 and 194, and going over any cap
        // shows a notice and stops.
        if (model.normalPropList != null)
        {
            foreach (var item in model.normalPropList)
            {
                if (item.cId == 5)
                {
                    if (item.num + SingletonEx<DataMgr>.Singleton.user.Coin > BeanFactory.getAnythingBean(169).value)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(19801062), item.propBean.name), 2f, true);
                        return;
                    }
                }
                else if (item.cId == 6)
                {
                    if (item.num + SingletonEx<DataMgr>.Singleton.user.token > BeanFactory.getAnythingBean(191).value)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(19801062), item.propBean.name), 2f, true);
                        return;
                    }
                }
                else if (item.cId == 13)
                {
                    if (item.num + SingletonEx<DataMgr>.Singleton.user.blue > BeanFactory.getAnythingBean(193).value)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(19801062), item.propBean.name), 2f, true);
                        return;
                    }
                }
                else if (item.cId == 8)
                {
                    if (item.num + SingletonEx<DataMgr>.Singleton.user.skillExp > BeanFactory.getAnythingBean(194).value)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(19801062), item.propBean.name), 2f, true);
                        return;
                    }
                }
            }
            // This loop starts only after every cap check has passed, so a cap stops the request
            // even if an earlier item would only have needed confirmation.
            foreach (var item in model.normalPropList)
            {
                if (item.cId == 1 || item.cId == 2 || item.cId == 3 || item.cId == 4)
                {
                    int resValue = 0;
                    if (item.cId == 1)
                    {
                        resValue = SingletonEx<DataMgr>.Singleton.user.steel;
                    }
                    else if (item.cId == 2)
                    {
                        resValue = SingletonEx<DataMgr>.Singleton.user.crystal;
                    }
                    else if (item.cId == 3)
                    {
                        resValue = SingletonEx<DataMgr>.Singleton.user.H;
                    }
                    else
                    {
                        resValue = SingletonEx<DataMgr>.Singleton.user.water;
                    }
                    // Each of cIds 1 to 4 is checked alone against warehouse; for example, 900
                    // steel plus 200 rewarded is 1100, which is over a warehouse of 1000 and opens
                    // the popup.
                    if (item.num + resValue > SingletonEx<DataMgr>.Singleton.user.warehouse)
                    {
						// The player decides: OK answers true and Cancel answers false, through
						// the stored callback.
						SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(19801061), PopupBtnType.DoubleBtn)
						.setOk(null, OKCallBack)
						.setCancel(null, CancelCallBack);
                        return;
                    }
                }
                else if (item.cId == 12)
                {
                    // Prestige is compared with its own limit rather than the warehouse.
                    if (item.num + SingletonEx<DataMgr>.Singleton.user.prestige.value > SingletonEx<DataMgr>.Singleton.user.prestige.limit)
                    {
						SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20171), PopupBtnType.DoubleBtn)
						.setOk(null, OKCallBack)
						.setCancel(null, CancelCallBack);
                        return;
                    }
                }
            }
        }
		// No limit was reached, so the answer is true at once.
		OKCallBack ();
    }

	/// <summary>
	/// Invoking and then clearing the slot keeps a later OK or Cancel from answering again.
	/// </summary>
	private static void OKCallBack() 
	{
		//success
		if (getPropCb != null) 
		{
			getPropCb (true);
			getPropCb = null;
		}
	}

	private static void CancelCallBack() 
	{
		//fail
		if (getPropCb != null) 
		{
			getPropCb (false);
			getPropCb = null;
		}
	}

}
