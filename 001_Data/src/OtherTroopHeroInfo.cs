/*
 * Fills a card that shows another player's troop owner. The sprite depends on whether that
 * player's union is the local user's union, and clicking the card opens a mail draft addressed to
 * that player's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Message;

public class OtherTroopHeroInfo : ComponentEx {
    private bool isFriend;
    public Button ui_QitaWanjiaItem;
    public MarchEvtModel evt;
    public Text ui_WanjiaTitlaText;
    public Text ui_WanJiaNameText;

    public bool IsFriend { get { return isFriend; } }

    /// <summary>
    /// Any earlier click listeners are removed first, so a reused card calls sendMailToPlayer only
    /// once per click.
    /// </summary>
    public void DoStart(GameObject go, MarchEvtModel evt) {
        AutoSetGoProperty(this, go);
        ui_QitaWanjiaItem = gameObject.GetComponent<Button>();
        ui_QitaWanjiaItem.onClick.RemoveAllListeners();
        ui_QitaWanjiaItem.onClick.AddListener(sendMailToPlayer);
        init(evt);
    }

    private void init(MarchEvtModel evt) {
        this.evt = evt;

        string resName = string.Empty;
        // A union id of 0 or less means no union, so such a player counts as not friendly.
        if (evt.evtSD.unionId > 0) {
            var unionId = evt.evtSD.unionId;
            // A player counts as a friend only when their union id equals the current user's union
            // id. The card sprite is chosen from that result.
            if (unionId.Equals(DataMgr.Singleton.user.myUnion.unionId)) {
                isFriend = true;
                resName = "chuzheng_mengyoukapai";
            }
            else {
                isFriend = false;
                resName = "chuzheng_direnkapai";
            }
        }
        else {
            isFriend = false;
            resName = "chuzheng_direnkapai";
        }

        Image image = gameObject.GetComponent<Image>();
        Res.Singleton.SetImageSprite(image, resName);
        ui_WanjiaTitlaText.text = BeanFactory.getLanguageContent(30001);
        ui_WanJiaNameText.text = evt.evtSD.userName;
    }

    public void sendMailToPlayer() {
        Debug.LogError("sendMailToPlayer");
        // The mail draft is addressed to the event's user name, with 0 and an empty string as its
        // other arguments.
        SendMailCtr.Singleton.openWriteMailView(evt.evtSD.userName, 0, string.Empty);
    }
}
