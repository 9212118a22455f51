/*
 * Holds the target of the build info screen (star, coordinate, handle type and build type) and the
 * city that DataMgr holds there. refreshModelInfo re-runs setInfo with the stored values, so the
 * city is looked up again after a change.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapBuildInfoModel
{

    public Message.City city;
    public MapBuildInfoHandleType handleType;
    public MapBuildType buildType;
    public Vector2 coord;
    public int starId;

    public MapBuildInfoModel()
    {
    }

    public void setInfo(int starId, Vector2 coord, MapBuildInfoHandleType handleType = MapBuildInfoHandleType.create, MapBuildType buildType = MapBuildType.YaoSai)
    {
        this.handleType = handleType;
        this.buildType = buildType;
        this.starId = starId;
        this.coord = coord;
        city = SingletonEx<DataMgr>.Singleton.getCityByCoord(starId, coord);
    }

    public void refreshModelInfo()
    {
        setInfo(this.starId, this.coord, handleType, buildType);
    }
}
