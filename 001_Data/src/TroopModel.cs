/*
 * Builds view-side troop data from DataMgr state. c_HeroData resolves a hero's record, config bean
 * and soldier data. TroopItem loads a troop's heroes by position and sums soldiers, siege, speed
 * and cost over them. CityTroopItem wraps a city's army list and counts deployable troops in a
 * VLimit. CityTroopGroup builds one CityTroopItem per city, either all cities or one star's, and
 * can sort them by distance; StarTroop builds one group per star. Hero lists are captured when
 * init runs, while status getters ask DataMgr again on every call.
 */
using System.Collections.Generic;
using Message;
using System;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// 英雄的扩展类
/// </summary>          
public class c_HeroData
{
    public City city;

    public City birthCity;

    public Hero heroSD;

    public Data.Beans.t_herolistBean heroConfig;

    public int attackDistance;

    public SoldierData SoldierSD;

    public Data.Beans.t_soldierBean soldierConfig;


    public string soldierPic = string.Empty;

    public string qualityPic = string.Empty;

    public int Level
    {
        // Without a hero record the level is 1; otherwise it comes from exp and the record's cId.
        get { return heroSD == null ? 1 : ToolsEx.getHeroLv(heroSD.exp, heroSD.cId); }
    }

    public int cId
    {
        get { return heroConfig == null ? 0 : heroConfig.t_id; }
    }

    public bool isAwake
    {
        get { return heroSD != null && heroSD.canUseWakeSkill; }
    }

    public int SoldierLevel
    {
        get
        {
            // Returns 0 when there is no soldier data or no bean for its soldierCid.
            if (this.SoldierSD != null)
            {
                var soldierBean = BeanFactory.getSoldierBean(this.SoldierSD.soldierCid);
                if (soldierBean != null)
                {
                    return soldierBean.level;
                }
            }

            return 0;
        }
    }
    public bool isDecomposed()
    {
        // Needs heroConfig to be set. The result is true only when makeSkill is positive and
        // DataMgr holds a skill for it.
        Message.SkillInfo lockSkillInfo = SingletonEx<DataMgr>.Singleton.getSkillInfoByBaseId(heroConfig.makeSkill);
        return lockSkillInfo != null && isHaveDecomposeSkill();
    }

    /// <summary>
    ///     是否有拆分技能
    /// </summary>
    public bool isHaveDecomposeSkill()
    {
        return heroConfig.makeSkill > 0;
    }

    public bool IsInTroop
    {
        get { return heroSD != null && heroSD.troopId != 0; }
    }

    public HeroStatusType heroStatus
    {
        get
        {
            if (heroSD != null)
            {
                return SingletonEx<DataMgr>.Singleton.getHeroStatus(heroSD, TroopStatusDisplayType.outstation);
            }
            else
            {
                return HeroStatusType.invalid;
            }
        }
    }

    public void initUId(long heroUId)
    {
        // heroSD is set before initHeroConfig because that method picks the soldier config
        // differently when a record exists. If the hero is not found, no other field is filled.
        heroSD = SingletonEx<DataMgr>.Singleton.getHero(heroUId);
        if (heroSD != null)
        {
            initHeroConfig(heroSD.cId);
            city = SingletonEx<DataMgr>.Singleton.getCurCityByTroopId(heroSD.troopId);
            birthCity = SingletonEx<DataMgr>.Singleton.getBirthCityByTroopId(heroSD.troopId);
        }
    }

    public void initCId(int heroCId)
    {
        // heroSD stays null here, so initHeroConfig uses the derived base soldier id.
        initHeroConfig(heroCId);
    }

    private void initHeroConfig(int heroCId)
    {
        heroConfig = BeanFactory.getHerolistBean(heroCId);
        if (heroConfig != null)
        {
            //士兵数据
            SoldierData soldierData = SingletonEx<DataMgr>.Singleton.getSoldierdata(heroConfig.amrs);
            // With no soldier data the id is 0.
            int soldierUid = soldierData != null ? soldierData.soldierCid : 0;

            if (heroSD != null)
            {
                soldierConfig = BeanFactory.getSoldierBean(soldierUid);
            }
            else
            {
                // Rounds down to the thousand and adds 101: 3205 becomes 3101, and 0 becomes 101.
                soldierUid = soldierUid / 1000 * 1000 + 100 + 1;
                soldierConfig = BeanFactory.getSoldierBean(soldierUid);
            }

            qualityPic = heroConfig.rank.getHeroQualityImageName();
            // TroopItem's siege and speed sums read SoldierSD without a null check.
            this.SoldierSD = SingletonEx<DataMgr>.Singleton.getSoldierdata(heroConfig.amrs);

            attackDistance = heroConfig.range;
        }

        if (soldierConfig != null)
        {
            // soldierPic keeps its empty default when no soldier config was found.
            soldierPic = soldierConfig.icon;
        }
        // When the config is missing the method logs and returns; missing soldier data is only
        // logged.
        if (heroConfig == null)
        {
            Debug.LogError("dddd");
            return;
        }
        var m = SingletonEx<DataMgr>.Singleton.getSoldierdata(heroConfig.amrs);
        if (m == null)
        {
            Debug.LogError("ddd");

        }
    }

