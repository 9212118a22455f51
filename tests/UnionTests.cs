using Xunit;

public class UnionTests
{
    const string Join = "UIRoot/JoinUnionView/";
    const string Main = "UIRoot/UnionMainView/";
    const string Manager = "UIRoot/UnionManagerView/";
    const string Notify = "UIRoot/CommonView/NotifyText\tText\t";

    // A new player on a device of its own; returns the device.
    static string NewPlayer(string name, string more = "")
    {
        string device = GameRun.NewDataFolder();
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(name, 1) + more, device);
        return device;
    }

    // The last screen listing of a run's output.
    static string Last(string output) => output.Substring(output.LastIndexOf("UIRoot/CommonView/RollNotifier"));

    static string CreateUnion(string name) =>
        "click MenuAlliance\nwait 1\nclick thirdPopView\ntype InputFieldUnionName " + name + "\nclick CreattBtn\nwait 2\n";

    [Fact]
    public void PlayerCreatesAUnionAndItsMainScreenOpens()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnFounder", 1) +
            "click MenuAlliance\nwait 1\nclick thirdPopView\nclick CreattBtn\nscreen\n" +
            "type InputFieldUnionName Stars\nclick CreattBtn\nwait 2\nscreen\n");
        Assert.Contains(Notify + "The alliance name must not be empty", screen);
        Assert.Contains(Main + "UnionNameTxt\tText\tStars", screen);
        Assert.Contains(Main + "LeaderNameTxt\tText\tUnFounder", screen);
        Assert.Contains(Main + "NumTxt\tText\t1/50", screen);
        Assert.Contains(Main + "UnionLvTxt\tText\tLv.1", screen);
    }

    [Fact]
    public void TakenUnionNameIsRefused()
    {
        NewPlayer("UnFirst", CreateUnion("Twins"));
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnSecond", 1) + CreateUnion("Twins") + "screen\n");
        Assert.Contains(Notify + "This name is taken", screen);
        Assert.DoesNotContain(Main, screen);
    }

    [Fact]
    public void PlayerFindsAUnionAppliesAndTheLeaderAgrees()
    {
        string leader = NewPlayer("UnComet", CreateUnion("Comets"));
        string member = NewPlayer("UnTail");
        string applied = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick thirdPopView\nclick SearchBtn\nscreen\n" +
            "type InputFieldSearch Comets\nclick SearchBtn\nwait 2\nscreen\n", member);
        Assert.Contains(Notify + "Enter an alliance name", applied);
        Assert.Contains("UnionCell(Clone)/UnionName\tText\tComets", applied);
        Assert.Contains("UnionCell(Clone)/JoinBtnTxt\tText\tApplied", applied);

        string agreed = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick UnionMgrBtn\nscreen\nclick AgreeBtn\nwait 1\n", leader);
        Assert.Contains("ApplyCell(Clone)/UserName\tText\tUnTail", agreed);

        string joined = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 2\nscreen\n" +
            "click UnionMgrBtn\nclick QuitBtn\nclick okButton\nwait 2\nclick MenuAlliance\nwait 1\nscreen\n", member);
        Assert.Contains(Main + "NumTxt\tText\t2/50", joined);
        Assert.Contains(Main + "LogContentTxt\tText\tUnTail joined", joined);
        Assert.Contains(Join + "CreattBtn", Last(joined));
    }

    [Fact]
    public void LeaderInvitesAPlayerWhoAccepts()
    {
        string guest = NewPlayer("UnGuest");
        NewPlayer("UnHost", CreateUnion("Moonbase") + "click UnionMgrBtn\ntype InputFieldSearch UnGuest\nclick SearchBtn\nwait 1\n");
        string screen = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick thirdPopView\nscreen\nclick AgreeBtn\nwait 3\nscreen\n", guest);
        Assert.Contains(Join + "InviteListContent/InviteCell(Clone)/UnionName\tText\tMoonbase", screen);
        Assert.Contains(Join + "InviteListContent/InviteCell(Clone)/UnionLeader\tText\tUnHost", screen);
        Assert.Contains(Main + "NumTxt\tText\t2/50", screen);
    }

    [Fact]
    public void MainScreenShowsTheNoticeTheLogAndDonations()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnScribe", 1) + CreateUnion("Quills") +
            "click NoticeModifyBtn\ntype NoticeModifyContent Hello all\nclick ModifyBtn\nwait 1\nclick UnionLogBtn\n" +
            "click contributeBtn\nclick btn1\nscreen\n");
        Assert.Contains(Main + "NoticeContenTxt\tText\tHello all", screen);
        Assert.Matches("LogContentCell\\(Clone\\)\tText\t[0-9]{2}:[0-9]{2}  UnScribe created the alliance", screen);
        Assert.Contains(Notify + "Choose the resources to donate", screen);
    }

    [Fact]
    public void LeaderSeesHimselfAmongTheMembersAndDisbands()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnChief", 1) + CreateUnion("Embers") +
            "click UnionMemberBtn\nwait 1\nclick coordTxt\nscreen\nclick okButton\nclick BackButton\n" +
            "click UnionMgrBtn\nclick BreakBtn\nclick okButton\nwait 2\nscreen\n");
        Assert.Contains("UnionMembersView/MyMemberCell/UserName\tText\tUnChief", screen);
        Assert.Contains("UnionMembersView/MyMemberCell/WorkTxt\tText\tLeader", screen);
        Assert.Matches("thirdPopView\\(Clone\\)/contentText\tText\tGo to \\([0-9]+,[0-9]+\\)\\?", screen);
        Assert.DoesNotContain(Main, Last(screen));
        Assert.DoesNotContain(Manager, Last(screen));
    }

    [Fact]
    public void LeaderMakesAnotherUnionAFriend()
    {
        NewPlayer("UnRival", CreateUnion("Suns"));
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnEnvoy", 1) + CreateUnion("Planets") +
            "click UnionWaiJiaoBtn\nwait 1\ntype InputFieldSearch Nobody\nclick SearchBtn\nwait 1\nscreen\n" +
            "type InputFieldSearch Suns\nclick SearchBtn\nwait 2\nclick SetWaijiaoBtn\nclick GoodBtn\nwait 1\n" +
            "click BackButton\nclick BackButton\nwait 2\nscreen\n");   // the first Back closes the relation panel
        Assert.Contains(Notify + "No alliance by that name", screen);
        Assert.Contains("WaijiaoCell(Clone)/UnionName\tButton\tSuns", screen);
        Assert.Contains("WaijiaoCell(Clone)/UnionMember\tText\t1/50", screen);
        Assert.Contains("WaijiaoCell(Clone)/RelationTxt\tText\tFriendly", screen);
    }
}
