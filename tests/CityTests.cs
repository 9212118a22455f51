/*
 * Checks city features by scripting a new player through GameRun.Host and matching lines of the
 * dumped UI text, each a path, a component type and its text joined by tabs. The helpers build
 * script fragments: Building opens one building's info view from the tree by its id, Upgrade
 * presses its upgrade button, and InfoBack leaves the view. Tests whose state must survive a
 * restart pass one data folder, from GameRun.NewDataFolder or MapTests.SubBase, to two Host calls.
 * Others read one output, often cut at the index of a marker line to tell the state before a click
 * from the state after it.
 */
using System.Text.RegularExpressions;
using Xunit;

public class CityTests
{
    const string Tree = "UIRoot/BuildingTreeView/BuildingPanel/";
    const string Info = "UIRoot/BuildingInfoView/";
    const string Interior = "UIRoot/InteriorView/ShuishouPanel/";
    const string Popup = "UIRoot/CommonView/Panel/thirdPopView(Clone)/";
    const string Notify = "UIRoot/CommonView/NotifyText\tText\t";

    /// <summary>
    /// Every test here starts from a new planet-1 player, except the move test, which starts from
    /// MapTests.Again.
    /// </summary>
    static string NewPlayer(string name) => GameRun.Enter + GameRun.CreatePlayer(name, 1);

    /// <summary>
    /// Clicks the tree cell whose path ends in the building's id, for example 60001 for the Command
    /// Center, which opens its info view.
    /// </summary>
    static string Building(int cId) => "click " + Tree + cId + "/BuildingButton\nwait 1\n";

    /// <summary>
    /// Two presses in a row raise a level at once, as the cap test shows: after a cancel, four
    /// presses take the counter from 1/3 to 3/3.
    /// </summary>
    const string Upgrade = "click " + Info + "ShengjiButton\nwait 1\n";
    const string InfoBack = "click " + Info + "BackButton\nwait 1\n";

    [Fact]
    public void BuildingTreeShowsEachBuildingAndItsNextLevelFromTheTable()
    {
        // One run opens two info views in turn. Both dumps land in the same output, so each
        // assertion matches whichever view carries its path.
        string screen = GameRun.Host(NewPlayer("Tess") + "click MenuCitys\nwait 1\n" + Building(60001) + "screen\n" +
            InfoBack + Building(61600) + "screen\n");
        Assert.Contains(Tree + "60001/NumText\tText\t1<color=#FFD964>/3</color>", screen);
        Assert.Contains(Tree + "60500/BuildingName\tText\tTitanium Mine", screen);
        Assert.Contains(Info + "TitleText\tText\tCommand Center", screen);
        Assert.Contains(Info + "BuildingEffect1Panel/BuildingEffextCurNum\tText\t2", screen);
        Assert.Contains(Info + "tiaojianPanel/TiaojianCell(Clone)/ResNum\tText\t<color=white>400</color> /", screen);
        Assert.Contains(Info + "TimeText\tText\t<color=white>Time</color>  00:01:00", screen);
        // the Star Tavern wants a level-2 Command Center: its lock list instead of the upgrade button
        Assert.Contains(Info + "lockConditionTitle\tText\tUnlock conditions: ", screen);
        Assert.Contains(Info + "LockConditionPanel/lockCondition(Clone)/lockConditionText\tText\tCommand Center Lv.2", screen);
    }

