/*
 * Converts player cities and saved map marks into one row model type, and converts a model back to
 * a MapMark for requests. The uId records where the model came from: -1 for an empty model, 0 for
 * a city, and the stored value for a saved mark.
 */
using System.Collections.Generic;
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MapMarkModel
{
    public int uId;
    public MapMarkTypeEnum type;
    public int starId;
    public Point pos;
    public string name;
    public string icon;

    public MapMarkModel()
    {
        uId = -1;
    }

    public MapMarkModel(MapMark markInfo)
    {
        uId = markInfo.uId;
        type = markInfo.type;
        starId = markInfo.starId;
        pos = markInfo.pos;
        name = markInfo.name;
        // Every saved mark takes its icon from the same bean, id 25, whatever its type.
        icon = BeanFactory.getIconNameBeanById(25).pic;
    }

    public MapMarkModel(City cityInfo)
    {
        uId = 0;
        type = MapMarkTypeEnum.MarkTypeNormal;
        starId = cityInfo.starId;
        pos = new Point();
        pos.x = cityInfo.coord.x;
        pos.y = cityInfo.coord.y;
        name = ToolsEx.getCityName(cityInfo);
        icon = BeanFactory.getIconBuildingBean(cityInfo.elementType).iconSmall;
    }

    /// <summary>
    /// Cities come first, then marks, both in input order; cityList may be null but marklist must
    /// not be.
    /// </summary>
    public static List<MapMarkModel> ParseToModel(List<MapMark> marklist, List<City> cityList = null)
    {
        List<MapMarkModel> list = new List<MapMarkModel>();
        if (cityList != null)
        {
            foreach (var item in cityList)
            {
                MapMarkModel model = new MapMarkModel(item);
                list.Add(model);
            }
        }
        foreach (var item in marklist)
        {
            MapMarkModel model = new MapMarkModel(item);
            list.Add(model);
        }

        return list;
    }

    /// <summary>
    /// Copies every field except icon.
    /// </summary>
    public MapMark ParseToMark()
    {
        MapMark mark = new MapMark();
        mark.uId = uId;
        mark.type = type;
        mark.starId = starId;
        mark.pos = pos;
        mark.name = name;
        return mark;
    }
}
