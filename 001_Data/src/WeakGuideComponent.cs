/*
 * Displays one step of a tutorial overlay and moves it forward when the player taps. origin_Start
 * reads a step id and loads that step's newbieBean and bean. It can also take a MapTile or a
 * screen point from an event. showRect then surrounds ImageRect with four near-transparent panels,
 * and adjustImgName animates the guide character and dialog bubble. Input arrives through a Button
 * listener (onClick) or a per-frame poll (OnTap). While the dialog animation runs, input only
 * finishes the tweens. After that, input either advances via showNextWeakGuide or hands the
 * chained step back to GuideCtr when the tap hits the expected control. guiderTextAniFinish is the
 * flag shared by the animation and both input paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Every child lookup uses a fixed path under PanelContent. FindChild returns null for a missing
/// path, so renaming a child in the prefab silently skips the branch that uses it.
/// </summary>
public class WeakGuideComponent : ComponentEx
{
    /// <summary>
    /// 引导条目背景
    /// </summary>
    public Transform ui_PanelContent;
    /// <summary>
    /// Supplies next and t_id. A positive next makes OnTap pass the tap through to the highlighted
    /// control, and t_id picks which control counts.
    /// </summary>
    public Data.Beans.t_newbieBean newbieBean;
    /// <summary>
    /// Step data loaded from newbieBean.steps: the guider sprite, the describe text, the fingermove
    /// flag and the t_id that showRect checks.
    /// </summary>
    public Data.Beans.t_newbie_stepBean bean;
    /// <summary>
    /// Set only when the start event carries a MapTile; showRect reads it to decide the 27-unit
    /// upward shifts.
    /// </summary>
    public MapTile tile;
    public int guideId;                          // 当前引导者的id

    /// <summary>
    /// Static, so the parent canvas of the first instance that reaches showRect supplies the canvas
    /// size for every later instance.
    /// </summary>
    private static Canvas canvas = null;

    public float GuiderDuration = 0.4f;//新手引导的引导hint入动画时间
    public float GuiderTextDuration = 0.3f;//新手引导的文本入动画时间
    /// <summary>
    /// Cleared when the dialog jump tween starts and set again when the text fade ends. Starting
    /// true means taps advance at once if no dialog image exists to animate.
    /// </summary>
    bool guiderTextAniFinish = true; //新手引导文本动画是否完成
    /// <summary>
    /// Added to the dialog's start position; a dialog at (0,-100,0) tweens to (0,89,0).
    /// </summary>
    public Vector3 JumpDistance = new Vector3(0,189,0); //新手引导文字跳到角色上面的距离

    public override void DoStart(GameObject go, params object[] param)
    {
        AutoSetGoProperty<WeakGuideComponent>(this, go, param);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Without an int first parameter no beans are loaded here, and the later steps read
        // whatever newbieBean and bean already hold.
        if (param != null && param.Length > 0 && param[0] is int)
        {
            this.guideId = (int)param[0];
            this.newbieBean = BeanFactory.getNewbieBean((int)param[0]);
            this.bean = BeanFactory.getNewbieStepBean(newbieBean.steps);

            // The event payload is either a MapTile, kept for showRect, or a Vector2 screen point.
            // RedisplayView runs before showRect, so the panels are built around the moved
            // ImageRect.
            if (param.Length > 1 && param[1] is BaseEvent)
            {
                BaseEvent e = (BaseEvent)param[1];
                if (e.Data != null && e.Data is MapTile)
                {
                    this.tile = (MapTile)e.Data;
                }
                if (e.Data != null && e.Data is Vector2)
                {
                    RedisplayView((Vector2)e.Data);
                }
            }
        }

        // The mask panels are laid out first; adjustImgName comes last because it starts the tween
        // that clears guiderTextAniFinish.
        showRect();

        // Removing all listeners before adding keeps onClick from being registered twice if
        // origin_Start runs again on the same panel.
        if (ui_PanelContent.GetComponent<Button>() != null)
        {
            //清除按钮监听
            ui_PanelContent.GetComponent<Button>().onClick.RemoveAllListeners();
            ui_PanelContent.GetComponent<Button>().onClick.AddListener(onClick);
        }
        else
        {
            // Without a Button, OnTap is handed to FramefuncManager, which receives its bool
            // result.
            FramefuncManager.Add(OnTap);
        }
        adjustImgName();
    }

    /// <summary>
    /// Two-stage click: while the intro animation runs, a click jumps the tweens to their end
    /// instead of advancing. The dialog move is completed first so that its completion callback can
    /// start the text fade and the character fade, which the next two calls then complete. The text
    /// fade's own callback sets guiderTextAniFinish back to true.
    /// </summary>
    public void onClick()
    {
        Transform textIsOpenTransform = this.gameObject.transform;
        if (guiderTextAniFinish == false)
        {
            Transform imgDialog = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog");

            if (imgDialog != null)
            {
                imgDialog.DOComplete();
            }

            Transform imgDialogText = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog/Text");

            if (imgDialogText != null )
            {
                imgDialogText.gameObject.getOrAddComponent<CanvasGroup>().DOComplete();
            }

            Transform imgMeizi = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi");

            if (imgMeizi != null)
            {
                imgMeizi.gameObject.getOrAddComponent<CanvasGroup>().DOComplete();
            }
        }
        else
        {
            showNextWeakGuide();
        }
    }

    /// <summary>
    /// Returns false when nothing was pressed this frame or when the press only finished the
    /// animations. Otherwise it returns true, including on the passthrough and last-step paths.
    /// </summary>
    public bool OnTap()
    {
        bool status = Input.anyKeyDown;
        Transform textIsOpenTransform = this.gameObject.transform;
        if (status)
        {
            if (guiderTextAniFinish == false)
            {
                Transform imgDialog = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog");

                if (imgDialog != null)
                {
                    imgDialog.DOComplete();
                }

                Transform imgDialogText = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog/Text");

                if (imgDialogText != null)
                {
                    imgDialogText.gameObject.getOrAddComponent<CanvasGroup>().DOComplete();
                }

                Transform imgMeizi = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi");

                if (imgMeizi != null)
                {
                    imgMeizi.gameObject.getOrAddComponent<CanvasGroup>().DOComplete();
                }
                status = false;
                return status;
            }
            else
            {
                // For a chained step the guide view is closed and the tap is passed on to the UI
                // underneath. Step ids 1024 and 1035 register the next-step listener wherever the
                // tap landed.
                if (newbieBean.next > 0)
                {
                    CommonCtr.Singleton.closeGuideView();

                    if (newbieBean.t_id == 1024 || newbieBean.t_id == 1035)
                    {
                        GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                        return status;
                    }

                    //生成鼠标按下位置射线
                    Vector3 pos = Input.mousePosition;
                    // Both map-manager calls happen before the raycast, whatever ends up being
                    // hit.
                    RegionMapManager.Singleton.cleanFollowObj();

                    RegionMapManager.Singleton.IsOnClick = true;

                    PointerEventData eventData = new PointerEventData(EventSystem.current);

                    eventData.position = pos;

                    List<RaycastResult> lists = new List<RaycastResult>();
                    // With no current event system the tap is still reported as true, but no
                    // listener is registered.
                    if (EventSystem.current == null)
                    {
                        return status;
                    }
                    EventSystem.current.RaycastAll(eventData, lists);

                    status = true;
                    // Results are scanned in RaycastAll order, and the first hit that matches the
                    // current step registers and returns. Step 1021 matches a Commerce menu item,
                    // so a tap on a Skill item during 1021 finds no match. With no match the loop
                    // ends and true is still returned.
                    foreach (RaycastResult result in lists)
                    {
                        if (result.gameObject.getComponentEx() is MainMenuItem)
                        {
                            MainMenuItem mainMenuItem = (MainMenuItem)result.gameObject.getComponentEx();
                            if (mainMenuItem != null)
                            {
                                if ((mainMenuItem.type == MainMenuEnum.Skill && (newbieBean.t_id == 1015 || newbieBean.t_id == 1017)) || (mainMenuItem.type == MainMenuEnum.Commerce && (newbieBean.t_id == 1021)))
                                {
                                    GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                    return status;
                                }
                            }
                        }

                        if (result.gameObject.name.Equals("DisplayButton"))
                        {
                            if (newbieBean.t_id == 1020 || newbieBean.t_id == 1023)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("BuildButton"))
                        {
                            if (newbieBean.t_id == 1025 || newbieBean.t_id == 1036)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("TroopInfoButton"))
                        {
                            if (newbieBean.t_id == 1026 || newbieBean.t_id == 1037)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("zhengbingBtn"))
                        {
                            if (newbieBean.t_id == 1027)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("ShengjiButton"))
                        {
                            if (newbieBean.t_id == 1030)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("Toggle"))
                        {
                            if (newbieBean.t_id == 1028)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }

                        if (result.gameObject.name.Equals("RecruitButton"))
                        {
                            if (newbieBean.t_id == 1033)
                            {
                                GuideCtr.Singleton.weakGuideAddLister(newbieBean);
                                return status;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when next is not positive, so from OnTap, showNextWeakGuide
                    // always takes its final-step branch.
                    showNextWeakGuide();
                }
            }
        }
        return status;
    }

    /// <summary>
    /// 点击执行下一个引导
    /// </summary>
    public void showNextWeakGuide()
    {
        // From onClick a chained step opens its next guide directly; the OnTap path instead waits
        // for the player to press the target control.
        if (newbieBean.next > 0)
        {
            GuideCtr.Singleton.createWeakGuide(newbieBean.next);
        }
        else
        {
            // Steps 1011 to 1014 each write their own PlayerPrefs key, with the user id appended
            // so every account keeps a separate entry.
            if (newbieBean.t_id == 1011)
            {
                //完成步骤
                LocalPlayerPrefs.SetString("WeakGuideYubeibing" + DataMgr.Singleton.user.userId.ToString(), string.Empty);
            }
            else if (newbieBean.t_id == 1012)
            {
                //完成返还技能
                LocalPlayerPrefs.SetString("WeakGuideDecomposeSkill" + DataMgr.Singleton.user.userId.ToString(), string.Empty);
            }
            else if (newbieBean.t_id == 1013)
            {
                //完成查看技能经验
                LocalPlayerPrefs.SetString("WeakGuideObtainSkillExp" + DataMgr.Singleton.user.userId.ToString(), string.Empty);
            }
            else if (newbieBean.t_id == 1014)
            {
                //技能研究完成
                LocalPlayerPrefs.SetString("WeakGuideYanjiuSkill" + DataMgr.Singleton.user.userId.ToString(), string.Empty);
            }



            // The view closes before step 1041 asks MainInterfaceCtr to open the branch-task
            // guide.
            CommonCtr.Singleton.closeGuideView();

            if (newbieBean.t_id == 1041)
            {
                MainInterfaceCtr.Singleton.showBranchTaskWeakGuide();
            }
        }
    }

    /// <summary>
    /// 重新显示界面
    /// </summary>
    /// <param name="vec2"></param>
    public void RedisplayView(Vector2 vec2)
    {
        // Places the highlight rect, arrow and circle on the screen point vec2 as seen by the tip
        // UI camera.
        Camera tipCamera = CommonCtr.Singleton.GetUICamera(UICameraEnum.Camera_TipUI);
        Transform textIsOpenTransform = this.gameObject.transform;
        Transform rectTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG/ImageRect");
        if (rectTransform != null)
        {
            rectTransform.setScreenPosition(vec2, tipCamera);
        }
        Transform arrowTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG/ImageArrow");
        if (arrowTransform != null)
        {
            arrowTransform.setScreenPosition(vec2, tipCamera);
            // The arrow moves 15 right, then down by half its height plus half the rect height,
            // then up 40. A 60-high arrow and 100-high rect give y0 - 30 - 50 + 40 = y0 - 40.
            arrowTransform.localPosition = new Vector3(arrowTransform.localPosition.x + 15, arrowTransform.localPosition.y - arrowTransform.GetComponent<RectTransform>().rect.height * 0.5f - rectTransform.GetComponent<RectTransform>().rect.height * 0.5f + 40, arrowTransform.localPosition.z);
        }
        Transform circleTransForm = textIsOpenTransform.FindChild("PanelContent/PanelBG/CircleRawImage");
        if (circleTransForm != null)
        {
            circleTransForm.setScreenPosition(vec2, tipCamera);
        }
    }

    /// <summary>
    /// Fills in the guide character sprite and dialog text, fixes their layout, and starts the
    /// intro animation that OnTap and onClick wait on.
    /// </summary>
    private void adjustImgName()
    {
        Transform textIsOpenTransform = this.gameObject.transform;
        if (textIsOpenTransform.FindChild("PanelContent/PanelMeizi") == null)
        {
            return;
        }

        //首先获取需要用到的图片和文本框
        Image meizi = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi").GetComponent<Image>();

        if (meizi != null)
        {
            Res.Singleton.SetImageSprite(meizi, bean.guider);
            meizi.SetNativeSize();

            // Ignoring parent groups and blocking no raycasts keeps the character from catching
            // taps meant for the panels or the highlighted control.
            meizi.gameObject.getOrAddComponent<CanvasGroup>().ignoreParentGroups = true;
            meizi.gameObject.getOrAddComponent<CanvasGroup>().blocksRaycasts = false;
            meizi.gameObject.getOrAddComponent<CanvasGroup>().interactable = false;
        }


        Transform imgAvatar = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi/Image");
        Transform imgAvatarText = null;

        if (imgAvatar != null)
        {
            imgAvatarText = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi/Image/Text");
        }

        Transform imgMeizi = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageMeizi");


        Transform imgDialog = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog");
        Transform imgDialogText = null;

        if (imgDialog != null)
        {
            imgDialogText = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog/Text");
            imgDialogText.GetComponent<Text>().text = bean.describe;
        }


        if (imgAvatar != null && imgMeizi != null)
        {
            imgAvatar.GetComponent<Image>().type = Image.Type.Simple;

            imgAvatar.GetComponent<Image>().SetNativeSize();

            imgAvatar.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            imgAvatar.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            // Pins the avatar to the top-left corner of ImageMeizi at a fixed offset, whatever
            // anchors the prefab had.
            imgAvatar.GetComponent<RectTransform>().anchoredPosition = new Vector2(213, -58);
            if (imgDialog != null)
            {
                imgDialog.rectTransform().sizeDelta = new Vector2(350, 145);
                // Mirrors the bubble and avatar to match the character: x scale above 0.5 keeps
                // them normal, below 0.5 flips them (x = -1), and exactly 0.5 leaves them
                // unchanged.
                if (imgMeizi.localScale.x > 0.5f)
                {
                    imgDialog.localScale = new Vector3(1, 1, 1);
                    imgAvatar.localScale = new Vector3(1, 1, 1);
                }
                else if (imgMeizi.localScale.x < 0.5f)
                {
                    imgDialog.localScale = new Vector3(-1, 1, 1);
                    imgAvatar.localScale = new Vector3(-1, 1, 1);
                } 
            }

            if (imgAvatarText != null && imgDialogText != null)
            {

                RectTransform rectTransform = imgAvatarText.GetComponent<RectTransform>();

                imgAvatarText.localScale = new Vector3(1, 1, 1);

                imgDialogText.localScale = new Vector3(1, 1, 1);

                // Stretches the avatar text to fill its parent with zero margins.
                rectTransform.anchorMin = new Vector2(0, 0);
                rectTransform.anchorMax = new Vector2(1, 1);
                rectTransform.sizeDelta = new Vector2(0, 0);
                rectTransform.anchoredPosition = new Vector2(0, 0);

                imgAvatarText.gameObject.getOrAddComponent<Outline>().effectColor = new Color(0x43 / 255f, 0x29 / 255f, 0x27 / 255f);
                imgAvatarText.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Wrap;
            }

            if (imgDialogText != null)
            {
                imgDialogText.rectTransform().localPosition = Vector2.zero;
                // Centres the dialog text at 320x115, which leaves 15 units on each side inside
                // the 350x145 bubble.
                imgDialogText.rectTransform().sizeDelta = new Vector2(320, 115);
            }
            
        }


        //气泡显示
        Image img = imgDialog.GetComponent<Image>();

        //箭头
        Transform imgArrow = textIsOpenTransform.FindChild("PanelContent/PanelBG/ImageArrow");
        // The arrow may sit directly under PanelBG or inside arrowGroup; the direct path is tried
        // first.
        if (imgArrow == null)
        {
            imgArrow = textIsOpenTransform.FindChild("PanelContent/PanelBG/arrowGroup/ImageArrow");
        }

        if (imgArrow != null)
        {
            Image imgArrowImage = imgArrow.GetComponent<Image>();

            imgArrowImage.SetNativeSize();
        }

        if (img != null)
        {
            guiderTextAniFinish = false;
            // The bubble jumps by JumpDistance over GuiderTextDuration with linear easing. Only
            // when the jump ends does the text fade in over 1 second, and the end of that fade
            // re-enables tap advancing.
            imgDialog.DOLocalMove(imgDialog.localPosition + JumpDistance, GuiderTextDuration).OnComplete(() =>
            {
                imgDialogText.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(() =>
                {
                    guiderTextAniFinish = true;
                });

                textIsOpenTransform.FindChild("PanelContent/PanelMeizi/ImageDialog/Image").gameObject.SetActive(true);

                if (meizi != null )
                {
                    meizi.transform.GetComponent<CanvasGroup>().DOFade(1, GuiderDuration);
                    Transform meiziRawImage = textIsOpenTransform.FindChild("PanelContent/PanelMeizi/MeiziRawImage");
                    if (meiziRawImage != null)
                    {
                        RawImage modelRawMeiziImage = meiziRawImage.FindChild("modelRawMeiziImage").GetComponent<RawImage>();
                        if (modelRawMeiziImage != null)
                        {
                            // Reuses the effect's render texture from the camera two levels above
                            // it when the effect already exists; otherwise addEffect builds it
                            // into this raw image.
                            GameObject efft = CommonCtr.Singleton.getEffect("jiaochenglihui");
                            if (efft == null)
                            {
                                CommonCtr.Singleton.addEffect("jiaochenglihui", modelRawMeiziImage);
                            }
                            else
                            {
                                modelRawMeiziImage.texture = efft.transform.parent.parent.GetComponent<Camera>().targetTexture;
                            }

                            meiziRawImage.gameObject.SetActive(true);
                        }
                    }
                }
            }).SetEase(Ease.Linear);
        }
    }


    //显示箭头引导
    //箭头引导-》页面上某个按钮的高亮引导
    //高亮引导-》文本引导
    //文本引导-》其他奖励物品引导
    private void showRect()
    {
        // Builds a click mask with a hole over ImageRect. Four panels of alpha 0.01 cover the area
        // above, below, left and right, and still take raycasts. ImageRect itself blocks none, so
        // only taps inside the hole reach the UI underneath.
        Transform textIsOpenTransform = this.gameObject.transform;
        Transform rectTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG/ImageRect");
        Transform bgTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG");
        if(bgTransform != null)
        {
            // Moves PanelBG to the first sibling so the character and dialog are drawn over the
            // mask.
            bgTransform.SetAsFirstSibling();
        }
        if (rectTransform == null)
        {
            return;
        }


        // For step 1023 on an own tile, when prestige reaches the value of anything-bean 225, the
        // hole moves 27 units up before the panels are measured.
        if (tile != null && tile.Belong == EnumMapTileBelongType.own && DataMgr.Singleton.user.prestige.value >= BeanFactory.getAnythingBean(225).value && bean.t_id == 1023)
        {
            rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y + 27, rectTransform.localPosition.z);
        }


        //获取UI的宽和高
        if (canvas == null)
        {
            canvas = textIsOpenTransform.GetComponentInParent<Canvas>();
        }
        float canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
        float canvasHeight = canvas.GetComponent<RectTransform>().rect.height;

        Image imgRect = rectTransform.GetComponent<Image>();

        //获取目标的属性
        Vector2 rectPivot = imgRect.rectTransform.pivot;
        Rect rect = new Rect
        {
            position = imgRect.rectTransform.anchoredPosition,
            width = imgRect.rectTransform.rect.width,
            height = imgRect.rectTransform.rect.height
        };

        Image image1 = textIsOpenTransform.FindChild("PanelContent/PanelBG/Image1").GetComponent<Image>();
        Image image2 = textIsOpenTransform.FindChild("PanelContent/PanelBG/Image2").GetComponent<Image>();
        Image image3 = textIsOpenTransform.FindChild("PanelContent/PanelBG/Image3").GetComponent<Image>();
        Image image4 = textIsOpenTransform.FindChild("PanelContent/PanelBG/Image4").GetComponent<Image>();

        image4.color = image3.color = image2.color = image1.color = new Color(0, 0, 0, 0.01f);

        // Each panel extends 5 units beyond the canvas edge, and the two wide panels are 10 wider
        // than the canvas.
        int currentWidth = 5;

        image1.rectTransform.anchorMin = new Vector2(0.5f, imgRect.rectTransform.anchorMin.y);
        image1.rectTransform.anchorMax = new Vector2(0.5f, imgRect.rectTransform.anchorMax.y);
        image1.rectTransform.pivot = imgRect.rectTransform.pivot;

        if (imgRect.rectTransform.anchorMin.y == 0.5f)
        {
            // Top panel height uses the rect's vertical anchor. With anchor 0.5, canvas height
            // 720, rect y 100 and height 80: 360 - 100 - 40 + 5 = 225. Anchor values other than 0,
            // 0.5 and 1 leave the prefab's size untouched.
            image1.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), canvasHeight * 0.5f - rect.y - rect.height * 0.5f + currentWidth);
        }
        else if (imgRect.rectTransform.anchorMin.y == 0)
        {
            image1.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), canvasHeight - rect.y - rect.height * 0.5f + currentWidth);
        }
        else if (imgRect.rectTransform.anchorMin.y == 1.0f)
        {
            image1.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), Math.Abs(rect.y) - rect.height * 0.5f + currentWidth);

        }

        // Sits just above the hole. In the example, with a centred pivot, y = 100 + 112.5 + 40 =
        // 252.5, so the panel spans 140 to 365.
        image1.rectTransform.anchoredPosition = new Vector2(0, rect.y + image1.rectTransform.sizeDelta.y * 0.5f + rect.height * 0.5f);
        image1.tag = "GuideUI";

        image2.rectTransform.anchorMin = new Vector2(0.5f, imgRect.rectTransform.anchorMin.y);
        image2.rectTransform.anchorMax = new Vector2(0.5f, imgRect.rectTransform.anchorMax.y);
        image2.rectTransform.pivot = imgRect.rectTransform.pivot;

        if (imgRect.rectTransform.anchorMin.y == 0.5f)
        {
            // Bottom panel for the same example: 360 + 100 - 40 + 5 = 425 high, centred at 100 -
            // 212.5 - 40 = -152.5, spanning -365 up to the rect's lower edge at 60.
            image2.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), canvasHeight * 0.5f + rect.y - rect.height * 0.5f + currentWidth);

        }
        else if (imgRect.rectTransform.anchorMin.y == 0)
        {
            image2.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), rect.y - rect.height * 0.5f + currentWidth);

        }
        else if (imgRect.rectTransform.anchorMin.y == 1.0f)
        {
            image2.rectTransform.sizeDelta = new Vector2(canvasWidth + (currentWidth * 2), canvasHeight + rect.y - rect.height * 0.5f + currentWidth);

        }



        image2.rectTransform.anchoredPosition = new Vector2(0, rect.y - image2.rectTransform.sizeDelta.y * 0.5f - rect.height * 0.5f);
        image2.tag = "GuideUI";


        // The side panels copy the rect's own anchors and height, so they fill only the band level
        // with the hole.
        image3.rectTransform.anchorMin = imgRect.rectTransform.anchorMin;
        image3.rectTransform.anchorMax = imgRect.rectTransform.anchorMax;
        image3.rectTransform.pivot = imgRect.rectTransform.pivot;

        if (imgRect.rectTransform.anchorMin.x == 0.5f)
        {
            // Left panel with anchor x 0.5, canvas width 1280, rect x 200 and width 120: 640 + 200
            // - 60 + 5 = 785 wide, centred at -252.5, spanning -645 to 140.
            image3.rectTransform.sizeDelta = new Vector2(canvasWidth * 0.5f + rect.x - rect.width * 0.5f + currentWidth, rect.height);
        }
        else if (imgRect.rectTransform.anchorMin.x == 0)
        {
            image3.rectTransform.sizeDelta = new Vector2(rect.x - rect.width * 0.5f + currentWidth, rect.height);

        }
        else if (imgRect.rectTransform.anchorMin.x == 1.0f)
        {
            image3.rectTransform.sizeDelta = new Vector2(canvasWidth + rect.x - rect.width * 0.5f + currentWidth, rect.height);

        }
        image3.rectTransform.anchoredPosition = new Vector2(rect.x - image3.rectTransform.sizeDelta.x * 0.5f - rect.width * 0.5f, rect.y);
        image3.tag = "GuideUI";

        image4.rectTransform.anchorMin = imgRect.rectTransform.anchorMin;
        image4.rectTransform.anchorMax = imgRect.rectTransform.anchorMax;
        image4.rectTransform.pivot = imgRect.rectTransform.pivot;

        if (imgRect.rectTransform.anchorMin.x == 0.5f)
        {
            // Right panel in the same example: 640 - 200 - 60 + 5 = 385 wide, centred at 452.5,
            // spanning 260 to 645.
            image4.rectTransform.sizeDelta = new Vector2(canvasWidth * 0.5f - rect.x - rect.width * 0.5f + currentWidth, rect.height);
        }
        else if (imgRect.rectTransform.anchorMin.x == 0)
        {
            image4.rectTransform.sizeDelta = new Vector2(canvasWidth - rect.x - rect.width * 0.5f + currentWidth, rect.height);
        }
        else if (imgRect.rectTransform.anchorMin.x == 1.0f)
        {
            image4.rectTransform.sizeDelta = new Vector2(Math.Abs(rect.x) - rect.width * 0.5f + currentWidth, rect.height);

        }
        image4.rectTransform.anchoredPosition = new Vector2(rect.x + image4.rectTransform.sizeDelta.x * 0.5f + rect.width * 0.5f, rect.y);
        image4.tag = "GuideUI";

        Transform arrowTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG/ImageArrow");
        Transform CircleTransform = textIsOpenTransform.FindChild("PanelContent/PanelBG/CircleRawImage");
        //增加感叹号粒子效果
        if (CircleTransform != null)
        {
            // Uses the same tile and prestige test as the rect shift, but for every step id, and
            // raises the arrow and circle by 27.
            if (tile != null && tile.Belong == EnumMapTileBelongType.own && DataMgr.Singleton.user.prestige.value >= BeanFactory.getAnythingBean(225).value)
            {
                if (arrowTransform != null)
                {
                    arrowTransform.localPosition = new Vector3(arrowTransform.localPosition.x, arrowTransform.localPosition.y + 27, arrowTransform.localPosition.z);
                }
                CircleTransform.localPosition = new Vector3(CircleTransform.localPosition.x, CircleTransform.localPosition.y + 27, CircleTransform.localPosition.z);
            }

            // Reuses the existing effect's render texture when there is one; otherwise the effect
            // is created into the circle image.
            GameObject gameObj = CommonCtr.Singleton.getEffect("yindaotishi");
            RawImage circleImage = CircleTransform.GetComponent<RawImage>();
            if (gameObj == null)
            {
                CommonCtr.Singleton.addEffect("yindaotishi", circleImage);
            }
            else
            {
                circleImage.texture = gameObj.transform.parent.parent.GetComponent<Camera>().targetTexture;
            }

        }

        // The effect stays hidden while GuideNoticeEx plays the arrow animation and is shown again
        // in its callback. A nonzero fingermove turns on its finger movement.
        if (arrowTransform != null && arrowTransform.GetComponent<GuideNoticeEx>() != null)
        {
            GameObject efft = CommonCtr.Singleton.getEffect("yindaotishi");

            if (efft != null)
            {
                efft.SetActive(false);
            }

            GuideNoticeEx guide = arrowTransform.GetComponent<GuideNoticeEx>();
            guide.starAni(bean.fingermove == 0? false: true, () =>
            {
                if (efft != null)
                {
                    efft.SetActive(true);
                }
            });
        }

        imgRect.tag = "GuideUI";
        imgRect.color = Color.white;
        // Lets taps through the hole to the highlighted control underneath.
        imgRect.gameObject.getOrAddComponent<CanvasGroup>().blocksRaycasts = false;
        imgRect.gameObject.getOrAddComponent<CanvasGroup>().interactable = false;

    }
}
