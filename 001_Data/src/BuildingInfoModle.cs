/// <summary>
/// Holds the city, building, current build event and lock flag for the info screen.
/// </summary>
public class BuildingInfoModle
{
	public int cityId;
	public Message.Building buildingInfo;
	public int buildingId;

	public Message.CityBuildEvent curBuildingEvent;

	public bool isLock;
}
