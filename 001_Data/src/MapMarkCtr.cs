/*
 * Coordinates the map-mark window. It holds the open MapMarkView, opens it through UIMgr, sends
 * add, modify and remove requests, and builds the row models for each tab. A map-mark change event
 * shows a notice for adds and removes and redraws the current tab. closeView, showSharePanel and
 * the redraw do nothing until a view with a live RootObject has registered, so any callback passed
 * to closeView is dropped in that case.
 */
using UnityEngine;
using Message;
using Data.Beans;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 坐标标签
/// </summary>
public class MapMarkCtr : Controller<MapMarkCtr>
{
    public MapMarkView view;

    
    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.onMapMarkChanged, mapMarkChangedNotice);
    }

    public void closeView(UnityAction action)
    {
        if (view != null && view.RootObject != null)
        {
            view.oncloseWithAction(action);
        }
    }
    public void openMapMarkView()
    {
        SingletonTemplate<UIMgr>.Singleton.PushView<MapMarkView>(true, LoadingType.invalid, null, true);
    }

    /// <summary>
    /// 请求修改坐标标签
    /// </summary>
    /// <param name="info"></param>
    /// <param name="type"></param>
    public void reqMapMark(MapMark info, DataHandleType type)
    {
        ReqMapMark req = new ReqMapMark();
        req.markInfo = info;
        req.handleType = type;
        this.sendMessage(req);
    }

    private void mapMarkChangedNotice(BaseEvent evt = null)
    {
        // Only a DataHandleType payload picks a notice; a modify or a missing payload shows none
        // but still triggers the redraw below.
        if (evt != null && evt.Data != null && evt.Data is DataHandleType)
        {
            DataHandleType type = (DataHandleType)evt.Data;
            if (type == DataHandleType.add)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801091, 2f);
            }
            else if (type == DataHandleType.remove)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801092, 2f);
            }
        }

        if (view != null && view.RootObject != null)
        {
            view.refreshList();
        }
    }

    /// <summary>
    /// 分享坐标标签
    /// </summary>
    /// <param name="name"></param>
    /// <param name="point"></param>
    public void showSharePanel(string name, Point point)
    {
        if (view != null && view.RootObject != null)
        {
            view.showSharePanel(name, point);
        }
    }

    /// <summary>
    /// 获取 MapMarkModel
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<MapMarkModel> getMapMarkDataByType(int type)
    {
        List<MapMark> marklist = null;
        List<City> citylist = null;

        // Tab 0 is cities followed by all marks; any other tab n lists only marks whose type is
        // enum value n-1, so tab 2 gives type 1, with no cities.
        if (type == 0)
        {
            citylist = SingletonEx<DataMgr>.Singleton.getAllCity();
            marklist = SingletonEx<DataMgr>.Singleton.getAllMapMark();
        }
        else
        {
            marklist = SingletonEx<DataMgr>.Singleton.getMapMarkByType((MapMarkTypeEnum)(type - 1));
        }

        return MapMarkModel.ParseToModel(marklist, citylist);
    }
}
