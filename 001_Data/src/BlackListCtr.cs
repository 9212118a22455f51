/*
 * Keeps a reference to the open blacklist view and redraws it whenever a blacklist-changed event
 * arrives, skipping the redraw when no view has registered.
 */
using UnityEngine;
using Message;
using Data.Beans;
using UnityEngine.Events;

/// <summary>
/// 黑名单
/// </summary>
public class BlackListCtr : Controller<BlackListCtr>
{
    public BlackListComponent view;

    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.onBlackListChanged, blackChanged);
    }


    void blackChanged(BaseEvent evt = null)
    {
        if (view != null && view.gameObject != null)
        {
            view.showBlackList();
        }
    }
}
