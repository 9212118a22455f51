/*
 * Drives the game client through scripts of clicks, waits, typing, GM commands and screen dumps
 * run by GameRun.Host, then checks the dumped lines for the player's profile features. Each dumped
 * line is a widget path, its kind and its text joined by tabs. Each player gets a name of its own.
 * Where state must last across runs, every Host call gets the same data folder from
 * GameRun.NewDataFolder, and later scripts begin with GameRun.Enter or MapTests.Again instead of
 * creating a player.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ProfileTests
{
    const string Settings = "UIRoot/SettingView/";
    const string Languages = Settings + "LanguageListContent/LanguageCell(Clone)/LanguageTog";

    static string NewPlayer(string name) => GameRun.Enter + GameRun.CreatePlayer(name, 1);

    [Fact]
    public void BuyingDecreeAddsToItUntilNoBuysRemain()
    {
        // One purchase and a one-second wait. The script buys once and dumps, then buys five more
        // times and dumps again, so the second dump shows the bar full and the refusal.
        string buy = "click UIRoot/BuyEnergyView/BuyButton\nwait 1\n";
        string screen = GameRun.Host(NewPlayer("PfDora") + "click " + GameRun.MainCity + "AddShandianButton\nwait 1\n" + buy +
            "screen\n" + buy + buy + buy + buy + buy + "screen\n");
        // After the first buy the text reads 60/100 and the main city's slider 0.6, the same
        // fraction; the later buys bring it to 100/100 and end with the notice that no purchases
        // are left.
        Assert.Contains("UIRoot/BuyEnergyView/DecreeText\tText\t60/100", screen);
        Assert.Contains(GameRun.MainCity + "energySlider\tSlider\t0.6", screen);
        Assert.Contains("UIRoot/BuyEnergyView/DecreeText\tText\t100/100", screen);
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tNo decree purchases left", screen);
    }

    [Fact]
    public void NewbieBuffCountsDownFromTheCreation()
    {
        string screen = GameRun.Host(NewPlayer("PfNina") + "click " + GameRun.MainCity + "NewbieBuffTip\nwait 2\nscreen\nwait 5\nscreen\n");
        // The buff runs from the player's creation, so two seconds later the timer reads 71:59,
        // with 40 to 59 seconds to allow for the time the script took.
        Assert.Matches("UIRoot/NewbieBuffView/TimeText\tText\tTime left: 71:59:[45][0-9]", screen);
        Assert.Contains("UIRoot/NewbieBuffView/ContentPanel/TitleCellBg(Clone)/TitleDesText\tText\tCity", screen);
        // the countdown goes on: 5 s later it shows 5 s less
        string[] screens = GameRun.Screens(screen);
        Regex left = new Regex("UIRoot/NewbieBuffView/TimeText\tText\tTime left: 71:59:([0-9]+)");
        // Group 1 holds the seconds: if screens[1] reads 52, screens[2] must read 47. Both dumps
        // must stay within 71:59; otherwise the match fails, its group is empty and int.Parse
        // throws.
        Assert.Equal(int.Parse(left.Match(screens[1]).Groups[1].Value) - 5, int.Parse(left.Match(screens[2]).Groups[1].Value));
    }

    [Fact]
    public void PersonalInfoShowsTheRankAndKeepsTheDescription()
    {
        // One data folder serves all three runs, so the introduction typed in the first is read
        // back in the third, after the map run in between.
        string device = GameRun.NewDataFolder();
        string open = "click " + GameRun.MainCity + "PlayInfoPanel\nwait 2\n";
        string screen = GameRun.Host(NewPlayer("PfPia") + open + "screen\nclick UIRoot/PersonalInfoView/EditIntroButton\nscreen\n" +
            "type CommonInputField Hello there\nclick MiddleButton\nwait 1\n", device);
        Assert.Contains("UIRoot/PersonalInfoView/IntroduceText\tText\tNo introduction yet", screen);
        Assert.Matches("UIRoot/PersonalInfoView/RankText\tText\tRank: <color=white>[0-9]+</color>", screen);
        Assert.Contains("CommonInputText/MiddleButton\tButton\tConfirm", screen);
        // a troop takes the tile beside the city: its output (t_output 100001, +100/h titanium and crystal) is the territory's
        Match city = GameRun.City(GameRun.Host(MapTests.Again + MapTests.ReadyToMarch(1000), device));
        // City groups 1 and 2 are its x and y, so a city at 40,20 gives the tile 42,21 for the
        // troop to take.
        int x = int.Parse(city.Groups[1].Value) + 2, y = int.Parse(city.Groups[2].Value) + 1;
        screen = GameRun.Host(MapTests.Again + MapTests.Jump(x, y) + MapTests.Occupy(x, y, 2) + open +
            "click UIRoot/PersonalInfoView/ResourceInfoPanel\nwait 2\nscreen\n", device);
        Assert.Contains("UIRoot/PersonalInfoView/IntroduceText\tText\tHello there", screen);
        Assert.Contains("UIRoot/PersonalInfoView/ResInfoView/TerritoryText\tText\t100 / 100 / 0 / 0", screen);
    }

    [Fact]
    public void SettingsSwitchTheLanguageAndKeepAPushSwitch()
    {
        string device = GameRun.NewDataFolder();
        string open = "click " + GameRun.MainCity + "PanelMoreFunctionMask/MenuSetting\nwait 2\n";
        // The first click on the language toggle switches to that language and the second tries to
        // switch it off. btnTSXX then shows the push list, whose first toggle is flipped.
        string screen = GameRun.Host(NewPlayer("PfSela") + open + "click " + Settings + "btnLanguage\nclick " + Languages +
            "\nclick " + Languages + "\nclick " + Settings + "btnTSXX\nclick " + Settings + "PushListContent/PushCell(Clone)/PushTog\n" +
            "wait 1\nscreen\n", device);
        // Both the settings title and the main city's time label now carry the chosen language's
        // text, so the switch reaches views beyond the settings.
        Assert.Contains(Settings + "TitleTxt\tText\t设置", screen);
        Assert.Contains(GameRun.MainCity + "TimeTitle\tText\t时间", screen);
        // switching off the language in use is refused: it stays on
        Assert.Contains(Languages + "\tToggle\tTrue\n" + Languages + "Txt\tText\t简体中文", screen);
        // A new run on the same folder reopens the push list. The toggle still reads True, so the
        // flip made in the first run was kept.
        screen = GameRun.Host(GameRun.Enter + open + "click " + Settings + "btnTSXX\nscreen\n", device);
        Assert.Contains(Settings + "PushListContent/PushCell(Clone)/PushTog\tToggle\tTrue\n" +
            Settings + "PushListContent/PushCell(Clone)/PushTogTxt\tText\t建造完成", screen);
    }

    [Fact]
    public void NoticeMenuShowsTheNotices()
    {
        string screen = GameRun.Host(NewPlayer("PfNell") + "click " + GameRun.MainCity + "PanelMoreFunctionMask/MenuNotice\nwait 2\n" +
            "click TtleCell(Clone)#2\nscreen\n");
        Assert.Contains("UIRoot/AnnouncementView/TitleScrollContent/TtleCell(Clone)/AnnouncementText\tText\tUpdate", screen);
        Assert.Contains("UIRoot/AnnouncementView/ContentText\tText\tRanking and settings are in the menu.", screen);
    }

    [Fact]
    public void RankListsThePlayersAndOwnRankAndLocatesTheOwnCell()
    {
        // The player makes the union Ravens before opening the rank view, so the union tab has an
        // entry of its own to locate.
        string screen = GameRun.Host(NewPlayer("PfRaul") + UnionTests.CreateUnion("Ravens") + "click UIRoot/UnionMainView/BackButton\nwait 1\n" +
            "click " + GameRun.MainCity + "PanelMoreFunctionMask/MenuRank\nwait 2\nscreen\n" +
            "click LocaltionBtn\nwait 1\nscreen\ntab RankTag 1\nclick LocaltionBtn\nwait 1\nscreen\n");
        string[] screens = GameRun.Screens(screen);
        // screens[1], the first dump, has rank 1 in the top cell. After LocaltionBtn, screens[2]
        // shows the player's own name in that cell; on the union tab, screens[3] shows Ravens
        // there.
        Assert.Contains("UIRoot/RankView/RankScrollView/Child0/RankCell(Clone)/RankNumText\tText\t1\n", screens[1]);
        Assert.Matches("UIRoot/RankView/RankScrollView/Child0/RankCell\\(Clone\\)/NameText\tText\t[^\n]+", screen);
        Assert.Matches("UIRoot/RankView/MyRank\tText\tMy rank [^\n]*[0-9]", screen);
        Assert.Contains("UIRoot/RankView/RankScrollView/Child0/RankCell(Clone)/NameText\tText\tPfRaul", screens[2]);
        // the union tab lists the unions, and locates the own union and its rank
        Assert.Contains("UIRoot/RankView/RankScrollView/Child0/RankCell(Clone)/NameText\tText\tRavens", screens[3]);
        Assert.Matches("UIRoot/RankView/MyRank\tText\tUnion rank [^\n]*[0-9]", screens[3]);
    }

    [Fact]
    public void ResourceAtTheWarehouseShowsRed()
    {
        string screen = GameRun.Host(NewPlayer("PfWendy") + "click GMBtn\ntype GMInputField addres 100000\nclick GMSend\nwait 1\nscreen\n");
        // The GM command adds enough that steel equals the 100K limit, and the amount is then
        // drawn in red.
        Assert.Contains(GameRun.MainCity + "SteelText\tText\t<color=#FF4E4E>100K</color> /100K", screen);
    }
}
