/*
 * Controller for the soldier detail screen: it lazily creates the model that holds the soldier
 * config id and resolves that id to a soldier bean for the view.
 */
using UnityEngine;
using Data;

public class SoldierDetailCtr : Controller<SoldierDetailCtr>
{
    public SoldierDetailView view;
    SoldierDetailModel _model;

    public override void initService()
    {
        base.initService();
    }

    public SoldierDetailModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new SoldierDetailModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    public Data.Beans.t_soldierBean getBeanbyCid()
    {
        Data.Beans.t_soldierBean bean = null;
        // An id of 0 or less, including the model's default, returns null, and the view then hides
        // its detail panel.
        if (Model.soldierCid > 0)
        {
            bean = BeanFactory.getSoldierBean(Model.soldierCid);
        }
        return bean;
    }



}
