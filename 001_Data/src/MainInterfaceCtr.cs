/*
 * Forwards main-interface requests from the rest of the game to a MainInterfaceView, held in the
 * public view field, which must be assigned before any call has an effect. Every public method
 * checks that the view, and usually one of its child parts, exists and then passes its arguments
 * straight through. A call made while no view is set, or after its GameObject is destroyed,
 * therefore does nothing. The model carries no state and is only created on the first read of
 * Model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainInterfaceModel
{
	public MainInterfaceModel()
	{
	}
}

public class MainInterfaceCtr : Controller<MainInterfaceCtr>
{
    public MainInterfaceView view = null;
    /// <summary>
    /// Lazily created: the first get builds an empty MainInterfaceModel, and assigning null makes
    /// the next get create a fresh one.
    /// </summary>
    public MainInterfaceModel Model
    {
        get{
            if(_model == null) _model = new MainInterfaceModel();
            return _model;
        }
        set { _model = value; }
    }
    private MainInterfaceModel _model = null; 

	public MainInterfaceCtr()
	{
	}

    /// <summary>
    /// Queue events go to the view's queue list component, which keys them by type and unique id;
    /// calls made before that component exists are dropped, not buffered.
    /// </summary>
    public void addQueneEvent<T>(params T[] evts)
    {
        if (view != null && view.queneListCom != null)
        {
            view.queneListCom.addQueneEvent<T>(evts);
        }
    }

    public void removeQueneEvent<T>(params T[] evts)
    {
        if (view != null && view.queneListCom != null)
        {
            view.queneListCom.removeQueneEvent<T>(evts);
        }
    }

    //显示行军部队选中标记等
    public void showMarchTroopInfo(TroopItem info)
    {
        // The gameObject test relies on Unity's overloaded null comparison, so it also rejects a
        // view whose GameObject has been destroyed while the C# reference is still held.
        if (view != null && view.gameObject != null && view.troopInfoGroup != null)
        {
            view.troopInfoGroup.showMarchTroopInfo(info);
        }
    }
    //刷新显示行军部队选中信息
    public void updateTroopInfo(TroopItem info)
    {
        if (view != null && view.gameObject != null && view.troopInfoGroup != null)
        {
            view.troopInfoGroup.updateTroopInfo(info);
        }
    }
    //隐藏部队选中标记
    public void hideTroopInfo()
    {
        if (view != null && view.troopInfoGroup != null)
        {
            view.troopInfoGroup.hideTroopInfo();
        }
    }
    //隐藏部队选中标记
    public void hideTroopInfo(int troopId)
    {
        // This overload hides only the selection marker of the given troop id, unlike the
        // parameterless version.
        if (view != null && view.troopInfoGroup != null)
        {
            view.troopInfoGroup.hideTroopInfo(troopId);
        }
    }
    //根据坐标显示对应部队信息
    public void showMarchTroopInfoByCoord(Vector2 coord)
    {
        if (view != null && view.troopInfoGroup != null)
        {
            // The star id for the coordinate is resolved through RegionMapManager first, so the
            // troop group receives both the star id and the raw coordinate.
            view.troopInfoGroup.showMarchTroopInfoByCoord(RegionMapManager.Singleton.getStarIdByCoord(coord),coord);
        }
    }

    //根据坐标显示该坐标地块上的建筑
    public void showMapBuildView(int starId, Vector2 coord)
    {
        if (view != null)
        {
            view.showMapBuildView(starId, coord);
        }
    }

    //某些大地图相关操作时隐藏主界面
    public void fadeView(bool isFade, UnityAction onComplete = null)
    {
        if (view != null && view.gameObject != null)
        {
            view.fadeView(isFade, onComplete);
        }
    }

    public void RefeshOnApplicationBecomeActive()
    {
        if (view != null && view.gameObject != null)
        {
            view.RefeshOnApplicationBecomeActive();
        }
    }

    /// <summary>
    /// 将世界地图的坐标转换为界面上的坐标，为了类MainInterfaceView面接口完整性，添加了本方法
    /// </summary>
    public Vector3 WorldMapPosToViewPos(Vector3 pos)
    {
        // Without a view this returns Vector3.zero, which callers cannot tell apart from a real
        // result at the origin.
        if (view != null)
        {
            return view.WorldMapPosToViewPos(pos);
        }

        return Vector3.zero;
    }
		

	public void openChroin()
	{
		// This group of methods checks ui_MainInterfaceView rather than troopInfoGroup, so it
		// needs the view's UI root to be bound, not just the view object.
		if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
		{
            view.openChroin();
		}
	}

    public void refreshResourse()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.disPlayRes();
        }
    }
    public void missionSkip(Data.Beans.t_taskBean taskBean)
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.missionSkip(taskBean);
        }
    }

    public void showSmallMap()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.showSmallMap();
        }
    }

    public void moveSmallMap()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.moveSmallMap();
        }
    }

    public void refeshSmallMap(EnumRefreshSmallMap refreshType, object maptileinfo)
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            // refreshType and maptileinfo are passed through unchanged to view.refreshSmallMap.
            view.refreshSmallMap(refreshType, maptileinfo);
        }
    }



    public void onmission()
    {

        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.weakGuideClickMisson();
        }
    }
    public void showWeakGuide()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.UpdateGuideCap();
        }
    }
    public void closeMainWeakGuide()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.removeMainWeakGuide();
        }
    }
    public void showBranchTaskWeakGuide()
    {
        if (view != null && view.gameObject != null && view.ui_MainInterfaceView != null)
        {
            view.showBranchTaskWeakGuide();
        }
    }

}
