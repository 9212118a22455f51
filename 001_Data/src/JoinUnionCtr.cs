/*
 * Sends union requests to the server and routes its replies for the join-union screen. The lazily
 * built model caches the union list and the opening tab, and the view puts itself in `view` when
 * it loads. reqCreatUnion, reqUserAgreeUnion, reqQuitUnion and reqBreakUnion each store a callback
 * and send a request. The single ResCreatUnion handler runs the success callback when the returned
 * unionId is positive, and the lost-union callback otherwise.
 */
using Message;
using UnityEngine;
using UnityEngine.Events;

public class JoinUnionCtr : Controller<JoinUnionCtr>
{
    public JoinUnionView view;
    private JoinUnionModel _model;
    /// <summary>
    /// Fired by the next ResCreatUnion reply that has a positive unionId, then cleared.
    /// reqCreatUnion and reqUserAgreeUnion share this slot, so whichever was called last wins.
    /// </summary>
    private UnityAction WhenResCreatUnionCallback;
    /// <summary>
    /// Fired by the next ResCreatUnion reply whose unionId is zero or less, then cleared. Set by
    /// reqQuitUnion and reqBreakUnion.
    /// </summary>
    private UnityAction lostUnionCallback;

    public override void initService()
    {
        base.initService();
        // Only this handler runs the two stored callbacks. No other reply here touches them.
        addMsgReceiver<ResCreatUnion>(resCreatUnion);//创建联盟返回
        addMsgReceiver<ResUnionList>(resUnionList);//联盟列表返回
    }
    //model
    public JoinUnionModel Model
    {
        get
        {
            // JoinUnionView.onClose swaps in a new instance. That drops the cached list and the
            // tab and tip settings.
            if (_model == null)
            {
                _model = new JoinUnionModel();
            }
            return _model;
        }
        set { _model = value; }
    }
    //加入联盟界面 <para>int--index</para>
    public void openJoinUnionView(int index = 0, bool isShowTip = true, string openType = "push")
    {
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
        {
            // Values above 2 fall back to 0, the create tab. For example 5 becomes 0 and 1 stays
            // 1. A negative index is passed through unchanged.
            Model.curToIdx = index <= 2 ? index : 0;
            Model.isShowTip = isShowTip;
            // Any openType other than "push" replaces the current view instead of stacking on it.
            if (openType == "push")
            {
                SingletonTemplate<UIMgr>.Singleton.PushView<JoinUnionView>(true, LoadingType.invalid, view =>
                {
                    SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
                });
            }
            else
            {
                SingletonTemplate<UIMgr>.Singleton.ReplaceView<JoinUnionView>(true, LoadingType.invalid, view =>
                {
                    SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
                });
            }
        }
        else
        {
            //已经在联盟中，不能创建联盟
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20019), 2, true);
        }
    }
    //请求创建联盟 <para>UnityAction--返回成功回调方法</para>
    public void reqCreatUnion(string name, UnityAction callback) {
        WhenResCreatUnionCallback = callback;
        var req = new ReqCreatUnion();
        req.name = name;
        sendMessage<ReqCreatUnion>(req);
    }
    //返回创建联盟 <para>null</para>
    private void resCreatUnion(RMessage msg)
    {
        var req = msg.deserialize<ResCreatUnion>();
        // A reply with no myUnion is ignored. Both callbacks stay pending until a later reply.
        if (req.myUnion != null)
        {
            SingletonEx<DataMgr>.Singleton.user.myUnion = req.myUnion;
            // The new myUnion replaces the user's union data before either callback runs, so
            // callbacks see the updated unionId.
            if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
            {
                if (WhenResCreatUnionCallback != null)
                    WhenResCreatUnionCallback();
                WhenResCreatUnionCallback = null;
            }//退出退盟成功
            else
            {
                if (lostUnionCallback != null)
                    lostUnionCallback();
                lostUnionCallback = null;
            }
        }
    }
    #region 联盟列表
    //请求联盟列表
    public void reqUnionList()
    {
        // The server is asked only while the cache is empty. A filled list is never refreshed
        // until onClose resets the model.
        if (Model.unionList == null || Model.unionList.Count == 0)
        {
            var req = new ReqUnionList();
            sendMessage<ReqUnionList>(req);
        }
    }
    //返回联盟列表
    private void resUnionList(RMessage msg)
    {
        var req = msg.deserialize<ResUnionList>();
        Model.unionList = req.unionItemInfoList;
        // The reply can arrive after the view is gone. The list is still cached for the next
        // display.
        if (view != null && view.RootObject != null)
        {
            view.displayUnionList();
        }
    }

    #endregion 联盟列表

    #region 邀请
    //请求加入联盟或者申请联盟(其中一个参数为0) <para>long-- 联盟Id</para> <para>string-- 联盟名字</para>
    public void reqApplyIntoUnion(long unionId = 0, string name = "")
    {
        // Both fields are sent as given. The search button passes unionId 0 with a name.
        var req = new ReqApplyIntoUnion();
        req.unionId = unionId;
        req.name = name;
        sendMessage<ReqApplyIntoUnion>(req);
    }

    //请求同意或拒绝联盟邀请
    public void reqUserAgreeUnion(long unionId, bool isAgee, UnityAction callback = null)
    {
        // Uses the same slot as reqCreatUnion, so a pending create callback is overwritten.
        WhenResCreatUnionCallback = callback;
        var req = new ReqUserAgreeUnion();
        req.unionId = unionId;
        req.isAgree = isAgee;
        sendMessage<ReqUserAgreeUnion>(req);
    }
    #endregion 邀请

    /// <summary>
    /// 关闭界面打开联盟主界面
    /// </summary>
    public void closeViewAndOpenMian()
    {
        // When the view is open, the main view is opened after the pop completes. If the tip panel
        // is showing, onClose only hides it and this callback does not run.
        if (view != null && view.RootObject != null)
        {
            view.onClose(() =>
            {
                isPushUnionMainView();
            });
        }
        else
        {
            isPushUnionMainView();
        }
    }
    //是否打开联盟主界面
    private void isPushUnionMainView()
    {
        // Reads the myUnion that resCreatUnion just stored. Nothing opens unless the user is now
        // in a union.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
        {
            SingletonEx<UnionMainCtr>.Singleton.openUnionMainView(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId);
        }
    }

    /// <summary>
    /// 退出联盟
    /// </summary>
    /// <param name="cb"></param>
    public void reqQuitUnion(UnityAction cb = null)
    {
        // Any earlier quit or break callback is replaced.
        lostUnionCallback = cb;
        var req = new ReqQuitUnion();
        sendMessage<ReqQuitUnion>(req);
    }

    /// <summary>
    /// 解散联盟
    /// </summary>
    /// <param name="cb"></param>
    public void reqBreakUnion(UnityAction cb)
    {
        lostUnionCallback = cb;
        var req = new ReqBreakUnion();
        sendMessage<ReqBreakUnion>(req);
    }
}
