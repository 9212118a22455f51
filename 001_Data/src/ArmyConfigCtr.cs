/*
 * Runs the army configuration screen. It filters a city's troops for display, orders hero cards,
 * checks cost and status before a hero is placed, and sends placement requests to the server.
 * Drops arrive as "pos_heroUid" strings through heroConfig or buduiHuhuan, and both end in
 * reqHeroShangzhen. The reply, handled by resHeroShangzhen, updates troops, heroes and armies in
 * DataMgr and then raises a hero-update event. The view field is shared with the card and slot
 * components, and several methods read its buduiHuhuanCellList and curTroopInfo, so the view must
 * be set before they are called.
 */
using System.Collections.Generic;
using Message;

public class ArmyConfigCtr : Controller<ArmyConfigCtr>
{
    public ArmyConfigView view;

    private ArmyConfigModel _model;

    public ArmyConfigModel Model
    {
        // The model is built on first read, so the getter never returns null; assigning null only
        // makes the next read build a fresh model.
        get { if (_model == null) _model = new ArmyConfigModel(); return _model; }
        set { _model = value; }
    }

    public void refreshView()
    {
        // Redraws only when the view exists and its root object is loaded; otherwise the call does
        // nothing.
        if (view != null && view.RootObject != null)
        {
            view.display();
        }
    }

    /// <summary>
    /// Returns the troops that can be shown for configuration, in input order, judged against a cap
    /// taken from the first entry's city and tile type. The cap is the city buff's troopsCount for
    /// ZhuJiDi and FenJiDi, the city level for BingZhan, and 5 otherwise. An empty input gives an
    /// empty list.
    /// </summary>
    public List<TroopItem> filterCityArmy(List<TroopItem> troops)
    {
        List<TroopItem> filterTroops = new List<TroopItem>();
        City city = null;
        int max = 0;//如果能上阵的军队数小于有兵的军队数
        foreach (TroopItem troopItem in troops)
        {
            // The cap is set only from the first item, so the whole list is treated as one city
            // and one tile type.
            if (city == null)
            {
                city = DataMgr.Singleton.getCityById(troopItem.cityId);
                switch (troopItem.type)
                {
                    case TileTypeEnum.ZhuJiDi:
                    case TileTypeEnum.FenJiDi:
                        CityBuff curBuff = DataMgr.Singleton.getCityBuff(troopItem.cityId);
                        max = curBuff.troopsCount;
                        break;
                    case TileTypeEnum.BingZhan:
                        max = city.level;
                        break;
                    default:
                        max = 5;
                        break;
                }
            }

            if (troopItem.army != null)
            {
                // army.uid acts as a zero-based slot: with max 3, armies 0, 1 and 2 pass and army
                // 3 is dropped.
                if (troopItem.army.uid < max)
                {
                    if (troopItem.troop != null)
                    {
                        // A formed troop is kept only while it is in its own city.
                        if (troopItem.troop.curCityId == troopItem.cityId)
                        {
                            filterTroops.Add(troopItem);
                        }
                    }
                    else
                    {
                        // Armies that have no formed troop yet are kept only on ZhuJiDi or FenJiDi
                        // tiles.
                        if (troopItem.type == TileTypeEnum.ZhuJiDi || troopItem.type == TileTypeEnum.FenJiDi)
                        {
                            filterTroops.Add(troopItem);


                        }
                    }
                }
            }
        }
        return filterTroops;
    }

    /// <summary>
    /// Comparison for List.Sort. Non-null entries come first, then heroes in a troop, then higher
    /// rank, exp, cost, cId and uId, each with the larger value first. Example: two heroes both in
    /// troops with ranks 3 and 2 give -1, so the rank 3 hero sorts ahead. It returns 0 only when
    /// every key is equal.
    /// </summary>
    public int SortHeroInfoByStatusAndStar(c_HeroData obj1, c_HeroData obj2)
    {
        int t = 0;
        if (obj1 == null && obj2 == null) return 0;
        if (obj1 != null && obj2 == null) return -1;
        if (obj1 == null && obj2 != null) return 1;
        if (obj1.IsInTroop && !obj2.IsInTroop) return -1;
        if (!obj1.IsInTroop && obj2.IsInTroop) return 1;
        int mil1 = obj1.heroConfig.rank;
        int mil2 = obj2.heroConfig.rank;


        if (mil1 > mil2)
        {
            t = -1;
        }
        else if (mil1 < mil2)
        {
            t = 1;
        }
        else
        {
            if (obj1.heroSD.exp > obj2.heroSD.exp) return -1;
            if (obj1.heroSD.exp < obj2.heroSD.exp) return 1;
            if (obj1.heroConfig.cost > obj2.heroConfig.cost) return -1;
            if (obj1.heroConfig.cost < obj2.heroConfig.cost) return 1;
            if (obj1.heroSD.cId > obj2.heroSD.cId) return -1;
            if (obj1.heroSD.cId < obj2.heroSD.cId) return 1;
            if (obj1.heroSD.uId > obj2.heroSD.uId) return -1;
            if (obj1.heroSD.uId < obj2.heroSD.uId) return 1;
            t = 0;
        }
        return t;
    }