    [Fact]
    public void UpgradeRunsOnTheServerUntilItsEndAndAThirdAsksForCoins()
    {
        // Three upgrades are started: the mine, then 60600, then 60700. The third start asks to
        // pay for another queue, and the mine is reopened thirty seconds later.
        string screen = GameRun.Host(NewPlayer("Uma") + "click MenuCitys\nwait 1\n" +
            Building(60500) + Upgrade + "screen\n" + InfoBack + Building(60600) + Upgrade + InfoBack +
            Building(60700) + Upgrade + "screen\nclick " + Popup + "okButton\nwait 1\n" + InfoBack + "screen\n" +
            Building(60500) + "wait 30\nscreen\n");
        Assert.Contains(Info + "CurLvText\tText\tLv. 0", screen);
        Assert.Contains(Info + "NextLvText\tText\tLv. 1", screen);
        // Prefix match: any time from 00:00:20 to 00:00:29 on the mine's tree row passes.
        Assert.Contains(Tree + "60500/TimeText\tText\t00:00:2", screen);
        Assert.Contains(Popup + "contentText\tText\tQueues are busy. Spend 10 coins on a paid queue?", screen);
        // after the third upgrade the first two still count down in the open tree
        string third = screen.Substring(screen.IndexOf(Popup + "contentText"));
        Assert.Matches(Regex.Escape(Tree) + "60500/TimeText\tText\t00:00:[0-5][0-9]", third);
        Assert.Matches(Regex.Escape(Tree) + "60600/TimeText\tText\t00:00:[0-5][0-9]", third);
        // The mine's level counter, read when it is reopened after the thirty-second wait.
        Assert.Contains(Info + "BuildingNumText\tText\t<color=white>1</color>/3", screen);
    }

    [Fact]
    public void UpgradeIsCancelledWithARefundOrFinishedNowForTokensUpToTheLevelCap()
    {
        // Upgrade, cancel with confirmation, then four presses take the Command Center from level
        // 1 to its cap.
        string screen = GameRun.Host(NewPlayer("Vera") + "click MenuCitys\nwait 1\n" + Building(60001) + Upgrade +
            "click " + Info + "CancelButton\nwait 1\nclick " + Popup + "okButton\nwait 1\nscreen\n" +
            Upgrade + Upgrade + Upgrade + Upgrade + "screen\n");
        // The button reading Upgrade again marks the first dump after the cancel. Cutting the text
        // there keeps that dump's 1/3 counter apart from the 3/3 of the last one.
        int cancelled = screen.IndexOf(Info + "ShengjiText\tText\tUpgrade");
        Assert.True(cancelled > 0);
        // half of the 400 titanium back (t_anything 44)
        Assert.Contains(Info + "tiaojianPanel/TiaojianCell(Clone)/ResNum\tText\t<color=white>400</color> /48", screen);
        Assert.Contains(Info + "BuildingNumText\tText\t<color=white>1</color>/3", screen.Substring(0, cancelled));
        Assert.Contains(Info + "BuildingNumText\tText\t<color=white>3</color>/3", screen);
        // Once the cap is reached, the time line holds this text instead of a duration.
        Assert.Contains(Info + "TimeText\tText\tHighest level reached", screen);
    }

    [Fact]
    public void AnUpgradeStillRunsAfterLoggingInAgain()
    {
        // Shared folder: the second start has no upgrade in its script, yet must still find the
        // timer of the first start's upgrade.
        string device = GameRun.NewDataFolder();
        GameRun.Host(NewPlayer("Ines") + "click MenuCitys\nwait 1\n" + Building(60001) + Upgrade, device);
        string screen = GameRun.Host(GameRun.Enter + "click MenuCitys\nwait 1\nscreen\n", device);
        // The timer must still be within the one-minute build time, so the upgrade neither
        // vanished nor finished across the restart.
        Assert.Matches(Tree + "60001/TimeText\tText\t00:00:[0-5][0-9]", screen);
    }

    [Fact]
    public void ResourceOutputListsTheMinesOutput()
    {
        string screen = GameRun.Host(NewPlayer("Wade") + "click ResourceButton\nwait 1\nclick ResourceInfoPanel\nwait 2\nscreen\n");
        Assert.Contains("UIRoot/PersonalInfoView/SteelNum\tText\t1000", screen);
        Assert.Contains("UIRoot/PersonalInfoView/ResInfoView/BuildingText\tText\t1000 / 1000 / 1000 / 1000", screen);
    }

