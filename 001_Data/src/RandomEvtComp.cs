/*
 * Shows the panel for a random map event. update takes a MapRandomEvent and looks up its config by
 * cId. It builds a top model with a bottom effect model attached and renders them through
 * ui_modelCamera into ui_modelRawImage. It then shows the title, description and a per-second
 * countdown. update calls reset first, which stops the stored timer and removes the tileMenuEnable
 * listener. tileMenuEnable events replay the model's idle animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;

public class RandomEvtComp : ComponentEx
{

    public Text ui_titleText;
    public RawImage ui_modelRawImage;
    public Camera ui_modelCamera;
    public Transform ui_modelPos;

    public Text ui_remainTimeText;
    public Text ui_descText;

    public MapRandomEvent evt;
    /// <summary>
    /// Handle of the one-second countdown timer, used by reset to stop it.
    /// </summary>
    public long timer;

    public long remainTime;// 剩余的秒

    /// <summary>
    /// Its name is set to the bottom model name, and createUIModel compares that name to decide
    /// whether to reuse it.
    /// </summary>
    public GameObject evtModel;


    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        addListener();

    }

    public void update(MapRandomEvent evt)
    {
        reset();
        addListener();
        this.evt = evt;
        t_random_eventBean cfg = BeanFactory.getRandomEvtById(evt.cId);
        string topModelName = ToolsEx.getRandomEvtTopModelName(evt);
        string bottomModelName = ToolsEx.getRandomEvtDownModelName(evt);
        this.createUIModel(topModelName, bottomModelName);
        this.ui_titleText.text = cfg.name;
        this.ui_descText.text = cfg.eventdescription;

        // Seconds left until evt.endTime, shown immediately before the first tick.
        this.remainTime = ToolsEx.getRemainTime(evt.endTime);
        updateRemainText();
        // Started even when the time has already run out; countdown then skips further text
        // updates.
        this.timer = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1.0f, countdown);
    }

    private void removeListener()
    {
        GlobalED.removeListener(EventId.tileMenuEnable, playRandomEvtModelAnimation);
    }
    private void addListener()
    {
        removeListener();
        GlobalED.addListener(EventId.tileMenuEnable, playRandomEvtModelAnimation);
    }

    /// <summary>
    /// The default null lets createUIModel call this directly, outside the event.
    /// </summary>
    void playRandomEvtModelAnimation(BaseEvent data = null)
    {
        if (gameObject != null && gameObject.activeSelf && evtModel != null)
        {
            Animation anim = evtModel.FindScriptInChild<Animation>();
            if (anim != null)
            {
                anim.PlayExt(AnimStateEnum.idle);
            }

        }
    }

    public void countdown()
    {
        this.remainTime--;
        // Once the value goes negative the text is left alone. For example, from 0 the next tick
        // gives -1 and the label keeps showing the 0 value.
        if (remainTime < 0)
        {
            return;
        }

        updateRemainText();
    }

    public void updateRemainText()
    {
        ui_remainTimeText.text = BeanFactory.getLanguageContent(30122).getColorTextWithColor(ColorEx.yellowNormal)
           + ((int)remainTime).CoverttoCountdown();
    }

    void createUIModel(string name, string downModelName)
    {
        // Reuse is decided by the bottom model name alone. A new top name with the same bottom
        // name keeps the existing model.
        if (evtModel != null && evtModel.name != downModelName)
        {
            GameObject.DestroyImmediate(evtModel);
        }


        if (evtModel == null)
        {
            evtModel = Res.Singleton.InstantiateModel(name);
            if (evtModel != null)
            {
                // 添加序列帧光圈特效
                GameObject downModelRoot = Res.Singleton.InstantiateModel(downModelName);
                if (downModelRoot != null)
                {
                    downModelRoot.setLayer(Const.UIMode);
                    // The bottom effect is attached under the child "uiPos" if present, otherwise
                    // under the model root.
                    GameObject uiPos = evtModel.FindGameObject("uiPos");
                    if (uiPos == null)
                    {
                        uiPos = evtModel;
                    }
                    downModelRoot.transform.ResetParent(uiPos.transform);
                }
            }
        }

        if (evtModel != null)
        {
            // Reassigns the holder's current position, so the prefab's placement of ui_modelPos is
            // kept.
            Vector3 pos = ui_modelPos.localPosition;
            this.ui_modelPos.localPosition = pos;

            evtModel.transform.ResetParent(ui_modelPos);
            evtModel.transform.localScale = Vector3.one * 10;
            evtModel.setLayer(Const.UIMode);

            // Plays idle right away. This only happens if the panel is active.
            playRandomEvtModelAnimation();

            evtModel.name = downModelName;
        }

        // Each call takes a fresh temporary texture. The previous one is returned to the pool only
        // if it is a different texture named "modelRender", so textures assigned elsewhere are
        // left alone.
        RenderTexture oldTexture = this.ui_modelCamera.targetTexture;
        RenderTexture renderTexture = createTexture("modelRender");
        this.ui_modelCamera.targetTexture = renderTexture;
        this.ui_modelRawImage.texture = this.ui_modelCamera.targetTexture;
        if (oldTexture != null && oldTexture != renderTexture && oldTexture.name == "modelRender")
        {
            RenderTexture.ReleaseTemporary(oldTexture);
        }
    }


    private RenderTexture createTexture(string name)
    {
        // Temporary 300x144 ARGB32 sRGB texture from Unity's pool, with a depth value of 1.
        RenderTexture targertTexture = RenderTexture.GetTemporary(300, 144, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        targertTexture.name = name;
        return targertTexture;
    }

    public void reset()
    {
        this.removeListener();
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timer);
    }
}
