using Xunit;

public class MapTests
{
    const string Menu = "UIRoot/RegionMapview/menuLayer/";
    const string Satellite = "UIRoot/SatelliteMapsView/";
    const string Notice = "UIRoot/CommonView/NotifyText\tText\t";

    // Through the satellite map's coordinate fields to a tile, whose menu then opens.
    static string Jump(int x, int y) =>
        "click WorldMapButton\nwait 2\ntype xInput " + x + "\ntype yInput " + y + "\nclick okButton\nwait 3\n";

    [Fact]
    public void TileMenuShowsTheTileFromTheServerAndOccupyingAFarTileIsRefused()
    {
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Mira", 1) + Jump(50, 200) + "screen\n" +
            "click zhanLing\nwait 1\nscreen\n");
        Assert.Contains(Menu + "groundName\tText\tResource Land(50,200)", output);
        Assert.Contains(Menu + "durableText\tText\t1000/1000", output);
        Assert.Contains(Menu + "locationName\tText\tAlpha", output);
        Assert.Contains(Menu + "zhanLing\tButton\tOccupy", output);
        Assert.Contains(Menu + "markButton\tButton\tMark", output);
        Assert.Contains(Notice + "You can only occupy a tile next to your own land", output);
    }

    [Fact]
    public void TappingATileOpensItsMenu()
    {
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Nils", 1) + Jump(50, 200) +
            "click 52_203\nwait 3\nscreen\n");
        Assert.Contains(Menu + "groundName\tText\tResource Land(52,203)", output);
    }

    [Fact]
    public void SatelliteMapShowsAPlanetAndRefusesCoordinatesOffTheMap()
    {
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Olga", 1) + "click WorldMapButton\nwait 2\n" +
            "click starMap2\nwait 1\nscreen\ntype xInput 2000\nclick okButton\nwait 1\nscreen\n");
        Assert.Contains(Satellite + "XingqiuNameText\tText\tBeta", output);
        Assert.Contains(Notice + "The coordinates are out of range", output);
    }

    [Fact]
    public void MarkAddedOnATileShowsOnTheMapAndInTheMarkList()
    {
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Pia", 1) + Jump(60, 200) +
            "click markButton\nwait 1\ntype InputFieldMarkName Ore field\nclick UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 1\n" +
            "click CollectionButton\nwait 2\ntab TopTogPanel 1\nwait 1\nscreen\n");
        Assert.Contains("UIRoot/RegionMapview/tileInfoTagLayer/mapMark(Clone)/markNameText\tText\tOre field", output);
        Assert.Contains("MarkCell(Clone)/MarkName\tText\tOre field", output);
        Assert.Contains("MarkCell(Clone)/PointTxt\tButton\t60,200", output);
    }
}
