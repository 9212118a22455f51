/*
 * Controller for the troop-dispatch panel. It keeps a reference to the open PaibingView and a
 * lazily created PaibingModel that setModel fills before the view reads it. reqMarchEvent builds a
 * march request with start and end times and sends it to the server.
 */
using Message;
using UnityEngine;

public class PaibingCtr : Controller<PaibingCtr>
{
    public PaibingView view;

    private PaibingModel _model = null;
	public PaibingCtr ()
	{
	}

    /// <summary>
    /// This getter creates the model on first access and never returns null.
    /// </summary>
    public PaibingModel model
    {
        get
        {
			if (_model == null) {
				_model = new PaibingModel();
			}
			return _model;
        }
    }

    public void setModel(MapTile tile, TileMenuButtonType btnType, string title = "", MarchHandleType type = MarchHandleType.mapExpedition, string handleText = "")
    {
        model.setModel(tile, btnType, title, type, handleText);
    }

    public void isHideDetailTroopInfoView(bool isHide)
   {
       // The guard makes the call do nothing when the view has never opened or its root object is
       // gone.
       if (view != null && view.RootObject != null)
       {
           view.isHideDetailTroopInfoView(isHide);
       }
   }

	public override void initService ()
	{
	}

	public void reqMarchEvent(long userId, int startId, Point starPoint, Point endPoint, int troopId, long totalTime, MarchHandleType type, long evtId = 0)
    {
        ReqMarchEvent req = new ReqMarchEvent();
        req.eventId = evtId;
        req.userId = userId;
        req.starId = startId;
        req.startPoint = starPoint;
        req.endPoint = endPoint;
        req.troopId = troopId;
        // The end time is the start time plus the march duration, e.g. a start of 1,000,000 ms
        // with a totalTime of 30,000 gives 1,030,000.
        req.startTime = TimeUtils.currentMilliseconds();
        req.endTime = req.startTime + totalTime;
        req.type = type;
		this.sendMessage(req);

        // 调动、调度、返回音效
        if (type != MarchHandleType.mapComplete && type != MarchHandleType.mapRetreat)
        {
            // Sound 8 plays for every march type except mapComplete and mapRetreat.
            AudioAssetManager.Singleton.PlaySoundById(8, AudioAssetManager.SingleUIMusicEnumType.invalid);
        }
    }
}
