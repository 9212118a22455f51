/*
 * Shows the panel for a trade event on a map tile. update takes a MapTile and looks up its caravan
 * config by the trade data's cId. It builds a 3D model that ui_modelCamera renders into
 * ui_modelRawImage, then fills in the title, reward, troop count, troop level and a countdown. The
 * countdown runs on a one-second TimeInfoMgr timer whose handle is kept in timer. update calls
 * reset first, so a repeated update stops the previous timer and does not register a second
 * tileMenuEnable listener. When the countdown reaches zero, the region map view refreshes the tile
 * menu at this tile's coordinate.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;

public class MapTradeEvtComp : ComponentEx
{
    public Text ui_titleText;
    public RawImage ui_modelRawImage;
    public Camera ui_modelCamera;
    public Transform ui_modelPos;

    public Text ui_remainTimeText;
    public Text ui_rewardTxt;
    public Text ui_TroopNumTxt;
    public Text ui_TroopLvTxt;
    public Image ui_TroopIcon;

    /// <summary>
    /// Whole seconds left, truncated from getRemainTime and clamped to zero when the event has
    /// already ended.
    /// </summary>
    int remainTime;// 剩余的秒
    /// <summary>
    /// Handle returned by AddTimer, kept so that countdown and reset can stop that timer.
    /// </summary>
    long timer;

    /// <summary>
    /// Tile from the last update call; countdown reads its MCoord2 when time runs out.
    /// </summary>
    MapTile _info;

    /// <summary>
    /// Model instance kept across updates; createUIModel reuses it while its name matches the
    /// requested model name.
    /// </summary>
    GameObject evtModel;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
    }
    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Registering here means tileMenuEnable replays the model animation even before the first
        // update.
        addListener();

    }

    public void update(MapTile info)
    {
        // Stops any earlier timer before a new one can replace the handle, so the old countdown
        // cannot keep ticking.
        reset();
        addListener();
        _info = info;
        t_Interstellar_caravanBean cfg = BeanFactory.getInterstellarCaravanById(_info.DataDetailSD.mapTradeData.cId);
        // With no config, update returns after reset and addListener. The previous texts and model
        // stay as they were, and no timer runs.
        if (cfg == null)
        {
            return;
        }
        string modelName = cfg.modelname;
        createUIModel(modelName);
        this.ui_titleText.text = cfg.name;


        this.remainTime = (int)ToolsEx.getRemainTime(_info.DataDetailSD.mapTradeData.endTime);
        // Only a positive remainder starts a timer. For example, an endTime in the past gives a
        // remainder of 0 or less, which is stored as 0 and shown at once.
        if (this.remainTime > 0)
        {
            // Calls countdown once per second and also passes remainTime as the timer's third
            // argument.
            this.timer = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1.0f, countdown, remainTime);
        }
        else
        {
            remainTime = 0;
        }
        updateRemainText();
        // Reward text lists the item names parsed from cfg.reward by getPropName, shown in white.
        this.ui_rewardTxt.text = BeanFactory.getLanguageContent(10090) + ":" +
            getPropName(cfg.reward).getColorTextWithColor(Color.white);

        // Shows remaining troops over the configured total. For example, 3 left of 10 reads
        // "3/10".
        this.ui_TroopNumTxt.text = BeanFactory.getLanguageContent(20246) + ":" + 
        (_info.DataDetailSD.mapTradeData.remainTroopNum + "/" + cfg.troopsnumber).getColorTextWithColor(ColorEx.yellowNormal);

        this.ui_TroopLvTxt.text = BeanFactory.getLanguageContent(20247) + ":" + ("LV." + cfg.troopslv_Client).getColorTextWithColor(ColorEx.yellowNormal);
        // The troop icon always comes from icon config entry 5, whatever the event.
        Res.Singleton.SetImageSprite(ui_TroopIcon,BeanFactory.getIconNameBeanById(5).pic);
    }
    private void removeListener()
    {
        GlobalED.removeListener(EventId.tileMenuEnable, playTradeEvtModelAnimation);
    }
    private void addListener()
    {
        // Removing before adding keeps at most one registration, even though both origin_Start and
        // update call this.
        removeListener();
        GlobalED.addListener(EventId.tileMenuEnable, playTradeEvtModelAnimation);
    }

    void playTradeEvtModelAnimation(BaseEvent data)
    {
        // Replays only while the panel is active and a model exists.
        if (gameObject != null && gameObject.activeSelf && evtModel != null)
        {
            Animation anim = evtModel.FindScriptInChild<Animation>();
            anim.PlayExt(AnimStateEnum.all);
        }
    }

    public void countdown()
    {
        this.remainTime--;
        // For example, with remainTime at 1 the tick drops it to 0, which stops the timer and
        // refreshes the tile menu so the ended event is no longer offered.
        if (remainTime <= 0)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timer);
            SingletonEx<RegionMapviewCtr>.Singleton.refreshMapTileMenu(_info.MCoord2);
        }
        updateRemainText();
    }

    public void updateRemainText()
    {
        if (ui_remainTimeText != null)
        {
            ui_remainTimeText.text = BeanFactory.getLanguageContent(20245).getColorTextWithColor(ColorEx.yellowNormal)
            + ((int)remainTime).CoverttoCountdown();
        }
    }

    void createUIModel(string name)
    {
        // A model of a different name is destroyed, while one of the same name is reused. This
        // works because the name is overwritten with the requested name further down.
        if (evtModel != null && evtModel.name != name)
		{
			GameObject.DestroyImmediate(evtModel);
		}
		if (evtModel == null)
		{
			evtModel = Res.Singleton.InstantiateModel(name);
		}

		if (evtModel != null)
		{
            // Default camera-space offset. Names containing "3_" or "kongjianzhan" override it,
            // and if a name contains both, the later check wins.
            Vector3 pos = new Vector3(0, -1.4f, 25);
            if (name.Contains("3_"))
            {
                pos = new Vector3(0, -10,30 );
            }
            if (name.Contains("kongjianzhan"))
            {
                pos = new Vector3(0, -9.9f, 27.7f);
            }
			// The offset moves the holder ui_modelPos. The model itself is zeroed under it and
			// scaled by 10.
			this.ui_modelPos.localPosition = pos;

			evtModel.transform.parent = ui_modelPos;
			evtModel.transform.localScale = Vector3.one * 10;
			evtModel.transform.localPosition = Vector3.zero;
			evtModel.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			// The UI model layer is what ui_modelCamera is expected to draw.
			evtModel.setLayer(Const.UIMode);
            ui_modelPos.setLocalRotation(357f, 273f, 29f);

			Animation anim = evtModel.FindScriptInChild<Animation>();
			anim.PlayExt(AnimStateEnum.all);
			evtModel.name = name;
		}

		RenderTexture renderTexture = this.ui_modelCamera.targetTexture;
        // The camera's current texture is reused when it is named "modelRender"; otherwise a new
        // temporary texture is taken.
        if (renderTexture == null || renderTexture.name != "modelRender")
        {
            renderTexture = createTexture("modelRender");
        }
        this.ui_modelCamera.targetTexture = renderTexture;
        this.ui_modelRawImage.texture = this.ui_modelCamera.targetTexture;
    }
    private RenderTexture createTexture(string name)
    {
        // Temporary 300x144 ARGB32 sRGB texture from Unity's pool, with a depth value of 1.
        RenderTexture targertTexture = RenderTexture.GetTemporary(300, 144, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        targertTexture.name = name;
        return targertTexture;
    }

    public string getPropName(string str)
    {
        string ret = string.Empty;
        // Expects entries like "1001+5;1002+3". Only the part before '+' is used as a prop id, so
        // this yields the two names joined by a comma. A non-numeric id makes int.Parse throw.
        string[] infos = str.split(';');
        foreach (string item in infos)
        {
            string[] subInfos = item.split('+');
            t_propBean propCfg = BeanFactory.getPropBean(int.Parse(subInfos[0]));
            if(propCfg!=null)
            {
                // Unknown ids are skipped, and the comma goes only between found names.
                if (string.IsNullOrEmpty(ret))
                {
                    ret += propCfg.name;
                }
                else
                {
                    ret += ("," + propCfg.name);
                }
            }
        }
        return ret;
    }
    public void reset()
    {
        // Stops the timer by the stored handle and drops the listener. Callers run this before
        // reusing the panel.
        this.removeListener();
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timer);
    }
}
