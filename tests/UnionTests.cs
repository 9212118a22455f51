/*
 * Covers union life through scripted client runs: creating and naming a union, applying, inviting,
 * leaving, notices, logs, donations, offices and kicks, disbanding, diplomacy and map marks, then
 * a war between two unions on the map. NewPlayer and UnionWithMember give each player a data
 * folder of its own. Later runs on that folder begin with GameRun.Enter or MapTests.Again, so one
 * player's state carries across runs while another player acts in between. CreateUnion is a script
 * fragment other classes reuse. The extern alias server gives the war test the server's
 * World.StarWidth for reckoning where a city falls in its row.
 */
extern alias server;
using System.Text.RegularExpressions;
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
        // Only the folder is returned and the run's output is dropped, so callers dump in later
        // runs on that folder.
        string device = GameRun.NewDataFolder();
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(name, 1) + more, device);
        return device;
    }

    /// <summary>
    /// [^1] picks the last dump, the state at the end of the script.
    /// </summary>
    static string Last(string output) => GameRun.Screens(output)[^1];

    /// <summary>
    /// Opens the alliance menu, goes from the popup to the name field, types the name and presses
    /// create.
    /// </summary>
    internal static string CreateUnion(string name) =>
        "click MenuAlliance\nwait 1\nclick thirdPopView\ntype InputFieldUnionName " + name + "\nclick CreattBtn\nwait 2\n";

    [Fact]
    public void PlayerCreatesAUnionAndItsMainScreenOpens()
    {
        // CreattBtn is pressed once with the name field empty, then again after typing the name.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnFounder", 1) +
            "click MenuAlliance\nwait 1\nclick thirdPopView\nclick CreattBtn\nscreen\n" +
            "type InputFieldUnionName Stars\nclick CreattBtn\nwait 2\nscreen\n");
        Assert.Contains(Notify + "The union name must not be empty", screen);
        Assert.Contains(Main + "UnionNameTxt\tText\tStars", screen);
        Assert.Contains(Main + "LeaderNameTxt\tText\tUnFounder", screen);
        // A new union has its founder as leader, one of 50 members and level 1.
        Assert.Contains(Main + "NumTxt\tText\t1/50", screen);
        Assert.Contains(Main + "UnionLvTxt\tText\tLv.1", screen);
    }

    [Fact]
    public void TakenUnionNameIsRefused()
    {
        // The first player's run takes the name; the second, in its own run, tries the same name
        // and never reaches the main view.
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
        // The member's run searches once with an empty field, then for Comets; the cell found
        // reads Applied.
        string applied = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick thirdPopView\nclick SearchBtn\nscreen\n" +
            "type InputFieldSearch Comets\nclick SearchBtn\nwait 2\nscreen\n", member);
        Assert.Contains(Notify + "Enter a union name", applied);
        Assert.Contains("UnionCell(Clone)/UnionName\tText\tComets", applied);
        Assert.Contains("UnionCell(Clone)/JoinBtnTxt\tText\tApplied", applied);

        // The leader's run dumps the manager view with UnTail's application before AgreeBtn takes
        // it.
        string agreed = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick UnionMgrBtn\nscreen\nclick AgreeBtn\nwait 1\n", leader);
        Assert.Contains("ApplyCell(Clone)/UserName\tText\tUnTail", agreed);

        // The member's run dumps the main view and leaves through the manager's QuitBtn. It then
        // reopens the alliance menu and searches for Comets again.
        string joined = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 2\nscreen\n" +
            "click UnionMgrBtn\nclick QuitBtn\nclick okButton\nwait 2\nclick MenuAlliance\nwait 1\nscreen\n" +
            "type InputFieldSearch Comets\nclick SearchBtn\nwait 1\nscreen\n", member);
        // With UnTail in, the union counts 2 of 50 and the log records the join.
        Assert.Contains(Main + "NumTxt\tText\t2/50", joined);
        Assert.Contains(Main + "LogContentTxt\tText\tUnTail joined", joined);
        // After leaving, the last dump is the join view again, with its create button.
        Assert.Contains(Join + "CreattBtn", Last(joined));
        // quitting starts the cool-down (t_anything 72, an hour): applying within it is refused
        Assert.Contains(Join + "remainTimeTxt\tText\t00:59:", Last(joined));
        Assert.Contains(Notify + "Cooling down after leaving a union", Last(joined));
    }

    // A member invites a new player, who accepts: returns the leader's device, the member's device and the member's
    // screens while accepting.
    static (string leader, string member, string screen) UnionWithMember(string leaderName, string memberName, string union)
    {
        string member = NewPlayer(memberName);
        // The leader's run creates the union and searches for the member by name in the manager
        // view, which sends the invitation. The member must already exist, so it is made first.
        string leader = NewPlayer(leaderName, CreateUnion(union) + "click UnionMgrBtn\ntype InputFieldSearch " + memberName + "\nclick SearchBtn\nwait 1\n");
        // The member's run dumps the join view with the invitation, then accepts with AgreeBtn and
        // dumps again.
        string screen = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick thirdPopView\nscreen\nclick AgreeBtn\nwait 3\nscreen\n", member);
        return (leader, member, screen);
    }

    [Fact]
    public void LeaderInvitesAPlayerWhoAccepts()
    {
        string screen = UnionWithMember("UnHost", "UnGuest", "Moonbase").screen;
        // The invitation cell names the union and its leader; after accepting, the main view
        // counts 2 of 50.
        Assert.Contains(Join + "InviteListContent/InviteCell(Clone)/UnionName\tText\tMoonbase", screen);
        Assert.Contains(Join + "InviteListContent/InviteCell(Clone)/UnionLeader\tText\tUnHost", screen);
        Assert.Contains(Main + "NumTxt\tText\t2/50", screen);
    }

    [Fact]
    public void MainScreenShowsTheNoticeTheLogAndTakesDonations()
    {
        // The script sets the notice and opens the log. It then tries to donate with nothing
        // chosen, donates 1500 on each of two sliders, and backs out to the main city.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnScribe", 1) + CreateUnion("Quills") +
            "click NoticeModifyBtn\ntype NoticeModifyContent Hello all\nclick ModifyBtn\nwait 1\nclick UnionLogBtn\n" +
            "click contributeBtn\nclick btn1\nscreen\nset Slider1 1500\nset Slider2 1500\nclick btn1\nwait 2\nscreen\n" +
            "click BackButton\nclick BackButton\nclick BackButton\nwait 1\nscreen\n");
        Assert.Contains(Main + "NoticeContenTxt\tText\tHello all", screen);
        Assert.Matches("LogContentCell\\(Clone\\)\tText\t[0-9]{2}:[0-9]{2}  UnScribe created the union", screen);
        Assert.Contains(Notify + "Choose the resources to donate", screen);
        // The two donations of 1500 show contributeTxt at 30/1000.
        Assert.Contains(Main + "contributeTxt\tText\t30/1000", screen);
        Assert.Matches("MainInterfaceView/SteelText\tText\t<color=#[0-9A-F]+>35[0-9]{2}</color>", Last(screen));   // 5000 less 1500, and what was made since
    }

    [Fact]
    public void LeaderAppointsKicksAndDisbands()
    {
        // Only the leader's folder is needed; the member acts only inside UnionWithMember.
        string leader = UnionWithMember("UnBoss", "UnCrew", "Anchors").leader;
        // the member is the second row: the list is scrolled to its end before each click on a row; first a city leader is
        // asked for where the union has no city
        // first the leadership is handed to the member and the handover cancelled again
        string[] screens = GameRun.Screens(GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick UnionMemberBtn\nwait 1\n" +
            "set MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick SetJobBtn\nclick LeaderBtn\nwait 1\n" +
            "set MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick SetJobBtn\nscreen\nclick LeaderBtn\nwait 1\n" +
            "set MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick SetJobBtn\nclick CityLeaderBtn\nwait 2\nclick AppointBtn\nscreen\nclick BackButton\nwait 1\n" +
            "set MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick SetJobBtn\nclick OfficeBtn\nwait 1\nset MemberListView 0\nscreen\n" +
            "click memberCell(Clone)\nwait 1\nclick PutoutBtn\nscreen\nclick okButton\nclick SetJobBtn\nclick OfficeBtn\nwait 1\n" +
            "set MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick PutoutBtn\nclick okButton\nwait 1\nclick coordTxt\nscreen\n" +
            "click okButton\nclick BackButton\nclick UnionMgrBtn\nclick BreakBtn\nclick okButton\nwait 2\nscreen\n", leader));
        // screens[1] is taken with the handover running: the button offers to cancel it, and both
        // the panel and the member's row count down from under a minute.
        Assert.Contains("SetJobPanel(Clone)/LeaderBtnTxt\tText\tCancel handover", screens[1]);
        Assert.Matches("SetJobPanel\\(Clone\\)/RetireTimeTxt\tText\t00:00:5[0-9]", screens[1]);
        Assert.Matches("memberCell\\(Clone\\)/RetireTxt\tText\tHandover in: 00:00:5[0-9]", screens[1]);
        // In screens[2] the city leader view finds no city, and AppointBtn with none chosen gives
        // the notice.
        Assert.Contains("UIRoot/SetUnionCityLeaderView/NOUniontCityText\tText\tThe union has no cities", screens[2]);
        Assert.Contains(Notify + "Choose a city", screens[2]);
        // In screens[3], after OfficeBtn, the member is an Officer on planet 1. No handover timer
        // remains, so the second LeaderBtn click cancelled it.
        Assert.Contains("UIRoot/UnionMembersView/titleTxt8\tText\tCity led", screens[3]);
        Assert.Contains("memberCell(Clone)/UserName\tText\tUnCrew", screens[3]);
        Assert.Contains("memberCell(Clone)/WorkTxt\tText\tOfficer", screens[3]);
        Assert.Contains("memberCell(Clone)/StarName\tText\t1", screens[3]);     // the member's planet
        Assert.DoesNotContain("memberCell(Clone)/RetireTxt", screens[3]);
        // In screens[4] kicking an Officer is refused. OfficeBtn is then clicked again, after
        // which the kick in the next step goes through.
        Assert.Contains("thirdPopView(Clone)/contentText\tText\tOnly a plain member can be kicked or appointed", screens[4]);
        // In screens[5] the member has left the list, and clicking coordTxt opens a popup whose
        // text ends in coordinates in parentheses.
        Assert.DoesNotContain("memberCell(Clone)/UserName\tText\tUnCrew", screens[5]);
        Assert.Matches("thirdPopView\\(Clone\\)/contentText\tText\t[^\n]*\\([0-9]+,[0-9]+\\)", screens[5]);
        // screens[6] follows BreakBtn and okButton, and neither the main nor the manager view
        // remains.
        Assert.DoesNotContain(Main, screens[6]);
        Assert.DoesNotContain(Manager, screens[6]);
    }

    [Fact]
    public void LeaderMakesAnotherUnionAFriend()
    {
        NewPlayer("UnRival", CreateUnion("Suns"));
        // UnRival's union Suns exists first. UnEnvoy's run searches for a name no union has, then
        // its own union, then Suns, whose relation is set with GoodBtn.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnEnvoy", 1) + CreateUnion("Planets") +
            "click UnionWaiJiaoBtn\nwait 1\ntype InputFieldSearch Nobody\nclick SearchBtn\nwait 1\nscreen\n" +
            "type InputFieldSearch Planets\nclick SearchBtn\nwait 1\nscreen\n" +
            "type InputFieldSearch Suns\nclick SearchBtn\nwait 2\nclick SetWaijiaoBtn\nclick GoodBtn\nwait 1\n" +
            "click BackButton\nclick BackButton\nwait 2\nscreen\n");   // the first Back closes the relation panel
        Assert.Contains(Notify + "No union by that name", screen);
        Assert.Contains(Notify + "That is your own union", screen);
        Assert.Contains(Main + "BadBtnTxt\tText\tHostile", screen);
        // The relation list then holds Suns, with its one member of 50, as Friendly.
        Assert.Contains("WaijiaoCell(Clone)/UnionName\tButton\tSuns", screen);
        Assert.Contains("WaijiaoCell(Clone)/UnionMember\tText\t1/50", screen);
        Assert.Contains("WaijiaoCell(Clone)/RelationTxt\tText\tFriendly", screen);
    }

    [Fact]
    public void LeaderMarksATileForTheUnionAndDeletesTheMark()
    {
        // The leader jumps the world map to 60,200 and marks that tile for the union as Rally. The
        // script then opens the mark list and its details with MangeBtn, and confirms with
        // okButton.
        string[] screens = GameRun.Screens(GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnScout", 1) + CreateUnion("Flags") +
            "click BackButton\nwait 1\nclick WorldMapButton\nwait 2\ntype xInput 60\ntype yInput 200\nclick okButton\nwait 3\n" +
            "click unionMarkButton\nwait 1\ntype InputFieldName Rally\nclick UIRoot/CommonView/Panel/thirdPopView(Clone)/okButton\nwait 2\n" +
            "click MenuAlliance\nwait 2\nclick UnionMarkBtn\nwait 1\nscreen\nclick MangeBtn\nscreen\nclick okButton\nwait 2\nscreen\n"));
        Assert.Contains("MarkCell(Clone)/MarkName\tText\tRally", screens[1]);
        Assert.Contains("MarkCell(Clone)/UserName\tText\tUnScout", screens[1]);
        // screens[1] lists the mark with its name, maker and coordinates. screens[2] is the
        // details popup, and the pattern leaves the name of its text widget open.
        Assert.Contains("MarkCell(Clone)/coordTxt\tButton\t60,200", screens[1]);
        Assert.Matches("thirdPopView\\(Clone\\)/[A-Za-z]+\tText\tMark details", screens[2]);
        // After okButton the list is empty and shows its tip, so the confirm deleted the mark.
        Assert.DoesNotContain("MarkCell(Clone)", screens[3]);
        Assert.Contains("UIRoot/UnionMarkView/NOMarkTipTxt\tText\tNo marks yet", screens[3]);
    }

    [Fact]
    public void PlayerInAUnionCannotTakeASecondInvitation()
    {
        // The guest is made first; each of the two leaders then creates a union and searches for
        // UnTwice in the manager view.
        string guest = NewPlayer("UnTwice");
        foreach (string name in new[] { "Alpha", "Beta" })
            NewPlayer("Un" + name, CreateUnion("Clan" + name) + "click UnionMgrBtn\ntype InputFieldSearch UnTwice\nclick SearchBtn\nwait 1\n");
        // the tip stays open, so the view stays after the first invitation is taken
        string screen = GameRun.Host(GameRun.Enter + "click MenuAlliance\nwait 1\nclick AgreeBtn\nwait 2\nscreen\nclick AgreeBtn\nwait 1\nscreen\n", guest);
        // ClanBeta's invitation is still listed after the first accept, and the second accept is
        // refused because the guest is now in a union.
        Assert.Contains(Join + "InviteListContent/InviteCell(Clone)/UnionName\tText\tClanBeta", GameRun.Screens(screen)[1]);
        Assert.Contains("thirdPopView(Clone)/contentText\tText\tYou are already in a union", GameRun.Screens(screen)[2]);
    }
}

