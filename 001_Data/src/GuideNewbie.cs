using UnityEngine;
using Data.Beans;

/// <summary>
/// 一条强引导(引导表 t_newbie 的一行), 它的步骤是 steps 指向的引导步骤
/// </summary>
public class GuideNewbie
{
    public t_newbieBean bean;
    public GuideStepInfo CurStep;

    public GuideNewbie(t_newbieBean bean)
    {
        this.bean = bean;
    }

    public int GuideId
    {
        get { return bean.t_id; }
    }

    public void start()
    {
        // The prefab is chosen by the steps value; for example steps 3 loads "UI/Guide/Step_3".
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("UI/Guide/Step_" + bean.steps));
        CurStep = go.getOrAddComponent<GuideStepInfo>();
        CurStep.Guide = this;
        CurStep.Trigger = GuideEventId.AutoTrigger;
        SingletonEx<CommonCtr>.Singleton.createNewbie(go);
        CurStep.initWithParam(bean.steps);
        SingletonTemplate<GuideMgr>.Singleton.onStepStart(bean.steps);
    }

    /// <summary>
    /// 完成当前步骤, 进入下一条引导
    /// </summary>
    public void stepForwad()
    {
        // Only acts after start(). A second call finds CurStep null and does nothing, so
        // onGuideEnd fires once.
        if (CurStep == null)
        {
            return;
        }
        close();
        SingletonTemplate<GuideMgr>.Singleton.onGuideEnd(this);
    }

    public void close()
    {
        GuideStepInfo step = CurStep;
        // CurStep is cleared before finishStep, so a close or stepForwad reached from inside
        // finishStep does nothing.
        CurStep = null;
        if (step != null)
        {
            step.finishStep();
            Object.Destroy(step.gameObject);
        }
    }
}
