/*
 * Drives an exchange panel that turns one chosen resource into the other four. A tab picks what
 * the player pays with: steel, crystal, hydrogen (index 2, type H), water or token. HeishiComp
 * builds four slider cells and four result cells, one per received resource. Each SliderComp
 * checks its own slider against limits that HeishiComp pushes into it, then passes the value on
 * through InteriorCtr.changeSliderValue. changeValue turns that value into an amount, works out
 * how much payment is left and refreshes the other sliders' limits. OnExchange sends the non-zero
 * amounts with the chosen payment type.
 */
using System;
using System.Collections.Generic;
using Message;

public class HeishiComp : ComponentEx
{
	public UnityEngine.Transform ui_HeishiContentPanel;
	public UnityEngine.UI.Text ui_LockHeishiText;
	public ZUITable ui_ResTag;
	public UnityEngine.UI.Text ui_SteelNumText;
	public UnityEngine.UI.Text ui_CrystalNumText;
	public UnityEngine.UI.Text ui_HydrogenNumText;
	public UnityEngine.UI.Text ui_WaterNumText;
	public UnityEngine.UI.Text ui_TokenNumText;
	public UnityEngine.UI.Image ui_SteelIcon;
	public UnityEngine.UI.Image ui_CrystalIcon;
	public UnityEngine.UI.Image ui_HydrogenIcon;
	public UnityEngine.UI.Image ui_WaterIcon;
	public UnityEngine.UI.Image ui_TokenIcon;
	public UnityEngine.UI.Text ui_CurExchangeDes;
	public UnityEngine.UI.Image ui_CurSelResIcon;
	public UnityEngine.UI.Text ui_CurSelResName;
	public UnityEngine.UI.Text ui_CurSelResNum;
	public UnityEngine.Transform ui_SliderCellPanel;
	public UnityEngine.Transform ui_SliderContent;
	public UnityEngine.Transform ui_ExchangeResCell;
	public UnityEngine.Transform ui_ExchangeResContent;
	public UnityEngine.UI.Button ui_ExchangeButton;
	public UnityEngine.UI.Text ui_ExchangeText;
	public UnityEngine.UI.Button ui_TipButton;
	/// <summary>
	/// Index i in sliderList, exchangeResList and exchangeDateList refers to the same received
	/// resource, in the order steel, crystal, H, water.
	/// </summary>
	public List<SliderComp> sliderList;
	public List<ExchangeResComp> exchangeResList;
	public List<ExchangeData> exchangeDateList;
	/// <summary>
	/// The player's amounts in the order steel, crystal, H, water, token; the tab index and the
	/// cell index both point into it. Every SliderComp holds this same list object.
	/// </summary>
	private List<int> curResNum;
	private int cangkuLimit;
	/// <summary>
	/// resNumLimit is how much of the paying resource the player owns; restResNum is how much of it
	/// is still free after the amounts already chosen.
	/// </summary>
	private int resNumLimit;
	private int restResNum;
	private EnumResourceType curSelResType;
	/// <summary>
	/// The token tab only: buyResLimit is the warehouse limit minus user.buyResNum, and
	/// restBuyResLimit is what is left of it after the chosen amounts.
	/// </summary>
	private int buyResLimit;
	private int restBuyResLimit;
	/// <summary>
	/// Result of getExchangeRate, shown in the description text.
	/// </summary>
	private int rateNum;

