/*
 * Holds one map marker's star, grid position, marker type and ownership, and its constructor picks
 * a large map icon name and a minimap icon from them. The large icon depends only on the marker
 * type. The minimap icon for the five NPC-derived types (set by SatelliteMapsModel.getNPCType)
 * depends on ownership, read from the pic field of an icon bean looked up by a fixed id. The three
 * own-tile types use one fixed id each. SatelliteMapsModel builds these objects, and getMapPos
 * filters them by star for the map and the city labels.
 */
using Data.Beans;
using Message;
using UnityEngine.Events;
/// <summary>
/// 据点类型
/// </summary>
public class MapPosData {
    /// <summary>
    /// Star the marker lies on. SatelliteMapsModel.getMapPos compares it with the requested star
    /// id, where 0 means all stars rather than a real star.
    /// </summary>
    public int starId;
    
    public int X;
    public int Y;
    /// <summary>
    /// 据点类型
    /// </summary>
    public EnumPosType type;
    /// <summary>
    /// Ownership relative to the local player's union. For NPC markers it is neutral, friend or
    /// enemy as set in SatelliteMapsModel.setPosData, and it picks both the minimap icon and the
    /// NpcCityName label color.
    /// </summary>
    public EnumBelongType bType;

    /// <summary>
    /// 据点图标
    /// </summary>
    public string icon;

    /// <summary>
    /// 小地图
    /// </summary>
    public string smallMapIcon;
	/// <summary>
	/// Source NPC city row; it is null for union member and own-tile markers. NpcCityName finds
	/// markers by this bean's t_id, so only markers built with a bean can be matched.
	/// </summary>
	public t_npcCityInfoBean bean;

	public MapPosData(int starId,int x, int y, EnumPosType pType, EnumBelongType bType,t_npcCityInfoBean bean=null) {
        this.starId = starId;
        X = x;
        Y = y;
        type = pType;
        this.bType = bType;
		this.bean = bean;
        // Both icons start empty, so a type without a case, and friendZjd's minimap icon, stay as
        // empty strings rather than null.
        icon = string.Empty;
        smallMapIcon = string.Empty;
        // Each NPC type case makes the same three-way choice: enemy uses bean 77, friend uses bean
        // 79, and anything else (neutral) uses bean 76. For example, a friend-owned zjtk gets the
        // ditu_zhongjitaikongzhan map icon and the pic of bean 79.
        switch (pType) {
            case EnumPosType.cjtk:
                {
                    icon = "ditu_dijitaikongzhan";
                    if (bType == EnumBelongType.enemy)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(77).pic;
                    }
                    else if (bType == EnumBelongType.friend)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(79).pic;
                    }
                    else {
                        smallMapIcon = BeanFactory.getIconNameBeanById(76).pic;
                    }
                }
                break;
            case EnumPosType.zjtk:
                {
                    icon = "ditu_zhongjitaikongzhan";
                    if (bType == EnumBelongType.enemy)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(77).pic;
                    }
                    else if (bType == EnumBelongType.friend)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(79).pic;
                    }
                    else
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(76).pic;
                    }
                }
                break;
            case EnumPosType.gjtk:
                {
                    icon = "ditu_agaojitaikongzhan";
                    if (bType == EnumBelongType.enemy)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(77).pic;
                    }
                    else if (bType == EnumBelongType.friend)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(79).pic;
                    }
                    else
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(76).pic;
                    }
                }
                break;
            case EnumPosType.ditk:
                {
                    icon = "ditu_zuizhongjitaikongzhan";
                    if (bType == EnumBelongType.enemy)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(77).pic;
                    }
                    else if (bType == EnumBelongType.friend)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(79).pic;
                    }
                    else
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(76).pic;
                    }
                }
                break;
            case EnumPosType.xjyqz:
                {
                    icon = "ditu_guanka";
                    if (bType == EnumBelongType.enemy)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(77).pic;
                    }
                    else if (bType == EnumBelongType.friend)
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(79).pic;
                    }
                    else
                    {
                        smallMapIcon = BeanFactory.getIconNameBeanById(76).pic;
                    }
                }
                break;
            case EnumPosType.mineZjd:
                icon = "ditu_zhujidi";
                smallMapIcon = BeanFactory.getIconNameBeanById(74).pic;
                break;
            case EnumPosType.mineLingdi:
                icon = "ditu_zijibingzhan";
                smallMapIcon = BeanFactory.getIconNameBeanById(75).pic;
                break;
            case EnumPosType.mineTudi:
                icon = "ditu_zijide";
                smallMapIcon = BeanFactory.getIconNameBeanById(78).pic;
                break;
            // Union member bases get only a large icon; smallMapIcon keeps the empty string set
            // above.
            case EnumPosType.friendZjd:
                icon = "ditu_mengyoujidi";
                break;
        }

    }
}