    public string statusText
    {
        get { return getStatusText(SingletonEx<DataMgr>.Singleton.getHeroStatus(heroSD, TroopStatusDisplayType.outstation)); }
    }

    private string getStatusText(HeroStatusType status)
    {
        string statusStr = string.Empty;
        // Only hurt, tired and draft get text, from language id 30040 plus the status value; other
        // states give an empty string.
        if (status == HeroStatusType.hurt ||
            status == HeroStatusType.tired ||
            status == HeroStatusType.draft)
        {
            statusStr = BeanFactory.getLanguageContent(30040 + (int)status);
        }
        return statusStr;
    }
}

/// <summary>
/// 部队数据Item
/// </summary>
public class TroopItem
{
    /// <summary>
    /// Stays -1 until init. isExistTroop needs a value above 0, while CityTroopItem counts any
    /// value above -1 as valid.
    /// </summary>
    public int troopId = -1;
    public Army army;
    public int cityId;
    public TileTypeEnum type;
    private MarchEvtModel evt;
    private bool mIsSelf;
    public long userId;
    public Troop troop;
    public Dictionary<int, c_HeroData> heros;

    public MarchEvtModel Evt
    {
        get { return evt; }
        set { evt = value; }
    }

    public bool isSelf
    {
        get { return mIsSelf; }
    }

    public bool isExistTroop
    {
        get { return troopId > 0; }
    }

    /// <summary>
    /// evt.evtSD must be set. The owner comes from the event, so the troop may belong to another
    /// player.
    /// </summary>
    public void init(MarchEvtModel evt)
    {
        this.evt = evt;
        userId = evt.evtSD.userId;
        mIsSelf = userId == SingletonEx<DataMgr>.Singleton.user.userId;
        init(evt.evtSD.troopId);
    }

    /// <summary>
    /// Troops built from a city's army are always the player's own; type comes from the city's map
    /// element.
    /// </summary>
    public void init(Army item, City city)
    {
        army = item;
        cityId = city.uId;
        userId = SingletonEx<DataMgr>.Singleton.user.userId;
        mIsSelf = true;
        type = RegionMapManager.Singleton.GetMapElementTypeById(city.elementType);
        init(item.troopid);
    }

    public void init(int troopId)
    {
        this.troopId = troopId;
        Troop curTroop = SingletonEx<DataMgr>.Singleton.getTroop(troopId);
        // The dictionary is rebuilt on every call. Heroes whose record DataMgr cannot find are
        // skipped, and two heroes on the same position leave only the later one.
        heros = new Dictionary<int, c_HeroData>();
        troop = curTroop;
        if (curTroop != null)
        {
            heros.Clear();
            foreach (var heroUId in curTroop.HeroIdList)
            {
                c_HeroData heroItem = new c_HeroData();
                heroItem.initUId(heroUId);
                if (heroItem.heroSD != null)
                {
                    heros[heroItem.heroSD.position] = heroItem;
                }
            }
        }
    }

    /// <summary>
    /// 第一个武将的东西
    /// </summary>
    public c_HeroData showHeroData
    {
        get
        {
            // Checks positions 1, 2 and 3 in order and returns the first one filled; null when
            // none is.
            for (int i = 0; i < 3; i++)
            {
                if (heros.ContainsKey(i + 1))
                {
                    return heros[i + 1];
                }
            }
            return null;
        }
    }

    public c_HeroData getHero(int index)
    {
        if (heros.ContainsKey(index))
        {
            return heros[index];
        }
        else
        {
            return null;
        }
    }

    public HeroStatusType getStatus(TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // With no troop record, status comes from the march event, which must then be set.
        if (troop != null)
        {
            return SingletonEx<DataMgr>.Singleton.getTroopStatus(troop, disType);
        }
        else
        {
            //当部队自己数据不存在的时候 从状态里拉取一份数据
            return SingletonEx<DataMgr>.Singleton.getTroopStatus(evt, disType);
        }
    }

