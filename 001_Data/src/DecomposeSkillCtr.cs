/*
 * Drives the skill decomposition screen and keeps its model. show loads the model for a hero id,
 * then refreshes DecomposeSkillView if it is already on top, or otherwise pushes it with a
 * callback that hides the region map. Model is created on first read and reused afterwards.
 * SortHeroInfoByStatusAndStar is a comparer that orders Message.Hero entries by a chain of keys.
 */
using System;

public class DecomposeSkillCtr : Controller<DecomposeSkillCtr>
{
    public DecomposeSkillView view;
    private DecomposeSkillModel _model;
    public DecomposeSkillModel Model
    {
        get
        {
            // Lazy creation means Model is never null when read, unless null is assigned through
            // the setter.
            if (_model==null)
            {
                _model = new DecomposeSkillModel();
            }
            return _model;
        }
        set{
            _model = value;
        }
        
    }
    /// <summary>
    /// 界面是否加载完成
    /// </summary>
    /// <returns><c>true</c>, if the view is loaded, <c>false</c> otherwise.</returns>
    public bool isLoadView()
    {
        // The view counts as loaded only when both the view and its RootObject exist; refresh does
        // nothing before then.
        return view != null && view.RootObject != null;
    }
    /// <summary>
    /// 设置Model
    /// </summary>
    /// <param name="heroId">Hero id.</param>
    public void setModel(long heroId=-1)
    {
        // The default of -1 reaches the model, which then leaves skillMode null.
        Model.setModel (heroId);
    }
    /// <summary>
    /// 界面显示入口
    /// </summary>
    /// <param name="heroId">Hero id.</param>
    public void show(long heroId=-1)
    {
        setModel (heroId);
        // A view already on top is only refreshed with the new model, not pushed again.
        if (UIMgr.isTopScene<DecomposeSkillView> ()) {
            refresh ();
		} else {
			
                SingletonTemplate<UIMgr>.Singleton.PushView<DecomposeSkillView>(true, LoadingType.invalid, (p) => {
                       SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
                }, true);
		}
      
    }

    public void refresh()
    {
        if (isLoadView())
        {
            view.refresh();
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <returns>The hero info by status and star.</returns>
    /// <param name="obj1">Object 1.</param>
    /// <param name="obj2">Object 2.</param>
    public int SortHeroInfoByStatusAndStar(Message.Hero obj1, Message.Hero obj2)
    {
        // Negative puts obj1 first. Each key is checked only when all earlier keys tie, and every
        // key sorts ascending.
        int result = 0;

        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        // A non-null hero sorts before a null one.
        if (obj1 != null && obj2 == null)
        {
            return -1;
        }
        if (obj1 == null && obj2 != null)
        {
            return 1;
        }

        //战队
        if (obj1.troopId >0 && obj2.troopId <= 0)
        {
            return 1;
        }
        if (obj1.troopId <=0 && obj2.troopId > 0)
        {
            return -1;
        }

        //觉醒
        if (obj1.secondSkillCId<=0 && obj1.wakeSkillCId<=0)
        {
            if (obj2.secondSkillCId>0 || obj2.wakeSkillCId>0)
            {
                return -1;
            }
        }
        else if(obj1.secondSkillCId>0 || obj1.wakeSkillCId>0)
        {
            if(obj2.secondSkillCId <= 0 && obj2.wakeSkillCId <= 0)
            {
                return 1;
            }
        }
       

        //保护
        if (!obj1.@protected && obj2.@protected)
        {
            return -1;
        }
        if (obj1.@protected && !obj2.@protected)
        {
            return 1;
        }

        Data.Beans.t_herolistBean bean1 = BeanFactory.getHerolistBean(obj1.cId);
        Data.Beans.t_herolistBean bean2 = BeanFactory.getHerolistBean(obj2.cId);
        
        SkillModel skillModel1 = null;
        SkillModel skillModel2 = null;
        if (bean1.makeSkill > 0)
        {
            skillModel1 = new SkillModel(bean1.makeSkill);
        }
        if (bean2.makeSkill > 0)
        {
            skillModel2 = new SkillModel(bean2.makeSkill);
        }
        // A hero whose make skill reports isDecomposed sorts after one whose make skill does not,
        // or one with no make skill.
        if (bean1.makeSkill > 0 && bean2.makeSkill <= 0 && skillModel1 != null && skillModel1.isDecomposed() ||
            bean1.makeSkill > 0 && bean2.makeSkill> 0 && skillModel1.isDecomposed() && !skillModel2.isDecomposed())
        {
            result = 1;
        }
        else if (bean1.makeSkill <= 0 && bean2.makeSkill > 0 && skillModel2 != null&& skillModel2.isDecomposed() ||
            bean1.makeSkill > 0 && bean2.makeSkill > 0 && !skillModel1.isDecomposed() && skillModel2.isDecomposed())
        {
            result = -1;
        }
       

        //品质
        else if (bean1.rank > bean2.rank)
        {
            result = 1;
        }
        else if (bean1.rank < bean2.rank)
        {
            result = -1;
        }

        //等级
        else if (obj1.exp > obj2.exp)
        {
            result = 1;
        }
        else if (obj1.exp < obj2.exp)
        {
            result = -1;
        }

        //cost
        else if (bean1.cost > bean2.cost)
        {
            result = 1;
        }
        else if (bean1.cost < bean2.cost)
        {
            result = -1;
        }

        //cId
        else if (obj1.cId > obj2.cId)
        {
            result = 1;
        }
        else if (obj1.cId < obj2.cId)
        {
            result = -1;
        }

        //uid
        else if (obj1.uId > obj2.uId)
        {
            result = 1;
        }
        else if (obj1.uId < obj2.uId)
        {
            result = -1;
        }
        else
        {
            result = 0;
        }

        return result;
    }
}
