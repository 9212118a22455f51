/*
 * Controls the union management screen: it sends accept, reject and invite requests, caches the
 * invitable-player list in UnionManagerModel, and redraws the view when that list arrives. The
 * invite list is fetched only while the cache is empty. UnionManagerView.Back replaces the model,
 * so each new opening fetches the list again. whenLostUnionCallback closes this screen and then
 * the union main screen.
 */
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;
using Message;
/// <summary>
/// 军团-的管理界面，需在 军团 已加入的情况下开启
/// </summary>
public class UnionManagerCtr : Controller<UnionManagerCtr>
{
    public UnionManagerView view;
    UnionManagerModel _model;

    public UnionManagerCtr() : base() { }

    public override void initService()
    {
        base.initService();
        addMsgReceiver<ResInviteUserList>(resInviteUserList);
    }

    public UnionManagerModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new UnionManagerModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    // 申请时列表： isAgree=true:同意该玩家的申请；isAgree=false:拒绝该玩家的申请；userId=0:批量处理
    public void reqAgreeUserIntoUnion(long userId = 0, bool isAgree = false)
    {
        ReqAgreeUserIntoUnion reqMsg = new ReqAgreeUserIntoUnion();
        reqMsg.userId = userId;
        reqMsg.isAgree = isAgree;
        sendMessage(reqMsg);
    }

    /// <summary>
    /// An empty reply leaves the cache empty, so the next call asks the server again.
    /// </summary>
    public void reqInviteUserList()
    {
        if(Model.inviteUserList == null||Model.inviteUserList.Count ==0)
        {
            ReqInviteUserList reqMsg = new ReqInviteUserList();
            sendMessage(reqMsg);
        }      
    }

    private void resInviteUserList(RMessage msg)
    {
        ResInviteUserList rMsg = (ResInviteUserList)RMessageExtension.deserialize<ResInviteUserList>(msg);
        //save UserItemInfoList 
        Model.inviteUserList = rMsg.UserItemInfoList;        

        // The cache is replaced even with an empty list, in which case the view shows its no-data
        // text.
        if (view != null)
        {
            if (view.RootObject != null)
            {
                view.displayInviteList();
            }
        }

    }

    //需要名字或者id
    public void reqInviteUserIntoUnion(long userId = 0, string name = "")
    {
        // Callers fill one of the two: an id with an empty name, or id 0 with a name.
        ReqInviteUserIntoUnion reqMsg = new ReqInviteUserIntoUnion();
        reqMsg.userId = userId;
        reqMsg.userName = name;
        sendMessage(reqMsg);
    }

    public void closeView()
    {
        //关闭界面
        if (view != null)
        {
            if (view.RootObject != null)
            {
                view.Back();
            }
        }
    }

    //当失去军团的时候执行
    public void whenLostUnionCallback()
    {
        //返回上一级
        closeView();
        // Closing this view first and then the main view returns past both union screens.
        SingletonEx<UnionMainCtr>.Singleton.closeView();
    }
}
