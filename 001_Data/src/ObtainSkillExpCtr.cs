/*
 * Opens the skill-experience screen through UIMgr and hides the region map once the view has been
 * pushed. It also keeps a model that is created lazily and holds no data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 获取技能经验
/// </summary>
public class ObtainSkillExpCtr : Controller<ObtainSkillExpCtr>
{
    public ObtainSkillExpView view;
    private ObtainSkillExpModel _model;

    /// <summary>
    /// Creates the model on first read. Assigning null makes the next read create a fresh one.
    /// </summary>
    public ObtainSkillExpModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new ObtainSkillExpModel();
            }
            return _model;
        }
        set { _model = value; }
    }
    public void show()
    {
        SingletonTemplate<UIMgr>.Singleton.PushView<ObtainSkillExpView>(true,LoadingType.invalid,(view)=>{
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        },true);
    }
    public void refresh()
    {

    }
}

public class ObtainSkillExpModel
{
    public ObtainSkillExpModel() { }
}
