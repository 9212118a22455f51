/*
 * Holds the draft state for one troop: the troop and city, a selection and its cost for each of up
 * to three hero slots, and two flags that decide whether coin and reserve strength limit a draft.
 * Slot costs in selectDataList are summed into used totals. Those totals are subtracted from the
 * player's stock to get what remains, and the remainder caps how many of one soldier type can
 * still be chosen. IsCanDraftAllSoldier separately checks whether stock covers filling every slot
 * that lacks a running draft event. Several methods read the controller's singleton model for
 * flags and city, so their results follow that model even when called on another instance.
 */
using System.Collections.Generic;
using Data.Beans;

public class DraftSoldierModel
{
    /// <summary>
    /// Amount held back from titanium, H2 and water in every remaining-stock and sufficiency check.
    /// Coin and reserve strength are not reduced by it.
    /// </summary>
    private const int clientMoreNum = 50;

    public TroopItem troopItem;
    public Message.City city;

    /// <summary>
    /// Keyed by slot index 0 to 2 after the troop constructor or resetSelectData. The default
    /// constructor leaves both maps empty.
    /// </summary>
    public Dictionary<int, SoldierNumDataStructure> selectNumList;
    public Dictionary<int, DraftResourseDataStructure> selectDataList;

    public bool isInCity;
    public bool isUseMore;//是否使用储备
    
    public DraftSoldierModel()
    {
        this.troopItem = new TroopItem();
        this.city = new Message.City();
        selectNumList = new Dictionary<int, SoldierNumDataStructure>();
        selectDataList = new Dictionary<int, DraftResourseDataStructure>();
        this.isInCity = true;
        this.isUseMore = false;
    }

