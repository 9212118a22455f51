/*
 * Writes log messages to the console and, once init has set a folder, appends them with a
 * timestamp and level to game.log there. dbg obeys the debug flag while err always logs. Debuger
 * routes Unity's error, exception and assert callbacks into the same file.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 日志: 输出到控制台, 指定了日志目录时同时写入其中的 game.log
/// </summary>
public class Logger
{
    private static bool mIsDebug = true;
    private static string mLogPath;

    public static void init(bool isDebug, string logPath, bool clear)
    {
        mIsDebug = isDebug;
        // The path is reset first, so calling init again with an empty folder turns file logging
        // off.
        mLogPath = null;
        if (!string.IsNullOrEmpty(logPath))
        {
            // The folder is created when missing; clear then deletes the old game.log so the
            // session starts a fresh file.
            Directory.CreateDirectory(logPath);
            mLogPath = Path.Combine(logPath, "game.log");
            if (clear && File.Exists(mLogPath))
            {
                File.Delete(mLogPath);
            }
        }
    }

    public static void dbg(string msg)
    {
        // Only dbg checks the debug flag; err always goes to the console and the file.
        if (!mIsDebug)
        {
            return;
        }
        Debug.Log(msg);
        write("DBG", msg);
    }

    public static void err(string msg)
    {
        Debug.LogError(msg);
        write("ERR", msg);
    }

    internal static void write(string level, string msg)
    {
        if (string.IsNullOrEmpty(mLogPath))
        {
            return;
        }
        // Each entry becomes one line: a "yyyy-MM-dd HH:mm:ss" timestamp, the level in brackets,
        // then the message.
        File.AppendAllText(mLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + msg + Environment.NewLine);
    }
}

/// <summary>
/// 调试输出
/// </summary>
public class DebugEX
{
    public static void LogError(object msg)
    {
        Debug.LogError(msg);
    }
}

/// <summary>
/// 系统日志转发
/// </summary>
public class Debuger
{
    public static void Err(string msg)
    {
        Logger.err(msg);
    }

    /// <summary>
    /// Unity 日志回调: 错误和异常记入日志文件(不再输出到控制台)
    /// </summary>
    public static void OnSystemLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
        {
            Logger.write(type.ToString(), logString + "\n" + stackTrace);
        }
    }
}
