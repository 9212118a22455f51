/*
 * Controller for union marks. It sends create and delete requests as a single ReqHandlerUnionMark
 * message, and redraws the open mark view when global event 101343 fires. The view assigns itself
 * to the view field when it loads. The view-dependent calls act only while that view and its root
 * object exist.
 */
using UnityEngine;
using Data.Beans;
using Message;

public class UnionMarkCtr : Controller<UnionMarkCtr> {
    public UnionMarkView view;
    private UnionMarkModel _model;

    public override void initService() {
        base.initService();
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101343, refreshListData);
    }

    /// <summary>
    /// Created lazily on first read; the setter can replace it.
    /// </summary>
    public UnionMarkModel Model {
        get {
            if (_model == null) {
                _model = new UnionMarkModel();
            }
            return _model;
        }
        set {
            _model = value;
        }
    }

    public void reqHandlerUnionMark(int starId, Point point, string markName, string markDes, bool iscancel) {
        ReqHandlerUnionMark req = new ReqHandlerUnionMark();
        req.starId = starId;
        req.point = point;
        req.markName = markName;
        req.markDes = markDes;
        // Creation and deletion use the same message and differ only in isCancel.
        req.isCancel = iscancel;
        sendMessage<ReqHandlerUnionMark>(req);
    }

    private void refreshListData(BaseEvent evt = null) {
        if (view!=null && view.RootObject!=null) {
            view.displayListData();
        }
    }

    public void closeView() {
        if (view != null && view.RootObject != null) {
            view.Back();
        }
    }
}

public class UnionMarkModel {
}
