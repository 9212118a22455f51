extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

// Runs the game as a user does: the host program fed a file of commands, against the server stand-in
// listening where the game's shipped server list points.
public static class GameRun
{
    static readonly Lazy<bool> serverStarted = new Lazy<bool>(() =>
    {
        new Thread(() => server::GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
        Thread.Sleep(500);
        return true;
    });

    // The host's output for these commands. The data folder is the device: a fresh one unless one is given.
    public static string Host(string commands, string dataFolder = null)
    {
        _ = serverStarted.Value;
        dataFolder = dataFolder ?? NewDataFolder();
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder;
        using (Process host = Process.Start(start))
        {
            host.ErrorDataReceived += (s, e) => { };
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
