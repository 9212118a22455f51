extern alias server;
using System.Text.RegularExpressions;
using Xunit;

public class MapTests
{
    const string Menu = "UIRoot/RegionMapview/menuLayer/";
    const string Satellite = "UIRoot/SatelliteMapsView/";
    const string Notice = "UIRoot/CommonView/NotifyText\tText\t";

    // The daily sign-in that opens at each login, closed.
    internal const string SignInClosed = "click UIRoot/ActivityView/backButton\nwait 1\n";
    internal const string Again = GameRun.Enter + SignInClosed;

    static string NewPlayer(string name) => GameRun.Enter + GameRun.CreatePlayer(name, 1) + SignInClosed;

    // Through the satellite map's coordinate fields to a tile, whose menu then opens.
    internal static string Jump(int x, int y) =>
        "click WorldMapButton\nwait 2\ntype xInput " + x + "\ntype yInput " + y + "\nclick okButton\nwait 3\n";

    [Fact]
    public void TileMenuShowsTheTileFromTheServerAndOccupyingAFarTileIsRefused()
    {
        // first the satellite map's fields as they start, at the main city: the city's own menu
        string output = GameRun.Host(NewPlayer("Mira") + "click WorldMapButton\nwait 2\nclick okButton\nwait 3\nscreen\n" +
            Jump(50, 200) + "screen\nclick zhanLing\nwait 1\nscreen\n");
        // Index 1 is the first screen: the Go button pressed with the fields untouched, which
        // lands on the player's own city.
        string own = GameRun.Screens(output)[1];
        Assert.Contains(Menu + "groundName\tText\tResource Land(50,200)", output);
        Assert.Contains(Menu + "durableText\tText\t1000/1000", output);
        Assert.Contains(Menu + "locationName\tText\tAlpha", output);
        Assert.Contains(Menu + "zhanLing\tButton\tOccupy", output);
        Assert.Contains(Menu + "markButton\tButton\tMark", output);
        // Clicking Occupy on (50,200), far from the new city, gives this notice instead of a
        // march.
        Assert.Contains(Notice + "You can only occupy a tile next to your own land", output);
        Assert.Contains(Menu + "groundName\tText\tMira(", own);
        Assert.Contains(Menu + "BuildButton\tButton\tEnter", own);
        // The city's own menu offers Enter and never Occupy or zhenYa.
        Assert.DoesNotContain(Menu + "zhanLing\t", own);
        Assert.DoesNotContain(Menu + "zhenYa\t", own);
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
        // Beta's map, a Go off the map refused, then back to the planet map with the x field emptied: it reads 0
        System.Text.StringBuilder log = new System.Text.StringBuilder();
        // The log passed last gathers the run's own output, so that thrown exceptions can be
        // checked for below.
        string output = GameRun.Host(NewPlayer("Olga") + "click WorldMapButton\nwait 2\n" +
            "click starMap2\nwait 1\nscreen\ntype xInput 2000\nclick okButton\nwait 1\nscreen\n" +
            "type xInput\nclick BackToxingqiuBtn\nwait 1\nscreen\n", null, log);
        Assert.Contains(Satellite + "XingqiuNameText\tText\tBeta", output);
        Assert.Contains(Notice + "The coordinates are out of range", output);
        // Screen 3 is the one taken after the x field was typed empty and the planet map opened
        // again.
        Assert.Contains(Satellite + "xInput\tInputField\t0", GameRun.Screens(output)[3]);
        Assert.DoesNotContain("Exception", log.ToString());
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

    [Fact]
    public void HeroDroppedIntoASquadJoinsTheTroop()
    {
        // the hero moves from squad 1 to squad 3, leaving squad 1 empty; the second hero's card, scrolled to along the
        // horizontal hero list, goes into squad 2
        string device = GameRun.NewDataFolder();
        // Later runs get the same device folder and enter through Again without creating a player,
        // so they go on as Quin.
        string output = GameRun.Host(NewPlayer("Quin") + IntoSquad + "screen\n" +
            "drag " + Army + "Panel1/squadObj(Clone)/heroObj " + Army + "Panel3/squadObj(Clone)/heroObj\nwait 1\nscreen\n" +
            "set " + Army + "HeroCardList 1\ndrag HeroItemCell(Clone) " + Army + "Panel2/squadObj(Clone)/heroObj\nwait 1\nscreen\n", device);
        string[] screens = GameRun.Screens(output);
        // One hero in the troop uses 3 of the 10 COST.
        Assert.Contains(Army + "costNum\tText\tCOST  3/10", screens[1]);
        Assert.Contains(Army + "peizhiTxt\tText\tAssign", screens[1]);
        Assert.Contains(Army + "Panel1/squadObj(Clone)/heroObj/HeroItem/HeroImageRoot/NameText\tText\tAva", screens[1]);
        Assert.Contains(Army + "gongchengNum\tText\t250", screens[1]);    // Ava's siege, as her hero info shows it
        Assert.Contains(Army + "costNum\tText\tCOST  3/10", screens[2]);
        Assert.Contains(Army + "Panel3/squadObj(Clone)/heroObj/HeroItem/HeroImageRoot/NameText\tText\tAva", screens[2]);
        Assert.DoesNotContain(Army + "Panel1/squadObj(Clone)/heroObj/HeroItem/HeroImageRoot/NameText\tText\tAva", screens[2]);
        // Squad 1 still shows its troop-type row with no hero name, so the slot stays but is
        // empty.
        Assert.Contains(Army + "Panel1/squadObj(Clone)/heroObj/HeroItem/TroopTypeText\t", screens[2]);
        // Ryan added to Ava gives 3 + 3 = 6.
        Assert.Contains(Army + "costNum\tText\tCOST  6/10", screens[3]);
        Assert.Contains(Army + "Panel2/squadObj(Clone)/heroObj/HeroItem/HeroImageRoot/NameText\tText\tRyan", screens[3]);

        // ten heroes recruited; the third card (of 12), the best hero not in the troop, dropped into squad 1 passes the
        // COST limit unless the draw held no hero dearer than 4
        GameRun.Host(Again + "click RecruitButton\nwait 3\nclick CustomBtn\nwait 1\nset Slider 1\nclick SureBtn\nwait 2\n", device);
        // 0.1818182 is 2/11: with 12 cards there are 11 scroll steps, so the list stops at the
        // third card.
        output = GameRun.Host(Again + "click MenuTroop\nwait 2\nclick TroopInfoButton\nwait 1\nclick peizhiBtn\nwait 1\n" +
            "set " + Army + "HeroCardList 0.1818182\nscreen\ndrag HeroItemCell(Clone) " + Army + "Panel1/squadObj(Clone)/heroObj\nwait 1\nscreen\n", device);
        screens = GameRun.Screens(output);
        // The CostText of the first cell listed after scrolling, read before the drag, is the cost
        // of the hero being dropped.
        int cost = int.Parse(Regex.Match(screens[1], @"HeroItemCell\(Clone\)/CostText\tText\t(\d+)").Groups[1].Value);
        // 6 is already used. A cost of 5 would make 11, which is refused and leaves 6/10. A cost
        // of 4 fills it to 10/10.
        if (6 + cost > 10)
        {
            Assert.Contains(Notice + "The heroes' COST passes the limit", screens[2]);
            Assert.Contains(Army + "costNum\tText\tCOST  6/10", screens[2]);
        }
        else Assert.Contains(Army + "costNum\tText\tCOST  " + (6 + cost) + "/10", screens[2]);
    }

    [Fact]
    public void TroopChosenForATileMarchesThereWithItsTimerInTheQueue()
    {
        // a new player with a troop; the satellite map's fields start at the main city
        string device = GameRun.NewDataFolder();
        string output = GameRun.Host(NewPlayer("Rita") + IntoSquad +
            "click BackButton\nwait 1\nclick BackButton\nwait 1\nclick WorldMapButton\nwait 2\nscreen\n", device);
        // (x+2, y+1) from the city is the tile beside it, the only kind Occupy accepts.
        int x = int.Parse(Regex.Match(output, Satellite + "xInput\tInputField\t([0-9]+)").Groups[1].Value) + 2;
        int y = int.Parse(Regex.Match(output, Satellite + "yInput\tInputField\t([0-9]+)").Groups[1].Value) + 1;

        System.Text.StringBuilder log = new System.Text.StringBuilder();
        // Again re-enters the saved player from the first run, whose troop now has a hero.
        output = GameRun.Host(Again + Jump(x, y) + "click zhanLing\nwait 2\nscreen\n" +
            "click UIRoot/PaibingView/TroopsContent/TroopItem(Clone)/TroopInfoButton\nwait 1\nclick DepartButton\nwait 1\nscreen\n" +
            "click QueneCell(Clone)\nscreen\n", device, log);
        Assert.Contains("UIRoot/PaibingView/PaibingTypeText\tText\tOccupy", output);
        Assert.Contains("UIRoot/PaibingView/DepartText\tText\tDepart", output);
        Assert.Contains("troopInfoItem(Clone)/chetuiText\tText\tRetreat", output);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Matches(@"PanelQueue/QueneListPanel/QueneCell\(Clone\)/QueneTitle\tText\t\w+", output);
        // The march is seconds long, so the remaining time reads under ten seconds.
        Assert.Contains("marchProgress(Clone)/remainTime\tText\t00:00:0", output);
    }

    [Fact]
    public void WonTileTakesAFortressAndIsGivenUpWithIt()
    {
        // the first draft of 10 beats the level-1 guard of 5, so the tile beside the city becomes the player's;
        // a fortress named there stands on the map, its upgrade asks for more than there is, and giving the tile up
        // frees it again
        string output = BattleTests.MarchOnTheGuard("Sven", 10, (x, y) => Jump(x, y) + "screen\n" +
            "click BuildButton\nwait 1\nclick yaoSai\nwait 1\ntype nameInputField Fort\nclick ShengjiButton\nwait 1\n" +
            "click UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 7\nscreen\n" +
            Jump(x, y) + "click BuildButton\nwait 2\nclick UIRoot/BuildingInterfaceView/BuildingInfoButton\nwait 1\n" +
            "click UIRoot/MapBuildInfoView/ShengjiButton\nwait 1\nscreen\nclick UIRoot/MapBuildInfoView/BackButton\nwait 1\n" +
            "click UIRoot/BuildingInterfaceView/BackButton\nwait 1\n" + Jump(x, y) + "click giveupButton\nwait 1\nscreen\nclick UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 7\n" +
            Jump(x, y) + "screen\n");
        // Screens 1 to 5 are: the won tile, the named fortress, the refused upgrade, the give-up
        // prompt, and the tile freed.
        string[] screens = GameRun.Screens(output);
        Assert.Contains(Menu + "BuildButton\tButton\tBuild", screens[1]);
        Assert.Contains(Menu + "giveupButton\tButton\tAbandon", screens[1]);
        Assert.DoesNotContain(Menu + "zhanLing\t", screens[1]);
        Assert.Contains("UIRoot/RegionMapview/tileInfoTagLayer/infoTile(Clone)/nameText\tText\tFort", screens[2]);
        // its next level (t_build 140001) costs more than the warehouse holds
        Assert.Contains(Notice + "Not enough resources to upgrade", screens[3]);
        Assert.Contains("GiveUpTileView(Clone)/tipText\tText\tThe fortress goes with the tile", screens[4]);
        // After giving the tile up, Occupy is offered again and the fortress label is gone.
        Assert.Contains(Menu + "zhanLing\tButton\tOccupy", screens[5]);
        Assert.DoesNotContain("tileInfoTagLayer/infoTile(Clone)/nameText\tText\tFort", screens[5]);
    }

    // GM resources and coin, then the first hero into squad 1 and 20 soldiers drafted for it; the city list is on
    // screen on the way (its LocationText).
    internal static string ReadyToMarch(int resources) => "click GMBtn\ntype GMInputField addres " + resources + "\nclick GMSend\nwait 1\n" +
        "click MenuTroop\nwait 2\nscreen\nclick UIRoot/CityView/BackButton\nwait 1\n" + IntoSquad + "click " + Army + "BackButton\n" +
        "click zhengbingBtn\nwait 1\nset UIRoot/DraftSoldierView/PanelSquadContent/PanelSquadCell(Clone)/Slider#3 20\nclick DraftBtn\nwait 21\n";

    // The troop sent to occupy the tile x_y (on the map), this many tiles from the city, there and back at the server
    // stand-in's march pace.
    internal static string Occupy(int x, int y, int distance) => "click " + x + "_" + y + "\nwait 1\nclick zhanLing\nwait 1\n" +
        "click UIRoot/PaibingView/TroopsContent/TroopItem(Clone)/TroopInfoButton\nwait 1\nclick DepartButton\nwait " +
        (2 * distance * server::GameServer.World.MarchSecondsPerTile + 2) + "\n";

    // A new player on planet 3 (fewer players, so the city stands in the first row with no city north of it) drafts
    // 20 soldiers for Ava on GM coin, enough to beat each guard of 5 at the first blow; a second start sends her troop
    // to take, tapped one by one, the 9 tiles 2 to 4 rows north of the main city (each beside land already held), and
    // builds the sub-base "Sub" on the middle one. Returns the device; cx, cy: the main city's coordinates.
    internal static string SubBase(string name, out int cx, out int cy)
    {
        string device = GameRun.NewDataFolder();
        // Planet 3 keeps the city in the first row, so the rows north of it hold no other city.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(name, 3) + SignInClosed + ReadyToMarch(1000), device);
        Match city = GameRun.City(output);
        cx = int.Parse(city.Groups[1].Value);
        cy = int.Parse(city.Groups[2].Value);
        // Jumping to the middle row puts all nine tiles on screen, so they can be tapped by their
        // x_y names.
        string take = Again + Jump(cx, cy - 3);
        // Rows go nearest first, so each tile is beside a row already held. Taking row 3 before
        // row 2 would be refused.
        for (int d = 2; d <= 4; d++)
        {
            for (int dx = -1; dx <= 1; dx++) take += Occupy(cx + dx, cy - d, d);
        }
        // (cx, cy-3) is the middle of the nine tiles. The 12 s wait lets the sub-base finish
        // building.
        GameRun.Host(take + "click " + cx + "_" + (cy - 3) + "\nwait 2\nclick BuildButton\nwait 1\nclick fenCheng\nwait 1\n" +
            "type nameInputField Sub\nclick ShengjiButton\nwait 1\nclick UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 12\n", device);
        return device;
    }
}
