/*
 * Controller for the union relationship list. initService registers handlers for the union-by-name
 * response, the relationship list response and event 101344. The list response stores the data in
 * the model, and every handler refreshes the view only while it is open. openOtherUnionmain chains
 * callbacks to close this view and the union main view before opening another union's main view.
 * When that view closes, the player's own union main view and this list are reopened.
 */
using Data;
using Message;
using UnityEngine.Events;

public class UnionWaijiaoCtr : Controller<UnionWaijiaoCtr>
{
    public UnionWaijiaoView view;

    private UnionWaijiaoModel _model = null;

    public UnionWaijiaoCtr()
    {
    }

    public override void initService()
    {
        base.initService();
        addMsgReceiver<ResUnionWithName>(resUnionWithName);

        addMsgReceiver<ResRelationshipList>(resRelationshipList);

        // Event 101344 redraws the list from the model's current data without sending a new
        // request.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101344, ChangeRelationshipNotice);
    }

    /// <summary>
    /// The model is created on first read. Assigning null makes the next read create a fresh one.
    /// </summary>
    public UnionWaijiaoModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new UnionWaijiaoModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void reqUnionWithName(string unionName)
    {
        ReqUnionWithName msg = new ReqUnionWithName();
        msg.unionName = unionName;
        this.sendMessage(msg);
    }

    public void resUnionWithName(RMessage msg)
    {
        ResUnionWithName message = msg.deserialize<ResUnionWithName>();

        // If the view is not open, the response is dropped.
        if (view != null && view.RootObject != null)
        {
            view.resUnionIdWithName(message.unionId);
        }
    }

    public void reqRelationshipList(long unionId = 0)
    {
        ReqRelationshipList req = new ReqRelationshipList();
        // An id of 0 means the player's own union, so reqRelationshipList() with no argument asks
        // for myUnion's relationships.
        if (unionId == 0)
        {
            unionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
        }
        req.unionId = unionId;

        sendMessage(req);
    }

    public void resRelationshipList(RMessage msg)
    {
        ResRelationshipList infoData = msg.deserialize<ResRelationshipList>();

        //更新外交数据
        Model.infoList = infoData.infoList;
        if (view != null && view.RootObject != null)
        {
            view.displayWaijiaoList();
        }
    }
    public void ChangeRelationshipNotice(BaseEvent evt)
    {
        if (view != null && view.RootObject != null)
        {
            view.displayWaijiaoList();
        }
    }

    /*
     * 关闭外交界面,带回调函数
     */
    public void closeView(UnityAction cb = null)
    {
        // When the view is not open, cb is never passed on and so never called.
        if (view != null && view.RootObject != null)
        {
            view.CloseCallback = cb;
            view.Back();
        }
    }

    public void openOtherUnionmain(long otherUnnionId)
    {
        // Ids of 0 or below do nothing.
        if (otherUnnionId > 0)
        {
            // The nesting fixes the order: this view closes first, then the union main view, and
            // only then does the other union's view open with onCloseOtherUnionMainCb as its close
            // callback.
            closeView(() =>
            {
                SingletonEx<UnionMainCtr>.Singleton.closeView(() =>
                {
                    SingletonEx<UnionMainCtr>.Singleton.openUnionMainView(otherUnnionId, null, onCloseOtherUnionMainCb);
                });
            });
        }
        
    }

    public void onCloseOtherUnionMainCb()
    {
        // The player's own union main view is reopened only if the player belongs to a union.
        if(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
        {
            SingletonEx<UnionMainCtr>.Singleton.openUnionMainView(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId, onOpenUnionMainCb, null);
        }
    }

    public void onOpenUnionMainCb()
    {
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)
        {
            // The request goes out before the view is pushed, and resRelationshipList refreshes
            // the list once the view is open.
            reqRelationshipList();
            SingletonTemplate<UIMgr>.Singleton.PushView<UnionWaijiaoView>(true, LoadingType.invalid, (view) =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
            }, true);
        }
    }
}
