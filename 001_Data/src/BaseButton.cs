/*
 * Wraps a Unity UI Button so its visual effect follows two boolean states, interactable and a sign
 * flag, each mapped to a DisplayEffectType, and cycles the effect on every click through a private
 * listener. LPButton attaches a ProgressValue to the same GameObject. ProgressValue steps a value
 * toward max or min on a repeating timer and raises callbacks on each step and at the bounds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class BaseButton
{
	public enum DisplayEffectType
	{
		None    = 0,
		Light   = 1,
		Dark    = 2,
		Gray    = 3,
	}

	public enum SoundEffectID
	{
		White = 0,
		Black = 1,
	}



	private DisplayEffectType displayEffectType = DisplayEffectType.Light;

	/// <summary>
	/// Maps each state value to the effect that the Interactable or IsSign setter applies. A state
	/// with no entry leaves the effect unchanged.
	/// </summary>
	private Dictionary<bool, DisplayEffectType> interActDict = new Dictionary<bool, DisplayEffectType> ();
	private Dictionary<bool, DisplayEffectType> signDict = new Dictionary<bool, DisplayEffectType> ();

    private Button mBtn;
    private bool mIsSign;

    private Image m_image;

    public bool isSoundEffectOn = false;

	public SoundEffectID soundEffectId;

    public bool isMath=false;

	public BaseButton(Button btn){
        
        DoStart (btn);
	}

    
    public Button Btn
    {
        set { mBtn = value; }
        get { return mBtn; }
    }

    
	public bool Interactable
    {
        get { return Btn.interactable; }
		set
		{
            Btn.interactable = value;
			if (interActDict.ContainsKey (Btn.interactable)) {
				SetDisplayEffect (interActDict [Btn.interactable]);
			}
		}
	}

	public bool IsSign
	{
        get { return mIsSign; }
        set
        {
            mIsSign = value;
            if (signDict.ContainsKey(mIsSign))
            {
                SetDisplayEffect(signDict[mIsSign]);
            }
        }
    }

    /// <summary>
    /// Runs from the base constructor, so an override executes before the derived constructor body.
    /// Registering true and then false leaves IsSign false. The first call applies Light and the
    /// second applies Gray, so a new button starts at Gray with BaseOnClick attached.
    /// </summary>
    protected virtual void DoStart(Button btn)
    {
        Btn = btn;
        m_image =btn.GetComponent<Image> ();

        SetIsSignWithDisplayEffect(true, DisplayEffectType.Light);
        SetIsSignWithDisplayEffect(false, DisplayEffectType.Gray);
        
		var t = signDict [IsSign];

        AddListener(BaseOnClick);

    }

	public void SetInteractableWithDisplayEffect(bool interact, DisplayEffectType t){
		interActDict [interact] = t;

		Interactable = interact;
	}

	public void SetIsSignWithDisplayEffect(bool sign, DisplayEffectType t){
		signDict [sign] = t;

		IsSign = sign;
	}

	public void SetDisplayEffect(DisplayEffectType t){
		displayEffectType = t;
        SetShader(t);
	}

    private void SetShader(DisplayEffectType t)
    { 
    }



    private void OnDestory()
    {
        reset(); 
    }

    /// <summary>
    /// 清理btn上遗留的数据以便重用
    /// </summary>
    public virtual void reset()
    {
		// Removing all listeners also removes BaseOnClick. With both maps cleared, later
		// Interactable and IsSign changes no longer alter the effect until new mappings are set.
		RemoveAllListeners();
		signDict.Clear ();
		interActDict.Clear ();

        isSoundEffectOn = false;

    }

    public virtual void InvokeOnClick()
    {
        Btn.onClick.Invoke();
    }

    /// <summary>
    /// Removing both delegates before re-adding keeps one BaseOnClick and one copy of handler, so
    /// repeated calls don't stack. Delegate equality compares target and method, so passing
    /// BaseOnClick itself adds it once. The order can shift: after AddListener(A) and then
    /// AddListener(B), the list is A, BaseOnClick, B.
    /// </summary>
    public virtual void AddListener(UnityAction handler)
    {
        RemoveListener(handler);
        Btn.onClick.AddListener(BaseOnClick);
        if (!handler.Equals(new UnityAction(BaseOnClick)))
        {
            Btn.onClick.AddListener(handler);
        }
    }

    /// <summary>
    /// Also drops BaseOnClick, so the click cycle stops until AddListener runs again.
    /// </summary>
    public virtual void RemoveListener(UnityAction handler)
    {
		Btn.onClick.RemoveListener (BaseOnClick);
		Btn.onClick.RemoveListener(handler);
    }

    public virtual void RemoveAllListeners() 
    {
		Btn.onClick.RemoveAllListeners();
	}

    #region testMathf

    public void testMathf()
    {
        Logger.err("begin:"+DateTime.Now.Second);
        float result=0;
        for (int i = 0; i < 1000000; i++)
        {
             result=Mathf.Abs(98.5f);
        }
        Logger.err("end" + DateTime.Now.Second);

    }

    public void testCustom()
    {
        Logger.err("begin" + DateTime.Now.Second);
        float result = 0;
        for (int i = 0; i < 1000000; i++)
        {
            result = (float)98.5f;
        }
        Logger.err("end" + DateTime.Now.Second);


    }

    #endregion

    /// <summary>
    /// Passes the current effect to SetShader, then advances it for the next click: Dark to Gray,
    /// Gray to Light, Light to None, None to Dark. From the starting Gray, the first click hands
    /// over Gray and leaves Light.
    /// </summary>
    private void BaseOnClick()
    {
        SetShader(displayEffectType);
		//循环改变button

        if (displayEffectType == DisplayEffectType.Dark)
        {
            displayEffectType = DisplayEffectType.Gray;
        }
        else if (displayEffectType == DisplayEffectType.Gray)
        {
            displayEffectType = DisplayEffectType.Light;
        }
        else if (displayEffectType == DisplayEffectType.Light)
        {
            displayEffectType = DisplayEffectType.None;
        }
        else if (displayEffectType == DisplayEffectType.None)
        {
            displayEffectType = DisplayEffectType.Dark;
        }
    }
}

public class LPButton : BaseButton
{
    private ProgressValue valueObj;

    public LPButton(Button btn) : base(btn) { }

    /// <summary>
    /// Base setup runs first. A ProgressValue is then obtained through getOrAddComponent on the
    /// button's GameObject.
    /// </summary>
    protected override void DoStart(Button btn)
    {
        base.DoStart(btn);
        valueObj = btn.gameObject.getOrAddComponent<ProgressValue>();
    }

    public void Begin()
    { 
            if (valueObj !=null)
            {
                valueObj.Begin();
            }
    }
}


public class ProgressValue : BaseBehaviour
{
    /// <summary>
    /// Each member's integer value is the sign applied to mPerValue on each step. invalid (0)
    /// leaves the value alone but still raises onChange.
    /// </summary>
    public enum ProgressValueType
    {
        invalid = 0,
        reduce = -1,
        add = 1
    }
    public ProgressValueType Type = ProgressValueType.add;
    public bool isCanBeyondMax;
    public bool isCanLessMin;
    public float Frequency = 0.25f;
    public float Duration = 1;
    public float min=0;
    public float max = 10;
    private float mValue;
    public float mPerValue = .35f;
    public float PerValue { get { return mPerValue; } set{ mPerValue=value;} }
    public float Value { get { return mValue; }set{ mValue=value;}}
    /// <summary>
    /// Ratio of value to max without subtracting min. With max 0 the float division gives infinity
    /// or NaN.
    /// </summary>
    public float Progress
    {
        get { return mValue / max; }
    }

    public UnityAction onReachMin;
    public UnityAction onReachMax;
    public UnityAction onChange;

    /// <summary>
    /// InvokeRepeating waits Duration seconds, then calls OnChange every Frequency seconds. With
    /// the defaults (start 0, max 10, +0.35), the value reaches 9.8 after 28 steps. Step 29
    /// computes 10.15, keeps 9.8 unless isCanBeyondMax is set, and stops the timer.
    /// </summary>
    public void Begin()
    {
        InvokeRepeating("OnChange", Duration, Frequency);
    }

    public void Stop()
    { 
        CancelInvoke("OnChange");
    }

    void OnChange()
    {
        if (Type != ProgressValueType.invalid)
        {
            float tmp = mValue + ((int)Type) * mPerValue;
            switch (Type)
            {
                case ProgressValueType.reduce:
                    // Unlike the max branch, reaching min does not call Stop. onValueReachMin
                    // therefore fires again on every later step while the candidate stays at or
                    // below min.
                    if (tmp <= min)
                    {
                        if (isCanLessMin)
                        {
                            mValue = tmp;
                        }

                        onValueReachMin();
                    }
                    else
                    {
                        mValue = tmp;
                    }
                    break;
                case ProgressValueType.add:
                    if (tmp >= max)
                    {
                        if (isCanBeyondMax)
                        {
                            mValue = tmp;
                        }

                        onValueReachMax();
                    }
                    else
                    {
                        mValue = tmp;
                    }
                    break;
            }

        }
        if (onChange != null)
        {
            onChange();
        }
        Logger.err("cur:" + Value);
    }

    void onValueReachMin()
    {
        Logger.err("min:" + Value);
        if (onReachMin != null)
        {
            onReachMin();
        }
    }

    void onValueReachMax()
    {
        Stop();
        Logger.err("max:" + Value);
        if (onReachMax != null)
        {
            onReachMax();
        }
    }

    /// <summary>
    /// Restores settings to values that differ from the field defaults (Frequency 1, max 100) and
    /// drops all three callbacks. Type and mPerValue are kept, and a running InvokeRepeating
    /// continues until Stop.
    /// </summary>
    public void reset()
    {
        isCanBeyondMax = false;
        isCanLessMin = false;
        Frequency = 1;
        Duration = 1;
        min = 0;
        max = 100;
        mValue = 0;
        onReachMin = null;
        onReachMax = null;

        onChange = null;
    }
}
