/*
 * Controller for the building info screen. It holds a lazily created model naming the current city
 * and building, and turns upgrade and build commands into network requests. It plays a UI sound
 * for upgrade or build requests, and closes or refreshes the view when a map building event
 * arrives. Methods that touch the view first check that the view and its RootObject exist, so
 * calls made while the screen is closed do nothing.
 */
using Message;
using UnityEngine.Events;
using Data.Beans;

public class BuildingInfoCtr : Controller<BuildingInfoCtr>
{
    public BuildingInfoView view;
    private BuildingInfoModle _model;
    /// <summary>
    /// The getter creates an empty model on first read or after null is assigned, so it never
    /// returns null.
    /// </summary>
    public BuildingInfoModle Model
    {
        get
        {
            if (_model == null)
                _model = new BuildingInfoModle();
            return _model;
        }
        set { _model = value; }
    }



	/// <summary>
	/// upgradeBuild
	/// </summary>
	/// <param name="buildingHandleType">升级类型</param>
    public void upgradeBuild(CityBuildHandleType buildingHandleType)
	{
        // Reads cityId and buildingId from Model, so both must be set before this is called; an
        // untouched model sends zeros.
        reqUpgradeCityBuild(Model.cityId, Model.buildingId, buildingHandleType);
	}


	private void reqUpgradeCityBuild(int cityId, int buildTechId, CityBuildHandleType type)
	{
		Message.ReqUpgradeCityBuild req = new Message.ReqUpgradeCityBuild();
        req.cityId = cityId;
        req.buildTechId = buildTechId;
        req.type = type;
        sendMessage(req);
        // The sound plays only for cityBuildUpgrade, right after the request is sent, whatever the
        // server later answers.
        if (type == CityBuildHandleType.cityBuildUpgrade)
        {
            AudioAssetManager.Singleton.PlaySoundById(2, AudioAssetManager.SingleUIMusicEnumType.invalid);
        }
    }





    /// <summary>
    /// removeBuilding
    /// </summary>
    /// <param name="starId">星球id</param>
    /// <param name="point">建筑的坐标point</param>
    /// <param name="userId">玩家id</param>
    /// <param name="buildId">建筑的cId</param>
    /// <param name="type">操作类型</param>
    /// <param name="evtId">事件id</param>
    public void removeBuilding(int starId, Message.Point point, long userId, int buildId, MapBuildHandleType type,string name, long evtId = 0)
    {
        // Forwards any MapBuildHandleType, not only removal; evtId defaults to 0 when no event is
        // involved.
        reqBuildCommand(starId, point, userId, buildId, type,name, evtId);
    }


    private void reqBuildCommand(int starId, Message.Point point, long userId, int buildId, MapBuildHandleType type, string name, long evtId = 0)
    {
        Message.ReqBuildCommand req = new Message.ReqBuildCommand();
        req.starId = starId;
        req.point = point;
        req.userId = userId;
        req.buildCId = buildId;
        req.type = type;
        req.name =name;
        req.eventId = evtId;
        sendMessage(req);

        // Only build and upgrade requests play sound 2; other types are sent silently.
        if (type ==  MapBuildHandleType.handlebuild||type == MapBuildHandleType.handleupgrade)
        {
            AudioAssetManager.Singleton.PlaySoundById(2, AudioAssetManager.SingleUIMusicEnumType.invalid);
        }
    }

    public void onBack(UnityEngine.Events.UnityAction closeCallback = null)
	{
		if (view != null && view.RootObject != null)
		{
            // The callback is stored on the view before Back() is called, so it is in place when
            // Back runs; passing null replaces any earlier callback with null.
            view.closeCallback = closeCallback;
			view.Back();
		}
	}

    public void refreshRemoveCity(MapBuildEvent evt)
    {
        // Events for other cities are ignored. The comparison uses the singleton's model, which is
        // this instance's model only when this controller is the singleton.
        if (evt != null && evt.cityId == SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId)
        {
            TileTypeEnum mapType = RegionMapManager.Singleton.GetMapElementTypeById(evt.elementType);
			if (mapType != TileTypeEnum.BingZhan && mapType != TileTypeEnum.FenJiDi)
            {
                //type不是兵站和分基地都返回上一层
                onBack(delegate
                {
                    // Nested callbacks make the screens go back in order: this view first, then
                    // the building tree, then the building interface.
                    SingletonEx<BuildingTreeCtr>.Singleton.onBack(delegate
                    {
                        SingletonEx<BuildingInterfaceCtr>.Singleton.onBack(null);
                    });
                });
            }
            else if (view != null && view.RootObject != null)
            {
                // For BingZhan and FenJiDi elements the screen stays open and is refreshed with
                // the event instead.
                view.refreshRemoveBuilding(evt);
            }

        }
    }


	/// <summary>
	/// 移动到配置的建筑位置
	/// </summary>
	/// <param name="buildingId"></param>
	public void moveToConditionBuilding(int buildingId)
	{
		if (view != null && view.RootObject != null)
		{
			// Pops the top view, then asks BuildingTreeCtr to move to the given building; nothing
			// happens while this view is closed.
			SingletonTemplate<UIMgr>.Singleton.PopView();
			SingletonEx<BuildingTreeCtr>.Singleton.moveToDes(buildingId);
		}
	}

    public void createWeakGuide()
    {
        if (view != null && view.RootObject != null)
        {
            view.showWeakGuide();
        }
    }
}
