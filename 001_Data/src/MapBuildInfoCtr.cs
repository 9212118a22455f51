/*
 * Controller for the build info screen. It holds a lazily created MapBuildInfoModel describing the
 * target coordinate and building kind, and sends ReqBuildCommand messages for build, upgrade and
 * cancel actions. MapBuild calls setModel before pushing the view. Build events come in through
 * refreshMapBuildInfoView, which refreshes the open view or closes the screen when the element is
 * no longer BingZhan or FenJiDi. point is one shared message object, overwritten by each request.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapBuildInfoCtr : Controller<MapBuildInfoCtr>
{
    public MapBuildInfoView view;
    private MapBuildInfoModel _model;
    public int index = 1;
    /// <summary>
    /// Reused by cancelDismantle and buildHandle; each call overwrites x and y before sending.
    /// </summary>
    public Message.Point point = new Message.Point();

    public MapBuildInfoModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new MapBuildInfoModel();
            }
            return _model;
        }
        set { _model = value; }

    }

    /// <summary>
    /// The defaults set up the creation of a yaoSai.
    /// </summary>
    public void setModel(int starId, Vector2 coord, MapBuildInfoHandleType type = MapBuildInfoHandleType.create, MapBuildType buildType = MapBuildType.YaoSai)
    {
        Model.setInfo(starId, coord, type, buildType);
    }

    public void refreshMapBuildInfoView(Message.MapBuildEvent evt)
    {
        // Only events for the model's own star and coordinate are handled.
        if (evt != null && evt.starId == Model.starId && ToolsEx.isEqualCoord(Model.coord, evt.point))
        {
            TileTypeEnum tyep = RegionMapManager.Singleton.GetMapElementTypeById(evt.elementType);
            if (tyep != TileTypeEnum.BingZhan && tyep != TileTypeEnum.FenJiDi)
            {
                onBack();
                SingletonEx<BuildingInterfaceCtr>.Singleton.onBack(null);
                return;
            }
            if (view != null && view.RootObject != null)
            {
                // The model is refreshed before the view, so the view reads the city now at the
                // coordinate.
                Model.refreshModelInfo();
                view.refreshView(evt);
            }
        }
    }

    public void onBack()
    {
        if (view != null && view.RootObject != null)
        {
            view.Back();
        }
    }

    /// <summary>
    /// A cancel request carries buildCId 0. Its event id is the pending event's uId only when that
    /// event is a dismantle, and 0 otherwise.
    /// </summary>
    public void cancelDismantle(Vector2 coord)
    {

        point.x = (int)coord.x;
        point.y = (int)coord.y;
        int starId = RegionMapManager.Singleton.getStarIdByCoord(coord);
        long uid = 0;
        Message.MapBuildEvent evt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(starId, coord);
        if (evt != null && evt.type == Message.MapBuildEvtType.dismantle)
        {
            uid = evt.uId;
        }
        SingletonEx<MapBuildInfoCtr>.Singleton.ReqBuild(starId, point, 0, Message.MapBuildHandleType.handlecancel, string.Empty, uid);
    }

    public void buildHandle(Message.MapBuildHandleType handleType, string name = "")
    {
        point.x = (int)Model.coord.x;
        point.y = (int)Model.coord.y;
        int buildId = -1;
        // FenCheng always sends 130000. YaoSai sends 140000 when no city exists, or otherwise the
        // city's elementType plus 1 for an upgrade (140000 becomes 140001). Any other buildType
        // leaves -1.
        switch (Model.buildType)
        {
            case MapBuildType.FenCheng:
                buildId = 130000;
                break;
            case MapBuildType.YaoSai:
                Message.City city = Model.city;
                if (city == null)
                {
                    buildId = 140000;
                }
                else
                {
                    buildId = city.elementType;
                    if (handleType == Message.MapBuildHandleType.handleupgrade)
                    {
                        buildId++;
                    }
                }
                break;
            default:
                break;
        }
        long evtId = 0;
        // The id of any pending event at the point is attached, and 0 is used when there is none.
        Message.MapBuildEvent evt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(Model.starId, point);
        if (evt != null)
        {
            evtId = evt.uId;
        }
        SingletonEx<MapBuildInfoCtr>.Singleton.ReqBuild(Model.starId, point, buildId, handleType, name, evtId);
    }

    public void ReqBuild(int starId, Message.Point point, int buildCId, Message.MapBuildHandleType type, string name, long evtId = 0)
    {
        reqBuildCommand(starId, point, SingletonEx<DataMgr>.Singleton.user.userId, buildCId, type, name, evtId);
    }

    void reqBuildCommand(int starId, Message.Point point, long userId, int buildId, Message.MapBuildHandleType type, string name, long evtId = 0)
    {
        Message.ReqBuildCommand msg = new Message.ReqBuildCommand();
        msg.starId = starId;
        msg.point = point;
        msg.userId = userId;
        msg.buildCId = buildId;
        msg.type = type;
        msg.name = name;
        msg.eventId = evtId;
        this.sendMessage<Message.ReqBuildCommand>(msg);
        // The sound plays after sending, and only for build and upgrade.
        if (type == Message.MapBuildHandleType.handlebuild || type == Message.MapBuildHandleType.handleupgrade)
        {
            AudioAssetManager.Singleton.PlaySoundById(2, AudioAssetManager.SingleUIMusicEnumType.invalid);
        }
    }

}