// Runs alone, after the tests that run side by side, so that two players made one after the other are born next to
// each other (the server stand-in places each new city 5 tiles east of the last, 20 to a row).
[CollectionDefinition("Neighbours", DisableParallelization = true)]
public class Neighbours
{
}

[Collection("Neighbours")]
public class UnionWarTests
{
    const string Menu = "UIRoot/RegionMapview/menuLayer/";
    const string Power = "UIRoot/UnionPowerView/";
    const string Popup = "UIRoot/CommonView/Panel/thirdPopView(Clone)/";
    const string Redeem = "UIRoot/BuildingInterfaceView/ShuhuiPanel/";

    // A union takes the outpost between two cities, declares war on the union of the player west of it and occupies
    // that player's main city; the occupied player redeems it with resources.
    [Fact]
    public void UnionTakesAnOutpostDeclaresWarAndOccupiesAPlayerWhoRedeems()
    {
        // the occupied player, in a union with renown from one tile taken south of its city; made again while its city
        // is the last of its row, which has no neighbour east
        string prey, victim;
        // attempt numbers each retry's names, for example UnPrey0 with union Moons0, then UnPrey1
        // with Moons1. The post-increment leaves it one above the last union's number, hence Moons
        // + (attempt - 1) further down.
        int x, y, attempt = 0;
        do
        {
            prey = "UnPrey" + attempt;
            victim = GameRun.NewDataFolder();
            // Each attempt gets a new folder and runs the victim's setup: create the player, close
            // the sign-in, make a union, back out, and get ready to march.
            Match city = GameRun.City(GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(prey, 3) + MapTests.SignInClosed +
                UnionTests.CreateUnion("Moons" + attempt++) + "click BackButton\nwait 1\n" + MapTests.ReadyToMarch(10000), victim));
            x = int.Parse(city.Groups[1].Value);
            y = int.Parse(city.Groups[2].Value);
        } while (x % server::GameServer.World.StarWidth == 10 + 19 * 5);
        // In a later run on the victim's folder, the victim takes the tile at x, y + 2.
        GameRun.Host(MapTests.Again + MapTests.Jump(x, y + 2) + MapTests.Occupy(x, y + 2, 2), victim);

