/*
 * Runs one forced-guide sequence at a time. initialize, which runs only once, subscribes
 * onGuideIds to two global events whose payload is a list of guide ids. When guides are enabled,
 * none is running and GuideCtr allows them, the first listed id found in the t_newbie table is
 * started. When a guide reports its end, the manager starts the guide named by its next field. If
 * there is no next guide, it turns off GuideCtr's flag and dispatches EndGuide. Step listeners let
 * other code react when a given step begins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Data.Beans;

/// <summary>
/// 强引导管理: 收到当前引导号后创建引导, 一个引导完成后接着下一个
/// </summary>
public class GuideMgr : SingletonTemplate<GuideMgr>
{
    public GuideNewbie curGuide;
    public GuideStepInfo tempStepInfo;

    bool isOpen = true;
    bool inited;
    Dictionary<int, UnityAction<int>> startListeners = new Dictionary<int, UnityAction<int>>();

    public void initialize()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        GuideException.initGuideEvents();
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)GuideEventId.NewbieUpdated, onGuideIds);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)GuideEventId.onMapRefreshm, onGuideIds);
    }

    /// <summary>
    /// 打开或关闭强引导
    /// </summary>
    public void Toggle(bool open)
    {
        isOpen = open;
        if (!open)
        {
            EndGuideProcess();
        }
    }

    public void addGuideStartListener(int stepId, UnityAction<int> listener)
    {
        // Each step id holds one listener; a second registration replaces the first.
        startListeners[stepId] = listener;
    }

    public void onStepStart(int stepId)
    {
        UnityAction<int> listener;
        if (startListeners.TryGetValue(stepId, out listener))
        {
            listener(stepId);
        }
    }

    void onGuideIds(BaseEvent evt)
    {
        List<int> ids = evt.Data as List<int>;
        // Payloads that are not a List<int> are ignored.
        if (!isOpen || curGuide != null || ids == null || !SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            return;
        }
        foreach (int id in ids)
        {
            // Ids are tried in list order, and ids missing from the table are skipped.
            if (startGuide(id))
            {
                break;
            }
        }
    }

    /// <summary>
    /// 开始引导表里的一条引导, 表里没有时不开始
    /// </summary>
    public bool startGuide(int guideId)
    {
        t_newbieBean bean;
        if (!Data.Containers.GameDataManager.Instance.t_newbieContainer.getMap().TryGetValue(guideId, out bean))
        {
            return false;
        }
        curGuide = new GuideNewbie(bean);
        curGuide.start();
        return true;
    }

    /// <summary>
    /// 当前引导结束, 有后续引导则继续
    /// </summary>
    public void onGuideEnd(GuideNewbie guide)
    {
        // End reports from any guide other than the current one are ignored, including a guide
        // already cleared by EndGuideProcess.
        if (curGuide != guide)
        {
            return;
        }
        // Cleared before starting the next guide so that startGuide can install that guide as
        // current.
        curGuide = null;
        if (guide.bean.next <= 0 || !startGuide(guide.bean.next))
        {
            SingletonEx<GuideCtr>.Singleton.isGuideOpen = false;
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)GuideEventId.EndGuide, guide.GuideId);
        }
    }

    /// <summary>
    /// 离开当前流程时关掉正在显示的引导
    /// </summary>
    public void EndGuideProcess()
    {
        if (curGuide != null)
        {
            GuideNewbie guide = curGuide;
            // curGuide is cleared before close is called, so an onGuideEnd raised from close does
            // not start a follow-up guide.
            curGuide = null;
            guide.close();
        }
        tempStepInfo = null;
    }
}
