/*
 * Drives the host through short command scripts with GameRun.Host and checks the text it prints
 * and, where a log builder is passed, its error stream. Most tests start from a fresh device
 * folder, but the sub-package test keeps its own so it can look for the downloaded file, and the
 * guide test runs the host copy with the guide on. Output is searched for tab-separated rows of
 * path, kind and text, and GameRun.Screens splits it into one listing per screen command.
 */
using System.Text;
using Xunit;

public class GuideUpdateTests
{
    [Fact]
    public void TheStartLoadsTheHotUpdatePartAndCallsIt()
    {
        StringBuilder log = new StringBuilder();
        // A single wait is enough, since loading the hot update part happens at start; its log
        // lines come through the builder and the completion text through standard output.
        string output = GameRun.Host("wait 1\n", null, log);
        Assert.Contains("Use ILRuntime", log.ToString());
        Assert.Contains("test1", log.ToString());
        Assert.Contains("热更代码加载完成", output);
    }

    [Fact]
    public void GmCommandReachesTheServer()
    {
        // The player is created first because the GM button belongs to the main city.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Gina", 1) +
            "click GMBtn\ntype GMInputField addres 1000\nclick GMSend\nwait 1\nscreen\n");
        // A new player starts with 5000 steel (the login test checks this), so addres 1000 gives
        // 6000; the pattern accepts 6000 to 6099 so that resource growth during the waits doesn't
        // fail the check.
        Assert.Matches(GameRun.MainCity + "SteelText\tText\t<color=#8DB6D9>60[0-9][0-9]</color> /100K", screen);
    }

    [Fact]
    public void NewPlayerSeesTheOpeningMovieAndSkipsIt()
    {
        string output = GameRun.Host(GameRun.Enter + "screen\nclick skipBtn\nwait 1\nscreen\n");
        // The skip label is listed only by the first screen command, while the opening movie is
        // still up.
        int skip = output.IndexOf("UIRoot/CGView/skipText\tText\tSkip");
        Assert.True(skip >= 0);
        // Starting 10 characters in, past the start of the matched path, keeps that row itself out
        // of the search, so any later CGView row, including in the second listing, fails the test.
        Assert.DoesNotContain("UIRoot/CGView/", output.Substring(skip + 10));
        Assert.Contains(GameRun.PlaceSelect + "starMap1\tButton\tAlpha", output.Substring(skip));
    }

    [Fact]
    public void SubPackageDownloadsOnceIntoTheDataFolder()
    {
        // The device folder is made here rather than inside Host so the test can look into it
        // afterwards.
        string device = GameRun.NewDataFolder();
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Hana", 1) +
            "click DownLoadBtn\nscreen\nclick okButton\nwait 2\nclick DownLoadBtn\nscreen\n", device);
        Assert.Contains("thirdPopView(Clone)/contentText\tText\tSize: 1 KB", output);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(device, "Config", "res", "subpackage_1.bytes")));
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tNothing to download", output);
    }

    // A new player of a game shipped with the guide on (appconfig OpenGuide 1): guide 1 (its click opens the star map,
    // claiming the main task ends it), then guide 2 (a click ends the guide).
    [Fact]
    public void NewPlayerIsGuidedStepByStepToTheGuidesEnd()
    {
        // The last argument selects the host copy with the guide on; null for the device and log
        // gives a fresh folder and no error capture.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Gwen", 3) + "screen\nclick ActivityTip\n" +
            "click GuiderTxt\nwait 1\nclick SatelliteMaps\nwait 1\nclick MissionButton\nwait 2\nscreen\nclick GuiderTxt\nscreen\n",
            null, null, true);
        const string Guide = "UIRoot/CommonView/GuideView/";
        Assert.Contains(Guide + "Step_82(Clone)/GuiderTxt\tText\tCommander, look at the star map, then claim your mission reward", output);
        // The ActivityTip click made while guide 1 is up finds no object; the end screen lists
        // that button again once the guide is over.
        Assert.Contains("no object: ActivityTip", output);
        Assert.Contains(Guide + "Step_2(Clone)/GuiderTxt\tText\tThis is your base", output);
        // The text after the last RollNotifier is the final screen listing, taken after the click
        // that ends guide 2.
        string end = output.Substring(output.LastIndexOf("UIRoot/CommonView/RollNotifier"));
        Assert.Contains(GameRun.MainCity + "MainInterfaceView/New Game Object\tText\tYour base is ready", end);
        Assert.Contains(GameRun.MainCity + "ActivityTip\tButton", end);
        Assert.DoesNotContain(Guide + "Step_", end);
    }

    // Past the strong guide, the draft view's weak guide (1010, then 1011) shows its texts, goes on at each click and,
    // once ended, is not shown again to that player.
    [Fact]
    public void DraftViewWeakGuideAdvancesOnClicksAndEndsForGood()
    {
        const string Dialog = "UIRoot/CommonView/GuideChildView/WeakGuide(Clone)/PanelContent/PanelMeizi/ImageDialog/Text\tText\t";
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Wilma", 1) + "click MenuTroop\nwait 2\nclick TroopInfoButton\nwait 1\n" +
            "drag HeroItemCell(Clone) UIRoot/ArmyConfigView/Panel1/squadObj(Clone)/heroObj\nwait 1\nclick UIRoot/ArmyConfigView/BackButton\n" +
            "click zhengbingBtn\nwait 2\nscreen\nclick PanelContent\nwait 1\nscreen\nclick PanelContent\nwait 1\nclick ButtonClose\nwait 1\n" +
            "click zhengbingBtn\nwait 2\nscreen\n");
        // screens[0] is what came before the first screen command, so screens[1] to [3] are the
        // three listings in order.
        string[] screens = GameRun.Screens(output);
        Assert.Contains(Dialog + "Drag the slider to choose how many to draft", screens[1]);
        Assert.Contains(Dialog + "Tap Draft and the soldiers join the troop", screens[2]);
        Assert.Contains("UIRoot/DraftSoldierView/", screens[3]);
        // The third listing comes after the guide was closed and the draft view reopened: the view
        // must be present without the weak guide.
        Assert.DoesNotContain("WeakGuide(Clone)", screens[3]);
    }
}
