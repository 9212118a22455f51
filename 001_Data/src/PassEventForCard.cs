/// <summary>
/// Receives Unity EventSystem callbacks and routes each one to a handler stored under the current
/// gesture code in that event's int-keyed dictionary. The gesture code is kept in condition.
/// OnBeginDrag sets it from the drag delta as tap, horizontal or vertical, it holds through the
/// drag, and it goes back to 0 after end drag and after a click. Because of this, one event can run
/// different handlers depending on how the pointer is moving. cacheConponents must be called before
/// any event arrives, because every dictionary starts as null; OnDestroy sets them back to null.
/// </summary>
public class PassEventForCard : UnityEngine.MonoBehaviour, 
UnityEngine.EventSystems.IPointerUpHandler, 
UnityEngine.EventSystems.IPointerEnterHandler, 
UnityEngine.EventSystems.IPointerDownHandler, 
UnityEngine.EventSystems.IPointerExitHandler, 
UnityEngine.EventSystems.IDragHandler,
UnityEngine.EventSystems.IBeginDragHandler,
UnityEngine.EventSystems.IPointerClickHandler,
UnityEngine.EventSystems.IInitializePotentialDragHandler,
UnityEngine.EventSystems.IEndDragHandler,
UnityEngine.EventSystems.IDropHandler,
UnityEngine.EventSystems.IScrollHandler,
UnityEngine.EventSystems.IUpdateSelectedHandler,
UnityEngine.EventSystems.ISelectHandler,
UnityEngine.EventSystems.IDeselectHandler,
UnityEngine.EventSystems.IMoveHandler,
UnityEngine.EventSystems.ISubmitHandler,
UnityEngine.EventSystems.ICancelHandler
{    
    /// <summary>
    /// The three handler signatures match the three EventSystem data types these events carry.
    /// </summary>
    public delegate void ControlHandlerPointer(UnityEngine.EventSystems.PointerEventData eventData);
    public delegate void ControlHandlerBase(UnityEngine.EventSystems.BaseEventData eventData);
	public delegate void ControlHandlerAxis(UnityEngine.EventSystems.AxisEventData eventData);
	public delegate int ConditionHandler();

	/**会记录当前的操作手势*/
	public int condition = 0;//0:当前没有条件    -1：横向   -2：纵向  -3:点击

    /// <summary>
    /// Each dictionary maps a gesture code to one handler. A code with no entry means that event is
    /// ignored for that gesture.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onBeginDrag= null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerBase> onCancel = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerBase> onDeselect = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onDrag = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onDrop = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onEndDrag = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onInitializePotentialDrag = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerAxis>    onMove= null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onPointerClick = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onPointerDown = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onPointerEnter = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onPointerExit = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onPointerUp = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerPointer> onScroll = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerBase> onSelect = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerBase> onSubmit = null;
	public System.Collections.Generic.Dictionary<int, ControlHandlerBase> onUpdateSelected = null;
	

    /// <summary>
    /// Creates an empty dictionary for every event. Calling it again throws away any handlers
    /// already registered.
    /// </summary>
    public void cacheConponents()
    {
        onBeginDrag = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onCancel    = new System.Collections.Generic.Dictionary<int, ControlHandlerBase>();    
        onDeselect  = new System.Collections.Generic.Dictionary<int, ControlHandlerBase>();     
        onDrag      = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();       
        onDrop      = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();       
        onEndDrag   = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();    
        onInitializePotentialDrag = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onMove               = new System.Collections.Generic.Dictionary<int, ControlHandlerAxis>();
        onPointerClick       = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onPointerDown        = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onPointerEnter       = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onPointerExit        = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onPointerUp          = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onScroll             = new System.Collections.Generic.Dictionary<int, ControlHandlerPointer>();
        onSelect             = new System.Collections.Generic.Dictionary<int, ControlHandlerBase>();
        onSubmit             = new System.Collections.Generic.Dictionary<int, ControlHandlerBase>();
        onUpdateSelected     = new System.Collections.Generic.Dictionary<int, ControlHandlerBase>();
    }

    /// <summary>
    /// Once destroyed, any event still delivered would find null dictionaries.
    /// </summary>
    void OnDestroy()
    {
        onBeginDrag = null;
        onCancel    = null;    
        onDeselect  = null;     
        onDrag      = null;       
        onDrop      = null;       
        onEndDrag   = null;  
        onInitializePotentialDrag = null;
        onMove                    = null;
        onPointerClick            = null;
        onPointerDown             = null;
        onPointerEnter            = null;
        onPointerExit             = null;
        onPointerUp               = null;
        onScroll                  = null;
        onSelect                  = null;
        onSubmit                  = null;
        onUpdateSelected          = null;
    }

    private void Start()
    {
        
    }

    /**通过eventData判断手势*/
    int getShoushiCondition(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A delta of length 1 or less counts as a tap: for example, (0.6, 0.6) has magnitude about
        // 0.85 and gives -3.
        if (eventData.delta.magnitude <= 1f)
        {
            return -3;//等于-3说明是点击
        }
        else
        {
            // CompareTo returns 1 only when |x| is strictly greater than |y|, so equal sizes such
            // as (3, -3) are classed as vertical (-2).
            if (UnityEngine.Mathf.Abs(eventData.delta.x).CompareTo(UnityEngine.Mathf.Abs(eventData.delta.y)) == 1)
            {
                return -1;//等于-1说明是横向滑动
            }
            else
            {
                return -2;//等于-2说明是纵向滑动
            }
        }
    }

    public virtual void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
		// The gesture is classified only when no code is set yet; an existing code is kept, and
		// the handler for that code runs.
		if(0 == condition)
		{
        	condition = getShoushiCondition(eventData);
		}
		// Later drag events look up the code fixed here until OnEndDrag resets it.
		if (onBeginDrag.ContainsKey(condition))
	    {
	        onBeginDrag[condition](eventData);
	    }
    }

    public virtual void OnCancel(UnityEngine.EventSystems.BaseEventData eventData)
    {
		if(onCancel.ContainsKey(condition))
	    {
	        onCancel[condition](eventData);
	    }
    }

    public virtual void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
		if(onDeselect.ContainsKey(condition))
	    {
	        onDeselect[condition](eventData);
	    }
    }

    public virtual void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onDrag.ContainsKey(condition))
	    {
	        onDrag[condition](eventData);
	    }
    }

    public virtual void OnDrop(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onDrop.ContainsKey(condition))
	    {
	        onDrop[condition](eventData);
	    }
    }

    public virtual void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
		// The end handler still sees the drag's code; the reset below comes after it.
		if(onEndDrag.ContainsKey(condition))
	    {
	        onEndDrag[condition](eventData);
	    }

        // Reset so the next gesture starts unclassified.
        condition = 0;
    }

    public virtual void OnInitializePotentialDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onInitializePotentialDrag.ContainsKey(condition))
	    {
	        onInitializePotentialDrag[condition](eventData);
	    }
    }

    public virtual void OnMove(UnityEngine.EventSystems.AxisEventData eventData)
    {
		if(onMove.ContainsKey(condition))
	    {
	        onMove[condition](eventData);
	    }
    }

    public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
	    // A click is handled only when no gesture is set or the current one is a tap. During a
	    // horizontal or vertical drag the click is dropped.
	    if (0 == condition || -3 == condition)
	    {
	        // The code is recomputed from the click's own delta, so a click that moved more than 1
	        // is looked up under -1 or -2.
	        condition = getShoushiCondition(eventData);
	        if (onPointerClick.ContainsKey(condition))
	        {
	            onPointerClick[condition](eventData);
	        }

	        // Reset so the next gesture is classified from scratch.
	        condition = 0;
	    }
    }

    public virtual void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
		// Non-drag events use whatever code is current, so outside a drag only an entry under key
		// 0 fires.
		if(onPointerDown.ContainsKey(condition))
	    {
	        onPointerDown[condition](eventData);
	    }
    }

    public virtual void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onPointerEnter.ContainsKey(condition))
	    {
	        onPointerEnter[condition](eventData);
	    }
    }
    
    public virtual void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onPointerExit.ContainsKey(condition))
	    {
	        onPointerExit[condition](eventData);
	    }
    }

    public virtual void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onPointerUp.ContainsKey(condition))
	    {
	        onPointerUp[condition](eventData);
	    }
    }

    public virtual void OnScroll(UnityEngine.EventSystems.PointerEventData eventData)
    {
		if(onScroll.ContainsKey(condition))
	    {
	        onScroll[condition](eventData);
	    }
    }

    public virtual void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
		if(onSelect.ContainsKey(condition))
	    {
	        onSelect[condition](eventData);
	    }
    }

    public virtual void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData)
    {
		if(onSubmit.ContainsKey(condition))
	    {
	        onSubmit[condition](eventData);
	    }
    }

    public virtual void OnUpdateSelected(UnityEngine.EventSystems.BaseEventData eventData)
    {
		if(onUpdateSelected.ContainsKey(condition))
	    {
	        onUpdateSelected[condition](eventData);
	    }
    }
}
