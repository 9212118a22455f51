/*
 * Controller for the union member list. reqUnionMemberList sends the request. The
 * ResUnionMemberList reply replaces Model.memberList, sorts it with
 * UnionMembersModel.sortMemberList and, if the members view is open, tells the view to redisplay.
 * The lookup helpers scan that cached list for the logged-in user's id. closeView and gotoMydata
 * forward to the view only while the view and its root object exist, and the view resets Model to
 * a fresh instance on Back.
 */
using UnityEngine;
using System;
using Data.Beans;
using System.Collections.Generic;
using Message;

public class UnionMembersCtr : Controller<UnionMembersCtr> {
    public UnionMembersView view;
    private UnionMembersModel _model;

    public override void initService() {
        base.initService();
        addMsgReceiver<ResUnionMemberList>(resUnionMemberList);
    }

    public UnionMembersModel Model {
        get {
            if (_model == null) {
                _model = new UnionMembersModel();
            }
            return _model;
        }
        set {
            _model = value;
        }
    }

    public void reqUnionMemberList() {
        ReqUnionMemberList req = new ReqUnionMemberList();
        sendMessage<ReqUnionMemberList>(req);
    }

    private void resUnionMemberList(RMessage msg) {
        ResUnionMemberList req = msg.deserialize<ResUnionMemberList>();
        Model.memberList = req.MemberList;
        // Sorting here means the view and getMyMemberInfoIndex both see the same order.
        Model.memberList.Sort(Model.sortMemberList);
        if (view != null && view.RootObject!=null) {
            view.displayMemberList();
        }
    }

    public void reqKickoutUnion(long userId) {
        ReqKickoutUnion req = new ReqKickoutUnion();
        req.userId = userId;
        sendMessage<ReqKickoutUnion>(req);
    }

    /// <summary>
    /// Returns the first entry whose userId matches the logged-in user, or null when the list is
    /// unset, empty or has no match.
    /// </summary>
    public UnionMemberInfo getMyMemberInfo() {
        UnionMemberInfo result=null;
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        if (Model.memberList!=null && Model.memberList.Count>0) {
            foreach (UnionMemberInfo info in Model.memberList) {
                if (info.userId == userId) {
                    result = info;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan as getMyMemberInfo but returns the position in the sorted list, or -1 when the
    /// user is absent.
    /// </summary>
    public int getMyMemberInfoIndex() {
        int result = -1;
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        if (Model.memberList != null && Model.memberList.Count > 0) {
            for (int i=0;i<Model.memberList.Count;i++) {
                UnionMemberInfo info = Model.memberList[i];
                if (info.userId == userId) {
                    result = i;
                    break;
                }
            }
        }
        return result;
    }

    public void closeView() {
        if (view != null && view.RootObject != null) {
            view.Back();
        }
    }

    public void gotoMydata() {
        if (view != null && view.RootObject!=null) {
            view.positionToMyData();
        }
    }
}

public class UnionMembersModel {
    
    public List<UnionMemberInfo> memberList;
    /// <summary>
    /// Orders members for display: nulls last, then the leader, then a member whose userId equals
    /// their own nextLeaderId, then ascending job value, then descending prestige; anything still
    /// equal compares as 0. For example, two non-leaders with the same job and prestige 300 and 500
    /// put the 500 one first.
    /// </summary>
    public int sortMemberList(UnionMemberInfo obj1, UnionMemberInfo obj2) {
        if (obj1==null && obj2==null) {
            return 0;
        }else if (obj1!=null && obj2==null) {
            return -1;
        } else if (obj1 == null && obj2 != null) {
            return 1;
        }
        // Same reference short-cuts to equal, so an entry is never ranked against itself.
        if (obj1 == obj2) {
            return 0;
        }else if (obj1.job==UnionJobType.leader) {
            return -1;
        } else if (obj2.job == UnionJobType.leader) {
            return 1;
        } else if (obj1.userId == obj1.nextLeaderId) {
            return -1;
        } else if (obj2.userId == obj2.nextLeaderId ) {
            return 1;
        } else if (obj1.job < obj2.job) {
            return -1;
        } else if (obj1.job > obj2.job) {
            return 1;
        } else if (obj1.prestigeValue > obj2.prestigeValue) {
            return -1;
        }else if (obj1.prestigeValue < obj2.prestigeValue) {
            return 1;
        }
        return 0;
    }
}
