/*
 * Drives the draft panel. On load it binds itself to the controller, sets the labels and icons of
 * the resource rows, builds one cell for each of the three hero slots and shows the
 * reserve-strength toggle. In dispaly, functionGroup is reset to hold displayResourse, so each
 * time the group is fired (as onValueChange does after clearing selections) the used/owned totals
 * and low-stock shines are redrawn. The draft button checks queue limits, turns positive
 * selections into a recruit request and closes the panel. A first-time hint effect is drawn into a
 * temporary render texture, and whether it has been used is stored per user in local prefs.
 */
using Data.Beans;
using DG.Tweening;
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraftSoldierView : UIView
{
    public Transform ui_DraftSoldierView;

    public Button ui_CloseForPlane;
    public Button ui_ButtonClose;
    public Text ui_titleTxt;

    public Button ui_DraftBtn;
    public Text ui_DraftBtnTxt;
    public Text ui_requirreTxt;
    public Image ui_taigangIcon;
    public Image ui_H2Icon;
    public Image ui_waterIcon;
    public Text ui_taigangTxt;
    public Text ui_H2Txt;
    public Text ui_waterTxt;
    public Transform ui_useStarMoneyObj;
    public Image ui_cashIcon;
    public Text ui_cashTxt;
    public Text ui_TipTxt;
    public Toggle ui_Toggle;
    public Transform ui_Checkmark;
    public Text ui_toggleLabel;
    public Text ui_toggleTxt;
    public RawImage ui_modelRawYubeibingImage;

    public Transform ui_PanelSquadCell;
    public Transform ui_PanelSquadList;
    public Transform ui_PanelSquadContent;

    public Text ui_curSoldierTitile;
    public Text ui_draftNumTitle;

    /// <summary>
    /// Buff of the troop's city, read once on load. If it is null, both drafting and the reserve
    /// toggle are disabled.
    /// </summary>
    private Message.CityBuff curcityBuff;
    /// <summary>
    /// Reserve strength available in the model's city, refreshed on load and on every resource
    /// redraw.
    /// </summary>
    private int curRecruitNum = 0;

    private List<DraftSoldierCellCom> cellCompList;
    /// <summary>
    /// Temporary texture behind the hint effect. yubeibingTipAni obtains it and hideyubeibingTipAni
    /// hands it back.
    /// </summary>
    private RenderTexture texture;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Registering early lets the controller's hero-list handler find and redraw this panel.
        SingletonEx<DraftSoldierCtr>.Singleton.view = this;

        RootObject.SetActive(true);
        ui_DraftSoldierView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        // Replaces the group left by any earlier opening of the panel.
        SingletonEx<DraftSoldierCtr>.Singleton.functionGroup = new FunctionGroup();

        // isOn is set before the listener is added, so restoring the saved flag does not run
        // onValueChange.
        ui_Toggle.isOn = SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore;
        ui_Toggle.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(onValueChange));

        ui_Checkmark.gameObject.SetActive(false);

        Data.Beans.t_propBean titaniumBean = BeanFactory.getPropBean(1);
        Data.Beans.t_propBean CashBean = BeanFactory.getPropBean(5);
        Data.Beans.t_propBean H2Bean = BeanFactory.getPropBean(3);
        Data.Beans.t_propBean WaterBean = BeanFactory.getPropBean(4);

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_taigangIcon, BeanFactory.getIconNameBeanById(titaniumBean.icon).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_cashIcon, BeanFactory.getIconNameBeanById(CashBean.icon).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_H2Icon, BeanFactory.getIconNameBeanById(H2Bean.icon).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_waterIcon, BeanFactory.getIconNameBeanById(WaterBean.icon).pic);

        ui_taigangIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(titaniumBean.purpose);
        ui_cashIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(CashBean.purpose);
        ui_H2Icon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(H2Bean.purpose);
        ui_waterIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(WaterBean.purpose);

        ui_titleTxt.text = BeanFactory.getLanguageContent(20008);
        ui_DraftBtnTxt.text = BeanFactory.getLanguageContent(10002);
        ui_TipTxt.text = BeanFactory.getLanguageContent(20009);
        ui_curSoldierTitile.text = BeanFactory.getLanguageContent(20010);
        ui_draftNumTitle.text = BeanFactory.getLanguageContent(20011);
        ui_toggleLabel.text = BeanFactory.getLanguageContent(20012);
        ui_requirreTxt.text = BeanFactory.getLanguageContent(20316);

        // The buff and reserve count must be read before displayResourse and dispaly run, because
        // those calls use them to build the rows and cells.
        curcityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troop.cityId);
        curRecruitNum = SingletonEx<DataMgr>.Singleton.getCityRecruitNum(SingletonEx<DraftSoldierCtr>.Singleton.Model.city);
        this.cellCompList = new List<DraftSoldierCellCom>();
        displayResourse();
        dispaly();
        openWithAni();

        ui_modelRawYubeibingImage.gameObject.SetActive(false);
        // The reserve row shows placeholders when the buff allows at most 1. Above that, the hint
        // plays until the per-user prefs entry records a use.
        if (this.curcityBuff == null || this.curcityBuff.reserveLimit <= 1)
        {
            ui_toggleTxt.text = "--/--";
        }
        else
        {
            curRecruitNum = SingletonEx<DataMgr>.Singleton.getCityRecruitNum(SingletonEx<DraftSoldierCtr>.Singleton.Model.city);
            // The first visit writes isUsed 0 and shows the hint. A reserve draft in onChuZheng
            // writes isUsed 1, which stops the hint on later openings.
            if (!LocalPlayerPrefs.HasKey("Yubeibing" + SingletonEx<DataMgr>.Singleton.user.userId))
            {
                //新用户首次玩家域兵木属性开启
                isUnsedYubeibing tempIsunse = new isUnsedYubeibing();
                tempIsunse.isUsed = 0;
                string personJson = JsonUtility.ToJson(tempIsunse);
                LocalPlayerPrefs.SetString("Yubeibing" + SingletonEx<DataMgr>.Singleton.user.userId, personJson);
                yubeibingTipAni();
            }
            else
            {
                string personData = LocalPlayerPrefs.GetString("Yubeibing" + SingletonEx<DataMgr>.Singleton.user.userId, string.Empty);
                isUnsedYubeibing bean = JsonUtility.FromJson<isUnsedYubeibing>(personData);
                if (bean.isUsed == 0)
                {
                    yubeibingTipAni();
                }
            }
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        // Both close buttons go through Back. The draft button runs onChuZheng, which also calls
        // Back after a successful request.
        ui_CloseForPlane.onClick.AddListener(Back);
        ui_ButtonClose.onClick.AddListener(Back);
        ui_DraftBtn.onClick.AddListener(onChuZheng);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the hint effect and its texture together with the panel.
        hideyubeibingTipAni();
        this.cellCompList.Clear();
    }

    private void openWithAni()
    {
        // After the open animation, when the main guide is off, a weak guide is created unless the
        // user's WeakGuideYubeibing key exists. Event 2 is then dispatched with no data either
        // way.
        ToolsEx.showViewWithAni(ui_DraftSoldierView.gameObject, () =>
        {
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen == false)
            {
                if (!LocalPlayerPrefs.HasKey("WeakGuideYubeibing" + SingletonEx<DataMgr>.Singleton.user.userId.ToString()))
                {
                    SingletonEx<GuideCtr>.Singleton.createWeakGuide(1010);
                }
            }
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, null);
        });
    }

    public override void Back()
    {
        base.Back();
        // Pops the panel. If the guide is running, the secondary background is shown again in the
        // pop callback.
        SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
        {
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen == true)
            {
                SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
            }
        });
    }

    /// <summary>
    /// 出征
    /// </summary>
    private void onChuZheng()
    {
        // Without a buff, or with a zero draft queue, the draft button does nothing.
        if (this.curcityBuff == null || this.curcityBuff.draftQueue == 0)
        {
            return;
        }

        if (SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore == false)
        {
            // Without reserve use, a troop that is not already drafting needs a free queue slot.
            // For example, with 2 queues and 2 other troops drafting, the draft is refused with a
            // notice.
            List<int> useingDraftIds = SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(SingletonEx<DraftSoldierCtr>.Singleton.Model.city.uId);
            if (!useingDraftIds.Contains(SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId) && useingDraftIds.Count >= this.curcityBuff.draftQueue)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10101), 2);
                return;
            }
        }
        else
        {
            //新用户首次出征预备兵弹提示buff
            hideyubeibingTipAni();
            // Records the hint as used for this user so later openings skip it.
            isUnsedYubeibing tempIsunse = new isUnsedYubeibing();
            tempIsunse.isUsed = 1;
            string personJson = JsonUtility.ToJson(tempIsunse);
            LocalPlayerPrefs.SetString("Yubeibing" + SingletonEx<DataMgr>.Singleton.user.userId, personJson);
        }

        List<RecruitSoldierInfo> selectList = new List<RecruitSoldierInfo>();
        using (var enumerator = SingletonEx<DraftSoldierCtr>.Singleton.Model.selectNumList.Values.GetEnumerator())
        {
            SoldierNumDataStructure bean;
            while (enumerator.MoveNext())
            {
                bean = enumerator.Current;
                // Only slots with a hero and a positive count are sent; zeroed slots are skipped.
                if (bean.heroId > 0 && bean.curNum > 0)
                {
                    RecruitSoldierInfo temp = new RecruitSoldierInfo();
                    temp.heroId = bean.heroId;
                    temp.count = bean.curNum;
                    selectList.Add(temp);
                }
            }
        }

        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            SingletonEx<GuideCtr>.Singleton.displayMask(true);
        }

        if (selectList.Count > 0)
        {
            // The request type is 1 without reserve use and 2 with it.
            SingletonEx<DraftSoldierCtr>.Singleton.reqRecruitSoldier(SingletonEx<DraftSoldierCtr>.Singleton.Model.city.uId,
                SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId, selectList, SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore == false ? 1 : 2);
        }
        else
        {
            // With nothing selected, a notice is shown and the panel stays open.
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10103), 2);
            return;
        }
        if (SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore)
        {
            // Reserve drafts also play the army-config count animation for the sent selections
            // before the panel closes.
            SingletonEx<ArmyConfigCtr>.Singleton.ShowDaiBingNumAni(selectList);
        }
        Back();
    }

    public void onValueChange(bool isOn)
    {
        // Switching needs a buff whose reserveLimit is above 0. Otherwise, turning the toggle on
        // is undone by setting isOn false, which re-enters this method with false and shows the
        // notice.
        if (this.curcityBuff != null && this.curcityBuff.reserveLimit > 0 && curRecruitNum >= 0)
        {
            ui_Checkmark.gameObject.SetActive(true);
            SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore = ui_Toggle.isOn;
            // Any allowed change clears every selection and fires the group so the totals redraw.
            // It then refills each slider to its maximum under the new limits.
            SingletonEx<DraftSoldierCtr>.Singleton.Model.resetSelectData();
            SingletonEx<DraftSoldierCtr>.Singleton.functionGroup.eventHappen();
            setSliderToMaxWhenMuchRes();
            if (isOn)
            {
                SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, TransformExtension.screenPosition(ui_DraftBtn.transform, SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI));
                // Turning reserve use on also sends event 2 with the draft button's screen
                // position and hides the hint.
                hideyubeibingTipAni();
            }
        }
        else
        {
            if (isOn)
            {
                ui_Toggle.isOn = false;
            }
            else 
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801077), 2);
            }
        }
    }

    public void displayResourse()
    {
        string tempStr = BeanFactory.getLanguageContent(20025);
        DraftResourseDataStructure tempUsed = SingletonEx<DraftSoldierCtr>.Singleton.Model.getAllUsedResourse();
        // Each row fills language format 20025 with the used amount and "/owned". Float amounts
        // are truncated for display.
        ui_taigangTxt.text = string.Format(tempStr, (int)tempUsed.titanium, "/" + SingletonEx<DataMgr>.Singleton.user.steel);
        ui_cashTxt.text = string.Format(tempStr, tempUsed.cash, "/" + SingletonEx<DataMgr>.Singleton.user.Coin);
        ui_H2Txt.text = string.Format(tempStr, (int)tempUsed.H2, "/" + SingletonEx<DataMgr>.Singleton.user.H);
        ui_waterTxt.text = string.Format(tempStr, (int)tempUsed.water, "/" + SingletonEx<DataMgr>.Singleton.user.water);

        // One threshold, from config entry 259, serves titanium, H2, water and coin alike. A row
        // shines when owned minus used is at or below it.
        int titaniumNumWarn = BeanFactory.getAnythingBean(259).value;
        
        GuideNotice titaniumTxtShine = ui_taigangTxt.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine);
        GuideNotice titaniumIconShine = ui_taigangIcon.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine).setBlocksRaycasts(true);
        if (SingletonEx<DataMgr>.Singleton.user.steel - tempUsed.titanium <= titaniumNumWarn)
        {
            titaniumTxtShine.doPlay();
            titaniumIconShine.doPlay();
        }
        else
        {
            titaniumTxtShine.doPause();
            titaniumIconShine.doPause();
        }

        GuideNotice H2TxtShine = ui_H2Txt.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine);
        GuideNotice H2IconShine = ui_H2Icon.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine).setBlocksRaycasts(true);
        if (SingletonEx<DataMgr>.Singleton.user.H - tempUsed.H2 <= titaniumNumWarn)
        {
            H2TxtShine.doPlay();
            H2IconShine.doPlay();
        }
        else
        {
            H2TxtShine.doPause();
            H2IconShine.doPause();
        }

        GuideNotice waterTxtShine = ui_waterTxt.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine);
        GuideNotice waterIconShine = ui_waterIcon.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine).setBlocksRaycasts(true);
        if (SingletonEx<DataMgr>.Singleton.user.water - tempUsed.water <= titaniumNumWarn)
        {
            waterTxtShine.doPlay();
            waterIconShine.doPlay();
        }
        else
        {
            waterTxtShine.doPause();
            waterIconShine.doPause();
        }

        // Coin shines only outside a base, which matches when coin limits the draft.
        if (!SingletonEx<DraftSoldierCtr>.Singleton.Model.isInCity)
        {
            GuideNotice cashTxtShine = ui_cashTxt.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine);
            GuideNotice cashIconShine = ui_cashIcon.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine).setBlocksRaycasts(true);
            if (SingletonEx<DataMgr>.Singleton.user.Coin - tempUsed.cash <= titaniumNumWarn)
            {
                cashTxtShine.doPlay();
                cashIconShine.doPlay();
            }
            else
            {
                cashTxtShine.doPause();
                cashIconShine.doPause();
            }
        }

        // With reserve off, the row passes "0/" and the count as the two format arguments, so it
        // shows zero used.
        if (this.curcityBuff == null || this.curcityBuff.reserveLimit <= 1)
        {
            ui_toggleTxt.text = "--/--";
        }
        else
        {
            curRecruitNum = SingletonEx<DataMgr>.Singleton.getCityRecruitNum(SingletonEx<DraftSoldierCtr>.Singleton.Model.city);
            if (SingletonEx<DraftSoldierCtr>.Singleton.Model.isUseMore)
                ui_toggleTxt.text = string.Format(tempStr, tempUsed.num, "/" + curRecruitNum);
            else
                ui_toggleTxt.text = string.Format(tempStr, "0/", curRecruitNum);
        }
    }

    void yubeibingTipAni()
    {
        // The named effect is rendered into a 256×256 temporary texture shown through the raw
        // image.
        texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        texture.name = "YubeiBingTipRender";
        ui_modelRawYubeibingImage.texture = texture;
        SingletonEx<CommonCtr>.Singleton.addEffect("yubeibingtishi", ui_modelRawYubeibingImage);
        ui_modelRawYubeibingImage.gameObject.SetActive(true);
    }

    void hideyubeibingTipAni()
    {
        // The effect is removed and the texture released only when the image has a texture. The
        // image is hidden in either case.
        if (ui_modelRawYubeibingImage.texture != null)
        {
            SingletonEx<CommonCtr>.Singleton.removeEffect("yubeibingtishi");
            RenderTexture.ReleaseTemporary(texture);
            texture.Release();
        }
        ui_modelRawYubeibingImage.gameObject.SetActive(false);
    }

    public void dispaly(BaseEvent evt = null)
    {
        // Cells are rebuilt only when a troop is bound. With a null troopItem the panel keeps its
        // current contents.
        if (SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem != null)
        {
            ui_useStarMoneyObj.gameObject.SetActive(!SingletonEx<DraftSoldierCtr>.Singleton.Model.isInCity);

            // DestroyImmediate detaches the child at once, so --i keeps the index at 0 until every
            // child is gone.
            for (int i = 0; i < ui_PanelSquadContent.childCount; ++i)
            {
                UnityEngine.Object.DestroyImmediate(ui_PanelSquadContent.GetChild(i).gameObject);
                --i;
            }

            // The group is emptied and displayResourse re-registered before the new cells are
            // made.
            SingletonEx<DraftSoldierCtr>.Singleton.functionGroup.removeAll();
            SingletonEx<DraftSoldierCtr>.Singleton.functionGroup.addFun(3, this.displayResourse);

            cellCompList.Clear();
            // Cells are made for slot 2 down to slot 0, each bound to hero i + 1 of the troop.
            // Because each cell is appended, slot 0 ends up last in the content.
            for (int i = 2; i >= 0; --i)
            {
                GameObject go = GameObject.Instantiate<GameObject>(ui_PanelSquadCell.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_PanelSquadContent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                DraftSoldierCellCom com = new DraftSoldierCellCom();
                if (i == 0)
                {
                    com.DoStart(go, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.getHero(1), i, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId);
                }
                else if (i == 1)
                {
                    com.DoStart(go, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.getHero(2), i, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId);
                }
                else if (i == 2)
                {
                    com.DoStart(go, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.getHero(3), i, SingletonEx<DraftSoldierCtr>.Singleton.Model.troopItem.troopId);
                }
                cellCompList.add(com);
            }
            // Sliders are filled only after all three cells exist, and then the template cell is
            // hidden.
            setSliderToMaxWhenMuchRes();
            ui_PanelSquadCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 兵营状态下，最大数量拉满
    /// </summary>
    public void setSliderToMaxWhenMuchRes()
    {
        // Pushes every cell's slider to its maximum. A null list is skipped.
        if (cellCompList != null)
        {
            using (var enumerator = cellCompList.GetEnumerator())
            {
                DraftSoldierCellCom tempObj;
                while (enumerator.MoveNext())
                {
                    tempObj = enumerator.Current;
                    tempObj.setSliderToMaxVal();
                }
            }
        }
    }
}
