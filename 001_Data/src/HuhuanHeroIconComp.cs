/*
 * Drives one draggable hero card in the swap screen and handles heroes dropped on it. displayView
 * decides the card's look, and whether it can be dragged or receive drops, from the hero data, the
 * troop's tile type and status, and the city's limits. A draggable card carries "position_heroUid"
 * as drag data; when another card is dropped here, onDrop parses that string, rejects blocked
 * swaps with a notice, checks cost and asks ArmyConfigCtr to swap into this card's position.
 * DoStart must run first, since it stores the GameObject and registers the drop handler, while
 * refreshView only replaces the data and redraws.
 */
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class HuhuanHeroIconComp : ComponentEx
{
    /// <summary>
    /// The card's own GameObject; displayView, getDragObj and the drop setup all read its ZUIDrag,
    /// ZUIDrop and Image components.
    /// </summary>
    GameObject curGo;

    public Text ui_NoHero;

    public Transform ui_HeroPanel;

    public Transform ui_HeroPanelRoot;

    public Image ui_SoldierType;

    public Image ui_XingjiIcon;

    public Text ui_SoldierLvText;

    public Text ui_NameText;

    public Text ui_LvText;

    public Text ui_JinjieText;

    c_HeroData curHeroSquadData;

    /// <summary>
    /// The 1-based hero position in the troop, set only in DoStart; it is used in the drag data and
    /// in the swap request.
    /// </summary>
    int pos;

    int curArmyId;

    int curCityId;

    /// <summary>
    /// The 1-based row index, compared with the city's forward value to lock the third position.
    /// </summary>
    int troopIndex;

    TroopItem curTroopItem;

    public HuhuanHeroIconComp()
    {
        
    }

    public void DoStart(GameObject go, int heroIndex,c_HeroData heroSquadData,int armyId,int cityId, int curTroopIndex, TroopItem troopItem)
    {
        this.AutoSetGoProperty(this, go);
        curGo = go;
        pos = heroIndex;
        curHeroSquadData = heroSquadData;
        curTroopItem = troopItem;
        curArmyId = armyId;
        curCityId = cityId;
        troopIndex = curTroopIndex;
        displayView(curHeroSquadData);
        ZUIDrop dropGo = curGo.GetComponent<ZUIDrop>();
        // The drop handler is registered only here; refreshView does not register it again.
        dropGo.OnDropHandler = onDrop;
    }

    private void displayView(c_HeroData heroSquadData)
    {
         ZUIDrag zUIDrag = curGo.GetComponent<ZUIDrag>();
        // Drops are re-enabled on every render, so a slot locked by an earlier render accepts
        // drops again once the lock condition no longer holds.
        curGo.GetComponent<ZUIDrop>().enabled = true;
        if (heroSquadData == null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), "chuzheng_kongkapai");
            
            // The third position stays locked while the row index exceeds the forward value of the
            // city of the view's current troop; e.g. forward 2 locks position 3 in rows 3 and up,
            // and such a slot refuses drops.
            if (troopIndex > SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.cityId).forward && pos == 3)
            {
                ui_NoHero.text = BeanFactory.getLanguageContent(10023) + "\n" + BeanFactory.getLanguageContent(20007) + troopIndex + BeanFactory.getLanguageContent(20006);
                curGo.GetComponent<ZUIDrop>().enabled = false;
            }
            else
            {
                ui_NoHero.text = BeanFactory.getLanguageContent(10010);
            }
            
            ui_NoHero.gameObject.SetActive(true);
            ui_HeroPanelRoot.gameObject.SetActive(false);
            // Empty cards can never be dragged, though unlocked ones still accept drops.
            zUIDrag.enabled = false;
        }
        else
        {
            // Awake heroes get the alternate card frame.
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), !heroSquadData.isAwake ? "chuzheng_kongkapai" : "chuzheng_kongkapaijuexing");
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierType, heroSquadData.soldierPic);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_XingjiIcon, heroSquadData.qualityPic);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroPanel.GetComponent<Image>(), heroSquadData.heroConfig.cardPic);
            ui_NameText.text = heroSquadData.heroConfig.name;
            ui_LvText.text = "Lv. " + heroSquadData.Level;
            ui_SoldierLvText.text = heroSquadData.attackDistance + "";

            ui_JinjieText.gameObject.SetActive(true);
            // Advancement shows as "+n" only when it is positive, e.g. 2 shows "+2" and 0 shows
            // nothing.
            ui_JinjieText.text = heroSquadData.heroSD.advancedCount <= 0 ? string.Empty : "+" + heroSquadData.heroSD.advancedCount;
            ui_NoHero.gameObject.SetActive(false);
            ui_HeroPanelRoot.gameObject.SetActive(true);
           
            // Dragging is possible only for troops on these two tile types with a troop present;
            // every other path grays the card's children, keeps the root itself ungrayed and
            // disables drag.
            if (curTroopItem.type == TileTypeEnum.ZhuJiDi || curTroopItem.type == TileTypeEnum.FenJiDi)
            {
                if (curTroopItem.troop != null)
                {
                    HeroStatusType status = curTroopItem.getStatus(TroopStatusDisplayType.birthplace);
                    if (status == HeroStatusType.wait || status == HeroStatusType.tired || status == HeroStatusType.hurt)
                    {//be in the born city and troop waiting tired or hurt
                        curGo.setToGrayIncludeChilds<Image>(false);
                        curGo.setTextToGrayIncludeChilds(false);
                        zUIDrag.enabled = true;
                        // The drag payload joins the position and the hero uid with '_', e.g.
                        // "2_10045", which onDrop splits back apart.
                        zUIDrag.CustomData = pos + "_" + heroSquadData.heroSD.uId;
                        zUIDrag.draggingObjCall = getDragObj;
                    }
                    else if (status == HeroStatusType.draft)
                    {//be in the born city and troop is draft
                        // While the troop is in draft status, a hero whose own status is draft is
                        // locked, and the other heroes stay draggable.
                        if (heroSquadData.heroStatus == HeroStatusType.draft)
                        {
                            curGo.setToGrayIncludeChilds<Image>(true);
                            curGo.setTextToGrayIncludeChilds(true);
                            curGo.setToGray(false);
                            zUIDrag.enabled = false;
                        }
                        else
                        {
                            curGo.setToGrayIncludeChilds<Image>(false);
                            curGo.setTextToGrayIncludeChilds(false);
                            zUIDrag.enabled = true;
                            zUIDrag.CustomData = pos + "_" + heroSquadData.heroSD.uId;
                            zUIDrag.draggingObjCall = getDragObj;
                        }
                    }
                    else
                    {
                        curGo.setToGrayIncludeChilds<Image>(true);
                        curGo.setTextToGrayIncludeChilds(true);
                        curGo.setToGray(false);
                        zUIDrag.enabled = false;
                    }
                }
                else
                {
                    curGo.setToGrayIncludeChilds<Image>(true);
                    curGo.setTextToGrayIncludeChilds(true);
                    curGo.setToGray(false);
                    zUIDrag.enabled = false;
                }
            }
            else
            {
                curGo.setToGrayIncludeChilds<Image>(true);
                curGo.setTextToGrayIncludeChilds(true);
                curGo.setToGray(false);
                zUIDrag.enabled = false;
            }
        }
    }

    //拖住后排英雄，英雄icon会自动更新
    public void refreshView(c_HeroData heroSquadData, int armyId, int cityId, TroopItem troopInfo)
    {
        curHeroSquadData = heroSquadData;
        curArmyId = armyId;
        curCityId = cityId;
        curTroopItem = troopInfo;
        displayView(curHeroSquadData);
    }

    private GameObject getDragObj()
    {
        // The drag visual is a copy of the card; centering its anchors and pivot makes its
        // position refer to its middle.
        GameObject dragObj = GameObject.Instantiate(curGo) as GameObject;
        RectTransform dragRect = dragObj.transform as RectTransform;
        dragRect.anchorMin =  Vector2.one*0.5f;
        dragRect.anchorMax = Vector2.one * 0.5f;
        dragRect.pivot = Vector2.one * 0.5f;
        return dragObj;
    }

    private void onDrop(object customData)
    {
        Debug.LogError("互换成功onDrop     "+customData);
        // customData is the drag payload built in displayView, e.g. "1_10045" yields position "1"
        // and uid "10045"; only the uid part is used below.
        string[] dragResult = customData.ToString().split('_');
        c_HeroData  curTroopHeroData = curHeroSquadData;
        if (dragResult == null) return;
        if (dragResult.Length != 2) return; 
        if (curHeroSquadData != null && curHeroSquadData.heroSD != null)
        {
            // Dropping a hero onto its own card does nothing.
            if (curHeroSquadData.heroSD.uId == long.Parse(dragResult[1])) return;
        }
        if (curTroopItem.type == TileTypeEnum.ZhuJiDi || curTroopItem.type == TileTypeEnum.FenJiDi)
        {
            if (curTroopItem.troop != null)
            {
                HeroStatusType status = curTroopItem.getStatus(TroopStatusDisplayType.birthplace);
                // With a hero already in this slot of a draft troop, the controller's
                // curHeroIsDraft check on the incoming uid can block the swap; an empty slot of a
                // draft troop skips this check and falls through, since draft is excluded from the
                // next test.
                if (curTroopHeroData != null && status == HeroStatusType.draft)
                {//be in the born city and troop is draft
                    if (SingletonEx<ArmyConfigCtr>.Singleton.curHeroIsDraft(Convert.ToInt64(dragResult[1]), curTroopItem, pos))
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10179), 2f, true);
                        return;
                    }
                }
                else if (status != HeroStatusType.draft && status != HeroStatusType.wait && status != HeroStatusType.hurt && status != HeroStatusType.tired)
                {//troop is busy and cannot swap heroes
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10180), 2f, true);
                    return;
                }
            }
        }

        // Reaching this point means the troop is not on one of the two tile types, has no troop,
        // or is in a swappable status; cost is the last gate, after which the request sends this
        // card's position with the dropped uid, e.g. "3_10045".
        if (SingletonEx<ArmyConfigCtr>.Singleton.isMorethanCost(Convert.ToInt64(dragResult[1]), curTroopItem, pos))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10308), 2f, true);
        }
        else
        {
            SingletonEx<ArmyConfigCtr>.Singleton.buduiHuhuan(pos + "_" + dragResult[1], true, curArmyId, curCityId);
        }
    }
}
