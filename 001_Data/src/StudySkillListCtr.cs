/*
 * Keeps the hero id and skill slot that the study-skill screen is opened for, then pushes that
 * screen onto the UI stack. Once the view is pushed, the callback hides the region map. The model
 * is created lazily, so callers can use Model before any setup.
 */
using Message;
public class StudySkillListCtr : Controller<StudySkillListCtr>
{
    /// <summary>
    /// 练技能界面
    /// </summary>
    public StudySkillListView view;
    private StudySkillListModel _model;
    public StudySkillListModel Model
    {
        get
        {
            // A null backing field is replaced with a fresh model on first read, so setting Model
            // to null makes the next read build a new, empty one.
            if (_model == null)
            {
                _model = new StudySkillListModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void setModel(long heroId, int skillPos)
    {
        Model.setModel(heroId, skillPos);
    }

    public void show(long heroId, int skillPos)
    {
        // The model is filled before the view is pushed, so hero and slot are stored before the
        // screen starts loading.
        setModel(heroId, skillPos);        
            SingletonTemplate<UIMgr>.Singleton.PushView<StudySkillListView>(true, LoadingType.invalid, (View view) =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);            
            }, true);
    }

    public void refresh()
    {
    }
}


public class StudySkillListModel
{
    public long heroId;
    public SkillModel skillMode;
    /// <summary>
    /// Stays -1 until setModel is called with a real slot.
    /// </summary>
    public int skillPos = -1;
    public void setModel(long heroId, int skillPos)
    {
        this.heroId = heroId;
        this.skillPos = skillPos;
    }
}
