/*
 * Scales a target transform with DOTween in response to pointer events. A press shrinks it. A
 * release tweens it to the end-pressed scale if this object is the EventSystem's current
 * selection, otherwise to the rest scale, then eases back to rest. Hover enlargement runs only
 * when showHover is set. The rest scale is captured once from the target, which defaults to this
 * transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

[AddComponentMenu("FenviLio/Button Scale")]
public class ZUIButtonScaleEx : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
	public Transform tweenTarget;
	public bool showHover = false;
	public Vector3 hover = new Vector3(1.03f, 1.03f, 1.03f);
	public float hoverDuration = 0.2f;
	public bool showPressed = true;
	public Vector3 pressed = new Vector3(0.97f, 0.97f, 0.97f);
	public Vector3 endPressed = new Vector3(1.03f, 1.03f, 1.03f);
	public float pressedOnDuration = 0.095f;
	public float pressedOutDuration = 0.095f;
	public float pressedResetDuration = 0.095f;
	private Vector3 _mScale;
	private bool _mStarted;

    private bool _isPressed = false;

	private void Start () {
		if(!_mStarted) {
			_mStarted = true;
			if(tweenTarget == null) {
				tweenTarget = this.transform;
			}
			_mScale = tweenTarget.localScale;
		}
    }

	private void OnPress (bool isPressed) {
        // Repeated states are dropped, so a pointer exit followed by pointer up runs the release
        // tween only once.
        if (_isPressed == isPressed)
            return;
        _isPressed = isPressed;
		if(this.enabled && showPressed) {
			if(!_mStarted)
				Start();

			// Each scale is multiplied per axis by the rest scale: a rest scale of 2 with pressed
			// 0.97 targets 1.94.
			Vector3 targetScale = (isPressed ? Vector3.Scale(_mScale,pressed) : ((UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == gameObject) ? Vector3.Scale(_mScale,endPressed) : _mScale));

            if (isPressed) {
				tweenTarget.DOScale(targetScale,pressedOnDuration).SetEase(Ease.InOutQuad);
			} else {
				tweenTarget.DOScale(targetScale,pressedOutDuration).SetEase(Ease.InOutQuad)
					.OnComplete(()=>{
						tweenTarget.DOScale(Vector3.Scale(_mScale,Vector3.one),pressedResetDuration).SetEase(Ease.InOutQuad);
				});
			}
		}
    }

	private void OnHover (bool isOver) {
		// Hover is ignored while pressed so it does not override the press tween.
		if(this.enabled && showHover && !_isPressed) {
			if(!_mStarted)
				Start();

			Vector3 targetScale = (isOver ? Vector3.Scale(_mScale,hover) : _mScale);
			tweenTarget.DOScale(targetScale,hoverDuration).SetEase(Ease.InOutQuad);
		}
    }

	public void OnPointerEnter (PointerEventData eventData) {
        OnHover(true);
    }

	public void OnPointerExit (PointerEventData eventData) {
        OnHover(false);
        OnPress(false);
    }

	public void OnPointerDown (PointerEventData eventData) {
        OnPress(true);
    }

	public void OnPointerUp (PointerEventData eventData) {
        OnPress(false);
    }
}
