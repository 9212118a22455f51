/*
 * A tab title that selects and unselects itself on pointer events for its ZUITable. Handlers react
 * only while SelectAble is true and only for pointer ids of 0 or less, which covers mouse buttons
 * and the first touch. SelectType picks the event that calls Select, and UnSelectType picks the
 * one that calls UnSelectLast; by default these are press and release. UnSelectLast unselects the
 * previous title, and that title's UnSelect moves CurrentIndex, switches panels and fires
 * ChangeIndexCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 选项卡页签
/// </summary>
public class ZUITableTitle : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
	public ZUITable Owner;
	public ButtonTrigger SelectType = ButtonTrigger.PointerDown, UnSelectType = ButtonTrigger.PointerUp;

	public UnityAction OnSelect, OnUnselect;

	/// <summary>
	/// 标记按钮可选中的状态
	/// </summary>
	private bool mSelectAble = true;
	public bool SelectAble
	{
		get { return mSelectAble; }
		set { mSelectAble = value; }

	}

	private void Awake()
	{
		if (Owner == null) Owner = GetComponentInParent<ZUITable>();

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(mSelectAble && eventData.pointerId <= 0)
		{
			if (SelectType == ButtonTrigger.PointerClick)
				Select();

			if (UnSelectType == ButtonTrigger.PointerClick)
				UnSelectLast();
		}
	}
	public void OnPointerEnter(PointerEventData eventData)
	{
		if(mSelectAble && eventData.pointerId <= 0)
		{
			if (SelectType == ButtonTrigger.PointerEnter)
				Select();

			if (UnSelectType == ButtonTrigger.PointerEnter)
				UnSelectLast();
		}
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if(mSelectAble && eventData.pointerId <= 0)
		{
			if (SelectType == ButtonTrigger.PointerExit)
				Select();

			if (UnSelectType == ButtonTrigger.PointerExit)
				UnSelectLast();
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if(mSelectAble && eventData.pointerId <= 0)
		{
			if (SelectType == ButtonTrigger.PointerDown)
				Select();

			if (UnSelectType == ButtonTrigger.PointerDown)
				UnSelectLast();
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if(mSelectAble && eventData.pointerId <= 0)
		{
            AudioAssetManager.Singleton.PlaySoundById((int)SingleAudioArrtypeEnum.UITap, AudioAssetManager.SingleUIMusicEnumType.invalid);
			if (SelectType == ButtonTrigger.PointerUp)
				Select();

			if (UnSelectType == ButtonTrigger.PointerUp)
				UnSelectLast();
		}
	}

	public virtual void Select()
	{
		if(Owner == null)
		{
            return;
		}
		// LastTitle is kept if it is already set, so the title waiting to be unselected survives
		// until UnSelectLast consumes it.
		if (Owner.LastTitle == null)
			Owner.LastTitle = Owner.CurrentTitle;

		Owner.CurrentTitle = this;

		if (OnSelect != null)
			OnSelect();
	}

	public virtual void UnSelect()
	{
		if(Owner == null)
		{
            return;
		}
		if (OnUnselect != null)
			OnUnselect();

		// Under lockView, SetViewByIndex does the panel switch and fires the callback itself.
		// OnUnselect has still fired above.
		if (Owner.lockView)
			return;

		if (Owner.CurrentTitle != null)
			Owner.SetCurrentTitle(Owner.CurrentTitle);
		Owner.SetViewOfPanel();

		if (Owner.ChangeIndexCallback != null)
			Owner.ChangeIndexCallback(Owner.CurrentIndex);
	}


	protected virtual void UnSelectLast()
	{
		if(Owner == null)
		{
            return;
		}
		// Example: with A current, tapping B makes B current and A last on press; on release A is
		// unselected and CurrentIndex becomes B's. Tapping the current title again unselects
		// nothing, so no index change follows.
		if (Owner.LastTitle != null && Owner.LastTitle != Owner.CurrentTitle)
			Owner.LastTitle.UnSelect();

		Owner.LastTitle = Owner.CurrentTitle;
		if (Owner.onTapIndexCallBack != null)
		{
			Owner.onTapIndexCallBack(Owner.CurrentIndex);
			Debug.LogError("ddd:" + Owner.CurrentIndex);
		}
			
	}

	public virtual void OnDestroy()
	{
		Owner = null;

		OnSelect = null;
		OnUnselect = null;
	}

}
