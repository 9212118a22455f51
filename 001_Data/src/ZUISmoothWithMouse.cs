/*
 * Turns Target about its Y axis while the pointer drags here: each pixel moved right turns it 0.5
 * degrees the other way.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 在展示区域左右拖动时旋转 Target（界面中的 3D 模型）
/// </summary>
public class ZUISmoothWithMouse : MonoBehaviour, IDragHandler
{
    public Transform Target;
    const float speed = 0.5f;

    public void OnDrag(PointerEventData eventData)
    {
        if (Target != null)
        {
            Target.Rotate(new Vector3(0f, -eventData.delta.x * speed, 0f));
        }
    }
}