    #region 部队配置武将之后显示的数据

    /// <summary>
    /// 士兵总攻 需要累加计算
    /// </summary>
    public int totalSoldier
    {
        get { return getTotalSoldier(); }
    }

    private int getTotalSoldier()
    {
        int attackNum = 0;
        foreach (c_HeroData heroData in heros.Values)
        {
            // Safe to dereference because init only stores heroes whose heroSD was found.
            attackNum += heroData.heroSD.military;
        }
        return attackNum;
    }

    /// <summary>
    /// 攻城 需要累加计算
    /// </summary>
    public int totalSiege
    {
        get { return getTotalSiege(); }
    }

    private int getTotalSiege()
    {
        int getTotalSiege = 0;
        foreach (c_HeroData heroData in heros.Values)
        {
            var soldierbattle = BeanFactory.getSoldierBean(heroData.SoldierSD.soldierCid);

            int advanceValue = 0;
            if (heroData.heroSD != null)
            {
                advanceValue = heroData.heroSD.advancedCount * heroData.heroConfig.siegeGrow;
            }
            // Terms are in scaled units, and the buff is multiplied by 10000 to match. Example:
            // siegeGrow 200 at level 5, siegeRatio 5000, soldier siege 3000, buff 1 and two
            // advances give 800+5000+3000+10000+400 = 19200.
            getTotalSiege += heroData.heroConfig.siegeGrow * (heroData.Level - 1) + heroData.heroConfig.siegeRatio + soldierbattle.siege + SingletonEx<DataMgr>.Singleton.getSoldierBuff(soldierbattle.arms).soldierSiege * 10000 + advanceValue;
        }
        // Truncation happens once on the total, so 19200 becomes 1, and fractions from several
        // heroes add up before they are cut.
        getTotalSiege /= 10000;
        return getTotalSiege;
    }

    /// <summary>
    /// 行军速度 取 速度最低的那一位武将的值
    /// </summary>
    public float minSpeed
    {
        get { return getMinSpeed(); }
    }

    public float getMinSpeedWithFloat()
    {
        // Start sentinel for the minimum; an empty hero list gives 0 instead.
        long minSpeed = 999999999999999999;
        if (heros.Count > 0)
        {
            foreach (c_HeroData heroData in heros.Values)
            {
                var soldierBean = BeanFactory.getSoldierBean(heroData.SoldierSD.soldierCid);

                int advanceValue = 0;
                if (heroData.heroSD != null)
                {
                    advanceValue = heroData.heroSD.advancedCount * heroData.heroConfig.speedGrow;
                }

                // Built in the same scaled form as siege: base speed, growth per level above 1,
                // soldier speed, buff times 10000 and the advance bonus.
                var value = heroData.heroConfig.speed + heroData.heroConfig.speedGrow * (heroData.Level - 1) + soldierBean.speed + SingletonEx<DataMgr>.Singleton.getSoldierBuff(soldierBean.arms).soldierMarchSpeed * 10000 + advanceValue;
                minSpeed = minSpeed >= value ? value : minSpeed;
            }
        }
        else
        {
            minSpeed = 0;
        }
        // The division is done in floating point, so this result keeps its fraction.
        return minSpeed / Const.NumRadio;

    }

    public int getMinSpeed()
    {
        // The cast truncates toward zero.
        return (int)getMinSpeedWithFloat();
    }


    public string statusTipText
    {
        get
        {
            // Always reads entry 1, whatever the troop's real state.
            return getStatusTipText(1);
        }
    }


    /// <summary>
    /// 备战状态
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    public string getStatusTipText(int status)
    {
        string statusStr = string.Empty;
        // All five cases map to language id 1; any other value gives an empty string.
        switch (status)
        {
            case 0:
                statusStr = BeanFactory.getLanguageContent(1);
                break;
            case 1:
                statusStr = BeanFactory.getLanguageContent(1);
                break;
            case 2:
                statusStr = BeanFactory.getLanguageContent(1);
                break;
            case 3:
                statusStr = BeanFactory.getLanguageContent(1);
                break;
            case 4:
                statusStr = BeanFactory.getLanguageContent(1);
                break;
        }
        return statusStr;
    }

    #endregion

    public string statusText(TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Unlike getStatus, there is no fallback to the march event here when troop is null.
        HeroStatusType status = SingletonEx<DataMgr>.Singleton.getTroopStatus(troop, disType);
        return getStatusText(status);
    }

