/// <summary>
/// Holds the soldier config id that the detail screen displays.
/// </summary>
public class SoldierDetailModel{

    public int soldierCid;

}
