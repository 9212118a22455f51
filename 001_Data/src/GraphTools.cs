/*
 * Static helpers for transforms and physics: reparenting with a reset local transform, signed
 * angles around an axis, a downward raycast, and a material with zero friction.
 */
using UnityEngine;

/// <summary>
/// 空间计算与节点挂接
/// </summary>
public class GraphTools
{
    /// <summary>
    /// 挂到新的父节点下并清零局部变换
    /// </summary>
    public static void ResetTransformParent(Transform child, Transform parent)
    {
        // SetParent keeps the world position by default. The following lines overwrite it, so the
        // child ends up exactly at the parent's origin with identity rotation and unit scale.
        child.SetParent(parent);
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    /// <summary>
    /// 绕 axis 从 dirA 转到 dirB 的带符号角度（度）
    /// </summary>
    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);
        float angle = Vector3.Angle(dirA, dirB);
        // Both directions are first flattened onto the plane perpendicular to the axis.
        // Vector3.Angle gives 0 to 180 degrees, and the sign comes from which side of the axis the
        // cross product lies on. For example, forward to right around up gives a cross product of
        // (0,1,0) and a dot of 1, so the result is +90.
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }

    /// <summary>
    /// 从 pos 上方向下打射线，取路面碰撞点
    /// </summary>
    public static bool GetRoadColliderPos(Vector3 pos, out RaycastHit hit)
    {
        // The ray starts 100 units above pos with no distance or layer limit. The first collider
        // of any kind below that point is hit, and it need not be the road.
        Ray ray = new Ray(new Vector3(pos.x, pos.y + 100f, pos.z), Vector3.down);
        return Physics.Raycast(ray, out hit);
    }

    /// <summary>
    /// 碰撞体用无摩擦、无弹性的物理材质
    /// </summary>
    public static void SetPhysicMaterialZero(Collider col)
    {
        if (col == null)
        {
            return;
        }
        // A new material is created on every call; its combine modes keep their default values.
        PhysicMaterial mat = new PhysicMaterial();
        mat.dynamicFriction = 0;
        mat.staticFriction = 0;
        mat.bounciness = 0;
        col.material = mat;
    }
}
