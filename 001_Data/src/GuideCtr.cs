using System.Collections.Generic;
using UnityEngine;
using Data.Beans;

/// <summary>
/// 新手引导控制器: 强引导的进度, 弱引导的创建
/// </summary>
public class GuideCtr : Controller<GuideCtr>
{
    public bool isGuideOpen;
    public int curIndex;
    public List<int> currGuideIds = new List<int>();

    private t_newbieBean listenBean;

    /// <summary>
    /// Progress is keyed per user id, so different accounts on one device keep separate progress.
    /// </summary>
    string progressKey()
    {
        return "NewbieGuide" + SingletonEx<DataMgr>.Singleton.user.userId.ToString();
    }

    /// <summary>
    /// 取引导进度: 记下的当前引导, 没有则从引导表第一条开始; 表里没有这条引导或引导关闭(appconfig)则不开引导
    /// </summary>
    public void reqNewbieInfo()
    {
        currGuideIds = new List<int>();
        // The default of 1 starts a user with no saved progress at guide 1. A saved value of 0 or
        // less keeps the guide closed.
        int guideId = LocalPlayerPrefs.GetInt(progressKey(), 1);
        if (guideId > 0 && AppConfigList.Current.Guide == 1 && newbieMap().ContainsKey(guideId))
        {
            currGuideIds.Add(guideId);
        }
        isGuideOpen = currGuideIds.Count > 0;
        // curIndex is 0 whenever the guide is closed.
        curIndex = isGuideOpen ? guideId : 0;
        SingletonEx<LoginMainCtr>.Singleton.EnterReginMap();
    }

    /// <summary>
    /// 引导到达 guideId(记下它的后续引导); guideId 不大于 0 时记下 nextId.
    /// 当前和后续引导都不在引导表里时关闭引导
    /// </summary>
    public void reqFinishGuide(int guideId, int nextId = 0)
    {
        if (guideId > 0)
        {
            curIndex = guideId;
            t_newbieBean bean;
            newbieMap().TryGetValue(guideId, out bean);
            // A guide missing from the table stores next 0, which reqNewbieInfo later treats as no
            // guide.
            nextId = bean != null ? bean.next : 0;
        }
        LocalPlayerPrefs.SetInt(progressKey(), nextId);
        // The guide stays open while either the current or the stored next guide is still in the
        // table.
        if (!newbieMap().ContainsKey(curIndex) && !newbieMap().ContainsKey(nextId))
        {
            isGuideOpen = false;
        }
    }

    static Dictionary<int, t_newbieBean> newbieMap()
    {
        return Data.Containers.GameDataManager.Instance.t_newbieContainer.getMap();
    }

    /// <summary>
    /// 触发显示引导步骤(步骤号用 + 分隔)
    /// </summary>
    public void dispatchNextGuide(string stepIds)
    {
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)GuideEventId.doGuideStep_EVDATO, stepIds);
    }

    public void dispatchWithGuideEventId(GuideEventId id)
    {
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)id, null);
    }

    public void displayMask(bool isDisplay)
    {
        if (GuideStepInfo.instance != null)
        {
            GuideStepInfo.instance.displayMask(isDisplay);
        }
    }

    /// <summary>
    /// 创建弱引导
    /// </summary>
    public void createWeakGuide(int guideId, BaseEvent evt = null)
    {
        if (!newbieMap().ContainsKey(guideId))
        {
            return;
        }
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("UI/Guide/WeakGuide"));
        go.getOrAddComponent<WeakGuideComponent>().DoStart(go, guideId, evt);
        SingletonEx<CommonCtr>.Singleton.createWeakGuide(go, guideId, evt);
    }

    /// <summary>
    /// 等玩家完成弱引导指向的操作后显示下一个弱引导
    /// </summary>
    public void weakGuideAddLister(t_newbieBean bean)
    {
        // The old listener is removed first, so repeated calls keep only one registration.
        weakGuideRmoveLister();
        listenBean = bean;
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)WeakGuideEventId.WeakGuideStep, onWeakGuideNext);
    }

    public void weakGuideRmoveLister()
    {
        listenBean = null;
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)WeakGuideEventId.WeakGuideStep, onWeakGuideNext);
    }

    void onWeakGuideNext(BaseEvent evt)
    {
        // listenBean is copied before removal, because weakGuideRmoveLister clears it.
        t_newbieBean bean = listenBean;
        weakGuideRmoveLister();
        if (bean != null && bean.next > 0)
        {
            createWeakGuide(bean.next, evt);
        }
    }
}
