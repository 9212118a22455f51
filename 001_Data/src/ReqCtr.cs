/*
 * Sends requests to the server that several screens share, and handles some of the replies.
 * initService registers one handler per reply type. Each handler deserialises the RMessage with
 * protobuf-net and writes the result into another controller's model, or refreshes or opens its
 * view. Each request method fills a request object from its arguments and hands it to sendMessage.
 * Only some requests have a matching reply handler in this class.
 */
using System.Collections.Generic;
using Message;

/// <summary>
/// 通用请求: 各界面共用的服务器请求, 以及这些请求的回应
/// </summary>
public class ReqCtr : Controller<ReqCtr>
{
    public override void initService()
    {
        base.initService();
        addMsgReceiver<ResPersonalDes>(resPersonalDes);
        addMsgReceiver<ResResourceBonus>(resResourceBonus);
        addMsgReceiver<ResRank>(resRank);
        addMsgReceiver<ResCheckChronicle>(resCheckChronicle);
        // resShuhui is registered for OccupyUnionNotice, so it runs every time that notice
        // arrives.
        addMsgReceiver<OccupyUnionNotice>(resShuhui);
    }

    #region 个人信息
    public void reqPersonalDes(string des)
    {
        ReqPersonalDes req = new ReqPersonalDes();
        req.des = des;
        sendMessage(req);
    }

    void resPersonalDes(RMessage msg)
    {
        ResPersonalDes res = msg.deserialize<ResPersonalDes>();
        // When result is false, the stored description is left unchanged and PersonalInfoCtr is
        // not told of success.
        if (res.result)
        {
            SingletonEx<DataMgr>.Singleton.user.personalDes = res.des;
            SingletonEx<PersonalInfoCtr>.Singleton.onModifySuc();
        }
    }

    public void reqResourceBonus(long userId)
    {
        ReqResourceBonus req = new ReqResourceBonus();
        req.userId = userId;
        sendMessage(req);
    }

    void resResourceBonus(RMessage msg)
    {
        ResResourceBonus res = msg.deserialize<ResResourceBonus>();
        // The whole reply goes to the personal info panel without checking any result.
        SingletonEx<PersonalInfoCtr>.Singleton.refreshResPanel(res);
    }
    #endregion

    #region 排行
    public void reqRank()
    {
        sendMessage(new ReqRank());
    }

    void resRank(RMessage msg)
    {
        ResRank res = msg.deserialize<ResRank>();
        // The model is set before the event fires, so listeners that read RankCtr.Model see the
        // new data.
        SingletonEx<RankCtr>.Singleton.Model.rankInfo = res;
        GlobalED.dispatchEvent(EventId.onRankNotice, res);
    }
    #endregion

    #region 编年史
    public void reqCheckChronicle()
    {
        sendMessage(new ReqCheckChronicle());
    }

    public void reqGetChronicleReward(int cId)
    {
        ReqGetChronicleReward req = new ReqGetChronicleReward();
        req.cId = cId;
        sendMessage(req);
    }

    public void reqRefreshOnTimeOver(int cId)
    {
        ReqRefreshOnTimeOver req = new ReqRefreshOnTimeOver();
        req.cId = cId;
        sendMessage(req);
    }

    void resCheckChronicle(RMessage msg)
    {
        ResCheckChronicle res = msg.deserialize<ResCheckChronicle>();
        ChronicleCtr chronicleCtr = SingletonEx<ChronicleCtr>.Singleton;
        chronicleCtr.Model.res = res;
        // If the chronicle view is open, it is refreshed in place; otherwise the reply opens it
        // from the main interface, so reqCheckChronicle also opens the panel.
        if (chronicleCtr.view != null && chronicleCtr.view.RootObject != null)
        {
            chronicleCtr.refreshView();
        }
        else
        {
            SingletonEx<MainInterfaceCtr>.Singleton.openChroin();
        }
    }
    #endregion

    #region 技能
    public void reqDeleteSkill(int skillId)
    {
        ReqDeleteSkill req = new ReqDeleteSkill();
        req.skillId = skillId;
        sendMessage(req);
    }

    public void reqResearchSkill(int skillId, List<long> heroIdList)
    {
        ReqResearchSkill req = new ReqResearchSkill();
        req.skillId = skillId;
        // heroIdList must not be null, because AddRange throws on null.
        req.heroIdList.AddRange(heroIdList);
        sendMessage(req);
    }

    public void reqDecomposeSkill(long heroId)
    {
        ReqDecomposeSkill req = new ReqDecomposeSkill();
        req.heroId = heroId;
        sendMessage(req);
    }

    public void reqHandleHeroSkill(long heroId, int skillPos, DataHandleType type)
    {
        ReqHandleHeroSkill req = new ReqHandleHeroSkill();
        req.heroId = heroId;
        req.skillPos = skillPos;
        req.type = type;
        sendMessage(req);
    }

    public void reqStudyHeroSkill(long heroId, int skillPos, int skillId)
    {
        ReqStudyHeroSkill req = new ReqStudyHeroSkill();
        req.heroId = heroId;
        req.skillPos = skillPos;
        req.skillId = skillId;
        sendMessage(req);
    }
    #endregion

    #region 英雄
    public void reqBreakHeroForExp(List<long> heroIdList, EnumPayType type)
    {
        ReqBreakHeroForExp req = new ReqBreakHeroForExp();
        req.heroIdList.AddRange(heroIdList);
        req.type = type;
        sendMessage(req);
    }
    #endregion

    #region 联盟
    public void reqDeclareWar(long unionId)
    {
        ReqDeclareWar req = new ReqDeclareWar();
        req.unionId = unionId;
        sendMessage(req);
    }
    #endregion

    #region 资源赎回
    public void reqShuhui(EnumShuhuiType type, List<ExchangeData> dataList)
    {
        ReqShuhui req = new ReqShuhui();
        // The enum is sent as its int value.
        req.type = (int)type;
        req.dataList.AddRange(dataList);
        sendMessage(req);
    }

    // the answer to reqShuhui: the main city is no longer occupied
    void resShuhui(RMessage msg)
    {
        OccupyUnionNotice res = msg.deserialize<OccupyUnionNotice>();
        // A missing occupying union, or a union id of zero or less, is treated as unoccupied and
        // refreshes the Shuhui view in BuildingInterfaceCtr; any other notice changes nothing
        // here.
        if (res.occupyUnion == null || res.occupyUnion.unionId <= 0)
        {
            SingletonEx<BuildingInterfaceCtr>.Singleton.refreshShuhui();
        }
    }
    #endregion

    #region 任务
    public void reqGetTaskReward(int taskId)
    {
        ReqGetTaskReward req = new ReqGetTaskReward();
        req.taskId = taskId;
        sendMessage(req);
    }
    #endregion
}
