/*
 * Controller for the popup showing another player's power details, and the sender of the appoint,
 * abdicate and blacklist requests made from it. openPowerDetailView records how the popup was
 * opened and sends ReqPowerDetail. resPowerDetail stores the returned info on the shared model and
 * pushes PowerDetailView only when no live view exists. That view assigns itself to the view field
 * when it loads, and a blacklist-changed event redraws it while it is open.
 */
using Message;

/// <summary>
/// 玩家势力详情
/// </summary>
public class PowerDetailCtr : Controller<PowerDetailCtr>
{
    public PowerDetailView view;
    PowerDetailModel _model;


    public override void initService()
    {
        base.initService();
        addMsgReceiver<ResPowerDetail>(resPowerDetail);
        GlobalED.addListener(EventId.onBlackListChanged, blackChanged);
    }

    /// <summary>
    /// Created on first read. The view replaces it with a fresh model when it closes, so each
    /// opening starts from default state.
    /// </summary>
    public PowerDetailModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new PowerDetailModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void closeView(UnityEngine.Events.UnityAction action=null)
    {
        if (view != null && view.RootObject != null)
        {
            view.CloseCurView(action);
        }
    }

    public void openUnionView(long unionId)
    {
        if (unionId > 0)
        {
            SingletonEx<UnionMainCtr>.Singleton.openUnionMainView(unionId);
        }
    }

    /// <summary>
    /// 打开玩家势力详情
    /// </summary>
    public void openPowerDetailView(long userId, PowerDetailModel.OpenType type = PowerDetailModel.OpenType.inWorld)
    {

        // Opening one's own id does nothing: no request is sent and no popup appears.
        if (SingletonEx<DataMgr>.Singleton.user.userId == userId) //自己
        {
            return;
        }
        else
        {
            Model.openType = type;
            reqPowerDetail(userId);
        }
    }

    #region request
    void reqPowerDetail(long userId)
    {
        ReqPowerDetail msg = new ReqPowerDetail();
        msg.userId = userId;
        sendMessage(msg);
    }

    /// <summary>
    /// 官衔card 详情
    /// </summary>
    /// <param name="msg"></param>
    void resPowerDetail(RMessage msg)
    {
        ResPowerDetail res = msg.deserialize<ResPowerDetail>();
        Model.info = res.info;
        // Both checks keep a second copy from being pushed while one is already shown.
        if (view == null || view.RootObject == null)
        {
          
            UIMgr.Singleton.PushView<PowerDetailView>();
        }
    }

    //任命
    public void reqAppoint(long userId, UnionJobType type)
    {
        ReqAppoint msg = new ReqAppoint();
        msg.userId = userId;
        msg.job = type;
        sendMessage(msg);


        // The popup closes right after sending, without waiting for the server's reply.
        if(view!=null&&view.RootObject!=null)
        view.CloseCurView();
    }

    //禅让事情 
    public void reqAbdicate(long userId, bool isCancel)
    {
        ReqAbdicate msg = new ReqAbdicate();
        msg.userId = userId;
        msg.isCancel = isCancel;
        sendMessage(msg);
    }

    public void reqBlackList(long userid, Message.DataHandleType type)
    {

        ReqBlackList msg = new ReqBlackList();
        msg.userId = userid;
        msg.type = type;
       
        sendMessage(msg);
    }

    void blackChanged(BaseEvent evt = null)
    {
        if (view != null && view.RootObject != null)
        {
            view.displayDetailData();
        }
    }

    #endregion
}
