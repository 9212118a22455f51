/*
 * Opens the soldier main view, sends soldier upgrade requests and passes a global soldier-update
 * event on to the open view. openSoldierMainView sets starIndex and tipType before it pushes or
 * replaces the view, so the view can read them once it is open.
 */
using Message;
using UnityEngine;
using UnityEngine.Events;
using Data.Beans;

public class SoldierMianCtr : Controller<SoldierMianCtr>
{
    public SoldierMianView view;
    public int starIndex;
    public int tipType;

    public override void initService()
    {
        base.initService();
        // This listener is added once when the service starts and is never removed here.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101336, updateSoldierCb);
    }

    public void openSoldierMainView(int index = 0, bool isShowTip = false,string openType = "push")
    {
        if (isShowTip)
        {
            starIndex = index;
            // tipType is index plus one, so a tip shown for index 0 gives 1, and -1 below means no
            // tip.
            tipType = index+1;
        }
        else
        {
            tipType = -1;
        }

        // Any openType other than "push" replaces the current view instead of stacking on top of
        // it.
        if (openType == "push")
        {
            SingletonTemplate<UIMgr>.Singleton.PushView<SoldierMianView>();
        }
        else
        {
            SingletonTemplate<UIMgr>.Singleton.ReplaceView<SoldierMianView>();
        }
       
    }

    public void reqUpgradeSoldier(int soldierType,SoldierEventHandleType type)
    {
        ReqUpgradeSoldier trunk = new ReqUpgradeSoldier();
        trunk.soldierType = soldierType;
        trunk.type = type;
       
        sendMessage(trunk);
        // The sound plays right after the request is sent, only for soldierUpgra, and does not
        // wait for a reply.
        if (type == SoldierEventHandleType.soldierUpgra)
        {
            AudioAssetManager.Singleton.PlaySoundById(22);
        }
    }

    void updateSoldierCb(BaseEvent evt = null)
    {
        int soldierType = 0;
        // The event data is parsed from its string form, and the view is told only when it parses
        // as an int and the view's root still exists.
        if (evt != null && evt.Data != null && int.TryParse(evt.Data.ToString(), out soldierType))
        {
            if (view != null && view.RootObject != null)
            {
                view.EventChangeCb(soldierType);
            }
        }
    }

    public Transform LoadModle(t_soldierBean soldierBean)
    {
        string tsoldierModle = soldierBean.model;


        GameObject go = SingletonTemplate<Res>.Singleton.InstantiateModel(tsoldierModle);
        // Returns null when the model named by the bean cannot be instantiated.
        if(go == null){
            return null;
        }
      
        return go.transform;
    }
}
