/*
 * Keeps the mall card data that MallCardView reads, and sends the request to claim the card's
 * reward. openMallCardView copies the card info from DataMgr into Model and pushes the view only
 * when that info exists and its type is nonzero. Model creates an empty MallCardInfo on first read
 * if none was set.
 */
using UnityEngine;

public class MallCardCtr : Controller<MallCardCtr> {

    public MallCardView view;


    private Message.MallCardInfo _model = null;   
    public override void initService()
    {
        base.initService();
    }
    public Message.MallCardInfo Model
    {
        get
        {
            if (this._model == null)
            {
                this._model = new Message.MallCardInfo();
            }
            return this._model;
        }
        set { this._model = value; }
    }

    #region logic
    public void openMallCardView()
    {
        var data = SingletonEx<DataMgr>.Singleton.mallCardInfo;
        if (data == null || data.type == 0)
        {
            return;
        }

        Model = data;
        UIMgr.Singleton.PushView<MallCardView>(true);
    }
    #endregion

    public void reqGetMallCardAward(string productId)
    {
        var msg = new Message.ReqGetMallCardAward();
        msg.productId = productId;
        sendMessage(msg);
    }


}
