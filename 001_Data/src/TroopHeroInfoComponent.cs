/*
 * Fills a hero card view from a c_HeroData, or shows an empty slot when the data is null. DoStart
 * must run first: it binds the ui_ widgets from a GameObject and looks up the optional tag,
 * card-background and status-background images. showData records the display mode, activates the
 * object and calls displayView, which draws portrait, name, level, range, soldier icon, quality,
 * stars and advancement, then either the plain normal-mode card or the status variant. In the
 * status variant a timed status starts a TimeInfoMgr timer whose callback addDraftTimerCB counts
 * remainTime down. timerId is shared so each redisplay first stops the previous countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TroopHeroInfoComponent:ComponentEx
{	
	/// <summary>
	/// Display mode: normal greys out heroes that cannot be sent and hides the status widgets,
	/// while detail and Home both take the status and countdown branch of displayView and are never
	/// greyed.
	/// </summary>
	public  enum TroopHeroInfoType{
		normal,
		detail,
		Home
	}
	public c_HeroData hero;
	public Image ui_HeroImage;
	public Text ui_NameText;
	public Text ui_LvText;
	public Text ui_GongjiJuliText;
	public Text ui_zhuangtaiText;		
	public Text ui_daojishiText;

	public Image ui_daibingleixing;  	// 兵种
	public Image ui_StarImage;  		// 星级
	public UIScrollRectEx ui_StarListView;
	public Image ui_jipinImage;			// 武将品质

	public Transform ui_StarListPanel;	
	public Text ui_TroopTypeText;
	public Text ui_JinjieShuxing;		// 武将进阶属性

	public Image tagImg;				// 标签图片
	public Image HeroCardBg;			// 武将卡片图片

	public Image zhuangtaiTextBg;		// 状态文字背景图片

    /// <summary>
    /// Set by setIsCanPaibing during displayView and true only when the hero's status is wait; a
    /// null hero leaves it unchanged.
    /// </summary>
    public bool isCanPaiBing = false;

	public TroopHeroInfoType type = TroopHeroInfoType.normal;
	
	/// <summary>
	/// Seconds left on the status countdown, read from the hero's status list in displayView and
	/// lowered by one on each timer callback.
	/// </summary>
	private int remainTime;
    /// <summary>
    /// Handle of the countdown timer; it is stopped at the start of every displayView so a reused
    /// card never keeps ticking for a previous hero.
    /// </summary>
    private long timerId;
	
	public TroopHeroInfoComponent ()
	{	
	}
	
	/// <summary>
	/// Must run before showData: AutoSetGoProperty fills the ui_ fields from go, then tagImg,
	/// HeroCardBg and zhuangtaiTextBg are found by child name and stay null when absent, which
	/// displayView checks before using them.
	/// </summary>
	public void DoStart(GameObject go)
	{
		AutoSetGoProperty(this,go);
		Transform find = gameObject.FindScriptInChilds<Transform>("tagImg");
		if (find != null) {
			tagImg = find.GetComponent<Image> ();
		}
		find = gameObject.FindScriptInChilds<Transform>("HeroCardBg");
		if (find != null) {
			HeroCardBg = find.GetComponent<Image>();
		}

		// 状态文字背景变量
		find = gameObject.FindScriptInChilds<Transform>("zhuangtaiTextBg");
		if (find != null) {
			zhuangtaiTextBg = find.GetComponent<Image> ();
		}
	}

	public void showData(c_HeroData heroData, TroopHeroInfoComponent.TroopHeroInfoType type = TroopHeroInfoType.normal){
		this.type = type;
		gameObject.SetActive (true);
		displayView (heroData);
	}
	
	public void displayView(c_HeroData heroData)
	{		
		hero = heroData;
        // Stops any countdown left from a previous hero before redrawing; with null data no new
        // timer is started.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
		// 设置CardBg 状态
		if (heroData != null) {
			if(HeroCardBg != null)
				HeroCardBg.gameObject.SetActive(true);

			if (gameObject.transform.FindChild ("HeroImageRoot") != null) {
				gameObject.transform.FindChild ("HeroImageRoot").gameObject.SetActive (true);
			}
			


			ui_TroopTypeText.gameObject.SetActive (false);
            
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroImage,hero.heroConfig.cardPic);
			ui_NameText.text = hero.heroConfig.name;			
			ui_LvText.text = "Lv." + hero.Level;			
			ui_GongjiJuliText.text = hero.heroConfig.range.ToString();
			SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_daibingleixing,hero.soldierPic);
			// 星级
			setStarCount (hero.heroConfig.rank);
			// 判断武将是否可派兵
			setIsCanPaibing(hero.heroStatus);
			// 是否置灰
			setIsGray(!isCanPaiBing);

			SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_jipinImage,heroData.qualityPic);

			//  进阶属性
			ui_JinjieShuxing.gameObject.SetActive(true);
			// Example: advancedCount 3 shows "+3", while zero or less leaves the label active but
			// empty.
			ui_JinjieShuxing.text = heroData.heroSD.advancedCount <= 0 ? string.Empty : "+" + heroData.heroSD.advancedCount;

            // Normal mode hides the countdown, status text, tag and status background; only cards
            // without a HeroCardBg get the plain or awakened blank-card sprite, put on a HeroBg
            // child if there is one, else on the root Image.
            if (this.type == TroopHeroInfoType.normal) {
				// 隐藏倒计时
                ui_daojishiText.gameObject.SetActive(false);
				// 隐藏状态文字
                ui_zhuangtaiText.gameObject.SetActive(false);

				// 隐藏标签图片
				if(this.tagImg != null){
					this.tagImg.gameObject.SetActive(false);
				}
				// 隐藏状态背景图片
				if(this.zhuangtaiTextBg != null){
					this.zhuangtaiTextBg.gameObject.SetActive(false);
				}
				if(this.HeroCardBg == null){
					// 设置卡牌背景
					Transform heroBg = gameObject.FindScriptInChilds<Transform>("HeroBg");
					if(heroBg != null){
						SingletonTemplate<Res>.Singleton.SetImageSprite(heroBg.GetComponent<Image>(), hero.isAwake? "chuzheng_kongkapaijuexing" : "chuzheng_kongkapai");
					}else{
						SingletonTemplate<Res>.Singleton.SetImageSprite(gameObject.GetComponent<Image>(), hero.isAwake? "chuzheng_kongkapaijuexing" : "chuzheng_kongkapai");
					}
				}
            }
            else
            {
				// Reset so that a non-timed status, or one missing from statusList, shows no
				// countdown.
				remainTime = 0;
               
				// 隐藏倒计时
                ui_daojishiText.gameObject.SetActive(false);
				// 显示状态文字
                ui_zhuangtaiText.gameObject.SetActive(true);
				ui_zhuangtaiText.text = hero.statusText;

                HeroStatusType heroStatusType = hero.heroStatus;
                if (heroStatusType == HeroStatusType.hurt || heroStatusType == HeroStatusType.tired || heroStatusType == HeroStatusType.draft)
                {
                    // Takes the recoveryTime of the first status entry whose code equals the
                    // hero's current status value.
                    foreach (var item in hero.heroSD.statusList)
                    {
                       if((int)heroStatusType == item.heroStatus)
                       {
                            remainTime = (int)ToolsEx.getRemainTime(item.recoveryTime);
                            break;
                       }
                    }

                    // Example: remainTime 90 shows the formatted 90-second countdown at once and
                    // starts the timer; an expired or missing recovery time keeps the countdown
                    // hidden.
                    if (remainTime > 0)
                    {
                        ui_daojishiText.gameObject.SetActive(true);
                        ui_daojishiText.text = ToolsEx.CoverttoCountdown(remainTime);
                        timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, addDraftTimerCB, remainTime);
                    }
                }

				if(this.zhuangtaiTextBg != null){
					// The status background is shown only when statusText is non-empty.
					this.zhuangtaiTextBg.gameObject.SetActive(string.IsNullOrEmpty(ui_zhuangtaiText.text) ? false:true);
				}

				// 显示标签图片
				if(this.tagImg != null){
					this.tagImg.gameObject.SetActive(true);
					SingletonTemplate<Res>.Singleton.SetImageSprite(tagImg, hero.heroConfig.tag);
				}
				
				// A HeroAwakeStatusImage child takes precedence over HeroCardBg for the awake or
				// normal card frame; if neither exists no frame is set.
				Transform cardBg = ToolsEx.FindScriptInChilds<Transform>(this.gameObject, "HeroAwakeStatusImage");

				//需要添加卡图状态，兼容两种情况
				if(cardBg != null){
					string statusPicPath = hero.isAwake? "hero_kapaijuexing":"hero_dakapai2";
					SingletonTemplate<Res>.Singleton.SetImageSprite(cardBg.GetComponent<Image>(), statusPicPath);
				}else if(this.HeroCardBg != null){
					string statusPicPath = hero.isAwake? "hero_kapaijuexing":"hero_dakapai2";

					SingletonTemplate<Res>.Singleton.SetImageSprite(this.HeroCardBg, statusPicPath);
				}
				
            }
		} else {
			// 设置CardBg 状态
			if(HeroCardBg != null)
				HeroCardBg.gameObject.SetActive(false);
			
			if (gameObject.transform.FindChild ("HeroImageRoot") != null) {
				gameObject.transform.FindChild ("HeroImageRoot").gameObject.SetActive (false);
			}

			// Empty slot: the card art is hidden and the prompt is built from language entries
			// 10023 and 1.
			ui_TroopTypeText.gameObject.SetActive (true);

			bool isOpen = true;
			if (isOpen) {
				ui_TroopTypeText.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(10023) +  BeanFactory.getLanguageContent(1) + "</color>";
			} else {
				ui_TroopTypeText.text = "武将卡牌空";
			}
		}
	}
	
	/// <summary>
	/// Lowers remainTime on every call and clamps the shown value at zero, so going from 1 to 0
	/// shows zero and later calls keep showing zero. If the text widget has been destroyed, the
	/// timer is stopped instead of updating.
	/// </summary>
	public void addDraftTimerCB()
	{
		remainTime -= 1;
		
		if ( ui_daojishiText == null)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
            return;
        }

		ui_daojishiText.text = ToolsEx.CoverttoCountdown(remainTime >= 0 ? remainTime : 0);
	}
	
	/// <summary>
	/// Acts only when isOpen is false, writing a locked-slot message whose team number is the
	/// currently viewed army's uid plus one.
	/// </summary>
	public void isOpen(bool isOpen, int curIndex){
		
		if (!isOpen) {
			int teamNumber = SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.army.uid + 1;
			ui_TroopTypeText.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(10023) + "\n" + BeanFactory.getLanguageContent(20007) + teamNumber + "\n"
					+BeanFactory.getLanguageContent(20006)+"</color>";
			
			return;					
		}
	}
	
	/// <summary>
	/// When isLock is false, shows a message with team number curIndex + 1, so index 0 shows team
	/// 1; true leaves the text unchanged.
	/// </summary>
	public void isLock(bool isLock, int curIndex){
		if (!isLock) {
			int teamNumber = curIndex + 1;
			ui_TroopTypeText.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(10023) +"\n"+ BeanFactory.getLanguageContent(20005)+teamNumber + BeanFactory.getLanguageContent(20006)+ "</color>";
			return;			
		}
	}

	public void changeTroopTypeText(){
		ui_TroopTypeText.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(10045)  + "</color>";
	}

	/// <summary>
	/// Rebuilds the star row: deletes every child of ui_StarListPanel except the template
	/// ui_StarImage, walking backwards so removals don't shift unvisited indices, then clones the
	/// template count times. Children are detached before Destroy because Destroy takes effect only
	/// at frame end, and the relayout below would otherwise still see the old stars. The scroll
	/// offset is saved and restored around the relayout.
	/// </summary>
	public void setStarCount(int count){
		for (int i = this.ui_StarListPanel.childCount - 1; i >= 0; i --) {
			Transform child = this.ui_StarListPanel.GetChild(i);
			if (child == this.ui_StarImage.transform) continue;
			child.SetParent(null);
			GameObject.Destroy(child.gameObject);
		}
		for (int i = 0; i < count; i ++) {
			GameObject starGo = GameObject.Instantiate(this.ui_StarImage.gameObject) as GameObject;
			starGo.SetActive(true);
			starGo.transform.SetParent(this.ui_StarListPanel);
			starGo.transform.localScale = Vector3.one;
			starGo.transform.localPosition = Vector3.zero;
		}
		float offset = this.ui_StarListView.GetOffset ();
		this.ui_StarListView.ReListChildern();
		this.ui_StarListView.Reposition (true, true);
		this.ui_StarListView.GotoOffset (offset);
	}

	/// <summary>
	/// Only wait counts as dispatchable; the result is also stored in isCanPaiBing for setIsGray to
	/// read afterwards.
	/// </summary>
	public bool setIsCanPaibing(HeroStatusType status){
		if (status == HeroStatusType.wait) {
			this.isCanPaiBing = true;
		} else {
			this.isCanPaiBing =false;
		}

        return isCanPaiBing;
	}
	/// <summary>
	/// Only normal mode applies grey; other modes force the card back to full colour.
	/// </summary>
	public void setIsGray(bool isGray){
		if (this.type == TroopHeroInfoType.normal) {
			gameObject.setToGray(isGray);
		} else {
			gameObject.setToGray(false);
		}
	}
}
