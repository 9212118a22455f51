/*
 * A server group whose List property holds comma-separated server ids; ParseList resolves them
 * through ServerList.GetServerByID into a new serverList, skipping ids that have no entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerGroupListEntry
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string List { get; set; }
    public int Status { get; set; }

    public List<ServerListEntry> serverList;

    public void ParseList()
    {
        serverList = new List<ServerListEntry>();
        // '3,5' looks up 3 and then 5. int.Parse throws on a part that is not a number, so an
        // empty List stops the parse with an exception.
        string[] servers = List.Split(',');
        foreach (string ser in servers)
        {
            ServerListEntry entry = ServerList.GetServerByID(int.Parse(ser));
            if (entry != null) { serverList.Add(entry); }
        }
    }
}
