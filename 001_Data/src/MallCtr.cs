/*
 * Runs the store's purchase flow between the server, the QuickSDK layer and MallView. showMallView
 * asks the server for the product list; resProductList stores it in Model and asks the SDK for its
 * inventory. The UpdateGameStore event then stores the inventory and either refreshes the open
 * MallView or pushes a new one. Purchases go through reqPayItem, a successful ResPayItem reply is
 * handed to the SDK's doPay as an order, and a successful BuyResultNotice reloads the list while
 * the view is open. Gift bags and pocket cards are checked locally before any pay request.
 */
using UnityEngine;
using Message;
using System.Collections.Generic;

public class MallCtr : Controller<MallCtr> {

    public MallView view;
    private MallModel _model = null;
    public override void initService()
    {
        base.initService();
        // The handlers are registered once here, and the rest of the flow depends on them.
        GlobalED.addListener(EventId.UpdateGameStore,reciveSDKInventory);
        this.addMsgReceiver<Message.ResProductList>(resProductList);
        this.addMsgReceiver<Message.ResPayItem>(resPayItem);
        this.addMsgReceiver<Message.ResDeliverGoodsFB>(resDeliverGoodsFB);
        this.addMsgReceiver<Message.BuyResultNotice>(buyResultNotice);
    }
    public MallModel Model
    {
        get
        {
            if (this._model == null)
            {
                this._model = new MallModel();
            }
            return this._model;
        }
        set { this._model = value; }
    }

    #region 逻辑
    public void showMallView()
    {
        reqProductList();
    }
    
    public void reciveSDKInventory(BaseEvent evt)
    {
        //刷新商城界面
        //此处设置为当向sdk商城查询商品回调的时候即可刷新显示
        if (evt.Data == null || (evt.Data is List<string>)==false)
        {
            return;
        }
        Model.SDKInventoryList = evt.Data as List<string>;

        // A non-null RootObject means the view is already loaded, so it is refreshed in place
        // instead of being pushed a second time.
        if (view != null && view.RootObject != null)
        {
            view.disPlayContent();
        }
        else
        {
            UIMgr.Singleton.PushView<MallView>(true);
        }

    }


    #endregion

    #region 计费点相关
    /// <summary>
    /// 请求计费点
    /// </summary>
    public void reqProductList()
    {
        var msg = new Message.ReqProductList(); 
        sendMessage(msg);
    }
    /// <summary>
    /// 请求计费点结果
    /// </summary>
    public void resProductList(RMessage msg)
    {
        var reply = ((RMessage)msg).deserialize<Message.ResProductList>();
        // A nonzero result drops the reply, so the inventory query is never made and the view does
        // not open.
        if (reply.res != 0)
        {
            return;
        }

        Model.setServerProdcutList(reply);

        //此方法不会阻塞
        SingletonTemplate<QuickSDKMgr>.Singleton.getInventory();
    }
    
    /// <summary>
    /// 请求支付
    /// </summary>
    public void reqPayItem(string productId, int type = 1, long gId = 0, int gType = 0)
    {
        // buySP uses the defaults (type 1, zero gift id and gift type), while buyLB passes type 2
        // with the gift's gId and gType.
        var msg = new Message.ReqPayItem();
        msg.productId = productId;
        msg.platformId = SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType();

        msg.type = type;
        msg.gid = gId;
        msg.gType = gType;

        msg.serverIp = ConnectManager.Singleton.getServerIP();
        sendMessage(msg);
    }
    /// <summary>
    /// 请求支付结果
    /// </summary>
    public void resPayItem(RMessage msg)
    {
        var reply = ((RMessage)msg).deserialize<Message.ResPayItem>();
        if (reply.res == 0)
        {
            // The order for the SDK takes the goods id, the extra parameters and the order id,
            // converted to a string, from the server reply.
            OrderInfo oi = new OrderInfo();
            oi.goodsID = reply.productId;
            oi.extrasParams = reply.extInfo;
            oi.cpOrderID = reply.orderId.ToString();
            SingletonTemplate<QuickSDKMgr>.Singleton.doPay(oi);
        }
        else
        {
            // The nonzero result code is passed straight to AddNotify as the id of the message to
            // show.
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(
                reply.res, 2, true);
        }
    }

