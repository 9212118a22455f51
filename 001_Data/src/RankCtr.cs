/*
 * Holds the rank screen's model, which is created on first read, and a reference to the open
 * RankView, which closeView pops from the UI stack only while that view's root object exists.
 */
using UnityEngine.Events;

public class RankCtr : Controller<RankCtr>
{
    public RankView view;
    private RankModel _model;

    public RankModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new RankModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void closeView()
    {
        if (view != null && view.RootObject != null)
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<RankView>(false);
        }
    }
}