    public override void initService()
    {
        base.initService();
        // Registers the reply handler; without this call resHeroShangzhen never runs.
        addMsgReceiver<ResHeroShangzhen>(this.resHeroShangzhen);
    }

    /// <summary>
    /// Hands the cost check to the view. With no view, it reports no overflow and the drop goes
    /// ahead.
    /// </summary>
    public bool isMorethanCostLimit(long heroId, int pos)
    {
        if (view != null)
        {
            return view.costIsOverflow(heroId, pos);
        }
        return false;
    }

    /// <summary>
    /// Finds the view cell whose troopId matches, then reports whether the hero now in slot pos of
    /// that cell has draft status. The loop stops after the matching cell. It returns false when no
    /// cell matches or the slot is empty.
    /// </summary>
    public bool curHeroIsDraft(long heroId, TroopItem curTroopItem, int pos)
    {
        c_HeroData heroData = DataMgr.Singleton.getHeroData(heroId);
        for (int i = 0; i < SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList.Count; ++i)
        {
            BuduiHuahuanCellComp comp = SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList[i];
            if (comp.curTroopInfo != null)
            {
                if (comp.curTroopInfo.troopId == curTroopItem.troopId)
                {
                    for (int j = 0; j < comp.heroList.Count; ++j)
                    {
                        if (comp.heroList[j].pos == pos)
                        {
                            if (comp.heroList[j].curData != null)
                            {
                                if (comp.heroList[j].curData.heroStatus == HeroStatusType.draft)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Works out the troop's cost as if the hero were placed at pos. It starts from costNum plus
    /// the hero's cost, subtracts the hero being replaced at pos, and also subtracts the hero's own
    /// cost if it is already in this troop. Example: costNum 10, hero cost 4, replaced hero cost 3,
    /// not in the troop gives 11, which is over a city buff cost of 10, so the result is true. It
    /// returns false when no cell matches the troop.
    /// </summary>
    public bool isMorethanCost(long heroId, TroopItem curTroopItem, int pos)
    {
        c_HeroData heroData = DataMgr.Singleton.getHeroData(heroId);
        for (int i = 0; i < SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList.Count; ++i)
        {
            BuduiHuahuanCellComp comp = SingletonEx<ArmyConfigCtr>.Singleton.view.buduiHuhuanCellList[i];
            if (comp.curTroopInfo.troopId == curTroopItem.troopId)
            {
                int count = comp.curTroopInfo.costNum + heroData.heroConfig.cost;
                for (int j = 0; j < comp.heroList.Count; ++j)
                {
                    if (comp.heroList[j].pos == pos)
                    {
                        if (comp.heroList[j].curData != null)
                            count -= comp.heroList[j].curData.heroConfig.cost;
                    }
                }

                foreach (c_HeroData solider in comp.curTroopInfo.heros.Values)
                {
                    if (solider.heroSD.uId == heroData.heroSD.uId)
                    {
                        count -= solider.heroConfig.cost;
                    }
                }

                if (count > DataMgr.Singleton.getCityBuff(comp.curTroopInfo.cityId).cost)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Applies a drop to the troop at Model.CurIndex. posWithId is "squadPos_heroUid", so "3_1001"
    /// means squad 3 and hero 1001. Only ZhuJiDi and FenJiDi tiles accept changes. There, a formed
    /// troop must be in wait, tired, hurt or draft state; otherwise a notice appears and nothing is
    /// sent. A base with no troop yet goes straight to the request.
    /// </summary>
    public void heroConfig(string posWithId, bool flag)
    {
        string[] option = posWithId.split('_');
        // Strings without exactly one underscore are logged and dropped before any parsing.
        if (option == null || option.Length != 2)
        {
            UnityEngine.Debug.LogError("configArmy error posWithId=" + posWithId);
            return;
        }

        // Model.curCityTroops and CurIndex must already be set by the screen.
        TroopItem item = Model.curCityTroops[Model.CurIndex];

        if (item.type == TileTypeEnum.ZhuJiDi || item.type == TileTypeEnum.FenJiDi)
        {
            if (item.troop != null)
            {
                switch (item.getStatus(TroopStatusDisplayType.birthplace))
                {
                    case HeroStatusType.wait:
                    case HeroStatusType.tired:
                    case HeroStatusType.hurt:
                    case HeroStatusType.draft:
                        break;
                    default:
                        //招募中  战斗中  保卫town中  战斗中 探险中 蛰伏中 不可上阵
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20147), 2, true);
                        return;
                }
            }
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20148), 2, true);
            return;
        }
        reqHeroShangzhen(item.cityId, item.army.uid, int.Parse(option[0]), flag, long.Parse(option[1]));
    }

    /// <summary>
    /// Parses the string the same way as heroConfig, but for an explicit army and city, and skips
    /// the tile-type and status checks.
    /// </summary>
    public void buduiHuhuan(string posWithId, bool flag, int armyId, int cityId)
    {
        string[] option = posWithId.split('_');
        if (option == null || option.Length != 2)
        {
            UnityEngine.Debug.LogError("configArmy error posWithId=" + posWithId);
            return;
        }
        reqHeroShangzhen(cityId, armyId, int.Parse(option[0]), flag, long.Parse(option[1]));
    }

    /// <summary>
    /// Sends the placement request; the reply comes back through resHeroShangzhen. heroId is 0 when
    /// the caller leaves it out.
    /// </summary>
    public void reqHeroShangzhen(int cityId, int armyId, int squadId, bool flag, long heroId = 0)
    {
        Message.ReqHeroShangzhen msg = new Message.ReqHeroShangzhen();
        msg.cityId = cityId;
        msg.armyId = armyId;
        msg.squadId = squadId;
        msg.flag = flag;
        msg.heroId = heroId;
        sendMessage(msg);
    }


    /// <summary>
    /// Acts only when res is 0. It applies each non-null list from the reply to DataMgr, then
    /// notifies listeners and the guide. Any other res causes no update and no event.
    /// </summary>
    private void resHeroShangzhen(RMessage msg)
    {
        Message.ResHeroShangzhen revMsg = msg.deserialize<Message.ResHeroShangzhen>();
        if (revMsg.res == 0)
        {
            if (revMsg.troopList != null)
            {
                DataMgr.Singleton.updateTroop(revMsg.troopList);
            }

            if (revMsg.heroList != null)
            {
                DataMgr.Singleton.updateHero(revMsg.heroList);
            }
            if (revMsg.cityArmyList != null && revMsg.cityArmyList.Count > 0)
            {
                // Stale troops are removed before armies are refreshed, because delNotexistTroop
                // compares the reply against the city armies still cached in DataMgr.
                delNotexistTroop(revMsg.cityArmyList);
                foreach (Message.CityArmy cityArmy in revMsg.cityArmyList)
                {
                    DataMgr.Singleton.updataArmy(cityArmy.cityId, cityArmy.armyList);
                }
            }

            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(GlobalEDEventType.heroUpdata, null);
            SingletonEx<GuideCtr>.Singleton.dispatchWithGuideEventId(GuideEventId.OnPetShangZhen);//出阵完成
        }
    }

    /// <summary>
    /// For each reply army whose troopid is -1, looks up the cached army with the same uid that
    /// still has a troop, and removes that troop. It returns after the first removal, so at most
    /// one troop is removed per reply.
    /// </summary>
    private void delNotexistTroop(List<CityArmy> cityArmyList)
    {
        if (cityArmyList != null && cityArmyList.Count > 0)
        {
            foreach (CityArmy city in cityArmyList)
            {
                if (city.armyList != null && city.armyList.Count > 0)
                {
                    City curCity = DataMgr.Singleton.getCityById(city.cityId);
                    foreach (Army army in city.armyList)
                    {
                        if (army.troopid == -1)
                        {
                            foreach (Army tempArmy in curCity.armyList)
                            {
                                if (tempArmy.uid == army.uid && tempArmy.troopid != -1)
                                {
                                    SingletonEx<DataMgr>.Singleton.removeTroop(tempArmy.troopid);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forwards a click on an empty card to the view, but only while the view is open.
    /// </summary>
    public void onNullArmyClick()
    {
        if (view != null && view.RootObject != null)
        {
            view.UseClickPeizhi();
        }
    }


    /// <summary>
    /// Passes recruit counts to the view's number animation; nothing happens if the view is closed.
    /// </summary>
    public void ShowDaiBingNumAni(List<Message.RecruitSoldierInfo> list)
    {
        if (view != null && view.RootObject != null)
        {
            view.ShowDaiBingNumAni(list);
        }
    }
}