    public bool isCanPaiBing(TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Only the wait status allows dispatching.
        return SingletonEx<DataMgr>.Singleton.getTroopStatus(troop, disType) == HeroStatusType.wait;
    }

    public static string getStatusText(HeroStatusType status)
    {
        return getStatusText((int)status);
    }

    public static string getStatusText(int status)
    {
        // Any status value maps to language id 30040 plus that value, with no filtering like the
        // hero version.
        string statusStr = BeanFactory.getLanguageContent(30040 + status);
        return statusStr;
    }
    public int costNum
    {
        get { return getCostNum(); }
    }

    private int getCostNum()
    {
        int num = 0;
        foreach (c_HeroData heroData in heros.Values)
        {
            // Sums each hero's config cost; every stored hero must have a config.
            num += heroData.heroConfig.cost;
        }
        return num;
    }
}


/// <summary>
/// 城池的部队状况的数据
/// </summary>
public class CityTroopItem
{
    public City city;

    public List<TroopItem> troops;

    public VLimit cityTroopVLimit;

    /// <summary>
    /// 有多少只部队
    /// </summary>
    public int TroopLimit
    {
        // Counts every army entry, including ones whose troop record was not found.
        get { return city.armyList.Count; }
    }

    public int CurTroopCount
    {
        get { return getValidTroops().Count; }
    }

    public void initCityTroop(City city, List<Troop> troops)
    {
        this.city = city;
        this.cityTroopVLimit = new VLimit();
        List<TroopItem> troopList = new List<TroopItem>();

        // Every army gets a TroopItem in troops, but only entries with a troop record raise limit.
        // Example: three armies, two resolved and one waiting give limit 2, value 1 and three
        // items.
        foreach (var item in city.armyList)
        {
            TroopItem local_troop = new TroopItem();
            local_troop.init(item, city);
            if (local_troop.troop != null)
            {
                this.cityTroopVLimit.limit += 1;
                TroopStatusDisplayType displayType = TroopStatusDisplayType.birthplace;
                // A troop whose home city differs from this city is judged as outstation.
                if (city.uId != local_troop.troop.cityId)
                {
                    displayType = TroopStatusDisplayType.outstation;
                }
                else
                {
                    displayType = TroopStatusDisplayType.birthplace;
                }
                if (local_troop.isCanPaiBing(displayType))
                {
                    this.cityTroopVLimit.value += 1;
                }
            }
            troopList.Add(local_troop);
        }
        this.troops = troopList;
    }

    public bool isHaveFreeTroopPlace
    {
        get { return CurTroopCount < TroopLimit; }
    }

    /// <summary>
    /// Builds the city's items first, then attaches each march event to the item with the same
    /// troopId, so events must match troops in the city's army list.
    /// </summary>
    public void initCityMarchTroop(City city, List<MarchEvtModel> marchEvents)
    {
        List<Troop> troops = new List<Troop>();
       
        for (int i = 0; i < marchEvents.Count; i++)
        {
            Troop troop = SingletonEx<DataMgr>.Singleton.getTroop(marchEvents[i].evtSD.troopId);
            if (troop != null)
            {
                troops.Add(troop);
            }
            else
            {
                // A missing troop is only logged; the loop carries on with the other events.
                Debug.LogError("[fatal error]:can not find the Troop by evntId:" + marchEvents[i].evtSD.troopId);
            }
        }
        initCityTroop(city, troops);
        for (int i = 0; i < marchEvents.Count; i++)
        {
            MarchEvtModel localMarchEvtModel = marchEvents[i];
            TroopItem localTroopItem = getTroopItem(localMarchEvtModel.evtSD.troopId);
            if (localTroopItem != null)
            {
                localTroopItem.Evt = localMarchEvtModel;
            }
            else
            {
                Debug.LogError("[fatal error]:can not find the TroopItem by evntId:" + localMarchEvtModel.evtSD.uId);
            }
        }
    }

    public float getDistance(Vector2 endCoord)
    {
        // Measured from this city's coordinate, so city must already be set.
        float distance = ToolsEx.getMarchDistance(city.coord.pointToVec2(), endCoord);
        return distance;
    }

    public List<TroopItem> getValidTroops()
    {
        List<TroopItem> validTroops = new List<TroopItem>();

        if (troops != null)
        {
            foreach (TroopItem troopItem in troops)
            {
                if (troopItem.troopId > -1)
                {
                    validTroops.Add(troopItem);
                }
            }
        }
        return validTroops;
    }

