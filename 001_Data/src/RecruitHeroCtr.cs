/*
 * Controller for the recruit screen. It sends the page-check, recruit, reqSetFJSatus, break and
 * custom-recruit requests, and routes global events and server replies to the RecruitHeroView in
 * view. Each handler that touches the view first checks that view and its RootObject exist, so
 * anything arriving while the screen is closed does not reach it. initService registers the
 * listeners and reply receivers, so it must run before any of them can fire. A break request keeps
 * its ids in _FjHeroIdList until the result event, which passes them to the view on success and
 * then clears them.
 */
using System;
using Message;
using System.Collections.Generic;
using Data.Beans;
using System.Timers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RecruitHeroCtr : Controller<RecruitHeroCtr>
{
    public RecruitHeroView view;
    /// <summary>
    /// Holds the ids from the last break request until onBreakHeroForExpRes; a second request made
    /// before the reply overwrites them.
    /// </summary>
    List<long> _FjHeroIdList;

    public RecruitHeroCtr()
        : base()
    {
    }

    //仅在游戏启动调用一次
    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.onUpdateRes, onfreshMoneyAndSkillNum);//主界面资源更新事件
        GlobalED.addListener(EventId.onRoleDataUpdate, onfreshMoneyAndSkillNum);//主界面资源更新事件
        GlobalED.addListener(EventId.onRecruitInfoListChanged, onfreshBagsInfo);//卡包更新事件
        GlobalED.addListener(EventId.onAutoFjStatusChanged, onfreshFJStatus);//自动分解状态更新事件
        GlobalED.addListener(EventId.onBreakHeroForExpSuccess, onBreakHeroForExpRes);//卡牌分解事件
        GlobalED.addListener(EventId.onRefreshRecruitView, refreshRecruiteView);//刷新招募界面事件
        this.addMsgReceiver<Message.ResRecruitHeroNew>(resRecruitHeroNew);// 协议返回监听
        this.addMsgReceiver<Message.ResCustomRecruitHero>(resCustomRecruitHero);// 协议返回监听
    }

    public void refreshRecruiteView(BaseEvent evt)
    {
        if (view != null && view.RootObject != null)
        {
            view.refreshRecruitHeros();
        }
    }
    public void showChoukaScene()
    {
        if (view != null && view.RootObject != null)
        {
            view.showChoukaScene();
        }
    }
    // 前端调用，开启招募界面
    public void openRecruitHeroView()
    {
        // Pushes the view before sending the page request, so the view can exist when later events
        // call into it.
        SingletonTemplate<UIMgr>.Singleton.PushView<RecruitHeroView>();
        reqCheckRecruitPage();
    }

    //资源更新时刷新界面数值
    private void onfreshMoneyAndSkillNum(BaseEvent evt = null)
    {
        if (view != null && view.RootObject != null)
        {
            view.showNumContent();
            // When the event carries data with non-empty text, that text is passed to the change
            // flash; a null event or empty data only refreshes the numbers.
            if (evt != null && evt.Data != null && !string.IsNullOrEmpty(evt.Data.ToString()))
            {
                view.showMoneyNumChangeFlash(evt.Data.ToString());
            }
        }
    }

    //打开招募界面发送请求：请求下招募卡牌数据
    public void reqCheckRecruitPage()
    {
        ReqCheckRecruitPage sc = new ReqCheckRecruitPage();
        sendMessage<ReqCheckRecruitPage>(sc);
    }

    //发送请求:切换当前自动分解等级
    public void reqSetFJSatus(bool isAuto, int autoLev)
    {
        ReqSetFJSatus sc = new ReqSetFJSatus();
        sc.isAutoFj = isAuto;
        sc.autoLev = autoLev;
        sendMessage<ReqSetFJSatus>(sc);
    }
    //自动分解状态变化时刷新界面
    private void onfreshFJStatus(BaseEvent evt = null)
    {
        if (view != null && view.RootObject != null)
        {
            view.showAutoFjContent();
        }
    }


    //发送请求:招募卡牌
    public void reqRecruitHeroNew(long bagId, bool isOnce)
    {
        ReqRecruitHeroNew sc = new ReqRecruitHeroNew();
        sc.bagUId = bagId;
        sc.isOnce = isOnce;
        sendMessage<ReqRecruitHeroNew>(sc);
    }
    //接收返回结果：招募卡牌
    private void resRecruitHeroNew(RMessage msg)
    {
        var pro = msg.deserialize<Message.ResRecruitHeroNew>();
        if (view != null && view.RootObject != null)
        {
            // At guide index 31, the next guide step is dispatched and its mask shown before the
            // heroes are handed to the view.
            if (SingletonEx<GuideCtr>.Singleton.curIndex == 31)
            {
                SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("101");
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
            }
            view.receiveRecruitHeroList(pro.heroIdList);
        }
    }

    //卡包信息变化时刷新界面
    private void onfreshBagsInfo(BaseEvent evt = null)
    {
        if (view != null && view.RootObject != null)
        {
            // After the bag list changes, redraws the middle panel and passes 0 to setSelectedBag.
            view.showMidPanel();
            view.setSelectedBag(0);
        }
    }

    //请求分解卡牌
    public void qingqiuFenjieHero(List<long> heroIdList, Message.EnumPayType type)
    {
        _FjHeroIdList = heroIdList;
        SingletonEx<ReqCtr>.Singleton.reqBreakHeroForExp(heroIdList, type);
    }

    /// <summary>
    /// Ignores events whose Data is not a ResBreakHeroForExp. On success, the stored ids and the
    /// gained exp, coin and token go to the view; on failure, the view gets null and zeros. The
    /// stored ids are cleared even when the view is closed.
    /// </summary>
    private void onBreakHeroForExpRes(BaseEvent evt)
    {
        if (evt != null && evt.Data != null && evt.Data is ResBreakHeroForExp)
        {
            ResBreakHeroForExp pro = evt.Data as ResBreakHeroForExp;
            if (view != null && view.RootObject != null)
            {
                if (pro.res)
                {
                    view.receiveFenjieHeroList(_FjHeroIdList);
                    view.showExpAndMoneyNumChangeFlash(pro.AddExp, pro.coin, pro.token);
                }
                else
                {
                    view.receiveFenjieHeroList(null);
                    view.showExpAndMoneyNumChangeFlash(0, 0, 0);
                }
            }
            _FjHeroIdList = null;
        }
    }

    //面板响应选中了一个卡包
    public void OneBagSelected(long bagId)
    {
        if (view != null && view.RootObject != null)
        {
            view.SelectCardchangedWithFlash(bagId);
            view.setSelectedBag(bagId);
        }
    }
    //按条件排序下招募信息列表
    public List<RecruitInfo> getRecruitInfoList()
    {
        // Copies the dictionary values into a new list, so sorting does not reorder anything
        // inside the model.
        List<RecruitInfo> list = new List<RecruitInfo>(SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.infoDic.Values);
        list.Sort(sortRecruitInfoList);
        return list;
    }
    //招募卡牌数据排序规则
    public int sortRecruitInfoList(RecruitInfo obj1, RecruitInfo obj2)
    {
        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        if (obj1 != null && obj2 == null)
        {
            return -1;
        }
        if (obj1 == null && obj2 != null)
        {
            return 1;
        }
        if (obj1.isUnLock && !obj2.isUnLock)
        {
            return -1;
        }
        if (!obj1.isUnLock && obj2.isUnLock)
        {
            return 1;
        }

        t_recruitBean tb1 = BeanFactory.getRecruitBeanById(obj1.bagCId);
        t_recruitBean tb2 = BeanFactory.getRecruitBeanById(obj2.bagCId);
        if (tb1 == null && tb2 == null)
        {
            return 0;
        }
        if (tb1 != null && tb2 == null)
        {
            return -1;
        }
        if (tb1 == null && tb2 != null)
        {
            return 1;
        }
        if (tb1.position > tb2.position)
        {
            return -1;
        }
        if (tb1.position < tb2.position)
        {
            return 1;
        }
        return 0;
    }
   
  
    
    //发送请求：定制招募卡牌（不分解）
    public void reqCustomRecruitHero(long id, int type, int count = 0)
    {
        var message = new Message.ReqCustomRecruitHero();
        message.bagUId = id;
        message.type = type;
        message.count = count;
        this.sendMessage<ReqCustomRecruitHero>(message);
    }

    //接收返回结果：定制招募卡牌（不分解）
    public void resCustomRecruitHero(RMessage msg)
    {
        var message = msg.deserialize<Message.ResCustomRecruitHero>();
        if (view != null && view.RootObject != null)
        {
            // Hands the reply to the view's showCustomPanel with the mode value 2.
            view.showCustomPanel(2, message);
        }
    }

    /// <summary>
    /// Lets the cells reach the view's effect code without holding a view reference; it does
    /// nothing while the view is closed.
    /// </summary>
    public void showHeroCardEffect(int rank, RawImage curRawImage)
    {
        if (view != null && view.RootObject != null)
        {
            view.showHeroCardEffect(rank, curRawImage);
        }
    }
}
