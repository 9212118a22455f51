extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

// Runs the game as a user does: the host program fed a file of commands, against the server stand-in
// listening where the game's shipped server list points.
public static class GameRun
{
    // A port of the run's own, so that several runs can go on at once: the server stand-in listens on it and a
    // copy of the host, whose shipped server list names it, connects there. That copy has the newbie guide off
    // (appconfig OpenGuide 0), as for a player past it, so that each test starts from the main city itself.
    static readonly Lazy<string> hostFolder = new Lazy<string>(() =>
    {
        // Port 0 lets the system pick a free port; the probe is stopped at once so the server can
        // bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The folder is named by port, so runs on different ports keep separate copies of the
        // host.
        string folder = Copy(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), "game-host-" + port),
            "ServerIndexConfig.bytes", "\"Port\": *[0-9]+", "\"Port\": " + port);
        Set(folder, "appconfig.bytes", "\"OpenGuide\": *[0-9]+", "\"OpenGuide\": 0");
        // A background thread, so the server does not keep the test process alive once the tests
        // end.
        new Thread(() => server::GameServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        // The first host starts only after this half-second, giving the server time to begin
        // listening.
        Thread.Sleep(500);
        return folder;
    });

    // A copy of that host with the newbie guide on, as shipped (appconfig OpenGuide 1), against the same server.
    static readonly Lazy<string> guideHostFolder = new Lazy<string>(() =>
        Copy(hostFolder.Value, hostFolder.Value + "-guide", "appconfig.bytes", "\"OpenGuide\": *[0-9]+", "\"OpenGuide\": 1"));

    // Copies the program's folder, with one setting of its shipped ResEx/Android file changed.
    static string Copy(string from, string folder, string setting, string pattern, string replacement)
    {
        // Every file of every subfolder, kept at its relative path; a copy of the same name left
        // earlier is overwritten.
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(folder, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        Set(folder, setting, pattern, replacement);
        return folder;
    }

    // Changes one setting of the folder's shipped ResEx/Android file.
    static void Set(string folder, string setting, string pattern, string replacement)
    {
        string config = Path.Combine(folder, "ResEx", "Android", setting);
        // Every match of the pattern is replaced, not only the first.
        File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), pattern, replacement));
    }

    // The host's output for these commands. The data folder is the device: a fresh one unless one is given.
    // The game's error log (standard error) goes to log when one is given.
    public static string Host(string commands, string dataFolder = null, System.Text.StringBuilder log = null, bool guideOn = false)
    {
        dataFolder = dataFolder ?? NewDataFolder();
        // The host folder is built lazily, so the first Host call also starts the server.
        var start = new ProcessStartInfo("dotnet", Path.Combine((guideOn ? guideHostFolder : hostFolder).Value, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        // The host keeps its saved data under this folder, so two runs given one folder act as one
        // device.
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder;
        using (Process host = Process.Start(start))
        {
            // The handler is attached before reading starts; lines arrive on another thread, hence
            // the lock, and are dropped when no log is given.
            host.ErrorDataReceived += (s, e) => { if (log != null && e.Data != null) lock (log) log.AppendLine(e.Data); };
            host.BeginErrorReadLine();
            host.StandardInput.Write(commands);
            // Closing input tells the host the commands are over.
            host.StandardInput.Close();
            // All output is read before waiting, so a full output pipe cannot block the host and
            // hang the wait.
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    // The screen listings of a run's output, each from its first line on (the first part is what came before).
    public static string[] Screens(string output) => output.Split("UIRoot/CommonView/RollNotifier");

    // The main city's coordinates (groups 1 and 2) on its card in the city list, in a run's output.
    public static Match City(string output) => Regex.Match(output, @"CityInfoPanel\(Clone\)/LocationText\tText\t\((\d+),(\d+)\)");

    public static string NewDataFolder()
    {
        // The "N" format gives 32 hex digits without dashes, a fresh folder name on each call.
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public const string Login = "UIRoot/LoginMainView/LoginMainFinalInterfaceView/";
    public const string PlaceSelect = "UIRoot/ModulePlaceSelect/";
    public const string MainCity = "UIRoot/RegionMapview/MainInterfaceView/";

    public const string Enter = "click " + Login + "EnterGame\nwait 3\n";

    /// <summary>
    /// Picks the starMap button by planet number, names the player and confirms, with a wait of 3
    /// for the main city.
    /// </summary>
    public static string CreatePlayer(string name, int planet) =>
        "click " + PlaceSelect + "starMap" + planet + "\ntype " + PlaceSelect + "NameInputField " + name +
        "\nclick " + PlaceSelect + "SureBtn\nwait 3\n";
}
