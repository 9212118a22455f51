/*
 * A guide overlay that blocks UI raycasts until the user clicks inside the Target rectangle. It
 * then lets raycasts pass through to the UI beneath for three seconds before blocking again. It
 * can also convert a screen point to a local position and move the arrow there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelGuide : MonoBehaviour,IPointerClickHandler,ICanvasRaycastFilter {

	public Camera UICamera;
	public GameObject arrow;

	public GameObject Target;
	private Rect TouchRegion;

	//true for not chuantou
	private bool isNotChuanTou=true;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isInTouchRegion(eventData.position))
        { 
        
        }
    }

	public Vector3 ScreenPosToViewPos(Vector2 screenPos){
		Logger.err ("screen pos:" + screenPos);

		Vector2 pos = new Vector2 (-1, -1);
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (transform as RectTransform, screenPos, UICamera, out pos)) {
			arrow.getComponent<RectTransform> ().anchoredPosition = pos;
			Debug.Log ("1!!!!!!!!!!!!!!!:" + Camera.main.name);
		}
		Logger.err ("screen pos:" + screenPos + "viewPos:" + pos);
		return pos;
	}

	public bool isInTouchRegion(Vector2 screenPos)
	{
        bool isIn = RectTransformUtility.RectangleContainsScreenPoint(Target.transform as RectTransform, screenPos, UICamera);

        // Unity skips this graphic during raycasting while IsRaycastLocationValid returns false,
        // so a hit inside Target lets clicks reach the UI underneath. The scheduled test call
        // restores blocking after 3 seconds, and only while blocking does OnPointerClick reach
        // this panel.
        isNotChuanTou = !isIn;
        if (isIn)
        {

            Invoke("test", 3);

            Logger.err("bool isIn:" + isIn);
        }
        else
        {
            Logger.err("bool isNotIn:" + isIn);
        }
        return isIn;
	}

	public bool IsRaycastLocationValid(Vector2 sp,Camera eventCamera)
	{

        return isNotChuanTou;
	}

    public void test()
    {
        isNotChuanTou = true;
    }


}
