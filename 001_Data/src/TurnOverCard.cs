/*
 * Card that flips between a back and a front sprite. A scale tween squashes its width to zero, the
 * sprite is swapped at that midpoint, and the tween is reversed. The back sprite is whatever the
 * Image shows when Start first runs, and IsBackground compares the current sprite with it. Public
 * methods call Start themselves so they work before Unity runs it. A click turns a face-down card
 * up; ShowOut plays a pulse with no sprite change.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TurnOverCard :BaseBehaviour, IPointerClickHandler
{
	public Vector3 formScale = new Vector3(1, 1, 1);
	/// <summary>
	/// An X scale of 0 leaves the card edge-on, which is when the sprite is swapped.
	/// </summary>
	public Vector3 toScale = new Vector3(0, 1.05f, 1);
    public Vector3 showToScale = new Vector3(1.1f, 1.1f, 1.1f);
    private float turnTime = 0.2f;
	private ZUITweenScale tweenScale;
	private Sprite backSprite;
	public Sprite frontSprite;
    private long ltd;
        
	public bool IsBackground() {
        Start();
        return backSprite == this.GetComponent<Image> ().sprite;
	}

    public void OnPointerClick (PointerEventData eventData)
    {
		if (IsBackground ()) {
			TurnToFront ();
		}   
    }

	public override void Start()
    {
		base.Start();
		// The guard makes caching one-time, so later calls from IsBackground and Initialize keep
		// the first sprite as the back.
		if (backSprite == null) {
			backSprite = this.GetComponent<Image> ().sprite;
			tweenScale = this.GetComponent<ZUITweenScale> ();
		}
	}

    public void Initialize()
    {
        Start();
        GetComponent<Image>().sprite = backSprite;
        // Sets the scale back to 1 so a card left mid-tween shows at full size.
        GetComponent<RectTransform>().localScale = Vector3.one;
    }

    public void ShowOut()
    {
        gameObject.SetActive(true);
        tweenScale.from = formScale;
        tweenScale.to = showToScale;
        tweenScale.Duration = turnTime;
        // On completion, ShownReverse plays the same tween backwards, growing to showToScale and
        // then returning to formScale.
        tweenScale.OnComplete = ShownReverse;
        tweenScale.Begin();
    }

    void ShownReverse()
    {
        tweenScale.Reverse();
        // Cleared before Begin so the reverse run does not call this method again.
        tweenScale.OnComplete = null;
        tweenScale.Begin();
    }

    public void TurnToFront()
    {
        // Does nothing unless the card shows its back.
        if(!IsBackground())
        {
            return;
        }
		tweenScale.from = formScale;
		tweenScale.to = toScale;
		tweenScale.Duration = turnTime;
		tweenScale.OnComplete = ReverseToFront;
		tweenScale.Begin ();
	}

    void ReverseToFront()
    {
        // The sprite swaps while the card is edge-on, and the reverse tween then widens it with
        // the new face.
        GetComponent<Image>().sprite = frontSprite;
        tweenScale.Reverse();
        tweenScale.OnComplete = null;
        tweenScale.Begin();
    }
    void ReverseToBack()
    {
        GetComponent<Image>().sprite = backSprite;
        tweenScale.Reverse();
        tweenScale.OnComplete = null;
        tweenScale.Begin();
    }

	public void TurnToBack(){
        // Does nothing when the card already shows its back.
        if (IsBackground())
        {
            return;
        }
		tweenScale.from = formScale;
		tweenScale.to = toScale;
		tweenScale.Duration = turnTime;
		tweenScale.OnComplete = ReverseToBack;
		tweenScale.Begin ();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (ltd != 0)
        {
            cancelDelayCall(ltd);
        }
    }
}
