/*
 * Controller for the satellite map screen. It requests the moon map from the server, rebuilds
 * SatelliteMapsModel from the reply, and relays selection, drag and target-point changes from the
 * list and map components to SatelliteMapsView. Each view call is skipped unless the view and its
 * root object exist, so calls made while the screen is closed are dropped. The point setters still
 * store curPoint in that case.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using Data.Beans;
using UnityEngine;
using Data;
using Message;


public class SatelliteMapsCtr:Controller<SatelliteMapsCtr> {
	public SatelliteMapsView view;
	private SatelliteMapsModel _model;
    private Point curPoint;
    private UnityAction resMoonMapCallBack = null;

    public SatelliteMapsCtr() : base()
    {
    }

	public override void initService ()
	{
		base.initService ();
        addMsgReceiver<ResMoonMap>(resMoonMap);
	}

	/// <summary>
	/// Creates an empty model on first access, so getShoufu and NpcCityName get empty lists before
	/// the first reply instead of failing on null.
	/// </summary>
	public SatelliteMapsModel Model
	{
		get
		{
			if (_model == null)
				_model = new SatelliteMapsModel();
			return _model;
		}
		set
		{
			_model = value;
		}
	}


    /// <summary>
    /// 显示星系列表及信息
    /// </summary>
    public void disXingxiPanel(StarInfo info)
    {
        if (view != null && view.RootObject != null)
        {
            view.displayCurXingxi(info);
        }
    }


    public void openSatelliteView() {
		pushSatilliteView ();
	}

	private void pushSatilliteView(){
		SingletonTemplate<UIMgr>.Singleton.PushView<SatelliteMapsView>(true, LoadingType.invalid, null, true);
	}


	/// <summary>
	/// 请求当前全地图信息
	/// </summary>
	public void reqMoonMap(UnityAction cb=null) {
        // Only one callback is kept. A second request before the first reply replaces the earlier
        // callback, and the callback is cleared after it runs once.
        resMoonMapCallBack = cb;
		var cmd = new ReqMoonMap();
		sendMessage(cmd);
	}
		
	private void resMoonMap(RMessage msg) {
        var resp = msg.deserialize<ResMoonMap>();
        // The whole model is replaced on each reply, which rebuilds every marker from the NPC
        // table, the union member list and the player's tiles.
        Model = new SatelliteMapsModel(resp.NPCBelongInfoList, resp.unionMemPosList);
        if (resMoonMapCallBack != null)
        {
            resMoonMapCallBack();
            resMoonMapCallBack = null;
        }
    }

    public void selectCurCity(t_npcCityInfoBean bean,int idx) {
        if (view != null && view.RootObject != null)
        {
            view.displayCurNpcCity(bean, idx);
        }
    }

    public void dragOffset(Vector2 offset) {

    }
    /// <summary>
    /// 拖动当前所选地点图标
    /// </summary>
    /// <param name="vec2"></param>
    public void dragCurPosImg(Vector2 vec2) {
        if (view != null && view.RootObject!=null)
        {
            view.DragPosImg(vec2);
        }
    }


    /// <summary>
    /// 设置当前全图地图
    /// </summary>
    /// <param name="curpoint"></param>
    public void setCurPoint(Point curpoint=null) {
        // Passing null keeps the stored point and only re-applies it to the view. Nothing is shown
        // if no point was ever stored.
        if (curpoint!=null)
        {
            curPoint = curpoint;
        }
        if (view != null && view.RootObject != null && curPoint!=null)
        {
            view.setCurPos(curPoint);
        }
    }
    public void setCurXingxiPoint(Point curpoint)
    {
        curPoint = curpoint;
        if (view != null && view.RootObject != null)
        {
            view.setCurXingxiPos(curpoint);
        }
    }
    public void setCurTagPoint(Point curpoint)
    {
        curPoint = curpoint;
        if (view != null && view.RootObject != null)
        {
            view.setCurTagPos(curpoint);
        }
    }

    /// <summary>
    /// Returns Vector3.zero when the view is not open, which callers cannot tell apart from a real
    /// zero position.
    /// </summary>
    public Vector3 getUnitStarArrowLocalpos() {
        if (view != null && view.RootObject != null)
        {
            return view.getUnitStarArrowLocalpos();
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Returns the first ditk marker on the given star, or null if there is none. With starId 0 it
    /// searches getMapPos's filtered all-star list instead.
    /// </summary>
    public MapPosData getShoufu(int starId){
        MapPosData temp = null;
        List<MapPosData> tempList = Model.getMapPos(starId);
        for (int i = 0; i < tempList.Count; i++)
        {
            MapPosData bean = tempList[i];
            if (bean.type ==EnumPosType.ditk)
            {
                temp = bean;
                break;
            }
        }
        return temp;
    }
}
