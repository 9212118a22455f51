/*
 * Controller for the skill main screen. It opens the screen through UIMgr, hides the region map
 * once the view is pushed, and forwards list requests to the view it holds. The view assigns
 * itself to the view field when loaded, so each forwarding method does nothing while that field is
 * null.
 */
using Message;
using UnityEngine;

public class SkillMainCtr : Controller<SkillMainCtr>
{
    public SkillMainView view;
    private SkillMainModel _model;

    public override void initService()
    {
        base.initService();
    }

    public SkillMainModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new SkillMainModel();
            }
            return _model;
        }
        set { _model = value; }
    }
    public void openSkillMainView()
    {
        SingletonTemplate<UIMgr>.Singleton.PushView<SkillMainView>(true,LoadingType.invalid,(view)=>{
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        },true);
    }

    public void showSkillView(int type=0)
    {
        if (view != null)
        {
            view.showSkillView(type);
        }
    }
    /// <summary>
    /// 显示选择技能类型
    /// </summary>
    /// <param name="isShow"></param>
    public void showSkillCategoryView(bool isShow = true)
    {
        if (view != null)
        {
            view.showSkillCategoryView(isShow);
        }
    }
    public void yanjiuSkillCompelet(SkillInfo info)
    {
        // Also requires the view's RootObject, so a view without its root ignores the request.
        if (view != null && view.RootObject != null)
        {
            view.showSelectSkill(info);
        }
    }
}

public class SkillMainModel
{
    public SkillMainModel() { }
}
