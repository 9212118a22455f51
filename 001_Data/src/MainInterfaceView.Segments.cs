/*
 * Tests whether two line segments cross and, if so, where, working in x and y only.
 */
using UnityEngine;

public partial class MainInterfaceView
{
    /// <summary>
    /// 线段 a-b 与线段 c-d 是否相交, 相交时给出交点
    /// </summary>
    public bool segmentsIntr(Vector2 a, Vector2 b, Vector3 c, Vector3 d, out Vector3 pos)
    {
        pos = Vector3.zero;
        // A zero denominator means the two lines are parallel, so no single crossing point exists.
        float denominator = (b.y - a.y) * (d.x - c.x) - (a.x - b.x) * (c.y - d.y);
        if (denominator == 0)
        {
            return false;
        }
        float x = ((b.x - a.x) * (d.x - c.x) * (c.y - a.y) + (b.y - a.y) * (d.x - c.x) * a.x - (d.y - c.y) * (b.x - a.x) * c.x) / denominator;
        float y = -((b.y - a.y) * (d.y - c.y) * (c.x - a.x) + (b.x - a.x) * (d.y - c.y) * a.y - (d.x - c.x) * (b.y - a.y) * c.y) / denominator;
        // The crossing point of the infinite lines must lie within the x and y range of both
        // segments; a product at or below zero means x or y lies between the two end values. For a
        // (0,0) to (2,2) and c (0,2) to d (2,0) the denominator is 8 and the point is (1,1).
        if ((x - a.x) * (x - b.x) <= 0 && (y - a.y) * (y - b.y) <= 0 && (x - c.x) * (x - d.x) <= 0 && (y - c.y) * (y - d.y) <= 0)
        {
            pos = new Vector3(x, y, 0);
            return true;
        }
        return false;
    }
}
