/*
 * Holds the client's copy of the player's game state and answers lookups from other code. That
 * state covers the user profile and resources, heroes, troops, skills, cities per star, cached map
 * tiles, march/build/draft/soldier events, buffs, mail, chat, marks and union lists. Update
 * methods take lists from server notices and store them in dictionaries keyed by ids or by the
 * packed coordinate key from coordToKey. They then notify listeners through GlobalED events or
 * direct refresh calls on map and interface controllers. Init must run first, because most
 * collections are created there and most methods index them without null checks. Hero energy,
 * recruit reserves and tile durability are computed at read time from the last stored value plus
 * the seconds since the timestamp recorded when it arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using Data;
using Data.Beans;
using Message;
using System;
using System.Linq;

using CLRSharp;

/// <summary>
/// Other code reaches this store through SingletonEx&lt;DataMgr&gt;.Singleton, and many methods
/// here also read through that singleton rather than through this, so they act on the singleton's
/// collections whichever instance they are called on.
/// </summary>
public class DataMgr : Controller<DataMgr>
{

    public GMtoolData gmtoolData { get; set; }

    /// <summary>
    /// Player profile and resources; InitUser, updateResource, updateLand and updateRoleData
    /// overwrite it field by field rather than replacing the object.
    /// </summary>
    public UserModel user { get; set; }

    /// <summary>
    /// Owned heroes keyed by hero uId; heroTimeDict holds the matching receive time for each entry,
    /// and both are written and removed together.
    /// </summary>
    public Dictionary<long, Hero> heroDic { get; set; }
    /// <summary>
    /// Troops keyed by troop uId; entries leave only through removeTroop.
    /// </summary>
    public Dictionary<int, Troop> troopDic { get; set; }
    /// <summary>
    /// Skills keyed by their base id (cId), which getSkillInfoById derives from a full skill id by
    /// dividing by 100.
    /// </summary>
    public Dictionary<int, SkillInfo> skillInfoDic { get; set; }
    /// <summary>
    /// Player cities grouped first by starId and then by the packed key from coordToKey, so a
    /// lookup by position takes two dictionary hits, while a lookup by city uId has to scan every
    /// star.
    /// </summary>
    public Dictionary<int, Dictionary<int, City>> cityDic;
    /// <summary>
    /// Personal map marks keyed by mark uId; lookups by coordinate scan all values.
    /// </summary>
    public Dictionary<int, MapMark> mapMarkDic { get; set; }
    //key: starId*100000000 + coord.x*10000 + coord.y(x,y)
    public Dictionary<int, MapTileInfo> mapTileInfoDic { get; set; }
    /// <summary>
    /// Tiles the user owns, keyed like mapTileInfoDic; updateMap compares each incoming tile
    /// against it to choose an add, update or remove refresh of the small map, and the cache
    /// eviction in updateMap does not trim it.
    /// </summary>
    public Dictionary<int, MapTileInfo> ownTileInfos;
    /// <summary>
    /// Rebuilt at the end of every updateMap from the whole tile cache: every cached tile whose
    /// playerId is the user's, sorted by SortOwnMapTileByType.
    /// </summary>
    public List<MapTileInfo> ownMapTileList { get; set; }
    /// <summary>
    /// Keys of ownMapTileList, rebuilt at the same time; the next updateMap reads it to keep owned
    /// tiles during eviction.
    /// </summary>
    public List<int> ownMapTilekeysList { get; set; }
    /// <summary>
    /// Keys of cached tiles that carry a nonzero MapTradeCId; updateMap drops these tiles from the
    /// cache once their key is absent from curScreenPosKey.
    /// </summary>
    public List<int> tradePoskey { get; set; }
    /// <summary>
    /// Keys that the eviction in updateMap must keep; within this class the list is only created
    /// and read.
    /// </summary>
    public List<int> curScreenPosKey { get; set; }


    /// <summary>
    /// Holds the march, build, draft and soldier event dictionaries; several are created lazily by
    /// their update methods, which is why the readers null-check them.
    /// </summary>
    public EventModel eventModel { get; set; }

    /// <summary>
    /// City buffs keyed by cityId; getCityBuff returns null for a missing city, and the energy,
    /// recruit and durability calculations then fall back to table values.
    /// </summary>
    public Dictionary<int, CityBuff> cityBuffDic { get; set; }

    /// <summary>
    /// Replaced as a whole by updateRoleBuff; its resourceLimit and fame are added on top of table
    /// base values.
    /// </summary>
    public RoleBuff roleBuff { get; set; }

    /// <summary>
    /// Tasks keyed by taskId; the whole dictionary is the payload of the task-change event.
    /// </summary>
    public Dictionary<int, TaskInfo> taskListDic { get; set; }

    /// <summary>
    /// Second at which each city's recruit value was last set, keyed by city uId; getCityRecruitNum
    /// extrapolates from it and returns 0 for a city that has no entry.
    /// </summary>
    public Dictionary<int, int> cityLastRecruitSyncTimeDic { get; set; }

    /// <summary>
    /// Soldier data keyed by soldierType, overwritten by updateSoldierData and by every soldier
    /// event.
    /// </summary>
    public Dictionary<int, SoldierData> soldierDataListDic { get; set; }

    public Dictionary<int, SoldierBuff> soldierBuffListDic { get; set; }

    /// <summary>
    /// Second at which each hero was last received, keyed by hero uId; getHeroPower counts energy
    /// recovered since then.
    /// </summary>
    public Dictionary<long, long> heroTimeDict;

    /// <summary>
    /// Second at which each cached tile was last received; getMapTileDurability counts recovery
    /// from it and expects an entry for the tile it is asked about.
    /// </summary>
    public Dictionary<int, long> mapTileInfoTimeDict { get; set; }

    public TaxViewInfo taxViewInfo { get; set; }

    //募兵信息
    public RecruitHeroInfoModel recruitHeroInfoModel { get; set; }

    //邮件信息
    public Dictionary<long, MailInfo> mailInfoDic { get; set; }

    //好友黑名单
    public Dictionary<long, UserSimpleData> blackListDic { get; set; }

    //聊天内容
    public List<ChatItemData> chatItemDataList { get; set; }

    //聊天频道
    public Dictionary<ChannelType, ChannelInfo> channelInfoDic { get; set; }

    //事件id识别
    public List<string> ids;

    //地图随机事件
    public Dictionary<int, MapRandomEvent> mapRandomEvtDic { get; set; }

    public bool isFirstMapRefresh = true;
    public List<MapTileInfo> tempList = new List<MapTileInfo>();

    int chronicleRewardCount = 0;
    /// <summary>
    /// Plain wrapper over chronicleRewardCount; updateChronicleRewardCount is the setter that also
    /// raises onRewardCountNotice.
    /// </summary>
    public int ChronicleRewardCount { get { return chronicleRewardCount; } set { chronicleRewardCount = value; } }

    /// <summary>
    /// Creates the collections and models the rest of the class relies on and drops any earlier
    /// data. The union, activity, notify and chronicle fields declared further down are created
    /// here as well, while npcDic and ids are created lazily on first use.
    /// </summary>
    public override void Init()
    {
        base.Init();
        gmtoolData = new GMtoolData();
        user = new UserModel();

        heroDic = new Dictionary<long, Hero>();
        troopDic = new Dictionary<int, Troop>();
        skillInfoDic = new Dictionary<int, SkillInfo>();
        mapMarkDic = new Dictionary<int, MapMark>();
        cityBuffDic = new Dictionary<int, CityBuff>();//统一数据管理器 
        cityLastRecruitSyncTimeDic = new Dictionary<int, int>();//统一数据管理器 
        roleBuff = new RoleBuff();//统一数据管理器 

        cityDic = new Dictionary<int, Dictionary<int, City>>();//统一数据管理器
        mapTileInfoDic = new Dictionary<int, MapTileInfo>();//统一数据管理器
        ownTileInfos = new Dictionary<int, MapTileInfo>();

        eventModel = new EventModel();//统一数据管理器
        soldierDataListDic = new Dictionary<int, SoldierData>();
        soldierBuffListDic = new Dictionary<int, SoldierBuff>();
        heroTimeDict = new Dictionary<long, long>();
        mapTileInfoTimeDict = new Dictionary<int, long>();
        taxViewInfo = new TaxViewInfo();//统一数据管理器
        taskListDic = new Dictionary<int, TaskInfo>();//统一数据管理器

        recruitHeroInfoModel = new RecruitHeroInfoModel();//统一数据管理器
        mailInfoDic = new Dictionary<long, MailInfo>();//统一数据管理器
        ownMapTileList = new List<MapTileInfo>();
        ownMapTilekeysList = new List<int>();
        tradePoskey = new List<int>();
        curScreenPosKey = new List<int>();

        blackListDic = new Dictionary<long, UserSimpleData>();//统一数据管理器
        chatItemDataList = new List<ChatItemData>();//统一数据管理器
        channelInfoDic = new Dictionary<ChannelType, ChannelInfo>();//统一数据管理器

        mapRandomEvtDic = new Dictionary<int, MapRandomEvent>();//统一数据管理器
        // applyUnionDic and applyUserDic are declared in the union regions below; creating them
        // here lets their update methods write without null checks.
        applyUnionDic = new Dictionary<long, InviteUnionItemInfo>();
        applyUserDic = new Dictionary<long, ApplyUserItemInfo>();

        activityDic = new Dictionary<int, Activity>();
        // pushNotifDic starts empty, which makes updateNotifyList seed it from the notify table on
        // its first call.
        pushNotifDic = new Dictionary<int, NotifyModel>();
        chronicleVariable = new ChronicleVariable();
        ChronicleRewardCount = 0;
        hasNewAnnounce = false;
        switchBuff = new SwitchBuff();
        mallCardInfo = new MallCardInfo();
    }
    /// <summary>
    /// Returns the stored value, or null when the dictionary is null or the key is absent; the
    /// class constraint is what allows the null return, so only reference-type values can be read
    /// this way.
    /// </summary>
    public T getDictionaryValue<K, T>(Dictionary<K, T> dic, K key) where T : class, new()
    {
        if (dic != null && dic.ContainsKey(key))
        {
            return dic[key];
        }
        return null;
    }

    public ChronicleVariable chronicleVariable;

    /// <summary>
    /// Stores the server object as received; a null here makes getHeroCountLimit fall back to the
    /// table value.
    /// </summary>
    public void updateChronicleVariable(ChronicleVariable data)
    {
        chronicleVariable = data;
    }

    /// <summary>
    /// Stores the count and raises onRewardCountNotice carrying it, so listeners receive the number
    /// in the event instead of reading it back.
    /// </summary>
    public void updateChronicleRewardCount(int count)
    {
        ChronicleRewardCount = count;
        GlobalED.dispatchEvent(EventId.onRewardCountNotice, count);
        Debug.LogError("Chronicle Reward Count : " + count);
    }

    /// <summary>
    /// The hero cap comes from chronicleVariable once one has been received, otherwise from
    /// anything-table entry 110.
    /// </summary>
    public int getHeroCountLimit()
    {
        if (chronicleVariable == null)
        {
            return BeanFactory.getAnythingBean(110).value;
        }
        return chronicleVariable.heroCountLimit;
    }

    public Hero getHero(long id)
    {
        return getDictionaryValue<long, Hero>(heroDic, id);
    }

    /// <summary>
    /// 得到所有英雄
    /// </summary>
    /// <returns></returns>
    public List<Hero> getAllHeros()
    {
        // Copies the values into a new list, so callers can modify the result without touching
        // heroDic; order follows dictionary enumeration.
        List<Hero> list = new List<Hero>();
        list.AddRange(heroDic.Values);
        return list;
    }
    /// <summary>
    /// returns true if this skill will increase when studying this hero 是否学习此技能
    /// </summary>
    /// <param name="hero">英雄</param>
    /// <param name="skillId">技能id</param>
    /// <returns></returns>
    public bool isStudyCurSkill(Hero hero, int skillId)
    {
        // Skills are compared by id divided by 100, so any level of the same base skill matches:
        // skillId 12307 against a hero skill 12301 gives 123 on both sides and returns true. The
        // first, second and wake slots are checked in that order.
        if (hero.fristSkillCId / 100 == skillId / 100)
        {
            return true;
        }
        if (hero.secondSkillCId / 100 == skillId / 100)
        {
            return true;
        }
        if (hero.wakeSkillCId / 100 == skillId / 100)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通过品质得到英雄,默认0为全部
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public List<Hero> getHerosByQuality(params int[] quality)
    {
        // Only an empty argument list selects every value in Const.heroQualitys; passing 0 filters
        // on rank 0 like any other value. Heroes whose cId has no herolist bean are skipped.
        if (quality.Length <= 0)
        {
            quality = Const.heroQualitys;
        }
        List<Hero> list = new List<Hero>();
        foreach (Hero hero in heroDic.Values)
        {
            t_herolistBean hl = BeanFactory.getHerolistBean(hero.cId);
            if (hl != null)
            {
                foreach (int q in quality)
                {
                    // The break stops at the first matching value, so a hero is added at most once
                    // even when the same quality is passed twice.
                    if (q == hl.rank)
                    {
                        list.Add(hero);
                        break;
                    }
                }
            }
        }

        return list;
    }
    /// <summary>
    /// 通过品质得到未近长的英雄
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    public List<Hero> getUsableHerosByQuality(params int[] quality)
    {
        // Narrows the quality result to heroes that ToolsEx.isHeroInTroop does not place in a
        // troop and whose @protected flag is false.
        List<Hero> list = getHerosByQuality(quality);
        List<Hero> usableList = new List<Hero>();
        foreach (Hero item in list)
        {
            if (!ToolsEx.isHeroInTroop(item) && item.@protected == false)
            {
                usableList.Add(item);
            }
        }
        return usableList;
    }

    /// <summary>
    /// 通过兵种得到所有英雄，默认0为全部,
    /// </summary>
    /// <param name="soldierType"></param>
    /// <returns></returns>
    public List<Hero> getHerosBySoldierType(params int[] soldierType)
    {
        // Same pattern as getHerosByQuality, matching the herolist bean's amrs field; an empty
        // argument list means every type in Const.soldieTypes.
        if (soldierType.Length <= 0)
        {
            soldierType = Const.soldieTypes;
        }
        List<Hero> list = new List<Hero>();
        foreach (Hero hero in heroDic.Values)
        {
            t_herolistBean hl = BeanFactory.getHerolistBean(hero.cId);
            if (hl != null)
            {
                foreach (int bingzhong in soldierType)
                {
                    if (bingzhong == hl.amrs)
                    {
                        list.Add(hero);
                        break;
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// 通过可分解技能获取已有英雄列表
    /// </summary>
    public List<Hero> getHeroByDecomposeSkillId(int baseSkillId)
    {
        // Matches the herolist bean's makeSkill against baseSkillId directly, with no division by
        // 100.
        List<Hero> list = new List<Hero>();
        foreach (Hero hero in heroDic.Values)
        {
            t_herolistBean hl = BeanFactory.getHerolistBean(hero.cId);
            if (hl != null && hl.makeSkill == baseSkillId)
            {
                list.Add(hero);
            }
        }
        return list;
    }
    /// <summary>
    /// 通过heroCid获取已有相同cid的英雄列表
    /// </summary>
    public List<Hero> getHeroByHeroCid(int heroCid)
    {
        // Compares the herolist bean's t_id with heroCid, so every owned copy of that hero
        // template is returned.
        List<Hero> list = new List<Hero>();
        foreach (Hero hero in heroDic.Values)
        {
            t_herolistBean hl = BeanFactory.getHerolistBean(hero.cId);
            if (hl != null && heroCid == hl.t_id)
            {
                list.Add(hero);
            }
        }
        return list;
    }
    /// <summary>
    /// 通过品质和兵种筛选 ，默认0为全部
    /// </summary>
    /// <param name="quality"></param>
    /// <param name="soldierType"></param>
    /// <returns></returns>
    public List<Hero> getHeroByQualityAndSoldierType(int quality, params int[] soldierType)
    {
        // Quality is one value here and is passed on as a one-element array, so it always filters,
        // 0 included; only the soldier types fall back to the full Const list when none are given.
        if (soldierType.Length <= 0)
        {
            soldierType = Const.soldieTypes;
        }
        List<Hero> list = new List<Hero>();
        //先通过Quality刷选出所有满足品质的英雄
        List<Hero> listHeroQuality = getHerosByQuality(quality);
        //在在现有的基础上筛选
        foreach (Hero hero in listHeroQuality)
        {
            t_herolistBean hl = BeanFactory.getHerolistBean(hero.cId);
            if (hl != null)
            {
                foreach (int bingzhong in soldierType)
                {
                    if (bingzhong == hl.amrs)
                    {
                        list.Add(hero);
                        break;
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// 添加或更新
    /// </summary>
    /// <param name="list"></param>
    public void updateHero(List<Hero> list)
    {
        // Inserts or replaces each hero and stamps the current second in heroTimeDict, which
        // restarts energy recovery from the hero's stored power. Event 101335 is dispatched once
        // after the whole batch, even for an empty list.
        foreach (Hero hero in list)
        {
            heroDic[hero.uId] = hero;
            heroTimeDict[hero.uId] = TimeUtils.currentSeconds(false);
        }
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101335, null);
    }

    /// <summary>
    /// 移除英雄
    /// </summary>
    /// <param name="list"></param>
    public void removeHeros(List<Hero> list)
    {
        // Removes each known hero together with its timestamp; unknown heroes are ignored, and the
        // same 101335 event as updateHero is raised once afterwards.
        foreach (Hero hero in list)
        {
            if (heroDic.ContainsKey(hero.uId))
            {
                heroDic.Remove(hero.uId);
                heroTimeDict.Remove(hero.uId);
            }
        }
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101335, null);
    }

    /// <summary>
    /// Returns 0 for a hero with no timestamp, which makes latestPowerNum count the whole current
    /// clock value as elapsed, so the result reaches the cap.
    /// </summary>
    public long getHeroTime(long heroId)
    {
        if (heroTimeDict.ContainsKey(heroId))
            return heroTimeDict[heroId];
        return 0;
    }
    public int getHeroPower(Hero hero)
    {
        // The per-point recovery interval defaults to anything bean 26. When getCityIdByHeroId
        // finds a city that has a buff, the buff's heroPowerRecoverSpeed replaces it.
        // latestPowerNum then adds elapsed seconds divided by that interval to the stored power.
        long lastTime = getHeroTime(hero.uId);
        int cityId = getCityIdByHeroId(hero.uId);
        t_anythingBean bean = BeanFactory.getAnythingBean(26);//每点精力恢复时间（秒）
        int rise = bean.value;
        if (cityId != 0)
        {
            CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(cityId);
            if (buff != null)
                rise = buff.heroPowerRecoverSpeed; //城市中
        }
        return latestPowerNum(rise, hero.power, lastTime);
    }


    ///获取武将在武将界面上显示的数据
    public c_HeroData getHeroData(long heroId)
    {
        // Scans the full wrapped hero list and keeps the last entry whose hero uId matches; null
        // when none matches.
        c_HeroData _hero = new c_HeroData();
        _hero = null;
        List<c_HeroData> _heroLisr = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad(); //包含队伍
        foreach (c_HeroData h in _heroLisr)
        {
            if (h.heroSD.uId == heroId)
            {
                _hero = h;
            }
        }
        return _hero;
    }
    /// <summary>
    /// cid英雄是否在队伍中
    /// </summary>
    /// <param name="cId"></param>
    /// <returns></returns>
    public bool isHeroInTroopWihtCid(int cId)
    {
        // True when any owned hero of this template id has a positive troopId; 0 or below counts
        // as not assigned.
        bool res = false;
        foreach (Hero h in heroDic.Values)
        {
            if (h.cId == cId && h.troopId > 0)
            {
                res = true;
                break;
            }
        }
        return res;
    }

    public int getCityIdByHeroId(long heroId)
    {
        // Rebuilds c_HeroData wrappers for every hero on each call. Returns the uId of the
        // matching hero's city, or 0 when there is no match, no city, or a city whose uId is 0.
        int result = 0;
        List<c_HeroData> _heroLisr = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad(); //包含队伍
        for (int i = 0; i < _heroLisr.Count; i++)
        {
            Hero _hero = _heroLisr[i].heroSD;
            if (_hero.uId == heroId)
            {
                if (_heroLisr[i].city != null && _heroLisr[i].city.uId != 0)
                {
                    result = _heroLisr[i].city.uId;
                }
            }
        }
        return result;
    }

    private int latestPowerNum(int rise, int lastNum, long lastTime)
    {
        // Whole points recovered are elapsed seconds divided by rise, using integer division: rise
        // 300, lastNum 40 and 1000 seconds elapsed give 40 + 3 = 43. Any sum at or above the
        // anything bean 62 value returns that value instead.
        int time = (int)(TimeUtils.currentSeconds(false) - lastTime);
        int addNum = time / rise;
        t_anythingBean bean = BeanFactory.getAnythingBean(62);//精力上限 100   
        if (lastNum + addNum >= bean.value)
        {
            return bean.value;
        }
        return lastNum + addNum;
    }
    public void updateSoldierData(List<SoldierData> list)
    {
        foreach (SoldierData soldierdata in list)
        {
            soldierDataListDic[soldierdata.soldierType] = soldierdata;
        }
    }

    public SoldierData getSoldierdata(int soldierType)
    {
        return getDictionaryValue<int, SoldierData>(soldierDataListDic, soldierType);
    }
    public void updateSoldierBuff(List<SoldierBuff> buffList)
    {
        foreach (SoldierBuff buff in buffList)
        {
            // Keyed by the buff type cast to int, so getSoldierBuff can look it up with a plain
            // soldier-type number.
            soldierBuffListDic[(int)buff.type] = buff;
        }
    }
    public SoldierBuff getSoldierBuff(int soldierType)
    {
        // A missing type yields a fresh default SoldierBuff that is not stored, so callers never
        // get null, but changes to the returned object are not kept.
        SoldierBuff data = null;
        if (soldierBuffListDic.TryGetValue(soldierType, out data))
        {
            return data;
        }
        else
        {
            data = new SoldierBuff();
            return data;
        }
    }

    //代用武将
    public List<c_HeroData> getAllHerosWithSquad()
    {
        // Wraps each hero in a new c_HeroData initialised from its uId. The list is rebuilt on
        // every call, so a caller that invokes it inside a loop walks the whole hero set each
        // time.
        List<c_HeroData> _listHero = new List<c_HeroData>();
        Dictionary<long, Hero> _dic = SingletonEx<DataMgr>.Singleton.heroDic;
        foreach (KeyValuePair<long, Hero> item in _dic)
        {
            c_HeroData _heroData = new c_HeroData();

            _heroData.initUId(item.Value.uId);

            _listHero.Add(_heroData);
        }

        return _listHero;
    }
    #region 获得当前正在驻扎的城市     //从troop获得
    /// <summary>
    /// 通过heroId获取当前武将正在驻扎的城市信息
    /// </summary>  
    public City getCurCityByHeroId(long heroId)
    {
        // Follows hero, then troopId, then troop.curCityId, then the city; any missing link gives
        // null.
        City city = null;
        Hero hero = getHero(heroId);
        if (hero != null)
        {
            city = getCurCityByTroopId(hero.troopId);

        }
        return city;
    }
    public Troop getTroopByHeroId(long heroUId)
    {
        Hero hero = getHero(heroUId);
        Troop troop = null;

        if (hero != null)
        {
            troop = getTroop(hero.troopId);

        }
        return troop;
    }

    /// <summary>
    /// 通过troopId获取当前队伍正在的城市信息
    /// </summary>  
    public City getCurCityByTroopId(int troopId)
    {
        // Uses curCityId, the city the troop is in now, whereas getBirthCityByTroopId uses cityId,
        // the troop's home city.
        Troop troop = getTroop(troopId);

        if (troop != null)
        {
            return getCityById(troop.curCityId);
        }
        return null;
    }

    /// <summary>
    /// 通过troopId获取所属出生城市信息
    /// </summary> 
    public City getBirthCityByTroopId(int troopId)
    {
        Troop troop = getTroop(troopId);

        if (troop != null)
        {


            return getCityById(troop.cityId);
        }
        return null;
    }
    #endregion
    public Troop getTroop(int id)
    {
        return getDictionaryValue<int, Troop>(troopDic, id);
    }

    public void updateTroop(List<Troop> list)
    {
        // Replaces whole Troop objects by uId; unlike updateHero, no event is raised here.
        foreach (Troop troop in list)
        {
            troopDic[troop.uId] = troop;
        }
    }

    public void removeTroop(int troopId)
    {
        if (troopDic.ContainsKey(troopId))
        {
            troopDic.Remove(troopId);
        }
    }



    /// <summary>
    /// 获得队伍是否上锁
    /// </summary>
    /// <returns></returns>
    public bool getTroopIsLock(int troopId)
    {
        // Finds the troop's slot uid in its home city's armyList and locks the troop when that uid
        // is greater than forward - 1 from the city buff. With forward 3, slots 0 to 2 are open
        // and slot 3 is locked. A troop without a home city is never locked, and a troop absent
        // from armyList keeps squadId -1.
        bool isLock = false;
        City city = getBirthCityByTroopId(troopId);
        int squadId = -1;
        if (city != null)
        {
            foreach (var temp in city.armyList)
            {
                if (temp.troopid == troopId)
                {
                    squadId = temp.uid;
                    break;
                }

            }

            if (squadId > SingletonEx<DataMgr>.Singleton.getCityBuff(city.uId).forward - 1)
            {
                isLock = true;
            }
        }
        return isLock;
    }
    /// <summary>
    /// 通过英雄数据获取英雄状态 
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="disType"></param>
    /// <returns></returns>
    public HeroStatusType getHeroStatus(Hero hero, TroopStatusDisplayType disType = TroopStatusDisplayType.outstation)
    {
        // Flattens the hero's status entries into ints and defers to the list overload; a null
        // hero or status list gives an empty list and therefore HeroStatusType.invalid. This
        // overload defaults disType to outstation, while the list overload defaults to birthplace.
        List<int> statuslist = new List<int>();
        if (hero != null && hero.statusList != null)
        {
            foreach (HeroStatus item in hero.statusList)
            {
                statuslist.Add(item.heroStatus);
            }
        }
        return getHeroStatus(statuslist, disType);
    }
    /// <summary>
    /// 取出英雄数据状态队列中优先级最高的英雄状态
    /// </summary>
    public HeroStatusType getHeroStatus(List<int> statusList, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Picks the status with the smallest value from getHeroPriority. Ties keep the earlier
        // status because the comparison is strict. Starting at 10000 lets any known status,
        // notInTroop at 100 included, replace the invalid default. A status missing from the
        // priority switch scores -1 and so beats every known one.
        int tempPriority = 10000;
        HeroStatusType result = HeroStatusType.invalid;
        foreach (int status in statusList)
        {
            int priority = getHeroPriority(status, disType);
            if (priority < tempPriority)
            {
                tempPriority = priority;
                result = (HeroStatusType)status;
            }
        }
        // In the outstation view a dispatched hero is shown as waiting.
        if (disType == TroopStatusDisplayType.outstation)
        {
            if (result == HeroStatusType.dispath)
            {
                result = HeroStatusType.wait;
            }
        }
        return result;
    }
    /// <summary>
    /// 优先级，数值越小优先级越高，武将列表用
    /// </summary>
    /// <param name="heroStatus"></param>
    /// <param name="disType"></param>
    /// <returns></returns>
    public int getHeroPriority(int heroStatus, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        return getHeroPriority((HeroStatusType)heroStatus, disType);
    }

    /// <summary>
    /// 优先级，数值越小优先级越高，武将列表用
    /// </summary>
    /// <param name="heroStatusType"></param>
    /// <param name="disType"></param>
    /// <returns></returns>
    public int getHeroPriority(HeroStatusType heroStatusType, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Both display types use the same ranking here: draft 1, hurt 2, tired 3, wait 4, depart
        // 5, garrison to drawFight 6 to 11, and notInTroop 100. Any other value stays -1.
        int result = -1;
        switch (disType)
        {
            case TroopStatusDisplayType.birthplace:
                switch (heroStatusType)
                {
                    case HeroStatusType.wait:
                        result = 4;
                        break;
                    case HeroStatusType.draft:
                        result = 1;
                        break;
                    case HeroStatusType.tired:
                        result = 3;
                        break;
                    case HeroStatusType.depart:
                        result = 5;
                        break;
                    case HeroStatusType.hurt:
                        result = 2;
                        break;
                    case HeroStatusType.notInTroop:
                        result = 100;
                        break;
                    case HeroStatusType.garrison:
                        result = 6;
                        break;
                    case HeroStatusType.goBack:
                        result = 7;
                        break;
                    case HeroStatusType.dispath:
                        result = 8;
                        break;
                    case HeroStatusType.collect:
                        result = 9;
                        break;
                    case HeroStatusType.yanXi:
                        result = 10;
                        break;
                    case HeroStatusType.drawFight:
                        result = 11;
                        break;
                }
                break;
            case TroopStatusDisplayType.outstation:
                switch (heroStatusType)
                {
                    case HeroStatusType.wait:
                        result = 4;
                        break;
                    case HeroStatusType.draft:
                        result = 1;
                        break;
                    case HeroStatusType.tired:
                        result = 3;
                        break;
                    case HeroStatusType.depart:
                        result = 5;
                        break;
                    case HeroStatusType.hurt:
                        result = 2;
                        break;
                    case HeroStatusType.notInTroop:
                        result = 100;
                        break;
                    case HeroStatusType.garrison:
                        result = 6;
                        break;
                    case HeroStatusType.goBack:
                        result = 7;
                        break;
                    case HeroStatusType.dispath:
                        result = 8;
                        break;
                    case HeroStatusType.collect:
                        result = 9;
                        break;
                    case HeroStatusType.yanXi:
                        result = 10;
                        break;
                    case HeroStatusType.drawFight:
                        result = 11;
                        break;
                }
                break;
        }
        return result;
    }
    public HeroStatusType getTroopStatus(MarchEvtModel evt, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Maps the march event type to the status shown for its troop. eveOver, types not listed
        // and a null event give invalid. Sweeping and discovery show as depart, like going out. A
        // dispatch event shows as wait in the outstation view and as dispath otherwise.
        HeroStatusType result = HeroStatusType.invalid;
        if (evt != null)
        {
            switch (evt.evtSD.type)
            {
                case MarchEvtType.evtGoOut:
                    result = HeroStatusType.depart;
                    break;
                case MarchEvtType.evtGoBack:
                    result = HeroStatusType.goBack;
                    break;
                case MarchEvtType.eveOver:
                    result = HeroStatusType.invalid;
                    break;
                case MarchEvtType.evtFightDraw:
                    result = HeroStatusType.drawFight;
                    break;
                case MarchEvtType.evtTunTian:
                    result = HeroStatusType.collect;
                    break;
                case MarchEvtType.evtTraining:
                    result = HeroStatusType.yanXi;
                    break;
                case MarchEvtType.evtSweeping:
                    result = HeroStatusType.depart;

                    break;
                case MarchEvtType.evtQuartere:
                    result = HeroStatusType.garrison;

                    break;
                case MarchEvtType.evtDispatch:
                    if (disType == TroopStatusDisplayType.outstation)
                    {
                        result = HeroStatusType.wait;
                    }
                    else
                    {
                        result = HeroStatusType.dispath;
                    }

                    break;
                case MarchEvtType.evtDiscovery:
                    result = HeroStatusType.depart;
                    break;
            }

        }
        return result;
    }

    public HeroStatusType getTroopStatus(Troop troop, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Gathers the statuses of every hero in the troop into one list, so the troop displays the
        // single highest-ranked status among all its heroes.
        List<int> statuslist = new List<int>();
        if (troop != null && troop.HeroIdList != null)
        {
            foreach (long heroId in troop.HeroIdList)
            {
                Hero hero = SingletonEx<DataMgr>.Singleton.getHero(heroId);
                if (hero != null && hero.statusList != null)
                {
                    foreach (HeroStatus item in hero.statusList)
                    {
                        statuslist.Add(item.heroStatus);
                    }
                }
            }
        }
        return getTroopStatus(statuslist, disType);
    }
    /// <summary>
    /// 取出队伍里最终状态
    /// </summary>
    public HeroStatusType getTroopStatus(List<int> statusList, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Same selection as the hero version but ranked by getTroopPriority, so in the birthplace
        // view dispath (1) beats drawFight (2) and depart (3), whereas the hero ranking puts draft
        // first.
        int tempPriority = 10000;
        HeroStatusType result = HeroStatusType.invalid;
        foreach (int status in statusList)
        {
            int priority = getTroopPriority(status, disType);
            if (priority < tempPriority)
            {
                tempPriority = priority;
                result = (HeroStatusType)status;
            }
        }
        if (disType == TroopStatusDisplayType.outstation)
        {
            if (result == HeroStatusType.dispath)
            {
                result = HeroStatusType.wait;
            }
        }
        return result;
    }
    public int getTroopPriority(int heroStatus, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        return getTroopPriority((HeroStatusType)heroStatus, disType);
    }

    /// <summary>
    /// 步骤整理
    /// </summary>
    /// <param name="heroStatusType"></param>
    /// <param name="disType"></param>
    /// <returns></returns>
    public int getTroopPriority(HeroStatusType heroStatusType, TroopStatusDisplayType disType = TroopStatusDisplayType.birthplace)
    {
        // Unlike getHeroPriority, the two views differ. Birthplace ranks dispath first, while
        // outstation puts depart first and pushes dispath to 102, behind notInTroop at 101. In
        // outstation, dispath therefore wins only when no other known status is present, and
        // getTroopStatus then shows it as wait.
        int result = -1;
        switch (disType)
        {
            case TroopStatusDisplayType.birthplace:
                switch (heroStatusType)
                {
                    case HeroStatusType.wait:
                        result = 11;
                        break;
                    case HeroStatusType.draft:
                        result = 8;
                        break;
                    case HeroStatusType.tired:
                        result = 10;
                        break;
                    case HeroStatusType.depart:
                        result = 3;
                        break;
                    case HeroStatusType.hurt:
                        result = 9;
                        break;
                    case HeroStatusType.notInTroop:
                        result = 100;
                        break;
                    case HeroStatusType.garrison:
                        result = 7;
                        break;
                    case HeroStatusType.goBack:
                        result = 4;
                        break;
                    case HeroStatusType.dispath:
                        result = 1;
                        break;
                    case HeroStatusType.collect:
                        result = 5;
                        break;
                    case HeroStatusType.yanXi:
                        result = 6;
                        break;
                    case HeroStatusType.drawFight:
                        result = 2;
                        break;
                }
                break;
            case TroopStatusDisplayType.outstation:
                switch (heroStatusType)
                {
                    case HeroStatusType.wait:
                        result = 10;
                        break;
                    case HeroStatusType.draft:
                        result = 7;
                        break;
                    case HeroStatusType.tired:
                        result = 9;
                        break;
                    case HeroStatusType.depart:
                        result = 1;
                        break;
                    case HeroStatusType.hurt:
                        result = 8;
                        break;
                    case HeroStatusType.notInTroop:
                        result = 101;
                        break;
                    case HeroStatusType.garrison:
                        result = 6;
                        break;
                    case HeroStatusType.goBack:
                        result = 2;
                        break;
                    case HeroStatusType.dispath:
                        result = 102;
                        break;
                    case HeroStatusType.collect:
                        result = 4;
                        break;
                    case HeroStatusType.yanXi:
                        result = 5;
                        break;
                    case HeroStatusType.drawFight:
                        result = 3;
                        break;
                }
                break;
        }
        return result;
    }
    //技能相关
    /// <summary>
    /// 通过基础技能id，得到技能信息（位置以防删除）
    /// </summary>
    /// <returns></returns>
    public SkillInfo getSkillInfoById(int id)
    {
        // Converts a full skill id to its base id by integer division by 100; 12305 looks up 123.
        return getSkillInfoByBaseId(id / 100);
    }
    public SkillInfo getSkillInfoByBaseId(int baseId)
    {
        return getDictionaryValue<int, SkillInfo>(skillInfoDic, baseId);
    }

    /// <summary>
    /// 通过品质得到技能 0 为全部
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public List<SkillInfo> getSkillsByQuality(params int[] quality)
    {
        // As with heroes, only an empty argument list means every Const.skillQualitys value. The
        // skill bean is found through the entry's base cId, and skills without a bean are skipped.
        if (quality.Length <= 0)
        {
            quality = Const.skillQualitys;
        }
        List<SkillInfo> list = new List<SkillInfo>();
        foreach (SkillInfo skillinfo in skillInfoDic.Values)
        {
            t_skillBean bean = BeanFactory.getSkillBeanByBaseId(skillinfo.cId);
            if (bean != null)
            {
                foreach (int q in quality)
                {
                    if (q == bean.quality)
                    {
                        list.Add(skillinfo);
                        break;
                    }
                }
            }
        }

        return list;
    }
    /// <summary>
    /// 通过类型得到技能，0为全部
    /// </summary>
    /// <param name="skillTypes"></param>
    /// <returns></returns>
    public List<SkillInfo> getSkillsByType(params int[] skillType)
    {
        // Matches the skill bean's triggerType against the given types; an empty argument list
        // means every Const.skillTypes entry.
        if (skillType.Length <= 0)
        {
            skillType = Const.skillTypes;
        }
        List<SkillInfo> list = new List<SkillInfo>();
        foreach (SkillInfo skillinfo in skillInfoDic.Values)
        {
            t_skillBean bean = BeanFactory.getSkillBeanByBaseId(skillinfo.cId);
            if (bean != null)
            {
                foreach (int type in skillType)
                {
                    if (type == bean.triggerType)
                    {
                        list.Add(skillinfo);
                        break;
                    }
                }
            }
        }

        return list;
    }
    /// <summary>
    /// 获取可用技能用于继承技能弹出列表,通过品质,从已有的技能里筛选
    /// </summary>
    public List<SkillInfo> getSkillsEnableByQualityAndType(int quality, params int[] skillType)
    {
        // Of the quality and type matches, keeps only skills whose rate is at least 100.
        List<SkillInfo> resList = getSkillsByQualityAndType(quality, skillType);
        List<SkillInfo> enableList = new List<SkillInfo>();
        foreach (SkillInfo skillinfo in resList)
        {
            if (skillinfo.rate >= 100)
                enableList.Add(skillinfo);
        }
        return enableList;
    }
    public List<SkillInfo> getSkillsByQualityAndType(int quality, params int[] skillType)
    {
        // Quality always filters as a single value; the type filter is the same loop as
        // getSkillsByType, applied to the quality result.
        List<SkillInfo> result = new List<SkillInfo>();
        List<SkillInfo> list = getSkillsByQuality(quality);
        if (skillType.Length <= 0)
        {
            skillType = Const.skillTypes;
        }
        foreach (SkillInfo skillinfo in list)
        {
            t_skillBean bean = BeanFactory.getSkillBeanByBaseId(skillinfo.cId);
            if (bean != null)
            {
                foreach (int type in skillType)
                {
                    if (type == bean.triggerType)
                    {
                        result.Add(skillinfo);
                        break;
                    }
                }
            }
        }

        return result;
    }
    /// <summary>
    /// 添加或更新
    /// </summary>
    /// <returns>The skill info.</returns>
    /// <param name="list">List.</param>
    public void updateSkillInfo(List<SkillInfo> list)
    {
        // Keyed by cId, the base id. onSkillUpdate is raised once per skill, not once per batch.
        foreach (SkillInfo info in list)
        {
            skillInfoDic[info.cId] = info;
            GlobalED.dispatchEvent(EventId.onSkillUpdate, info);
        }
    }

    /// <summary>
    /// 删除技能
    /// </summary>
    /// <returns>The skill info.</returns>
    /// <param name="list">List.</param>
    public void removeSkillInfo(List<SkillInfo> list)
    {
        // onSkillDelete fires only for skills that were present, so removing an unknown skill
        // raises nothing.
        foreach (SkillInfo info in list)
        {
            if (skillInfoDic.ContainsKey(info.cId))
            {
                skillInfoDic.Remove(info.cId);
                GlobalED.dispatchEvent(EventId.onSkillDelete, info);
            }
        }
    }

    /// <summary>
    /// Packs star and position as starId*100000000 + x*10000 + y: star 3 at (45, 128) gives
    /// 300450128. Keys stay distinct while x and y are below 10000. starId*100000000 is evaluated
    /// in int before the double addition, so a starId above 21 leaves the int range. Fractional
    /// coordinates stay in the double sum and are truncated only by the final cast.
    /// </summary>
    public int coordToKey(int starId, float x, float y)
    {

        return (int)(starId * 100000000 + (double)x * 10000 + y);
    }

    /// <summary>
    /// Copies the login snapshot into user field by field, then feeds each list through the same
    /// update methods that later notices use. prestige is assigned before updateRoleBuff runs, so
    /// the limit computed there lands on the new prestige object. updateNotifyList reads
    /// pushNotifDic, so Init must have run first.
    /// </summary>
    public void InitUser(ResPlayerInfo res)
    {
        user.userId = res.userId;
        user.userName = res.userName;
        user.prestige = res.prestige;
        user.forces = res.forces;
        user.land = res.land;
        user.token = res.token;
        user.warehouse = res.warehouse;
        user.steel = res.steel;
        user.steelRise = res.steelRise;
        user.H = res.H;
        user.HRise = res.HRise;
        user.water = res.water;
        user.waterRise = res.waterRise;
        user.crystal = res.crystal;
        user.crystalRise = res.crystalRise;
        user.Coin = res.coin;
        user.decree_limit = res.decree_limit;
        user.myUnion = res.myUnion;
        user.occupyUnion = res.occupyUnion;
        user.skillExp = res.skillExp;
        user.blue = res.blue;
        user.personalDes = res.personalDes;
        user.sessionToken = res.sessionToken;
        user.redeemDeadline = res.redeemDeadline;
        user.newbieBuffDeadline = res.newbieBuffDeadline;
        user.decreeRecoveTime = res.decreeRecoveTime;
        user.buyDecreeRemainCount = res.buyDecreeRemainCount;
        user.QianchengCdTime = res.moveCityTime;
        user.oldMaxForces = res.oldMaxForces;
        // Troops are stored before cities and heroes. updateCityInfo also stamps each city's
        // recruit sync time and reports the main-city level.
        this.updateTroop(res.troopList);
        this.updateSoldierData(res.soldierDataList);
        this.updateCityInfo(res.cityList);
        this.updateHero(res.heroList);
        this.updateSkillInfo(res.skillInfoList);
        this.updateNotifyList(res.pushNotiflist);
        this.updateNpcInfo(res.npcCityBelongNotice);
        this.updateBuyResNum(res.BuyResourceNotice);
        this.updateChronicleRewardCount(res.rewardCountNotice);
        this.updateRoleBuff(res.roleBuffNotice);
        switchBuff = res.switchBuffNotice;
        this.updateTaxViewInfo(res.taxViewInfoNotice);
        this.updateChronicleVariable(res.chronicleVariableNotice);
        this.updateFJStatus(res.autoFjStatusNotice);
        this.updateSoldierBuff(res.soldierBuff);
    }

    /// <summary>
    /// 更新推送通知的配置
    /// </summary>
    /// <param name="pushNotifItemList"></param>
    public void updateNotifyList(List<PushNotifItem> pushNotifItemList)
    {
        //加载表更新
        if (SingletonEx<DataMgr>.Singleton.pushNotifDic.Keys.Count <= 0)
        {
            // On the first call only, one NotifyModel is created per notify-table row and keyed by
            // t_title. A row with an empty t_title_desc starts enabled (isOpen 1); any other row
            // starts disabled.
            List<t_notifyBean> beans = Data.Containers.GameDataManager.Instance.t_notifyContainer.getList();
            for (int i = 0; i < beans.Count; i++)
            {
                t_notifyBean bean = beans[i];
                NotifyModel model = new NotifyModel();
                model.cId = bean.t_title;
                if (bean.t_title_desc.isNullOrEmpty() || bean.t_title_desc.Equals(string.Empty))
                {
                    model.isOpen = 1;
                }
                else
                {
                    model.isOpen = 0;
                }
                model.t_id = bean.t_id;
                SingletonEx<DataMgr>.Singleton.pushNotifDic[bean.t_title] = model;
            }
        }

        // Server items then override isOpen while keeping the table's t_id. The indexer on the
        // next line needs item.cId to be a t_title seeded from the table, otherwise it throws
        // KeyNotFoundException.
        foreach (var item in pushNotifItemList)
        {
            NotifyModel oldmodel = SingletonEx<DataMgr>.Singleton.pushNotifDic[item.cId];
            NotifyModel model = new NotifyModel();
            model.cId = item.cId;
            model.t_id = oldmodel.t_id;
            model.isOpen = item.isOpen;
            SingletonEx<DataMgr>.Singleton.pushNotifDic[item.cId] = model;
        }
    }

    /// <summary>
    /// Returns -1 for a resType not listed; energy reads decree_limit.value, and the other types
    /// read the matching user field.
    /// </summary>
    public int getRes(resType type)
    {
        int result = -1;
        switch (type)
        {
            case resType.titanium:
                result = SingletonEx<DataMgr>.Singleton.user.steel;
                break;
            case resType.crystal:
                result = SingletonEx<DataMgr>.Singleton.user.crystal;
                break;
            case resType.H2:
                result = SingletonEx<DataMgr>.Singleton.user.H;
                break;
            case resType.water:
                result = SingletonEx<DataMgr>.Singleton.user.water;
                break;
            case resType.energy:
                result = SingletonEx<DataMgr>.Singleton.user.decree_limit.value;
                break;
        }
        return result;
    }
    /// <summary>
    /// 文官城占领信息
    /// </summary>
    public Dictionary<int, NPCBelongInfo> npcDic;
    /// <summary>
    /// npcDic is created on the first call rather than in Init, so it stays null until the first
    /// NPC notice arrives. Each entry keyed by CId triggers its own small-map update.
    /// </summary>
    public void updateNpcInfo(List<NPCBelongInfo> npcList)
    {
        if (npcDic == null)
        {
            npcDic = new Dictionary<int, NPCBelongInfo>();
        }
        foreach (var npc in npcList)
        {
            npcDic[npc.CId] = npc;
            SingletonEx<MainInterfaceCtr>.Singleton.refeshSmallMap(EnumRefreshSmallMap.update, npc);
        }
    }

    /// <summary>
    /// 核心数据 
    /// </summary>
    /// <param name="cityList"></param>
    public void updateCityInfo(List<City> cityList)
    {
        if (cityDic == null)
            cityDic = new Dictionary<int, Dictionary<int, City>>();
        // Files each city under its star and packed coordinate, creating the star's inner
        // dictionary the first time that star appears. setCityRecruitNum restarts recruit
        // extrapolation from the received value at the current second.
        foreach (City city in cityList)
        {
            int key = coordToKey(city.starId, city.coord.x, city.coord.y);
            Dictionary<int, City> _cityDic = getStarCities(city.starId);
            if (_cityDic == null)
            {
                _cityDic = new Dictionary<int, City>();
                cityDic[city.starId] = _cityDic;
            }
            setCityRecruitNum(city, city.recruit);
            _cityDic[key] = city;
        }
        // Called without a building, so the main city's level from getMainCity is reported once
        // per batch.
        updataSDKMainCityLv();
    }

    /// <summary>
    /// 删除城市信息 
    /// </summary>
    /// <param name="cities"></param>
    public void deleteCityInfo(params City[] cities)
    {
        // Removes by the same packed key used when storing. cityDic[city.starId] throws if no city
        // of that star was ever stored; removing an absent coordinate key does nothing.
        for (int i = 0; i < cities.Length; i++)
        {
            City city = cities[i];
            int key = coordToKey(city.starId, city.coord.x, city.coord.y);
            cityDic[city.starId].Remove(key);
        }
    }

    /// <summary>
    /// 是否可以军团标记
    /// </summary>
    /// <returns>The can union mark.</returns>
    public bool isCanUnionMark()
    {
        // Requires both membership of a union (unionId > 0) and the mark right from
        // ToolsEx.hasUnionRight.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0 && ToolsEx.hasUnionRight(ToolsEx.UnionRightType.mark))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 清除个人领地地块信息 
    /// </summary>
    public void ClearOwnTileInfo()
    {
        // After clearing, the next updateMap treats every owned tile it receives as new and sends
        // add refreshes for them.
        ownTileInfos.Clear();
    }

    /// <summary>
    /// 更新地图数据信息 
    /// </summary>
    /// <param name="list"></param>
    ///  核心数据   内存优化(二部优化上线 ---》会清理大量数据  }
    public void updateMap(List<MapTileInfo> mapList)
    {
        // Eviction runs before the new tiles are stored. With more than 2000 cached tiles, every
        // key found in neither curScreenPosKey nor ownMapTilekeysList (as rebuilt by the previous
        // call) is dropped. With 2000 or fewer, only trade tiles that are off the current screen
        // are dropped. Either way the tile's timestamp and trade-key entry go with it.
        bool existMax = mapTileInfoDic.Count > 2000;
        // The keys are copied into a list because entries are removed while iterating.
        List<int> currentKey = mapTileInfoDic.Keys.ToList<int>();
        List<int> ownList = ownMapTilekeysList;
        foreach (var exkey in currentKey)
        {
            if (existMax && !(curScreenPosKey.IndexOf(exkey) != -1 || ownMapTilekeysList.IndexOf(exkey) != -1))
            {
                mapTileInfoDic.Remove(exkey);
                mapTileInfoTimeDict.Remove(exkey);
                tradePoskey.Remove(exkey);
            }
            else if (curScreenPosKey.IndexOf(exkey) == -1 && tradePoskey.IndexOf(exkey) != -1)
            {
                mapTileInfoDic.Remove(exkey);
                mapTileInfoTimeDict.Remove(exkey);
                tradePoskey.Remove(exkey);
            }
        }

        Vector2 recordCenterCoord = RegionMapManager.Singleton.RecordCenterCoord;
        Vector2 mapCoordSize = RegionMapManager.Singleton.mapCoordSize;
        // Each incoming tile is stored with the current second, and its key is added to
        // tradePoskey once when the tile carries a trade id.
        foreach (MapTileInfo mapTileInfo in mapList)
        {
            int key = coordToKey(mapTileInfo.starId, mapTileInfo.coord.x, mapTileInfo.coord.y);

            mapTileInfoDic[key] = mapTileInfo;
            mapTileInfoTimeDict[key] = TimeUtils.currentSeconds(false);
            if (mapTileInfo.MapTradeCId != 0 && tradePoskey.IndexOf(key) == -1)
            {
                tradePoskey.Add(key);
            }

            // ownTileInfos decides the small-map action. A known owned tile that is still the
            // user's gets an update, and one now owned by someone else gets a remove. A tile newly
            // owned by the user gets an add. Tiles neither previously owned nor owned now cause no
            // small-map call.
            if (ownTileInfos.ContainsKey(key))
            {
                if (mapTileInfo.playerId == user.userId)
                {
                    ownTileInfos[key] = mapTileInfo;
                    SingletonEx<MainInterfaceCtr>.Singleton.refeshSmallMap(EnumRefreshSmallMap.update, mapTileInfo);
                }
                else
                {
                    ownTileInfos.Remove(key);
                    SingletonEx<MainInterfaceCtr>.Singleton.refeshSmallMap(EnumRefreshSmallMap.remove, mapTileInfo);
                }
            }
            else
            {
                if (mapTileInfo.playerId == user.userId)
                {
                    ownTileInfos[key] = mapTileInfo;
                    SingletonEx<MainInterfaceCtr>.Singleton.refeshSmallMap(EnumRefreshSmallMap.add, mapTileInfo);
                }
            }
            // Every incoming tile is redrawn and its tile menu refreshed, whoever owns it.
            RegionMapManager.Singleton.refreshTileInfo(mapTileInfo.coord);

            SingletonEx<RegionMapviewCtr>.Singleton.refreshMapTileMenu(ToolsEx.pointToVec2(mapTileInfo.coord));
        }
        // The owned list and its keys are rebuilt from the entire cache, not just this batch, so
        // they reflect every cached tile owned by the user.
        ownMapTileList.Clear();
        ownMapTilekeysList.Clear();
        foreach (KeyValuePair<int, MapTileInfo> tempInfo in mapTileInfoDic)
        {
            if (tempInfo.Value.playerId == SingletonEx<DataMgr>.Singleton.user.userId)
            {
                ownMapTileList.Add(tempInfo.Value);
                ownMapTilekeysList.add(tempInfo.Key);
            }
        }
        ownMapTileList.Sort(SortOwnMapTileByType);
        RegionMapManager.Singleton.ShowInfoTag(true, true);
    }

    /// <summary>
    /// 检查左边是否超出5*5范围 
    /// </summary>
    /// <param name="coord"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool isCoordBeyondScreen(Vector2 coord, int x = 30, int y = 30)
    {
        // Distance is measured from RegionMapManager's recorded centre, with strict bounds on each
        // axis. With centre (100, 100) and the default 30, coord (129, 71) is inside and returns
        // false, while (130, 100) is beyond and returns true.
        Vector2 vertical = RegionMapManager.Singleton.RecordCenterCoord - coord;
        if (Mathf.Abs(vertical.x) < x && Mathf.Abs(vertical.y) < y)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 自己的地块排序
    /// </summary>
    /// <param name="obj1"></param>
    /// <param name="obj2"></param>
    /// <returns></returns>
    public int SortOwnMapTileByType(MapTileInfo obj1, MapTileInfo obj2)
    {
        // Ranks tiles by the land-name bean t_id of their elementType, using the first rule that
        // applies. t_id 120000 comes first, then 130000, then other ids from 120001 to 130008,
        // then ids from 140000 to 149999, then 160000, then 150000. Two tiles both outside 120000
        // to 160000 compare by level, higher first. Pairs no rule separates compare equal, and
        // List.Sort does not keep their input order.
        int result = 0;
        t_landNameBean bean1 = BeanFactory.getLandNameBeanById(obj1.elementType);
        t_landNameBean bean2 = BeanFactory.getLandNameBeanById(obj2.elementType);
        if (bean1.t_id == 120000 && bean2.t_id != 120000)
        {
            return -1;
        }

        if (bean2.t_id == 120000 && bean1.t_id != 120000)
        {
            return 1;
        }
        if (bean1.t_id == 130000)
        {
            if (bean2.t_id != 130000)
            {
                return -1;
            }
        }
        if (bean2.t_id == 130000)
        {
            if (bean1.t_id != 130000)
            {
                return 1;
            }
        }
        if (bean1.t_id >= 120001 && bean1.t_id <= 130008)
        {
            if (bean1.t_id != 130000)
            {
                if (bean2.t_id < 120000 || bean2.t_id > 130008)
                {
                    return -1;
                }
            }
        }
        if (bean2.t_id >= 120001 && bean2.t_id <= 130008)
        {
            if (bean2.t_id != 130000)
            {
                if (bean1.t_id < 120000 || bean1.t_id > 130008)
                {
                    return 1;
                }
            }
        }
        if (bean1.t_id >= 140000 && bean1.t_id < 150000)
        {
            if (bean2.t_id >= 150000 || bean2.t_id < 120000)
            {
                return -1;
            }
        }
        if (bean2.t_id >= 140000 && bean2.t_id < 150000)
        {
            if (bean1.t_id >= 150000 || bean1.t_id < 120000)
            {
                return 1;
            }
        }
        if (bean1.t_id == 160000)
        {
            if (bean2.t_id > 160000 || bean2.t_id < 120000 || bean2.t_id == 150000)
            {
                return -1;
            }
        }
        if (bean2.t_id == 160000)
        {
            if (bean1.t_id > 160000 || bean1.t_id < 120000 || bean1.t_id == 150000)
            {
                return 1;
            }
        }
        if (bean1.t_id == 150000)
        {
            if (bean2.t_id > 160000 || bean2.t_id < 120000)
            {
                return -1;
            }
        }
        if (bean2.t_id == 150000)
        {
            if (bean1.t_id > 160000 || bean1.t_id < 120000)
            {
                return 1;
            }
        }
        if (bean1.t_id < 120000 || bean1.t_id > 160000)
        {
            if (bean2.t_id < 120000 || bean2.t_id > 160000)
            {
                if (bean1.level > bean2.level)
                {
                    return -1;
                }
                if (bean1.level < bean2.level)
                {
                    return 1;
                }
                return 0;
            }
        }
        return result;

    }

    /// <summary>
    /// Requires the tile at the point to be in both mapTileInfoDic and mapTileInfoTimeDict, because
    /// the indexers throw otherwise. The same point is looked up as a player city, and the
    /// durability cap depends on that city's tile type.
    /// </summary>
    public int getMapTileDurability(int starId, Point point)
    {
        int result = 0;

        int coordKey = coordToKey(starId, point.x, point.y);
        long time = mapTileInfoTimeDict[coordKey];
        MapTileInfo info = mapTileInfoDic[coordKey];
        t_anythingBean toalTimeBean = BeanFactory.getAnythingBean(85);//升级CD时间
        int durabilityDeadlineTotalTime = toalTimeBean.value;

        City city = SingletonEx<DataMgr>.Singleton.getCityByCoord(starId, point);
        CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(city.uId);
        int minTotalDurability = 0;
        int lost_time = (int)(TimeUtils.currentSeconds(false) - time);
        TileTypeEnum tileType = RegionMapManager.Singleton.GetMapElementTypeById(city.elementType);
        t_guardBean cityDuration = BeanFactory.getGuardBean(city.elementType);
        int cityBaseDurability = 0;
        if (cityDuration != null)
        {
            cityBaseDurability = cityDuration.durability;
        }
        // Base-city tiles cap at the guard durability plus the buff's centerDurability or
        // cityDurability, chosen by the tile's position in the city. With no city buff the guard
        // value is returned at once, without time recovery. Other tiles cap at the guard bean's
        // durabilityPlayer.
        if (tileType == TileTypeEnum.FenJiDi || tileType == TileTypeEnum.ZhuJiDi)
        {
            if (buff == null)
            {
                return cityBaseDurability; //为分机地和主机地则 
            }
            EnumCityTileType type = RegionMapManager.Singleton.getCityTileType(city.elementType);
            if (type == EnumCityTileType.center)
            {
                minTotalDurability = buff.centerDurability;
            }
            else if (type == EnumCityTileType.around)
            {
                minTotalDurability = buff.cityDurability;
            }
            minTotalDurability += cityBaseDurability;
        }
        else
        {
            t_guardBean bean = BeanFactory.getGuardBean(city.elementType);
            if (bean != null)
            {
                minTotalDurability = bean.durabilityPlayer;
            }
        }
        // Recovery is linear over the anything bean 85 period: cap 9000, period 3600 s and 1200 s
        // elapsed add 3000. The sum with the stored durability is clamped to the cap, and a tile
        // with no durability object returns 0.
        int addDurability = lost_time * minTotalDurability / durabilityDeadlineTotalTime;

        if (info.durability != null)
        {
            result = info.durability.value + addDurability;
        }
        result = result <= minTotalDurability ? result : minTotalDurability;
        return result;
    }


    #region 核心数据 tileInfo key=starId*100000000 + coord.x *10000 +coord.y   value=mapinfo
    public MapTileInfo getMapInfo(int starId, Vector2 point)
    {
        return getMapInfo(starId, (int)point.x, (int)point.y);
    }
    public MapTileInfo getMapInfo(int starId, Point point)
    {
        return getMapInfo(starId, point.x, point.y);
    }
    /// <summary>
    ///through starID and point  return mapInfo
    /// </summary>
    /// <param name="point"></param>
    /// <param name="starID"></param>
    /// <returns></returns>
    public MapTileInfo getMapInfo(int starId, int x, int y)
    {
        if (x == 7 && y == 669)
        {
            Debug.LogError("");
        }
        // The starId argument is replaced by the star that RegionMapManager assigns to (x, y), so
        // the caller's starId does not affect the key. Negative coordinates or a null cache return
        // null.
        starId = RegionMapManager.Singleton.getStarId(x, y);
        if (mapTileInfoDic != null && x > -1 && y > -1)
        {
            int key = coordToKey(starId, x, y);
            MapTileInfo temp = null;
            if (mapTileInfoDic.TryGetValue(key, out temp))
            {
                return temp;
            }
        }
        return null;
    }


    #endregion

    #region 核心数据 城市的的驻守队伍信息

    /// <summary>
    /// 更新城市里的 NArmy信息  核心数据，需要每次改变时更新 
    /// </summary>
    public void updataArmy(int cityId, List<Army> list)
    {
        // Replaces the contents of the city's army list in place with the given entries; cityId
        // must belong to a stored city.
        City city = SingletonEx<DataMgr>.Singleton.getCityById(cityId);
        city.armyList.Clear();

        foreach (Army info in list)
        {
            city.armyList.Add(info);
        }
    }
    #endregion


    #region 核心数据 事件的信息  行军信息，建造信息  生产兵信息

    /// <summary>
    /// 移除行军事件
    /// </summary>
    public void deleteMarchEvent(long eventId)
    {
        // Main events are keyed by the id's decimal text. The entry is removed first, then the
        // march path and the interface queue entry. Tile, destination-flag and movement refreshes
        // follow, then the attachment entries around the event's handleCoord. An unknown id does
        // nothing.
        string key = eventId.ToString();
        if (eventModel != null && eventModel.marchEventDic != null && eventModel.marchEventDic.ContainsKey(key))
        {
            MarchEvtModel model = eventModel.marchEventDic[key];
            eventModel.marchEventDic.Remove(key);
            SingletonTemplate<MarchPathMgr>.Singleton.removeMarchItemWithEventId(eventId);
            DebugEX.LogError("removeQueneEvt by delete marchEvt:" + key);
            SingletonEx<MainInterfaceCtr>.Singleton.removeQueneEvent<MarchEvtModel>(model);
            RegionMapManager.Singleton.refreshTileEvtByCoord(model.handleCoord);
            RegionMapManager.Singleton.refreshTileDesFlag(model);
            RegionMapManager.Singleton.ResetMoveByEventChange(model);
            deleteAttachsOfMarchEvt(model);
        }
    }
    /// <summary>
    /// 移除所有行军事件 
    /// </summary>
    public void deleteAllMarchEvts()
    {
        // Iterates a snapshot of the keys because deleteMarchEvent changes the dictionary. Each
        // key is checked again because deleting a main event also removes its attachment keys that
        // appear later in the snapshot.
        if (eventModel.marchEventDic != null && eventModel.marchEventDic.Count > 0)
        {
            List<string> keyList = new List<string>(eventModel.marchEventDic.Keys);
            foreach (string key in keyList)
            {
                if (!eventModel.marchEventDic.ContainsKey(key))
                {
                    continue;
                }

                MarchEvtModel model = eventModel.marchEventDic[key];
                deleteMarchEvent(model.evtSD.uId);
            }
        }

    }
    /// <summary>
    /// 移除所有地块建造事件
    /// </summary>
    public void deleteAllMapBuildEvts()
    {
        if (eventModel.mapBuildEventDic != null && eventModel.mapBuildEventDic.Count > 0)
        {
            // Snapshot of keys for the same reason; each call here only drops the dictionary
            // entry.
            List<long> keyList = new List<long>(eventModel.mapBuildEventDic.Keys);
            foreach (long key in keyList)
            {
                deleteMapBuildEvent(key);
            }
        }
    }
    /// <summary>
    /// 移除所有城市建造事件
    /// </summary>
    public void deleteAllCityBuildEvts()
    {
        if (eventModel.cityBuildEventDic != null && eventModel.cityBuildEventDic.Count > 0)
        {
            // Values are snapshotted because deleteCityBuildEvent removes from the dictionary and
            // from both interface queues.
            List<CityBuildEvent> eventList = new List<CityBuildEvent>(eventModel.cityBuildEventDic.Values);
            foreach (CityBuildEvent evt in eventList)
            {
                deleteCityBuildEvent(evt);
            }
        }
    }

    /// <summary>
    /// 移除所有起草事件
    /// </summary>
    public void deleteAllDraftEvts()
    {
        if (eventModel.draftEventDic != null && eventModel.draftEventDic.Count > 0)
        {
            // Draft events are cleared directly, without the guide handling that deleteDraftEvent
            // performs.
            eventModel.draftEventDic.Clear();
        }
    }
    /// <summary>
    /// 移除所有兵种募集事件
    /// </summary>
    public void deleteAllSoldierEvts()
    {
        if (eventModel.SoldierEventDic != null && eventModel.SoldierEventDic.Count > 0)
        {
            List<int> soldierTypeList = new List<int>(eventModel.SoldierEventDic.Keys);
            foreach (int soldierType in soldierTypeList)
            {
                deleteSoldierEvent(soldierType);
            }
        }
    }

    /// <summary>
    /// 移除所有数据
    /// </summary>
    public void ResetData()
    {
        // Clears only the event dictionaries; heroes, cities, tiles and the other collections are
        // kept.
        deleteAllMarchEvts();
        deleteAllMapBuildEvts();
        deleteAllCityBuildEvts();
        deleteAllDraftEvts();
        deleteAllSoldierEvts();
    }

    /// <summary>
    /// 更新行军事件
    /// </summary>
    /// <param name="evt"></param>
    public void updateMarchEvent(MarchEvent evt)
    {
        // A new id gets a main MarchEvtModel keyed by the id text; a known id is updated in place,
        // so references already held to the model stay valid. The tile, path, destination flag and
        // queue are refreshed in both cases.
        MarchEvtModel model = getMarchEvent(evt.uId);
        if (model == null)
        {
            model = new MarchEvtModel();
            model.initMainEvt(evt);
            eventModel.marchEventDic[evt.uId.ToString()] = model;
        }
        else
        {
            model.update(evt);
        }
        RegionMapManager.Singleton.refreshTileEvtByCoord(model.handleCoord);
        SingletonTemplate<MarchPathMgr>.Singleton.addMarchItemWithEvent(model);

        RegionMapManager.Singleton.refreshTileDesFlag(model);
        addMarchEvtToQuene(model);

        // The model decides whether it needs attachment entries on its surrounding coordinates;
        // when it does not, any left from an earlier update are deleted.
        if (model.isShouldCreateAttachEvt)
        {
            updateAttachsOfMarchEvt(model);
        }
        else
        {
            deleteAttachsOfMarchEvt(model);
        }
    }
    /// <summary>
    /// City build events are queued before march events.
    /// </summary>
    public void addAllMarchAndBuildEvtToQuene()
    {
        addAllCityBuildEvtToQuene();
        addAllMarchEvtToQuene();
    }
    public void addAllMarchEvtToQuene()
    {
        foreach (MarchEvtModel evtModel in eventModel.marchEventDic.Values)
        {
            addMarchEvtToQuene(evtModel);
        }
    }

    public void addMarchEvtToQuene(MarchEvtModel evtModel)
    {
        // Attachment models are never queued. A main event is queued when it is the user's own, or
        // when it is a go-out event in a warn field. Any other main event is actively removed, so
        // an update that changes one of these conditions takes the event off the queue.
        bool isMain = evtModel.isMainEvt;
        if (!isMain)
        {
            return;
        }
        bool isWarnField = evtModel.evtSD.filedType == EnumFieldType.warnField; //军团驻守，需要提示
        bool isGoOut = evtModel.evtSD.type == MarchEvtType.evtGoOut; //开始出征事件
        bool isOwnEvt = evtModel.evtSD.userId == SingletonEx<DataMgr>.Singleton.user.userId; //自己的事件

        if (isOwnEvt || (isWarnField && isGoOut == true))
        {
            DebugEX.LogError("add evt by is ownEvt:" + isOwnEvt + "isWarnField:" + isWarnField + "isGoOut:" + isGoOut + " type:" + evtModel.evtSD.type + " id:" + evtModel.evtSD.uId);
            SingletonEx<MainInterfaceCtr>.Singleton.addQueneEvent<MarchEvtModel>(evtModel);
        }
        else
        {
            DebugEX.LogError("del evt by is ownEvt:" + isOwnEvt + "isWarnField:" + isWarnField + "isGoOut:" + isGoOut + " type:" + evtModel.evtSD.type + " id:" + evtModel.evtSD.uId);
            SingletonEx<MainInterfaceCtr>.Singleton.removeQueneEvent<MarchEvtModel>(evtModel);
        }
    }

    /// <summary>
    /// 更新行军事件后生成属于事件的附属事件 
    /// </summary>
    /// <param name="evt"></param>
    public void updateAttachsOfMarchEvt(MarchEvtModel evt)
    {
        // Creates one attachment per surrounding coordinate from getAroundCoords. Its key is the
        // event uId, a plus sign and the coordinate's ToString text, so it cannot collide with
        // main keys, which are the bare id. Existing attachments are updated from the main event's
        // data rather than recreated.
        List<Vector2> coords = SingletonEx<RegionMapviewCtr>.Singleton.getAroundCoords(evt.handleCoord);
        string key = null;
        MarchEvtModel attachEvtModel = null;
        foreach (Vector2 coord in coords)
        {
            key = "" + evt.evtSD.uId + "+" + coord.ToString();

            if (eventModel.marchEventDic.ContainsKey(key))
            {
                attachEvtModel = eventModel.marchEventDic[key];
                attachEvtModel.update(evt.evtSD);
            }
            else
            {
                attachEvtModel = new MarchEvtModel();
                attachEvtModel.initAttachEvt(evt.evtSD, coord);
                string mykey = "" + evt.evtSD.uId + "+" + coord.ToString();
                eventModel.marchEventDic[mykey] = attachEvtModel;
            }
            RegionMapManager.Singleton.refreshTileEvtByCoord(attachEvtModel.handleCoord);
        }
    }

    /// <summary>
    /// 删除行军事件后移除生成事件的附属事件 
    /// </summary>
    /// <param name="evt"></param>
    public void deleteAttachsOfMarchEvt(MarchEvtModel evt)
    {
        // Rebuilds the same keys as updateAttachsOfMarchEvt from the event's current handleCoord,
        // removes each one that exists and refreshes the freed tile.
        List<Vector2> coords = SingletonEx<RegionMapviewCtr>.Singleton.getAroundCoords(evt.handleCoord);
        string key = null;
        foreach (Vector2 coord in coords)
        {
            key = "" + evt.evtSD.uId + "+" + coord.ToString();
            if (eventModel.marchEventDic.ContainsKey(key))
            {
                MarchEvtModel attachEvtModel = eventModel.marchEventDic[key];
                eventModel.marchEventDic.Remove(key);//直接删除
                RegionMapManager.Singleton.refreshTileEvtByCoord(attachEvtModel.handleCoord);
            }
        }
    }
    public void handleRecieveMarchEvent(List<MarchEvent> list)
    {
        // Looks in the LSHelp environment for a script type named after this class with the suffix
        // _L. If that type exists and defines handleRecieveMarchEvent taking a List<MarchEvent>,
        // the call goes to a new script instance. Otherwise the built-in doHandleRecieveMarchEvent
        // runs.
        var type = LSHelp.env.GetType(this.GetType().FullName + "_L");
        if (type != null)
        {
            lsInstance = LSHelp.Instantiate(type);
            var method = type.GetMethod("handleRecieveMarchEvent", CLRSharp.MethodParamList.Make(
                LSHelp.context.environment.GetType(typeof(List<MarchEvent>))));
            if (method == null)
            {
                doHandleRecieveMarchEvent(list);
            }
            else
            {
                LSHelp.CallMethod(type, lsInstance, "handleRecieveMarchEvent", CLRSharp.MethodParamList.Make(
                      LSHelp.context.environment.GetType(typeof(List<MarchEvent>))),
                     list);
            }
        }
        else
        {
            doHandleRecieveMarchEvent(list);
        }
    }
    /// <summary>
    /// Set to a new script instance on every call that finds the _L type, even when that type then
    /// turns out not to have the method.
    /// </summary>
    public CLRSharp.CLRSharp_Instance lsInstance;
    public void doHandleRecieveMarchEvent(List<MarchEvent> list)
    {

        // ids and the march dictionary are created on demand here as well.
        if (ids == null)
        {
            ids = new List<string>();
        }
        if (eventModel.marchEventDic == null)
        {
            eventModel.marchEventDic = new Dictionary<string, MarchEvtModel>();
        }
        // ids records the uId text of go-out events and drops it on eveOver. A repeated go-out
        // adds the id again, and Remove drops a single occurrence.
        foreach (MarchEvent evt in list)
        {
            if (evt.type == MarchEvtType.evtGoOut)
            {
                ids.Add(evt.uId.ToString());

            }
            if (evt.type == MarchEvtType.eveOver)
            {
                if (ids.Contains(evt.uId.ToString()))
                {
                    ids.Remove(evt.uId.ToString());
                }
            }
            // eveOver and events with noField remove the model; every other event creates or
            // updates it.
            if (evt.type == MarchEvtType.eveOver)
            {
                deleteMarchEvent(evt.uId);
            }
            else if (evt.filedType == EnumFieldType.noField)
            {
                deleteMarchEvent(evt.uId);
            }
            else
            {
                updateMarchEvent(evt);
            }
            // While the guide waits at step 118, it advances as soon as no march events remain;
            // this is checked after each event, not once per batch.
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                if (SingletonEx<GuideCtr>.Singleton.curIndex == 118)
                {
                    if (eventModel == null || eventModel.marchEventDic == null || eventModel.marchEventDic.Count <= 0)
                    {
                        SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("118");
                    }
                }
            }
            // onUpdateMarchEvent fires once per event with the server event itself.
            GlobalED.dispatchEvent(EventId.onUpdateMarchEvent, evt);
        }
    }

    public MarchEvtModel getMarchEvent(long id)
    {
        // Only main events can be found this way, since only their key is the bare id text.
        if (eventModel.marchEventDic != null && eventModel.marchEventDic.ContainsKey(id.ToString()))
        {
            return eventModel.marchEventDic[id.ToString()];
        }
        return null;
    }
    public MarchEvtModel getMarchEventByTroopId(int troopId)
    {
        // Searches only the user's main events and returns the first one with this troop id.
        List<MarchEvtModel> list = getMyMarchEvents();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].evtSD.troopId == troopId)
            {
                return list[i];
            }
        }

        return null;
    }
    public List<MarchEvtModel> getMyMarchEvents()
    {
        List<MarchEvtModel> list = new List<MarchEvtModel>();
        if (eventModel.marchEventDic != null)
        {
            foreach (MarchEvtModel evtModel in eventModel.marchEventDic.Values)
            {
                // Keeps events whose userId equals the current user's; isMainEvt excludes
                // attachments.
                if (evtModel.evtSD.userId.Equals(SingletonEx<DataMgr>.Singleton.user.userId) && evtModel.isMainEvt)
                {
                    list.Add(evtModel);
                }
            }

        }
        return list;
    }
    public List<MarchEvtModel> getMarchEvents()
    {
        List<MarchEvtModel> list = new List<MarchEvtModel>();
        if (eventModel.marchEventDic != null)
        {
            foreach (MarchEvtModel evtModel in eventModel.marchEventDic.Values)
            {
                // Main events of every user, attachments excluded.
                if (evtModel.isMainEvt)
                {
                    list.Add(evtModel);
                }
            }

        }
        return list;
    }
    /// <summary>
    /// 由于行军事件
    /// </summary>
    public List<MarchEvtModel> getMarchEventsByCoord(int starId, Point point)
    {
        return getMarchEventsByCoord(starId, ToolsEx.pointToVec2(point));
    }
    public List<MarchEvtModel> getMarchEventsByCoord(int starId, Vector2 coord, bool isDurabilityEvent = true)
    {
        // By default returns events flagged isDurabilityEvent whose handleCoord equals coord,
        // attachments included. With isDurabilityEvent false it returns events whose start or end
        // point equals coord.
        List<MarchEvtModel> list = new List<MarchEvtModel>();
        if (eventModel != null && eventModel.marchEventDic != null)
        {
            foreach (MarchEvtModel evtModel in eventModel.marchEventDic.Values)
            {
                if (isDurabilityEvent)
                {

                    if (evtModel.isDurabilityEvent && evtModel.handleCoord.isEqualCoord(coord))
                    {
                        list.Add(evtModel);
                    }
                }
                else
                {
                    if (evtModel.evtSD.endPoint.isEqualCoord(coord) || evtModel.evtSD.startPoint.isEqualCoord(coord))
                    {
                        list.Add(evtModel);
                    }
                }
            }

        }
        return list;
    }
    public List<TroopItem> getMarchTroopItemsByCoord(int starId, Vector2 coord)
    {
        // Uses the durability-event lookup and wraps only main events as TroopItems.
        List<TroopItem> list = new List<TroopItem>();
        List<MarchEvtModel> models = getMarchEventsByCoord(starId, coord);
        for (int i = 0; i < models.Count; i++)
        {
            if (models[i].isMainEvt)
            {
                TroopItem item = new TroopItem();
                item.init(models[i]);
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取队伍状态为等待中队伍列表 
    /// </summary>
    /// <param name="starId"></param>
    /// <param name="coord"></param>
    /// <returns></returns>
    public List<TroopItem> getMarchWaitTroopItemsByCoord(int starId, Vector2 coord)
    {
        // Keeps items whose outstation status compares equal to 0.
        List<TroopItem> list = new List<TroopItem>();
        List<TroopItem> items = getMarchTroopItemsByCoord(starId, coord);
        foreach (var item in items)
        {
            if (item.getStatus(TroopStatusDisplayType.outstation) == 0)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public bool isTroopMarching(Troop troop)
    {
        // A troop counts as marching when any of its heroes has depart or goBack.
        bool result = isHaveHeroStatus(troop, HeroStatusType.depart, HeroStatusType.goBack);
        return result;
    }
    public bool isHaveHeroStatus(Troop troop, params HeroStatusType[] status)
    {

        // True when any status of any hero in the troop is in the given set; a null troop or hero
        // list gives false. The break leaves only the inner loop, so the remaining heroes are
        // still scanned after a hit.
        bool result = false;
        if (troop != null && troop.HeroIdList != null)
        {
            foreach (long heroId in troop.HeroIdList)
            {
                Hero hero = SingletonEx<DataMgr>.Singleton.getHero(heroId);
                if (hero != null && hero.statusList != null)
                {
                    foreach (HeroStatus item in hero.statusList)
                    {
                        if (status != null && status.Contains((HeroStatusType)item.heroStatus))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }
    public List<TroopItem> getMarchYaoSaiTroopItemsByCoord(int starId, Vector2 coord, long userId = -1)
    {
        List<TroopItem> list = new List<TroopItem>();
        List<TroopItem> items = getMarchTroopItemsByCoord(starId, coord);
        // -1 stands for the current user.
        if (userId == -1)
        {//自己
            userId = SingletonEx<DataMgr>.Singleton.user.userId;
        }
        foreach (var item in items)
        {
            // Keeps only the user's troops that are neither marching nor in garrison, collect or
            // yanXi; the empty branches exist purely to exclude those cases.
            HeroStatusType status = item.getStatus(TroopStatusDisplayType.outstation);

            if (userId != item.userId)
            {//不是自己的

            }
            else if (isTroopMarching(item.troop)) //出征
            {

            }
            else if (isHaveHeroStatus(item.troop, HeroStatusType.garrison, HeroStatusType.collect, HeroStatusType.yanXi))//驻扎，屯田
            {

            }
            else
            {
                list.Add(item);
            }

        }
        return list;
    }
    #endregion


    /// <summary>
    /// 在起草队列里删除条目
    /// </summary>
    /// <param name="eventId"></param>
    public void deleteDraftEvent(long eventId)
    {
        // Besides removing the entry, while the guide is open it shows the guide mask. If
        // ArmyConfigView is on top it pops that view, then backs out of BuildingInterfaceView if
        // that is now on top. An unknown id triggers none of this.
        if (eventModel != null && eventModel.draftEventDic != null && eventModel.draftEventDic.ContainsKey(eventId))
        {
            eventModel.draftEventDic.Remove(eventId);
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
                if (UIMgr.isTopScene<ArmyConfigView>())
                {
                    SingletonTemplate<UIMgr>.Singleton.PopView(false, null);
                    if (UIMgr.isTopScene<BuildingInterfaceView>())
                    {
                        SingletonEx<BuildingInterfaceCtr>.Singleton.onBack(null);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 开始起草武将队伍列表时 ：疾驰是fast 英雄不能出征   哨探 Scout 英雄不能出征
    /// </summary>
    /// <param name="list"></param>
    public void updataDraftEvent(List<DraftEvent> list)
    {
        if (eventModel.draftEventDic == null)
        {
            eventModel.draftEventDic = new Dictionary<long, DraftEvent>();
        }
        foreach (DraftEvent df in list)
        {

            // draftEnd removes the event through deleteDraftEvent, which can trigger the guide
            // navigation; other types insert or replace by uId.
            if (df.type == DraftEventType.draftEnd)
            {
                deleteDraftEvent(df.uId);
            }
            else
            {
                eventModel.draftEventDic[df.uId] = df;
            }
        }
    }
    /// <summary>
    /// 取是否存在起草事件
    /// </summary>
    /// <param name="troopId"></param>
    /// <param name="squadId"></param>
    /// <returns></returns>
    public DraftEvent getSquadDraftEvent(int troopId, int squadId)
    {
        // Returns the first draft event matching both troop and squad, or null.
        if (eventModel != null && eventModel.draftEventDic != null)
        {
            foreach (DraftEvent df in eventModel.draftEventDic.Values)
            {
                if (df.troopId == troopId && df.squadId == squadId)
                {
                    return df;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 通过城市ID返回起草事件个数
    /// </summary>
    public List<int> getCityDraftEventCount(int cityId)
    {
        // Returns the distinct troop ids that have draft events in the city rather than a number;
        // its Count is the number of such troops.
        List<int> list = new List<int>();
        if (eventModel != null && eventModel.draftEventDic != null)
        {
            foreach (DraftEvent df in eventModel.draftEventDic.Values)
            {
                if (df.cityId == cityId)
                {
                    if (list.Contains(df.troopId))
                    {
                        continue;
                    }
                    else
                    {
                        list.Add(df.troopId);
                    }

                }
            }
        }
        return list;
    }

    public int getTroopDraftEventCount(int troopId)
    {
        // Counts events, so several drafts for one troop each count.
        int nums = 0;
        if (eventModel != null && eventModel.draftEventDic != null)
        {
            foreach (DraftEvent df in eventModel.draftEventDic.Values)
            {
                if (df.troopId == troopId)
                {
                    nums++;
                }
            }
        }

        return nums;
    }
    /// <summary>
    /// 兵种募集事件
    /// </summary>
    /// <param name="soldierType"></param>
    public void deleteSoldierEvent(int soldierType)
    {
        if (eventModel != null && eventModel.SoldierEventDic != null && eventModel.SoldierEventDic.ContainsKey(soldierType))
        {
            eventModel.SoldierEventDic.Remove(soldierType);
        }
    }
    public void updataSoldierEvent(List<SoldierEvent> list)
    {

        // Cancel and end remove the soldier type's event, and other types store it. In every case
        // the soldier data carried by the event overwrites soldierDataListDic, and event 101336 is
        // raised with the soldier type.
        foreach (SoldierEvent se in list)
        {
            if (se.type == SoldierEventHandleType.soldierCancel || se.type == SoldierEventHandleType.soldierEnd)
            {
                deleteSoldierEvent(se.soldierData.soldierType);
            }
            else
            {

                eventModel.SoldierEventDic[se.soldierData.soldierType] = se;
            }
            SingletonEx<DataMgr>.Singleton.updateSoldierData(new List<SoldierData> { se.soldierData });
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101336, se.soldierData.soldierType);
        }
    }
    public SoldierEvent getSoldierEventByType(int soldierType)
    {
        if (eventModel.SoldierEventDic != null && eventModel.SoldierEventDic.ContainsKey(soldierType))
        {
            return eventModel.SoldierEventDic[soldierType];
        }
        return null;
    }
    public void updateResource(resourseNotice res)
    {
        // Differences are taken before the user fields are overwritten and sent as one
        // colon-separated string in the order coin, token, steel, H, water, crystal. Coin 100 to
        // 150 and steel 800 to 750, with the rest unchanged, give "50:0:-50:0:0:0". warehouse
        // takes the notice's resourceLimit.
        int dCoin = res.coin - user.Coin;
        int dToken = res.token - user.token;
        int dSteel = res.steel - user.steel;
        int dH2 = res.H - user.H;
        int dWater = res.water - user.water;
        int dCrystal = res.crystal - user.crystal;

        user.steel = res.steel;
        user.steelRise = res.steelRise;
        user.H = res.H;
        user.HRise = res.HRise;
        user.crystal = res.crystal;
        user.crystalRise = res.crystalRise;
        user.water = res.water;
        user.waterRise = res.waterRise;
        user.token = res.token;
        user.Coin = res.coin;
        user.warehouse = res.resourceLimit;
        user.blue = res.blue;
        string temp = dCoin + ":" + dToken + ":" + dSteel + ":" + dH2 + ":" + dWater + ":" + dCrystal;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101330, temp);
    }
    public void updateLand(tiledChangeNotice data)
    {
        user.land = data.land;
        user.forces = data.forces;
        user.oldMaxForces = data.oldMaxForces;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101333, null);
    }
    public int getResourceLimit()
    {
        // The limit is the table base from anything bean 9 plus the role buff's resourceLimit.
        t_anythingBean bean = BeanFactory.getAnythingBean(9); //资源产出上限  4000  
        int limit = bean.value;
        return limit + roleBuff.resourceLimit;
    }

    #region  核心数据 地级事件

    /// <summary>
    /// 更新地图建造事件 
    /// </summary>
    /// <param name="list"></param>
    public void updateMapBuildEvent(List<MapBuildEvent> list)
    {
        // end removes the event, and other types insert or replace it by uId. The tile, the map
        // build info view and the building info view are refreshed for every event, ended ones
        // included.
        if (eventModel.mapBuildEventDic == null)
        {
            eventModel.mapBuildEventDic = new Dictionary<long, MapBuildEvent>();
        }
        foreach (MapBuildEvent evt in list)
        {
            if (evt.type == MapBuildEvtType.end)
            {
                deleteMapBuildEvent(evt.uId);
            }
            else
            {
                eventModel.mapBuildEventDic[evt.uId] = evt;
            }
            RegionMapManager.Singleton.refreshTileEvtByCoord(ToolsEx.pointToVec2(evt.point));
            SingletonEx<MapBuildInfoCtr>.Singleton.refreshMapBuildInfoView(evt);
            SingletonEx<BuildingInfoCtr>.Singleton.refreshRemoveCity(evt);
        }

    }

    /// <summary>
    /// 删除建造事件
    /// </summary>
    /// <param name="eventId"></param>
    public void deleteMapBuildEvent(long eventId)
    {
        if (eventModel != null && eventModel.mapBuildEventDic != null && eventModel.mapBuildEventDic.ContainsKey(eventId))
        {
            eventModel.mapBuildEventDic.Remove(eventId);
        }
    }

    /// <summary>
    /// 取地图建造事件列表
    /// </summary> 
    public List<MapBuildEvent> getMapBuildEvts(int starId)
    {
        // Unlike the delete methods, this does not null-check mapBuildEventDic, so it expects
        // updateMapBuildEvent to have run at least once.
        List<MapBuildEvent> list = new List<MapBuildEvent>();
        foreach (MapBuildEvent evt in eventModel.mapBuildEventDic.Values)
        {
            if (evt.starId == starId)
            {
                list.Add(evt);
            }
        }
        return list;
    }



    /// <summary>
    /// 取地图建造事件
    /// </summary> 
    public MapBuildEvent getMapBuildEvt(int evtId)
    {
        // Linear scan comparing the long uId with the int id.
        foreach (MapBuildEvent evt in eventModel.mapBuildEventDic.Values)
        {
            if (evt.uId == evtId)
            {
                return evt;
            }
        }
        return null;
    }
    public MapBuildEvent getMapBuildEvt(int starId, Point point)
    {
        return getMapBuildEvt(starId, ToolsEx.pointToVec2(point));
    }
    public MapBuildEvent getMapBuildEvt(int starId, Vector2 coord)
    {
        // Returns the first event on the star whose point equals coord.
        foreach (MapBuildEvent evt in eventModel.mapBuildEventDic.Values)
        {
            if (evt.starId == starId && coord.isEqualCoord(evt.point))
            {
                return evt;
            }
        }
        return null;
    }

    #endregion
    #region  核心数据 任务列表
    /// <summary>
    /// 更新任务列表
    /// </summary>
    /// <returns>The task info.</returns>
    /// <param name="taskList">Task list.</param>
    public void updateTaskList(List<TaskInfo> taskList)
    {
        foreach (TaskInfo taskInfo in taskList)
        {
            taskListDic[taskInfo.taskId] = taskInfo;
        }
        // The whole task dictionary is the event payload, not just the changed tasks.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101352, taskListDic);
    }

    /// <summary>
    /// 移除任务列表
    /// </summary>
    /// <returns>The task info.</returns>
    /// <param name="taskList">Task list.</param>
    public void removeTaskList(List<TaskInfo> taskList)
    {
        foreach (TaskInfo taskInfo in taskList)
        {
            taskListDic.Remove(taskInfo.taskId);
        }
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101352, taskListDic);
    }
    #endregion

    /// <summary>
    /// 更新城市BUFF
    /// </summary>  
    public void updateCityBuff(List<CityBuff> list)
    {
        foreach (CityBuff buff in list)
        {
            cityBuffDic[buff.cityId] = buff;
        }
        // As with tasks, the whole buff dictionary is sent once per batch.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101332, cityBuffDic);

    }
    /// <summary>
    /// 移除城市BUFF
    /// </summary>
    /// <param name="list"></param>
    public void removeCityBuff(List<CityBuff> list)
    {
        // Removes buffs by cityId; no event is raised here.
        foreach (CityBuff buff in list)
        {
            if (cityBuffDic.ContainsKey(buff.cityId))
            {
                cityBuffDic.Remove(buff.cityId);
            }
        }
    }
    /// <summary>
    /// 取城市BUFF
    /// </summary>
    /// <param name="cityId"></param>
    /// <returns></returns>
    public CityBuff getCityBuff(int cityId)
    {
        if (cityBuffDic.ContainsKey(cityId))
            return cityBuffDic[cityId];
        return null;
    }
    /// <summary>
    /// 更新角色BUFF
    /// </summary>
    /// <param name="buff"></param>
    public void updateRoleBuff(RoleBuff buff)
    {
        // The prestige limit becomes anything bean 7 plus buff.fame, so a base of 1000 and fame
        // 200 give 1200. That step is skipped when the bean or user.prestige is missing, but the
        // buff is stored regardless.
        roleBuff = buff;
        t_anythingBean way = BeanFactory.getAnythingBean(7);//威望初始上限
        if (way != null && user.prestige != null)
        {
            user.prestige.limit = way.value + buff.fame;
        }
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101334, null);
    }

    public void updateRoleData(BasicRoleDataNotice roleData)
    {
        // decree_limit and prestige are replaced with the notice's objects, so the limit set by
        // updateRoleBuff is not recomputed here. The same 101334 event as updateRoleBuff is
        // raised.
        user.decree_limit = roleData.decree_limit;
        user.forces = roleData.forces;
        user.prestige = roleData.prestige;
        user.land = roleData.land;
        user.skillExp = roleData.skillExp;

        user.decreeRecoveTime = roleData.decreeRecoveTime;
        user.buyDecreeRemainCount = roleData.buyDecreeRemainCount;

        user.oldMaxForces = roleData.oldMaxForces;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101334, null);
    }

    #region 核心数据  城市内事件
    public void updataCityBuildEvent(List<CityBuildEvent> list)
    {
        // End and stop remove the event and its queue entries; others are stored and queued in the
        // building interface. For every event, the city's matching building takes curCityBuildCId,
        // the city's tile is requested again, and event 101329 is raised.
        if (eventModel.cityBuildEventDic == null)
        {
            eventModel.cityBuildEventDic = new Dictionary<long, CityBuildEvent>();
        }
        foreach (CityBuildEvent evt in list)
        {
            if (evt.type == CityBuildEvtType.cityBuildEnd || evt.type == CityBuildEvtType.cityBuildStop)
            {
                deleteCityBuildEvent(evt);
            }
            else
            {
                eventModel.cityBuildEventDic[evt.uId] = evt;
                SingletonEx<BuildingInterfaceCtr>.Singleton.addQueneEvent<CityBuildEvent>(evt);
            }
            modifyBuildInfo(evt.cityId, evt.curCityBuildCId);
            City city = getCityById(evt.cityId);
            //修复建筑变化后注册的信息在更新时未清除出来
            if (city != null)
            {
                SingletonEx<RegionMapviewCtr>.Singleton.ReqestMapOneTileData(ToolsEx.pointToVec2(city.coord));
            }
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101329, evt);
        }
    }

    /// <summary>
    /// 添加队列队列
    /// </summary>
    public void addAllCityBuildEvtToQuene()
    {
        // Expects cityBuildEventDic to exist, since it is not null-checked here.
        foreach (CityBuildEvent evt in eventModel.cityBuildEventDic.Values)
        {
            addCityBuildEvtToQuene(evt);
        }
    }

    public void addCityBuildEvtToQuene(CityBuildEvent item)
    {
        if (!(item.type == CityBuildEvtType.cityBuildEnd || item.type == CityBuildEvtType.cityBuildStop))
        {
            SingletonEx<BuildingInterfaceCtr>.Singleton.addQueneEvent<CityBuildEvent>(item);
        }
    }

    /// <summary>
    /// 修改建筑信息 
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="buildId"></param>
    public void modifyBuildInfo(int cityId, int buildId)
    {
        // Walks the cities of a CityTroopGroup built with -1. In the city with this id it sets the
        // first building of the same type (cId / 100) to buildId, so buildId 60007 replaces a
        // building 60006. When that city's tile is ZhuJiDi and the type is 600, the new level is
        // reported. The method stops at the first match, and no match changes nothing.
        CityTroopGroup group = new CityTroopGroup(-1);
        if (group.cityTroop != null)
        {
            for (int i = 0; i < group.cityTroop.Count; i++)
            {
                if (group.cityTroop[i].city.uId == cityId)
                {
                    List<Building> temp = new List<Building>(group.cityTroop[i].city.buildingList);
                    for (int j = 0; j < temp.Count; j++)
                    {
                        if (temp[j].cId / 100 == buildId / 100)
                        {
                            temp[j].cId = buildId;
                            if (RegionMapManager.Singleton.GetMapElementTypeById(group.cityTroop[i].city.elementType) == TileTypeEnum.ZhuJiDi && buildId / 100 == 600)
                            {
                                updataSDKMainCityLv(temp[j]);
                            }
                            return;
                        }
                    }
                }
            }
        }
    }
    public void deleteCityBuildEvent(CityBuildEvent evt)
    {
        // Matched by uId; the passed event is also handed to both interface queues for removal.
        long uId = evt.uId;
        if (eventModel != null && eventModel.cityBuildEventDic != null && eventModel.cityBuildEventDic.ContainsKey(uId))
        {
            eventModel.cityBuildEventDic.Remove(uId);
            SingletonEx<MainInterfaceCtr>.Singleton.removeQueneEvent<CityBuildEvent>(evt);
            SingletonEx<BuildingInterfaceCtr>.Singleton.removeQueneEvent<CityBuildEvent>(evt);
        }
    }
    public List<CityBuildEvent> getCityBuildEventByCityId(int cityId)
    {
        // A cityId of -1 returns the events of every city.
        List<CityBuildEvent> list = new List<CityBuildEvent>();
        if (eventModel != null && eventModel.cityBuildEventDic != null)
        {
            Dictionary<long, CityBuildEvent>.ValueCollection values = eventModel.cityBuildEventDic.Values;
            foreach (CityBuildEvent evt in values)
            {
                if (cityId == -1 || evt.cityId == cityId)
                {
                    list.Add(evt);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 获取当前城市建造事件 
    /// </summary>
    public int getCurCityBuildEventFreeNum(int cityId)
    {
        // Counts the city's build events that occupy a free queue; getCurCityBuildEventNotFreeNum
        // counts the rest.
        int number = 0;
        List<CityBuildEvent> list = new List<CityBuildEvent>(getCityBuildEventByCityId(cityId));
        for (int i = 0; i < list.Count; i++)
        {
            CityBuildEvent evt = list[i];
            if (evt.isFreeQueue)
            {
                number++;
            }
        }
        return number;
    }

    public int getCurCityBuildEventNotFreeNum(int cityId)
    {
        int nums = 0;
        List<CityBuildEvent> list = new List<CityBuildEvent>(getCityBuildEventByCityId(cityId));
        for (int i = 0; i < list.Count; i++)
        {
            CityBuildEvent evt = list[i];
            if (!evt.isFreeQueue)
            {
                nums++;
            }
        }
        return nums;
    }
    #endregion

    #region 核心数据  定义   city
    public int getBuildLev(int cityId, int bulidTypeId)
    {
        City city = getCityById(cityId);
        if (city != null)
        {
            foreach (Building bt in city.buildingList)
            {
                // A building matches when its cId divided by 100 equals bulidTypeId; 0 is returned
                // when the city or the building is missing.
                if (bt.cId / 100 == bulidTypeId)
                {
                    return bt.cId % bulidTypeId;
                }
            }

        }
        return 0;
    }
    public City getMainCity()
    {
        // Returns the first city whose element type maps to ZhuJiDi, scanning stars in dictionary
        // order; null when none is stored.
        if (user != null)
        {
            foreach (Dictionary<int, City> citys in cityDic.Values)
            {
                foreach (City city in citys.Values)
                {
                    if (RegionMapManager.Singleton.GetMapElementTypeById(city.elementType) == TileTypeEnum.ZhuJiDi)
                    {
                        return city;
                    }
                }
            }

        }
        return null;
    }

    public MapTileInfo getMaincityWaiweiYX()
    {
        if (user != null)
        {
            // Scans the whole tile cache for an unowned tile (playerId 0 or below) of element type
            // 120003 whose buildingName equals the user's name, so only tiles already cached can
            // be found.
            foreach (MapTileInfo mapInfo in mapTileInfoDic.Values)
            {
                if (mapInfo.elementType == 120003 && mapInfo.playerId <= 0 && mapInfo.buildingName == SingletonEx<DataMgr>.Singleton.user.userName)
                {
                    return mapInfo;
                }
            }

        }
        return null;
    }
    public MapTileInfo getMaincityWaiweiX()
    {
        if (user != null)
        {
            // Same scan as getMaincityWaiweiYX with element type 120004.
            foreach (MapTileInfo mapInfo in mapTileInfoDic.Values)
            {
                if (mapInfo.elementType == 120004 && mapInfo.playerId <= 0 && mapInfo.buildingName == SingletonEx<DataMgr>.Singleton.user.userName)
                {
                    return mapInfo;
                }
            }

        }
        return null;
    }
    public MapTileInfo getMaincityWaiweiY()
    {
        if (user != null)
        {
            // Same scan with element type 120002.
            foreach (MapTileInfo mapInfo in mapTileInfoDic.Values)
            {
                if (mapInfo.elementType == 120002 && mapInfo.playerId <= 0 && mapInfo.buildingName == SingletonEx<DataMgr>.Singleton.user.userName)
                {
                    return mapInfo;
                }
            }

        }
        return null;
    }
    public MapTileInfo getMaincityWaiweiZX()
    {
        if (user != null)
        {
            // Same scan with element type 120005.
            foreach (MapTileInfo mapInfo in mapTileInfoDic.Values)
            {
                if (mapInfo.elementType == 120005 && mapInfo.playerId <= 0 && mapInfo.buildingName == SingletonEx<DataMgr>.Singleton.user.userName)
                {
                    return mapInfo;
                }
            }
        }
        return null;
    }
    public MapTileInfo getMaincityWaiweiZ()
    {
        if (user != null)
        {
            // Same scan with element type 120006.
            foreach (MapTileInfo mapInfo in mapTileInfoDic.Values)
            {
                if (mapInfo.elementType == 120006 && mapInfo.playerId <= 0 && mapInfo.buildingName == SingletonEx<DataMgr>.Singleton.user.userName)
                {
                    return mapInfo;
                }
            }
        }
        return null;
    }
    public int getUserStarId()
    {
        // Expects a main city to exist; a star id of 0 or below yields 0.
        if (getMainCity().starId > 0)
        {
            return getMainCity().starId;
        }
        return 0;
    }
    public bool isMyCity(Vector2 coord)
    {
        // Compares the coordinate against every stored city regardless of star.
        List<City> list = getAllCity();
        foreach (City city in list)
        {
            if (city.coord.isEqualCoord(coord))
            {
                return true;
            }
        }
        return false;
    }

    public List<City> getAllCity()
    {
        List<City> resList = new List<City>();
        foreach (Dictionary<int, City> citys in cityDic.Values)
        {
            foreach (City city in citys.Values)
            {
                resList.Add(city);
            } 
        }
        // Sorted ascending by tile type from RegionMapManager. LINQ orderby is stable, so cities
        // of the same type keep their dictionary order.
        var listItems = from item in resList
                        orderby RegionMapManager.Singleton.GetMapElementTypeById(item.elementType) ascending
                        select item;
        return listItems.ToList();
    }

    public List<City> getAllBaseCity()
    {
        List<City> resList = new List<City>();
        foreach (Dictionary<int, City> citys in cityDic.Values)
        {
            foreach (City city in citys.Values)
            {
                // Only FenJiDi and ZhuJiDi tiles count as base cities.
                TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(city.elementType);
                if (type == TileTypeEnum.FenJiDi || type == TileTypeEnum.ZhuJiDi)
                {
                    resList.Add(city);
                }
            }
        }
        var listItems = from item in resList
                        orderby RegionMapManager.Singleton.GetMapElementTypeById(item.elementType) ascending
                        select item;
        return listItems.ToList();
    }


    public City getCityById(int cityId)
    {
        if (user != null)
        {
            // Linear search over every star's cities; null when user is null or nothing matches.
            foreach (Dictionary<int, City> citys in cityDic.Values)
            {
                foreach (City city in citys.Values)
                {
                    if (city.uId == cityId)
                    {
                        return city;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 通过地块类型取事件
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<City> getCityByType(TileTypeEnum type)
    {
        List<City> result = new List<City>();
        if (user != null)
        {
            foreach (Dictionary<int, City> citys in cityDic.Values)
            {
                foreach (City city in citys.Values)
                {
                    if (type == RegionMapManager.Singleton.GetMapElementTypeById(city.elementType))
                    {
                        result.Add(city);
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 通过坐标取事件
    /// </summary>
    /// <param name="coord"></param>
    /// <returns></returns>
    public City getCityByCoord(int starId, Point point)
    {
        return getCityByCoord(starId, ToolsEx.pointToVec2(point));
    }
    public City getCityByCoord(int starId, Vector2 coord)
    {
        // Direct two-level lookup with the packed key; null when the star or the key is missing.
        Dictionary<int, City> citys = getStarCities(starId);
        int key = coordToKey(starId, coord.x, coord.y);
        if (citys != null && citys.ContainsKey(key))
        {
            return citys[key];
        }
        return null;
    }


    public City getStarCityByCoord(int starId, Point point)
    {
        return getStarCityByCoord(starId, ToolsEx.pointToVec2(point));
    }

    /// <summary>
    /// 判断行星上是否占领城市
    /// </summary>
    /// <param name="starId"></param>
    /// <param name="coord"></param>
    /// <returns></returns>
    public City getStarCityByCoord(int starId, Vector2 coord)
    {
        // For each city on the star, looks up its tile. If that tile's land-name t_id is 120000 or
        // 130000, the city is returned when its tile's buildingName equals that of the tile at
        // coord. Expects the star's cities and all of these tiles to be cached.
        Dictionary<int, City> citys = getStarCities(starId);

        MapTileInfo mapInfo = SingletonEx<DataMgr>.Singleton.getMapInfo(starId, coord);
        foreach (var item in citys.Values)
        {
            MapTileInfo subMap = SingletonEx<DataMgr>.Singleton.getMapInfo(starId, item.coord);
            t_landNameBean land = BeanFactory.getLandNameBeanById(subMap.elementType);
            if (land.t_id == 120000 || land.t_id == 130000)
            {
                if (mapInfo.buildingName.Equals(subMap.buildingName))
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 通过坐标取一个行星上的分城
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public Dictionary<int, City> getStarCities(int starId)
    {
        // Returns null for a star with no stored cities, which callers here check before use.
        Dictionary<int, City> _cityDic = null;
        if (cityDic.ContainsKey(starId))
        {
            _cityDic = cityDic[starId];
        }
        return _cityDic;

    }
    /// <summary>
    /// 行星循序出战次数
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public Dictionary<int, VLimit> getCitiesTroopsCount(int starId)
    {
        // Each city's limit is its number of armyList entries; the star must have stored cities.
        Dictionary<int, VLimit> _cityDic = new Dictionary<int, VLimit>();
        Dictionary<int, City> dic = getStarCities(starId);
        foreach (City city in dic.Values)
        {
            VLimit vl = new VLimit();
            vl.limit = city.armyList.Count;
            _cityDic[city.uId] = vl;
        }
        return _cityDic;
    }

    public List<Troop> getCityTroops(int cityId)
    {
        List<Troop> list = new List<Troop>();
        City city = getCityById(cityId);
        // Army slots with a troopid below 0 are empty, and slots pointing to an unknown troop are
        // skipped.
        for (int i = 0; i < city.armyList.Count; i++)
        {
            Army item = city.armyList[i];
            if (item.troopid > -1)
            {

                Troop troop = getTroop(item.troopid);
                if (troop != null)
                {
                    list.Add(troop);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 出征令是都还有
    /// </summary>
    /// <param name="cityId"></param>
    /// <returns></returns>
    public bool isCityHaveFreeTroopPlace(int cityId)
    {
        City city = getCityById(cityId);
        return isCityHaveFreeTroopPlace(city);
    }

    /// <summary>
    /// 城市军队是否有空余
    /// </summary>
    /// <param name="city"></param>
    /// <returns></returns>
    public bool isCityHaveFreeTroopPlace(City city)
    {
        bool res = false;
        if (city != null)
        {
            // A city has room when fewer troops are linked than armyList has slots; a null city
            // gives false.
            res = getCityTroops(city.uId).Count < city.armyList.Count;
        }
        return res;

    }
    #endregion

    #region     募兵
    /// <summary>
    /// 取得当前城市募兵     从DataMgr.Instance.getDictionaryValue获得  
    /// （个人理解：前提是site中有此city，在site对象中，有募兵字段recruit，然后在DataMgr中有募兵上次的更新时间）
    /// </summary>
    public int getCityRecruitNum(City city)
    {
        // Only cities with a recorded sync time are computed; any other city returns 0. Of those,
        // only base cities (FenJiDi, ZhuJiDi) accrue reserves, and other tile types return the
        // stored recruit value.
        if (city != null && cityLastRecruitSyncTimeDic.ContainsKey(city.uId))
        {
            TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(city.elementType);
            if (type == TileTypeEnum.FenJiDi || type == TileTypeEnum.ZhuJiDi)
            {
                CityBuff citybuff = getCityBuff(city.uId);
                t_anythingBean ct = BeanFactory.getAnythingBean(28);     //本源：兵殓出产速度     5秒          
                // A missing bean, a zero bean value or a missing city buff returns the stored
                // value without extrapolation.
                if (ct == null || (ct.value == 0 || citybuff == null))
                {
                    return city.recruit;
                }
                // reserveRecoveryTime shortens the interval in parts per 10000: with anything bean
                // 28 at 5, a value of 2000 gives 5 × (1 − 0.2) = 4 seconds per unit.
                float rtime = ct.value;
                if (citybuff.reserveRecoveryTime > 0)
                {
                    rtime = rtime * (1 - citybuff.reserveRecoveryTime / 10000f);
                }
                int lastTime = cityLastRecruitSyncTimeDic[city.uId];
                int o_time = TimeUtils.currentSeconds(false) - lastTime;
                // With that 4-second interval, 100 seconds after the last sync a stored 300
                // becomes 325, then clamped to reserveLimit.
                int cur = city.recruit + (int)(o_time / rtime);
                return cur <= citybuff.reserveLimit ? cur : citybuff.reserveLimit;


            }
            return city.recruit;
        }
        return 0;
    }

    /// <summary>
    /// 设置募兵信息，执行此步骤的地方： site中的募兵，另外在DataMgr中有个更新时间的字段
    /// </summary>
    /// <param name="city"></param>
    /// <param name="num"></param>
    public void setCityRecruitNum(City city, int num)
    {
        // Storing a value restarts the clock, so later reads extrapolate from this value and this
        // second.
        city.recruit = num;
        cityLastRecruitSyncTimeDic[city.uId] = TimeUtils.currentSeconds(false);

    }
    #endregion

    #region 军团数据

    /// <summary>
    /// 处理关系
    /// </summary>
    /// <param name="unionId"></param>
    /// <param name="type"></param>
    public void updateUnionRelation(long unionId, UnionRelationType type)
    {
        // Acts only when both ids are positive. The union is removed from both lists first and
        // then added to the list matching the type, so peace leaves it in neither and repeated
        // calls never duplicate it.
        if (unionId > 0 && user.myUnion.unionId > 0)
        {
            int isHad = user.myUnion.badUnionIdList.IndexOf(unionId);
            if (isHad >= 0)
            {
                user.myUnion.badUnionIdList.RemoveAt(isHad);
            }
            int friendHad = user.myUnion.friendUnionIdList.IndexOf(unionId);
            if (friendHad >= 0)
            {
                user.myUnion.friendUnionIdList.RemoveAt(friendHad);
            }
            //2是友好 1是敌对
            if (type == UnionRelationType.bad)//敌对
            {
                user.myUnion.badUnionIdList.Add(unionId);
            }
            else if (type == UnionRelationType.good)//友好
            {
                user.myUnion.friendUnionIdList.Add(unionId);
            }
        }
    }

    /// <summary>
    /// 刷新占领信息
    /// </summary>
    /// <param name="occupyUnion"></param>
    public void updateOccupyUnion(OccupyUnion occupyUnion)
    {
        //2是友好 1是敌对
        user.occupyUnion = occupyUnion;
    }

    /// <summary>
    /// 是否被占领
    /// </summary>
    /// <returns></returns>
    public bool isOccupied()
    {
        // Occupied means an occupying union with a positive id is set.
        return user.occupyUnion != null && user.occupyUnion.unionId > 0;
    }

    /// <summary>
    /// 是不是友好，敌对
    /// </summary>
    /// <param name="unionId"></param>
    /// <returns></returns>
    public UnionRelationType getUnionRelation(long unionId)
    {
        // bad is checked before good, and a union in neither list is peace; user.myUnion must be
        // set.
        int isHad = user.myUnion.badUnionIdList.IndexOf((long)unionId);
        if (isHad >= 0)
        {
            return UnionRelationType.bad;
        }
        int friendHad = user.myUnion.friendUnionIdList.IndexOf(unionId);
        if (friendHad >= 0)
        {
            return UnionRelationType.good;
        }
        return UnionRelationType.peace;
    }
    /// <summary>
    /// 军团标记
    /// </summary>
    /// <param name="info"></param>
    /// <param name="type"></param>
    public void updateUnionMark(UnionMarkInfo info, DataHandleType type)
    {
        // Requires a union and a mark list. remove deletes every mark at the same star and point,
        // walking backwards so removals do not skip entries. Any other type appends without
        // checking for an existing mark. The mark display at the point is refreshed either way.
        if (user.myUnion.unionId > 0 && user.myUnion.markInfoList != null)
        {
            if (type == DataHandleType.remove)
            {
                for (int i = user.myUnion.markInfoList.Count - 1; i >= 0; i--)
                {
                    UnionMarkInfo item = user.myUnion.markInfoList[i];
                    if (item.starId == info.starId && item.point.x == info.point.x && item.point.y == info.point.y)
                    {
                        user.myUnion.markInfoList.Remove(item);
                    }
                }
            }
            else
            {
                user.myUnion.markInfoList.Add(info);
            }
            RegionMapManager.Singleton.refreshMapMarkByCoord(ToolsEx.pointToVec2(info.point));
        }

    }
    /// <summary>
    /// 获取对应坐标的军团标记
    /// </summary>
    /// <param name="starId"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public UnionMarkInfo getUnionMark(int starId, int x, int y)
    {
        // Returns the first mark at that star and point, or null when there is no union or no
        // list.
        UnionMarkInfo result = null;
        if (user.myUnion.unionId > 0 && user.myUnion.markInfoList != null)
        {
            foreach (var item in user.myUnion.markInfoList)
            {
                if (item.starId == starId && item.point.x == x && item.point.y == y)
                {
                    result = item;
                    break;
                }
            }
        }
        return result;
    }
    public int getUnionMarkCount()
    {
        // Expects markInfoList to be non-null.
        return user.myUnion.markInfoList.Count;
    }
    /// <summary>
    /// 军团数据
    /// </summary>
    /// <param name="unionWar"></param>
    public void updateUnionWar(UnionWarNotice unionWar)
    {
        // declareWar is stored for every notice. The status becomes declaring at declare start and
        // combating at war start, and invalid on declare failure, declare end and war end; other
        // result types leave it unchanged.
        SingletonEx<DataMgr>.Singleton.user.decalreWar = unionWar.declareWar;
        switch (unionWar.resType)
        {
            case UnionWarEnum.DeclareWarStart:
                SingletonEx<DataMgr>.Singleton.user.unionWarStatus = EnumUnionWarStatus.declaring;
                break;
            case UnionWarEnum.DeclareWarFail:
                SingletonEx<DataMgr>.Singleton.user.unionWarStatus = EnumUnionWarStatus.invalid;
                break;
            case UnionWarEnum.DeclareWarEnd:
                SingletonEx<DataMgr>.Singleton.user.unionWarStatus = EnumUnionWarStatus.invalid;
                break;
            case UnionWarEnum.UnionWarStart:
                SingletonEx<DataMgr>.Singleton.user.unionWarStatus = EnumUnionWarStatus.combating;
                break;
            case UnionWarEnum.UnionWarEnd:
                SingletonEx<DataMgr>.Singleton.user.unionWarStatus = EnumUnionWarStatus.invalid;
                break;

        }
    }
    #endregion

    #region 军团邀请的数据
    public Dictionary<long, InviteUnionItemInfo> applyUnionDic;

    /// <summary>
    /// 刷新军团邀请我的数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="type"></param>
    public void updateUnionInfoInviteMe(List<InviteUnionItemInfo> list, DataHandleType type)
    {
        // remove drops entries by unionId; any other type inserts or replaces by unionId.
        if (type == DataHandleType.remove)
        {
            foreach (InviteUnionItemInfo item in list)
            {
                if (applyUnionDic.ContainsKey(item.unionId))
                    applyUnionDic.Remove(item.unionId);
            }
        }
        else
        {
            foreach (InviteUnionItemInfo item in list)
            {
                applyUnionDic[item.unionId] = item;
            }
        }
    }
    /// <summary>
    /// 获得军团列表
    /// </summary>
    /// <returns></returns>
    public List<InviteUnionItemInfo> getUnionInfoInviteMeList()
    {
        // Invitations are returned only while the user is in no union; otherwise the list is
        // empty.
        List<InviteUnionItemInfo> list = new List<InviteUnionItemInfo>();
        if (user.myUnion.unionId <= 0)
        {
            list = new List<InviteUnionItemInfo>(applyUnionDic.Values);
        }
        return list;
    }
    #endregion
    #region 成员邀请军团
    public Dictionary<long, ApplyUserItemInfo> applyUserDic;

    /// <summary>
    /// 刷新军团邀请我的数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="type"></param>
    public void updateUserInfoApplyUnion(List<ApplyUserItemInfo> list, DataHandleType type)
    {
        // Keyed by applicant userId, with the same remove versus upsert split as the invitation
        // list.
        if (type == DataHandleType.remove)
        {
            foreach (ApplyUserItemInfo item in list)
            {
                if (applyUserDic.ContainsKey(item.userId))
                    applyUserDic.Remove(item.userId);
            }
        }
        else
        {
            foreach (ApplyUserItemInfo item in list)
            {
                applyUserDic[item.userId] = item;
            }

        }
    }
    /// <summary>
    /// 获得成员列表
    /// </summary>
    /// <returns></returns>
    public List<ApplyUserItemInfo> getUserInfoApplyUnionList()
    {
        // Applications are returned only while the user belongs to a union.
        List<ApplyUserItemInfo> list = new List<ApplyUserItemInfo>();
        if (user.myUnion.unionId > 0)
        {
            list = new List<ApplyUserItemInfo>(applyUserDic.Values);
        }
        return list;
    }
    #endregion


    /// <summary>
    /// 刷新自动募兵数据
    /// </summary>
    /// <param name="status"></param>
    public void updateFJStatus(AutoFjStatus status)
    {
        // Unpacks the notice into the two-argument overload, which stores both values and raises
        // onAutoFjStatusChanged.
        updateFJStatus(status.isAutoFj, status.autoLev);
    }
    public void updateFJStatus(bool isAuto, int autoLev)
    {
        recruitHeroInfoModel.isAutoFJ = isAuto;
        recruitHeroInfoModel.autoLev = autoLev;
        GlobalED.dispatchEvent(EventId.onAutoFjStatusChanged, null);
    }
    /// <summary>
    /// 刷新募兵数据
    /// </summary>
    /// <param name="list"></param>
    public void updateRecruitInfo(List<RecruitInfo> list)
    {
        // Recruit entries are inserted or replaced by UId.
        foreach (var item in list)
        {
            recruitHeroInfoModel.infoDic[item.UId] = item;
        }
    }
    /// <summary>
    /// 删除募兵数据
    /// </summary>
    /// <param name="list"></param>
    public void delRecruitInfo(List<RecruitInfo> list)
    {
        //需要把募集转换成军团的队伍
        foreach (var item in list)
        {
            if (recruitHeroInfoModel.infoDic.ContainsKey(item.UId))
                recruitHeroInfoModel.infoDic.Remove(item.UId);
        }
    }
    /// <summary>
    /// 通过id得到信息
    /// </summary>
    /// <param name="bagId"></param>
    /// <returns></returns>
    public RecruitInfo getRecruitInfoById(long bagId)
    {
        RecruitInfo info = null;
        if (recruitHeroInfoModel.infoDic.ContainsKey(bagId))
            info = recruitHeroInfoModel.infoDic[bagId];
        return info;
    }

    /// <summary>
    /// 更新税收信息
    /// </summary>
    /// <param name="info"></param>
    public void updateTaxViewInfo(TaxViewInfo info)
    {
        // The tax view on InteriorCtr is refreshed before event 101374 is raised.
        taxViewInfo = info;
        SingletonEx<InteriorCtr>.Singleton.refreshTax();
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101374, null);

    }
    public void updateBuyResNum(int num)
    {
        user.buyResNum = num;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101351, null);
    }
    /// <summary>
    /// 更新前程
    /// </summary>
    /// <param name="endtime"></param>
    public void updateQianchengCdTime(long endtime)
    {
        user.QianchengCdTime = endtime;
    }

    #region 邮件

    public void updateMailInfo(List<MailInfo> mailList)
    {
        // Mail is inserted or replaced by uId.
        foreach (var item in mailList)
        {
            mailInfoDic[item.uId] = item;
        }
    }

    public void removeMailInfo(List<MailInfo> mailList)
    {
        foreach (var item in mailList)
        {
            if (mailInfoDic.ContainsKey(item.uId))
                mailInfoDic.Remove(item.uId);
        }
    }
    /// <summary>
    /// 得到某标签下的邮件信息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<MailInfo> getMailListByType(EnumMailType type)
    {
        // The filtered list is sorted newest first by sortmailInfo.
        List<MailInfo> list = new List<MailInfo>();
        foreach (var item in mailInfoDic.Values)
        {
            if (item.type == type)
            {
                list.Add(item);
            }
        }
        list.Sort(sortmailInfo);
        return list;
    }
    /// <summary>
    /// Descending by mailTime, so later mail sorts first; equal times compare equal.
    /// </summary>
    private int sortmailInfo(MailInfo obj1, MailInfo obj2)
    {
        if (obj1.mailTime < obj2.mailTime)
        {
            return 1;
        }
        else if (obj1.mailTime > obj2.mailTime)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// 得到某id邮件
    /// </summary>
    /// <param name="mailId"></param>
    /// <returns></returns>
    public MailInfo getMailById(long mailId)
    {
        // Scans the values by uId, which finds the same entry as a key lookup since the dictionary
        // is keyed by uId.
        foreach (var item in mailInfoDic.Values)
        {
            if (item.uId == mailId)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 总未读信息
    /// </summary>
    /// <returns></returns>
    public int getUnReadMailCount()
    {
        // A mail counts here when either isRead or isGet is false.
        int count = 0;
        foreach (var item in mailInfoDic.Values)
        {
            if (item.isRead == false || item.isGet == false)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// 得到第一个未读信息的下标数
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public int getUnReadMailIndex(List<MailInfo> list)
    {
        // Returns 0 both when the first mail matches and when none does.
        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            MailInfo mailInfo = list[i];
            if (mailInfo.isRead == false || mailInfo.isGet == false)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// 得到一个未读信息的类型
    /// </summary>
    /// <returns></returns>
    public EnumMailType getUnreadMailType()
    {
        // Sorts a copy newest first and returns the type of the newest mail with isRead or isGet
        // false; receive when there is none.
        EnumMailType type = EnumMailType.receive;
        List<MailInfo> list = new List<MailInfo>(mailInfoDic.Values);
        list.Sort(sortmailInfo);
        foreach (var item in list)
        {
            if (item.isRead == false || item.isGet == false)
            {
                type = item.type;
                break;
            }
        }
        return type;
    }
    #endregion

    //地图标记数据
    #region
    public MapMark getUserMapMarkByCoord(int starId, Vector2 coord)
    {
        // The coordinate is truncated to int before comparing with the mark's position.
        MapMark result = null;
        foreach (MapMark item in mapMarkDic.Values)
        {
            if (item.starId == starId && item.pos.x == (int)coord.x && item.pos.y == (int)coord.y)
            {
                result = item;
                break;
            }
        }
        return result;
    }
    public void updateMapMark(List<MapMark> list, DataHandleType type)
    {
        // remove goes through delMapMark; any other type inserts or replaces by uId and refreshes
        // the mark's tile.
        if (type == DataHandleType.remove)
        {
            delMapMark(list);
        }
        else
        {
            foreach (MapMark item in list)
            {
                mapMarkDic[item.uId] = item;
                RegionMapManager.Singleton.refreshMapMarkByCoord(ToolsEx.pointToVec2(item.pos));

            }
        }
    }
    public void delMapMark(List<MapMark> list)
    {
        foreach (MapMark item in list)
        {
            // Only marks that were present trigger a tile refresh.
            if (mapMarkDic.ContainsKey(item.uId))
            {
                mapMarkDic.Remove(item.uId);
                RegionMapManager.Singleton.refreshMapMarkByCoord(ToolsEx.pointToVec2(item.pos));
            }
        }
    }
    /// <summary>
    /// 得到某类型标记
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<MapMark> getMapMarkByType(MapMarkTypeEnum type)
    {
        List<MapMark> list = new List<MapMark>();
        foreach (var item in mapMarkDic.Values)
        {
            if (item.type == type)
            {
                list.Add(item);
            }
        }
        return list;
    }
    public List<MapMark> getAllMapMark()
    {
        List<MapMark> temp = new List<MapMark>(mapMarkDic.Values);
        return temp;
    }
    #endregion

    #region
    public void updateBlackListDic(List<UserSimpleData> list)
    {
        // Blacklist entries are inserted or replaced by userId.
        foreach (UserSimpleData item in list)
        {
            blackListDic[item.userId] = item;
        }
    }
    public void delBlackListDic(List<UserSimpleData> list)
    {
        foreach (UserSimpleData item in list)
        {
            if (blackListDic.ContainsKey(item.userId))
            {
                blackListDic.Remove(item.userId);
            }
        }
    }
    public List<UserSimpleData> getAllBlackList()
    {
        return new List<UserSimpleData>(blackListDic.Values);
    }
    /// <summary>
    /// 根据玩家ID判定黑名单
    /// </summary>
    /// <returns></returns>
    public bool isInBlackListById(long userId)
    {
        return blackListDic.ContainsKey(userId);
    }
    /// <summary>
    /// 根据玩家名字判定黑名单
    /// </summary>
    /// <returns></returns>
    public bool isInBlackListByName(string userName)
    {
        bool result = false;
        // Exact string comparison over every entry; a name shared by several entries still gives
        // true.
        foreach (UserSimpleData item in blackListDic.Values)
        {
            if (item.userName == userName)
            {
                result = true;
            }
        }
        return result;
    }
    #endregion

    #region 聊天data
    public void updateChatItemDataList(List<ChatItemData> list)
    {
        // Appends without de-duplication or a size bound.
        chatItemDataList.AddRange(list);
    }
    public void DelChatItemDataList(ChannelType type)
    {
        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = chatItemDataList.Count - 1; i >= 0; i--)
        {
            ChatItemData item = chatItemDataList[i];
            if (item.channelType == type)
            {
                chatItemDataList.RemoveAt(i);
            }
        }
    }
    public List<ChatItemData> getChatItemDataListByChannel(ChannelType type, bool isWithOutBlack = false, bool musthasChannel = false)
    {
        List<ChatItemData> list = new List<ChatItemData>();
        // Filters by channel. isWithOutBlack skips blacklisted senders, and musthasChannel skips
        // messages whose channel has no ChannelInfo.
        foreach (var item in chatItemDataList)
        {
            if (item.channelType == type)
            {
                if (isWithOutBlack && isInBlackListById(item.userId))
                {
                    continue;
                }
                if (musthasChannel && !hasChannelInfo(item.channelType))
                {
                    continue;
                }
                list.Add(item);
            }
        }
        return list;
    }
    public List<ChatItemData> getChatItemDataListByNotChannel(ChannelType type, bool isWithOutBlack = false, bool musthasChannel = false)
    {
        List<ChatItemData> list = new List<ChatItemData>();
        // Same filters as getChatItemDataListByChannel, applied to every channel except the given
        // one.
        foreach (var item in chatItemDataList)
        {
            if (item.channelType != type)
            {
                if (isWithOutBlack && isInBlackListById(item.userId))
                {
                    continue;
                }
                if (musthasChannel && !hasChannelInfo(item.channelType))
                {
                    continue;
                }
                list.Add(item);
            }
        }
        return list;
    }

    public void updateChannelInfoDic(List<ChannelInfo> list)
    {
        foreach (var item in list)
        {
            // One ChannelInfo per channel type; a later entry replaces an earlier one.
            channelInfoDic[item.type] = item;
        }
    }
    public void DelChannelInfoDic(ChannelType type)
    {
        if (channelInfoDic.ContainsKey(type))
        {
            channelInfoDic.Remove(type);
        }
    }
    public ChannelInfo getChannelInfoByType(ChannelType type)
    {
        ChannelInfo info = null;
        if (channelInfoDic.ContainsKey(type))
        {
            info = channelInfoDic[type];
        }
        return info;
    }
    public bool hasChannelInfo(ChannelType type)
    {
        ChannelInfo info = getChannelInfoByType(type);
        return (info != null);
    }
    #endregion
    #region 地图随机事件
    public void updateMapRandomEvts(MapRandomEventNotice notice)
    {

        // Only add and remove are handled; any other handle type is ignored.
        if (notice.handleType == DataHandleType.add)
        {
            foreach (var item in notice.list)
            {
                addMapRandomEvt(item);
            }
        }
        else if (notice.handleType == DataHandleType.remove)
        {
            foreach (var item in notice.list)
            {
                removeMapRandomEvt(item);
            }
        }
    }
    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="evt"></param>
    public void addMapRandomEvt(MapRandomEvent evt)
    {
        // Keyed by cId, so a second event with the same cId replaces the first.
        mapRandomEvtDic[evt.cId] = evt;
        RegionMapManager.Singleton.refreshMapRandomEvtByCoord(ToolsEx.pointToVec2(evt.coord));
    }
    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="evt"></param>
    public void removeMapRandomEvt(MapRandomEvent evt)
    {
        if (mapRandomEvtDic.ContainsKey(evt.cId))
        {
            mapRandomEvtDic.Remove(evt.cId);
            RegionMapManager.Singleton.refreshMapRandomEvtByCoord(ToolsEx.pointToVec2(evt.coord));
        }
    }
    /// <summary>
    /// 通过坐标取防卫事件
    /// </summary>
    /// <param name="coord"></param>
    /// <returns></returns>
    public MapRandomEvent getMapRandomEvt(Vector2 coord)
    {
        // Returns the first random event at the coordinate, or null.
        foreach (MapRandomEvent evt in mapRandomEvtDic.Values)
        {
            if (evt.coord.isEqualCoord(coord))
            {
                return evt;
            }
        }
        return null;
    }


    #endregion

    /// <summary>
    /// 更新未读战报的数量
    /// </summary>
    /// <param name="unreadNum"></param>
    public void updateUnreadWarReportNum(int unreadNum)
    {
        unreadWarReport = unreadNum;
    }

    public int unreadWarReport;

    public WarReport latestWarReport;

    void updataSDKMainCityLv(Building mainCityMainBuild = null)
    {
        // With a building, the level is its cId % 100, so 60007 gives 7. Without one the main
        // city's level is used, and nothing is sent if there is no main city.
        if (mainCityMainBuild != null) //主建筑
        {
            int lev = mainCityMainBuild.cId % 100;
            setUserMainCityLvToLocal(user.userId, lev);
        }
        else
        {
            City city = getMainCity();
            if (city != null)
            {
                setUserMainCityLvToLocal(user.userId, city.level);
            }
        }
    }

    public void setUserMainCityLvToLocal(long userId, int lev)
    {
        // The highest level is stored per user under userMainCityLv_ plus the id. During the first
        // entry the level is always sent to the SDK manager; otherwise it is sent only when it
        // rises. The achievement event is sent and the store updated only on a rise: stored 5 and
        // lev 6 sends it, lev 5 again does not.
        string key = "userMainCityLv_" + userId;
        if (isFirstEnter)
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.setLevel(lev);
        }
        if (!LocalPlayerPrefs.HasKey(key) || LocalPlayerPrefs.GetInt(key, -1) < lev)
        {
            if (!isFirstEnter)
            {
                SingletonTemplate<QuickSDKMgr>.Singleton.setLevel(lev);
            }
            LocalPlayerPrefs.SetInt(key, lev);
            SingletonTemplate<QuickSDKMgr>.Singleton.sendLevelAchievedEvent(lev);
        }
    }

    /// <summary>
    /// Decides in setUserMainCityLvToLocal whether the level is sent even when it has not risen.
    /// </summary>
    public bool isFirstEnter = false;
    /// <summary>
    /// 完成新手引导
    /// </summary>
    public void updateSDKGuideFinish(bool isGuideOpen)
    {
        // Fires at most once per user. When the guide is closed, the user id is known, no
        // finishGuide_ key exists and the guide index is below 1000, the current millisecond time
        // is stored and sent.
        if (!isGuideOpen && user.userId > 0)
        {
            string key = "finishGuide_" + user.userId;
            if (!LocalPlayerPrefs.HasKey(key) && SingletonEx<GuideCtr>.Singleton.curIndex < 1000)
            {
                long time = TimeUtils.currentMilliseconds(false);
                LocalPlayerPrefs.SetString(key, time.ToString() + "");
                SingletonTemplate<QuickSDKMgr>.Singleton.sendGuideFinishEvent(time);
            }
        }
    }

    public void updateSDKPrestigeAchieve(int prestige)
    {
        // The first time prestige reaches 200 for a user, the time is stored under
        // prestigeAchieve_ and sent; later calls find the key and do nothing.
        if (prestige >= 200)
        {
            string key = "prestigeAchieve_" + user.userId;
            if (!LocalPlayerPrefs.HasKey(key))
            {
                long time = TimeUtils.currentMilliseconds(false);
                LocalPlayerPrefs.SetString(key, time.ToString());
                SingletonTemplate<QuickSDKMgr>.Singleton.sendPrestigeAchieveEvent(time);
            }
        }
    }

    /// <summary>
    /// 限时活动
    /// </summary>
    public Dictionary<int, Activity> activityDic;
    /// <summary>
    /// Notification settings keyed by table t_title, seeded from the notify table by
    /// updateNotifyList and then overridden by server items.
    /// </summary>
    public Dictionary<int, NotifyModel> pushNotifDic;

    //关卡剧情
    #region 
    public bool hasNewAnnounce = false;
    #endregion
    //官方活动
    /// <summary>
    /// 插入buff信息
    /// </summary>
    public SwitchBuff switchBuff;

    public MallCardInfo mallCardInfo;
}
