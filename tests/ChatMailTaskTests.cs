using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class ChatMailTaskTests
{
    const string Chat = "UIRoot/ChatView/";
    const string Notify = "UIRoot/CommonView/NotifyText\tText\t";

    // Two players on one planet: the second one's line reaches the first one's main city while it waits. Planet 2,
    // where the other classes' tests, run alongside, share no lines that would come after it.
    [Fact]
    public async Task ChatLineReachesThePlanet()
    {
        // Davin enters first and stays in the main city for 18 seconds, long enough for Bobby's
        // line to arrive while he waits.
        Task<string> dave = Task.Run(() => GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Davin", 2) + "wait 18\nscreen\n"));
        // Gives Davin's start a head start, so he is on the planet before Bobby sends.
        Thread.Sleep(4000);
        string bob = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Bobby", 2) + "click ChatButton\nwait 1\n" +
            "type InputFieldContent Hello all\nclick SendBtn\nwait 2\nscreen\n");
        Assert.Contains(Chat + "TypeTitleTxt\tText\tPlanet", bob);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/NameText\tText\tBobby", bob);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\tHello all", bob);
        // One of the three sends is used.
        Assert.Contains(Chat + "RemainSendNun\tText\t(2/3)", bob);
        Assert.Contains(GameRun.MainCity + "NewLatestChatPanel/FirstChatText\tText\tBobby: Hello all", await dave);
    }

    // A new union's founder gets its channel: the union tab takes a line, shown with the union's name.
    [Fact]
    public void UnionChannelOpensWithTheUnion()
    {
        // Tab 2 of TagPanel is the union channel.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Ulla", 2) + "click MenuAlliance\nwait 1\n" +
            "click thirdPopView\ntype InputFieldUnionName Owls\nclick CreattBtn\nwait 2\nclick BackButton\nclick ChatButton\n" +
            "tab TagPanel 2\ntype InputFieldContent Hi owls\nclick SendBtn\nwait 2\nscreen\n");
        // Union lines put the union's name in brackets before the sender's.
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/NameText\tText\t[Owls]Ulla", screen);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\tHi owls", screen);
    }

    [Fact]
    public void SecondLineWithinTheCooldownIsHeldBack()
    {
        // The second send comes 1 second after the first, inside the cooldown.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Erin", 2) + "click ChatButton\nwait 1\n" +
            "type InputFieldContent one\nclick SendBtn\nwait 1\ntype InputFieldContent two\nclick SendBtn\nscreen\n");
        Assert.Contains(Notify + "Wait before sending again", screen);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\tone", screen);
        // Only the first line appears in the list.
        Assert.Single(Regex.Matches(screen, @"ChatCell\(Clone\)/WordTxt\t"));
    }

    const string Mail = "UIRoot/MailMainView/";
    const string Tips = "UIRoot/CommonView/AwardTips/NumTipShowContent/NumTipItem_new(Clone)/";

    // One player writes to another (first to a name nobody has), who finds it in the mail view.
    [Fact]
    public void MailReachesItsReceiver()
    {
        // Carina has to exist before Bodo writes to her; her folder lets the later run resume her.
        string carol = GameRun.NewDataFolder();
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Carina", 1), carol);
        string bob = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Bodo", 2) + "click MenuMail\nwait 1\n" +
            "click SendMailBtn\nwait 1\ntype ReceiverInput Nobodyhere\ntype ContentInput Hi\nclick SendButton\nwait 1\nscreen\n" +
            "type ReceiverInput Carina\ntype ContentInput Hello Carina\nclick SendButton\nwait 1\nscreen\n");
        Assert.Contains(Notify + "No player has this name", bob);
        Assert.Single(Regex.Matches(bob, "UIRoot/SendMailView/SendButton"));   // open after the refusal, closed after the send
        string screen = GameRun.Host(GameRun.Enter + "wait 1\nclick MailTip\nwait 1\nscreen\n", carol);
        Assert.Contains(Mail + "MailListView/Child0/MailCell(Clone)/CellTitle\tText\tFrom:Bodo", screen);
        Assert.Contains(Mail + "MailListView/Child0/MailCell(Clone)/CellContent\tText\tHello Carina", screen);
        Assert.Contains(Mail + "TopicTxt\tText\tMail from Bodo", screen);
    }

    // A new player's welcome mail carries coins: claiming them shows the award and the new total.
    [Fact]
    public void MailAttachmentIsClaimed()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Milla", 3) + "click MailTip\nwait 1\nscreen\n" +
            "click GetAwardBtn\nwait 1\nscreen\n");
        Assert.Contains(Mail + "MailContent\tText\tWelcome, Milla! Here are some coins to start with.", screen);
        Assert.Contains(Mail + "FujianListContent/FujianCell(Clone)/FujianNum\tText\t100", screen);
        Assert.Contains(Tips + "ItemName\tText\tCoin", screen);
        Assert.Contains(Tips + "ItemNum\tText\t100", screen);
        // 100 at start plus the attachment's 100.
        Assert.Contains("GoldNum\tText\tCoins\n<color=#8DD0FF>200</color>", screen);
    }

    // The first main-line task is met by a new city: the mission button claims it and the next one shows; the
    // next one, unfinished, leads to the buildings.
    [Fact]
    public void MainTaskRewardIsClaimedAndTheNextTaskShows()
    {
        // The first MissionButton claims the finished task; the second, on the unfinished one,
        // opens the buildings.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Tasha", 3) + "click MissionButton\nwait 1\nscreen\n" +
            "click MissionButton\nwait 2\nscreen\n");
        Assert.Contains(Tips + "ItemName\tText\tCoin", screen);
        Assert.Contains(Tips + "ItemNum\tText\t1000", screen);
        Assert.Contains(Tips + "ItemName\tText\tTitanium", screen);
        Assert.Contains(Tips + "ItemNum\tText\t500", screen);
        Assert.Contains(GameRun.MainCity + "MissionText\tText\tUpgrade the Warehouse to level 2 0/2", screen);
        Assert.Contains("UIRoot/BuildingTreeView/TitleText\tText\tBuildings", screen);   // an unfinished one leads to the buildings
    }

    // A mail's sender opens his detail; blocking him there hides his chat from then on. The black tab shows his union.
    [Fact]
    public async Task BlockedSendersChatIsHidden()
    {
        // Separate folders keep Cilla and Bruno as two players, each resumed by its own later run.
        string cilla = GameRun.NewDataFolder(), bruno = GameRun.NewDataFolder();
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Cilla", 2), cilla);
        // Bruno founds Bears so that his chat lines and his black-list cell carry the union.
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Bruno", 2) + "click MenuAlliance\nwait 1\nclick thirdPopView\n" +
            "type InputFieldUnionName Bears\nclick CreattBtn\nwait 2\nclick BackButton\nclick MenuMail\nwait 1\nclick SendMailBtn\nwait 1\n" +
            "type ReceiverInput Cilla\ntype ContentInput Hi Cilla\nclick SendButton\nwait 1\n", bruno);
        // Cilla blocks Bruno from his mail's detail, then stays in chat for 14 seconds while Bruno
        // sends.
        Task<string> blocker = Task.Run(() => GameRun.Host(GameRun.Enter + "click MailTip\nwait 1\nclick NameTXt\nwait 1\n" +
            "click AddBlackBtn\nwait 1\nscreen\nclick CloseBtn\nclick BackButton\nwait 1\nclick ChatButton\nwait 14\nscreen\n" +
            "tab TagPanel 3\nwait 1\nscreen\n", cilla));
        // Lets Cilla block Bruno and open the chat before Bruno's line goes out.
        Thread.Sleep(8000);
        string sender = GameRun.Host(GameRun.Enter + "click ChatButton\nwait 1\ntype InputFieldContent Hello all\nclick SendBtn\nwait 2\nscreen\n", bruno);
        string screen = await blocker;
        Assert.Contains("UIRoot/PowerDetailView/DetailUserName\tText\tBruno", screen);
        Assert.Contains("UIRoot/PowerDetailView/AddBlackBtnTxt\tText\tUnblock", screen);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/NameText\tText\t[Bears]Bruno", sender);
        Assert.Contains(Chat + "TypeTitleTxt\tText\tPlanet", screen);
        // Bruno's line reached the planet, as his own screen shows, but not Cilla's list.
        Assert.DoesNotContain("ChatCell(Clone)/NameText\tText\t[Bears]Bruno", screen);
        // The last listing is the black-list tab's.
        string black = screen.Substring(screen.LastIndexOf("UIRoot/ChatView/TypeTitleTxt"));
        Assert.Contains(Chat + "TypeTitleTxt\tText\tBlack list", black);
        Assert.Contains("BlackCell(Clone)/UserName\tText\tBruno", black);
        Assert.Contains("BlackCell(Clone)/UserUnion\tText\tBears", black);
    }

    // Past the main line the task list opens: a finished task of it is claimed there and the next one of its
    // category takes its place.
    [Fact]
    public void TaskListTaskIsClaimed()
    {
        const string View = "UIRoot/TaskView/";
        const string Tree = "UIRoot/BuildingTreeView/BuildingPanel/", Info = "UIRoot/BuildingInfoView/";
        const string Upgrade = "click " + Info + "ShengjiButton\n", Now = Upgrade + Upgrade;   // begun, then finished for tokens
        Func<int, string> building = cId => "click " + Tree + cId + "/BuildingButton\n";
        const string Back = "click " + Info + "BackButton\n";
        // The buildings are upgraded first, so the later MissionButton clicks pass the main line
        // and reach the task list.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Tilda", 3) + "click MissionButton\n" +
            "click MenuCitys\n" + building(60001) + Now + Back + building(60400) + Now + Now + Back + building(60500) + Now + Now +
            Back + building(60600) + Now + Back + "click UIRoot/BuildingTreeView/BackButton\n" +
            "click MissionButton\nwait 1\nclick MissionButton\nwait 1\nclick MissionButton\nwait 1\nscreen\nclick HandleButton\nwait 1\nscreen\n");
        // Listings from this index on come after HandleButton; those before it, before the claim.
        int claimed = screen.LastIndexOf("UIRoot/CommonView/RollNotifier");
        Assert.Contains(View + "TaskListContent/GrowPanel(Clone)/CellTitleText\tText\tGrowth task", screen);
        Assert.Contains(View + "TaskNameText\tText\tBuild the Crystal Mine", screen.Substring(0, claimed));
        Assert.Contains(View + "HandleText\tText\tClaim reward", screen.Substring(0, claimed));
        Assert.Contains(Tips + "ItemNum\tText\t200", screen.Substring(claimed));
        Assert.DoesNotContain("TaskCellNameText\tText\tBuild the Crystal Mine", screen.Substring(claimed));
        Assert.Contains(View + "TaskListContent/TaskCell(Clone)/TaskCellNameText\tText\tBuild the Hydrogen Plant", screen.Substring(claimed));
    }

    // With a full warehouse the reward would be partly lost: the game asks first, and Cancel claims nothing.
    [Fact]
    public void TaskRewardPastTheWarehouseAsksAndCancelKeepsTheTask()
    {
        // The GM command fills the resources, so the task's reward would pass the warehouse's
        // limit.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Wanda", 3) +
            "click GMBtn\ntype GMInputField addres 100000\nclick GMSend\nwait 1\nclick MissionButton\nwait 1\nscreen\n" +
            "click cancelButton\nwait 1\nscreen\n");
        // From the last listing on, the state after Cancel.
        int cancelled = screen.LastIndexOf("UIRoot/CommonView/RollNotifier");
        Assert.Contains("thirdPopView(Clone)/contentText\tText\tThe warehouse is too small, the rest will be lost. Claim anyway?", screen);
        Assert.DoesNotContain("thirdPopView", screen.Substring(cancelled));
        // No award tip anywhere: nothing was claimed.
        Assert.DoesNotContain(Tips, screen);
        // The task stays at 1/1, unclaimed.
        Assert.Contains(GameRun.MainCity + "MissionText\tText\tHave a level 1 Command Center 1/1", screen.Substring(cancelled));
    }

    // The galaxy's first chapter is over and reached: its reward is claimed from the chronicle view.
    [Fact]
    public void ChronicleChapterRewardIsClaimed()
    {
        const string Cell = "UIRoot/ChronicleView/ChronicleContentScrollView/Child0/GalaxyInfoPanel(Clone)/GalaxyInfoBg/";
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Chrissy", 2) + "click MenuChronicle\nwait 2\nscreen\n" +
            "click GetAward\nwait 1\nscreen\n");
        // Before this index the chapter is shown before its claim; after it, the view once
        // claimed.
        int claimed = screen.LastIndexOf("UIRoot/ChronicleView/TitleText");
        Assert.Contains("UIRoot/ChronicleView/TitleText\tText\tChronicle", screen);
        Assert.Contains(Cell + "TaskName\tText\tChapter 1", screen);
        Assert.Contains(Cell + "GetAward\tButton\tClaim", screen.Substring(0, claimed));
        Assert.Contains(Tips + "ItemName\tText\tDiamond", screen);
        Assert.Contains(Tips + "ItemNum\tText\t100", screen);
        // claimed, the view goes on to the chapter under way
        Assert.Contains(Cell + "TaskName\tText\tChapter 2", screen.Substring(claimed));
        Assert.DoesNotContain(Cell + "GetAward", screen.Substring(claimed));
    }

    // Holding the voice button records (silence, from the player's microphone); the line goes out with its seconds.
    [Fact]
    public void VoiceLineIsRecordedAndSent()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Vesna", 3) + "click ChatButton\nwait 1\n" +
            "press VoiceBtn\nwait 2\nrelease VoiceBtn\nwait 1\nscreen\n");
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/NameText\tText\tVesna", screen);
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/WordTxt\tText\t3''", screen);   // press and release take half a second each
        Assert.Contains(Chat + "ChatListView/Child0/ChatCell(Clone)/VoicePlayBtn\tButton", screen);
    }

    [Fact]
    public void VoiceWithoutAMicrophoneIsRefused()
    {
        string screen;
        // An empty value means no microphone is found.
        Environment.SetEnvironmentVariable("UNITY_MICROPHONE", "");   // the player has no microphone
        try
        {
            screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Mina", 3) + "click ChatButton\nwait 1\n" +
                "press VoiceBtn\nwait 1\nrelease VoiceBtn\nscreen\n");
        }
        finally
        {
            // null removes the variable, so later runs no longer find it empty.
            Environment.SetEnvironmentVariable("UNITY_MICROPHONE", null);
        }
        Assert.Contains("thirdPopView(Clone)/contentText\tText\tNo microphone found", screen);
        // Nothing was recorded, so no line was sent.
        Assert.DoesNotContain(Chat + "ChatListView/Child0/", screen);
    }
}
