/*
 * Holds static hooks for the new-player guide. initGuideEvents registers onGuideStart with
 * GuideMgr for a fixed set of guide ids. onGuideStart then dispatches a global event, closes the
 * popup layer, or does neither, depending on the id. The remaining methods answer per-id questions
 * for guide code: whether a guide may be added, which id applies at the player's level, whether a
 * paused step should finish, and how long to wait before a click. disableScrolls switches off the
 * scroll views under a transform.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 新手引导的异常处理
/// </summary>
public class GuideException
{
    public static bool IntoSection = false;
    /// <summary>
    /// 进行异常处理
    /// </summary>
    public static void doException(int id)
    {
        bool flag = false;
        if (!flag)
        {
            Logger.err("新手引导的异常处理id找不到");
        }
    }

    /// <summary>
    /// 新手引导添加时的异常，如果有异常则不会添加
    /// </summary>
    public static bool onAddGuideException(int guideId)
    {
        // Returns true for every id; guideId plays no part in the result.
        return true;
    }

    /// <summary>
    /// 等级大于6时返回0，否则返回引导id
    /// </summary>
    public static int checkCondition(int guideId)
    {
        // Example: at level 7 the result is 0 whatever the id, while at level 6 or below guideId
        // comes back unchanged.
        if (SingletonTemplate<CharacterService>.Singleton.Level > 6)
        {
            return 0;
        }
        return guideId;
    }

    /// <summary>
    /// 注册引导开始时的监听
    /// </summary>
    public static void initGuideEvents()
    {
        //时装更换引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(159, (UnityAction<int>)onGuideStart);
        //时装更换部分扩展
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(78, (UnityAction<int>)onGuideStart);
        //竞技场
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(29, (UnityAction<int>)onGuideStart);
        //军机营四大手册
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(82, (UnityAction<int>)onGuideStart);
        //军机营四大手册
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(85, (UnityAction<int>)onGuideStart);
        //护符抽卡引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(128, (UnityAction<int>)onGuideStart);
        //护符套装武将引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(132, (UnityAction<int>)onGuideStart);
        //新添加的引导-有进入这个引导单独按键到武将界面
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(165, (UnityAction<int>)onGuideStart);
        // 软甲之灵界面
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(203, (UnityAction<int>)onGuideStart);

        // Every id registered here goes to the same onGuideStart, which picks its action from the
        // id alone.
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(12, (UnityAction<int>)onGuideStart);
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(13, (UnityAction<int>)onGuideStart);
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(18, (UnityAction<int>)onGuideStart);
        //酒馆收下艳红
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(38, (UnityAction<int>)onGuideStart);
        //官府收下伏德
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(48, (UnityAction<int>)onGuideStart);
        //马场收下大飞
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(58, (UnityAction<int>)onGuideStart);
        //书院收下诸葛
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(63, (UnityAction<int>)onGuideStart);
        //演武场
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(75, (UnityAction<int>)onGuideStart);
        //武器功能引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(89, (UnityAction<int>)onGuideStart);
        //战绩荣誉引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(101, (UnityAction<int>)onGuideStart);
        //神机营引导
        SingletonTemplate<GuideMgr>.Singleton.addGuideStartListener(114, (UnityAction<int>)onGuideStart);
    }

    /// <summary>
    /// 禁止滚动的组件
    /// </summary>
    /// <param name="trans"></param>
    public static void disableScrolls(Transform trans)
    {
        // A transform with no children is skipped entirely, even if it carries a ScrollRect
        // itself.
        if (trans != null && trans.childCount > 0)
        {
            // GetComponentsInChildren includes trans itself and, by default, only active
            // descendants.
            ScrollRect[] rects = trans.GetComponentsInChildren<ScrollRect>();
            for (int i = 0; i < rects.Length; i++)
            {
                if (rects[i].enabled)
                {
                    rects[i].enabled = false;
                }
                else
                {
                    rects[i] = null;//只有本来是可移动的ScrollRect才去置false
                }
            }
        }
    }
    /// <summary>
    /// 引导开始
    /// </summary>
    /// <param name="stepId"></param>
    private static void onGuideStart(int stepId)
    {
        // The if-chain and the switch below are checked independently, and none of the ids in one
        // appears in the other. 159 sends 101115 with 1, 128 and 132 send 101115 with 6, 165 sends
        // 101115 with 2, and 29 sends 101325 with null.
        if (stepId == 159)//时装更换引导
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101115, 1);
        }
        else if (stepId == 29)
        {
            //点击竞技场。打开竞技场引导界面
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101325,null);
        }
        else if (stepId == 128 || stepId == 132)
        {
            //护符抽卡引导
            //护符套装武将引导
            //调到护符界面
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101115, 6);
        }
        else if (stepId == 165)
        {
            //新添加的引导-有进入这个引导单独按键到武将界面
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101115, 2);
        }

        switch (stepId)
        {
            case 13:
            case 18:
            case 38:
            case 48:
            case 58:
            case 63:
            case 75:
            case 89:
            case 101:
            case 114:
                // Starting any of these steps closes whatever is open on the popup layer.
                SingletonTemplate<WindowManager>.Singleton.closeLayer(UILayer.Popup);
                break;
        }
    }
    /// <summary>
    /// 引导完成
    /// </summary>
    /// <param name="stepId"></param>
    private static void onGuideEnd(int stepId)
    {
       
    }

    /// <summary>
    /// 暂停时是否进行结束操作
    /// </summary>
    /// <param name="stepId"></param>
    /// <returns></returns>
    public static bool checkFinishWhenPause(int stepId)
    {
        // Only steps 20 and 190 return true; any other id, including every id registered in
        // initGuideEvents, returns false.
        switch (stepId)
        {
            case 20:
            case 190:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 获取点击前的延时时间
    /// </summary>
    /// <param name="stepId"></param>
    /// <returns></returns>
    public static float getStepDelay(int stepId)
    {
        // Every id falls through to default, so no step gets a delay before its click.
        switch (stepId)
        {
            default:
                {
                    return 0f;
                }
        }
    }
}
