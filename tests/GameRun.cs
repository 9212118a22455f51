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
    // copy of the host, whose shipped server list names it, connects there.
    static readonly Lazy<string> hostFolder = new Lazy<string>(() =>
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string folder = Path.Combine(Path.GetTempPath(), "game-host-" + port);
        foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(folder, Path.GetRelativePath(AppContext.BaseDirectory, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        string config = Path.Combine(folder, "ResEx", "Android", "ServerIndexConfig.bytes");
        File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "\"Port\": *[0-9]+", "\"Port\": " + port));
        new Thread(() => server::GameServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        Thread.Sleep(500);
        return folder;
    });

    // The host's output for these commands. The data folder is the device: a fresh one unless one is given.
    // The game's error log (standard error) goes to log when one is given.
    public static string Host(string commands, string dataFolder = null, System.Text.StringBuilder log = null)
    {
        dataFolder = dataFolder ?? NewDataFolder();
        var start = new ProcessStartInfo("dotnet", Path.Combine(hostFolder.Value, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder;
        using (Process host = Process.Start(start))
        {
            host.ErrorDataReceived += (s, e) => { if (log != null && e.Data != null) lock (log) log.AppendLine(e.Data); };
            host.BeginErrorReadLine();
            host.StandardInput.Write(commands);
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public const string Login = "UIRoot/LoginMainView/LoginMainFinalInterfaceView/";
    public const string PlaceSelect = "UIRoot/ModulePlaceSelect/";
    public const string MainCity = "UIRoot/RegionMapview/MainInterfaceView/";

    public const string Enter = "click " + Login + "EnterGame\nwait 3\n";

    public static string CreatePlayer(string name, int planet) =>
        "click " + PlaceSelect + "starMap" + planet + "\ntype " + PlaceSelect + "NameInputField " + name +
        "\nclick " + PlaceSelect + "SureBtn\nwait 3\n";
}
