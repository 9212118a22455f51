/*
 * Each physics step, while not paused and a target is set, slides this object a fixed fraction of
 * the way toward the target's position.
 */
using UnityEngine;

public class CameraFllow : MonoBehaviour
{

	public UnityEngine.Transform mFllowObj;

    //是否暂停
    private bool mIsPause;

    //设置
    public void SetPause(bool isPause)
    {

        mIsPause = isPause;
    }

    void FixedUpdate()
    {

        if (mIsPause)
        {

            return;
        }


        if (mFllowObj != null)
        {

            HandleAction();
        }
    }

    private void HandleAction()
	{
		Vector3 nPos = transform.position;
		Vector3 nFo = mFllowObj.position;

        float d = Vector3.Distance(nPos, nFo);

        Vector3 dif = nFo - nPos;
		dif.Normalize();

        // The step is 5% of the remaining gap: 10 units away gives a 0.5 unit move, so the
        // approach slows as it closes.
        nPos += dif * d * 0.05f;
		transform.position = nPos;
	}
}
