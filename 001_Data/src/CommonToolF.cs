/*
 * Clones a prefab under a parent at a 2D local position.
 */
using UnityEngine;

public class CommonToolF
{
    /// <summary>
    /// 复制一个预设, 挂到父节点下并放到指定位置
    /// </summary>
    public static GameObject createGameObject(GameObject prefab, Transform parent, Vector2 pos)
    {
        GameObject go = GameObject.Instantiate(prefab);
        // Passing false makes the clone keep its local transform values instead of its world
        // position.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        return go;
    }
}
