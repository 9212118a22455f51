/*
 * A floating damage number that follows a world target on screen, rises each frame and destroys
 * itself after FreeTime seconds. init sets the target and the text; Update reprojects the target
 * through Camera.main and adds mCount * OffsetSpeed to y.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 伤害数字
/// </summary>
public class DamageTxt : BaseBehaviour
{
    private Text mText;
    private RectTransform mRT;
    private Transform mTarget;
    private string mDamageSte;
    private float mCount;
    public float FreeTime = 1.5f;
    public float OffsetSpeed = 0.5f;

    public int Value
    {
        set
        {
            // A damage of 0 shows "miss"; any other value gets a leading minus, so 25 shows "-25".
            if (value == 0)
            {
                mText.text = "miss";
                return;
            }

            mText.text = "-" + value;
        }
    }

    /// <summary>
    /// mText is fetched in Awake, so init must run after the object has woken, and mTarget must be
    /// set before the first Update.
    /// </summary>
    public void init(Transform target, int DamageNum)
    {
        mTarget = target;
        this.Value = DamageNum;
    }

    void Awake()
    {
        this.mRT = this.gameObject.GetComponent<RectTransform>();
        this.mText = this.gameObject.GetComponent<Text>();
    }

    private new void Start()
    {
        base.Start();
        if (this.mText == null)
        {
            Debug.Log("DamageText call error!");
            return;
        }

        StartCoroutine("Free");
    }

    private void changeTargetPos()
    {
        if (Camera.main == null)
        {
            return;
        }

        // Screen pixel coordinates are written straight into anchoredPosition.
        Vector3 po = Camera.main.WorldToScreenPoint(mTarget.position);
        mRT.anchoredPosition = po;
        // The rise counts frames, not time: after 60 frames with OffsetSpeed 0.5, the text sits 30
        // units above the projected point.
        mRT.anchoredPosition = new Vector3(mRT.anchoredPosition.x, mRT.anchoredPosition.y + mCount * OffsetSpeed, 0);
        mCount++;
    }

    public override void Update()
    {
        base.Update();
        changeTargetPos();
    }

    /// <summary>
    /// Start launches this coroutine by name, so the method must keep the name Free.
    /// </summary>
    private IEnumerator Free()
    {
        yield return new WaitForSeconds(FreeTime);
        Destroy(this.gameObject);
    }
}
