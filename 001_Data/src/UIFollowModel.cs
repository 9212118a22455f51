/*
 * Keeps a UI object aligned with a scene object each frame. It copies the target's x and y only
 * when their flags are set, and always copies its z.
 */
using UnityEngine;

/// <summary>
/// 让界面物体每帧跟随一个场景物体的位置
/// </summary>
public class UIFollowModel : MonoBehaviour
{
    public GameObject target;
    public int layer;
    public bool followX;
    public bool followY;

    public void DoStart(GameObject target, int layer, bool followX, bool followY)
    {
        this.target = target;
        this.layer = layer;
        this.followX = followX;
        this.followY = followY;
        enabled = true;
        // Calling LateUpdate directly places the object at once instead of waiting for the next
        // frame.
        LateUpdate();
    }

    /// <summary>
    /// LateUpdate runs after Update, so the target's movement for this frame is already applied.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = transform.position;
        Vector3 to = target.transform.position;
        transform.position = new Vector3(followX ? to.x : pos.x, followY ? to.y : pos.y, to.z);
    }
}
