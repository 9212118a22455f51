extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.RegularExpressions;
using Xunit;

public class LoginTests
{
    [Fact]
    public void StartShowsTheLoginScreen()
    {
        System.Text.StringBuilder log = new System.Text.StringBuilder();
        // Only standard error reaches the log builder, which is where a missing language row would
        // be reported.
        string screen = GameRun.Host("screen\n", null, log);
        Assert.Contains(GameRun.Login + "EnterGame\tButton\tEnter Game", screen);
        Assert.Contains(GameRun.Login + "enterGame/InputField\tInputField", screen);
        // every language row read at start is there
        Assert.DoesNotContain("找不到语言包数据", log.ToString());
    }

    [Fact]
    public void NewPlayerChoosesAPlanetAndReachesTheMainCity()
    {
        // The planet choice is listed by the first screen command and the main city by the second,
        // so both checks run on the same output.
        string screen = GameRun.Host(GameRun.Enter + "screen\n" + GameRun.CreatePlayer("Alice", 2) + "screen\n");
        Assert.Contains(GameRun.PlaceSelect + "starMap2\tButton\tBeta", screen);
        Assert.Contains(GameRun.MainCity + "NameText\tText\tCommander", screen);
        Assert.Contains(GameRun.MainCity + "NameText1\tText\t<color=#8DD0FF>Alice</color>", screen);
        Assert.Contains(GameRun.MainCity + "SteelText\tText\t<color=#8DB6D9>5000</color> /100K", screen);
    }

