/*
 * Holds the parameters for the dispatch panel: the target tile, the menu button type, the title,
 * the march handle type and the handle text. PaibingCtr.setModel sets them and PaibingView reads
 * them.
 */
using System;
using Data;
using Message;

public class PaibingModel
{
    /**
	 * 地图点击显示的操作按钮.
	 */
    public TileMenuButtonType btnType;

    public String titleText;

    public MapTile tile;
    /// <summary>
    /// The handle type stays mapExpedition until setModel passes a different one.
    /// </summary>
    public MarchHandleType handleType = MarchHandleType.mapExpedition;

    public string handleText;

    public PaibingModel()
    {
    }

    public void setModel(MapTile tile, TileMenuButtonType btnType, string title = "", MarchHandleType type = MarchHandleType.mapExpedition, string handleText = "")
    {
        this.btnType = btnType;
        this.tile = tile;
        this.titleText = title;
        handleType = type;
        this.handleText = handleText;
    }
}
