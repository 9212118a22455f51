/*
 * Shows a draggable, selectable hero card for the decomposition screen. DragHeroItemData carries a
 * hero id, two callbacks and two flags into origin_Start, which passes them to updateData. DoStart
 * binds the fields, wraps ui_HeroItem's object in a BaseHeroItem, adds ZUIDrag and ZUIDrop, and
 * starts with gesture and drag disabled. updateData sets HeroId, which redraws the card, and
 * IsCheck, which toggles the selection image and fires onSelectHandle. It then stores the
 * callbacks and re-registers listeners. A click on the item calls clickCB1 when checked and
 * clickCB2 otherwise, passing the hero id.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 用于DragHeroItem初始化
/// </summary>
public class DragHeroItemData
{
    public long heroId;
    public UnityAction<object> clickCB1;
    public UnityAction<object> clickCB2;
    public bool isNormal;
    public bool isCheck;

    public DragHeroItemData(long heroId, UnityAction<object> clickCB1=null, UnityAction<object> clickCB2=null, bool isNormal=false, bool isCheck=false)
    {
        this.heroId = heroId;
        this.clickCB1 = clickCB1;
        this.clickCB2 = clickCB2;
        this.isNormal = isNormal;
        this.isCheck = isCheck;
    }
}

/// <summary>
/// 分解技能界面使用的HeroItem
/// 带拖拽交互
/// </summary>
public class DragHeroItem : ComponentEx
{
    //============> UI控件 <================
    public ZUIGesture ui_HeroItem;
    public BaseHeroItem heroItem;
    public ZUIDrag drag;
    public UnityAction<DragHeroItem> onSelectHandle;
    public UnityAction<DragHeroItem> onDrag;
    public c_HeroData hero;
    private UnityAction<object> CheckClickCB;
    private UnityAction<object> unCheckClickCB;
    public Button ui_detailedBtn;
    public Image ui_selectedImage;
    private bool curIsNormal = true;
    private bool isCheck;
    public Data.Beans.t_herolistBean HeroConfig
    {
        // Looked up again on every read, without caching.
        get { return BeanFactory.getHerolistBean(SingletonEx<DataMgr>.Singleton.getHero(HeroId).cId);}
    }
    /// <summary>
    /// 武将的ID
    /// </summary>
    public long HeroId
    {
        get
        {
            return heroId;
        }
        set
        {
            heroId = value;
            // One c_HeroData is kept and re-initialised by initUId for each new id.
            if (hero == null)
            {
                hero = new c_HeroData();
            }
           
            hero.initUId(heroId);
            heroItem.updateData(hero);
        }
    }

    /// <summary>
    /// 是否被选中
    /// </summary>
    public bool IsCheck
    {
        get
        {
            return isCheck;
        }

        set
        {
            // onSelectHandle fires on every set, even when the value is unchanged.
            isCheck = value;
            //选中-设置控件的可使用状态 
            if (ui_selectedImage != null)
            {
                ui_selectedImage.gameObject.SetActive(isCheck);
            }

            if (onSelectHandle != null)
            {
                onSelectHandle(this);
            }
        }
    }

    /// <summary>
    /// 武将的ID
    /// </summary>
    private long heroId = -1;

    public override void DoStart(GameObject go, params object[] param)
    {

        //添加GameObject身上引用组件
        this.AutoSetGoProperty(this, go, param);

        // Created with new and bound to ui_HeroItem's GameObject, not to this item's own object.
        heroItem = new BaseHeroItem();
        heroItem.DoStart(ui_HeroItem.gameObject);
        drag = gameObject.getOrAddComponent<ZUIDrag>();
        gameObject.getOrAddComponent<ZUIDrop>();
        // Links the card's gesture to this item's drag component.
        ui_HeroItem.pDrag = drag;
        gameObject.SetActive(true);

        EnableGesture(false);

        SetDragEnable(false);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Nothing is loaded unless the first param is a DragHeroItemData.
        if (param != null && param.Length > 0 && param[0] is DragHeroItemData)
        {
            DragHeroItemData data = param[0] as DragHeroItemData;
            updateData(data.heroId, data.clickCB1, data.clickCB2, data.isNormal, data.isCheck);
        }
	}

	private void EnableGesture(bool isEnable)
	{
		ui_HeroItem.enabled = isEnable;
	}

    /// <summary>
    /// Adds the listeners.
    /// </summary>
    private void addListeners()
    {
        // Clearing first keeps repeated updateData calls from stacking duplicate listeners on both
        // buttons.
        removeListeners();
        drag.draggingObjCall = createDraggingObj;
        // The hero id travels with the drag as its custom data.
        drag.CustomData = HeroId;
        ui_detailedBtn.onClick.AddListener(onClickHeroButton);

        gameObject.getOrAddComponent<Button>().onClick.AddListener(upOrDown);
    }
    /// <summary>
    /// 把按钮状态设置成“脱下技能”
    /// </summary>
    public void upOrDown()
    {
        if (IsCheck)
        {
            dragDown();
        }
        else
        {
            dragUp();
        }
    }
    /// <summary>
    /// 把当前这个按钮从拖到（分解中）拉下来
    /// </summary>
    public void dragUp()
    {
        if (unCheckClickCB != null)
        {
            unCheckClickCB(HeroId);
        }
    }
    /// <summary>
    /// 把当前这个按钮拖到（分解中）去
    /// </summary>
    public void dragDown()
    {
        if (CheckClickCB != null)
        {
            CheckClickCB(HeroId);
        }
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    private void removeListeners()
    {
        drag.draggingObjCall = null;
        drag.CustomData = HeroId;

        if (gameObject != null)
        {
            var button = gameObject.getOrAddComponent<Button>();
            button.onClick.RemoveAllListeners();

            ui_detailedBtn.onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// 点击武将了
    /// </summary>
    private void onClickHeroButton()
    {
	    SingletonEx<HeroInfoCtr>.Singleton.show(hero, curIsNormal, 0);
    }

    /// <summary>
    /// 这里的CallBack由于会外部传入，直接用上了，所以需要使用者自己释放
    /// </summary>
    public void updateData(long heroId, UnityAction<object> clickCB1=null, UnityAction<object> clickCB2=null, bool isNormal=false, bool isCheck=false)
    {
    
        curIsNormal = isNormal;
        // HeroId is set before IsCheck, so the card already shows the new hero when onSelectHandle
        // runs, before the callbacks below are replaced.
        HeroId = heroId;

        IsCheck = isCheck;

        CheckClickCB = clickCB1;//上阵
        unCheckClickCB = clickCB2;//下阵
        addListeners();
    }

    public void destorySelf()
    {
        reset();
        // reset runs first so listeners and callbacks are dropped before the object is destroyed
        // immediately.
        UnityEngine.Object.DestroyImmediate(gameObject);
    }

    public void reset()
    {
        removeListeners();
        onSelectHandle = null;
        onDrag = null;
        drag.onComplateOrCancel = null;
        CheckClickCB = null;
        unCheckClickCB = null;
    }

    /// <summary>
    /// Creates the dragging object.
    /// </summary>
    /// <returns></returns>
    private GameObject createDraggingObj()
    {
        // 当前HeroItem的选中状态呢？ 不需要去掉
        var obj = GameObject.Instantiate(gameObject).gameObject;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        if (onDrag != null)
        {
            onDrag(this);
        }
        return obj;
    }

    public void SetDragEnable(bool enable)
    {
        this.drag.enabled = enable;
    }
}
