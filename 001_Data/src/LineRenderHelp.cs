using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行军路线: 按进度设置 LineRenderer 的点, 按归属设置颜色
/// </summary>
public class LineRenderHelp : MonoBehaviour
{
    public LineRenderer line;
    List<Vector3> points = new List<Vector3>();

    public void DoStart(LineRenderer line)
    {
        this.line = line;
    }

    public void DoStart(LineRenderer line, float startWidth, List<Vector3> points, float endWidth, float progress)
    {
        this.line = line;
        this.points = points;
        setProgress(progress);
    }

    /// <summary>
    /// 只显示路线上进度之后的部分(progress 0..1)
    /// </summary>
    public void setProgress(float progress)
    {
        // With fewer than two points, the points are drawn as they are and progress is ignored.
        if (points.Count < 2)
        {
            line.positionCount = points.Count;
            line.SetPositions(points.ToArray());
            return;
        }
        // Only the segment from a point between the first and last points to the last point is
        // drawn; middle points are dropped. Example: with ends (0,0,0) and (10,0,0) and progress
        // 0.3, the line runs from (3,0,0) to (10,0,0).
        Vector3 start = points[0] + (points[points.Count - 1] - points[0]) * Mathf.Clamp01(progress);
        List<Vector3> rest = new List<Vector3>();
        rest.Add(start);
        rest.Add(points[points.Count - 1]);
        line.positionCount = rest.Count;
        line.SetPositions(rest.ToArray());
    }

    public void updatePositions(List<Vector3> points, float width)
    {
        this.points = points;
        line.positionCount = points.Count;
        line.SetPositions(points.ToArray());
    }

    public void setPathColorWithBelong(MarchPathBelongType belong)
    {
        // Any belong type not listed below stays white.
        Color color = Color.white;
        switch (belong)
        {
            case MarchPathBelongType.own:
                color = new Color(0, 1, 0, 1);
                break;
            case MarchPathBelongType.union:
                color = new Color(0, 0, 1, 1);
                break;
            case MarchPathBelongType.enemy:
                color = Color.red;
                break;
        }
        line.SetColors(color, color);
    }
}
