/*
 * Coordinates the announcement popup with its model. It lazily creates the model and holds the
 * view that AnnouncementView registers on load. It switches the selected notice when a title is
 * clicked, and opens the view, optionally starting a notice download first. When a download
 * succeeds it clears DataMgr's new-announcement flag and broadcasts newAnnounceNotcie so other UI
 * can update.
 */
using UnityEngine.Events;

public class AnnouncementCtr : Controller<AnnouncementCtr>
{
    public AnnouncementView view;
    private AnnouncementModel _model;

    public AnnouncementCtr()
    {
    }

    /// <summary>
    /// The model is created on first read, so callers never get null unless a null is assigned
    /// through the setter.
    /// </summary>
    public AnnouncementModel Model
    {
        get
        {
            if (this._model == null)
            {
                this._model = new AnnouncementModel();
            }
            return this._model;
        }
        set
        {
            this._model = value;
        }
    }

    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.announceDownSuc, new UnityAction<BaseEvent>(this.downAnnounceSucCB));
    }

    public void refreshCurAnnounce(NoticeJsonData curSelectAnnounce)
    {
        // Reads Model.curdata.index, so it needs a current notice to be set already;
        // AnnouncementView.displayView sets one to the first notice. Clicking the already-selected
        // notice does nothing.
        if (curSelectAnnounce.index != SingletonEx<AnnouncementCtr>.Singleton.Model.curdata.index)
        {
            // Without a registered view, the model is not updated either, so the selection stays
            // unchanged.
            if (this.view != null)
            {
                SingletonEx<AnnouncementCtr>.Singleton.Model.curdata = curSelectAnnounce;
                this.view.displayCurAnnounce(curSelectAnnounce);
                this.view.displayAnnounInfo(curSelectAnnounce);
            }
        }
    }

    public void openAnnounceView(bool needDown = false)
    {
        if (needDown)
        {
            // The download is only started here. AnnouncementView listens for announceDownSuc and
            // rebuilds its list when it finishes.
            SingletonTemplate<NoticeDownLoader>.Singleton.startDownLoad();
        }
        SingletonTemplate<UIMgr>.Singleton.PushView<AnnouncementView>(true, LoadingType.invalid, null, true);
    }

    public void downAnnounceSucCB(BaseEvent evt)
    {
        SingletonEx<DataMgr>.Singleton.hasNewAnnounce = false;
        GlobalED.dispatchEvent(EventId.newAnnounceNotcie, null);
    }
}
