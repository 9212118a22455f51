/*
 * Base for add-ons that react to a ZUITableTitle on the same GameObject. Awake hooks OnSelected
 * and OnUnselected into that title's events, and subclasses override them. Without such a title,
 * neither method is ever called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZUITableTitleExtend : MonoBehaviour
{
	public ZUITableTitle Owner { get; private set; }

    protected virtual void Awake()
    {
        var owner = gameObject.GetComponent<ZUITableTitle>();
        if (owner != null)
        {
            owner.OnSelect += OnSelected;
            owner.OnUnselect += OnUnselected;
			Owner = owner;
        }
    }

    public virtual void OnSelected()
    {
    }

    public virtual void OnUnselected()
    {
    }

    public virtual void OnDestroy()
    {
        Owner = null;
    }
}
