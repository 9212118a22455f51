/*
 * ServerUrlEntry arrays hold download addresses, and each address is used at most once per round.
 * takeNext hands them out in array order and marks each one Tried, tryAll reports when none
 * remain, and resetAll starts a new round. ServerList is deserialised as part of ServerIndexConfig
 * with Json.NET. Its static Singleton is taken from GameConfig.IndexConfig on first access and
 * parses the group lists at that point. CurrentServer defaults to the saved server id, otherwise
 * to the first server.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 下载地址; 失败过的地址在本轮不再使用
/// </summary>
public class ServerUrlEntry
{
    public string Url;
    /// <summary>
    /// JsonIgnore keeps the flag out of the JSON, so a freshly loaded list starts with every
    /// address untried.
    /// </summary>
    [JsonIgnore]
    public bool Tried;

    /// <summary>
    /// 所有地址都已试过(或没有地址)
    /// </summary>
    public static bool tryAll(ServerUrlEntry[] list)
    {
        // A null list counts as exhausted, matching takeNext returning an empty string for it; an
        // empty array also returns true.
        if (list == null)
        {
            return true;
        }
        foreach (ServerUrlEntry e in list)
        {
            if (!e.Tried)
            {
                return false;
            }
        }
        return true;
    }

    public static void resetAll(ServerUrlEntry[] list)
    {
        if (list == null)
        {
            return;
        }
        foreach (ServerUrlEntry e in list)
        {
            e.Tried = false;
        }
    }

    /// <summary>
    /// 取下一个没试过的地址并记为已试
    /// </summary>
    public static string takeNext(ServerUrlEntry[] list)
    {
        if (list != null)
        {
            foreach (ServerUrlEntry e in list)
            {
                if (!e.Tried)
                {
                    e.Tried = true;
                    // For example, with addresses A, B and C, successive calls return A, B and C,
                    // then an empty string until resetAll.
                    return e.Url;
                }
            }
        }
        return string.Empty;
    }

    public static string getRandomOneUrl(ServerUrlEntry[] list)
    {
        if (list == null || list.Length == 0)
        {
            return string.Empty;
        }
        // Tried flags are ignored, so the same address can come back on consecutive calls.
        return list[new Random().Next(list.Length)].Url;
    }
}

/// <summary>
/// 服务器列表: 游戏服务器, 分组, 白名单, 版本和各下载地址. 取自 ServerIndexConfig.
/// </summary>
public class ServerList
{
    public string Version;
    public string AppVersion;
    public string ResVersion;
    public string ResourceVersion;
    public string Back;
    public ServerListEntry[] ServerLists;
    public ServerGroupListEntry[] GroupServer;
    public ServerGroupListEntry[] GroupMaintainServer;
    public List<string> TrustList = new List<string>();
    public ServerUrlEntry[] ResourceServer;
    public ServerUrlEntry[] SubPackageServer;
    public ServerUrlEntry[] MapServer;
    public ServerUrlEntry[] UpdateUrls;

    static ServerList mSingleton;
    static ServerListEntry mCurrentServer;

    public static ServerList Singleton
    {
        get
        {
            // Stays null until the index config is loaded. Once set, it is not replaced if
            // IndexConfig changes later.
            if (mSingleton == null && GameConfig.IndexConfig != null && GameConfig.IndexConfig.ServerList != null)
            {
                mSingleton = GameConfig.IndexConfig.ServerList;
                // Missing group arrays are treated as empty.
                foreach (ServerGroupListEntry g in mSingleton.GroupServer ?? new ServerGroupListEntry[0])
                {
                    g.ParseList();
                }
                foreach (ServerGroupListEntry g in mSingleton.GroupMaintainServer ?? new ServerGroupListEntry[0])
                {
                    g.ParseList();
                }
            }
            return mSingleton;
        }
    }

    /// <summary>
    /// 当前选中的服务器, 默认上次登录的服务器, 否则列表中的第一个
    /// </summary>
    public static ServerListEntry CurrentServer
    {
        get
        {
            if (mCurrentServer == null && Singleton != null && Singleton.ServerLists != null && Singleton.ServerLists.Length > 0)
            {
                // If no server matches the stored id, or the default used when nothing is stored,
                // the first server in the list is used.
                mCurrentServer = GetServerByID(LocalPlayerPrefs.GetInt("key3", -123)) ?? Singleton.ServerLists[0];
            }
            return mCurrentServer;
        }
        set { mCurrentServer = value; }
    }

    public static ServerListEntry GetServerByID(int id)
    {
        if (Singleton == null || Singleton.ServerLists == null)
        {
            return null;
        }
        // The first server with the id wins; the result is null when none matches.
        return Array.Find(Singleton.ServerLists, s => s.ServerId == id);
    }

    public static string getSeverDesc(ServerListEntry server)
    {
        int id;
        if (server == null || string.IsNullOrEmpty(server.Desc))
        {
            return string.Empty;
        }
        // A numeric Desc is read as a language table id; any other text is shown as it is.
        return int.TryParse(server.Desc, out id) ? BeanFactory.getLanguageContent(id) : server.Desc;
    }

    public string getResourceUrl()
    {
        // Each call uses up one address, so a caller retries by calling again after a failure.
        return ServerUrlEntry.takeNext(ResourceServer);
    }

    public string getSubPackageServer()
    {
        return ServerUrlEntry.takeNext(SubPackageServer);
    }

    public string getMapServer()
    {
        return ServerUrlEntry.takeNext(MapServer);
    }
}

/// <summary>
/// ServerIndexConfig(.json): 版本号和服务器列表
/// </summary>
public class ServerIndexConfig
{
    public string Version;
    public ServerList ServerList;

    public static ServerIndexConfig load(string json)
    {
        return JsonConvert.DeserializeObject<ServerIndexConfig>(json);
    }
}
