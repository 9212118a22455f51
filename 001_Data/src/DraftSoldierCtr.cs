/*
 * Holds the shared draft model and the open panel, redraws that panel from the army-config
 * controller's current troop whenever the hero list changes, and sends recruit requests. The view
 * stores itself in view and creates functionGroup when it loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;
using Data.Beans;

public class DraftSoldierCtr : Controller<DraftSoldierCtr>
{
    public DraftSoldierView view;

    private DraftSoldierModel _model;
    public DraftSoldierModel Model
    {
        get
        {
            // Creates an empty model on first read, so callers never get null. Assigning a model
            // bound to a troop and city replaces it.
            if (_model == null)
                _model = new DraftSoldierModel();
            return _model;
        }

        set
        {
            _model = value;
        }
    }

    public FunctionGroup functionGroup;

    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.onUpdateHeroList, this.onDraftEventDelCb);
    }

    public void onDraftEventDelCb(BaseEvent evt)
    {
        if (view != null && view.RootObject != null)
        {
            // Rebinds to the army-config troop at CurIndex and its current city, then rebuilds the
            // panel.
            Model.resetTroopData(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops[SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex],
                SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity);
            view.dispaly();
        }
    }

    public void reqRecruitSoldier(int cityId, int troopId, List<Message.RecruitSoldierInfo> list, int type,long eventId = 0)
    {
        ReqRecruitSoldier req = new ReqRecruitSoldier();
        req.cityId = cityId;
        req.troopId = troopId;
        req.info.Clear();
        req.info.AddRange(list);
        req.type = type;
        req.eventId = eventId;
        sendMessage(req);
        if(SingletonEx<GuideCtr>.Singleton.isGuideOpen == true && SingletonEx<GuideCtr>.Singleton.curIndex == 67)
        {
            SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("47");
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
            SingletonEx<CommonCtr>.Singleton.view.isShowGuide(false);
        }
    }
}
