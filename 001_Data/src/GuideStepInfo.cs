/*
 * Runs one step of a newbie guide on a UI panel. initWithParam loads the step's table row by id
 * and hides the content at alpha 0. The step is then shown at once, after a delay, or when a
 * global event arrives. showGuide plays the step's sound and pauses popup scroll views. It also
 * builds four near-transparent blockers around a highlight hole (showRect) and animates the guide
 * character and dialog (adjustImgName). While the content is fully opaque, Update raycasts each
 * mouse or touch press, release and move, and triggerDown, triggerClick or triggerSlide call
 * Guide.stepForwad when the input matches Type; CodingEvent steps advance on a matching global
 * event instead. finishStep undoes the pausing, reports completion and removes the event
 * listeners.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GuideStepInfo : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Used both as a tag and as a layer name; any raycast hit carrying it counts as a blocker, so
    /// refreshPointer and checkTrigger discard presses that land on it.
    /// </summary>
    protected const string maskLayer = "GuideUI";
    protected const string targetLayer = "GuideProtected";

    /// <summary>
    /// Only read when Trigger is not AutoTrigger: it decides whether Content is active while the
    /// step waits for its event.
    /// </summary>
    [Header("引导出现前是否锁屏")]
    public bool LockScreenBeforeGuide = true;

    [Header("触发事件")]
    public GuideEventId Trigger;

    /// <summary>
    /// Listened to only when Type is CodingEvent; doGuideStep_EVDATO, onWindowOpen and
    /// onWindowClose each match event data differently in triggerCodeingEvent.
    /// </summary>
    [Header("引导结束事件(Type=CodingEvent 生效)")]
    public GuideEventId CodeEvent = GuideEventId.doGuideStep_EVDATO;

    [Header("引导完成方式")]
    public OperateType Type;

    /// <summary>
    /// A '+'-separated list of names; for example "A+B" matches window-event data "B".
    /// </summary>
    [Header("窗口名字(codingevent = windowClose/windowOpen)")]
    public string WindowName = "PlayerBagMain";

    /// <summary>
    /// When false, updateException returns at once and no release is counted.
    /// </summary>
    [Header("是否有操作提示")]
    public bool WithHelp = true;

    /// <summary>
    /// A release anywhere counts as a click without a raycast, and for Click steps the Content
    /// Image is left enabled in showGuide.
    /// </summary>
    [Header("是否为全屏响应")]
    public bool IsFullScreen = false;
    [Header("引导者")]
    public Transform Guider;
    [Header("引导者说话的文本框")]
    public Text GuiderTxt;
    [Header("引导显示内容")]
    public Transform Content;
    [Header("对话框出现时间")]
    public float GuiderTextDuration = 1;
    /// <summary>
    /// Added to the dialog's local position at the start of its tween; the default moves it up 30
    /// units over GuiderTextDuration.
    /// </summary>
    [Header("对话框移动距离")]
    public Vector3 JumpDistance = new Vector3(0, 30, 0);
    /// <summary>
    /// Only null-checked by displayMask; the objects it toggles are looked up by path.
    /// </summary>
    [Header("是否有遮罩")]
    public Transform mask;
    [Header("引导者出现时间")]
    public float GuiderDuration = 1;
    /// <summary>
    /// Set by showGuide, so it stays false while the step is still waiting for its trigger event.
    /// </summary>
    [HideInInspector]
    public bool Triggered;

    /// <summary>
    /// Counts releases recorded by addMouse and goes back to 0 once it passes exceptionMouseTime.
    /// </summary>
    protected Int32 currentMouseTime= 0;
    protected CoolDownManager coolMrg = new CoolDownManager();
    /// <summary>
    /// Cooldown length passed to CoolDownManager under the key "Mouse" each time addMouse runs.
    /// </summary>
    protected Int64 mouseSpace = 100;
    /// <summary>
    /// Threshold for currentMouseTime: the sixth counted release makes the count 6, which is
    /// greater than 5, so the counter resets and the "Mouse" cooldown is removed.
    /// </summary>
    protected Int32 exceptionMouseTime = 5;

    public GuideNewbie Guide;
    public Data.Beans.t_newbie_stepBean bean;
    private Vector3 tempPos = Vector3.zero;

    /// <summary>
    /// False while the dialog tweens run; during that time triggerClick only completes the tweens
    /// and does not advance the step.
    /// </summary>
    private bool guiderTextAniFinish = true;

    /// <summary>
    /// Set true by initWithParam for every step except StepId 4.
    /// </summary>
    public bool pauseBattle
    {
        get;
        set;
    }

    public Int32 StepId
    {
        get;
        private set;
    }

    /// <summary>
    /// Recomputed every frame by Update: true only while Content is active at alpha exactly 1.
    /// OnPointerClick uses it to ignore clicks before the step is shown.
    /// </summary>
    public Boolean Doing
    {
        get;
        private set;
    }

    /// <summary>
    /// Popup ScrollRects that showGuide switched off. Slots for ones that were already disabled are
    /// set to null, so finishStep re-enables only those this step disabled.
    /// </summary>
    private ScrollRect[] scrolls;
    /// <summary>
    /// Static, so the first Canvas found by any step is reused by every later step.
    /// </summary>
    private static Canvas canvas;

    /// <summary>
    /// If param is null, StepId and bean keep their earlier values. Otherwise param's text must
    /// parse as an integer, or Int32.Parse throws. The step registers itself in GuideMgr and in the
    /// static instance before anything else, so both point at it even when the bean is missing and
    /// the step finishes immediately.
    /// </summary>
    public void initWithParam(object param,bool ischange = true)
    {
        if (param != null)
        {
            StepId = Int32.Parse(param.ToString());
            bean = BeanFactory.getNewbieStepBean(StepId);
        }

        SingletonTemplate<GuideMgr>.Singleton.tempStepInfo = GetComponent<GuideStepInfo>();


        pauseBattle = true;
        // changeCurStep picks the dialog animation in adjustImgName: the full jump-and-fade, or a
        // text fade only.
        changeCurStep = ischange;

        if(StepId == 4)
        {
            pauseBattle = false;
        }

        _inatance = this;

        // Runs before the bean check so that Content, Guider and GuiderTxt are filled in and
        // hidden even when the step ends at once.
        initComponents();

        if (bean == null)
        {
            Logger.err("找不到新手引导数据 -> id: " + StepId);


            finishStep();
            return;
        }

        // showGuide takes an optional object parameter, so it fits the UnityAction<object>
        // overload of delayCall; a delay of 0 or less shows the step in the same call.
        if (Trigger == GuideEventId.AutoTrigger)
        {
            Single delay = GuideException.getStepDelay(StepId);
            if (delay > 0)
            {
                this.delayCall(delay, showGuide, null);
            }
            else
            {
                showGuide();
            }
        }
        else
        {
            // Removed again by showGuide on its first call, so a repeated trigger event cannot
            // show the step twice.
            SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)Trigger, checkShowGuide);

            // Content is still at alpha 0 from initComponents, so even when it is active, Update
            // leaves Doing false until showGuide sets alpha to 1.
            if (Content != null)
                Content.gameObject.SetActive(LockScreenBeforeGuide);
        }

        if (bean == null)
        {
            return;
        }

        // Dispatches event 5000002 with the text "<GuideId>+1" and asks GuideCtr to record the
        // guide as finished as soon as the step is set up, in the same way finishStep does later.
        if (bean != null && Guide != null)
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000002, Guide.GuideId + "+1");

            SingletonEx<GuideCtr>.Singleton.reqFinishGuide(Guide.GuideId);

            var newGuideBean = BeanFactory.getNewbieBean(Guide.GuideId);

        }
    } 

    private void Start()
    {

    }
    private bool changeCurStep = true;
    /// <summary>
    /// Touch input is read first; the mouse is polled only when updateTouch handled nothing this
    /// frame. CodingEvent steps skip input altogether.
    /// </summary>
    void Update()
    {
        Doing = false;
        // Exact float comparison: showGuide sets alpha to exactly 1, and before that
        // initComponents leaves it at 0.
        if (Content != null && Content.gameObject.activeSelf && Content.gameObject.getOrAddComponent<CanvasGroup>().alpha == 1)
        {
            //宣教士点击应该是 mouseup
            if (Type != OperateType.CodingEvent && !updateTouch())
            {
                updateMouse();
            }
            Doing = true;

        }

        // For row 217, the highlight follows the jiazu transform found in showGuide. When that
        // target moves, the blockers are rebuilt and the dialog layout and animation are rerun.
        if (bean != null && bean.t_id == 217)
        {
            if (jiazu != null && ImageRect != null)
            {
                if(ImageRect.position != jiazu.position)
                {
                    ImageRect.position = jiazu.position;
                    showRect();
                    adjustImgName();
                }
            }
        }
    }

    /// <summary>
    /// 检查是否触发显示引导
    /// </summary>
    /// <param name="evt"></param>
    void checkShowGuide(BaseEvent evt)
    {
        if (evt.EventId == 5000017)
        {
            Int32[] ids = evt.Data.ToString().splitToIntArray('+');
            foreach (var id in ids)
            {
                if (id == StepId)
                {
                    showGuide();
                    break;
                }
            }
        }
        else
        {
            showGuide();
        }
    }

    /// <summary>
    /// Both overloads return the handle id that CoroutineManager gives for the scheduled call.
    /// </summary>
    public Int64 delayCall(Single delayedTime, UnityEngine.Events.UnityAction callback)
    {
        var temp = CoroutineManager.Singleton.delayedCall(delayedTime, callback);
        return temp;
    }

    public Int64 delayCall(Single delayedTime, UnityEngine.Events.UnityAction<object> callback, System.Object param)
    {
        var temp = CoroutineManager.Singleton.delayedCall(delayedTime, callback, param);
        return temp;
    }
    /// <summary>
    /// Stays -1 when the bean has no sound; finishStep removes the sound only when it is not -1.
    /// </summary>
    long sndId = -1;
    /// <summary>
    /// Can run directly, after a delay, or from checkShowGuide. The order at the end matters:
    /// Content is activated, the blockers and dialog are laid out, and alpha goes to 1 last, which
    /// is what lets Update start handling input.
    /// </summary>
    protected void showGuide(System.Object evt = null)
    {
        Triggered = true;
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)Trigger, checkShowGuide);
       
        if (bean != null && !string.IsNullOrEmpty(bean.sound))
        {
            sndId = AudioAssetManager.Singleton.PlaySound(bean.sound);
            // finishStep later calls setVolumeFlag(-1) to undo this flag.
            AudioAssetManager.Singleton.setVolumeFlag( -2,sndId);
        }

        if(StepId == 204)
        {   //主角城规划状态改变
            if(SingletonTemplate<CharacterService>.Singleton.Level == 1)
            {
                // Only for step 204 at character level 1: event 101173 is dispatched 0.2 seconds
                // later.
                delayCall(0.2f, () => 
                {
                    SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101173, null);
                });
            }
        }
        if (bean != null && bean.t_id == 217)
        {
            // The highlight image can sit directly under PanelBG or inside arrowGroup, so both
            // paths are tried; showRect and adjustImgName search the same two places.
            ImageRect = transform.FindChild("PanelContent/PanelBG/ImageRect");
            if (ImageRect == null)
            {
                ImageRect = transform.FindChild("PanelContent/PanelBG/arrowGroup/ImageRect");
            }
            RectTransform ImageRect_rect = ImageRect.GetComponent<RectTransform>();

            // Looks two levels up for the main-city HUD, under either clone name, and takes its
            // GetJiaZuZhan target as the point the highlight follows.
            Transform mainCityMain = transform.parent.parent.FindChild("PanelHUD/MainCityMain(Clone)");
            if (mainCityMain == null)
            {
                mainCityMain = transform.parent.parent.FindChild("PanelHUD/MainCityMain_IOS(Clone)");
            }
            if (mainCityMain != null)
            {
                jiazu = mainCityMain.GetComponent<MainCityLevelRelatedMrg>().GetJiaZuZhan();
                ImageRect.position = jiazu.position;
            }
        }

        // Resetting the last pointer state stops a press made before the step appeared from
        // pairing with a later release into a click.
        lastMouse = new MouseData();

        if (bean != null)
        {
            // When GuiderTxt is set but the bean's describe is empty, or when there is no
            // GuiderTxt at all, the Guider object is hidden.
            if (GuiderTxt != null && !string.IsNullOrEmpty(bean.describe))
            {
                GuiderTxt.text = bean.describe;
            }
            else if (Guider != null)
            {
                Guider.gameObject.SetActive(false);
            }
        }

        if (Type == OperateType.CodingEvent)
        {
            SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)CodeEvent, triggerCodeingEvent);
        }

        // Announces that the step is shown; finishStep dispatches 5000012 with the same StepId
        // when it ends.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000011, StepId);

        CanvasScaler canvasSca = FindObjectOfType<CanvasScaler>();
        if (canvasSca != null)
        {
            var popUI = canvasSca.transform.FindChild("PanelPopup");
            // Only runs when PanelPopup has children. An enabled ScrollRect is switched off; an
            // already-disabled one is dropped from the array.
            if (popUI != null && popUI.childCount > 0)
            {
                scrolls = popUI.GetComponentsInChildren<ScrollRect>();
                for (int i = 0; i < scrolls.Length; i++)
                {
                    if (scrolls[i].enabled)
                        scrolls[i].enabled = false;
                    else
                        scrolls[i] = null;
                }
            }
        }

        if (Content != null)
        {
            Content.gameObject.SetActive(true);
        }
        showRect();
        adjustImgName();

        // Only a full-screen Click step keeps the Content Image enabled, which lets the whole
        // panel receive raycasts. This also overrides the clear Image that showRect enables when
        // there is no highlight rect.
        if (IsFullScreen && this.Type == OperateType.Click)
        {
            //do nothing
        }
        else
        {
            Content.gameObject.getOrAddComponent<Image>().enabled = false;
        }
        Content.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
        stepExcetion();
    }

    private void stepExcetion()
    {
    }

    /// <summary>
    /// Does nothing unless both PanelContent and PanelMeizi exist. The character sprite comes from
    /// bean.guider, and its CanvasGroup ignores parent groups and does not block raycasts, so the
    /// figure never swallows the player's tap.
    /// </summary>
    private void adjustImgName()
    { 
        if (transform.FindChild("PanelContent") == null)
        {
            return;
        }

        if (transform.FindChild("PanelContent/PanelMeizi") == null)
        {
            return;
        }

        Image meizi = transform.FindChild("PanelContent/PanelMeizi/ImageMeizi").GetComponent<Image>();
        if (meizi != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(meizi, bean.guider);
            meizi.SetNativeSize();
            meizi.gameObject.getOrAddComponent<CanvasGroup>().ignoreParentGroups = true;
            meizi.gameObject.getOrAddComponent<CanvasGroup>().blocksRaycasts = false;
            meizi.gameObject.getOrAddComponent<CanvasGroup>().interactable = false;
        }

        Transform meiziBubble = transform.FindChild("PanelContent/PanelMeizi/ImageMeizi/Image");
        Transform imgDialogText = null;
        if (meiziBubble != null)
        {
            imgDialogText = transform.FindChild("PanelContent/PanelMeizi/ImageMeizi/Image/Text");
        }

        Transform meizi_node = transform.FindChild("PanelContent/PanelMeizi/ImageMeizi");

        Transform dialog = transform.FindChild("PanelContent/PanelMeizi/ImageDialog");
        Transform imgDialogText1 = null;
        if (dialog != null)
        {
            imgDialogText1 = transform.FindChild("PanelContent/PanelMeizi/ImageDialog/Text");
        }

        // Pins the bubble to its parent's top-left corner at (213, -58) at native size, and gives
        // the dialog a fixed 350 by 145 size.
        if (meiziBubble != null && meizi_node != null)
        {
            meiziBubble.GetComponent<Image>().type = Image.Type.Simple;
            meiziBubble.GetComponent<Image>().SetNativeSize();
            meiziBubble.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            meiziBubble.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            meiziBubble.GetComponent<RectTransform>().anchoredPosition = new Vector2(213, -58);

            if(dialog != null)
            {
                dialog.rectTransform().sizeDelta = new Vector2(350, 145);
                // The dialog and bubble mirror the character's facing: a character x-scale above
                // 0.5 keeps them normal, and one below 0.5 flips them with x = -1. An x-scale of
                // exactly 0.5 leaves both unchanged.
                if (meizi_node.localScale.x > 0.5f)
                {
                    dialog.localScale = new Vector3(1, 1, 1);
                    meiziBubble.localScale = new Vector3(1, 1, 1);
                } else if (meizi_node.localScale.x < 0.5f)
                {
                    dialog.localScale = new Vector3(-1, 1, 1);
                    meiziBubble.localScale = new Vector3(-1, 1, 1);
                }
             }

            if(imgDialogText != null && imgDialogText1 != null)
            {
                RectTransform imgDialogText_rect = imgDialogText.GetComponent<RectTransform>();
                imgDialogText.localScale = new Vector3(1, 1, 1);
                imgDialogText1.localScale = new Vector3(1, 1, 1);

                // Stretches the bubble text to fill the bubble exactly, with zero size delta and
                // zero offset.
                imgDialogText_rect.anchorMin = Vector2.zero;
                imgDialogText_rect.anchorMax = Vector2.one;
                imgDialogText_rect.sizeDelta = Vector2.zero;
                imgDialogText_rect.anchoredPosition = Vector2.zero;

                imgDialogText.gameObject.getOrAddComponent<Outline>().effectColor = new Color(0.2627451f, 0.16078432f, 0.15294118f);
                imgDialogText.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Wrap;
            }

            if (imgDialogText1 != null)
            {
                imgDialogText1.rectTransform().localPosition = Vector2.zero;
                // A 320 by 115 text box centred in the 350 by 145 dialog leaves a 15-unit margin
                // on every side.
                imgDialogText1.rectTransform().sizeDelta = new Vector2(320, 115);
            }
        }

        Image common_dialog = dialog != null ? dialog.GetComponent<Image>() : null;
        Transform arrow = transform.FindChild("PanelContent/PanelBG/ImageArrow");
        if (arrow == null)
        {
            arrow = transform.FindChild("PanelContent/PanelBG/arrowGroup/ImageArrow");
        }
        if (arrow != null)
        {
            Image image_arrow = arrow.GetComponent<Image>();
            image_arrow.SetNativeSize();
        }

        // Runs only when the dialog has an Image. triggerClick can cut these tweens short with
        // DOComplete, which also runs their OnComplete callbacks and so sets guiderTextAniFinish
        // back to true.
        if (common_dialog != null)
        {
            guiderTextAniFinish = false;
            if (changeCurStep)
            {
                // With the default values, the dialog rises 30 units over 1 second at a linear
                // rate. Only after that does the text fade in over 1 second, and the character
                // fade in over GuiderDuration.
                dialog.DOLocalMove(dialog.localPosition + JumpDistance, GuiderTextDuration)
                      .OnComplete(() => {
                          imgDialogText1.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(() => {
                              guiderTextAniFinish = true;
                          });

                          transform.FindChild("PanelContent/PanelMeizi/ImageDialog/Image").gameObject.SetActive(true);

                          if (meizi != null)
                          {
                              meizi.transform.GetComponent<CanvasGroup>()
                                   .DOFade(1, GuiderDuration);

                              Transform rawMeiziNode = transform.FindChild("PanelContent/PanelMeizi/MeiziRawImage");
                              if(rawMeiziNode != null)
                              {
                                  RawImage rawMeizi = rawMeiziNode.FindChild("modelRawMeiziImage").GetComponent<RawImage>();
                                  if (rawMeizi != null)
                                  {
                                      // The render-texture effect is created once through
                                      // CommonCtr. Later steps reuse it by taking the target
                                      // texture of the Camera two levels above the effect object.
                                      var effectGo = SingletonEx<CommonCtr>.Singleton.getEffect("jiaochenglihui");
                                      if (effectGo == null)
                                      {
                                          SingletonEx<CommonCtr>.Singleton.addEffect("jiaochenglihui", rawMeizi);
                                      }
                                      else
                                      {
                                          rawMeizi.texture = effectGo.transform.parent.parent.GetComponent<Camera>().targetTexture;
                                      }

                                      rawMeiziNode.gameObject.SetActive(true);
                                  }
                                  
                              }
                          }
                          
                      })
                      .SetEase(Ease.Linear);
            }
            else
            {
                // In this case the text alpha is reset to 0 and only the text fades in.
                guiderTextAniFinish = false;
                imgDialogText1.GetComponent<CanvasGroup>().alpha = 0;
                imgDialogText1.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(() =>
                {
                    guiderTextAniFinish = true;
                });
            }
        }
    }

    /// <summary>
    /// Cuts a hole in the input cover around the highlight image. Four images of alpha 0.01, tagged
    /// GuideUI, fill the area above, below, left and right of the hole, so presses on them are
    /// discarded as blocker hits while the hole itself lets raycasts through.
    /// </summary>
    private void showRect()
    {
        Transform imageRect = transform.FindChild("PanelContent/PanelBG/ImageRect");
        if (imageRect == null)
        {
            imageRect = transform.FindChild("PanelContent/PanelBG/arrowGroup/ImageRect");
        }

        Transform imgBg = transform.FindChild("PanelContent/PanelBG");
        // Makes PanelBG the first child so the blockers draw beneath the character and dialog
        // panels.
        if (imgBg != null)
            imgBg.SetAsFirstSibling();

        // With no highlight rect, a clear enabled Image on Content takes the place of the four
        // blockers.
        if (imageRect == null)
        {
            Content.gameObject.getOrAddComponent<Image>().enabled = true;
            Content.gameObject.getOrAddComponent<Image>().color = Color.clear;
        }
        else
        {

            
            if (canvas == null)
            {
                canvas = GetComponentInParent<Canvas>();
            }
            var canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
            var canvasHeight = canvas.GetComponent<RectTransform>().rect.height;

            Image image = imageRect.GetComponent<Image>();
            Vector2 pivot = image.rectTransform.pivot;

            // The formulas treat anchoredPosition as the centre of the hole, reaching half its
            // width and height each way from it.
            Rect rect = new Rect();
            rect.position = image.rectTransform.anchoredPosition;
            rect.width = image.rectTransform.rect.width;
            rect.height = image.rectTransform.rect.height;


            Image image1 = transform.FindChild("PanelContent/PanelBG/Image1").GetComponent<Image>();
            Image image2 = transform.FindChild("PanelContent/PanelBG/Image2").GetComponent<Image>();
            Image image3 = transform.FindChild("PanelContent/PanelBG/Image3").GetComponent<Image>();
            Image image4 = transform.FindChild("PanelContent/PanelBG/Image4").GetComponent<Image>();
            image4.color = image3.color = image2.color = image1.color = new Color(0, 0, 0, 0.01f);

            // Each blocker is stretched 5 units past its outer edge, and the top and bottom ones
            // are made 10 units wider than the canvas.
            int eOffset = 5;
            image1.rectTransform.anchorMin = new Vector2(0.5f, image.rectTransform.anchorMin.y);
            image1.rectTransform.anchorMax = new Vector2(0.5f, image.rectTransform.anchorMax.y);
            image1.rectTransform.pivot = image.rectTransform.pivot;

            // Example with a centred pivot and anchor y 0.5, canvas height 1280, rect.y 100 and
            // height 200: the height is 640 - 100 - 100 + 5 = 445 and the centre is 100 + 222.5 +
            // 100 = 422.5. The blocker spans 200 to 645, from the hole's top edge to 5 past the
            // canvas top. For an anchor y other than 0, 0.5 or 1, the earlier sizeDelta is kept.
            if (image.rectTransform.anchorMin.y == 0.5f)
            {
                image1.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, canvasHeight * 0.5f - rect.y - rect.height * 0.5f + eOffset);
            }
            else if (image.rectTransform.anchorMin.y == 0)
            {
                image1.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, canvasHeight - rect.y - rect.height * 0.5f + eOffset);
            }
            else if (image.rectTransform.anchorMin.y == 1)
            {
                image1.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, Math.Abs(rect.y) - rect.height * 0.5f + eOffset);
            }
            image1.rectTransform.anchoredPosition = new Vector2(0, rect.y + image1.rectTransform.sizeDelta.y *0.5f + rect.height * 0.5f);
            image1.gameObject.tag = maskLayer;

            image2.rectTransform.anchorMin = new Vector2(0.5f, image.rectTransform.anchorMin.y);
            image2.rectTransform.anchorMax = new Vector2(0.5f, image.rectTransform.anchorMax.y);
            image2.rectTransform.pivot = image.rectTransform.pivot;
            // Same example for the lower blocker: the height is 640 + 100 - 100 + 5 = 645 and the
            // centre is 100 - 322.5 - 100 = -322.5. It spans -645 to 0, ending at the hole's
            // bottom edge.
            if (image.rectTransform.anchorMin.y == 0.5f)
            {
                image2.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, canvasHeight * 0.5f + rect.y - rect.height * 0.5f + eOffset);
            }
            else if (image.rectTransform.anchorMin.y == 0)
            {
                image2.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, rect.y  - rect.height * 0.5f + eOffset);
            }
            else if (image.rectTransform.anchorMin.y == 1)
            {
                image2.rectTransform.sizeDelta = new Vector2(canvasWidth + eOffset * 2, canvasHeight + rect.y - rect.height * 0.5f + eOffset);
            }
            image2.rectTransform.anchoredPosition = new Vector2(0, rect.y - image2.rectTransform.sizeDelta.y*0.5f - rect.height*0.5f);
            image2.gameObject.tag = maskLayer;


            image3.rectTransform.anchorMin = image.rectTransform.anchorMin;
            image3.rectTransform.anchorMax = image.rectTransform.anchorMax;
            image3.rectTransform.pivot = image.rectTransform.pivot;
            // The side blockers use the hole's own anchors and height. For example, canvas width
            // 720, anchor x 0.5, rect.x 0 and width 100 give a left width of 360 - 50 + 5 = 315,
            // centred at -207.5, which spans -365 to -50.
            if (image.rectTransform.anchorMin.x == 0.5f)
            {
                image3.rectTransform.sizeDelta = new Vector2(canvasWidth * 0.5f + rect.x - rect.width * 0.5f + eOffset, rect.height);
            }
            else if (image.rectTransform.anchorMin.x == 0)
            {
                image3.rectTransform.sizeDelta = new Vector2(rect.x - rect.width * 0.5f + eOffset, rect.height);
            }
            else if (image.rectTransform.anchorMin.x == 1)
            {
                image3.rectTransform.sizeDelta = new Vector2(canvasWidth + rect.x - rect.width * 0.5f + eOffset, rect.height);
            }
            image3.rectTransform.anchoredPosition = new Vector2(rect.x - image3.rectTransform.sizeDelta.x*0.5f - rect.width*0.5f, rect.y);
            image3.gameObject.tag = maskLayer;


            image4.rectTransform.anchorMin = image.rectTransform.anchorMin;
            image4.rectTransform.anchorMax = image.rectTransform.anchorMax;
            image4.rectTransform.pivot = image.rectTransform.pivot;
            if (image.rectTransform.anchorMin.x == 0.5f)
            {
                image4.rectTransform.sizeDelta = new Vector2(canvasWidth * 0.5f - rect.x - rect.width * 0.5f + eOffset, rect.height);
            }
            else if (image.rectTransform.anchorMin.x == 0)
            {
                image4.rectTransform.sizeDelta = new Vector2(canvasWidth - rect.x - rect.width * 0.5f + eOffset, rect.height);
            }
            else if (image.rectTransform.anchorMin.x == 1)
            {
                image4.rectTransform.sizeDelta = new Vector2(Math.Abs(rect.x) - rect.width * 0.5f + eOffset, rect.height);
            }
            image4.rectTransform.anchoredPosition = new Vector2(rect.x + image4.rectTransform.sizeDelta.x*0.5f + rect.width*0.5f, rect.y);
            image4.gameObject.tag = maskLayer;

            Transform arrow = transform.FindChild("PanelContent/PanelBG/ImageArrow");
            Transform circleNodeEx = transform.FindChild("PanelContent/PanelBG/CircleRawImage");
            if (circleNodeEx != null)
            {
                var effectGo = SingletonEx<CommonCtr>.Singleton.getEffect("yindaotishi");
                RawImage cirClePic = circleNodeEx.GetComponent<RawImage>();
                if(effectGo == null)
                {
                    SingletonEx<CommonCtr>.Singleton.addEffect("yindaotishi", cirClePic);
                }
                else
                {
                    cirClePic.texture = effectGo.transform.parent.parent.GetComponent<Camera>().targetTexture; ;
                }
            }

            // While the arrow animation runs, the shared "yindaotishi" effect is hidden, and it is
            // shown again in the animation's callback. The animation loops when bean.fingermove is
            // non-zero.
            if (arrow != null && arrow.GetComponent<GuideNoticeEx>() != null)
            {
                var efft = SingletonEx<CommonCtr>.Singleton.getEffect("yindaotishi");

                if(efft != null){
                    efft.SetActive(false);
                }
                var ge = arrow.GetComponent<GuideNoticeEx>();
                Boolean isLoop = (bean.fingermove == 0) ? false : true;
                ge.starAni(isLoop,() =>{
                    if(efft != null){
                        efft.SetActive(true);
                    }
                });
            }

            image.gameObject.tag = maskLayer;//存在的问题是避免某些tag表现异常带上的GuideUI tag 导致mask失效
            image.color = Color.white;
            // The hole image does not block raycasts, so a press inside it reaches the UI
            // underneath; that target's object becomes the Obj that checkTrigger needs for a
            // click.
            image.gameObject.getOrAddComponent<CanvasGroup>().blocksRaycasts = false;
            image.gameObject.getOrAddComponent<CanvasGroup>().interactable = false;
        }
    }
    Transform jiazu = null;
    Transform ImageRect = null;
    /// <summary>
    /// Holds the step that most recently ran initWithParam; the instance property returns it.
    /// </summary>
    public static GuideStepInfo _inatance;

    public static GuideStepInfo instance
    {
        get
        {
            return _inatance;
        }
    }

    /// <summary>
    /// Fills any Inspector field left empty from fixed child paths; Content falls back to the first
    /// child. It then sets alpha to 0 and enables a clear Image, so the content area takes raycasts
    /// while invisible, and Update treats the step as inactive until showGuide.
    /// </summary>
    void initComponents()
    {
        if (Content == null)
        {
            Content = transform.GetChild(0);
        }

        if (Guider == null)
        {
            Guider = transform.Find("PanelContent/PanelMeizi/ImageMeizi");
        }

        if (GuiderTxt == null)
        {
            var tempTxtTransform = transform.Find("PanelContent/PanelMeizi/ImageDialog/Text");
            if (tempTxtTransform != null)
            {
                GuiderTxt = tempTxtTransform.GetComponent<Text>();
            }
        }

        Content.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0;

        Content.gameObject.getOrAddComponent<Image>().enabled = true;
        Content.gameObject.getOrAddComponent<Image>().color = Color.clear;
    } 

    /// <summary>
    /// The order matters: the sound stops, the paused scroll views resume, and completion is
    /// reported for this Guide. Next, closeWindow drops the cooldown manager and listeners, end
    /// event 5000012 is dispatched, and the volume flag set in showGuide is cleared.
    /// </summary>
    public virtual void finishStep()
    {
        if (sndId != -1)
        {
            AudioAssetManager.Singleton.RemoveSound(sndId);
        }

        if (scrolls != null)
        {
            foreach (var scroll in scrolls)
            {
                if (scroll != null)
                {
                    scroll.enabled = true;
                }
            }
        }

        if (bean != null && Guide != null)
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000002, Guide.GuideId + "+1");

            SingletonEx<GuideCtr>.Singleton.reqFinishGuide(Guide.GuideId);
        }
        dispose();

        closeWindow();

        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)Trigger, showGuide);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)CodeEvent, triggerCodeingEvent);
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000012, StepId);

        AudioAssetManager.Singleton.setVolumeFlag(-1);
    }

    protected void dispose()
    {
    }

    #region 触发操作

    /// <summary>
    /// Returns true when a button-0 press, release or hold was handled this frame, so the caller
    /// can tell whether input was used. A press or release never falls through to the hold branch
    /// in the same frame.
    /// </summary>
    protected Boolean updateMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MouseData data = refreshPointer(Input.mousePosition);
            data.MouseType = 1;
            checkTrigger(lastMouse, data);
            lastMouse = data;
            return true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (IsFullScreen)
            {
                triggerClick();
                return true;
            }
            else
            {
                MouseData data = refreshPointer(Input.mousePosition);
                data.MouseType = 2;
                checkTrigger(lastMouse, data);
                lastMouse = data;
                return true;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Click steps skip hold samples, so lastMouse stays the press record until the release
            // arrives and the two can pair into a click.
            if (Type != OperateType.Click)
            {
                MouseData data = refreshPointer(Input.mousePosition);
                data.MouseType = 3;
                checkTrigger(lastMouse, data);
                lastMouse = data;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads only the first touch. The Stationary and Canceled phases return false, which lets
    /// updateMouse run in the same frame.
    /// </summary>
    protected Boolean updateTouch()
    {
        if (Input.touchCount > 0)
        {

            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                var data = refreshPointer(Input.GetTouch(0).position);
                data.MouseType = 1;
                checkTrigger(lastMouse, data);
                lastMouse = data;
                return true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (IsFullScreen)
                {
                    triggerClick();
                    return true;
                }
                else
                {
                    var data = refreshPointer(Input.GetTouch(0).position);
                    data.MouseType = 2;
                    checkTrigger(lastMouse, data);
                    lastMouse = data;
                    return true;
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Type != OperateType.Click)
                {
                    MouseData data = refreshPointer(Input.mousePosition);
                    data.MouseType = 3;
                    checkTrigger(lastMouse, data);
                    lastMouse = data;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts a mouse or first-touch release through addMouse, but only while coolMrg reports the
    /// "Mouse" key as cooling down and WithHelp is set.
    /// </summary>
    protected void updateException()
    {
		if (coolMrg == null || !WithHelp)
        {
			return;
		}
             
		if ( coolMrg.isCoolDown("Mouse"))
        {
            if (Input.GetMouseButtonUp(0))
            {
				addMouse ();
			}
			else if (Input.touchCount > 0)
            {
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					addMouse ();
				}
			}
		}
    }

	void addMouse () {
		
		if (coolMrg == null)
			return;
		coolMrg.addCoolDown ("Mouse", mouseSpace,false);
		currentMouseTime ++;
		if (currentMouseTime > exceptionMouseTime)
        {
			currentMouseTime = 0;
			coolMrg.removeCoolDown ("Mouse");
		}
	}

    /// <summary>
    /// Runs the step's exception handler for its table row before moving the guide on.
    /// </summary>
    protected void doHelp()
    {
        if (bean != null)
        {
            GuideException.doException(bean.t_id);
        }

        if (Guide != null)
        {
            Guide.stepForwad();
        }
    }

    /// <summary>
    /// MouseType is 1 for a press, 2 for a release, 3 for a hold or move, and 0 when not set.
    /// RealObj is the front-most raycast hit; Obj and Position are filled only when that hit is not
    /// a GuideUI blocker.
    /// </summary>
    public class MouseData
    {
        public int MouseType;
        public GameObject Obj;
        public GameObject RealObj;
        public Vector2 Position;
    }

    protected MouseData lastMouse = new MouseData();

    /// <summary>
    /// A press on a non-blocker fires triggerDown. A press followed by a move fires triggerSlide
    /// when both samples hit something and the press did not start on a blocker. A press followed
    /// by a release fires triggerClick only when neither landed on a blocker; they need not be on
    /// the same object.
    /// </summary>
    protected void checkTrigger(MouseData last, MouseData current)
    {
        if (current != null && current.MouseType == 1 && current.Obj != null && current.Obj.tag != maskLayer && current.Obj.layer != LayerMask.NameToLayer(maskLayer))
        {
            triggerDown();
        }
        if (last == null || current == null)
        {
            return;
        }
        if (last.MouseType == 1 && current.MouseType == 3 && last.RealObj != null && current.RealObj != null && last.RealObj.tag != maskLayer && last.RealObj.layer != LayerMask.NameToLayer(maskLayer))
        {
            triggerSlide();
        }
        if (last.Obj == null || current.Obj == null)
        {
            return;
        }
        if (last.MouseType == 1 && current.MouseType == 2)
        {
            triggerClick();
        }
    }

    /// <summary>
    /// Uses the first result of EventSystem.RaycastAll, which is the front-most hit. With no
    /// current EventSystem, or when nothing is hit, the data comes back empty, so checkTrigger
    /// treats the pointer as not being on any target.
    /// </summary>
    protected MouseData refreshPointer(Vector2 pos)
    {
        MouseData data = new MouseData();


        if (EventSystem.current == null)
        { //无法再触发了，就不管了
            return data;
        }
        PointerEventData myPointer = new PointerEventData(EventSystem.current);
        myPointer.position = pos;
        List<RaycastResult> hitResult = new List<RaycastResult>();
        EventSystem.current.RaycastAll(myPointer, hitResult);
        if (hitResult.Count > 0)
        {
            data.RealObj = hitResult[0].gameObject;

            if (hitResult[0].gameObject.tag != maskLayer && hitResult[0].gameObject.layer != LayerMask.NameToLayer(maskLayer))
            {
                data.Obj = hitResult[0].gameObject;
                data.Position = pos;
            }
        }

        return data;
    }


    /// <summary>
    /// 指针在引导内容上的一次点击(按下再抬起)，只在 Update 没有从 Input 读到这次点击时处理
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Goes through triggerClick, so a click here still skips a running dialog animation first
        // and then applies the same per-index handling.
        if (Doing && Type != OperateType.CodingEvent && !Input.GetMouseButtonUp(0) && Input.touchCount == 0)
        {
            triggerClick();
        }
    }

    /// <summary>
    /// A press advances the guide only for MouseDown steps.
    /// </summary>
    private void triggerDown()
    {
        if (Type == OperateType.MouseDown && Guide != null)
        {
            Guide.stepForwad();
        }
    }

    //宣教士点击应该是 mouseup

    protected void triggerClick()
    {
        if (!guiderTextAniFinish)
        {
            Transform imgDialog = transform.FindChild("PanelContent/PanelMeizi/ImageDialog");
            if (imgDialog != null)
            {
                imgDialog.DOComplete(false);
            }

            Transform imgDialogText = transform.FindChild("PanelContent/PanelMeizi/ImageDialog/Text");
            if (imgDialogText != null)
            {
                imgDialogText.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
            }

            Transform imgFigure = transform.FindChild("PanelContent/PanelMeizi/ImageMeizi");
            if (imgFigure != null)
            {
                imgFigure.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
            }

            return;
        }
        // Index 1 re-registers the CodeEvent listener (removing it first prevents a double
        // registration), opens the satellite view, and saves the player's star id as JSON under
        // "StelliteMap". It returns without advancing the step.
        if(SingletonEx<GuideCtr>.Singleton.curIndex == 1)
        {//解决前置指引类型为codingevent 会导致星系地图无法出现问题
            SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)CodeEvent, triggerCodeingEvent);
            SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)CodeEvent, triggerCodeingEvent);
            SingletonEx<SatelliteMapsCtr>.Singleton.openSatelliteView();

            var userStarInfo = BeanFactory.getStarDesBean(SingletonEx<DataMgr>.Singleton.getUserStarId());
            selectStarId staridInfo = new selectStarId();
            staridInfo.starId = userStarInfo.t_id;
            string selectStarIdJsonStr = UnityEngine.JsonUtility.ToJson(staridInfo);
            LocalPlayerPrefs.SetString("StelliteMap", selectStarIdJsonStr);
            return;
        }

        if(SingletonEx<GuideCtr>.Singleton.curIndex == 2)
        {
            Message.Point point = new Message.Point();
            point = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
            SingletonEx<SatelliteMapsCtr>.Singleton.setCurPoint(point);
        }
        if (SingletonEx<GuideCtr>.Singleton.curIndex == 3)
        {
            Message.Point point = new Message.Point();
            point = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
            SingletonTemplate<UIMgr>.Singleton.PopView();
            // Index 3 pops the current view, moves the region map to the main city, and shows the
            // main view when the move completes.
            RegionMapManager.Singleton.toPositionToCoordinate(ToolsEx.pointToVec2(point), ()=>
            {
                 SingletonEx<RegionMapviewCtr>.Singleton.isdisplayMainView(true);
            });
        }

        // Index 24 re-registers the CodeEvent listener and shows the mask. It then fetches the
        // latest war report if none is cached, or enters the battle scene with it, and returns
        // without advancing.
        if(SingletonEx<GuideCtr>.Singleton.curIndex == 24)
        {//战役指引

                SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)CodeEvent, triggerCodeingEvent);
                SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)CodeEvent, triggerCodeingEvent);

                SingletonEx<GuideCtr>.Singleton.displayMask(true);

                if (SingletonEx<DataMgr>.Singleton.latestWarReport == null)
                {
                    SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(2,0L,1);
                }
                else
                {
                    SingletonEx<BattleCtr>.Singleton.ReqToEnterBattleScene(SingletonEx<DataMgr>.Singleton.latestWarReport,
                                                 SingletonEx<DataMgr>.Singleton.user.userId,
                                                 SingletonEx<DataMgr>.Singleton.user.myUnion.unionId);
                }
                return;
        }

        if (SingletonEx<GuideCtr>.Singleton.curIndex == 25 || SingletonEx<GuideCtr>.Singleton.curIndex == 52)
        {//战役指引
            GlobalED.dispatchEvent(WarEvtId.PVP3_VS, null);
        }


        if (StepId == 83)
        {
            SingletonTemplate<UIMgr>.Singleton.PushView<ModulePlaceSelect>(false, LoadingType.invalid, null, true);
        }
        if(StepId == 84)
        {
            SingletonTemplate<UIMgr>.Singleton.PopView();
        }
        // Only Click steps advance here. The index checks below read curIndex after stepForwad has
        // run.
        if (Type == OperateType.Click && Guide != null)
        {
            Guide.stepForwad();
        }

        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            // Indexes 19, 42, 82 and 110 show the mask and then pan the region map over 0.5
            // seconds to a main-city coordinate from DataMgr.
            if (SingletonEx<GuideCtr>.Singleton.curIndex == 19 || SingletonEx<GuideCtr>.Singleton.curIndex == 42 || SingletonEx<GuideCtr>.Singleton.curIndex == 82 ||
                SingletonEx<GuideCtr>.Singleton.curIndex == 110
               )
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
            }
        }

        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 19)
        {
           RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiY().coord),null, 0.5f, 0f);
        }
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 42)
        {
            RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiYX().coord), null, 0.5f, 0f);
        }

        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 82)
        {
            RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiX().coord), null, 0.5f, 0f);
        }

        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 110)
        {
            RegionMapManager.Singleton.toMoveToCoordinate(ToolsEx.pointToVec2(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiZX().coord), null, 0.5f, 0f);
        }
    }

    /// <summary>
    /// Both advance the guide only when Type matches; the only caller shown is checkTrigger, and it
    /// calls triggerSlide.
    /// </summary>
    protected void triggerSlide()
    {
        if (Type == OperateType.Slide && Guide != null)
        {
            Guide.stepForwad();
        }
    }

    protected void triggerDrag()
    {
        if (Type == OperateType.Drag && Guide != null)
        {
            Guide.stepForwad();
        }
    }

    #endregion

    /// <summary>
    /// Only reacts to the event id in CodeEvent. For doGuideStep_EVDATO, the data is a
    /// '+'-separated list of step ids compared as text; for example "7+9" triggers step 9. Window
    /// events match the data against WindowName, and any other CodeEvent triggers unconditionally.
    /// </summary>
    protected void triggerCodeingEvent(BaseEvent evt)
    {
        if (evt.EventId == (Int32)CodeEvent)
        {
            Boolean trigger = false;

            if (CodeEvent == GuideEventId.doGuideStep_EVDATO)
            {
                string[] ids = evt.Data.ToString().split('+');
                foreach (string id in ids)
                {
                    if (id == StepId.ToString())
                    {
                        trigger = true;
                    }

                }

                // At index 118, the main city's tile info is refreshed on every doGuideStep_EVDATO
                // event, whether or not the ids match.
                if(SingletonEx<GuideCtr>.Singleton.curIndex == 118)
                {
                    RegionMapManager.Singleton.refreshTileInfo(SingletonEx<DataMgr>.Singleton.getMainCity().coord);
                }
            }
            else if (CodeEvent == GuideEventId.onWindowOpen || CodeEvent == GuideEventId.onWindowClose)
            {
                string[] ids = WindowName.Split('+');
                foreach (string id in ids)
                {
                    if (id == evt.Data.ToString())
                    {
                        trigger = true;
                        break;
                    }

                }
            }
            else
            {
                trigger = true;
            }

            if (trigger && Guide != null)
            {
                // At index 1002, when the current UI is BuildingInterface, the step advances only
                // after BuildingInterfaceCtr has finished going back, inside its onBack callback.
                if(SingletonEx<GuideCtr>.Singleton.curIndex == 1002)
                {//完成第一次建造指引 &&  当前窗口处于建造窗口   延迟返回 
                    if (UIMgr.Current.Name.Equals("BuildingInterface"))
                    {
                        SingletonEx<BuildingInterfaceCtr>.Singleton.onBack(() =>
                        {
                            Guide.stepForwad();
                        });
                    }
                    else
                    {
                        Guide.stepForwad();
                    }
                }
                else
                {
                    Guide.stepForwad();
                }
            }
        }
    }

    /// <summary>
    /// Switches between the guide view (PanelBG and PanelMeizi) and ImageMask: passing true hides
    /// the guide view and shows the mask.
    /// </summary>
    public void displayMask(Boolean isDisplay)
    {
        if (mask == null)
        {
            return;
        }

        transform.FindChild("PanelContent/PanelBG").gameObject.SetActive(!isDisplay);
        if (transform.FindChild("PanelContent/PanelMeizi") != null)
            transform.FindChild("PanelContent/PanelMeizi").gameObject.SetActive(!isDisplay);
        transform.FindChild("PanelContent/ImageMask").gameObject.SetActive(isDisplay);
    }

    //把cd 从缓存里面拿掉
    public void closeWindow()
    {
        // Also removes the trigger and CodeEvent listeners; finishStep calls it, and it is public
        // so the step can be detached on its own.
        CoolDownManager.removeCDManager(coolMrg);

        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)Trigger, checkShowGuide);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)CodeEvent, triggerCodeingEvent);

    }

    /// <summary>
    /// Click advances on a press then a release, Slide on a press then a move, Drag through
    /// triggerDrag, and MouseDown on a press alone. CodingEvent ignores pointer input and waits for
    /// the CodeEvent event.
    /// </summary>
    public enum OperateType
    {
        Click = 0,
        Slide = 1,
        Drag = 2,
        CodingEvent = 3,
        MouseDown = 4,
    }
}
