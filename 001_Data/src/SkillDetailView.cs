/*
 * Drives a skill detail popup: updateData binds a SkillModel and a SkillDetailHandle, then fills
 * the top, middle and bottom sections and the action buttons from that model. The text and buttons
 * shown depend on two values: the model type (config, skillPool or userHeroSkill) and the handle
 * (normal, decompose, unableDecompose or heroStudy). The show methods set the hero ids, pick a
 * handle and open the view as a second-level popup, so they must run after updateData has bound a
 * model. Global skill events redraw the view while it is active. The button callbacks send delete,
 * forget, upgrade, decompose or study requests through ReqCtr, or open other controllers.
 */
using System.Collections.Generic;
using Data;
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkillDetailView : ComponentEx
{
    public SkillDetailHandle handleType;
    public SkillModel skillModel;
    /// <summary>
    /// Hero whose skill would be decomposed; -1 means none, and any negative value makes
    /// showDecomposeSkill choose unableDecompose.
    /// </summary>
    public long decomposeHeroId = -1;
    public long studyHeroId; //学习的 英雄id
    public int studySkillPos;

    public Transform ui_top;

    public Image ui_skillImage;
    public Image ui_skillQualityImage;

    public Transform ui_studyPercentGroup;
    public Image ui_studyPercentImage;
    public Image ui_studyPreviewPercentImage;
    public Text ui_studyPercentNum;
    public Text ui_studyPercentTitle;

    public Text ui_numText;

    public Text ui_skillTypeTitle;
    public Text ui_skillTypeContent;
    public Text ui_targetTypeTitle;
    public Text ui_targetTypeContent;
    public Text ui_probabilityTitle;
    public Text ui_probabilityContent;
    public Text ui_qualityTitle;
    public Text ui_qualityContent;
    public Text ui_ArrangeTitle;
    public Text ui_ArrangeContent;

    public Text ui_studySoldierTitle;
    public UIScrollRectEx ui_studySoldierListView;
    public Transform ui_studySoldierView;

    public Transform ui_middle;

    public UIScrollRectEx ui_desScroll;
    public Text ui_skillDesTitle;
    public Text ui_skillDesContent;

    public Transform ui_down;

    public Transform ui_studyElementView;
    public Text ui_studyElementTitle;
    public Transform ui_normalElement;
    public Text ui_normalElementHeroText;
    public UIScrollRectEx ui_soldierTypeList;
    public Transform ui_soldierTypeListContent;
    public Text ui_normalElementPecentText;
    public Text ui_specialElementText;

    public Transform ui_heroStudyView;
    public Text ui_heroStudyTitle;
    public UIScrollRectEx ui_heroStudyList;
    public Transform ui_heroStudyListContent;

    public Transform ui_heroSkillUpdateView;
    public Text ui_skillExpTitle;
    public Text ui_skillExpContent;
    public Text ui_hintText;

    public Button ui_leftButton;
    public Button ui_rightButton;

    public Text ui_TipText;

    public GameObject go;

    /// <summary>
    /// Binds the UI fields from the given object, keeps it in go, hides it and writes the static
    /// titles once, so the view stays hidden until updateData activates it.
    /// </summary>
    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
        this.go = go;
        this.go.SetActive(false);
        displayLanguageContent();
    }

    public void displayLanguageContent()
    {
        ui_skillTypeTitle.text = BeanFactory.getLanguageContent(30066);
        ui_studySoldierTitle.text = BeanFactory.getLanguageContent(30067);
        ui_targetTypeTitle.text = BeanFactory.getLanguageContent(30069);
        ui_probabilityTitle.text = BeanFactory.getLanguageContent(30070);
        ui_qualityTitle.text = BeanFactory.getLanguageContent(30071);
        ui_ArrangeTitle.text = BeanFactory.getLanguageContent(30068);
        ui_skillDesTitle.text = BeanFactory.getLanguageContent(30072);
        ui_heroStudyTitle.text = BeanFactory.getLanguageContent(30073);
        // The exp title is cleared here; disDown only toggles its visibility for hero skills and
        // moves it under the upgrade button.
        ui_skillExpTitle.text = string.Empty;
        ui_studyElementTitle.text = BeanFactory.getLanguageContent(30075);
        ui_studyPercentTitle.text = BeanFactory.getLanguageContent(30077);
        ui_hintText.text = BeanFactory.getLanguageContent(30078);
        ui_TipText.text = BeanFactory.getLanguageContent(20310);
    }

    /// <summary>
    /// Removing first keeps each handler registered once, even though both resetData and updateData
    /// call this on every refresh. The same onSkillUpdate handler also listens to a second, numeric
    /// event id.
    /// </summary>
    public void addListenes()
    {
        removeListeners();
        GlobalED.addListener(EventId.onSkillDelete, onSkillDeleteEvent);
        GlobalED.addListener(EventId.onSkillUpdate, onSkillUpdate);
        GlobalED.addListener(101335, onSkillUpdate);
    }

    public void removeListeners()
    {
        GlobalED.removeListener(EventId.onSkillDelete, onSkillDeleteEvent);
        GlobalED.removeListener(EventId.onSkillUpdate, onSkillUpdate);
        GlobalED.removeListener(101335, onSkillUpdate);
    }

    /// <summary>
    /// resetData runs first and resets the handle to normal and the hero ids to -1; the handle
    /// passed in is stored afterwards. Callers that need a study or decompose hero must set it
    /// after this call, as the show methods do. With a null model the object is still activated,
    /// but no section is drawn.
    /// </summary>
    public void updateData(SkillModel skillModel, SkillDetailHandle handleType)
    {
        resetData();
        addListenes();

        this.handleType = handleType;
        this.skillModel = skillModel;
        gameObject.SetActive(true);
        if (this.skillModel != null)
        {
            disTop();
            disMiddle();
            disDown();
            disExtend();
        }
    }

    private void disTop()
    {
        disSkillImage();
        ui_skillTypeContent.text = skillModel.skillConfig.triggerTypeText;
        ui_targetTypeContent.text = skillModel.skillConfig.targetText;

        // If parsing fails, TryParse leaves chanceVal at 0, so a bad config value shows 0 rather
        // than throwing. A chance of "0.25" becomes 25 before GetNumberString formats it and "%"
        // is appended.
        float chanceVal;
        float.TryParse(skillModel.skillConfig.chance, out chanceVal);
        chanceVal *= 100;
        ui_probabilityContent.text = chanceVal.GetNumberString() + "%";
        ui_qualityContent.text = skillModel.skillConfig.quality.getSkillQualityColorName();
        // Appending string.Empty turns range into its text form, whatever numeric type it has.
        ui_ArrangeContent.text = skillModel.skillConfig.range + string.Empty;
        disStudySoldierList();
    }

    private void disSkillImage()
    {
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_skillImage, skillModel.skillPic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_skillQualityImage, skillModel.skillQualityPic);

        // Example: rate 40 shows "40%" with the fill at 0.6, so the dark overlay shrinks as
        // research advances. The preview fill is reset to 0 on each redraw, and the preview
        // rotation is scaled by the rate.
        if (skillModel.skillInfo != null && skillModel.skillInfo.rate < 100) //小于100的时候，在研究 进度中
        {
            ui_studyPercentGroup.gameObject.SetActive(true);
            var percent = skillModel.skillInfo.rate / 100f;
            ui_studyPercentNum.text = skillModel.skillInfo.rate + "%";
            ui_studyPercentImage.fillAmount = 1 - percent;
            ui_studyPreviewPercentImage.fillAmount = 0;
            ui_studyPreviewPercentImage.transform.setLocalRotationZ(57.29578f * skillModel.skillInfo.rate);
        }
        else
        {
            ui_studyPercentGroup.gameObject.SetActive(false);
        }

        switch (skillModel.modelType)
        {
            case SkillModelType.config:
                ui_numText.text = "Lv." + skillModel.skillConfig.level;
                break;
            // For pool skills, skillInfo and skillResearch are read without a null check, so a
            // pool model must carry both.
            case SkillModelType.skillPool:
                ui_studyPercentImage.gameObject.SetActive(true);
                ui_studyPercentNum.gameObject.SetActive(true);
                if (skillModel.skillInfo.rate < 100)
                {
                    // During research the remaining study slots are not known yet, so a dash is
                    // shown before the learn limit.
                    ui_numText.text = "<color=white>-</color>" + "/" + skillModel.skillResearch.learnLimit;
                }
                else
                {
                    // percent is the count of study slots still free. With learnLimit 5 and 2
                    // heroes it shows a white "3/5"; with 5 heroes it shows a red "0/5".
                    var percent = skillModel.skillResearch.learnLimit - skillModel.skillInfo.learnHeroIdList.Count;
                    if (percent == 0)
                    {
                        ui_numText.text = "<color=#FF0707>" + percent + "</color>" + "/" +
                                          skillModel.skillResearch.learnLimit;
                    }
                    else
                        ui_numText.text = "<color=white>" + percent + "</color>" + "/" +
                                          skillModel.skillResearch.learnLimit;
                }
                break;
            case SkillModelType.userHeroSkill:
                ui_studyPercentImage.gameObject.SetActive(false);
                ui_studyPercentNum.gameObject.SetActive(false);
                ui_numText.text = "Lv." + skillModel.skillConfig.level;
                break;
        }
    }

    private void setPreviewPercent(float percent)
    {
        ui_studyPreviewPercentImage.fillAmount = percent;
    }

    /// <summary>
    /// Reuses the fixed child slots under the view instead of creating items. With 4 slots and 2
    /// soldier types, slots 0 and 1 get icons and 2 and 3 are hidden. Types beyond the slot count
    /// are not shown.
    /// </summary>
    private void disStudySoldierList()
    {
        var childsCount = ui_studySoldierView.childCount;
        for (int i = 0; i < childsCount; i++)
        {
            var view = ui_studySoldierView.GetChild(i);
            if (i < skillModel.UseSoldierTypes.Count)
            {
                view.gameObject.SetActive(true);
                Image image = view.gameObject.getOrAddComponent<Image>();
                // If a soldier type has no icon bean, its slot stays visible with whatever sprite
                // it already had.
                var iconNameBean = BeanFactory.getIconNameBeanOfSoldierType(skillModel.UseSoldierTypes[i]);
                if (iconNameBean != null)
                {
                    SingletonTemplate<Res>.Singleton.SetImageSprite(image, iconNameBean.pic);
                }
            }
            else
            {
                view.gameObject.SetActive(false);
            }
        }
        reDisStudySoldierListView();
    }

    /// <summary>
    /// Rebuilds the list after children were toggled, restores the previous scroll offset, turns
    /// off vertical scrolling and sizes the viewport to the content, so every visible item shows
    /// without scrolling.
    /// </summary>
    private void reDisStudySoldierListView()
    {
        var listView = ui_studySoldierListView;
        var preOffset = listView.GetOffset();
        listView.ReListChildern();
        listView.Reposition();
        listView.GotoOffset(preOffset);
        listView.gameObject.getComponent<ScrollRect>().vertical = false;
        listView.GetComponent<RectTransform>().sizeDelta = listView.ContentView.GetComponent<RectTransform>().sizeDelta;
    }

    /// <summary>
    /// The text bounds are fitted to the effect text before the relayout, so the scroll content
    /// height matches the new description. The old offset is then restored.
    /// </summary>
    private void disMiddle()
    {
        ui_skillDesContent.text = skillModel.EffectText;
        ZUITools.FixTextBoundsToItsContent(ui_skillDesContent);
        var preOffset = ui_desScroll.GetOffset();
        ui_desScroll.ReListChildern();
        ui_desScroll.Reposition(true, true);
        ui_desScroll.GotoOffset(preOffset);
    }

    private void disDown()
    {
        // All three bottom panels are hidden first, and then at most one is shown. Config models
        // under the normal handle end with no bottom panel.
        ui_studyElementView.gameObject.SetActive(false);
        ui_heroStudyView.gameObject.SetActive(false);
        ui_heroSkillUpdateView.gameObject.SetActive(false);
        if (skillModel.modelType == SkillModelType.userHeroSkill)
        {
            ui_heroSkillUpdateView.gameObject.SetActive(true);
            var reachMaxLevel = skillModel.isReachMaxLevel;
            ui_skillExpTitle.gameObject.SetActive(!reachMaxLevel);
            ui_hintText.gameObject.SetActive(reachMaxLevel);
            if (!reachMaxLevel)
            {
                const float selfXPos = 200;
                Debug.LogError("test" + selfXPos);
                Color expColor;
                // The exp line reads "upgrade/owned", with the owned exp in red when it is below
                // the cost. For example, a cost of 300 with 120 owned shows "300/120" with the 120
                // in red.
                if (skillModel.skillConfig.upgrade > SingletonEx<DataMgr>.Singleton.user.skillExp)
                {
                    expColor = ColorEx.redNormal;
                    setButton(ui_rightButton, BeanFactory.getLanguageContent(10058),
                        onUpdateSkill, selfXPos, true);
                    showWeakGuide();
                }
                else
                {
                    expColor = ColorEx.yellowNormal;
                    setButton(ui_rightButton, BeanFactory.getLanguageContent(10058),
                        onUpdateSkill, selfXPos);
                    showWeakGuide();
                }
                ui_skillExpContent.text = skillModel.skillConfig.upgrade + "/" +
                                          SingletonEx<DataMgr>.Singleton.user.skillExp.ToString()
                                              .getColorTextWithColor(expColor);
            }
            else
            {
                ui_hintText.text = BeanFactory.getLanguageContent(30078);
                ui_leftButton.gameObject.SetActive(false);
                ui_rightButton.gameObject.SetActive(false);
            }
        }
        else if (skillModel.modelType == SkillModelType.skillPool && skillModel.skillInfo.rate >= 100)
        {
            ui_heroStudyView.gameObject.SetActive(true);
            if (skillModel.skillInfo.learnHeroIdList.Count > 0)
            {
                ui_heroStudyList.gameObject.SetActive(true);
                ui_heroStudyTitle.text = BeanFactory.getLanguageContent(30073);
                disHeroStudyList();
            }
            else
            {
                ui_heroStudyList.gameObject.SetActive(false);
                ui_heroStudyTitle.text = BeanFactory.getLanguageContent(30073) + "   " +
                                            BeanFactory.getLanguageContent(30079);
            }
        }
        else if (handleType != SkillDetailHandle.normal || skillModel.modelType != SkillModelType.config)
        {
            ui_studyElementView.gameObject.SetActive(true);
            disResearchSoliderTypeList();
            var stage = skillModel.skillResearch.sourceProgress;
            if (stage <= 0)
            {
                ui_specialElementText.text = string.Empty;
            }
            else
            {
                // With stage 10 and heroes A and B, the text becomes "A  +10%     B  +10%     ",
                // with a trailing gap kept after the last entry.
                var heroList = new List<t_herolistBean>();
                heroList = ToolsEx.getReseachHeroBySkillBaseId(skillModel.skillConfig.baseId);
                var str = string.Empty;
                for (int i = 0; i < heroList.Count; i++)
                {
                    var herolistBean = heroList[i];
                    str += herolistBean.name + "  +" + stage + "%" + "     ";
                }
                ui_specialElementText.text = str;
            }
        }
        // Runs last and rebuilds both buttons from the handle, so its layout overrides any button
        // set earlier in disDown.
        disHandleButton(handleType);
    }

    public void showWeakGuide()
    {
    }

    /// <summary>
    /// Fills the fixed name slots with the config names of learning heroes. Each id in
    /// learnHeroIdList must resolve through getHero, because hero.cId is read without a check.
    /// </summary>
    private void disHeroStudyList()
    {
        var childsCount = ui_heroStudyListContent.childCount;
        for (int i = 0; i < childsCount; i++)
        {
            var view = ui_heroStudyListContent.GetChild(i);
            if (i < skillModel.skillInfo.learnHeroIdList.Count)
            {
                view.gameObject.SetActive(true);
                var nameText = view.GetComponent<Text>();
                var hero = SingletonEx<DataMgr>.Singleton.getHero(skillModel.skillInfo.learnHeroIdList[i]);
                nameText.text = BeanFactory.getHerolistBean(hero.cId).name;
                nameText.FixWithContentText();
            }
            else
            {
                view.gameObject.SetActive(false);
            }
        }
        reDisHeroStudyListView();
    }

    public void reDisHeroStudyListView()
    {
        var listView = ui_heroStudyList;
        var preOffset = listView.GetOffset();
        listView.ReListChildern();
        listView.Reposition();
        listView.GotoOffset(preOffset);
        listView.gameObject.getComponent<ScrollRect>().vertical = false;
        listView.GetComponent<RectTransform>().sizeDelta = listView.ContentView.GetComponent<RectTransform>().sizeDelta;
    }

    /// <summary>
    /// The hero text is fitted to its content before the positions below are computed, because the
    /// soldier list and percent text are placed from its width.
    /// </summary>
    private void disResearchSoliderTypeList()
    {
        ui_normalElementHeroText.text = string.Format(BeanFactory.getLanguageContent(30080),
            skillModel.skillResearch.qualityLimit.getSkillOrHeroQualityName());
        ui_normalElementHeroText.FixWithContentText();

        var childsCount = ui_soldierTypeListContent.childCount;
        for (int i = 0; i < childsCount; i++)
        {
            var view = ui_soldierTypeListContent.GetChild(i);
            var childName = view.name;
            // Only the last character of each child name is parsed, so a child named "type3"
            // stands for soldier type 3. On a failed parse, TryParse leaves childPos at 0, so the
            // child then follows whether type 0 is in ResearchSoldierTypes.
            childName = childName.Substring(childName.Length - 1);
            int childPos = -1;
            if (!int.TryParse(childName, out childPos))
            {
                Debug.LogError("can not parse the childName");
            }
            if (skillModel.ResearchSoldierTypes.Contains(childPos))
            {
                view.gameObject.SetActive(true);
            }
            else
            {
                view.gameObject.SetActive(false);
            }
        }
        reDisSoldierTypeList();
        ui_normalElementPecentText.text = "+" + skillModel.skillResearch.progress + "%";

        // Places the list to the right of the hero text: x = text x + half the text width + half
        // the list width + 5. For example, text at 0 with width 100 and a list 60 wide gives 0 +
        // 50 + 30 + 5 = 85. The percent text is then placed after the list in the same way.
        ui_soldierTypeList.transform.setLocalX(
            ui_normalElementHeroText.transform.localPosition.x +
            ui_normalElementHeroText.GetComponent<RectTransform>().sizeDelta.x*0.5f +
            ui_soldierTypeList.GetComponent<RectTransform>().sizeDelta.x*0.5f + 5);
        ui_normalElementPecentText.transform.setLocalX(
            ui_soldierTypeList.transform.localPosition.x +
            ui_soldierTypeList.GetComponent<RectTransform>().sizeDelta.x*0.5f +
            ui_normalElementPecentText.GetComponent<RectTransform>().sizeDelta.x*0.5f + 5);
    }

    private void reDisSoldierTypeList()
    {
        var listView = ui_soldierTypeList;
        var preOffset = listView.GetOffset();
        listView.ReListChildern();
        listView.Reposition();
        listView.GotoOffset(preOffset);
        listView.gameObject.getComponent<ScrollRect>().vertical = false;
        listView.GetComponent<RectTransform>().sizeDelta = listView.ContentView.GetComponent<RectTransform>().sizeDelta;
    }

    private void disExtend()
    {
    }

    public static void showWithConfig(int skillBaseId)
    {
    }

    public static void showWithUserHero(Hero hero, int skillPos)
    {
    }

    public static void showWithSkillInfo(SkillInfo skillInfo)
    {
    }

    /// <summary>
    /// Reads skillModel.skillConfig.name for the title, so updateData must already have bound a
    /// model. Custom popup buttons are used because this view draws its own buttons.
    /// </summary>
    private void show(SkillDetailHandle handleType = SkillDetailHandle.normal)
    {
        this.handleType = handleType;
        disHandleButton(this.handleType);
        string title = skillModel.skillConfig.name;
        SingletonEx<CommonCtr>.Singleton.showSecondView(gameObject.transform, title).setType(PopupBtnType.Custom);
    }

    public void showNormalView()
    {
        show();
    }

    public void showHeroStudySkill(long studyHeroId, int skillPos)
    {
        setStudyHeroId(studyHeroId, skillPos);
        show(SkillDetailHandle.heroStudy);
    }

    /// <summary>
    /// The default -1 and any other negative id select unableDecompose, which shows only a tip.
    /// Otherwise the decompose button is offered.
    /// </summary>
    public void showDecomposeSkill(long decomposeHeroId = -1)
    {
        setDecomposeHeroId(decomposeHeroId);
        var handleType = SkillDetailHandle.decompose;
        if (decomposeHeroId < 0)
        {
            handleType = SkillDetailHandle.unableDecompose;
        }
        show(handleType);
    }

    public void setDecomposeHeroId(long decomposeHeroId)
    {
        this.decomposeHeroId = decomposeHeroId;
    }

    public void setStudyHeroId(long studyHeroId, int skillPos)
    {
        this.studyHeroId = studyHeroId;
        this.studySkillPos = skillPos;
    }

    #region Handle

    /// <summary>
    /// Each call hides both buttons and the tip before showing what this handle needs. A lone
    /// button sits at x 0; a pair sits at -200 and +200.
    /// </summary>
    public void disHandleButton(SkillDetailHandle handleType)
    {
        ui_leftButton.gameObject.SetActive(false);
        ui_rightButton.gameObject.SetActive(false);
        ui_TipText.gameObject.SetActive(false);
        const float upXPos = 200;
        switch (handleType)
        {
            case SkillDetailHandle.normal:
                switch (skillModel.modelType)
                {
                    case SkillModelType.config:
                        ui_TipText.text = BeanFactory.getLanguageContent(20310);
                        ui_TipText.gameObject.SetActive(true);
                        break;
                    case SkillModelType.skillPool:
                        if (skillModel.skillInfo.rate < 100)
                        {
                            setButton(ui_leftButton, BeanFactory.getLanguageContent(30082),
                                onDeleteSkill, -upXPos);
                            setButton(ui_rightButton, BeanFactory.getLanguageContent(30083),
                                onGoToSkillResearchView, upXPos);
                        }
                        else
                        {
                            setButton(ui_leftButton, BeanFactory.getLanguageContent(30082),
                                onDeleteSkill, 0);
                        }
                        break;
                    // enough is true when the owned skill exp covers the upgrade cost. When it is
                    // false, the upgrade button is greyed but still wired to onUpdateSkill, which
                    // then prompts for more exp.
                    case SkillModelType.userHeroSkill:
                        var enough = skillModel.skillConfig.upgrade <= SingletonEx<DataMgr>.Singleton.user.skillExp;
                        // Birth skills never get a forget button, only an upgrade button, and no
                        // button at all once at max level.
                        if (skillModel.isHeroBirthSkill)
                        {
                            if (!skillModel.isReachMaxLevel)
                            {
                                setButton(ui_rightButton, BeanFactory.getLanguageContent(10058),
                                    onUpdateSkill, 0, !enough);
                                showWeakGuide();
                            }
                        }
                        else
                        {
                            if (skillModel.isReachMaxLevel)
                            {
                                setButton(ui_leftButton, BeanFactory.getLanguageContent(30076),
                                    onForgetSkill, 0);
                            }
                            else
                            {
                                setButton(ui_leftButton, BeanFactory.getLanguageContent(30076),
                                    onForgetSkill,
                                    -upXPos);
                                setButton(ui_rightButton, BeanFactory.getLanguageContent(10058),
                                    onUpdateSkill, upXPos,
                                    !enough);
                                showWeakGuide();
                            }
                        }
                        // Keeps the exp label centred above the right button, whatever position
                        // that button ended up at.
                        ui_skillExpTitle.transform.setLocalX(ui_rightButton.transform.localPosition.x);
                        break;
                }
                break;
            case SkillDetailHandle.decompose:
                if (skillModel.isDecomposed())
                {
                    Debug.LogError("当前技能已经拆解过");
                }
                // After greying, the Button component is set enabled. A click on an already
                // decomposed skill still reaches onDecomposeSkill, which shows a notice instead of
                // sending a request.
                setButton(ui_leftButton, BeanFactory.getLanguageContent(30081),
                    onDecomposeSkill, 0, skillModel.isDecomposed());
                ui_leftButton.enabled = true;
                break;
            case SkillDetailHandle.unableDecompose:
                ui_TipText.text = BeanFactory.getLanguageContent(19801093);
                ui_TipText.gameObject.SetActive(true);
                break;
            case SkillDetailHandle.heroStudy:
                // Study is offered only while free slots remain. With learnLimit 3 and 3 learners,
                // the tip appears instead.
                if (skillModel.skillResearch.learnLimit > skillModel.skillInfo.learnHeroIdList.Count)
                {
                    setButton(ui_leftButton, BeanFactory.getLanguageContent(10183), onHeroStudySkill, 0);
                }
                else
                {
                    ui_TipText.text = BeanFactory.getLanguageContent(10182);
                    ui_TipText.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Old listeners are cleared before the new action is added, so reused buttons never fire a
    /// previous handler. The label is set only when a child named "Text" with a Text component
    /// exists.
    /// </summary>
    private void setButton(Button btn, string title, UnityAction action = null, float xPos = 0.01f, bool isGray = false)
    {
        btn.gameObject.setToGrayIncludeChilds(isGray);
        btn.gameObject.SetActive(true);
        btn.onClick.RemoveAllListeners();
        if (action != null)
            btn.onClick.AddListener(action);
        var textTransform = btn.transform.FindChild("Text");
        if (textTransform != null)
        {
            var text = textTransform.GetComponent<Text>();
            if (text != null)
            {
                text.text = title;
            }
        }
        // The default 0.01 means "leave the x position as it is", so a caller can pass 0 to centre
        // the button. Any other value, such as 200 or -200, moves it.
        if (xPos != 0.01f) //比较难确定的值，取最小
        {
            btn.transform.setLocalX(xPos);
        }
    }

    /// <summary>
    /// Acts only while the view is active and the deleted skill's cId equals this model's base id.
    /// It then closes every popup, not just this one.
    /// </summary>
    public void onSkillDeleteEvent(BaseEvent evt)
    {
        if (gameObject.activeSelf)
        {
            var skillInfo = evt.Data as SkillInfo;
            if (skillInfo.cId == skillModel.skillConfig.baseId)
            {
                SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
            }
        }
    }

    public void onSkillForgetEvent(BaseEvent evt)
    {
        if (gameObject.activeSelf)
        {
            var skillInfo = evt.Data as SkillInfo;
            if (skillInfo.cId == skillModel.skillConfig.baseId)
            {
                SingletonEx<CommonCtr>.Singleton.hidePopUpView();
            }
        }
    }

    /// <summary>
    /// A SkillInfo payload redraws the view only when its cId matches the base id. Any other
    /// payload is treated as a hero change, and the view refreshes when the model's hero uId is
    /// among the squad heroes. The current handle is passed back in, so the redraw keeps the same
    /// handle.
    /// </summary>
    public void onSkillUpdate(BaseEvent evt)
    {
        if (gameObject.activeSelf)
        {
            if (evt.Data is SkillInfo)
            {
                var skillInfo = evt.Data as SkillInfo;
                if (skillModel.skillConfig != null && skillInfo.cId == skillModel.skillConfig.baseId)
                {
                    skillModel.updateData();
                    updateData(skillModel, handleType);
                }
            }
            //hero升级，重排技能需要刷新数据
            else if (skillModel.hero != null)
            {
                var heroList = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad();
                for (int i = 0; i < heroList.Count; i++)
                {
                    if (heroList[i].heroSD.uId == skillModel.hero.uId)
                    {
                        skillModel.updateData();

                        if (skillModel.skillConfig != null)
                        {
                            updateData(skillModel, handleType);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When nobody has learned the skill, a two-button confirm dialog opens, and its confirm action
    /// is onOkDeleteSkill.
    /// </summary>
    public void onDeleteSkill()
    {
        Debug.LogError("onDeleteSkill");
        if (skillModel.skillInfo.learnHeroIdList.Count > 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(1037)); //"学习过技能的书不能丢弃"
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(10066),
                BeanFactory.getLanguageContent(19801166), PopupBtnType.DoubleBtn, null,
                onOkDeleteSkill, null, null);
        }
    }

    /// <summary>
    /// The delete request sends the config base id, and only the top popup is hidden afterwards.
    /// </summary>
    public void onOkDeleteSkill()
    {
        SingletonEx<ReqCtr>.Singleton.reqDeleteSkill(skillModel.skillConfig.baseId);
        SingletonEx<CommonCtr>.Singleton.hidePopUpView();
    }

    /// <summary>
    /// The checks run in order and each returns after a notice: the hero has a second or wake
    /// skill, the hero is protected, or the hero is in a troop. A null hero skips all three checks.
    /// A request or navigation follows only for ids above 0.
    /// </summary>
    public void onDecomposeSkill()
    {
        if (!skillModel.isDecomposed())
        {
            var hero = SingletonEx<DataMgr>.Singleton.getHero(decomposeHeroId);
            if (hero != null && (hero.secondSkillCId > 0
                || hero.wakeSkillCId > 0))
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(10188);
                Debug.LogError(BeanFactory.getLanguageContent(10188));
                return;
            }

            if (hero != null && hero.@protected)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30092);
                Debug.LogError(BeanFactory.getLanguageContent(30092));
                return;
            }

            if (hero != null && hero.troopId > 0)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30093);
                Debug.LogError(BeanFactory.getLanguageContent(30093));
                return;
            }

            if (decomposeHeroId > 0)
            {
                // If the decompose screen is already on top, the request is sent directly.
                // Otherwise the hero info and card views are popped and the decompose controller
                // opens for this hero.
                if (UIMgr.isTopScene<DecomposeSkillView>())
                {
                    SingletonEx<ReqCtr>.Singleton.reqDecomposeSkill(decomposeHeroId);
                    SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
                    return;
                }
                SingletonTemplate<UIMgr>.Singleton.PopView<HeroInfoView>(false);
                SingletonTemplate<UIMgr>.Singleton.PopView<HeroCardInterfaceView>(false);
                SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
                SingletonEx<DecomposeSkillCtr>.Singleton.show(decomposeHeroId);
            }
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(1036));
        }
    }

    public void onGoToSkillResearchView()
    {
        SingletonEx<YanJiuSkillCtr>.Singleton.show(skillModel.skillInfo);
    }

    /// <summary>
    /// The confirm dialog opens only when the hero info model reports isNormal. Otherwise the click
    /// does nothing.
    /// </summary>
    public void onForgetSkill()
    {
        if (SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(10066),
                BeanFactory.getLanguageContent(10374), PopupBtnType.DoubleBtn, null,
                onOkForgetSkill, null, null);
        }
    }

    /// <summary>
    /// Popups are closed before the remove request for the hero's skill slot goes out.
    /// </summary>
    public void onOkForgetSkill()
    {
        SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
        SingletonEx<ReqCtr>.Singleton.reqHandleHeroSkill(skillModel.hero.uId, skillModel.skillPos,
            DataHandleType.@remove);
    }

    /// <summary>
    /// When exp falls short, a prompt opens whose OK leads to the skill-exp screen through
    /// onSkillExpTipCallback. Otherwise the modify request is sent, but only when the hero info
    /// model isNormal.
    /// </summary>
    public void onUpdateSkill()
    {
        if (skillModel.skillConfig.upgrade > SingletonEx<DataMgr>.Singleton.user.skillExp)
        {
            SingletonEx<CommonCtr>.Singleton.showThirdView(BeanFactory.getLanguageContent(19801090),
                EnumPopupTitleType.sure)
                .setOk(null, onSkillExpTipCallback);
        }
        else if (SingletonEx<HeroInfoCtr>.Singleton.Model.isNormal)
        {
            SingletonEx<ReqCtr>.Singleton.reqHandleHeroSkill(skillModel.hero.uId, skillModel.skillPos,
                DataHandleType.modify);
        }
    }

    private void onSkillExpTipCallback()
    {
        SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
        SingletonEx<ObtainSkillExpCtr>.Singleton.show();
    }


    public void onClickHero()
    {
    }

    /// <summary>
    /// The popup and the current view are closed before the duplicate check, so a refused study
    /// still leaves both closed. The hero id must resolve to a hero.
    /// </summary>
    public void onHeroStudySkill()
    {
        SingletonEx<CommonCtr>.Singleton.hidePopUpView();
        SingletonTemplate<UIMgr>.Singleton.PopView();
        var hero = SingletonEx<DataMgr>.Singleton.getHero(studyHeroId);
        // Each skill cId is divided by 100 in integer division before the comparison. A cId of
        // 12303 gives 123, so any cId from 12300 to 12399 counts as base id 123.
        if (hero.fristSkillCId / 100 == skillModel.skillConfig.baseId
            || hero.secondSkillCId / 100 == skillModel.skillConfig.baseId
            || hero.wakeSkillCId / 100 == skillModel.skillConfig.baseId)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10234));
            return;
        }

        SingletonEx<ReqCtr>.Singleton.reqStudyHeroSkill(studyHeroId, studySkillPos, skillModel.skillConfig.baseId);
    }

    #endregion


    /// <summary>
    /// Re-registers the listeners and returns the hero ids, slot and handle to the values that mean
    /// "none" and "normal" before new data is bound.
    /// </summary>
    public void resetData()
    {
        addListenes();
        decomposeHeroId = -1;
        studyHeroId = -1;
        studySkillPos = -1;
        handleType = SkillDetailHandle.normal;
    }
}
