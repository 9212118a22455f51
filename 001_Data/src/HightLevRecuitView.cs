/*
 * Shows recruited hero cards and lays out rows of recruitment info. A hero card fills in its text
 * and images, then plays one of two entry animations chosen by how the card was obtained. The
 * award path flies the card in face down, flips it, gives it a short pulse and then hands it to
 * the recruit view's heroCardMoveToLoc. The recruit path places the card small and transparent and
 * hands it over at once. The info row sizes its value text to fit the space left after the title
 * and icon, then sets the row's height to match.
 */
using DG.Tweening;

public class HightLevHeroCellComponent : ComponentEx
{
	public UnityEngine.UI.Image ui_HerocardImage;
	public UnityEngine.UI.Image ui_HeroBigIcon;
	public UnityEngine.UI.Text ui_SoldierNumText;
	public UnityEngine.UI.Text ui_HeroLvText;
	public UnityEngine.UI.Text ui_SoldierLvText;
	public UnityEngine.UI.Text ui_HeroName;
	public UnityEngine.UI.Text ui_CostText;
	public UnityEngine.UI.Image ui_SoldierType;
	public UnityEngine.UI.Image ui_StarLv;
	public UnityEngine.UI.Image ui_SoldierDingwei;
	public float timeScale = 1f;
	private c_HeroData data;
	private int idx;
	private float delayTime;
	private UnityEngine.Vector3 beginLoc;

	/// <summary>
	/// getType values other than awardGot and recruitGot show the card with no animation. timeScale
	/// multiplies every tween length.
	/// </summary>
	public void DoStart(UnityEngine.GameObject go, c_HeroData info, GetCardEnum getType, UnityEngine.Vector3 loca, float delay = 0f, int curIdx = 0)
	{
		this.AutoSetGoProperty<HightLevHeroCellComponent>(this, go, new object[0]);
		data = info;
		delayTime = delay;
		beginLoc = loca;
		idx = curIdx;
		displayHeroInfo();
		switch (getType)
		{
			case GetCardEnum.awardGot:
				ScaleChangeFlash();
				break;
			case GetCardEnum.recruitGot:
				RecuritChangeFlash();
				break;
		}
	}

	private void displayHeroInfo()
	{
		ui_SoldierNumText.text = "--";
		ui_HeroLvText.text = "Lv. " + data.Level;
		ui_SoldierLvText.text = data.attackDistance.ToString();
		ui_HeroName.text = data.heroConfig.name;
		ui_CostText.text = data.heroConfig.cost + string.Empty;
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroBigIcon, data.heroConfig.big_card);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierType, data.soldierPic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierDingwei, data.heroConfig.tag);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StarLv, data.qualityPic);
	}

	/// <summary>
	/// The card starts face down (y 180), tilted 30 degrees, transparent, and 230 above the card
	/// image's position. After delayTime it fades in, turns and drops 230, which brings it back to
	/// the card image's height. The drop's OnComplete starts the flip.
	/// </summary>
	private void ScaleChangeFlash()
	{
		SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
		UnityEngine.Transform trans = gameObject.transform;
		trans.localScale = new UnityEngine.Vector3(0.635f, 0.635f, 1f);
		trans.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0f, 180f, -30f));
		gameObject.getOrAddComponent<UnityEngine.CanvasGroup>().alpha = 0f;
		UnityEngine.Vector3 cardPos = ui_HerocardImage.transform.localPosition;
		trans.localPosition = new UnityEngine.Vector3(cardPos.x, cardPos.y + 230f, cardPos.z);
		TweenerMgr.dispalyAni(trans, new UnityEngine.Events.UnityAction(() => { }), delayTime, 0.3f, 0f, 1f, timeScale, AnimType.fadeAni, false);
		trans.DOLocalRotate(new UnityEngine.Vector3(0f, 180f, -360f), 0.3f * timeScale, RotateMode.Fast).SetDelay(delayTime);
		trans.DOLocalMoveY(trans.localPosition.y - 230f, 0.3f * timeScale, false).OnComplete(FlipCard).SetDelay(delayTime);
	}

	private void RecuritChangeFlash()
	{
		SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
		// Starts small and transparent 112 above beginLoc. heroCardMoveToLoc moves it from there,
		// and no flip is played.
		gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 1f);
		gameObject.getOrAddComponent<UnityEngine.CanvasGroup>().alpha = 0f;
		float posZ = ui_HerocardImage.transform.localPosition.z;
		gameObject.transform.localPosition = new UnityEngine.Vector3(beginLoc.x, beginLoc.y + 112f, posZ);
		SingletonEx<RecruitHeroCtr>.Singleton.view.heroCardMoveToLoc(data, gameObject, idx);
	}

	/// <summary>
	/// DOComplete first snaps all running tweens to their end values and then kills them, so the
	/// flip starts from the final drop and turn position. Squashing the x scale to 0 takes 0.2
	/// while the 0.3 turn brings the card face up. The enlarge step follows.
	/// </summary>
	private void FlipCard()
	{
		UnityEngine.Transform trans = gameObject.transform;
		trans.DOComplete(false);
		trans.DOKill(false);
		trans.DOScale(new UnityEngine.Vector3(0f, 1f, 1f), 0.2f * timeScale).OnComplete(EnlargeCard);
		trans.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, 0f), 0.3f * timeScale, RotateMode.Fast);
	}

	/// <summary>
	/// A pulse of the flip: up to 1.206 over 0.2, then back to 1 over 0.1.
	/// </summary>
	private void EnlargeCard()
	{
		gameObject.transform.DOScale(UnityEngine.Vector3.one * 1.206f, 0.2f * timeScale).OnComplete(RestoreCardScale);
	}

	private void RestoreCardScale()
	{
		gameObject.transform.DOScale(UnityEngine.Vector3.one * 1f, 0.1f * timeScale).OnComplete(OnCardShown);
	}

	/// <summary>
	/// Runs after the last scale tween. The guide mask is hidden only on guide steps 8 and 1001.
	/// The card is handed to the recruit view only if that view and its root object still exist.
	/// </summary>
	private void OnCardShown()
	{
		GuideCtr guide = SingletonEx<GuideCtr>.Singleton;
		if (guide.isGuideOpen && (guide.curIndex == 8 || guide.curIndex == 1001))
		{
			guide.displayMask(false);
		}
		SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
		var recruitView = SingletonEx<RecruitHeroCtr>.Singleton.view;
		if (recruitView != null && recruitView.RootObject != null)
		{
			recruitView.heroCardMoveToLoc(data, gameObject, idx);
		}
	}
}
/// <summary>
/// One row of recruitment info, laid out as title, optional icon and value text.
/// </summary>
public class CustomoRecuitResCellComponent : ComponentEx
{
	public UnityEngine.UI.Image ui_IconImg;
	public UnityEngine.UI.Text ui_InfoTitleTxt;
	public UnityEngine.UI.Text ui_InfoValTxt;
	private UnityEngine.GameObject curObj;
	private float offset = 5f;

