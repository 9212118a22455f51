using System.Text.RegularExpressions;
using Xunit;

public class MapTests
{
    const string Menu = "UIRoot/RegionMapview/menuLayer/";
    const string Satellite = "UIRoot/SatelliteMapsView/";
    const string Notice = "UIRoot/CommonView/NotifyText\tText\t";

    // The daily sign-in that opens at each login, closed.
    const string SignInClosed = "click UIRoot/ActivityView/backButton\nwait 1\n";
    const string Again = GameRun.Enter + SignInClosed;

    static string NewPlayer(string name) => GameRun.Enter + GameRun.CreatePlayer(name, 1) + SignInClosed;

    // Through the satellite map's coordinate fields to a tile, whose menu then opens.
    static string Jump(int x, int y) =>
        "click WorldMapButton\nwait 2\ntype xInput " + x + "\ntype yInput " + y + "\nclick okButton\nwait 3\n";

    [Fact]
    public void TileMenuShowsTheTileFromTheServerAndOccupyingAFarTileIsRefused()
    {
        string output = GameRun.Host(NewPlayer("Mira") + Jump(50, 200) + "screen\n" +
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
        string output = GameRun.Host(NewPlayer("Nils") + Jump(50, 200) +
            "click 52_203\nwait 3\nscreen\n");
        Assert.Contains(Menu + "groundName\tText\tResource Land(52,203)", output);
    }

    [Fact]
    public void SatelliteMapShowsAPlanetAndRefusesCoordinatesOffTheMap()
    {
        string output = GameRun.Host(NewPlayer("Olga") + "click WorldMapButton\nwait 2\n" +
            "click starMap2\nwait 1\nscreen\ntype xInput 2000\nclick okButton\nwait 1\nscreen\n");
        Assert.Contains(Satellite + "XingqiuNameText\tText\tBeta", output);
        Assert.Contains(Notice + "The coordinates are out of range", output);
    }

    [Fact]
    public void MarkAddedOnATileShowsOnTheMapAndInTheMarkList()
    {
        string output = GameRun.Host(NewPlayer("Pia") + Jump(60, 200) +
            "click markButton\nwait 1\ntype InputFieldMarkName Ore field\nclick UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 1\n" +
            "click CollectionButton\nwait 2\ntab TopTogPanel 1\nwait 1\nscreen\n");
        Assert.Contains("UIRoot/RegionMapview/tileInfoTagLayer/mapMark(Clone)/markNameText\tText\tOre field", output);
        Assert.Contains("MarkCell(Clone)/MarkName\tText\tOre field", output);
        Assert.Contains("MarkCell(Clone)/PointTxt\tButton\t60,200", output);
    }

    const string Army = "UIRoot/ArmyConfigView/";

    // The first hero of the army view's hero list dropped into squad 1 of the main city's first troop.
    const string IntoSquad = "click MenuTroop\nwait 2\nclick TroopInfoButton\nwait 1\nclick peizhiBtn\nwait 1\n" +
        "drag HeroItemCell(Clone) " + Army + "Panel1/squadObj(Clone)/heroObj\nwait 1\n";

    // a few soldiers drafted for squad 1 (its cell is listed last)
    const string Draft = "click zhengbingBtn\nwait 1\nset UIRoot/DraftSoldierView/PanelSquadContent/PanelSquadCell(Clone)/Slider#3 5\n" +
        "wait 1\nclick DraftBtn\nwait 3\n";

    [Fact]
    public void HeroDroppedIntoASquadJoinsTheTroop()
    {
        string output = GameRun.Host(NewPlayer("Quin") + IntoSquad + "screen\n");
        Assert.Contains(Army + "costNum\tText\tCOST  3/10", output);
        Assert.Matches(Army + @"Panel1/squadObj\(Clone\)/heroObj/HeroItem/NameText\tText\t\w+", output);
    }

    [Fact]
    public void TroopMarchesOntoANeighbouringTileTakesItAndAFortressIsBuiltThere()
    {
        // a new player with a troop; the satellite map's fields start at the main city
        string device = GameRun.NewDataFolder();
        string output = GameRun.Host(NewPlayer("Rita") + IntoSquad + Draft +
            "click BackButton\nwait 1\nclick BackButton\nwait 1\nclick WorldMapButton\nwait 2\nscreen\n", device);
        int x = int.Parse(Regex.Match(output, Satellite + "xInput\tInputField\t([0-9]+)").Groups[1].Value) + 2;
        int y = int.Parse(Regex.Match(output, Satellite + "yInput\tInputField\t([0-9]+)").Groups[1].Value) + 1;

        output = GameRun.Host(Again + Jump(x, y) + "click zhanLing\nwait 2\n" +
            "click UIRoot/PaibingView/TroopsContent/TroopItem(Clone)/TroopInfoButton\nwait 1\nclick DepartButton\nwait 1\nscreen\n" +
            "wait 10\n" + Jump(x, y) + "screen\nclick BuildButton\nwait 1\nclick yaoSai\nwait 2\nclick ShengjiButton\nwait 1\n" +
            "click UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 1\nscreen\nwait 6\nscreen\n", device);
        Assert.Matches(@"PanelQueue/QueneListPanel/QueneCell\(Clone\)/QueneTitle\tText\t\w+", output);
        Assert.Contains("marchProgress(Clone)/remainTime\tText\t00:00:0", output);
        Assert.Contains(Menu + "giveupButton\tButton\tAbandon", output);
        Assert.Contains(Menu + "BuildButton\tButton\tBuild", output);
        Assert.Contains("UIRoot/RegionMapview/marchEventHandleLayer/(" + x + ".0, " + y + ".0)/countDownText\tText\t00:00:0", output);
        Assert.Contains("UIRoot/RegionMapview/tileInfoTagLayer/infoTile(Clone)/nameText\tText\tFortress1", output);
    }
}