    [Fact]
    public void TaxIsFreeFirstThenCostsTokensUntilTheyRunOut()
    {
        // Each tax press waits two seconds. The first press is free and starts the timer; a later
        // one is refused with Not enough diamonds.
        string zhengshou = "click " + Interior + "ZhengshouButton\nwait 2\n";
        // Building 60200 is raised one level (begun, then finished) before any tax is collected.
        string screen = GameRun.Host(NewPlayer("Xena") + "click MenuCitys\nwait 1\n" + Building(60200) + Upgrade +
            Upgrade + InfoBack + "click UIRoot/BuildingTreeView/BackButton\nwait 1\n" +
            // the daily sign-in that a new player's main view shows on its return
            "click UIRoot/ActivityView/backButton\nwait 1\nclick MenuCommerce\nwait 2\n" +
            zhengshou + "screen\n" + zhengshou + zhengshou + "screen\n");
        Assert.Contains(Interior + "ShuishouListContent/ShuishouCell(Clone)/JibinNum\tText\t100", screen);
        // Prefix match: between 01:59:50 and 01:59:59 remain on the screen taken after the first
        // collection.
        Assert.Contains(Interior + "TimeText\tText\t01:59:5", screen);
        Assert.Contains(Interior + "CityAddNumText\tText\t+100", screen);
        Assert.Contains(Notify + "Not enough diamonds", screen);
    }

    [Fact]
    public void ExchangeSpendsOneResourceForAnotherAtTheClientsRate()
    {
        const string heishi = "UIRoot/InteriorView/HeishiPanel/";
        const string slider = heishi + "SliderContent/SliderCellPanel(Clone)/Slider#";
        string screen = GameRun.Host(NewPlayer("Yuri") + "click MenuCommerce\nwait 2\ntab InteriorTag 1\nwait 1\n" +
            "set " + slider + "1 100\nwait 1\nset " + slider + "2 100\nwait 1\nscreen\nclick " + heishi +
            "ExchangeButton\nwait 2\nscreen\n");
        Assert.Contains(Notify + "The resource being spent cannot be bought", screen);
        Assert.Contains(heishi + "CurExchangeDes\tText\tMarkets owned: 0, rate 50:10", screen);
        Assert.Contains(heishi + "CurSelResNum\tText\t20", screen);
        Assert.Contains(heishi + "SteelNumText\tText\t498", screen);
        Assert.Contains(heishi + "CrystalNumText\tText\t510", screen);
    }

    [Fact]
    public void CityCardOpensTheCityPanelWhoseQueueFinishesAnUpgradeNow()
    {
        const string card = "UIRoot/CityView/CityListPanel/CityInfoPanel(Clone)/";
        const string panel = "UIRoot/BuildingInterfaceView/";
        const string cell = panel + "PanelQueue/DuilieListPanel/DuilieCell(Clone)/";
        // Collects the run's log, so the test can fail on an exception thrown by the panels as
        // well as on missing screen text.
        System.Text.StringBuilder log = new System.Text.StringBuilder();
        // No data folder is passed, only the log. The route goes troop menu, the city card's skip
        // button, overview, building info, then a Tech Center upgrade whose queue cell is sped up.
        string screen = GameRun.Host(NewPlayer("Zack") + "click MenuTroop\nwait 1\nscreen\nclick " + card +
            "SkipButton\nwait 2\nclick " + panel + "ZonglanButton\nwait 2\nclick " + panel + "BuildingInfoButton\nwait 1\n" +
            Building(60300) + Upgrade + InfoBack + "click UIRoot/BuildingTreeView/BackButton\nwait 1\nscreen\nclick " +
            cell + "JiasuButton\nwait 1\nscreen\nclick " + Popup + "okButton\nwait 2\nscreen\n", null, log);
        Assert.DoesNotContain("Exception", log.ToString());     // the panel's bottom bar starts with its list and sliding part
        Assert.Contains(card + "CityNameText\tText\tZack", screen);
        Assert.Contains(card + "YubeibingText\tText\tReserves:  ", screen);
        Assert.Matches(Regex.Escape(card) + @"NaijiuText\tText\tDurability:  [0-9]+/21000", screen);
        Assert.Contains("UIRoot/CityView/CityListPanel/CityListCellPanel(Clone)/CityCellPanel/CityTypeText\tText\tBastion", screen);
        Assert.Contains(panel + "BuduiNumText\tText\tTroop count<color=white>  0/2</color>", screen);
        Assert.Contains(panel + "PanelDown/TroopsScrollView(Clone)/TroopsContent/TroopItem(Clone)/HeroItem/TroopTypeText\tText\t" +
            "<color=#8dd0ff>Hero card \nTroop 3 locked</color>", screen);
        // the redeem panel, which the view opens itself, is hidden for a player nobody occupies
        Assert.DoesNotContain("ShuhuiPanel", screen);
        Assert.Contains(panel + "CangkuText\tText\tWarehouse capacity<color=white>  100000</color>", screen);
        // The queued Tech Center upgrade must appear in the panel's queue before the speed-up.
        int queued = screen.IndexOf(cell + "DuilieTitle\tText\tLv.0  <color=#ffffff>Tech Center</color>");
        Assert.True(queued > 0);
        Assert.Contains(panel + "PanelQueue/DuilieListPanel/DuilieDesCell(Clone)/DesText\tText\tFree queue  1/2", screen);
        Assert.Contains(Popup + "contentText\tText\tFinish now for 1 diamonds?", screen);
        // In the text after the last notice, no queue cell is left: the confirmed speed-up emptied
        // the queue.
        Assert.DoesNotContain(cell, screen.Substring(screen.LastIndexOf("UIRoot/CommonView/NotifyText")));
    }

