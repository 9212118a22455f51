/*
 * Forwards pointer down, pointer up and drag events on a star map image to assignable callbacks,
 * and offers an alpha hit test for screen or local points. dostart must run before
 * isScreenPosInView or isLocalPosInView, since it fetches the Image, sets its alpha hit threshold
 * and records the sprite that the test samples. The test maps a point into the sprite's texture
 * and compares that pixel's alpha with the Image's threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class StarMapLocation : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerDownHandler, IDragHandler, IBeginDragHandler, IEndDragHandler 
{
	 public Image testImage;
	 public UnityAction<Vector2> clickHandle;
	 public UnityAction<PointerEventData> OnDragHandle;
	public UnityAction<PointerEventData> onPointerDownHandle;
	public UnityAction<PointerEventData> onPointerUpHandle;
	public Sprite overrideSprite;
	 float m_EventAlphaThreshold= 0.3f;
   
	bool isDraging = false;
    Vector2 pos;

	Vector2 tempPos;
	

	void Awake()
    {
        // Exit and click arrive through EventTriggerListener, separately from the handler
        // interfaces this class implements; leaving the image clears the drag flag.
        var temp = gameObject.getOrAddComponent<EventTriggerListener>();
		temp.onExit = onPointExit;
		temp.onClick = OnPointerClick;
    }

    public void dostart() {
        testImage = gameObject.GetComponent<Image>();
        // This one threshold drives both Unity's own raycast filtering of the Image and the manual
        // check in isLocalPosInView.
        testImage.alphaHitTestMinimumThreshold = 0.8f;

        // The sampled sprite is captured here, so a sprite assigned to the Image later is not seen
        // by the hit test unless overrideSprite is updated too.
        overrideSprite = testImage.sprite;

    }

    public void onPointExit(GameObject go,UnityEngine.EventSystems.BaseEventData eventData) {
        isDraging = false;
    }

	public void testOnclick()
	{
		Debug.LogError("on click");
	}
    public void OnPointerClick(GameObject go,UnityEngine.EventSystems.BaseEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointerDownHandle != null)
        {
            onPointerDownHandle(eventData);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onPointerUpHandle != null)
        {
            onPointerUpHandle(eventData);
        }
    }
	 public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        tempPos = eventData.position;
    }
    /// <summary>
    /// Only the drag event is forwarded to a callback; begin and end drag just set or clear
    /// isDraging.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
        pos = eventData.position;
        if (OnDragHandle != null)
        {
            OnDragHandle(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
    }

    public void Update() {
        if (isDraging)
        {
        }
    }

	public bool  isScreenPosInView(Vector2 screenPoint){
		// The conversion uses the main UI camera, so the point must be a screen point as seen by
		// that camera.
		var camera =SingletonEx<CommonCtr>.Singleton.GetUICamera(UICameraEnum.Camera_MainUI);
		Vector2 localPos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(testImage.rectTransform,screenPoint,camera,out localPos);
		return isLocalPosInView(localPos);
	}
    public bool isLocalPosInView(Vector2 localPos)
    {
        // A threshold of 1 or more, or a missing sprite, counts every point as a hit.
        if (testImage.alphaHitTestMinimumThreshold >= 1)
            return true;

        Sprite sprite = overrideSprite;
        if (sprite == null)
            return true;
        Rect pixelRect = testImage.GetPixelAdjustedRect();

        // Adding pivot times size turns the pivot-relative local point into one measured from the
        // rect's lower-left corner. For a centered pivot on a 200 by 100 rect, local (0,0) becomes
        // (100,50), which normalizes to (0.5,0.5).
        localPos.x += testImage.rectTransform.pivot.x * pixelRect.width;
        localPos.y += testImage.rectTransform.pivot.y * pixelRect.height;

        Rect spriteRect = sprite.textureRect;

        Vector2 normPos = new Vector2(localPos.x / pixelRect.width, localPos.y / pixelRect.height);
        // The normalized position is mapped into the sprite's rectangle within its texture, then
        // divided by the texture size to give UV coordinates for sampling.
        float u = Mathf.Lerp(spriteRect.x, spriteRect.xMax, normPos.x) / sprite.texture.width;
        float v = Mathf.Lerp(spriteRect.y, spriteRect.yMax, normPos.y) / sprite.texture.height;

        bool raycastValid;
        try
        {
            // GetPixelBilinear throws when the texture is not readable; the catch logs the problem
            // and treats the point as a hit.
            raycastValid = sprite.texture.GetPixelBilinear(u, v).a >= testImage.alphaHitTestMinimumThreshold;
        }
        catch (UnityException e)
        {
            Debug.LogError("Using clickAlphaThreshold lower than 1 on Image whose sprite texture cannot be read. " + e.Message + " Also make sure to disable sprite packing for this sprite.", this);
            raycastValid = true;
        }

        return raycastValid;
    }
}