	/// <summary>
	/// The order of steps matters: curResNum must be filled before displayView hands it to the
	/// sliders, and the sliders must exist before onTableChanged pushes limits into them.
	/// </summary>
	public void DoStart(UnityEngine.GameObject go)
	{
		this.AutoSetGoProperty<HeishiComp>(this, go, new object[0]);
		bool unlocked = SingletonEx<DataMgr>.Singleton.roleBuff.isUnlockExchange == 1;
		displayHeishi(unlocked);
		ui_LockHeishiText.text = BeanFactory.getLanguageContent(10330);
		ui_ExchangeText.text = BeanFactory.getLanguageContent(19801160);
		ui_LockHeishiText.gameObject.SetActive(!unlocked);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SteelIcon, BeanFactory.getIconNameBeanById(1).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CrystalIcon, BeanFactory.getIconNameBeanById(2).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HydrogenIcon, BeanFactory.getIconNameBeanById(3).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_WaterIcon, BeanFactory.getIconNameBeanById(4).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TokenIcon, BeanFactory.getIconNameBeanById(7).pic);
		sliderList = new List<SliderComp>();
		exchangeResList = new List<ExchangeResComp>();
		exchangeDateList = new List<ExchangeData>();
		curResNum = new List<int>();
		loadUserResources();
		ui_ExchangeButton.onClick.RemoveAllListeners();
		ui_TipButton.onClick.RemoveAllListeners();
		ui_ExchangeButton.onClick.AddListener(OnExchange);
		ui_TipButton.onClick.AddListener(onTip);
		displayView();
		setData();
		ui_ResTag.AddChangeIndexCallback(onTableChanged);
		onTableChanged(ui_ResTag.CurrentIndex);
	}

	/// <summary>
	/// Clears and refills the existing list rather than making a new one, so the sliders, which
	/// hold a reference to it, see the new values.
	/// </summary>
	private void loadUserResources()
	{
		var user = SingletonEx<DataMgr>.Singleton.user;
		curResNum.Clear();
		curResNum.Add(user.steel);
		curResNum.Add(user.crystal);
		curResNum.Add(user.H);
		curResNum.Add(user.water);
		curResNum.Add(user.token);
		cangkuLimit = user.warehouse;
	}

	private void displayHeishi(bool isDisplay)
	{
		ui_HeishiContentPanel.gameObject.SetActive(isDisplay);
		ui_LockHeishiText.gameObject.SetActive(!isDisplay);
	}

	/// <summary>
	/// Only DoStart calls this, while sliderList and exchangeResList are still empty. Cell i of
	/// each row belongs to received resource i, and each ExchangeData starts at zero.
	/// </summary>
	private void displayView()
	{
		while (ui_SliderContent.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(ui_SliderContent.GetChild(0).gameObject);
		}
		for (int i = 0; i < 4; i++)
		{
			UnityEngine.GameObject cell = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(ui_SliderCellPanel.gameObject);
			cell.transform.SetParent(ui_SliderContent);
			cell.transform.localPosition = UnityEngine.Vector3.zero;
			cell.transform.localScale = UnityEngine.Vector3.one;
			SliderComp slider = new SliderComp();
			slider.DoStart(cell, i, ui_ResTag.CurrentIndex, curResNum, cangkuLimit);
			sliderList.Add(slider);
			cell.SetActive(true);
		}
		while (ui_ExchangeResContent.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(ui_ExchangeResContent.GetChild(0).gameObject);
		}
		exchangeDateList.Clear();
		for (int i = 0; i < 4; i++)
		{
			UnityEngine.GameObject cell = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(ui_ExchangeResCell.gameObject);
			cell.transform.SetParent(ui_ExchangeResContent);
			cell.transform.localPosition = UnityEngine.Vector3.zero;
			cell.transform.localScale = UnityEngine.Vector3.one;
			ExchangeResComp resComp = new ExchangeResComp();
			resComp.DoStart(cell, i, ui_ResTag.CurrentIndex);
			exchangeResList.Add(resComp);
			ExchangeData exData = new ExchangeData();
			exData.num = 0;
			switch (i)
			{
				case 0:
					exData.type = EnumResourceType.steel;
					break;
				case 1:
					exData.type = EnumResourceType.crystal;
					break;
				case 2:
					exData.type = EnumResourceType.H;
					break;
				case 3:
					exData.type = EnumResourceType.water;
					break;
			}
			exchangeDateList.Add(exData);
			cell.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the five amounts; the indices follow the order used in loadUserResources.
	/// </summary>
	private void setData()
	{
		ui_SteelNumText.text = curResNum[0] + string.Empty;
		ui_CrystalNumText.text = curResNum[1] + string.Empty;
		ui_HydrogenNumText.text = curResNum[2] + string.Empty;
		ui_WaterNumText.text = curResNum[3] + string.Empty;
		ui_TokenNumText.text = curResNum[4] + string.Empty;
	}

	/// <summary>
	/// Both terms use integer division. For example, a bean value of 50 and a buff of 20 give 5 + 2
	/// = 7. A non-token exchange then gives rate/10 received per unit paid, so paying 100 gives 70.
	/// </summary>
	private int getExchangeRate()
	{
		return BeanFactory.getAnythingBean(119).value / 10 + SingletonEx<DataMgr>.Singleton.roleBuff.exchange / 10;
	}

	private string buyLimitText(int limit)
	{
		return BeanFactory.getLanguageContent(10230) + "<color=#FFD964> " + limit + "</color>";
	}

	/// <summary>
	/// Sets up the panel for a new paying resource and resets the amount shown to "0". An index
	/// outside 0 to 4 leaves the earlier limits and type unchanged. The buy limit is worked out
	/// only for the token tab.
	/// </summary>
	private void onTableChanged(int curIndex)
	{
		int marketNum = ToolsEx.getMarketNum();
		rateNum = getExchangeRate();
		ui_CurExchangeDes.text = string.Format(BeanFactory.getLanguageContent(20267), marketNum.ToString(), rateNum);
		if (curIndex == 0)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CurSelResIcon, BeanFactory.getIconNameBeanById(1).pic);
			ui_CurSelResName.text = BeanFactory.getLanguageContent(10046);
			ui_CurSelResNum.text = "0";
			resNumLimit = curResNum[0];
			curSelResType = EnumResourceType.steel;
		}
		else if (curIndex == 1)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CurSelResIcon, BeanFactory.getIconNameBeanById(2).pic);
			ui_CurSelResName.text = BeanFactory.getLanguageContent(10047);
			ui_CurSelResNum.text = "0";
			resNumLimit = curResNum[1];
			curSelResType = EnumResourceType.crystal;
		}
		else if (curIndex == 2)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CurSelResIcon, BeanFactory.getIconNameBeanById(3).pic);
			ui_CurSelResName.text = BeanFactory.getLanguageContent(10048);
			ui_CurSelResNum.text = "0";
			resNumLimit = curResNum[2];
			curSelResType = EnumResourceType.H;
		}
		else if (curIndex == 3)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CurSelResIcon, BeanFactory.getIconNameBeanById(4).pic);
			ui_CurSelResName.text = BeanFactory.getLanguageContent(10049);
			ui_CurSelResNum.text = "0";
			resNumLimit = curResNum[3];
			curSelResType = EnumResourceType.water;
		}
		else if (curIndex == 4)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CurSelResIcon, BeanFactory.getIconNameBeanById(7).pic);
			ui_CurSelResName.text = BeanFactory.getLanguageContent(10206);
			ui_CurSelResNum.text = "0";
			resNumLimit = curResNum[4];
			curSelResType = EnumResourceType.token;
			buyResLimit = cangkuLimit - SingletonEx<DataMgr>.Singleton.user.buyResNum;
			restBuyResLimit = buyResLimit;
			foreach (SliderComp slider in sliderList)
			{
				slider.refreshBuyResLimit(buyResLimit);
			}
			// On the token tab the buy limit text replaces the exchange rate text set above.
			ui_CurExchangeDes.text = buyLimitText(buyResLimit);
		}
		// Nothing is chosen yet when the tab changes, so all of the paying resource is free.
		restResNum = resNumLimit;
		refreshViewDate();
	}

	/// <summary>
	/// Pushes the current tab and the free amount into every cell. setSliderValue also moves every
	/// slider back to zero.
	/// </summary>
	public void refreshViewDate()
	{
		foreach (ExchangeResComp resComp in exchangeResList)
		{
			resComp.refreshComp(ui_ResTag.CurrentIndex);
		}
		foreach (SliderComp slider in sliderList)
		{
			slider.curSelResIdx = ui_ResTag.CurrentIndex;
			slider.limitResNum = restResNum;
			slider.setSliderValue();
		}
	}

	/// <summary>
	/// Sets every chosen amount back to zero and reloads amounts from DataMgr, for example after an
	/// exchange.
	/// </summary>
	public void OnRefreshView()
	{
		foreach (ExchangeData exData in exchangeDateList)
		{
			exData.num = 0;
		}
		loadUserResources();
		setData();
		onTableChanged(ui_ResTag.CurrentIndex);
	}

	public void refreshBuyResNum()
	{
		buyResLimit = cangkuLimit - SingletonEx<DataMgr>.Singleton.user.buyResNum;
		ui_CurExchangeDes.text = buyLimitText(buyResLimit);
	}

	/// <summary>
	/// Keeps the result cell's display and the ExchangeData that OnExchange sends in step.
	/// </summary>
	private void setExchangeNum(ExchangeResComp resComp, int idx, int num)
	{
		resComp.getExResValue(num);
		exchangeDateList[idx].num = num;
	}

	/// <summary>
	/// Receives slider idx's value and turns it into an amount. On the token tab one slider step is
	/// 100 units, paid for with one token. Otherwise the value is the amount itself, paid for at
	/// the exchange rate.
	/// </summary>
	public void changeValue(int idx, float sliderValue)
	{
		ExchangeResComp current = exchangeResList[idx];
		bool isToken = ui_ResTag.CurrentIndex == 4;
		if (isToken)
		{
			// The first limit is the room left in the warehouse for this resource. For example,
			// with a limit of 1000 and 800 held, any value of 2 or more gives 200.
			int storeSpace = cangkuLimit - curResNum[idx];
			if ((int)(sliderValue * 100f) >= storeSpace)
			{
				setExchangeNum(current, idx, storeSpace);
			}
			else
			{
				// The second limit is the warehouse limit minus what the other cells have already
				// chosen.
				int restStore = cangkuLimit;
				for (int i = 0; i < exchangeResList.Count; i++)
				{
					if (i != idx)
					{
						restStore -= exchangeResList[i].curExResNum;
					}
				}
				if (sliderValue * 100f >= restStore)
				{
					setExchangeNum(current, idx, restStore);
				}
				else
				{
					// This cell's old amount was already taken out of restBuyResLimit, so it is
					// added back. A value of 2.3 rounds up to 3 steps, which is 300, capped at the
					// buy limit left.
					int restBuy = restBuyResLimit + exchangeResList[idx].curExResNum;
					int wanted = (int)Math.Ceiling(Convert.ToDecimal(sliderValue)) * 100;
					setExchangeNum(current, idx, wanted > restBuy ? restBuy : wanted);
				}
			}
			// Recomputes everything that is left from scratch across all cells. Each amount costs
			// its hundreds rounded up in tokens, for example 250 costs 3 tokens.
			restResNum = resNumLimit;
			restBuyResLimit = buyResLimit;
			foreach (ExchangeResComp resComp in exchangeResList)
			{
				restResNum -= (int)Math.Ceiling(Convert.ToDecimal(resComp.curExResNum / 100f));
				restBuyResLimit -= resComp.curExResNum;
			}
			ui_CurExchangeDes.text = buyLimitText(restBuyResLimit);
		}
		else
		{
			setExchangeNum(current, idx, (int)sliderValue);
			restResNum = resNumLimit;
			foreach (ExchangeResComp resComp in exchangeResList)
			{
				// With a rate of 7, an amount of 70 costs 70 * 10 / 7 = 100 of the paying
				// resource.
				restResNum -= resComp.curExResNum * 10 / getExchangeRate();
			}
		}
		// Shows how much of the paying resource all the chosen amounts use together.
		ui_CurSelResNum.text = (resNumLimit - restResNum) + string.Empty;
		// Every other slider may use what is free plus its own share, so it can still reach the
		// amount it already holds. The slider being moved keeps its limit as it is.
		for (int i = 0; i < sliderList.Count; i++)
		{
			if (i == idx)
			{
				continue;
			}
			SliderComp slider = sliderList[i];
			ExchangeResComp other = exchangeResList[i];
			if (isToken)
			{
				slider.limitResNum = restResNum + other.curExResNum / 100;
				slider.refreshBuyResLimit(restBuyResLimit + other.curExResNum);
			}
			else
			{
				slider.limitResNum = restResNum + other.curExResNum * 10 / getExchangeRate();
			}
		}
	}

	/// <summary>
	/// Sends nothing if every amount is zero.
	/// </summary>
	private void OnExchange()
	{
		List<ExchangeData> exchangeList = new List<ExchangeData>();
		foreach (ExchangeData exData in exchangeDateList)
		{
			if (exData.num > 0)
			{
				exchangeList.Add(exData);
			}
		}
		if (exchangeList.Count > 0)
		{
			SingletonEx<InteriorCtr>.Singleton.reqExchange(curSelResType, exchangeList);
		}
	}

	private void onTip()
	{
		SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 10223);
	}
}
/// <summary>
/// One slider per received resource. It stops values that go past the limits pushed in by
/// HeishiComp, shows a notice when it does, and passes the allowed value on through InteriorCtr.
/// </summary>
public class SliderComp : ComponentEx
{
	public UnityEngine.UI.Slider ui_Slider;
	/// <summary>
	/// curIndex is the received resource this slider sets. curSelResIdx is the paying tab, and
	/// index 4 means token. limitResNum is the paying resource still available to this slider.
	/// </summary>
	public int curIndex;
	public int curSelResIdx;
	public int limitResNum;
	private int buyLimit;
	/// <summary>
	/// A copy of the warehouse limit taken in DoStart. resList is the list shared with HeishiComp.
	/// </summary>
	private int cangkuLim;
	private List<int> resList;