    [Fact]
    public void ReturningPlayerGoesStraightToTheMainCity()
    {
        string device = GameRun.NewDataFolder();
        // This run's output is ignored; it only leaves the player's state in the device folder for
        // the next run.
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
        // Both names are tried in one run; since the server refuses each, the planet choice is
        // still on screen for the second attempt.
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("A", 1) + "screen\n" + GameRun.CreatePlayer("TheGM", 1) + "screen\n");
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThe name is too short", screen);
        Assert.Contains("UIRoot/CommonView/NotifyText\tText\tThe name has invalid characters", screen);
        Assert.DoesNotContain(GameRun.MainCity, screen);
    }

    [Fact]
    public void LoginScreenShowsTheShippedNotices()
    {
        // No Enter is needed here, because the notice button is on the login screen.
        string screen = GameRun.Host("click " + GameRun.Login + "gameNotice/announcement\nwait 1\nscreen\n");
        Assert.Contains("UIRoot/AnnouncementView/TitleScrollContent/TtleCell(Clone)/AnnouncementText\tText\tWelcome", screen);
        Assert.Contains("UIRoot/AnnouncementView/TitleScrollContent/TtleCell(Clone)/AnnouncementText\tText\tUpdate", screen);
        Assert.Contains("UIRoot/AnnouncementView/ContentText\tText\tServer 1 is open.", screen);
    }

    [Fact]
    public void UserAgreementOpensClosesAndOpensAgain()
    {
        string panel = "UIRoot/LoginMainView/ZUI/LoginMainFinalInterfaceView/LicensePanel/IconFrame/";
        string text = "LicenseTxtCell(Clone)/LicenseTxt\tText\tWelcome. By entering the game you accept this agreement.";
        // The three screen commands give screens[1] to [3]: agreement open, after OK, and open
        // again.
        string[] screens = GameRun.Screens(GameRun.Host("click LicenseBtn\nscreen\nclick sureBtn\nscreen\nclick LicenseBtn\nscreen\n"));
        Assert.Contains(text, screens[1]);
        Assert.Contains(panel + "MayBtnPanel/sureBtn\tButton\tOK", screens[1]);
        Assert.DoesNotContain(panel, screens[2]);
        Assert.Contains(text, screens[3]);
    }

    /// <summary>
    /// Opens the server list from the login screen and clicks the server item tagged #2.
    /// </summary>
    const string ServerList = "click " + GameRun.Login + "Server\nclick serverItem(Clone)#2\n";

    [Fact]
    public void ChoosingTheSecondServerLogsInThere()
    {
        string screen = GameRun.Host(ServerList + "click ConfirmBtn\nscreen\n" + GameRun.Enter + "screen\n");
        Assert.Contains(GameRun.Login + "Server/Text\tText\tServer 2", screen);
        Assert.Contains(GameRun.PlaceSelect + "SureBtn", screen);
    }

    [Fact]
    public void ServerUnderMaintenanceShowsItsNotice()
    {
        // a newer server list downloaded to the device, where the second server is under maintenance (status 0)
        string device = GameRun.NewDataFolder();
        string shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ResEx", "Android", "ServerIndexConfig.bytes"));
        // Only the first "Version": "1.0.0" becomes 1.0.1, so the list on the device is newer than
        // the shipped one.
        string list = new Regex("\"Version\": \"1.0.0\"").Replace(shipped, "\"Version\": \"1.0.1\"", 1);
        Directory.CreateDirectory(Path.Combine(device, "Config"));
        // Every "ServerStatus": 4 in the list becomes 0, not only the second server's.
        File.WriteAllText(Path.Combine(device, "Config", "ServerIndexConfig.json"), list.Replace("\"ServerStatus\": 4", "\"ServerStatus\": 0"));
        string screen = GameRun.Host(ServerList + "screen\n", device);
        Assert.Contains("UIRoot/CommonView/Panel/thirdPopView(Clone)/contentText\tText\tServer is full", screen);
    }

    // The connection is lost when the client asks for the ranking: the game reconnects with its token and the ranking
    // asked again is answered; a server that no longer knows the token (a restarted one) sends it to the login screen.
    [Fact]
    public void LostConnectionIsResumedWithTheToken()
    {
        List<int> firstRequests = new List<int>();
        string screen = RunDroppingRankRequest("Recon", false, firstRequests);
        // Index 0 holds the first message of the first connection; index 1 holds the first message
        // of the second connection, which must be the reconnect request.
        Assert.Equal((int)Message.ReqReconnect.MsgID.eMsgID, firstRequests[1]);
        Assert.Matches("UIRoot/RankView/MyRank\tText\tMy rank [^\n]*[0-9]", screen);
        // With restarted set, the reconnection reaches a new server that never issued the token.
        screen = RunDroppingRankRequest("ReconStale", true, new List<int>());
        Assert.Contains(GameRun.Login + "EnterGame\tButton", screen);
        Assert.DoesNotContain("UIRoot/RankView/MyRank\tText\tMy rank", screen);
    }

    static string RunDroppingRankRequest(string name, bool restarted, List<int> firstRequests)
    {
        // When restarted is false, both connections go to the same server.
        int first = StartServer(), second = restarted ? StartServer() : first;
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        int connections = 0;
        // The accept loop runs on a background thread for as long as the test process lives and
        // never stops on its own.
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = proxy.AcceptTcpClient();
                // Only the first accepted connection counts as first; every later one, such as the
                // reconnection, goes to the second port.
                bool firstConnection = connections++ == 0;
                TcpClient upstream = new TcpClient("127.0.0.1", firstConnection ? first : second);
                // Server to client is copied raw; the IOException caught here is the one raised
                // when Forward closes both clients.
                new Thread(() => { try { upstream.GetStream().CopyTo(client.GetStream()); } catch (IOException) { } }) { IsBackground = true }.Start();
                new Thread(() => Forward(client, upstream, firstConnection, firstRequests)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        // the device's newer server list points the game at the proxy
        string device = GameRun.NewDataFolder();
        string shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ResEx", "Android", "ServerIndexConfig.bytes"));
        string list = new Regex("\"Version\": \"1.0.0\"").Replace(shipped, "\"Version\": \"1.0.1\"", 1);
        // Every Port in the list is replaced with the proxy's port, so whichever server the game
        // picks it connects through the proxy.
        list = Regex.Replace(list, "\"Port\": *[0-9]+", "\"Port\": " + ((IPEndPoint)proxy.LocalEndpoint).Port);
        Directory.CreateDirectory(Path.Combine(device, "Config"));
        File.WriteAllText(Path.Combine(device, "Config", "ServerIndexConfig.json"), list);
        // The ranking is opened twice with the same command: first on the dropped connection, then
        // after returning from the view.
        string rank = "click " + GameRun.MainCity + "PanelMoreFunctionMask/MenuRank\nwait 2\n";
        // the day's sign-in view that opens after login is closed first, so that the map view is on top between views
        return GameRun.Host(GameRun.Enter + GameRun.CreatePlayer(name, 1) + "click UIRoot/ActivityView/backButton\nwait 1\n" + rank + "screen\nclick UIRoot/RankView/BackButton\nwait 1\n" + rank + "screen\n", device);
    }

    // Client to server, message by message (noting each connection's first); on the first connection a ranking
    // request closes both ends instead.
    static void Forward(TcpClient client, TcpClient upstream, bool dropOnRank, List<int> firstRequests)
    {
        int id;
        byte[] body;
        try
        {
            // Wire.Read yields one message id and body per call; the loop ends when it returns
            // false, and first is true only on the first pass.
            for (bool first = true; server::GameServer.Wire.Read(client.GetStream(), out id, out body); first = false)
            {
                if (first) lock (firstRequests) firstRequests.Add(id);
                // Breaking out before the write means the ranking request never reaches the
                // server, and the closes below end both sockets.
                if (dropOnRank && id == (int)Message.ReqRank.MsgID.eMsgID) break;
                byte[] head = new byte[8];
                for (int i = 0; i < 4; i++)
                {
                    // The header is big-endian: 4 bytes of length, equal to the body length plus
                    // 4, then 4 bytes of id. For a 10-byte body the length is 14, giving bytes
                    // 0,0,0,14; an id of 258 gives 0,0,1,2.
                    head[i] = (byte)((body.Length + 4) >> (24 - 8 * i));
                    head[4 + i] = (byte)(id >> (24 - 8 * i));
                }
                upstream.GetStream().Write(head, 0, 8);
                upstream.GetStream().Write(body, 0, body.Length);
            }
        }
        catch (IOException)
        {
        }
        // Closing both ends after a drop or end of stream also stops the copy thread going the
        // other way.
        client.Close();
        upstream.Close();
    }

    static int StartServer()
    {
        // Binding to port 0 gets a free port from the system; the probe is stopped so the server
        // can bind to that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new Thread(() => server::GameServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        // The half-second pause gives the server thread time to start listening before any client
        // connects.
        Thread.Sleep(500);
        return port;
    }
}