    // Moving the main city swaps it with the sub-base (a wrong confirm word is refused); the sub-base, now where the
    // main city stood, is then dismantled from its Command Center and its tile is plain land again.
    [Fact]
    public void MainCityMovesToTheSubBaseWhichIsThenDismantled()
    {
        const string move = "UIRoot/InteriorView/QianchengPanel/";
        const string menu = "UIRoot/RegionMapview/menuLayer/";
        int cx, cy;
        // cx and cy come out of SubBase; the jump script is reused to look at that tile before and
        // after the dismantling.
        string device = MapTests.SubBase("Tove", out cx, out cy);
        string jump = MapTests.Jump(cx, cy);
        // The confirm word is typed first as Ok and refused, then as OK. The move and the troop
        // menu are dumped in this run.
        string output = GameRun.Host(MapTests.Again + "click MenuCommerce\nwait 2\ntab InteriorTag 2\nwait 1\n" +
            "click XuanzeCityBtn\nwait 1\nclick CityBtn\nclick SelectBtn\nwait 1\nclick QianchengButton\nwait 1\n" +
            "type InputFieldSure Ok\nclick SureBtn\nwait 1\nscreen\nclick QianchengButton\nwait 1\ntype InputFieldSure OK\nclick SureBtn\nwait 2\n" +
            "click MenuTroop\nwait 2\nscreen\n", device);
        // Joined onto the first output, so screen numbers run across both runs: 1 and 2 from the
        // move, 3 to 5 from this one.
        output += GameRun.Host(MapTests.Again + jump + "screen\nclick BuildButton\nwait 2\n" +
            "click UIRoot/BuildingInterfaceView/BuildingInfoButton\nwait 1\n" + Building(60001) + "click " + Info + "RemoveButton\nwait 1\n" +
            "click " + Popup + "okButton\nwait 2\nscreen\nwait 10\n" + jump + "screen\n", device);
        string[] screens = GameRun.Screens(output);
        // The main city stood at (cx, cy) and the sub-base at (cx, cy-3). For (40, 50) the city
        // moves to (40, 47), and (40, 50) becomes the sub-base.
        Assert.Contains(move + "XuanzeText\tText\tSub(" + cx + "," + (cy - 3) + ")", screens[1]);
        Assert.Contains(Notify + "Please enter  OK", screens[1]);
        Assert.Contains(move + "SureTipContent\tText\tA move cannot be undone; please confirm", screens[1]);
        Assert.Contains("CityInfoPanel(Clone)/LocationText\tText\t(" + cx + "," + (cy - 3) + ")", screens[2]);
        Assert.Contains(menu + "groundName\tText\tSub(" + cx + "," + cy + ")", screens[3]);
        // Dismantling shows under ten seconds left, which the following wait of 10 covers before
        // the last jump.
        Assert.Contains(Info + "RemoveTimeText\tText\t<color=white>Dismantling</color>  00:00:0", screens[4]);
        // Once dismantled, the tile is plain resource land that offers Build again.
        Assert.Contains(menu + "groundName\tText\tResource Land(" + cx + "," + cy + ")", screens[5]);
        Assert.Contains(menu + "BuildButton\tButton\tBuild", screens[5]);
    }
}
