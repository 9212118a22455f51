/*
 * Holds the building screen's state: city troop lists, selected city index and tile type.
 */
using System.Collections.Generic;
public class BuildingInterfaceModel  {
  public List<CityTroopItem> curStarCities;
  public int curIndex;
  public TileTypeEnum type;
}
