/*
 * Connects the interior screen to the network and to global events. It sends the tax, exchange and
 * city requests, and it routes the matching server replies and the occupyUnionNotice event into
 * the registered view. The view assigns itself to the view field when it loads and clears it on
 * destroy. Every callback therefore checks for a live view first and drops the update when there
 * is none.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;

public class InteriorCtr : Controller<InteriorCtr> 
{
    public InteriorView view;

    public override void initService()
    {
        base.initService();
        addMsgReceiver<Message.ResExchange>(resExchange);
        addMsgReceiver<Message.ResQianCheng>(resQianCheng);
        GlobalED.addListener(EventId.occupyUnionNotice, refreshQainchengMainView);
    }
    #region 网络请求
    public void reqTax()
    {
        Message.ReqTax reqMsg = new Message.ReqTax();
        sendMessage(reqMsg);
    }

    public void refreshTax()
    {
        if (view != null)
        {
            view.refreshTaxPanel();
        }
    }

    public void reqExchange(Message.EnumResourceType resType, List<Message.ExchangeData> exchangeList)
    {
        Message.ReqExchange reqMsg = new Message.ReqExchange();

        reqMsg.type = resType;

        // The list is cleared before copying, so the request holds exactly the entries passed in,
        // in their order.
        reqMsg.dataList.Clear();
        reqMsg.dataList.AddRange(exchangeList);

        sendMessage(reqMsg);
    }

    public void resExchange(RMessage msg)
    {
        Message.ResExchange resMsg = msg.deserialize<Message.ResExchange>();

        // A reply that fails to deserialize leaves the panel as it was.
        if (resMsg == null)
            return;
        if (view != null)
        {
            view.refreshHeishiPanel();
        }
    }
    #endregion

    public void changeSliderValue(int idx, float sliderValue)
    {
        if (view != null)
        {
            view.sliderValueChange(idx ,sliderValue);
        }
    }

    #region 迁城
    public void qianchengCitySelect(int cityId)
    {
        // RootObject is also checked, so clicks that arrive after the view's object is gone are
        // ignored.
        if (view != null && view.RootObject != null)
        {
            view.fenchengcellClikc(cityId);
        }
    }

    public void reqQianCheng(int cityId)
    {
        Message.ReqQianCheng reqMsg = new Message.ReqQianCheng();
        reqMsg.cityId = cityId;
        sendMessage(reqMsg);
    }

    void resQianCheng(RMessage msg)
    {
        Message.ResQianCheng resMsg = msg.deserialize<Message.ResQianCheng>();
         
        // A res of 0 counts as success and runs the view's success path. Any other value is only
        // logged.
        if(resMsg.res == 0)
        { 
            if (view != null && view.RootObject != null)
            {
                view.qianchengSuccess();
            }
        }
        else
        {
            Debug.LogError("迁城失败  res=" + resMsg.res);
        }
    }

    void refreshQainchengMainView(BaseEvent evt = null)
    {
        if (view != null && view.RootObject != null)
        {
            view.refreshQianchengmain();
        }
    }

    #endregion
}