	public void DoStart(UnityEngine.GameObject go, int idx, int curSelRes, List<int> curResList, int cangkuLimit)
	{
		this.AutoSetGoProperty<SliderComp>(this, go, new object[0]);
		curIndex = idx;
		resList = curResList;
		cangkuLim = cangkuLimit;
		curSelResIdx = curSelRes;
		ui_Slider.value = 0f;
		ui_Slider.onValueChanged.RemoveAllListeners();
		ui_Slider.onValueChanged.AddListener(valueChangeHandle);
		setSliderValue();
	}

	public void refreshBuyResLimit(int num)
	{
		buyLimit = num;
	}

	/// <summary>
	/// The range comes from the warehouse room for this resource. For example, 250 of room gives a
	/// maximum of 3 token steps, or 250 otherwise. When there is no room, the maximum is 0.9, below
	/// 1, so valueChangeHandle turns the slider down.
	/// </summary>
	public void setSliderValue()
	{
		ui_Slider.minValue = 0f;
		int space = cangkuLim - resList[curIndex];
		if (space <= 0)
		{
			ui_Slider.maxValue = 0.9f;
		}
		else if (curSelResIdx == 4)
		{
			ui_Slider.maxValue = (float)(int)Math.Ceiling(Convert.ToDecimal(space / 100f));
		}
		else
		{
			ui_Slider.maxValue = (float)space;
		}
		ui_Slider.value = 0f;
	}

