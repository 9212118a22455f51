/*
 * Opens or refreshes the skill screen. show stores a new model built from the SkillInfo, then
 * either pushes the view, hiding the region map once it has loaded, or asks the existing view to
 * update.
 */
using UnityEngine.Events;
using Message;

public class YanJiuSkillCtr : Controller<YanJiuSkillCtr>
{

   public YanJiuSkillView view;
    YanJiuSkillModel _model;

    public YanJiuSkillModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new YanJiuSkillModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    public void setModel(SkillInfo skillInfo)
    {
        Model.setModel(skillInfo);
    }

    public void show(SkillInfo skillInfo=null)
    {
        // The model is set before the push or refresh, so the view reads the new skill.
        setModel(skillInfo);
        if (view == null)
        {

            UIMgr.Singleton.PushView<YanJiuSkillView>(true, LoadingType.invalid, (View view1) =>
            {
                RegionMapviewCtr.Singleton.isHideMap(true);
            });
        }
        else
        {
            refresh();
        }
    }

    /// <summary>
    /// Needs an existing view; show only calls it when view is already set.
    /// </summary>
    public void refresh()
    {
        view.updateData();
    }



}
