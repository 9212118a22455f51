// Stand-in for DOTween's DG.Tweening.Plugins path plugin: a Catmull-Rom curve through the waypoints.
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public static class PathPlugin
    {
        public static Vector3[] WithStart(Vector3 start, Vector3[] waypoints)
        {
            Vector3[] points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            waypoints.CopyTo(points, 1);
            return points;
        }

        // The point at t (0 to 1) of the curve, each segment taking an equal share of t.
        public static Vector3 CatmullRom(Vector3[] p, float t)
        {
            // Unlike DOTween's constant-speed paths, short and long segments take equal time here.
            int segments = p.Length - 1;
            if (segments < 1) return p[0];
            float s = Mathf.Clamp01(t) * segments;
            int i = Mathf.Min((int)s, segments - 1);
            float u = s - i;
            Vector3 p0 = p[i == 0 ? 0 : i - 1];
            Vector3 p1 = p[i];
            Vector3 p2 = p[i + 1];
            Vector3 p3 = p[i + 2 > segments ? segments : i + 2];
            float u2 = u * u;
            float u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }
}
