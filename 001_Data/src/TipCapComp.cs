/*
 * Handles taps for a guide overlay. DoStart turns the "ImageRect" child into a button named
 * "capBtn" and starts the arrow animation. Clicking that button closes the guide view and calls
 * onmission. With isOnTap set, OnTap runs through FramefuncManager and closes the guide on any key
 * or click whose raycast misses capBtn, then unregisters itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 模拟一个头像（点击关闭）
/// </summary>
public class TipCapComp {
#region 模拟按钮

    /// <summary>
    /// 按钮点击
    /// </summary>
    public Button ui_btn;

    public GameObject curGo;

    public GuideNoticeEx ui_ImageArrow;

    /// <summary>
    /// 是否需要检测点击
    /// </summary>
    public bool isAddFramefunc;

    /// <summary>
    /// 开启
    /// </summary>
    /// <param name="go"></param>
    public void DoStart(GameObject go, bool isOnTap = false)
    {
        curGo = go;


        this.ui_btn = ToolsEx.FindGameObject(go, "ImageRect").getOrAddComponent<Button>();
        // The rename lets OnTap recognise this button by name among the raycast hits.
        this.ui_btn.gameObject.name = "capBtn";
        this.ui_btn.onClick.AddListener(onClick);

        isAddFramefunc = isOnTap;
        if (isAddFramefunc)
        {
            FramefuncManager.Add(OnTap);
        }
        else
        {
            // Unregistering here means a reused component does not keep an earlier per-frame
            // registration.
            FramefuncManager.Remove(OnTap);
        }

        ui_ImageArrow = ToolsEx.FindGameObject(go, "ImageArrow").getOrAddComponent<GuideNoticeEx>();
        GuideNoticeEx guide = ui_ImageArrow.GetComponent<GuideNoticeEx>();
        guide.starAni(guide.isBegionMove);


    }
    public void onClick()
    {
        if (curGo != null)
        {
            // Unregisters first so OnTap cannot close the guide a second time after this click.
            FramefuncManager.Remove(OnTap);
            SingletonEx<CommonCtr>.Singleton.closeGuideView();
            SingletonEx<MainInterfaceCtr>.Singleton.onmission();
        }
    }
    /// <summary>
    /// tap
    /// </summary>
    public bool OnTap()
    {
        bool isClose = false;
        // Only frames with a key or button press are checked.
        if (Input.anyKeyDown)
        {
            Vector3 pos = Input.mousePosition;

            //点击地图
            RegionMapManager.Singleton.cleanFollowObj();
            RegionMapManager.Singleton.IsOnClick = true;

            //设置点击位置
            var mPointerEventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            mPointerEventData.position = pos;
            //射线碰撞检测射线碰撞管理系统
            var list = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
            //把事件返回用户所点击的位置  //射线碰撞
            //UnityEngine.EventSystems.EventSystem.current 指向事件系统->当前输入模块

            if (UnityEngine.EventSystems.EventSystem.current == null)
            {
                // Without an event system, the guide stays open and false is returned.
                return isClose;
            }

            UnityEngine.EventSystems.EventSystem.current.RaycastAll(mPointerEventData, list);
            // The guide is assumed to close unless a raycast hit is capBtn; a hit on capBtn is
            // left to onClick instead.
            isClose = true;
            foreach (UnityEngine.EventSystems.RaycastResult curItem in list) //遍历射线碰撞到的对象 
            {
                if (curItem.gameObject.name.Equals("capBtn"))
                {
                    isClose = false;
                    break;
                }

            }
        }
        if (isClose && curGo != null)
        {
            FramefuncManager.Remove(OnTap);
            SingletonEx<CommonCtr>.Singleton.closeGuideView();
        }
        // Returns true only when this press closed the guide.
        return isClose;
    }
#endregion
}
