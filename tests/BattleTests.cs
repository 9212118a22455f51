/*
 * Drives the game through GameRun.Host scripts: each test has a new player march a troop onto the
 * guarded tile next to its city with MarchOnTheGuard, then opens the battle reports and checks the
 * dumped screen text. The number of soldiers drafted sets the outcome: ten win, one loses, zero
 * gives no battle. GameRun.Screens splits a run's output into its screen dumps, so an assertion
 * can target the state before or after a click.
 */
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
    const string Reports = "UIRoot/BattleReportView/";
    /// <summary>
    /// Panel that holds the selected report's detail; assertions append child paths to it.
    /// </summary>
    const string Detail = Reports + "MiddleReportInfoPanel/";
    const string Heads = "UIRoot/BattleView/heroHeadPanel/";
    /// <summary>
    /// Opens the battle report list. Every test's follow-up script starts with it, after the
    /// troop's ten-second march.
    /// </summary>
    const string OpenReports = "click MenuWarBrief\nwait 2\n";

    // A new player puts Ava into the first troop and drafts soldiers for her (none when 0); a second start of the same
    // player sends the troop from the satellite map's coordinates to occupy the guarded tile beside the city, where it
    // fights the guard on arrival. Returns that start's output, then that of the commands given for the tile (x, y).
    internal static string MarchOnTheGuard(string name, int soldiers, System.Func<int, int, string> then)
    {
        // One data folder for both Host calls, so the second start logs into the player the first
        // one created instead of making a new one.
        string device = GameRun.NewDataFolder();
        string setup = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(name, 1) + "click MenuTroop\nwait 2\nscreen\n" +
            "click TroopInfoButton\nwait 1\ndrag HeroItemCell(Clone) UIRoot/ArmyConfigView/Panel1/squadObj(Clone)/heroObj\nwait 1\n" +
            (soldiers == 0 ? "" : "click UIRoot/ArmyConfigView/BackButton\nclick zhengbingBtn\nwait 1\n" +
                "set UIRoot/DraftSoldierView/PanelSquadContent/PanelSquadCell(Clone)/Slider#3 " + soldiers + "\nclick DraftBtn\nwait 2\n"), device);
        // The city's coordinates come from the first start's output; without them there is no tile
        // to aim at, so the test stops here.
        Match city = GameRun.City(setup);
        Assert.True(city.Success, "no city position");
        // For a city at (10, 20) the map is sent to (12, 21), and the same pair is handed to then.
        int x = int.Parse(city.Groups[1].Value) + 2, y = int.Parse(city.Groups[2].Value) + 1;
        return GameRun.Host(GameRun.Enter + "click UIRoot/ActivityView/backButton\nclick WorldMapButton\nwait 2\n" +
            "type xInput " + x + "\ntype yInput " + y + "\nclick okButton\nwait 5\nclick zhanLing\nwait 2\n" +
            "click TroopInfoButton\nclick DepartButton\nwait 10\n" + then(x, y), device);
    }

    [Fact]
    public void MarchOnAGuardedTileGivesAReportWithItsDetailAndRoundsAndReadingItClearsTheTip()
    {
        // Ten soldiers against the guard's five make a win. The screens are taken in this order:
        // report list, text report, after the union channel button, and after the report is marked
        // read.
        string output = MarchOnTheGuard("BtBella", 10, (x, y) => OpenReports + "screen\nclick ChakanButton\nwait 1\nclick textReportButton\nwait 2\nscreen\n" +
            "click okButton\nclick FenxiangButton\nclick btnUnionChanle\nscreen\nclick btnStarChanle\nwait 1\nclick YiduButton\nwait 1\nscreen\n");
        string[] screens = GameRun.Screens(output);
        Assert.Contains("BattleReportListCell(Clone)/ReportTitleText\tText\tBtBella VS Guard", output);
        Assert.Contains("BattleReportListCell(Clone)/ReportResultText\tText\tVictory", output);
        // Ava's 10 soldiers beat Hoshino's guard of 5 in three rounds; her 2 fallen are lost, none wounded
        Assert.Contains(Detail + "ReportSelfTroopInfo/HeroContent/HeroCardPanel(Clone)/NameText\tText\tAva", output);
        Assert.Contains(Detail + "ReportSelfTroopInfo/ReportSoldierNum\tText\t<color=white>8</color>/10", output);
        Assert.Contains(Detail + "ReportEmenyTroopInfo/HeroContent/HeroCardPanel(Clone)/SoldierNumText\tText\t0", output);
        Assert.Contains(Detail + "BattleMyHerosPanel/HeroCellPanel(Clone)/LossSoldierNumText\tText\t2", output);
        Assert.Contains(Detail + "BattleMyHerosPanel/HeroCellPanel(Clone)/ShangbingNumText\tText\t0", output);
        Assert.Contains(Detail + "BattleTesultText\tText\tAttack won", output);
        Assert.Contains(GameRun.MainCity + "OccupyText\tText\tLand: <color=#8DD0FF>2/100</color>", output);
        Assert.Matches(Detail + @"BattleLocationText\tText\tAlpha Resource LandLv.1 \(\d+,\d+\)", output);
        // the tip, and the tile's t_guard reward and kill reward (100 titanium each), given to the winner: her titanium
        // passes the crystal by the 200 less the draft's 100
        Assert.Contains(Detail + "TipsText\tText\tThe attacker beat the defenders and takes the rewards", output);
        Assert.Contains(Detail + "BattleResultAwardText\tText\t【Rewards】", output);
        // Exactly two +100 cells in the detail screen, one per reward; a third reward or another
        // amount fails here.
        Assert.Equal(2, Regex.Matches(screens[2], Detail + "AwardPanel/AwardCell\\(Clone\\)/AwardNumText\tText\t\\+ 100\n").Count);
        Match steel = Regex.Match(screens[screens.Length - 1], @"SteelText\tText\t<color=#8DB6D9>(\d+)<");
        Match crystal = Regex.Match(screens[screens.Length - 1], @"CrystalText\tText\t<color=#8DB6D9>(\d+)<");
        // Compares the two totals in the final screen instead of fixed values: titanium must be
        // exactly 100 above crystal.
        Assert.Equal(int.Parse(crystal.Groups[1].Value) + 100, int.Parse(steel.Groups[1].Value));
        Assert.Matches(@"contentText\tText\tBefore the battle\n.*Ava】</color> joins with <color=#5EE06A>10</color> soldiers", output);
        Assert.Contains("Hoshino】</color> attacks <color=#5EC8FF>【Ava】</color>: <color=#5EC8FF>【Ava】</color> loses <color=#5EE06A>1</color>", output);
        // the report shared on the planet channel names the fight
        Assert.Matches(@"FirstChatText\tText\tBtBella: 【Ava】 fought 【Hoshino】 at Alpha Resource Land Lv.1 \(\d+,\d+\)", screens[screens.Length - 1]);
        // The tip is still on the screen taken before YiduButton and gone from the one after, so
        // marking the report read is what clears it.
        Assert.Contains("MainInterfaceView/BattleReportTip\tButton", screens[screens.Length - 2]);
        Assert.DoesNotContain("MainInterfaceView/BattleReportTip\tButton", screens[screens.Length - 1]);
        // Shown when this player, who has no union, presses the union channel button.
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tYou have not joined a union", output);
    }

    [Fact]
    public void ReplayPlaysTheFightToItsResultAndClosesBackToTheReport()
    {
        // One soldier loses to the guard. The screens are the replay's start, twenty seconds later
        // when it has ended, and the report after the replay is closed.
        string output = MarchOnTheGuard("BtCora", 1, (x, y) => OpenReports + "click ChakanButton\nwait 1\nclick HuifangButton\nwait 2\nscreen\nwait 20\nscreen\n" +
            "click closeButton\nwait 1\nscreen\n");
        string[] screens = GameRun.Screens(output);
        // At the start the heads show the troops before the fight, Ava's 1 soldier against
        // Hoshino's 5. By the end Ava has 0 and Hoshino 4.
        Assert.Contains(Heads + "Ava_1/bloodTxt\tText\t1", screens[1]);
        Assert.Contains(Heads + "Hoshino_-1/bloodTxt\tText\t5", screens[1]);
        Assert.Contains(Heads + "Ava_1/bloodTxt\tText\t0", screens[2]);
        Assert.Contains(Heads + "Hoshino_-1/bloodTxt\tText\t4", screens[2]);
        Assert.Contains("UIRoot/BattleResultView/resultText\tText\tDefeat", screens[2]);
        // Nothing of the battle view is left once closeButton is pressed.
        Assert.DoesNotContain("UIRoot/BattleView/", screens[3]);
        Assert.Contains("BattleReportListCell(Clone)/ReportResultText\tText\tDefeat", screens[3]);
        Assert.Contains(Detail + "BattleTesultText\tText\tAttack lost", screens[3]);
    }

    [Fact]
    public void TroopWithoutSoldiersMakesNoFightAndItsReplayEndsInNoBattle()
    {
        // Zero soldiers skips the draft, yet the report still exists. Its replay, fifteen seconds
        // on, ends in the no-battle result with the guard's five untouched.
        string output = MarchOnTheGuard("BtDora", 0, (x, y) => OpenReports + "click ChakanButton\nwait 1\nscreen\nclick HuifangButton\nwait 15\nscreen\n");
        Assert.Contains("BattleReportListCell(Clone)/ReportResultText\tText\tNo battle", output);
        Assert.Contains(Detail + "TipsText\tText\tThe defenders have 5 soldiers left", output);
        Assert.Contains("UIRoot/BattleResultView/resultText\tText\tNo battle", output);
        Assert.Contains(Heads + "Hoshino_-1/bloodTxt\tText\t5", output);
    }
}
