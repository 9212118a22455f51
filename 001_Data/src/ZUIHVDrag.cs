using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Decides, shortly after a press, whether a drag on this object's ScrollRect is mainly vertical.
/// Update records the press time and position. Once the detection window has passed, it compares
/// the pointer's movement. A vertical result disables this object's ScrollRect, enables
/// mVerticalScroll and sets isVertical, which lets OnDrag and OnEndDrag forward their events.
/// Releasing every button and touch resets this state and re-enables this object's ScrollRect.
/// </summary>
public class ZUIHVDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	private ScrollRect mScroll;
	public ScrollRect mVerticalScroll;

	private long orgTime;
	public float detectDeltaTime = 0.15f;
	private Vector3 orgPos = Vector2.zero;
	private bool isDown;

	private bool isVertical;

	void Awake(){
		mScroll = gameObject.getOrAddComponent<ScrollRect>();
	}
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		//更新拖拽信息
		if(!Input.GetMouseButton(0) && Input.touchCount <= 0)
		{
			isVertical = false;
			isDown = false;
			mScroll.enabled = true;
		}
		
		if(isDown)
		{
			// The window is (detectDeltaTime - 0.1) * 1000, which is 50 for the default 0.15. The
			// decision is taken on the first frame after that.
			if(TimeUtils.currentMilliseconds() - orgTime >= (detectDeltaTime - 0.1) * 1000)
			{
				Vector3 pos = Vector3.zero;
				if(Input.GetMouseButton(0))
				{
					pos = Input.mousePosition;
				}
				else if(Input.touchCount > 0)
				{
					var touch = Input.GetTouch(0);
					pos = touch.position;
				}

				Vector3 result = (pos - orgPos).normalized;

				// If the pointer hasn't moved, the normalized vector is zero and the drag is not
				// treated as vertical.
				if(Mathf.Abs(result.y) > Mathf.Abs(result.x))
				{
					doVerticalDrag();
				}

				isDown = false;
			}
		}

		// While a press is still waiting for its decision, no new press is recorded.
		if(isDown)
		{
			return;
		}


		//kod感应限制
		if(Input.GetMouseButtonDown(0))
		{
			orgTime = TimeUtils.currentMilliseconds();
			orgPos = Input.mousePosition;
			isDown = true;
		}
		else if(Input.touchCount > 0)
		{
			var touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				orgTime = TimeUtils.currentMilliseconds();
				orgPos = Input.GetTouch(0).position;
				isDown = true;
			}
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		mouseData = eventData;

		mVerticalScroll.OnBeginDrag(eventData);

	}       						  

	public void OnDrag(PointerEventData eventData)
	{
		//垂直方向的滑动
		if(isVertical)
		{
			mVerticalScroll.OnDrag(eventData);
		}

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		//垂直方向的滑动
		if(isVertical)
		{
			mVerticalScroll.OnEndDrag(eventData);
		}
	}


	private PointerEventData mouseData;

	void doVerticalDrag()
	{
		bool needBegDrag = false;
		if(EventSystem.current.currentSelectedGameObject != null)
		{
			if(EventSystem.current.currentSelectedGameObject == this.gameObject || EventSystem.current.currentSelectedGameObject ==  mVerticalScroll.gameObject)
			{
				needBegDrag = true;
			}
		}

		isVertical = true;
		mScroll.enabled = false;
		mVerticalScroll.enabled = true;
	}

}
