/*
 * Pairs a GalaxyInfo with its row index for one content cell.
 */
using Message;
using UnityEngine;

public class GalaxyCellData
{
    public GalaxyInfo galaxyInfo;
    public int idx;

    public GalaxyCellData(GalaxyInfo galaxyInfo, int idx)
    {
        this.galaxyInfo = galaxyInfo;
        this.idx = idx;
    }
}