        string raider = GameRun.NewDataFolder();
        // Made straight after the victim, the raider's city is expected at x + 5 on the same y,
        // which the next line checks.
        Match east = GameRun.City(GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnRaider", 3) + MapTests.SignInClosed +
            UnionTests.CreateUnion("Raiders") + "click BackButton\nwait 1\n" + MapTests.ReadyToMarch(1000), raider));
        Assert.Equal((x + 5) + "," + y, east.Groups[1].Value + "," + east.Groups[2].Value);
        // A third player applies to Raiders through the search. The raider's run below agrees, and
        // this member is later made the outpost's leader.
        GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("UnWarden", 1) + MapTests.SignInClosed +
            "click MenuAlliance\nwait 1\nclick thirdPopView\ntype InputFieldSearch Raiders\nclick SearchBtn\nwait 2\n");
        string ring = "click " + (x + 1) + "_" + y + "\nwait 2\n";     // the tile of the occupied player's city next to the outpost
        // In the raider's run: accept the application, jump to x + 2, and occupy x + 3, then the
        // outpost at x + 2. Then inspect the victim's city tile and declare war twice, occupy that
        // tile, open the union's renown tab, and appoint the member as the outpost's city leader.
        string[] screens = GameRun.Screens(GameRun.Host(MapTests.Again + "click MenuAlliance\nwait 1\nclick UnionMgrBtn\nclick AgreeBtn\nwait 1\n" +
            "click BackButton\nclick BackButton\nwait 1\n" + MapTests.Jump(x + 2, y) + MapTests.Occupy(x + 3, y, 2) + MapTests.Occupy(x + 2, y, 3) +
            ring + "screen\nclick declareWar\nwait 1\nscreen\nclick " + Popup + "okButton\nwait 2\n" + ring + "click declareWar\nwait 1\nscreen\n" +
            MapTests.Occupy(x + 1, y, 4) +
            "click MenuAlliance\nwait 1\nclick UnionShengWangBtn\nwait 2\ntab TopTogPanel 1\nwait 1\nscreen\nclick BackButton\nwait 1\n" +
            "click UnionMemberBtn\nwait 1\nset MemberListView 0\nclick memberCell(Clone)\nwait 1\nclick SetJobBtn\nclick CityLeaderBtn\nwait 2\n" +
            "click CityCell(Clone)\nscreen\nclick AppointBtn\nwait 1\nclick BackButton\nwait 1\nclick UnionMemberBtn\nwait 1\nset MemberListView 0\nscreen\n", raider));
        // In screens[1] the victim's tile, named with its owner and coordinates, offers the kill
        // reward. screens[2] is the war confirmation, and screens[3] the refusal of a second
        // declaration.
        Assert.Contains(Menu + "groundName\tText\t" + prey + "(" + (x + 1) + "," + y + ")", screens[1]);
        Assert.Contains(Menu + "MiediText\tText\tKill reward", screens[1]);
        Assert.Contains(Popup + "contentText\tText\tDeclare war on this union?", screens[2]);
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tYour union is already at war", screens[3]);
        // In screens[4], the renown tab, the outpost at x + 2 is the union's one city and the
        // victim is listed under the union.
        Assert.Contains(Power + "CityListView/Child0/CityCell(Clone)/CityType\tText\tOutpost", screens[4]);
        Assert.Contains(Power + "CityListView/Child0/CityCell(Clone)/CoordTxt\tButton\t" + (x + 2) + "," + y, screens[4]);
        Assert.Contains(Power + "TypeListContent/TypeCell(Clone)/TypeNum\tText\t1", screens[4]);
        Assert.Contains(Power + "UnderListView/Child0/UnderCell(Clone)/UserName\tText\t" + prey, screens[4]);
        // In screens[5] the cell offers the outpost; after AppointBtn, screens[6] names it in the
        // member's row.
        Assert.Contains("UIRoot/SetUnionCityLeaderView/TipTxt\tText\tAppoint as leader of Outpost", screens[5]);
        Assert.Contains("memberCell(Clone)/LeaderCityTxt\tText\tOutpost", screens[6]);

        // Path of the redeem panel's resource sliders; the commands append 1 to 4 to it.
        const string slider = Redeem + "ResListPanel/SliderCellPanel(Clone)/Slider#";
        // The victim's run dumps its union's main view and opens its own city through MenuTroop.
        // It then presses redeem with nothing set, sets the sliders twice, and redeems through the
        // confirmation popup.
        screens = GameRun.Screens(GameRun.Host(MapTests.Again + "click MenuAlliance\nwait 2\nscreen\nclick BackButton\nwait 1\n" +
            "click MenuTroop\nwait 1\nclick UIRoot/CityView/CityListPanel/CityInfoPanel(Clone)/SkipButton\nwait 2\n" +
            "click UIRoot/BuildingInterfaceView/ShuhuiBtn\nwait 1\nclick " + Redeem + "okButton\nwait 1\nscreen\n" +
            "set " + slider + "1 10000\nset " + slider + "2 14000\nset " + slider + "3 14000\nset " + slider + "1 14000\nscreen\n" +
            "set " + slider + "1 12500\nset " + slider + "2 12500\nset " + slider + "3 12500\nset " + slider + "4 12500\nclick " + Redeem + "okButton\nwait 1\n" +
            "click " + Popup + "okButton\nwait 2\nscreen\n", victim));
        Assert.Contains("UIRoot/UnionMainView/PropertTitle\tText\tUnion bonus(occupied)", screens[1]);    // its leader is occupied
        // Redeeming with nothing set is refused, with the total shown as 0 of 50000.
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThe total is below the limit", screens[2]);
        Assert.Contains(Redeem + "contentText\tText\tResources to pay  <color=white>0</color>/50000", screens[2]);
        // a slider moved again is checked against the others only: 14000 three times make 42000, within the limit
        Assert.Contains(Redeem + "contentText\tText\tResources to pay  <color=white>42000</color>/50000", screens[3]);
        // 12500 on all four sliders makes 50000, the full amount. After the confirmation both the
        // redeem button and the panel are gone.
        Assert.DoesNotContain("UIRoot/BuildingInterfaceView/ShuhuiBtn", screens[4]);
        Assert.DoesNotContain(Redeem, screens[4]);

        // the war is kept: logged in again, the raider cannot declare it again; the union made hostile shows its renown
        screens = GameRun.Screens(GameRun.Host(MapTests.Again + MapTests.Jump(x + 2, y) + ring + "click declareWar\nwait 1\nscreen\n" +
            "click MenuAlliance\nwait 1\nclick UnionWaiJiaoBtn\nwait 1\ntype InputFieldSearch Moons" + (attempt - 1) + "\nclick SearchBtn\nwait 2\n" +
            "click SetWaijiaoBtn\nclick BadBtn\nwait 1\nclick BackButton\nclick BackButton\nwait 2\nscreen\n", raider));
        // The war declared before is still refused in a new run with no confirmation popup. The
        // Moons union, now marked hostile, shows renown starting with a non-zero digit.
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tYour union is already at war", screens[1]);
        Assert.DoesNotContain(Popup, screens[1]);
        Assert.Matches("WaijiaoCell\\(Clone\\)/Shengwang\tText\t[1-9]", screens[2]);

        // the outpost's output (t_output 150001) counts in the union's row of the resource output
        string output = GameRun.Host(MapTests.Again + "click " + GameRun.MainCity + "PlayInfoPanel\nwait 2\n" +
            "click UIRoot/PersonalInfoView/ResourceInfoPanel\nwait 2\nscreen\n", raider);
        Assert.Contains("UIRoot/PersonalInfoView/ResInfoView/UnionText\tText\t0 / 0 / 200 / 200", output);
    }
}
