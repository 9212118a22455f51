/*
 * Turns server push messages into client state changes. initService binds each listed message type
 * to a handler. Every handler first deserializes the RMessage into its type. Most handlers then
 * write the payload into the DataMgr singleton and, where shown, dispatch a GlobalED event
 * afterwards so listeners read data that is already updated. Many of them branch on
 * DataHandleType: remove deletes entries, and every other type goes through the update path. A few
 * handlers only show text, play a sound or forward the notice on an event without storing it.
 */
using System.Collections.Generic;
using ProtoBuf;
using Message;

/// <summary>
/// Keeps no fields of its own. All state it touches lives in DataMgr, the other controllers and the
/// managers it calls.
/// </summary>
public class ServerNotifyMgr : Controller<ServerNotifyMgr>
{

    public ServerNotifyMgr()
    {
    }
    /// <summary>
    /// Each addMsgReceiver call ties one message type to one handler. Some names differ between
    /// type and handler: CommonNotice goes to errorNotice and MallCardNotice to mallCardInfoNotice.
    /// Types with Res or Req prefixes are handled the same way as the notices. A handler is only
    /// called for a message whose type was registered here.
    /// </summary>
    public override void initService()
    {
        base.initService();
        addMsgReceiver<Message.MarchEventNotice>(marchEventNotice);
        addMsgReceiver<Message.HeroDataNotice>(heroDataNotice);
        addMsgReceiver<Message.TroopDataNotice>(troopDataNotice);
        addMsgReceiver<Message.MapBuildNotice>(mapBuildNotice);
        addMsgReceiver<Message.CityBuildTechNotice>(cityBuildTechNotice);
        addMsgReceiver<Message.DraftNotice>(draftNotice);
        addMsgReceiver<Message.CommonNotice>(errorNotice);
        addMsgReceiver<Message.CompleteNotice>(completeNotice);
        addMsgReceiver<Message.resourseNotice>(resourceNotice);
        addMsgReceiver<Message.ResCityBuff>(cityBuffNotice);
        addMsgReceiver<Message.CityChangeNotice>(cityInfoChange);
        addMsgReceiver<Message.ResSyncData>(resSyncData);
        addMsgReceiver<Message.ResRoleBuff>(resRoleBuff);
        addMsgReceiver<Message.SwitchBuffNotice>(switchBuffNotice);
        addMsgReceiver<Message.SkillNotice>(skillNotice);

        addMsgReceiver<Message.tiledChangeNotice>(tiledChangeNotice);
        addMsgReceiver<Message.MapTiledNotice>(mapTiledNotice);
        addMsgReceiver<Message.BasicRoleDataNotice>(basicRoleDataNotice);
        addMsgReceiver<Message.OccupyUnionNotice>(occupyUnionNotice);
        addMsgReceiver<Message.UnionRelationNotice>(unionRelationNotice);
        addMsgReceiver<Message.UnionMarkNotice>(unionMarkNotice);
        addMsgReceiver<Message.SoldierEventNotice>(soldierEventNotice);
        addMsgReceiver<Message.UnionWarNotice>(unionWarNotice);
        addMsgReceiver<Message.TaxNotice>(taxNotice);
        addMsgReceiver<Message.RecruitInfoNotice>(recruitInfoNotice);
        addMsgReceiver<Message.AutoFjStatusNotice>(autoFjStatusNotice);
        addMsgReceiver<Message.BuyResourceNotice>(buyResourceNotice);
        addMsgReceiver<Message.QianChengCDTimeNotice>(qianChengCDTimeNotice);
        addMsgReceiver<Message.TaskNotice>(taskNotice);
        addMsgReceiver<Message.MailNotice>(mailNotice);
        addMsgReceiver<Message.RewardNotice>(rewardNotice);
        addMsgReceiver<Message.MapMarkNotice>(mapMarkNotice);
        addMsgReceiver<Message.BlackListNotice>(blackListNotice);
        addMsgReceiver<Message.ChatDataNotice>(chatDataNotice);
        addMsgReceiver<Message.ChannelInfoNotice>(channelInfoNotice);
        addMsgReceiver<Message.GeneralNotice>(generalNotice);
        addMsgReceiver<Message.MapRandomEventNotice>(mapRandomEventNotice);
        addMsgReceiver<Message.NotifyWarReportInfo>(notifyWarReportInfo);
        addMsgReceiver<Message.UnionInviteMeNotice>(unionInviteMeNotice);
        addMsgReceiver<Message.ApplyUserNotice>(applyUserNotice);
        addMsgReceiver<Message.ChronicleVariableNotice>(chronicleVariableNotice);
        addMsgReceiver<Message.RewardCountNotice>(rewardCountNotice);
        addMsgReceiver<Message.AnnouncementNotice>(announcementNotice);
        addMsgReceiver<Message.ReqSendMarquee>(reqSendMarquee);
        addMsgReceiver<Message.AcityListNotice>(acityListNotice);
        addMsgReceiver<Message.NotifyWarInMap>(notifyWarInMap);
        addMsgReceiver<Message.ResBreakHeroForExp>(resBreakHeroForExp);
        addMsgReceiver<Message.ResSetPushNotif>(resSetPushNotif);
        addMsgReceiver<Message.NotifyGetMapCity>(notifyGetMapCity);
        addMsgReceiver<Message.ResRecruitSoldier>(resRecruitSoldier);
        addMsgReceiver<Message.MallCardNotice>(mallCardInfoNotice);
        addMsgReceiver<Message.SoldierNotice>(soldierNotice);
        addMsgReceiver<Message.SoldierBuffNotice>(soldierBuffNotice);
        addMsgReceiver<Message.OccupyTileNotice>(occupyTileNotice);
        addMsgReceiver<Message.NPCCityBelongNotice>(npcCityBelongNotice);
    }
    #region 收到推送通知设置
    /// <summary>
    /// Acts only when res is 0. Otherwise nothing is stored and SettingCtr is not told.
    /// </summary>
    void resSetPushNotif(RMessage msg)
    {
        Message.ResSetPushNotif notice = msg.deserialize<Message.ResSetPushNotif>();
        if (notice.res == 0)
        {
            foreach (var item in notice.pushNotifList)
            {
                // The current entry is read only to carry its t_id into the replacement, so the
                // cId is expected to be in pushNotifDic already. A new NotifyModel takes the old
                // one's place instead of the old one being edited.
                var beforeModel = DataMgr.Singleton.pushNotifDic[item.cId];
                var newModel = new NotifyModel();
                newModel.cId = item.cId;
                newModel.t_id = beforeModel.t_id;
                newModel.isOpen = item.isOpen;
                DataMgr.Singleton.pushNotifDic[item.cId] = newModel;
            }
            // Runs after the loop, so SettingCtr works from a dictionary that already holds the
            // new isOpen values.
            SingletonEx<SettingCtr>.Singleton.updatePushNotify(notice.pushNotifList);
        }
    }
    #endregion
    /// <summary>
    /// Applies activity list changes keyed by activityId. add and modify both overwrite entries and
    /// raise updateActiveNotice with no payload. remove raises removeActive with the removed list.
    /// Any other type changes nothing and raises no event.
    /// </summary>
    void acityListNotice(RMessage msg)
    {
        // The pending one-shot callback runs before the message is even deserialized. It is then
        // cleared, so a later notice does not run it a second time.
        if (SingletonEx<ActivityCtr>.Singleton.onActivityNoticeCb != null)
        {
            SingletonEx<ActivityCtr>.Singleton.onActivityNoticeCb();
            SingletonEx<ActivityCtr>.Singleton.onActivityNoticeCb = null;
        }
        Message.AcityListNotice notice = msg.deserialize<Message.AcityListNotice>();
        if (notice.type == Message.DataHandleType.add)
        {
            for (int i = 0; i < notice.activityList.Count; i++)
            {
                Message.Activity data = notice.activityList[i];
                DataMgr.Singleton.activityDic[data.activityId] = data;
            }
            GlobalED.Singleton.ED.dispatchEvent((int)Controller.AciveEventID.updateActiveNotice, null);
        }
        else if (notice.type == Message.DataHandleType.remove)
        {
            for (int i = 0; i < notice.activityList.Count; i++)
            {
                Message.Activity data = notice.activityList[i];
                // The ContainsKey guard skips ids the client never stored instead of treating them
                // as an error.
                if (DataMgr.Singleton.activityDic.ContainsKey(data.activityId))
                {
                    DataMgr.Singleton.activityDic.Remove(data.activityId);
                }
            }
            GlobalED.Singleton.ED.dispatchEvent((int)Controller.AciveEventID.removeActive, notice.activityList);
        }
        else if (notice.type == Message.DataHandleType.modify)
        {
            for (int i = 0; i < notice.activityList.Count; i++)
            {
                Message.Activity data = notice.activityList[i];
                DataMgr.Singleton.activityDic[data.activityId] = data;
            }
            GlobalED.Singleton.ED.dispatchEvent((int)Controller.AciveEventID.updateActiveNotice, null);
        }

    }
    /// <summary>
    /// The text is converted first, but only the Marquee type is shown. Notices of any other type
    /// are dropped.
    /// </summary>
    void generalNotice(RMessage msg)
    {
        Message.GeneralNotice notice = msg.deserialize<Message.GeneralNotice>();
        string content = notice.word.getServerToClientStr();
        if (notice.type == Message.NoticeType.Marquee)//滚字幕
        {
            SingletonEx<CommonCtr>.Singleton.showRollNotifier(content);
        }
    }
    void reqSendMarquee(RMessage msg)
    {
        Message.ReqSendMarquee notice = msg.deserialize<Message.ReqSendMarquee>();
        string content = notice.content;
        // An empty or null marquee text shows nothing.
        if(content.isNullOrEmpty() == false)
        {
            SingletonEx<CommonCtr>.Singleton.showRollNotifier(content);
        }
    }
    /// <summary>
    /// Stores nothing and forwards the whole response on the event, so the listeners take what they
    /// need from it.
    /// </summary>
    void resBreakHeroForExp(RMessage msg)
    {
        Message.ResBreakHeroForExp notice = msg.deserialize<Message.ResBreakHeroForExp>();
        GlobalED.dispatchEvent(EventId.onBreakHeroForExpSuccess, notice);
    }
    void errorNotice(RMessage msg)
    {
        Message.CommonNotice notice = msg.deserialize<Message.CommonNotice>();
        // The text comes from the language table through languageId. It is shown with the same
        // AddNotify arguments that completeNotice uses.
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(notice.languageId), 2f, true);
    }
    /// <summary>
    /// Joins the localized text of each language entry into one notification. An entry with
    /// parameters fills the template's placeholders. Example: entries "A" and a template "{0} done"
    /// with para ["X"] give "AX done".
    /// </summary>
    void completeNotice(RMessage msg)
    {
        Message.CompleteNotice notice = msg.deserialize<Message.CompleteNotice>();
        string content = string.Empty;
        for (int i = 0; i < notice.language.Count; i++)
        {
            var language = notice.language[i];
            if (content.isNullOrEmpty() == false)
            {
                content += string.Empty;
            }
            if (language.para.Count > 0)
            {
                // The parameter list is turned into an array so that string.Format spreads the
                // values over {0}, {1} and so on. A List passed as is would count as a single
                // argument.
                string[] para = language.para.ToArray();
                content += string.Format(BeanFactory.getLanguageContent(language.languageId), para);
            }
            else
            {
                content += BeanFactory.getLanguageContent(language.languageId);
            }
        }
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(content, 2f, true);
    }
    void taskNotice(RMessage msg)//任务推送
    {
        Message.TaskNotice notice = msg.deserialize<Message.TaskNotice>();
        // Only remove deletes tasks. add, modify or any other type goes to updateTaskList.
        if(notice.type == Message.DataHandleType.remove) //删除任务列表中的某一些
        {
            DataMgr.Singleton.removeTaskList(notice.TaskList);
        }
        else
        {
            DataMgr.Singleton.updateTaskList(notice.TaskList);
        }
    }
    #region 远征
    void marchEventNotice(RMessage msg)
    {
        Message.MarchEventNotice notice = msg.deserialize<Message.MarchEventNotice>();
        // The whole event list goes to DataMgr, which decides how to apply it.
        DataMgr.Singleton.handleRecieveMarchEvent(notice.eventList);
    }
    #endregion
    #region 军队
    void troopDataNotice(RMessage msg)
    {
        Message.TroopDataNotice notice = msg.deserialize<Message.TroopDataNotice>();
        // The notice carries one troop. Removal needs only its uId.
        if (notice.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.removeTroop(notice.troop.uId);
        }
        else
        {
            // updateTroop takes a list, so the single troop is wrapped in a one-element list.
            DataMgr.Singleton.updateTroop(new List<Message.Troop>() { notice.troop });
        }
    }
    #endregion
    #region 英雄
    void heroDataNotice(RMessage msg)
    {
        Message.HeroDataNotice noitce = msg.deserialize<Message.HeroDataNotice>();
        // The same hero payload is passed to the remove and update calls.
        if (noitce.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.removeHeros(noitce.hero);
        }
        else
        {
            DataMgr.Singleton.updateHero(noitce.hero);
        }
    }
    #endregion
    #region 市政厅信息变化
    void tiledChangeNotice(RMessage msg)
    {
        Message.tiledChangeNotice movenotice = msg.deserialize<Message.tiledChangeNotice>();
        // The whole notice is handed to updateLand rather than one field.
        DataMgr.Singleton.updateLand(movenotice);
    }
    void mapTiledNotice(RMessage msg)
    {
        Message.MapTiledNotice notice = msg.deserialize<Message.MapTiledNotice>();
        DataMgr.Singleton.updateMap(notice.tiledInfoList);
    }
    void cityInfoChange(RMessage msg)
    {
        Message.CityChangeNotice notice = msg.deserialize<Message.CityChangeNotice>();
        // Logs every city change at error level, whatever its type.
        UnityEngine.Debug.LogError("cityInfoChange"+ notice.cityId);
        if (notice.type == Message.DataHandleType.remove)
        {
            // Removal takes an array and the update below takes a list, so the single City is
            // wrapped in a different container in each branch.
            DataMgr.Singleton.deleteCityInfo(new Message.City[] { notice.City });
        }
        else
        {
            DataMgr.Singleton.updateCityInfo(new List<Message.City>() { notice.City });
            // Only the update path raises onUpdateYaosaiTroop. Removing a city raises no event
            // here.
            GlobalED.dispatchEvent(EventId.onUpdateYaosaiTroop, null);
        }

    }
    #endregion
    #region 建造
    //建造基础建筑
    void mapBuildNotice(RMessage msg)
    {
        Message.MapBuildNotice notice = msg.deserialize<Message.MapBuildNotice>();
        // The event list is passed through unchanged. Nothing is dispatched here.
        DataMgr.Singleton.updateMapBuildEvent(notice.eventList);
    }
    //建造城池科技天赋
    void cityBuildTechNotice(RMessage msg)
    {
        Message.CityBuildTechNotice notice = msg.deserialize<Message.CityBuildTechNotice>();
        DataMgr.Singleton.updataCityBuildEvent(notice.eventList);
    }
    #endregion
    #region 城池Buff,角色Buff变化
    void cityBuffNotice(RMessage msg)
    {
        Message.ResCityBuff notice = msg.deserialize<Message.ResCityBuff>();
        // cityBuff is removed or updated as a whole. There is no per-entry handling here.
        if (notice.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.removeCityBuff(notice.cityBuff);
        }
        else
        {
            DataMgr.Singleton.updateCityBuff(notice.cityBuff);
        }
    }
    void resRoleBuff(RMessage msg)
    {
        Message.ResRoleBuff notice = msg.deserialize<Message.ResRoleBuff>();
        // Role buffs have no remove branch. Every notice is applied as an update.
        DataMgr.Singleton.updateRoleBuff(notice.roleBuff);
    }
    void switchBuffNotice(RMessage msg)
    {
        Message.SwitchBuffNotice notice = msg.deserialize<Message.SwitchBuffNotice>();
        // Replaces the stored switchBuff wholesale with the server's value.
        DataMgr.Singleton.switchBuff = notice.switchBuff;
    }
    #endregion
    //玩家角色数据
    void basicRoleDataNotice(RMessage msg)
    {
        Message.BasicRoleDataNotice notice = msg.deserialize<Message.BasicRoleDataNotice>();
        DataMgr.Singleton.updateRoleData(notice);
        // Raised after updateRoleData, so listeners see the new role data.
        GlobalED.dispatchEvent(EventId.onRoleDataUpdate, null);
    }
    #region 征兵
    /// <summary>
    /// 兵役推送
    /// </summary>
    /// <param name="msg"></param>
    void draftNotice(RMessage msg)
    {
        Message.DraftNotice notice = msg.deserialize<Message.DraftNotice>();
        // The draft events go straight to DataMgr with no event raised here.
        DataMgr.Singleton.updataDraftEvent(notice.eventList);
    }
    #endregion
    #region 资源
    /// <summary>
    /// 资源变化推送
    /// </summary>
    /// <param name="msg"></param>
    void resourceNotice(RMessage msg)
    {
        Message.resourseNotice notice = msg.deserialize<Message.resourseNotice>();
        // The whole notice is passed on, so DataMgr reads whichever resource fields it needs.
        DataMgr.Singleton.updateResource(notice);
    }
    /// <summary>
    /// 定期推送游戏当前相关数据
    /// </summary>
    /// <param name="msg"></param>
    void resSyncData(RMessage msg)
    {
        Message.ResSyncData notice = msg.deserialize<Message.ResSyncData>();
        // A curTime of 0 or less leaves the client's server time as it is, so an unset value
        // cannot reset the clock.
        if(notice.curTime > 0)
        {
            TimeUtils.setServerTime(notice.curTime);
        }
        foreach (var item in notice.recruitList)
        {
            // Recruit counts are applied only to cities the client already knows. Unknown cityIds
            // are skipped.
            var city = SingletonEx<DataMgr>.Singleton.getCityById(item.cityId);
            if(city != null)
            {
                SingletonEx<DataMgr>.Singleton.setCityRecruitNum(city,item.recruit);
            }
        }
        // These four resources are overwritten with the pushed values, not added to.
        SingletonEx<DataMgr>.Singleton.user.steel = notice.steel;
        SingletonEx<DataMgr>.Singleton.user.H = notice.H;
        SingletonEx<DataMgr>.Singleton.user.water = notice.water;
        SingletonEx<DataMgr>.Singleton.user.crystal = notice.crystal;

        // prestige is read, changed and assigned back, so the new value reaches user.prestige even
        // if VLimit is a value type. Its other fields stay as they were, and only value takes the
        // pushed leadership.
        Message.VLimit prestige = SingletonEx<DataMgr>.Singleton.user.prestige;
        prestige.value = notice.leadership;
        SingletonEx<DataMgr>.Singleton.user.prestige = prestige;
        // A single refresh event is sent after all the fields above are written.
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.updateResource, null);
    }
    #endregion
    #region 技能
    void skillNotice(RMessage msg)
    {
        Message.SkillNotice notice = msg.deserialize<Message.SkillNotice>();
        // Skills follow the same split as the other handlers: remove deletes, and any other type
        // updates.
        if (notice.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.removeSkillInfo(notice.skill);
        }
        else
        {
            DataMgr.Singleton.updateSkillInfo(notice.skill);
        }
    }
    #endregion

    #region 城池、占领区、泰拉
    void unionRelationNotice(RMessage msg)
    {
        Message.UnionRelationNotice notice = msg.deserialize<Message.UnionRelationNotice>();
        // The relation type is passed to DataMgr, and the event carries the unionId so that
        // listeners can tell which union changed.
        DataMgr.Singleton.updateUnionRelation(notice.unionId, notice.type);
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.updateUnionRelation, notice.unionId);
    }

    void occupyUnionNotice(RMessage msg)
    {
        Message.OccupyUnionNotice notice = msg.deserialize<Message.OccupyUnionNotice>();
        DataMgr.Singleton.updateOccupyUnion(notice.occupyUnion);
        // The redeem deadline is stored on the user next to the occupying union, before the
        // refresh event is raised.
        DataMgr.Singleton.user.redeemDeadline = notice.redeemDeadline;
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.updateTiltanRF, null);
    }
    #endregion
    #region 联盟相关

    void unionMarkNotice(RMessage msg)
    {
        Message.UnionMarkNotice notice = msg.deserialize<Message.UnionMarkNotice>();
        // The type goes to DataMgr, which applies it, instead of being split here.
        DataMgr.Singleton.updateUnionMark(notice.info, notice.type);
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.UNION_MARK_NOTICE, null);
    }
    void unionWarNotice(RMessage msg)
    {
        Message.UnionWarNotice notice = msg.deserialize<Message.UnionWarNotice>();
        // The war data is stored, listeners are told, and the region map is redrawn, in that
        // order, so the redraw reads the new data.
        DataMgr.Singleton.updateUnionWar(notice);
        GlobalED.dispatchEvent(EventId.onUnionWarNotice, null);
        RegionMapManager.Singleton.refreshView();
        UnityEngine.Debug.LogError("re:" + notice.resType);
    }
    void unionInviteMeNotice(RMessage msg)
    {
        Message.UnionInviteMeNotice notice = msg.deserialize<Message.UnionInviteMeNotice>();
        // The invite list and its type go to DataMgr, then the invite UI is told to refresh.
        DataMgr.Singleton.updateUnionInfoInviteMe(notice.unionList, notice.type);
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.uiRefreshInviteMeUnion, null);
    }
    void applyUserNotice(RMessage msg)
    {
        Message.ApplyUserNotice notice = msg.deserialize<Message.ApplyUserNotice>();
        // Applicant entries are applied by type, then the validation UI is told to refresh.
        DataMgr.Singleton.updateUserInfoApplyUnion(notice.userItemList, notice.type);
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.uiRefreshValidateInfo, null);
    }
    #endregion

    void soldierEventNotice(RMessage msg)
    {
        Message.SoldierEventNotice notice = msg.deserialize<Message.SoldierEventNotice>();
        // The soldier event list is applied as is.
        DataMgr.Singleton.updataSoldierEvent(notice.eventList);
    }
    public void soldierNotice(RMessage msg)
    {
        Message.SoldierNotice notice = msg.deserialize<Message.SoldierNotice>();
        // The single SoldierData is wrapped in a list for updateSoldierData.
        DataMgr.Singleton.updateSoldierData(new List<Message.SoldierData>() { notice.soldier });
        // The event carries soldierType, so listeners can refresh only the type that changed.
        GlobalED.Singleton.ED.dispatchEvent((int)Controller.CommonEventID.uiRefreshSoldierInfo, notice.soldier.soldierType);
    }
    public void soldierBuffNotice(RMessage msg)
    {
        Message.SoldierBuffNotice notice = msg.deserialize<Message.SoldierBuffNotice>();
        // Soldier buffs are stored with no event raised here.
        DataMgr.Singleton.updateSoldierBuff(notice.soldierBuff);
    }
    public void occupyTileNotice(RMessage msg)
    {
        Message.OccupyTileNotice notice = msg.deserialize<Message.OccupyTileNotice>();
        // Nothing is stored. The whole notice is forwarded to listeners.
        GlobalED.dispatchEvent(EventId.OnOccupyTile, notice);
    }
    public void npcCityBelongNotice(RMessage msg)
    {
        Message.NPCCityBelongNotice notice = msg.deserialize<Message.NPCCityBelongNotice>();
        // NPC city ownership goes straight to DataMgr.
        DataMgr.Singleton.updateNpcInfo(notice.NPCBelongInfo);
    }
    #region 税收
    void taxNotice(RMessage msg)
    {
        Message.TaxNotice notice = msg.deserialize<Message.TaxNotice>();
        // Only taxViewInfo is taken from the notice.
        DataMgr.Singleton.updateTaxViewInfo(notice.taxViewInfo);
    }
    #endregion
    #region 商用宣传车信息
    void recruitInfoNotice(RMessage msg)
    {
        Message.RecruitInfoNotice notice = msg.deserialize<Message.RecruitInfoNotice>();
        // Both branches end with the same list-changed event, so the UI refreshes after a removal
        // and after an update.
        if (notice.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.delRecruitInfo(notice.recruitInfo);
        }
        else
        {
            DataMgr.Singleton.updateRecruitInfo(notice.recruitInfo);
        }
        GlobalED.dispatchEvent(EventId.onRecruitInfoListChanged, null);
    }
    #endregion
    #region 挂机状态修改
    void autoFjStatusNotice(RMessage msg)
    {
        Message.AutoFjStatusNotice notice = msg.deserialize<Message.AutoFjStatusNotice>();
        // The status value is passed on as is.
        DataMgr.Singleton.updateFJStatus(notice.autoFjStatus);
    }
    #endregion
    #region 购买资源次数推送
    void buyResourceNotice(RMessage msg)
    {
        Message.BuyResourceNotice notice = msg.deserialize<Message.BuyResourceNotice>();
        // Stores the purchase count sent by the server.
        DataMgr.Singleton.updateBuyResNum(notice.num);
    }
    #endregion
    #region 迁城cd结束推送
    void qianChengCDTimeNotice(RMessage msg)
    {
        Message.QianChengCDTimeNotice notice = msg.deserialize<Message.QianChengCDTimeNotice>();
        // Stores the end time of the city-move cooldown as sent.
        DataMgr.Singleton.updateQianchengCdTime(notice.endTime);
    }
    #endregion
    #region
    /// <summary>
    /// remove deletes the listed mails, and any other type updates them. Example: an add with two
    /// mails updates both, raises mailRefresh with the first mail's uId, then raises mailNotice
    /// with the first mail's type. A remove of one mail raises only mailNotice.
    /// </summary>
    void mailNotice(RMessage notice)
    {
        Message.MailNotice not = notice.deserialize<Message.MailNotice>();

        if (not.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.removeMailInfo(not.mailInfoList);
        }
        else
        {
            DataMgr.Singleton.updateMailInfo(not.mailInfoList);

            // mailRefresh is raised only for new mail and only when there is at least one, since
            // it reads the first entry.
            if (not.type == Message.DataHandleType.add && not.mailInfoList.Count > 0)
            {
                GlobalED.dispatchEvent((int)Controller.CommonEventID.mailRefresh, not.mailInfoList[0].uId);
            }
        }
        // The count check keeps the first-entry read from failing on an empty list. Only the first
        // mail's type is passed on.
        if (not.mailInfoList.Count > 0)
            GlobalED.dispatchEvent((int)Controller.CommonEventID.mailNotice, not.mailInfoList[0].type);
    }
    #endregion
    #region 奖励通知
    void rewardNotice(RMessage msg)
    {
        Message.RewardNotice notice = msg.deserialize<Message.RewardNotice>();
        // Rewards are shown as tips and not stored here.
        SingletonEx<CommonCtr>.Singleton.showAwardTipsView(notice.awardList);
    }
    #endregion
    #region 限时卡通知
    void mallCardInfoNotice(RMessage msg)
    {
        Message.MallCardNotice notice = msg.deserialize<Message.MallCardNotice>();
        // The card info is replaced wholesale before listeners are told.
        DataMgr.Singleton.mallCardInfo = notice.info;
        GlobalED.dispatchEvent(EventId.onMallCarkInfoUpdate, null);
    }
    #endregion

    void mapMarkNotice(RMessage msg)
    {
        Message.MapMarkNotice notice = msg.deserialize<Message.MapMarkNotice>();
        // The type is passed to DataMgr and also placed on the event, so listeners know what kind
        // of change took place.
        DataMgr.Singleton.updateMapMark(notice.markList, notice.type);
        GlobalED.dispatchEvent(EventId.onMapMarkChanged, notice.type);
    }
    void blackListNotice(RMessage msg)
    {
        Message.BlackListNotice notice = msg.deserialize<Message.BlackListNotice>();
        if (notice.type == Message.DataHandleType.remove)
        {
            DataMgr.Singleton.delBlackListDic(notice.blackList);
        }
        else
        {
            DataMgr.Singleton.updateBlackListDic(notice.blackList);
        }
        // An empty blacklist changes nothing visible, so no event is raised for it.
        if (notice.blackList.Count > 0)
        {
            GlobalED.dispatchEvent(EventId.onBlackListChanged, null);
        }
    }
    #region 聊天接口
    void chatDataNotice(RMessage msg)
    {
        Message.ChatDataNotice notice = msg.deserialize<Message.ChatDataNotice>();
        // Removal notices and empty lists are ignored. Only the first item goes out on the event,
        // while the whole list is stored.
        if (notice.list.Count > 0 && notice.type != Message.DataHandleType.remove)
        {
            SingletonEx<DataMgr>.Singleton.updateChatItemDataList(notice.list);
            GlobalED.dispatchEvent(EventId.Chat_ReceiveNotice, notice.list[0]);
        }
    }

    /// <summary>
    /// Only the first entry's type is used for a removal, and both that channel's info and its chat
    /// items are deleted. Updates store the whole list. In both cases Chat_ChannelNotice comes last
    /// and carries the first entry. After a removal it follows Chat_ChannelRemoved.
    /// </summary>
    void channelInfoNotice(RMessage msg)
    {
        Message.ChannelInfoNotice notice = msg.deserialize<Message.ChannelInfoNotice>();
        if (notice.list.Count > 0)
        {
            if (notice.type == Message.DataHandleType.remove)
            {
                SingletonEx<DataMgr>.Singleton.DelChannelInfoDic(notice.list[0].type);
                SingletonEx<DataMgr>.Singleton.DelChatItemDataList(notice.list[0].type);
                GlobalED.dispatchEvent(EventId.Chat_ChannelRemoved, notice.list[0].type);
            }
            else
            {
                SingletonEx<DataMgr>.Singleton.updateChannelInfoDic(notice.list);
            }
            GlobalED.dispatchEvent(EventId.Chat_ChannelNotice, notice.list[0]);
        }
    }
    #endregion

    void mapRandomEventNotice(RMessage msg)
    {
        Message.MapRandomEventNotice notice = msg.deserialize<Message.MapRandomEventNotice>();
        // The whole random-event notice is handed to DataMgr.
        DataMgr.Singleton.updateMapRandomEvts(notice);
    }

    void notifyWarReportInfo(RMessage msg)
    {
        Message.NotifyWarReportInfo notice = msg.deserialize<Message.NotifyWarReportInfo>();
        // The unread count and the latest report are stored before the event. The report may be
        // null, which the guide check below allows for.
        DataMgr.Singleton.updateUnreadWarReportNum(notice.count);
        DataMgr.Singleton.latestWarReport = notice.warReport;
        GlobalED.dispatchEvent(EventId.updateUnreadWarReportNum, notice.count);

        if (notice.warReport != null && SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            // The guide moves on only when a report arrived while the guide is open and its index
            // is one of these three values. All three pass the same step key.
            if (SingletonEx<GuideCtr>.Singleton.curIndex == 23 || SingletonEx<GuideCtr>.Singleton.curIndex == 46 || SingletonEx<GuideCtr>.Singleton.curIndex == 86)
            {
                SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("23");
            }
        }
    }

    void chronicleVariableNotice(RMessage msg)
    {
        Message.ChronicleVariableNotice notice = msg.deserialize<Message.ChronicleVariableNotice>();
        // The chronicle variable is stored as sent.
        DataMgr.Singleton.updateChronicleVariable(notice.variable);
    }

    void rewardCountNotice(RMessage msg)
    {
        Message.RewardCountNotice notice = msg.deserialize<Message.RewardCountNotice>();
        // The chronicle reward count is stored as sent.
        DataMgr.Singleton.updateChronicleRewardCount(notice.rewardCount);
    }

    void announcementNotice(RMessage msg)
    {
        // The announcement content is not read. Only a flag is set and listeners are told that
        // something new exists.
        Message.AnnouncementNotice notice = msg.deserialize<Message.AnnouncementNotice>();
        DataMgr.Singleton.hasNewAnnounce = true;
        GlobalED.dispatchEvent(EventId.newAnnounceNotcie, null);
    }

    void notifyWarInMap(RMessage msg)
    {
        Message.NotifyWarInMap notice = msg.deserialize<Message.NotifyWarInMap>();
        // Battle updates go to MarchBattleMgr, not DataMgr.
        SingletonTemplate<MarchBattleMgr>.Singleton.update(notice);
    }

    void notifyGetMapCity(RMessage msg)
    {
        Message.NotifyGetMapCity notice = msg.deserialize<Message.NotifyGetMapCity>();
        // The sound plays only when the city was taken by the player's own union. Other unions'
        // captures pass silently.
        if(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId == notice.unionId)
        {
            AudioAssetManager.Singleton.PlaySoundById(23, AudioAssetManager.SingleUIMusicEnumType.getTKYS);
        }
    }

    void resRecruitSoldier(RMessage msg)
    {
        Message.ResRecruitSoldier notice = msg.deserialize<Message.ResRecruitSoldier>();
        // On success with res 0, each part is applied only if present: the city's remaining
        // reserve when the city is known, the troop when it is not null, and the heroes when they
        // are not null. Any other res only logs an error.
        if(notice.res == 0)
        {
            var city = SingletonEx<DataMgr>.Singleton.getCityById(notice.cityId);
            if (city != null)
            {
                SingletonEx<DataMgr>.Singleton.setCityRecruitNum(city, notice.reserveRemain);
            }
            if (notice.troop != null)
            {
                DataMgr.Singleton.updateTroop(new List<Message.Troop>() { notice.troop });
            }            
            if(notice.heros != null)
            {
                SingletonEx<DataMgr>.Singleton.updateHero(notice.heros);
            }            
        }
        else
        {
            Debuger.Err("征兵失败");
        }
    }
}
