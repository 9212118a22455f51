using UnityEngine;

/// <summary>
/// 挂在战斗单位根节点上, 碰撞时据此找到所属单位
/// </summary>
public class UnitColliderEventMono : MonoBehaviour
{
    public Unit mUnit;
    public ColliderEventType mType;
}
