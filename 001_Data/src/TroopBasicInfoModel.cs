/*
 * Holds the TroopItem that TroopBasicInfoCtr shows in its view.
 */
using UnityEngine;

public class TroopBasicInfoModel
{
    public TroopItem data = null;
}
