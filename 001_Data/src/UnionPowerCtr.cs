/*
 * Connects the union power screen to the server and keeps its data. It sends territory and
 * occupied-user requests. It stores each reply in UnionPowerModel and tells the view to redraw
 * while the view is open. The model holds the two received lists and the type ids the filter
 * toggles have selected. getSelectedCityList filters the cities by those ids for displayCityList.
 * The model is created lazily, and the view replaces it with a fresh one on Back, so the next
 * opening requests the data again.
 */
using UnityEngine;
using Data.Beans;
using System.Collections.Generic;
using Message;

public class UnionPowerCtr : Controller<UnionPowerCtr> {
    public UnionPowerView view;
    private UnionPowerModel _model;
    public override void initService()
    {
        base.initService();
        // Each reply type is routed to its handler below once the service is initialised.
        this.addMsgReceiver<Message.ResTerritory>(resTerritory);//联盟领地
        this.addMsgReceiver<Message.ResOccupiedUser>(resOccupiedUser); //附属势力接口
    }

    public UnionPowerModel Model {
        // Created on first access, so callers never see a null model.
        get {
            if (_model == null) {
                _model = new UnionPowerModel();
            }
            return _model;
        }
        set {
            _model = value;
        }
    }
    /// <summary>
    /// 发送联盟领地申请
    /// </summary>
    public void reqTerritory() {
        Message.ReqTerritory req = new Message.ReqTerritory();
        this.sendMessage(req);
    }
    /// <summary>
    /// 收到联盟领地回复
    /// </summary>
    /// <param name="msg">Accept Modle</param>
    public void resTerritory(RMessage msg)
    {
        Message.ResTerritory resp = msg.deserialize<Message.ResTerritory>();
        resTerritoryCb(resp.territoryList);
    }
    void resTerritoryCb(System.Collections.Generic.List<Message.TerritoryInfo> list) {
        // When the view is not open, the territory list is dropped rather than stored, so the next
        // tab switch requests it again.
        if (this.view != null && this.view.RootObject != null) {
            Model.unionCityList = list;
            view.refreshCityListData();
        }
    }
    /// <summary>
    /// 发送附属势力申请
    /// </summary>
    public void reqOccupiedUser() {
        Message.ReqOccupiedUser req = new Message.ReqOccupiedUser();
        this.sendMessage(req);
    }
    /// <summary>
    /// 收到附属势力回复
    /// </summary>
    /// <param name="msg">Accept Modle</param>
    public void resOccupiedUser(RMessage msg) {
        Message.ResOccupiedUser resp = msg.deserialize<Message.ResOccupiedUser>();
        // Unlike the territory reply, this list is stored even when the view is closed, so
        // reopening the tab uses it without a new request.
        Model.unionUnderList = resp.occupiedUserList;
        if (this.view != null && this.view.RootObject != null) {
            view.displayUnderList();
        }
    }
    /// <summary>
    /// 切换城池类型选择
    /// </summary>
    /// <param name="type">城池类型</param>
    /// <param name="isAdd">是否添加</param>
    public void changeSelectedCityType(int type, bool isAdd) {
        // An add always redraws the city list. A removal of a type that was not selected returns
        // without redrawing.
        if (isAdd) {
            Model.addSelectedType(type);
        }else {
            if (!Model.delSelectedType(type)) {
                return;
            }
        }
        if (this.view != null && this.view.RootObject != null) {
            view.displayCityList();
        }
    }

    /// <summary>
    /// 关闭界面。
    /// </summary>
    public void closeView() {
        if (this.view != null && this.view.RootObject != null) {
            this.view.Back();
        }
    }
}
//联盟力量数据
public class UnionPowerModel
{
    /// <summary>
    /// Filled from the territory reply. Each entry's type is matched against selectedTypes.
    /// </summary>
    public List<TerritoryInfo> unionCityList;//联盟城池列表
    public List<OccupiedUser> unionUnderList;//附属城池列表
    /// <summary>
    /// Null until the first add. It holds no duplicates.
    /// </summary>
    public List<int> selectedTypes;//已选择类型的列表

    /// <summary>
    /// 取得联盟城池类型表配置列表。
    /// </summary>
    public List<t_guardBean> unionCityTypeList {
        get {
            ///o_landGuard中保存了联盟势力会使用到的类型名称，name表示该类型下可以占领的城池，n_landName中保存了每个城池类型的名称，
            ///guardType == 1的是联盟城池，guardType == 2的是联盟城堡
            return BeanFactory.getGuardBeanListByOccupyType(OccupyType.UNION_CITY);
        }
    }

    /// <summary>
    /// 已选择类型的列表增加类型
    /// </summary>
    /// <param name="typeId">Type identifier.</param>
    public void addSelectedType(int typeId) {
        if (selectedTypes == null) {
            selectedTypes = new List<int>();
        }
        // A type already present is not added again, so repeated toggle reports leave one entry.
        if (!selectedTypes.Contains(typeId)) {
            selectedTypes.Add(typeId);
        }
    }

    /// <summary>
    /// 已选择类型的列表删除类型
    /// </summary>
    /// <param name="typeId">Type identifier.</param>
    public bool delSelectedType(int typeId) {
        if (selectedTypes == null) {
            return false;
        }
        // Returns false when the id is absent, which the controller uses to skip a redraw.
        return selectedTypes.Remove(typeId);
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="obj1"></param>
    /// <param name="obj2"></param>
    /// <returns></returns>
    public static int sortCityType(t_guardBean obj1, t_guardBean obj2) {
        if (obj1 == null && obj2 == null) {
            return 0;
        }else if (obj1 != null && obj2 == null) {
            return -1;
        }else if (obj1 == null && obj2 != null) {
            return 1;
        }
        int a = obj1.t_id - obj1.landLv;
        int b = obj2.t_id - obj2.landLv;
        if (a < b) {
            return -1;
        }
        else if (a > b) {
            return 1;
        }else {
            if (obj1.landLv > obj2.landLv) {
                return -1;
            }else if (obj1.landLv < obj2.landLv) {
                return 1;
            }else {
                return 0;
            }
        }
    }


    /// <summary>
    /// 获取显示列表，按选择类型过滤
    /// </summary>
    public List<TerritoryInfo> getSelectedCityList() {
        List<TerritoryInfo> list = new List<TerritoryInfo>();
        // With no type selected, the result is empty, so no city is listed until at least one type
        // is toggled on.
        if (unionCityList != null && unionCityList.Count > 0 && selectedTypes != null && selectedTypes.Count > 0) {
            foreach (var item in unionCityList) {
                // A linear lookup in selectedTypes, run once for each city.
                if (selectedTypes.IndexOf(item.type) >= 0) {
                    list.Add(item);
                }
            }
        }
        return list;
    }
}