	public void DoStart(UnityEngine.GameObject go)
	{
		this.AutoSetGoProperty<CustomoRecuitResCellComponent>(this, go, new object[0]);
		curObj = go;
	}

	/// <summary>
	/// An empty imgName hides the icon and leaves its width at zero. The icon sits 5 to the right
	/// of the title, fitted to its text. The value text gets the width left over. For example, a
	/// cell 400 wide with a title of 120 and an icon of 40 gives 400 - (40 + 120 + 10) = 230. The
	/// value text then grows down to fit its content, and the row's height is set to the value
	/// text's height.
	/// </summary>
	public void initData(string title, string val, string imgName = "")
	{
		UnityEngine.Vector2 iconSize = UnityEngine.Vector2.zero;
		if (imgName == string.Empty)
		{
			ui_IconImg.gameObject.SetActive(false);
		}
		else
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImg, imgName);
			ui_IconImg.SetNativeSize();
			iconSize = ui_IconImg.rectTransform.sizeDelta;
		}
		ui_InfoTitleTxt.text = title;
		ui_InfoValTxt.text = val;
		ZUITools.FixTextBoundsToItsContent(ui_InfoTitleTxt, true, false, 0f);
		UnityEngine.Vector2 titleSize = ui_InfoTitleTxt.rectTransform.sizeDelta;
		UnityEngine.Vector2 iconPos = ui_IconImg.rectTransform.anchoredPosition;
		ui_IconImg.rectTransform.anchoredPosition = new UnityEngine.Vector2(titleSize.x + offset, iconPos.y);
		UnityEngine.Vector2 cellSize = curObj.transform.rectTransform().sizeDelta;
		float valWidth = cellSize.x - (iconSize.x + titleSize.x + 2f * offset);
		ui_InfoValTxt.rectTransform.sizeDelta = new UnityEngine.Vector2(valWidth, ui_InfoValTxt.rectTransform.sizeDelta.y);
		ZUITools.FixTextBoundsToItsContent(ui_InfoValTxt, false, true, 0f);
		curObj.transform.rectTransform().sizeDelta = new UnityEngine.Vector2(cellSize.x, ui_InfoValTxt.rectTransform.sizeDelta.y);
	}
}
