/*
 * Stores a TroopItem in a lazily created model and pushes TroopBasicInfoView to display it.
 */
using UnityEngine;

public class TroopBasicInfoCtr : Controller<TroopBasicInfoCtr>
{
    public TroopBasicInfoView view;
    private TroopBasicInfoModel _model = null;

    public TroopBasicInfoCtr()
        : base()
    { }


    public override void initService()
    {
        base.initService();
    }

    /// <summary>
    /// Created on first read. Setting it to null makes the next read create a fresh, empty model.
    /// </summary>
    public TroopBasicInfoModel Model
    {
        get{
            if(_model == null){
                _model = new TroopBasicInfoModel();
            }
            return _model;
        }
        set{
            _model = value;
        }   
    }

    /// <summary>
    /// Null data is ignored. The data is stored before the view is pushed.
    /// </summary>
    public void openTroopBasicInfoView(TroopItem data)
    {
        if (data != null)
        {
            Model.data = data;
            UIMgr.Singleton.PushView<TroopBasicInfoView>(true);
        }
    }
}
