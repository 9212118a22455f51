using Xunit;

public class LoginTests
{
    [Fact]
    public void StartShowsTheLoginScreen()
    {
        string screen = GameRun.Host("screen\n");
        Assert.Contains(GameRun.Login + "EnterGame\tButton\tEnter Game", screen);
        Assert.Contains(GameRun.Login + "enterGame/InputField\tInputField", screen);
    }

    [Fact]
    public void NewPlayerChoosesAPlanetAndReachesTheMainCity()
    {
        string screen = GameRun.Host(GameRun.Enter + "screen\n" + GameRun.CreatePlayer("Alice", 2) + "screen\n");
        Assert.Contains(GameRun.PlaceSelect + "starMap2\tButton\tBeta", screen);
        Assert.Contains(GameRun.MainCity + "NameText1\tText\t<color=#8DD0FF>Alice</color>", screen);
        Assert.Contains(GameRun.MainCity + "SteelText\tText\t<color=#8DB6D9>5000</color> /100K", screen);
    }

    [Fact]
    public void ReturningPlayerGoesStraightToTheMainCity()
    {
        string device = GameRun.NewDataFolder();
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Bob", 1), device);
        string screen = GameRun.Host(GameRun.Enter + "screen\n", device);
        Assert.DoesNotContain(GameRun.PlaceSelect, screen);
        Assert.Contains(GameRun.MainCity + "NameText1\tText\t<color=#8DD0FF>Bob</color>", screen);
    }

    [Fact]
    public void TakenNameIsRefusedAndThePlanetChoiceStays()
    {
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Carol", 1));
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Carol", 1) + "screen\n");
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThis name is taken", screen);
        Assert.Contains(GameRun.PlaceSelect + "SureBtn", screen);
        Assert.DoesNotContain(GameRun.MainCity, screen);
    }

    [Fact]
    public void ShortOrSensitiveNamesAreRefusedByTheServer()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("A", 1) + "screen\n" + GameRun.CreatePlayer("TheGM", 1) + "screen\n");
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThe name is too short", screen);
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThe name has invalid characters", screen);
        Assert.DoesNotContain(GameRun.MainCity, screen);
    }

    [Fact]
    public void LoginScreenShowsTheShippedNotices()
    {
        string screen = GameRun.Host("click " + GameRun.Login + "gameNotice/announcement\nwait 1\nscreen\n");
        Assert.Contains("UIRoot/AnnouncementView/TitleScrollContent/TtleCell(Clone)/AnnouncementText\tText\tWelcome", screen);
        Assert.Contains("UIRoot/AnnouncementView/TitleScrollContent/TtleCell(Clone)/AnnouncementText\tText\tUpdate", screen);
        Assert.Contains("UIRoot/AnnouncementView/ContentText\tText\tServer 1 is open.", screen);
    }
}
