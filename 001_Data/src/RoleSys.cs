/*
 * Base for role systems. Initialization creates a "RoleRoot" object to parent roles, and Destory
 * removes it together with its children.
 */
using UnityEngine;

/// <summary>
/// 角色系统的基类: 持有所有角色挂接的根节点
/// </summary>
public class RoleSys
{
    /// <summary>
    /// 参与逻辑碰撞的角色所用的标签
    /// </summary>
    public const string LogicColliderTagName = "Player";

    protected GameObject mRoleRoot;
    protected View mView;

    public void Initialization(GameObject _root, View _view)
    {
        mView = _view;
        // Calling Initialization again creates another root and drops the reference to the
        // previous one.
        mRoleRoot = new GameObject("RoleRoot");
        if (_root != null)
        {
            // With a null _root, the role root stays at the top level of the scene.
            mRoleRoot.transform.SetParent(_root.transform);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Destory()
    {
        if (mRoleRoot != null)
        {
            GameObject.Destroy(mRoleRoot);
            mRoleRoot = null;
        }
    }
}
