using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class ChatMailTaskTests
{
    const string Chat = "UIRoot/ChatView/";
    const string Notify = "UIRoot/CommonView/NotifyText\tText\t";

    // Two players on one planet: the second one's line reaches the first one's main city while it waits.
    [Fact]
    public async Task ChatLineReachesThePlanet()
    {
        Task<string> dave = Task.Run(() => GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Davin", 1) + "wait 14\nscreen\n"));
        Thread.Sleep(4000);
        string bob = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Bobby", 1) + "click ChatButton\nwait 1\n" +
            "type InputFieldContent Hello all\nclick SendBtn\nwait 2\nscreen\n");
        Assert.Contains(Chat + "TypeTitleTxt\tText\tPlanet", bob);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/NameText\tText\tBobby", bob);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\tHello all", bob);
        Assert.Contains(Chat + "RemainSendNun\tText\t(2/3)", bob);
        Assert.Contains(GameRun.MainCity + "NewLatestChatPanel/FirstChatText\tText\tBobby: Hello all", await dave);
    }

    [Fact]
    public void SecondLineWithinTheCooldownIsHeldBack()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Erin", 2) + "click ChatButton\nwait 1\n" +
            "type InputFieldContent one\nclick SendBtn\nwait 1\ntype InputFieldContent two\nclick SendBtn\nscreen\n");
        Assert.Contains(Notify + "Wait before sending again", screen);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\tone", screen);
        Assert.DoesNotContain(Chat + "ChatListView/Child1/", screen);
    }
}
