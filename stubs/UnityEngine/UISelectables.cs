// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, InputField, Slider,
// Scrollbar, ScrollRect): they hold their values and raise their events when a value changes or a click arrives.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;
        Image targetImage;

        // Unless set, the Image beside the control, as the editor wires a new control.
        public Image image
        {
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }

        // Interactable itself and not blocked by a CanvasGroup above it.
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (!group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Unity's Selectable also returns early for any press that is not the left button.
            // This stub never reads eventData, so a right or middle press selects the control too.
            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.currentSelectedGameObject = gameObject;
            }
        }

        // Up, enter and exit only change how the control looks; nothing is drawn.
        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button ignores clicks that are not the left button. This stub raises onClick
            // for a click with any button.
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        bool on;
        ToggleGroup toggleGroup;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                if (!value && toggleGroup != null && !toggleGroup.allowSwitchOff && !toggleGroup.AnyOtherOn(this))
                {
                    return;
                }
                on = value;
                if (on && toggleGroup != null)
                {
                    toggleGroup.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(on);
            }
        }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                {
                    toggleGroup.toggles.Remove(this);
                }
                toggleGroup = value;
                if (toggleGroup != null)
                {
                    toggleGroup.toggles.Add(this);
                    if (on)
                    {
                        toggleGroup.NotifyToggleOn(this);
                    }
                }
            }
        }

        internal void SetOffByGroup()
        {
            if (!on)
            {
                return;
            }
            on = false;
            onValueChanged.Invoke(false);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, Unity's Toggle flips only on a left click, while this stub flips on
            // a click with any button.
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        public void NotifyToggleOn(Toggle toggle)
        {
            // Unity throws an ArgumentException when the toggle is not a member of the group. This
            // stub has no such check and turns off every listed toggle except the argument.
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.SetOffByGroup();
                }
            }
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle other in toggles)
            {
                if (other != toggle && other.isOn)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnChangeEvent onValueChange
        {
            get { return onValueChanged; }
        }

        string content = "";

        public string text
        {
            get { return content; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                {
                    v = v.Substring(0, characterLimit);
                }
                if (v == content)
                {
                    return;
                }
                content = v;
                onValueChanged.Invoke(v);
            }
        }

        public int characterLimit { get; set; }
        Graphic placeholderGraphic;

        // Inside a blank placeholder asset the prefab's wiring is missing: the child is made when asked for.
        public Graphic placeholder
        {
            get
            {
                if (placeholderGraphic == null && gameObject.placeholder)
                    placeholderGraphic = transform.Find("Placeholder").gameObject.GetComponent<Text>();
                return placeholderGraphic;
            }
            set { placeholderGraphic = value; }
        }
        public bool isFocused { get; set; }

        // No caret is shown, so there is nothing to move.
        public void MoveTextEnd(bool shift)
        {
        }
    }

    /// <summary>
    /// Unity's Slider takes pointer presses and drags to set its value. This stub handles neither,
    /// so its value changes only when value, minValue or maxValue is set.
    /// </summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        float current;
        float min;
        float max = 1f;

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (v == current)
            {
                return;
            }
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    /// <summary>
    /// Unity's Scrollbar moves its value while its handle is dragged. This stub handles no drag, so
    /// only setting value changes it.
    /// </summary>
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, 0, 1);
                if (v == current)
                {
                    return;
                }
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public float size { get; set; } = 0.2f;
    }

    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        RectTransform contentRect;

        public RectTransform content
        {
            get
            {
                // a placeholder's content: its Viewport/Content, else the child its list container took as content,
                // else the placeholder beside it named for it (a list "XView" and the "XContent" its prefab holds)
                if (contentRect == null && gameObject.placeholder)
                    contentRect = (RectTransform)(transform.FindExisting("Viewport/Content")
                        ?? (transform.childCount > 0 ? transform.GetChild(0) : Beside() ?? transform.Find("Viewport/Content")));
                return contentRect;
            }
            set { contentRect = value; }
        }

        Transform Beside()
        {
            string name = gameObject.name;
            return transform.parent == null || !name.EndsWith("View") ? null
                : transform.parent.FindExisting(name.Substring(0, name.Length - 4) + "Content");
        }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }

        Vector2 position = new Vector2(0, 1);

        // As in Unity, the position is where the content stands in the view (this object's rect), 0 to 1 along each
        // axis, and setting it moves the content.
        public Vector2 normalizedPosition
        {
            get { return content == null ? position : new Vector2(Normalized(0), Normalized(1)); }
            set
            {
                Vector2 now = normalizedPosition;
                if (value == now)
                {
                    return;
                }
                position = value;
                if (content != null)
                {
                    // only the axes whose position changes move
                    Vector2 p = content.anchoredPosition;
                    if (value.x != now.x) p.x = ContentMinOffset(0) - value.x * Hidden(0);
                    if (value.y != now.y) p.y = ContentMinOffset(1) - value.y * Hidden(1);
                    content.anchoredPosition = p;
                }
                onValueChanged.Invoke(value);
            }
        }

        // How much of the content the view hides along an axis.
        float Hidden(int axis)
        {
            return At(content.sizeDelta, axis) - At(((RectTransform)transform).sizeDelta, axis);
        }

        // The content's anchored position at which its lower edge meets the view's.
        float ContentMinOffset(int axis)
        {
            return At(content.pivot, axis) * At(content.sizeDelta, axis) - At(content.anchorMin, axis) * At(((RectTransform)transform).sizeDelta, axis);
        }

        float Normalized(int axis)
        {
            float hidden = Hidden(axis);
            float offset = ContentMinOffset(axis) - At(content.anchoredPosition, axis);
            if (hidden <= 0) return offset > 0.001f ? 1 : 0;
            return offset / hidden;
        }

        static float At(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        public float horizontalNormalizedPosition
        {
            get { return normalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, normalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return normalizedPosition.y; }
            set { normalizedPosition = new Vector2(normalizedPosition.x, value); }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            velocity = Vector2.zero;
        }

        // A drag moves the content along the allowed axes.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null)
            {
                return;
            }
            // Unity's ScrollRect ignores drags that are not the left button and keeps the content
            // inside the view according to its movement type, pulling it back when elastic. It
            // also builds up velocity for inertia. Here a drag with any button adds the raw delta
            // with no bound, and velocity is never set by dragging.
            Vector2 d = eventData.delta;
            content.anchoredPosition = content.anchoredPosition + new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