    /// <summary>
    /// 通知facebook 支付结果
    /// </summary>
    public void reqNoticeFaceBookPayResult(string result)
    {
        var msg = new Message.ReqDeliverGoodsFB();
        msg.result = result;
        sendMessage(msg);
    }
    /// <summary>
    /// 通知支付结果
    /// </summary>
    public void resDeliverGoodsFB(RMessage msg)
    {
        var reply = ((RMessage)msg).deserialize<Message.ResDeliverGoodsFB>();
    }

    public void buyResultNotice(RMessage msg)
    {
        //通知支付结果
        var reply = ((RMessage)msg).deserialize<Message.BuyResultNotice>();
        // The list is reloaded only when the purchase succeeded and the store view is open.
        if (reply.res == 0 && view != null && view.RootObject != null)
        {
            reqProductList();
        }
    }
    #endregion

    #region 礼包相关
    public List<string> getLbData()
    {
        List<string> list = new List<string>();
        System.Random r = new System.Random();
        // Next(0, 10) returns 0 to 9, so the list holds between zero and nine generated strings.
        int index = r.Next(0,10);

        Debug.LogError("随机了==="+ index);

        for (int i = 0; i < index; i++)
        {
            list.Add("这是一个礼包+" + i);
        }

        return list;
    }
    public void LbTogClick(int index)
    {
        if (view != null && view.RootObject != null)
        {
            view.changePage(index);
        }
    }
    /// <summary>
    /// 是否礼包已经卖光
    /// </summary>
    public bool isSoldOutLB(GiftInfoModel info)
    {
        // A payLimit or remainCount of -1 means no limit. For example, payLimit 3 with payCount 3
        // leaves 0, so the gift counts as sold out.
        if (info.info.payLimit == -1 || info.info.payLimit - info.info.payCount > 0)
        {
            if (info.info.remainCount == -1 || info.info.remainCount > 0)
            {
                return false;
            }
        }


        return true;
    }
    /// <summary>
    /// 购买随身卡
    /// </summary>
    /// <param name="info"></param>
    public void buySP(ProductInfoModel info)
    {
        // A nonzero status blocks the purchase and shows notice 12640006.
        if (info.info.status != 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(
                12640006, 2, true);
            return;
        }
        if (info.bean.type == 2)
        {
            // For type 2 the check adds firstgift on the first purchase and nextgift after that.
            // For example, diamond 100 with firstgift 50 and payCount 0 checks 150.
            if (ToolsEx.isCanBuyToken(info.bean.diamond + (info.info.payCount > 0 ? info.bean.nextgift : info.bean.firstgift)) == false)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(
                    12640004, 2, true);
                return;
            }
        }

        reqPayItem(info.info.productId);
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    public void buyLB(GiftInfoModel info)
    {
        // The pay request is sent only from the callback and only when every prop can be received;
        // a false result sends nothing here.
        if (!isSoldOutLB(info))
        {
            //查看所有道具是否都能领取
            AwardTipsComp.canGetProps(info.info.propList,
                (bool canBuy)=>
                    {
                        if (canBuy)
                        {
                            reqPayItem(info.info.productId, 2, info.info.gId, info.info.gType);
                        }
                    }
            );



        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(
                12640003, 2, true);
        }
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="info"></param>
    public void showLbDetai(GiftInfoModel info)
    {
        // The detail panel opens only while the store view is loaded.
        if (view != null && view.RootObject != null)
        {
            view.showLBDetail(info);
        }
    }
    #endregion

}
