/*
 * Relays group and server clicks to the registered LoginServerListView. It also flips a stored
 * flag, wipes the Config folder and quits the application.
 */
using UnityEngine;

public class LoginServerListCtr : Controller<LoginServerListCtr>
{
    public LoginServerListView view;

    public void setImageFrameSize()
    {
        if (this.view != null && this.view.RootObject != null)
        {
        }
    }

    public void onGroupClicked(ServerGroupListEntry groupInfo)
    {
        // Clicks are dropped until the view registers itself, and while its root object is
        // missing.
        if(this.view != null && this.view.RootObject != null)
        {
            view.onGroupClick(groupInfo);
        }
    }

    public void onServerClicked(ServerListEntry serverInfo)
    {
        if (this.view != null && this.view.RootObject != null)
        {
            view.onServerClick(serverInfo);
        }
    }

    /// <summary>
    /// Each call flips the flag: a stored "test" leads to false, and anything else leads to true.
    /// </summary>
    public void setWongyongStatus()
    {
        string wongyongAddress = LocalPlayerPrefs.GetString("WanYongserverlist", string.Empty);
        if(wongyongAddress == "test")
        {
            setWongyongStatus(false);
        }
        else
        {
            setWongyongStatus(true);
        }
    }
    
    public void setWongyongStatus(bool status)
    {
        if(status == false)
        {
            LocalPlayerPrefs.SetString("WanYongserverlist", string.Empty);
        }
        else
        {
            LocalPlayerPrefs.SetString("WanYongserverlist", "test");
        }
        // Config is cleared before the quit, so the next launch starts without that folder.
        string path = GameConfig.getAppliactionPath + "/Config";
        AppUpdater.ClearFolder(path);
        Application.Quit();
    }
}
