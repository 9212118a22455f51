/*
 * Represents one row of the server list with two slots, ui_ImageOne and ui_ImageTwo, each driven
 * by a UIServerState. DoStart binds the fields from the given object and then fills the slots from
 * the S_H_L history. Each state it creates is registered in the view of the login server list
 * controller, so that selection highlighting can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIServerItem : ComponentEx
{
    public Transform ui_ImageOne;
    public Transform ui_ImageTwo;
    public UIServerState serverItemOneComponent;
    public UIServerState serverItemTwoComponent;
    public void DoStart(GameObject obj)
    {
        this.AutoSetGoProperty(this, obj);
        setHistoryList();
    }
    /// <summary>
    /// Reads the first two history entries. Each entry that parses and resolves to a known server
    /// fills the next free slot, so when the first entry is unusable the second goes into slot one.
    /// Because saveServerToHistory stores the newest id last, slot two shows the most recent server
    /// when both entries are valid.
    /// </summary>
    private void setHistoryList()
    {
        string serverlist = LocalPlayerPrefs.GetString("S_H_L", string.Empty);
        string[] listarr = serverlist.split('+');
        if (listarr == null)
        {
            listarr = new string[0];
        }
        int historyLength = 0;
        if (listarr.Length >= 1)
        {
            int serverId = -1;
            if (int.TryParse(listarr[0], out serverId))
            {
                ServerListEntry server = ServerList.GetServerByID(int.Parse(listarr[0]));
                if (server != null)
                {
                    historyLength++;
                    serverItemOneComponent = new UIServerState();
                    serverItemOneComponent.DoStart(ui_ImageOne.gameObject, server);
                    SingletonEx<LoginServerListCtr>.Singleton.view.ServerStateList.Add(serverItemOneComponent);
                }
            }
        }
        if (listarr.Length >= 2)
        {
            int serverId = -1;
            if (int.TryParse(listarr[1], out serverId))
            {
                ServerListEntry server = ServerList.GetServerByID(int.Parse(listarr[1]));
                if (server != null)
                {
                    historyLength++;
                    switch (historyLength)
                    {
                        case 1:
                            {
                                serverItemOneComponent = new UIServerState();
                                serverItemOneComponent.DoStart(ui_ImageOne.gameObject, server);
                                SingletonEx<LoginServerListCtr>.Singleton.view.ServerStateList.Add(serverItemOneComponent);
                                break;
                            }
                        case 2:
                            {
                                serverItemTwoComponent = new UIServerState();
                                serverItemTwoComponent.DoStart(ui_ImageTwo.gameObject, server);
                                SingletonEx<LoginServerListCtr>.Singleton.view.ServerStateList.Add(serverItemTwoComponent);
                                break;
                            }
                    }

                }
            }
        }
        SetEnableLen(historyLength);
        // With no usable history, the controller is asked to resize the frame.
        if (historyLength == 0)
        {
            SingletonEx<LoginServerListCtr>.Singleton.setImageFrameSize();
        }
    }
    /// <summary>
    /// Rebinds slot one only when setHistoryList created its state; otherwise the call does
    /// nothing.
    /// </summary>
    public void setImageOne(ServerListEntry server)
    {
        if (serverItemOneComponent != null)
        {
            serverItemOneComponent.DoStart(ui_ImageOne.gameObject, server);
        }
    }
    public void setImageTwo(ServerListEntry server)
    {
        if (serverItemTwoComponent != null)
        {
            serverItemTwoComponent.DoStart(ui_ImageTwo.gameObject, server);
        }
    }
    /// <summary>
    /// 0 hides both slots, 1 shows only the first, and 2 or more show both.
    /// </summary>
    public void SetEnableLen(int value)
    {
        ui_ImageOne.gameObject.SetActive(value >= 1);
        ui_ImageTwo.gameObject.SetActive(value >= 2);
    }
}
