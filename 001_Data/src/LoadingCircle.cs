
/*
 * Keeps a loading indicator's root object and sprite; the constructor deactivates the root at
 * once, so the indicator starts hidden.
 */
using UnityEngine;

public class LoadingCircle 
{
    /// <summary>
    /// 根物体
    /// </summary>
    private GameObject mRoot;
    /// <summary>
    /// 加载圈的循环次数
    /// </summary>
    private int mCircleNum;   
    private bool mCircleVisable;

    private Transform ui_loadingSprite;

    public LoadingCircle(GameObject root, Transform loadingSprite)
    {
        mRoot = root;
        mRoot.SetActive(false);
        ui_loadingSprite = loadingSprite;
    }


}
