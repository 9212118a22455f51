/*
 * Sends activity requests to the server and passes their results and UI commands on to the
 * activity view. initService registers resUseCDKey for ResUseCDKey replies, so it must run before
 * those replies can be handled. The model is created on first read and is shared with the activity
 * components that read and fill it. Every view call returns early when there is no view or root
 * object, so calling it while the view is closed does nothing.
 */
using UnityEngine;
using Message;
using Data.Containers;
using Data.Beans;
using Data;

public class ActivityCtr : Controller<ActivityCtr>
{
    public ActivityView view;
    private ActivityModel _model;
    public UnityEngine.Events.UnityAction onActivityNoticeCb = null;
    /// <summary>
    /// Created on first read, so a getter never returns null; if null is assigned, the next read
    /// replaces it with a new model.
    /// </summary>
    public ActivityModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new ActivityModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    public override void initService()
    {
        base.initService();
        addMsgReceiver<ResUseCDKey>(resUseCDKey);
    } 

    public void reqUseCDKey(string cdkey)
    {
        ReqUseCDKey req = new ReqUseCDKey();
        req.cdkey = cdkey;
        sendMessage<ReqUseCDKey>(req);
    }

    /// <summary>
    /// A res of 0 shows nothing; any other value is looked up as a language entry and shown as a
    /// notification for 2 seconds.
    /// </summary>
    public void resUseCDKey(RMessage msg)
    {
        var req = msg.deserialize<ResUseCDKey>();
        if (req.res != 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(req.res), 2f, true);
        }
    }


    public void reqGetAward(int activityId, int awardId)
    {
        ReqGetAward req = new ReqGetAward();
        req.activityId = activityId;
        req.awardId = awardId;
        sendMessage<ReqGetAward>(req);
    }

    /// <summary>
    /// Stores cb before sending and replaces any earlier callback, so passing null clears it.
    /// </summary>
    public void reqAcityList(UnityEngine.Events.UnityAction cb = null)
    {
        onActivityNoticeCb = cb;

        ReqAcityList req = new ReqAcityList();
        sendMessage<ReqAcityList>(req);
    }

    public void refreshQiandao()
    {
        if (view == null || view.RootObject == null)
            return;
        view.refreshQiandao();
    }

    public void displayTip()
    {
        if (view == null || view.RootObject == null)
            return;
        view.showTip();
    }

    public void onActivitySelected(Data.Beans.t_activityBean bean)
    {
        if (view == null || view.RootObject == null || bean == null)
            return;

        view.oneActivitySelected(bean.t_id);
    }

    public void closeView()
    {
        if (view == null || view.RootObject == null)
            return;
        view.popUpViewClose();
    }

    public void openActivityView()
    {
        SingletonTemplate<UIMgr>.Singleton.PushView<ActivityView>(true, LoadingType.invalid, null, true);
    }    
}
