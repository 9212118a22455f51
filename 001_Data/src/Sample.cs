/*
 * Builds a pooled, virtualised scrolling list. A SampleContainer owns SampleCell descriptors, each
 * holding a prefab, data, an index and a content-space rectangle. On every scroll change the
 * container computes the visible rectangle and asks each cell to display itself. A visible cell
 * pulls a GameObject from the SamplePool, places it under the content and initialises its
 * SampleCellMono, and a cell scrolled out returns its object to the pool. The grid subclasses lay
 * cells out in rows or columns and size the content. BaseWindowCell binds listeners and data to a
 * shown object and registers with its owning window for teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseWindowCell {

	protected RectTransform TransformExt;

	protected GameObject mObjRoot;

	protected BaseWindow mOwner;

	protected object[] mDatas;

	/// <summary>
	/// A new root triggers cacheComponents, addListeners and registration of onDestroy with the
	/// owner, so mOwner must already be set by create. Data is compared by reference: the same
	/// array instance skips onShow, while an equal but new array runs it.
	/// </summary>
	public void show(GameObject objRoot,params object[] datas)
	{
		if (mObjRoot != objRoot)
        {
			mObjRoot = objRoot;
			TransformExt = mObjRoot.transform as RectTransform;

			cacheComponents ();

			addListeners ();

			mOwner.addCellEvent (onDestroy);
		}

		if (mDatas == datas)
        {
			return;
		}

		mDatas = datas;

		onShow();
	}

	public void refreshIfVisible()
	{
		if (mObjRoot != null) {
			onShow ();
		}

	}

	/// <summary>
	/// Undoes show in reverse order and nulls root and data. refreshIfVisible then does nothing,
	/// and the next show always calls onShow.
	/// </summary>
	public void onHide(){

		removeListeners ();

		clearComponents ();

		mObjRoot = null;
		mDatas = null;

		mOwner.removeCellEvent (onDestroy);
	}

	protected virtual void cacheComponents()
	{
	
	}

	protected virtual void clearComponents()
	{
		
	}

	protected virtual void addListeners()
	{
		
	}

	protected virtual void removeListeners()
	{
		
	}

	protected virtual void onShow()
	{

	}

	/// <summary>
	/// Cells need to come from here, because show and onHide call into mOwner.
	/// </summary>
	public static T create<T>(BaseWindow window) where T : BaseWindowCell, new()
    {
		var t = new T();
		t.mOwner = window;
		return t; 
	}

	/// <summary>
	/// onHide runs before mOwner is cleared, because it calls removeCellEvent on the owner.
	/// </summary>
	public virtual void onDestroy()
	{
		onHide ();

		mOwner = null;
	}

	/// <summary>
	/// TransformExt is set only by show, so this needs a shown root.
	/// </summary>
	protected Transform getChild(string path)
	{
		return TransformExt.Find (path);
	}
    public GameObject getObjRoot()
    {
        return mObjRoot;
    }

}

/// <summary>
/// 从预制件创建实例化对象，然后对其进行管理的cell单位
/// 自己坐标 大小等在容器里面设置
/// 自身方法可以添加 容器有通用的
/// </summary>
public class SampleCell
{
    //位置大小
    private Rect mRect;

    //脚本组件
    public Type compType;

    //数据对象
    private object mObjData;

    //make it more common
    //数据对象数组形式
    private object[] mObjDatas;

    //创建该对象的预设体
    private GameObject mObjPrefab;

    //实例化后的GO
    private GameObject mObjInstance;

    //隶属于的对象管理池
    //用来管理实例化的GO
    private SamplePool mPool;

    //类型 用于索引管理  个数不限
    //例如不同大小的卡片共用一个对象池
    private int mType;

    /// <summary>
    /// Optional size override. When null, getSize falls back to the prefab's sizeDelta.
    /// </summary>
    private Vector2? mSize;

    private int mIndex;

    //显示状态
    private bool mIsShow;

    private SampleWindowCell mWinCell;

    /// <summary>
    /// When false, display keeps the instance while the cell is off screen instead of returning it
    /// to the pool. clear still returns it.
    /// </summary>
    private bool mShouldPush = true;
    private bool ignoreSameData = true;

	public GameObject ObjInstance{
		get{ return mObjInstance; }
	}

    /// <summary>
    /// Gets the index.
    /// </summary>
    /// <value>The index.</value>
    public int Index
    {
        get { return mIndex; }
    }
    public bool IsShow
    {
        get { return mIsShow; }
    }

    /// <summary>
    /// 若自己出现在视野内 则显示出来
    /// 否则删除实例化的UIObject
    /// </summary>
    /// <param name="maskRect">父容器的矩形可视区域 视野</param>
    public void display(Rect maskRect, RectTransform parent)
    {
        //传入的rect是相对于content的rect
        if (mRect.Overlaps(maskRect))
        {
            // Reached when the rects overlap in content space, where y grows downward. For
            // example, rect (0, 300, 100, 100) overlaps view (0, 250, 400, 600). An existing
            // instance is left untouched, so data changes need refreshIfVisible.
            if (mObjInstance == null)
            {
                // Objects are pooled per prefab instance id. The y is negated when positioning
                // because mRect y grows downward while the top-left-anchored content uses y up, so
                // rect y 300 becomes anchored y -300.
                mObjInstance = mPool.pop(mType, mObjPrefab, compType);

                (mObjInstance.transform as RectTransform).SetParent(parent, false);

                (mObjInstance.transform as RectTransform).anchoredPosition = new Vector2(mRect.x, -mRect.y);
                mIsShow = true;
                
                if (!mObjInstance.activeSelf)
                {
                    mObjInstance.SetActive(true);
                }

                //调用初始化方法
                var T = mObjInstance.getOrAddComponent<SampleCellMono>();
                if (T != null)
                {
                    // Passes ignoreSameData, so a recycled object already showing the same data
                    // reference skips re-initialisation.
                    T.sampleBaseInit(mObjInstance, mObjData, ignoreSameData);
                    T.setIndex(mIndex);
                }

                if(mWinCell != null)
                {
                    mWinCell.show(mObjInstance, mObjDatas);
                }
            }
        }
        else
        {
            // mIsShow is cleared even when mShouldPush keeps the instance alive.
            mIsShow = false;
            if (mShouldPush && mObjInstance != null)
            {
                if (mObjInstance.activeSelf)
                {
                    mObjInstance.SetActive(false);
                }
                //放入池中
                mPool.push(mType, mObjInstance);
                mObjInstance = null;

                if (mWinCell != null)
                {
                    mWinCell.onHide();
                }
            }
        }
    }

    /// <summary>
    /// 若该cell可视则调用该方法以更新 可能存在自身数据源更新 自身刷新
    /// 作用是刷新实例对象 则需要调用初始化方法 相应数据源
    /// </summary>
    public void refreshIfVisible()
    {
		if (mObjInstance == null) {
			return;
		}
		// Forces initialisation with ignoreSameData false, so sampleInit runs even for an
		// unchanged data reference.
		var insmono = mObjInstance.GetComponent<SampleCellMono> ();
		if (insmono != null) {
			insmono.sampleBaseInit (mObjInstance, mObjData, false);
			insmono.setIndex (mIndex);
		}

        if (mWinCell != null)
        {
            mWinCell.refreshIfVisible();
        }
    }

    public object getData()
    {
        return mObjData;
    }

    public object[] getDatas()
    {
        return mObjDatas;
    }

    /// <summary>
    /// 该cell 从实例化对象、数据源构造 且传入脚本组件
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    /// <param name="data">Data.</param>
    public void init(GameObject prefab, object data, Type compType)
    {
        this.compType = compType;
        mObjPrefab = prefab;
        mObjData = data;
        // Cells made from the same prefab share this pool key.
        mType = mObjPrefab.GetInstanceID();
    }

    /// <summary>
    /// make it more common
    /// </summary>
    /// <param name="datas"></param>
    public void setDatas(params object[] datas)
    {
        mObjDatas = datas;
    }

    /// <summary>
    /// Gets the size.
    /// </summary>
    /// <returns>The size.</returns>
    public Vector2 getSize()
    {
        if (mSize != null)
        {
            return mSize.Value;
        }

        return (mObjPrefab.transform as RectTransform).sizeDelta;
    }

    public void setSize(Vector2 vec2)
    {
        mSize = vec2;
    }

    /// <summary>
    /// rect给的是自身 位置左上角为原点 当容器大小 锚点等调整时 这部分适配交给 用户 传入正确的自身位置
    /// </summary>
    /// <param name="point">Point.</param>
    public void setRect(Vector2 point)
    {
        // Reads getSize, so setSize must come before setRect for an override to take effect. The
        // containers' setDatas calls setRect.
        mRect = new Rect(point.x, point.y, getSize().x, getSize().y);
    }

    /// <summary>
    /// 在容器里 释放该cell时需要调用 清理各种对象 等
    /// </summary>
    public void clear()
    {
        // Returns the instance to the pool regardless of mShouldPush and drops prefab and size.
        // init must run again before getSize, setRect or setAnchor are used.
        if (mWinCell != null)
        {
            mWinCell.onDestroy();
            mWinCell = null;
        }

        if (mObjInstance != null)
        {
            if (mObjInstance.activeSelf)
            {
                mObjInstance.SetActive(false);
            }
            mPool.push(mType, mObjInstance);
            mObjInstance = null;
        }

        mObjData = null;
        mObjPrefab = null;
        mSize = null;
    }

    public void setPool(SamplePool pool)
    {
        mPool = pool;
    }

    /// <summary>
    /// Sets the anchor.
    /// </summary>
    /// <param name="anchorMin">Anchor minimum.</param>
    /// <param name="anchorMax">Anchor max.</param>
    /// <param name="pivot">Pivot.</param>
    public void setAnchor(Vector2 anchorMin, Vector2 anchorMax, Vector2 pivot)
    {
        // Edits the prefab's own RectTransform, not an instance, so it affects every cell sharing
        // that prefab.
        var trans = (mObjPrefab.transform as RectTransform);
        trans.anchorMin = anchorMin;
        trans.anchorMax = anchorMax;
        trans.pivot = pivot;
    }

    /// <summary>
    /// 在容器里相对于content的位置
    /// </summary>
    /// <returns>The position.</returns>
    public Vector2 getPos()
    {
        return mRect.position;
    }

    /// <summary>
    /// Gets the display state.
    /// 是否有实例对象且被激活
    /// </summary>
    /// <returns><c>true</c>, if display state was gotten, <c>false</c> otherwise.</returns>
    public bool getDisplayState()
    {
        if (mObjInstance == null)
        {
            return false;
        }

        if (!mObjInstance.activeSelf)
        {
            return false;
        }

        return true;
    }

    public int getIndex()
    {
        return mIndex;
    }

    public void setIndex(int index)
    {
        mIndex = index;
    }
    

    /// <summary>
    /// Called with no argument, this turns pushing off and pins the instance.
    /// </summary>
    public void setShouldPush(bool flag = false)
    {
        mShouldPush = flag;
    }

    public void moveToPosCallback()
    {
        // Needs a current instance, so it applies only while the cell is displayed.
        var insmono = mObjInstance.GetComponent<SampleCellMono>();
        if (insmono != null)
        {
            insmono.moveToPosCB();
        }
    }

    public void setIgnoreSameData(bool IgnoreSame)
    {
        ignoreSameData = IgnoreSame;
    }

}

public class SampleCellMono : BaseBehaviour
{
    protected int mIndex;
    private object mOldData;
    private bool mHasCachedComponents = false;
    private GameObject obj;

    /// <summary>
    /// 通用写法
    /// </summary>
    protected virtual void cacheComponents()
    {

    }

	protected virtual void addListeners()
	{

	}

    public void setComp()
    { 

    }

    /// <summary>
    /// Gets the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="name">Name.</param>
    protected Transform getChild(string name)
    {
        return transform.Find(name);
    }

    /// <summary>
    /// 由cell调用完成初始化
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="data">Data.</param>
    public void sampleBaseInit(GameObject obj, object data,bool ignoresamedata=true)
    {
        // obj is stored before the same-data check, so sampleInit and moveToPosCB use the latest
        // object. Data equality is by reference. Caching and listener setup run once per
        // component, so they carry over when the pool reuses the object with new data.
        this.obj = obj;
        if (ignoresamedata && mOldData == data)
        {
            return;
        }

        if (!mHasCachedComponents)
        {
            cacheComponents();
			addListeners ();
            mHasCachedComponents = true;
        }

        mOldData = data;
		sampleInit (data);
    }

	public virtual void sampleInit(object data)
    {
        // Forwards the data to HandleStart on the object returned by getComponentEx. Subclasses
        // can override this.
        obj.getComponentEx().HandleStart(data);
    }
    
    public void setIndex(int index)
    {
        mIndex = index;
    }

    protected virtual bool ignoreSameData()
    {
        return true;
    }

    public virtual void moveToPosCB()
    {
        obj.getComponentEx().moveToPosCB();
    }

}

/// <summary>
/// 样例 面板无实现任何显示 需继承
/// 管理cell对象
/// </summary>
public class SampleContainer : MonoBehaviour
{
    //对象池管理
    protected SamplePool mPool = new SamplePool();

    public RectTransform MaskContent;

    public ScrollRect Scroll;

    public RectTransform RtContent;

    //cell总数 cell不一定是列表项 带转换
    private int mCount;

    //cell集合 存有容器创建的所有cell
    protected List<SampleCell> mCells;

    public int Count
    {
        get { return mCount; }
    }

    /// <summary>
    /// Missing references default to this object's RectTransform as the mask, its ScrollRect, and
    /// its first child as content. A ScrollRect must exist, because its content and onValueChanged
    /// are used next.
    /// </summary>
    private void Awake()
    {
        if (MaskContent == null)
        {
            MaskContent = GetComponent<RectTransform>();
        }
        if (Scroll == null)
        {
            Scroll = GetComponent<ScrollRect>();
        }
        if (RtContent == null)
        {
            RtContent = transform.GetChild(0).GetComponent<RectTransform>();
        }

        if (Scroll.content == null)
        {
            Scroll.content = RtContent;
        }
        Scroll.onValueChanged.AddListener(onScrollChanged);
    }

    private void OnDestroy()
    {
        MaskContent = null;
        Scroll = null;
        RtContent = null;
        mCells = null;
        mCount = 0;
        mPool = null;
    }

    /// <summary>
    /// 监听scroll value 根据值改变调用display
    /// </summary>
    /// <param name="vec">Vectors.</param>
    private void onScrollChanged(Vector2 vec)
    {
        // Scroll events that arrive before setDatas are ignored.
        if (mCells == null)
            return;

        display();
    }

    /// <summary>
    /// 在设置cell位置时 同等设置anchor改变父容器即可
    /// 不需要每个都设置
    /// 也可全部改变后 再调用display刷新 
    /// </summary>
    protected virtual void setAnchor()
    {
    }

    /// <summary>
    /// 派生类可以通过判断滚动轴来实现
    /// 判断出 cell是否已经显示出来
    /// </summary>
    public virtual void display()
    {
    }

    /// <summary>
    /// 容器中 重新设置 cell集合
    /// </summary>
    /// <param name="cells">Cells.</param>
    public virtual void setDatas(List<SampleCell> cells)
    {
        // Passing the same list reference does nothing, so editing a list in place and passing it
        // again does not re-layout.
        if (mCells == cells)
        {
            return;
        }

        if (mCells != null)
        {
            //如果之前已有数据 则需要删除对象池中该cell 实例化GO
            foreach (var cell in mCells)
            {
                // Returns the old instances to the pool before the new cells take over.
                cell.clear();
            }
        }

        mCells = cells;
        mCount = mCells.Count;
        //真正逻辑上的cell是数据源
        int idx = 0;
        //将获取到的集合赋予算法类
        //在cell里做容器与cell集合的管理
        foreach (var cell in mCells)
        {
            // Indices follow list order from 0. The base class positions nothing and calls no
            // display, so cells appear on the next scroll change, goToIndex or display call.
            cell.setPool(mPool);
            cell.setIndex(idx++);
        }

        //默认设置  
        setAnchor();
    }

    public void goToIndex(int index)
    {
        // Needs setDatas first, since mCells is read here. Out-of-range indices are ignored.
        // display runs after moveToIndex so the new view fills at once.
        if (index < 0 || index >= mCells.Count)
        {
            return;
        }
        moveToIndex(index);
        display();
        //方法是为了回调 如果有动画
        moveToPosCallback(index);
    }

    /// <summary>
    /// Moves to index.
    /// </summary>
    /// <param name="index">Index.</param>
    protected virtual void moveToIndex(int index)
    { 
        
    }

    public virtual void gotoOffset(float offset)
    {
    }

    public virtual float getOffset()
    {
        return 0;
    }

    public void stopMovement()
    {
        Scroll.StopMovement();
    }

    public virtual void moveToPosCallback(int index)
    { 
        
    }
}

/// <summary>
/// 继承容器 垂直滚动  栅格类型
/// </summary>
public class SampleGridContainer : SampleContainer
{
    /// <summary>
    /// Cells per row. It must be at least 1, since setDatas and moveToIndex take the remainder by
    /// it.
    /// </summary>
    public int rowNum = 4;
    public float CellSpace;
    public float BeginOffset;
    public float EndOffset;
	public float leftOffset;
	public float rightOffset;

    /// <summary>
    /// 设置 容器及容器内对象 即cell的anchor为左上角角对齐
    /// </summary>
    protected override void setAnchor()
    {
        // A top-left anchor and pivot on the content and the cell prefabs make the content's top
        // edge the origin for mRect, with y growing downward.
        Scroll.vertical = true;
        Scroll.horizontal = false;
        RtContent.anchorMin = new Vector2(0, 1);
        RtContent.anchorMax = new Vector2(0, 1);
        RtContent.pivot = new Vector2(0, 1);
        foreach (var cell in mCells)
        {
            cell.setAnchor(new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 1));
        }
    }

    /// <summary>
    /// 根据scroll position计算出当前视野 传入视野 才去调用cell的display
    /// </summary>
    public override void display()
    {
        //垂直 普通的纵向 滚动轴在竖直方向由上往下按行显示cell 即content position Y 长度为视野矩形高度
        //若滚动了 position y就不是初始0 向滚动的反方向移动相应cell 则显示当前cell
        //若cell不在视野 自身管理删除
        Rect maskRect = new Rect(0, (RtContent.sizeDelta.y - MaskContent.sizeDelta.y) * (1 - Scroll.verticalNormalizedPosition), MaskContent.sizeDelta.x, MaskContent.sizeDelta.y);
        // The view's top is (contentHeight - maskHeight) * (1 - verticalNormalizedPosition). With
        // content 1000 and mask 400, position 1 gives 0, 0.5 gives 300 and 0 gives 600, so at
        // mid-scroll the view spans 300 to 700.
        foreach (var cell in mCells)
        {
            //处理视野内的cell
            cell.display(maskRect, RtContent);
        }
    }

    /// <summary>
    /// 每一行放置rowNum个cell
    /// </summary>
    /// <param name="cells">Cells.</param>
    public override void setDatas(List<SampleCell> cells)
    {
        // Lays cells out row by row from (leftOffset, BeginOffset). With rowNum 4, 100x100 cells,
        // CellSpace 10 and zero offsets, six cells sit at x 0, 110, 220 and 330 in row y 0, then
        // at x 0 and 110 in row y 110.
        base.setDatas(cells);

        //初始位置
        Vector2 point = Vector2.zero;
        Vector2 contentSize = Vector2.zero;
        int cnt = 1;
        for (int i = 0; i < cells.Count; i++)
        {
            if (i == 0)
            {
                point += new Vector2(leftOffset, BeginOffset);
            }
            cells[i].setRect(point);


            if (i == cells.Count - 1)
            {
                // Content size comes from the last cell. Height is its y plus its height plus
                // EndOffset. Width is leftOffset plus rowNum cell widths, the gaps and
                // rightOffset. The six-cell example gives 430 by 210. An empty list leaves the
                // size at zero.
                contentSize += point;
                contentSize.x = leftOffset;
                contentSize.x += cells[i].getSize().x * rowNum;
                contentSize.y += cells[i].getSize().y;
                contentSize += Vector2.up * EndOffset;
                contentSize += Vector2.right * CellSpace * (rowNum - 1);
                contentSize += Vector2.right * rightOffset;
            }

            //垂直容器 每一行只有rowNum个 按垂直方向
            if (cnt % rowNum == 0)
            {
                // Vector2.up adds to y, which moves down one row in content space.
                point += Vector2.up * (cells[i].getSize().y + CellSpace);
                point.x = leftOffset;
            }
            else
            {
                //一行有rowNum个 水平方向上移动
                point += Vector2.right * (cells[i].getSize().x + CellSpace);
            }
            ++cnt;
        }

        RtContent.sizeDelta = contentSize;
    }

    /// <summary>
    /// Snaps to the row's first cell, so index 6 with rowNum 4 becomes 4. The y offset is capped at
    /// content height minus mask height so the view stays within the content: with content 1000 and
    /// mask 400, a row at 900 gives 600.
    /// </summary>
    protected override void moveToIndex(int index)
    {
        index -= index % rowNum; 
        Vector2 pos = mCells[index].getPos();
        pos.y = Mathf.Min(pos.y - BeginOffset, Mathf.Max(0, RtContent.sizeDelta.y - MaskContent.sizeDelta.y));

        RtContent.anchoredPosition = new Vector2(-pos.x + leftOffset, pos.y);
    }
}
/// <summary>
/// 继承容器 水平滚动 栅格类型
/// </summary>
public class SampleGridHorizonContainer : SampleContainer
{
    public int rowNum = 4;
    public float CellSpace;
    public float BeginOffset;
    public float EndOffset;
    public float upOffset;
    public float downOffset;

    /// <summary>
    /// 设置 容器及容器内对象 即cell的anchor为左上角角对齐
    /// </summary>
    protected override void setAnchor()
    {
        Scroll.vertical = false;
        Scroll.horizontal = true;
        RtContent.anchorMin = new Vector2(0, 1);
        RtContent.anchorMax = new Vector2(0, 1);
        RtContent.pivot = new Vector2(0, 1);
        foreach (var cell in mCells)
        {
            cell.setAnchor(new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 1));
        }
    }

    /// <summary>
    /// 根据scroll position计算出当前视野 传入视野 才去调用cell的display
    /// </summary>
    public override void display()
    {
        //水平方向
        Rect maskRect = new Rect((RtContent.sizeDelta.x - MaskContent.sizeDelta.x) * Scroll.horizontalNormalizedPosition, 0, MaskContent.sizeDelta.x, MaskContent.sizeDelta.y);
        // The view's left is (contentWidth - maskWidth) * horizontalNormalizedPosition, which is 0
        // at the left end and the full overflow at 1.
        foreach (var cell in mCells)
        {
            //处理视野内的cell
            cell.display(maskRect, RtContent);
        }
    }

    /// <summary>
    /// 每一列放置rowNum个cell
    /// </summary>
    /// <param name="cells">Cells.</param>
    public override void setDatas(List<SampleCell> cells)
    {
        // Lays cells out column by column from (BeginOffset, 0), stacking rowNum cells downward
        // before moving right. With rowNum 4, 100x100 cells, CellSpace 10 and zero offsets, eight
        // cells fill columns at x 0 and 110 with y 0, 110, 220 and 330.
        base.setDatas(cells);

        //初始位置
        Vector2 point = Vector2.zero;
        Vector2 contentSize = Vector2.zero;
        int cnt = 1;
        for (int i = 0; i < cells.Count; i++)
        {
            if (i == 0)
            {
                point += Vector2.right * BeginOffset;
            }
            cells[i].setRect(point);

            if (i == cells.Count - 1)
            {
                
                // Content size is the last cell's position plus its size, plus EndOffset in width.
                // The eight-cell example gives 210 by 430, and the height follows the last cell's
                // own position within its column.
                contentSize += point;
                contentSize += cells[i].getSize();
                contentSize += Vector2.right * EndOffset;
            }

            //水平容器 每一列只有rowNum个 按水平方向
            if (cnt % rowNum == 0)
            {
                point += Vector2.right * (cells[i].getSize().x + CellSpace);
                point.y = 0;
            }
            else
            {
                //一列有rowNum个 垂直方向上移动
                point += Vector2.up * (cells[i].getSize().y + CellSpace);
            }
            ++cnt;
        }

        RtContent.sizeDelta = contentSize;
    }

    /// <summary>
    /// Snaps to the column's first cell, whose y is 0, and caps x at content width minus mask
    /// width.
    /// </summary>
    protected override void moveToIndex(int index)
    {
        index -= index % rowNum;
        Vector2 pos = mCells[index].getPos();
        pos.x = Mathf.Min(pos.x - BeginOffset, Mathf.Max(0, RtContent.sizeDelta.x - MaskContent.sizeDelta.x));

        RtContent.anchoredPosition = new Vector2(-pos.x, pos.y);
    }
}
