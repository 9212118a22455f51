/*
 * Activates the child at index and deactivates the rest; an index out of range hides them all.
 */
using UnityEngine;

/// <summary>
/// 子节点中只显示一个
/// </summary>
public class ZUIOnlyOne : MonoBehaviour
{
    public void show(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
