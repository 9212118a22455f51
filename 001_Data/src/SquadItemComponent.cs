/*
 * Drives one formation slot (back, middle or front) of the troop being configured. desplay fills
 * the embedded hero card, sets the position icon, and makes the slot both a drop target and a drag
 * source carrying "pos_heroUid". onDrop checks a dropped hero's identity, cost, carried troops and
 * draft status before ArmyConfigCtr.heroConfig sends the request. Slots on non-base tiles take no
 * drops or drags, and the front slot is locked once the army index reaches the city's forward
 * limit. ShowDaiBingNumAni plays a growing-number popup when recruits arrive for this slot's hero.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.UI;

public class SquadItemComponent : ComponentEx
{
    /// <summary>
    /// 队列位置背景
    /// </summary>
    public Image ui_positionBg;

    /// <summary>
    /// 队列位置文本
    /// </summary>
    public Text ui_TextPos;

    /// <summary>
    /// 空地下的背景
    /// </summary>
    public Transform ui_ImageBg;

    public Transform ui_heroObj;

    /// <summary>
    /// 拖拽处理
    /// </summary>
    public ZUIDrag drag;

    /// <summary>
    /// 空地下的倒计时文本
    /// </summary>
    public Text ui_daojishiText;
    public Transform squadPanel;

    /// <summary>
    /// 带兵数量
    /// </summary>
    public Text ui_DaibingNumAniTxt;
    public RawImage ui_KacaoRawImage;

    /// <summary>
    /// 上阵队列的位置，1后 2中 3前
    /// </summary>
    public int pos;

    /// <summary>
    /// 记录剩余时间
    /// </summary>
    private int remainTime;

    /// <summary>
    /// 定时器ID
    /// </summary>
    private long timerId;

    private HeroCardComponent component;

    /// <summary>
    /// The pending drop as "pos_heroUid". onDrop sets it and dropOneHero reads it, possibly later
    /// through the popup's OK button. It is cleared at the start of each drop.
    /// </summary>
    private string _dropHeroStr = string.Empty;

    /// <summary>
    /// 上阵英雄数据  null 列表中此位置为空地
    /// </summary>
    public c_HeroData squadData;

    /// <summary>
    /// Must run before desplay: it binds the UI fields and creates the embedded hero card.
    /// </summary>
    public void DoStart(Transform squadPanel)
    {
        AutoSetGoProperty(this, squadPanel.gameObject);
        this.squadPanel = squadPanel;
        component = new HeroCardComponent();
        component.DoStart(ui_heroObj.gameObject);

    }

    public void desplay(c_HeroData squad, int position, int troopId)
    {
        // The slot effect is shown only for filled slots, and is registered with CommonCtr once,
        // on first need.
        if (squad == null)
        {
            ui_KacaoRawImage.gameObject.SetActive(false);
        }
        else
        {
            if (SingletonEx<CommonCtr>.Singleton.getEffect("UIeffect_buduipeizhi") == null)
            {
                SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_buduipeizhi", ui_KacaoRawImage);
            }
            ui_KacaoRawImage.gameObject.SetActive(true);
        }
        squadData = squad;
        pos = position;
        remainTime = 0;
        // Positions 1, 2 and 3 map to back, middle and front icons; any other value leaves the
        // label and icon unchanged.
        if (position == 1)
        {
            ui_TextPos.text = "后";
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_positionBg, "chuzheng_weizhitubiao3");
        }
        else if (position == 2)
        {
            ui_TextPos.text = "中";
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_positionBg, "chuzheng_weizhitubiao2");
        }
        else if (position == 3)
        {
            ui_TextPos.text = "前";
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_positionBg, "chuzheng_weizhitubiao1");
        }

        // The label text is set but then hidden, so only the icon stays visible.
        ui_TextPos.gameObject.SetActive(false);


        component.desplay(squad, HeroCardComponent.HeroInfoType.normal);


        // getOrAddComponent reuses the same drop and drag components on every desplay call, and
        // the drop handler is reassigned each time.
        ZUIDrop uidrop = squadPanel.gameObject.getOrAddComponent<ZUIDrop>();
        uidrop.OnDropHandler = onDrop;
        drag = squadPanel.gameObject.getOrAddComponent<ZUIDrag>();
        if (squad != null)
        {
            drag.CustomData = position + "_" + squad.heroSD.uId;
            drag.draggingObjCall = getDragObj;
        }
        else
        {
            // An empty slot cannot be dragged.
            drag.enabled = false;
        }

        bool qianfengIsOpen = true;
        if (SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.FenJiDi || SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.ZhuJiDi)
        {
            // The front slot is locked when army uid is at least forward. Example: with forward 2,
            // armies 0 and 1 can fill the front and army 2 cannot.
            if (SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.army.uid > SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.cityId).forward - 1 && position == 3)
            {
                uidrop.enabled = false;
                squadPanel.gameObject.getOrAddComponent<ZUIDrop>().enabled = false;
                qianfengIsOpen = false;
            }
            else
            {
                uidrop.enabled = true;
                squadPanel.gameObject.getOrAddComponent<ZUIDrop>().enabled = true;
            }
            // The card's button follows the slot's drop state.
            ui_heroObj.gameObject.getOrAddComponent<Button>().enabled = uidrop.enabled;

        }
        else
        {
            // On non-base tiles the slot takes no drops or drags, and the front is reported open.
            uidrop.enabled = false;
            squadPanel.gameObject.getOrAddComponent<ZUIDrop>().enabled = false;
            qianfengIsOpen = true;
            drag.enabled = false;
        }

        component.qianfengIsOpen(qianfengIsOpen);

    }

    /// <summary>
    /// Reapplies drag state: only filled slots on base tiles can be dragged, and only while
    /// Model.isShowHeroList is true.
    /// </summary>
    public void setDragEnable()
    {
        if (drag != null)
        {
            if (squadData != null)
            {
                if (SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.FenJiDi || SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.ZhuJiDi)
                {
                    drag.enabled = SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList;
                }
                else
                {
                    drag.enabled = false;
                }
            }
            else
            {
                drag.enabled = false;
            }
        }
    }

    private void onDrop(object customData)
    {
        Debug.LogError("上阵成功onDrop     " + customData);
        _dropHeroStr = string.Empty;
        // customData is "pos_heroUid": a slot drag gives 1 to 3, a list card gives -1.
        string[] option = customData.ToString().split('_');

        if (option != null && option.Length == 2)
        {

            // Dropping the hero already in this slot does nothing.
            if (squadData != null && squadData.heroSD != null && squadData.heroSD.uId == long.Parse(option[1]))
            {
                return;
            }

            if (SingletonEx<ArmyConfigCtr>.Singleton.isMorethanCostLimit(Convert.ToInt64(option[1]),pos))
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10308), 2, true);
                return;
            }

            else
            {
                // Stored before the remaining checks so the confirm popup's OK path can send it
                // later.
                _dropHeroStr = pos + "_" + option[1];

                Message.Hero hero = DataMgr.Singleton.getHero(long.Parse(option[1]));
                if (hero == null)
                {
                    return;
                }

                // When the incoming hero has no troop and this slot's hero carries more troops
                // than getAnythingBean(59).value, a confirm popup appears; OK calls dropOneHero.
                if (hero.troopId <= 0 && squadData != null && squadData.heroSD != null && squadData.heroSD.military > BeanFactory.getAnythingBean(59).value)
                {

                    SingletonEx<CommonCtr>.Singleton.ShowThirdView("",BeanFactory.getLanguageContent(20312),PopupBtnType.DoubleBtn).setOk(null, dropOneHero).setTitle(EnumPopupTitleType.tip);
                    return;
                }
                else
                {
                    // A hero with draft status cannot be placed; a notice shows and nothing is
                    // sent.
                    foreach (HeroStatus status in hero.statusList)
                    {
                        if (status.heroStatus == (byte)HeroStatusType.draft)
                        {
                            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(1019), 2, true);
                            return;
                        }
                    }
                }
                dropOneHero();
            }
        }
    }

    void dropOneHero()
    {
        if (!string.IsNullOrEmpty(_dropHeroStr))
        {
            SingletonEx<ArmyConfigCtr>.Singleton.heroConfig(_dropHeroStr, true);
        }
    }

    /// <summary>
    /// The drag visual is a copy of the slot's hero card, with anchors and pivot centred.
    /// </summary>
    private GameObject getDragObj()
    {
        GameObject tempDrag = (GameObject)GameObject.Instantiate(ui_heroObj.gameObject);
        RectTransform temp = tempDrag.transform as RectTransform;
        temp.anchorMin = Vector2.one * 0.5f;
        temp.anchorMax = Vector2.one * 0.5f;
        temp.pivot = Vector2.one * 0.5f;

        return tempDrag;
    }


    /// <summary>
    /// For the first matching recruit entry with a positive count, copies the number text to show
    /// military plus count. Example: military 120 and count 30 show 150.
    /// </summary>
    public void ShowDaiBingNumAni(List<Message.RecruitSoldierInfo> list)
    {
        if (ui_DaibingNumAniTxt != null && list != null && squadData != null && squadData.heroSD != null)
        {
            long heroId = squadData.heroSD.uId;
            foreach (Message.RecruitSoldierInfo info in list)
            {
                if (info.heroId == heroId && info.count > 0)
                {
                    Vector3 oldPos = ui_DaibingNumAniTxt.transform.localPosition;
                    Text txt = GameObject.Instantiate(ui_DaibingNumAniTxt.gameObject).getComponent<Text>();
                    txt.text = (squadData.heroSD.military + info.count).ToString();
                    txt.gameObject.SetActive(true);
                    txt.transform.SetParent(ui_DaibingNumAniTxt.transform.parent);
                    txt.transform.localPosition = oldPos;
                    txt.transform.localScale = Vector3.one;
                    int fontsize = BeanFactory.getAnythingBean(59).numberFontSize;
                    // Grows the font from the getAnythingBean(59) size to the getAnythingBean(60)
                    // size over 0.3s with OutBack. After a 0.1s delay it shrinks back over 0.12s.
                    // The null checks stop updates once the copy is gone.
                    DOTween.To(() => fontsize, x => fontsize = x, BeanFactory.getAnythingBean(60).numberFontSize, 0.3f).SetEase(Ease.OutBack).OnUpdate(() =>
                    {
                        if (txt != null)
                        {
                            txt.fontSize = fontsize;
                        }
                    }).OnComplete(delegate()
                        {
                            DOTween.To(() => fontsize, x => fontsize = x, BeanFactory.getAnythingBean(59).numberFontSize, 0.12f).SetDelay(0.1f).OnUpdate(() =>
                            {
                                if (txt != null)
                                    txt.fontSize = fontsize;
                            }).OnComplete(() => { GameObject.DestroyImmediate(txt); });
                        });
                    // Only one popup is played per call, even if several entries match.
                    break;
                }
            }
        }
    }
}
