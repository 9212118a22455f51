/*
 * Two overlay components placed on the map's info layer and driven by MapTile. One shows an
 * occupied tile's name coloured by ownership, and the other shows the tile's personal and union
 * marks. Each updateData call activates the object, fills in its content and attaches a
 * UIFollowModel that tracks the tile's ground object. reset hides the object and disables that
 * follower.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地块信息标签: 有主地块上显示名字, 颜色按归属
/// </summary>
public class MapTileInfoTag : ComponentEx
{
    public Text ui_nameText;
    UIFollowModel follow;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        RegionMapviewCtr.Singleton.addToLayer(this.gameObject, EnumMapLayer.infoLayer);
    }

    public void updateData(MapTile tile)
    {
        gameObject.SetActive(true);
        if (ui_nameText == null)
        {
            ui_nameText = gameObject.getOrAddComponent<Text>();
        }
        ui_nameText.text = tile.getTileNameByTile(false);
        // Colours follow MapTile.Belong: own is green, union and friend share blue, enemy is red,
        // and nature or peace fall back to white.
        switch (tile.Belong)
        {
            case EnumMapTileBelongType.own:
                ui_nameText.color = new Color(0, 1, 0, 1);
                break;
            case EnumMapTileBelongType.union:
            case EnumMapTileBelongType.friend:
                ui_nameText.color = new Color(0, 0, 1, 1);
                break;
            case EnumMapTileBelongType.enemy:
                ui_nameText.color = Color.red;
                break;
            default:
                ui_nameText.color = Color.white;
                break;
        }
        if (follow == null)
        {
            follow = gameObject.getOrAddComponent<UIFollowModel>();
        }
        // The follower is reused between updates and pointed at the current tile's ground object
        // each time.
        follow.DoStart(tile.uf_ground, -1, true, true);
    }

    public void reset()
    {
        gameObject.SetActive(false);
        if (follow != null)
        {
            follow.enabled = false;
        }
    }
}

/// <summary>
/// 地块上的个人标记和联盟标记
/// </summary>
public class MapandUnionMarkCom : ComponentEx
{
    public Text ui_markNameText;
    public Image ui_mapMarkImage;
    public Image ui_unionMarkImage;
    UIFollowModel follow;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        RegionMapviewCtr.Singleton.addToLayer(this.gameObject, EnumMapLayer.infoLayer);
    }

    public void updateData(MapTile tile, Message.MapMark mark, Message.UnionMarkInfo unionMark)
    {
        gameObject.SetActive(true);
        if (ui_mapMarkImage != null)
        {
            ui_mapMarkImage.gameObject.SetActive(mark != null);
        }
        if (ui_unionMarkImage != null)
        {
            ui_unionMarkImage.gameObject.SetActive(unionMark != null);
        }
        if (ui_markNameText != null)
        {
            // A union mark's name takes precedence; mark.name is read only when unionMark is null,
            // which relies on the caller never passing both as null.
            ui_markNameText.text = unionMark != null ? unionMark.markName : mark.name;
        }
        if (follow == null)
        {
            follow = gameObject.getOrAddComponent<UIFollowModel>();
        }
        follow.DoStart(tile.uf_ground, -1, true, true);
    }

    public void reset()
    {
        gameObject.SetActive(false);
        if (follow != null)
        {
            follow.enabled = false;
        }
    }
}
