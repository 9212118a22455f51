/*
 * Moves a rigidbody in a straight horizontal line toward a point at mMoveSpeed per second. It
 * stops and calls back once within mMoveEndDistance, ignoring height.
 */
using UnityEngine;

public class UnitMoveToTarget : MonoBehaviour {

    public Vector3 mTarget;
    public float mMoveSpeed = 5;
    public float mMoveEndDistance = 0.2f;
    private Vector3 mTargetDirection;
    private float mOrgMoveSpeed;
    private bool misMove = false;
    Event_Void mEndCallBack;
    private CharacterController mCaractControll;

    void Awake()
    {
        mOrgMoveSpeed = mMoveSpeed;
        this.mTargetDirection = this.transform.forward;
    }
    void Start ()
    {
        mCaractControll = this.GetComponent<CharacterController>();
        GetComponent<Rigidbody>().sleepVelocity = 0.0f;
    }

    /// <summary>
    /// The direction is fixed here and is not recomputed while moving; a new call replaces both the
    /// target and the callback.
    /// </summary>
    public void SetTarget(Vector3 _Target, Event_Void _callback)
    {
        this.mTarget = _Target;
        this.mTargetDirection = mTarget - this.transform.position;
        this.mTargetDirection.y = 0;
        this.mTargetDirection.Normalize();

        float dis = Vector3.Distance(mTarget, this.transform.position);
        misMove = true;
        mEndCallBack = _callback;
    }
    public void StopMove()
    {
        misMove = false;
    }
    void FixedUpdate()
    {
        UpdateMove();
    }
    private void UpdateMove()
    {
        // Velocity is cleared every physics tick, even when idle, so only MovePosition moves the
        // body.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (misMove == false)
            return;
        Vector3 nowPos = this.transform.position;
        nowPos += mTargetDirection * mMoveSpeed * Time.fixedDeltaTime;
        GetComponent<Rigidbody>().MovePosition(nowPos);
        nowPos = this.transform.position;
        nowPos.y = mTarget.y;
        float dis = Vector3.Distance(nowPos, mTarget);
        // With the defaults and a fixed delta of 0.02, a tick moves 0.1 units, which is under the
        // 0.2 stop radius, so a step cannot jump over the stop window.
        if (dis <= mMoveEndDistance)
        {
            misMove = false;
            if (mEndCallBack != null)
            {
                mEndCallBack();
            }
        }
    }

}
