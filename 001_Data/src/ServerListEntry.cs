using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One server row. ServerGroupListEntry.ParseList finds entries by ServerId through
/// ServerList.GetServerByID.
/// </summary>
public class ServerListEntry
{
    /// <summary>
    /// 服务器ID
    /// </summary>
    public int ServerId { get; set; }

    /// <summary>
    /// 服务器名字
    /// </summary>
    public string ServerName { get; set; }

    /// <summary>
    /// 服务器地址
    /// </summary>
    public string ServerUrl { get; set; }

    /// <summary>
    /// 服务器端口
    /// </summary>
    public int Port { get; set; }

    /// <summary>
    /// 服务器状态 1：正常, 0： 不可用（爆满）2：维护
    /// </summary>
    public int ServerStatus { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; set; }

    public int Random { get; set; }
    public System.Collections.Generic.List<string> para;
    public ServerMapConfigData map { get; set; }
}