	private void notify(int languageId)
	{
		SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(languageId), 2f, true);
	}

	/// <summary>
	/// The checks run in this order: the paying resource cannot also be received; a warehouse that
	/// is full (maximum below 1) is turned down; then the value is capped by the limits for the
	/// tab.
	/// </summary>
	private void valueChangeHandle(float changeValue)
	{
		if (curIndex == curSelResIdx)
		{
			ui_Slider.value = 0f;
			notify(10208);
			return;
		}
		if (ui_Slider.maxValue < 1f)
		{
			ui_Slider.value = 0f;
			notify(10207);
			return;
		}
		float value = ui_Slider.value;
		if (curSelResIdx == 4)
		{
			if (buyLimit <= 0)
			{
				ui_Slider.value = 0f;
				notify(10231);
				return;
			}
			// On the token tab the value counts tokens. It is checked against the tokens available
			// and, times 100, against the units still allowed to be bought.
			bool withinRes = limitResNum >= value;
			bool withinBuy = buyLimit >= (int)ui_Slider.value * 100;
			if (withinRes && withinBuy)
			{
				SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
				return;
			}
			if (!withinRes && withinBuy)
			{
				ui_Slider.value = (float)limitResNum;
				SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
				notify(10229);
				return;
			}
			// Only the buy limit is exceeded here, so the value is cut to the buy limit counted in
			// steps.
			if (withinRes)
			{
				ui_Slider.value = buyLimit / 100f;
				SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
				notify(10231);
				return;
			}
			// Both limits are exceeded, so the tighter one applies. For example, 5 tokens against
			// a buy limit of 300 cuts the value to 3 and shows the buy limit notice.
			if (limitResNum * 100 > buyLimit)
			{
				ui_Slider.value = buyLimit / 100f;
				notify(10231);
			}
			else
			{
				ui_Slider.value = (float)limitResNum;
				notify(10229);
			}
			SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
		}
		else
		{
			// The same formula as HeishiComp.getExchangeRate. The most that can be received is
			// what is available times rate/10, for example 100 * 0.7 = 70.
			int rate = BeanFactory.getAnythingBean(119).value / 10 + SingletonEx<DataMgr>.Singleton.roleBuff.exchange / 10;
			float maxValue = limitResNum * (rate / 10f);
			if (maxValue < value)
			{
				ui_Slider.value = maxValue;
				SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
				notify(10209);
				return;
			}
			SingletonEx<InteriorCtr>.Singleton.changeSliderValue(curIndex, ui_Slider.value);
		}
	}
}