    public TroopItem getTroopItem(int troopId)
    {
        // Needs initCityTroop to have run; returns the first match, or null.
        for (int i = 0; i < troops.Count; i++)
        {
            if (troopId.Equals(troops[i].troopId))
            {
                return troops[i];
            }
        }
        return null;
    }

    private VLimit getCityTroopVLimit()
    {
        List<TroopItem> validTroops = getValidTroops();
        int value = 0;
        VLimit resultVLimit = new VLimit();

        foreach (TroopItem validTroop in validTroops)
        {
            TroopStatusDisplayType displayType = TroopStatusDisplayType.birthplace;
            // Items built by initCityTroop have cityId equal to this city's uId, so these items
            // are judged as birthplace.
            if (city != null && city.uId != validTroop.cityId)
            {
                displayType = TroopStatusDisplayType.outstation;
            }
            else
            {
                displayType = TroopStatusDisplayType.birthplace;
            }

            if (validTroop.isCanPaiBing(displayType))
            {
                value++;
            }
        }
        // limit counts valid troops, and value counts those in wait status.
        resultVLimit.limit = validTroops.Count;
        resultVLimit.value = value;
        return resultVLimit;
    }
}

/// <summary>
/// 城池的部队状况 组.<br> 使用注意:这是一个视图层使用的数据类型，不是一个数据层的类型
/// </summary>
public class CityTroopGroup
{
    public List<CityTroopItem> cityTroop;

    public CityTroopGroup(int starId = -1)
    {
        List<City> cityDatas = null;
        // A negative starId takes every city. Otherwise the star's cities are used; if that lookup
        // returns null, cityTroop stays null, which the methods below check for.
        if (starId < 0)
        {
            cityDatas = SingletonEx<DataMgr>.Singleton.getAllCity();
        }
        else
        {
            Dictionary<int, City> starCities = SingletonEx<DataMgr>.Singleton.getStarCities(starId);
            if (starCities != null)
            {
                cityDatas = new List<City>();
                cityDatas.AddRange(starCities.Values);
            }
        }

        if (cityDatas != null)
        {
            foreach (City cityData in cityDatas)
            {
                List<Troop> troops = SingletonEx<DataMgr>.Singleton.getCityTroops(cityData.uId);
                if (cityTroop == null)
                {
                    cityTroop = new List<CityTroopItem>();
                }
                CityTroopItem item = new CityTroopItem();
                item.initCityTroop(cityData, troops);
                cityTroop.Add(item);
            }
        }

    }

    public List<CityTroopItem> getValidTroops()
    {
        List<CityTroopItem> validCityTroops = new List<CityTroopItem>();
        if (cityTroop != null)
        {
            foreach (CityTroopItem troopItem in cityTroop)
            {
                // Keeps only cities with at least one valid troop; order is kept.
                if (troopItem.getValidTroops().Count > 0)
                {
                    validCityTroops.Add(troopItem);
                }
            }
        }
        return validCityTroops;
    }

    /// <summary>
    /// 按部队到终点的距离排序（由近到远）
    /// </summary>
    /// <param name="endCoord">目标终点的坐标</param>
    public void sortWithEndCoord(Vector2 endCoord)
    {
        if (cityTroop == null)
        {
            return;
        }
        try
        {
            // Sorts nearest first. Any exception from the comparison comes out as a new plain
            // Exception carrying only the original message.
            cityTroop.Sort((CityTroopItem item1, CityTroopItem item2) =>
            {
                float distance1 = item1.getDistance(endCoord);
                float distance2 = item2.getDistance(endCoord);
                return distance1.CompareTo(distance2);
            });
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }

    }

    public CityTroopItem getByCityId(int cityId)
    {
        if (cityTroop == null)
        {
            return null;
        }
        // Linear search returning the first city with that uId.
        for (int i = 0; i < cityTroop.Count; i++)
        {
            if (cityTroop[i].city.uId == cityId)
            {
                return cityTroop[i];
            }
        }
        return null;
    }
}

public class StarTroop
{
    public Dictionary<int, CityTroopGroup> starTroops;
    public StarTroop()
    {
        starTroops = new Dictionary<int, CityTroopGroup>();

        List<StarInfo> starInfos = SingletonEx<CommonCtr>.Singleton.Model.stars;
        // One group per star in CommonCtr's model; a repeated starId keeps the later group.
        for (int i = 0; i < starInfos.Count; i++)
        {
            StarInfo localStarInfo = starInfos[i];
            starTroops[localStarInfo.starId] = new CityTroopGroup(localStarInfo.starId);
        }
    }
}
