/*
 * Turns the object about the vertical axis toward a point, each tick turning by a fraction of the
 * remaining angle, until Stop is called.
 */
using UnityEngine;

public class UnitRotationToTarget : MonoBehaviour
{

    public Vector3 mTarget;
    public float mRotationSpeed = 5;
    private Vector3 mTargetDirection;
    private float mOrgRotationSpeed;
    private bool misMove = false;

	void Awake ()
    {
        mOrgRotationSpeed = mRotationSpeed;
	}
    public void SetTarget(Vector3 _Target)
    {
        this.mTarget = _Target;
        this.mTargetDirection = mTarget - this.transform.position;
        this.mTargetDirection.y = 0;
        this.mTargetDirection.Normalize();

        float dis = Vector3.Distance(mTarget, this.transform.position);
        misMove = true;
    }
    public void Stop()
    {
        misMove = false;
    }
    void FixedUpdate()
    {
        UpdateDirection();
    }
    /// <summary>
    /// An angle of 90 with speed 5 and delta 0.02 turns 9 degrees this tick; the step shrinks as
    /// the gap closes, so the target is approached but never flagged as reached.
    /// </summary>
    private void UpdateDirection()
    {
        if (misMove == false)
            return;
        float angle = AngleAroundAxis(this.transform.forward, mTargetDirection, Vector3.up);
        Quaternion nowRotation = this.transform.rotation;
        nowRotation.eulerAngles += Vector3.up * angle * mRotationSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
        this.transform.rotation = nowRotation;
    }
    /// <summary>
    /// Returns the signed angle between the two directions after flattening both onto the plane
    /// normal to axis; forward (0,0,1) to (1,0,0) about up gives +90.
    /// </summary>
    private static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        dirA -= Vector3.Project(dirA, axis);
        dirB -= Vector3.Project(dirB, axis);
        float angle = Vector3.Angle(dirA, dirB);
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }

}