    /// <summary>
    /// Binds a troop and city and creates empty entries for slots 0, 1 and 2. isInCity is true only
    /// for the ZhuJiDi and FenJiDi map element types. isInCity false is what makes coin a limiting
    /// cost elsewhere.
    /// </summary>
    public DraftSoldierModel(TroopItem CurItem, Message.City curCity)
    {
        this.troopItem = CurItem;
        this.city = curCity;

        selectNumList = new Dictionary<int, SoldierNumDataStructure>();
        selectDataList = new Dictionary<int, DraftResourseDataStructure>();

        for (int i = 0; i < 3; i++)
        {
            selectNumList[i] = new SoldierNumDataStructure();
            selectDataList[i] = new DraftResourseDataStructure();
        }

        isUseMore = false;
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCity.elementType);
        if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi)
        {
            this.isInCity = true;
        }
        else
        {
            this.isInCity = false;
        }
    }

    /// <summary>
    /// 只能重置城市对应的Troop
    /// </summary>
    /// <param name="curCity"></param>
    public void resetTroopData(TroopItem CurItem, Message.City curCity)
    {
        this.troopItem = CurItem;
        this.city = curCity;
    }

    /// <summary>
    /// Assigns new maps instead of clearing the old ones, so any reference still held to the old
    /// maps keeps the old selections.
    /// </summary>
    public void resetSelectData()
    {
        selectNumList = new Dictionary<int, SoldierNumDataStructure>();
        selectDataList = new Dictionary<int, DraftResourseDataStructure>();

        for (int i = 0; i < 3; i++)
        {
            selectNumList[i] = new SoldierNumDataStructure();
            selectDataList[i] = new DraftResourseDataStructure();
        }
    }

    /// <summary>
    /// Sums every slot's costs, upkeep, time and count into a fresh object. A null map yields all
    /// zeros.
    /// </summary>
    public DraftResourseDataStructure getAllUsedResourse()
    {
        DraftResourseDataStructure tempData = new DraftResourseDataStructure();
        if (selectDataList != null)
        {
            using (var enumerator = selectDataList.Values.GetEnumerator())
            {
                DraftResourseDataStructure bean;
                while (enumerator.MoveNext())
                {
                    bean = enumerator.Current;
                    tempData.titanium += bean.titanium;
                    tempData.H2 += bean.H2;
                    tempData.water += bean.water;
                    tempData.waterCost += bean.waterCost;
                    tempData.time += bean.time;
                    tempData.cash += bean.cash;
                    tempData.num += bean.num;
                }
            }
        }
        return tempData;
    }

    public DraftResourseDataStructure getRemainResourse()
    {
        DraftResourseDataStructure tempData = new DraftResourseDataStructure();
        DraftResourseDataStructure tempUsed = getAllUsedResourse();
        // Remaining stock is owned minus selected minus the reserve. For example, 1000 steel with
        // 300 selected gives 1000 − 300 − 50 = 650.
        tempData.titanium = SingletonEx<DataMgr>.Singleton.user.steel - tempUsed.titanium - clientMoreNum;
        tempData.H2 = SingletonEx<DataMgr>.Singleton.user.H - tempUsed.H2 - clientMoreNum;
        tempData.water = SingletonEx<DataMgr>.Singleton.user.water - tempUsed.water - clientMoreNum;
        tempData.cash = SingletonEx<DataMgr>.Singleton.user.Coin - tempUsed.cash;
        // Reserve strength is looked up for the singleton model's city, not for this instance's
        // city.
        tempData.num = SingletonEx<DataMgr>.Singleton.getCityRecruitNum(SingletonEx<DraftSoldierCtr>.Singleton.Model.city) - tempUsed.num;
        tempData.waterCost = tempUsed.waterCost;
        tempData.time = tempUsed.time;

        // Negative remainders are clamped to 0, so the caps computed from them can't go negative.
        tempData.titanium = tempData.titanium < 0 ? 0 : tempData.titanium;
        tempData.H2 = tempData.H2 < 0 ? 0 : tempData.H2;
        tempData.water = tempData.water < 0 ? 0 : tempData.water;
        tempData.cash = tempData.cash >= 0 ? tempData.cash : 0;
        tempData.num = tempData.num >= 0 ? tempData.num : 0;
        return tempData;
    }

    public int getMaxSoliderNum(t_soldierBean bean)
    {
        // Cost multiplier from the soldier buff, counted in ten-thousandths. A buff of −2000 gives
        // (10000 − 2000) / 10000 = 0.8.
        float temp_draftLess = ((10000 + SingletonEx<DataMgr>.Singleton.getSoldierBuff(bean.arms).soldierDraftResource) / 10000f);
        DraftResourseDataStructure tempRemain = getRemainResourse();
        int minNum = 0;
        int num = 0;

        // Each resource allows remaining / (unit cost × multiplier) soldiers, truncated, and the
        // smallest of these is the cap. For example, 800 titanium at 10 × 0.8 per soldier allows
        // 100.
        num = (int)(tempRemain.titanium / (bean.titanium * temp_draftLess));

        minNum = num;
        num = (int)(tempRemain.H2 / (bean.H2 * temp_draftLess));
        minNum = num >= minNum ? minNum : num;
        num = (int)(tempRemain.water / (bean.water * temp_draftLess));
        minNum = num >= minNum ? minNum : num;

        // Coin limits the count only outside a base, and reserve strength only when reserve use is
        // on. Both flags are read from the singleton model.
        if (!SingletonEx<DraftSoldierCtr>.Singleton.Model.isInCity)
        {
            num = tempRemain.cash / bean.cash;
            minNum = num >= minNum ? minNum : num;
        }

        if (SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore)
        {   //可以使用储备编制
            num = tempRemain.num;
            minNum = num >= minNum ? minNum : num;
        }

        return minNum;
    }

    /// <summary>
    /// 资源是否足够征召全部兵种(引导出征时调用)
    /// </summary>
    /// <returns></returns>
    public bool IsCanDraftAllSoldier()
    {
        // Always false while the guide is running.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            return false;
        }
        Message.CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(this.troopItem.troop.cityId);
        List<c_HeroData> heroList = new List<c_HeroData>();
        heroList.add(this.troopItem.getHero(1));
        heroList.add(this.troopItem.getHero(2));
        heroList.add(this.troopItem.getHero(3));
        DraftResourseDataStructure sdata = new DraftResourseDataStructure();
        for (int i = 0; i < heroList.Count; ++i)
        {
            c_HeroData heroData = heroList[i];
            if (heroData != null && heroData.heroSD != null)
            {
                // A hero's capacity is the city's heroArmyCount plus 100 per level, and the
                // shortfall is capacity minus current military. For example, 500 + 10 × 100 − 1200
                // = 300 soldiers to draft.
                int tempMaxNum = buff.heroArmyCount + heroData.Level * 100;
                int num = tempMaxNum - heroData.heroSD.military;
                // A slot adds nothing if a draft event is already running for it, if it has no
                // shortfall, or if it has no soldier config. The troop id comes from the singleton
                // model.
                Message.DraftEvent draftEvent = SingletonEx<DataMgr>.Singleton.getSquadDraftEvent(SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId, i + 1);
                if ((draftEvent == null) && num > 0 && heroData.soldierConfig != null)
                {
                    float maxPercent = ((10000 + SingletonEx<DataMgr>.Singleton.getSoldierBuff(heroData.soldierConfig.arms).soldierDraftResource) / 10000f);
                    sdata.titanium += heroData.soldierConfig.titanium * maxPercent * num;
                    sdata.H2 += heroData.soldierConfig.H2 * maxPercent * num;
                    sdata.water += heroData.soldierConfig.water * maxPercent * num;
                    sdata.cash += heroData.soldierConfig.cash * num;
                    sdata.num += num;
                }
            }
        };
       
        if (sdata.num == 0)
        {
            //需要招募的士兵为0
            return false;
        }
        // Every check applies the same 50-unit reserve as getRemainResourse. Coin counts only
        // outside a base, and reserve strength only when reserve use is on.
        if (SingletonEx<DataMgr>.Singleton.user.steel < sdata.titanium + clientMoreNum)
        {
            return false;
        }
        if (SingletonEx<DataMgr>.Singleton.user.H < sdata.H2 + clientMoreNum)
        {
            return false;
        }
        if (SingletonEx<DataMgr>.Singleton.user.water < sdata.water + clientMoreNum)
        {
            return false;
        }
        if (!isInCity && SingletonEx<DataMgr>.Singleton.user.Coin < sdata.cash)
        {
            return false;
        }
        if (isUseMore && SingletonEx<DataMgr>.Singleton.getCityRecruitNum(SingletonEx<DraftSoldierCtr>.Singleton.Model.city) < sdata.num)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Selection for one slot: a hero and how many soldiers are chosen for it. The view sends only
