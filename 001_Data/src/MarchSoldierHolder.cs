/*
 * Passes this object's visibility to its march path, so soldiers are shown only while a camera
 * sees them; does nothing until DoStart assigns a path.
 */
using UnityEngine;

public class MarchSoldierHolder : MonoBehaviour
{
    public MarchPathItem marchPath;

    public void DoStart(MarchPathItem item)
    {
        marchPath = item;
    }

    void OnBecameVisible()
    {
        if (marchPath != null)
        {
            marchPath.ShowMarchSoldier(true);
        }
    }

    void OnBecameInvisible()
    {
        if (marchPath != null)
        {
            marchPath.ShowMarchSoldier(false);
        }
    }
}
