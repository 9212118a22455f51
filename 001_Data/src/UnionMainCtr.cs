/*
 * Drives the union main screen: it opens the view, requests union details, and keeps
 * UnionMainModel in step with server replies for union info, donations and the union log. Each
 * reply redraws the view only when its RootObject exists. Opening runs a chain: openUnionMainView
 * stores callbacks and sends ReqUnionInfo, then resUnionInfo stores the details and requests the
 * log for the player's own union. resUnionLog sorts the log, redraws, and only then runs the open
 * callback once. Close callbacks are held separately and each runs once through executeCloseCb.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Message;

//军团界面

public class UnionMainCtr : Controller<UnionMainCtr>
{
    public UnionMainView view;
    UnionMainModel _model;

    public UnionMainCtr() : base() { }

    public override void initService()
    {
        base.initService();

        // Replies update the model even when no view is showing; only the redraw is skipped then.
        addMsgReceiver<Message.ResUnionInfo>(resUnionInfo);
        addMsgReceiver<ResUnionDonate>(resUnionDonate);
        addMsgReceiver<ResUnionLog>(resUnionLog);

        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101344, ChangeRelationshipNotice);
    }

    /// <summary>
    /// Created on first read, and again after null is assigned, so reading Model never yields null.
    /// </summary>
    public UnionMainModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new UnionMainModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    /// <summary>
    /// Holds the callback from closeView, kept apart from the one given to openUnionMainView so
    /// both can run.
    /// </summary>
    private UnityAction onCloseCallBack1;
    /// <summary>
    /// 关闭界面时执行的回调 whenCloseCb （若调用此接口重复传入则执行第二次传入的回调）
    /// </summary>
    /// <param name="whenCloseCb"></param>
    public void closeView(UnityAction whenCloseCb = null)
    {
        if (view != null)
        {
            if (view.RootObject != null)
            {
                onCloseCallBack1 = whenCloseCb;

                view.Back();
            }
        }
    }

    /// <summary>
    /// 返回时执行onCloseCallBack1
    /// </summary>
    public void executeCloseCb() 
    {
        // The open-time close callback runs before the closeView one; each is cleared after
        // running, so a second executeCloseCb call does nothing.
        if (onCloseCallBack != null)
        {
            onCloseCallBack();
            onCloseCallBack = null;
        }

        if (onCloseCallBack1 != null)
        {
            onCloseCallBack1();
            onCloseCallBack1 = null;
        }
    }

    private UnityAction onCloseCallBack;
    /// <summary>
    /// Any earlier open or close callbacks are overwritten, not queued.
    /// </summary>
    public void openUnionMainView(long unionId, UnityAction whenOpenCb = null, UnityAction whenCloseCb = null)
    {
        onOpenCallBack = whenOpenCb;
        onCloseCallBack = whenCloseCb;
        // Closes windows back to RegionMapview before pushing the union view; the callback given
        // to PushView hides the region map.
        SingletonTemplate<UIMgr>.Singleton.CloseToWin<RegionMapview>();
        SingletonTemplate<UIMgr>.Singleton.PushView<UnionMainView>(true,LoadingType.invalid,(view)=>{
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        }, true);
        //请求数据
        SingletonEx<UnionMainCtr>.Singleton.reqUnionInfo(unionId);
    }
    /// <summary>
    /// Runs in resUnionLog, not resUnionInfo, so it waits for the log reply. For a union other than
    /// the player's own, resUnionInfo requests no log, and the callback stays pending until a later
    /// log reply or a new open replaces it.
    /// </summary>
    private UnityAction onOpenCallBack;     
    public void reqUnionInfo(long unionId)
    {
        ReqUnionInfo reqMsg = new ReqUnionInfo();
        reqMsg.unionId = unionId;
        sendMessage(reqMsg);
    }

    /// <summary>
    /// Replaces the whole stored detail. The log is requested only when unionId is positive and
    /// equals the player's own union id, for example viewing union 42 while in union 42.
    /// </summary>
    private void resUnionInfo(RMessage msg)
    {
        ResUnionInfo rMsg = (ResUnionInfo)RMessageExtension.deserialize<ResUnionInfo>(msg);
        //本地保存数据
        Model.unionDetailInfo = rMsg.unionInfo;

        //刷新界面数据
        if (view != null)
        {
            if(view.RootObject != null)
            {
                view.diaplayAllData();
            }
        }
        //若加入军团了，发送请求日志消息
        if (rMsg.unionInfo.unionId >0 && rMsg.unionInfo.unionId == SingletonEx<DataMgr>.Singleton.user.myUnion.unionId)
        {
            reqUnionLog(rMsg.unionInfo.unionId);
        }
    }

    /// <summary>
    /// The H argument is sent as the message's h2 field.
    /// </summary>
    public void reqUnionDonate(int steel, int crystal, int H, int water)
    {
        ReqUnionDonate reqMsg = new ReqUnionDonate();
        reqMsg.steel = steel;
        reqMsg.crystal = crystal;
        reqMsg.h2 = H;
        reqMsg.water = water;
        sendMessage(reqMsg);
    }

    //ResUnionDonate
    private void resUnionDonate(RMessage msg)
    {
        // Only level and exp come from this reply; if no detail is loaded yet, updataUnionLev
        // ignores them but the view is still redrawn.
        ResUnionDonate rMsg = (ResUnionDonate)RMessageExtension.deserialize<ResUnionDonate>(msg);
        //本地保存数据
        Model.updataUnionLev(rMsg.level, rMsg.expTotal);
        //刷新界面数据
        if (view != null)
        {
            if (view.RootObject != null)
            {
                view.diaplayAllData();
            }
        }
    }

    //ResUnionLog
    public void reqUnionLog(long unionId)
    {
        ReqUnionLog reqMsg = new ReqUnionLog();
        reqMsg.unionId = unionId;
        sendMessage(reqMsg);
    }

    private void resUnionLog(RMessage msg)
    {
        ResUnionLog rMsg = (ResUnionLog)RMessageExtension.deserialize<ResUnionLog>(msg);
        //本地保存数据
        Model.logList = rMsg.log;
        // Sorted in place, newest first.
        Model.logList.Sort(SortUnionLogByTime);

        //刷新界面数据
        if (view != null)
        {
            if (view.RootObject != null)
            {
                view.displayLogPanelData();
                view.displayLogInMainPanel();
            }
        }

        if (onOpenCallBack != null)
        {
            onOpenCallBack();
            onOpenCallBack = null;
        }
    }

    /// <summary>
    /// Puts null entries after real ones and orders real entries by descending time. With times 100
    /// and 200, comparing 100 to 200 returns 1, so 200 comes first; equal times return 0.
    /// </summary>
    public int SortUnionLogByTime(UnionLog obj1, UnionLog obj2)
    {
        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        else if (obj1 != null && obj2 == null)
        {
            return -1;
        }
        else if (obj1 == null && obj2 != null)
        {
            return 1;
        }


        //根据时间
        if (obj1.time < obj2.time)
        {
            return 1;
        }
        else if (obj1.time > obj2.time)
        {
            return -1;
        }

        return 0;
    }

    public void reqModifyUnionNotice(string content)
    {
        ReqModifyUnionNotice reqMsg = new ReqModifyUnionNotice();
        reqMsg.notice = content;
        sendMessage(reqMsg);
    }

    public void reqChangeRelationship(long unionId, Message.UnionRelationType type)
    {
        ReqChangeRelationship reqMsg = new ReqChangeRelationship();
        reqMsg.unionId = unionId;
        reqMsg.type = type;
        sendMessage(reqMsg);
    }

    public void ChangeRelationshipNotice(BaseEvent evt)
    {
        long unionId;
        // Event data may be any object, so it is parsed from its string form, and non-numeric data
        // is ignored. The view is redrawn only when the id matches the union on display, for
        // example data 42 with detail unionId 42.
        if (evt != null && evt.Data != null && long.TryParse(evt.Data.ToString(), out unionId))
        {
            if (Model.unionDetailInfo != null && Model.unionDetailInfo.unionId == unionId)
            {
                if (view != null && view.RootObject != null)
                {
                    view.diaplayAllData();
                }
            }
        }
    }
}