/// entries whose heroId and curNum are both positive.
/// </summary>
public class SoldierNumDataStructure
{
    public long heroId;//兵将id
    public int curNum;//当前征召数量

    public void updateData(long id, int num)
    {
        this.curNum = num;
        this.heroId = id;
    }
}

/// <summary>
/// Costs of one slot's selection, or totals summed across slots. The resource fields are floats
/// because the buff multiplier is applied to them.
/// </summary>
public class DraftResourseDataStructure
{
    public float titanium;//耗费太钢
    public float H2;//耗费氢气
    public float water;//耗费水
    public int waterCost;//维护花费的水(每小时)
    public int time;//征召时间
    public int cash;//耗费金币
    public int num;//耗费的行军编制数量
    /// <summary>
    /// Multiplies each unit cost by Num as an int, then applies the buff multiplier to titanium, H2
    /// and water only; upkeep, time and coin stay unscaled. For example, unit titanium 10, Num 30
    /// and multiplier 0.8 give 240.
    /// </summary>
    public void updateData(t_soldierBean bean,int Num)
    {
        int tempTitanium = bean.titanium * Num;
        int tempH2 = bean.H2 * Num;
        int tempWater = bean.water * Num;
        int tempWaterCost = bean.waterCost * Num;
        int tempTime = bean.time * Num;
        int tempCash = bean.cash * Num;
        float temp_draftLess = ((10000 + SingletonEx<DataMgr>.Singleton.getSoldierBuff(bean.arms).soldierDraftResource) / 10000f);
        titanium = tempTitanium * temp_draftLess;
        H2 = tempH2 * temp_draftLess;
        water = tempWater * temp_draftLess;
        waterCost = tempWaterCost;
        time = tempTime;
        cash = tempCash;
        num = Num;
    }
}
