/*
 * UI cells for lists and panels: rank rows, chat lines, the main-screen chat tips, resource and
 * territory panels, gift and prop items, and troop details. Most cells take their data through
 * origin_Start's param array and silently do nothing when the first entry is missing or of the
 * wrong type. Lists inside a cell are built with ViewList.fill, which hands each row's index,
 * button and text to a callback. Buttons are cleared with RemoveAllListeners before rebinding, so
 * a cell that starts again gets a single handler.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜一行的数据: 个人排行或联盟排行, 是否为自己
/// </summary>
public class RanKCellDataModel
{
    public PlayerInfoInRank playerInfo;
    public UnionInfoInRank unionInfo;
    public bool isSelf;

    public RanKCellDataModel(PlayerInfoInRank playerInfo, UnionInfoInRank unionInfo = null, bool isSelf = false)
    {
        this.playerInfo = playerInfo;
        this.unionInfo = unionInfo;
        this.isSelf = isSelf;
    }
}

/// <summary>
/// 排行榜一行: 名次, 名字, 星球
/// </summary>
public class RankComp : ComponentEx
{
    public Text ui_RankNumText;
    public Text ui_NameText;
    public Text ui_StarText;
    public Image ui_SelfImage;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param == null || param.Length == 0 || !(param[0] is RanKCellDataModel))
        {
            return;
        }
        RanKCellDataModel data = (RanKCellDataModel)param[0];
        // Player data is preferred over union data; when neither is set, rank and star are 0.
        int rank = data.playerInfo != null ? data.playerInfo.rank : (data.unionInfo != null ? data.unionInfo.rank : 0);
        int starId = data.playerInfo != null ? data.playerInfo.starId : (data.unionInfo != null ? data.unionInfo.starId : 0);
        // A rank of 0 or below shows "--", and a star id of 0 or below leaves the star name empty.
        ui_RankNumText.text = rank > 0 ? rank.ToString() : "--";
        ui_NameText.text = data.playerInfo != null ? data.playerInfo.userName : (data.unionInfo != null ? data.unionInfo.unionName : string.Empty);
        ui_StarText.text = starId > 0 ? BeanFactory.getStarDesBean(starId).name : string.Empty;
        if (ui_SelfImage != null)
        {
            ui_SelfImage.gameObject.SetActive(data.isSelf);
        }
    }
}

/// <summary>
/// 排行榜说明: 按当前页签显示个人或联盟排行的说明
/// </summary>
public class RankInfoComp : ComponentEx
{
    public Text ui_InfoText;

    public void displayView(int tabIndex)
    {
        // The tab index is added to a base language id, so tab 0 reads entry 30006 and tab 1 reads
        // 30007.
        ui_InfoText.text = BeanFactory.getLanguageContent(30006 + tabIndex);
    }
}

/// <summary>
/// 聊天列表的一条: 发言人, 内容
/// </summary>
public class ChatCellComponet : ComponentEx
{
    public Text ui_NameText;
    public Text ui_WordTxt;
    public Text ui_TimeText;
    public Button ui_VoicePlayBtn;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param == null || param.Length == 0 || !(param[0] is ChatItemData))
        {
            return;
        }
        ChatItemData item = (ChatItemData)param[0];
        // A union name becomes a bracketed prefix: union "A" and user "B" show as "[A]B".
        ui_NameText.text = string.IsNullOrEmpty(item.unionName) ? item.userName : "[" + item.unionName + "]" + item.userName;
        ui_WordTxt.text = item.wordDate != null ? item.wordDate.getServerToClientStr() : string.Empty;
        // A voice message needs both the VOICE type and voice data; only then is the play button
        // shown.
        bool isVoice = item.type == ChatContetnType.VOICE && item.voiceData != null;
        ui_VoicePlayBtn.gameObject.SetActive(isVoice);
        if (isVoice)
        {
            // For voice, the word text is replaced by the length in seconds followed by two
            // apostrophes, so 5 shows as 5''.
            ui_WordTxt.text = item.voiceData.secNum + "''";
            ui_VoicePlayBtn.onClick.RemoveAllListeners();
            ui_VoicePlayBtn.onClick.AddListener(() => playVoice(item.voiceData));
        }
        if (ui_TimeText != null)
        {
            // The time is treated as milliseconds since the Unix epoch and shown as local hours
            // and minutes.
            ui_TimeText.text = System.DateTimeOffset.FromUnixTimeMilliseconds(item.time).ToLocalTime().ToString("HH:mm");
        }
    }

    /// <summary>
    /// 播放语音: 解压后交给格子上的 AudioSource
    /// </summary>
    void playVoice(ServerVoiceData voice)
    {
        // The AudioSource is created on first use and reused, so starting another clip on the same
        // cell replaces the one playing.
        AudioSource source = gameObject.getOrAddComponent<AudioSource>();
        source.clip = AudioClipConverter.BytesToAudioClip(voice.content);
        source.Play();
    }
}

/// <summary>
/// 主界面最近聊天: 只留最新两条
/// </summary>
public class NewMainChatContentTipCompont : ComponentEx
{
    public Text ui_FirstChatText;
    public Text ui_SecondChatText;
    List<ChatItemData> chats = new List<ChatItemData>();

    public void addNewChat(ChatItemData data)
    {
        // Keeps the two latest chats: after A, B and C the list is [B, C].
        chats.Add(data);
        if (chats.Count > 2)
        {
            chats.RemoveAt(0);
        }
        display();
    }

    public void display()
    {
        // The first text gets the newest chat and the second the one before it; a missing slot is
        // emptied.
        ui_FirstChatText.text = chats.Count > 0 ? line(chats[chats.Count - 1]) : string.Empty;
        ui_SecondChatText.text = chats.Count > 1 ? line(chats[chats.Count - 2]) : string.Empty;
    }

    static string line(ChatItemData data)
    {
        return data.userName + ": " + (data.wordDate != null ? data.wordDate.getServerToClientStr() : string.Empty);
    }
}

/// <summary>
/// 主界面滚动聊天的一条: 依次上移, 移出后销毁
/// </summary>
public class MainChatContentTipCompont : ComponentEx
{
    public float lineHeight = 30;

    /// <summary>
    /// FirstToSecnd and SecndToThird both raise the line by lineHeight, so a line climbs two line
    /// heights before ThirdToEnd destroys it.
    /// </summary>
    public void FirstToSecnd()
    {
        moveUp();
    }

    public void SecndToThird()
    {
        moveUp();
    }

    public void ThirdToEnd()
    {
        Object.Destroy(gameObject);
    }

    void moveUp()
    {
        Vector3 pos = gameObject.transform.localPosition;
        gameObject.transform.localPosition = new Vector3(pos.x, pos.y + lineHeight, pos.z);
    }
}

/// <summary>
/// 资源产量明细: 领地, 建筑, 联盟, 城市, 官职加成和消耗
/// </summary>
public class ResourceInfoComp : ComponentEx
{
    public Text ui_TerritoryText;
    public Text ui_BuildingText;
    public Text ui_UnionText;
    public Text ui_CityText;
    public Text ui_ChiefText;
    public Text ui_CostText;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param == null || param.Length == 0 || !(param[0] is ResResourceBonus))
        {
            return;
        }
        ResResourceBonus res = (ResResourceBonus)param[0];
        // Each row lists steel, crystal, H and water, so values 10, 20, 0 and 5 give "10 / 20 / 0
        // / 5".
        ui_TerritoryText.text = four(res.TerritoryProSteel, res.TerritoryProCrystal, res.TerritoryProH, res.TerritoryProWater);
        ui_BuildingText.text = four(res.BuildingProSteel, res.BuildingProCrystal, res.BuildingProH, res.BuildingProWater);
        ui_UnionText.text = four(res.UnionProSteel, res.UnionProCrystal, res.UnionProH, res.UnionProWater);
        ui_CityText.text = four(res.CityProSteel, res.CityProCrystal, res.CityProH, res.CityProWater);
        ui_ChiefText.text = four(res.ChiefProSteel, res.ChiefProCrystal, res.ChiefProH, res.ChiefProWater);
        ui_CostText.text = four(res.CostSteel, res.CostCrystal, res.CostH, res.CostWater);
    }

    static string four(int steel, int crystal, int h, int water)
    {
        return steel + " / " + crystal + " / " + h + " / " + water;
    }
}

/// <summary>
/// 领地信息: 自己占有的地块数
/// </summary>
public class TerritoryInfoComp : ComponentEx
{
    public Text ui_TerritoryCountText;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        refreshView();
    }

    public void refreshView()
    {
        // Shows the number of entries in DataMgr's own map tile list; refreshView can be called
        // again when that list changes.
        ui_TerritoryCountText.text = SingletonEx<DataMgr>.Singleton.ownMapTileList.Count.ToString();
    }
}

/// <summary>
/// 礼包详情: 名字, 折扣, 剩余次数, 内含道具
/// </summary>
public class LBDetailComponent : ComponentEx
{
    public Text ui_NameText;
    public Text ui_DiscountText;
    public Text ui_RemainCountText;
    public Transform ui_PropContent;

    public void Display(GiftInfoModel data)
    {
        ui_NameText.text = BeanFactory.getLanguageContent(data.info.giftName);
        // the discount as the pack's cell shows it (none: empty); -1 is no limit, and no count shows
        ui_DiscountText.text = data.info.disCount;
        ui_RemainCountText.gameObject.SetActive(data.info.remainCount != -1 && data.info.payLimit != -1);
        // The text is set even while hidden; a remaining count of 2 with a limit of 5 reads "2/5".
        ui_RemainCountText.text = data.info.remainCount + "/" + data.info.payLimit;
        List<PropItemInfo> props = data.info.propList;
        ViewList.fill(ui_PropContent, props.Count, (i, btn, txt) =>
        {
            // Each prop row reads as its name, then "X", then the amount.
            txt.text = BeanFactory.getPropBean(props[i].id).name + "X" + props[i].num;
        });
    }
}

/// <summary>
/// 奖励道具: 图标和数量
/// </summary>
public class PropItemComponent : ComponentEx
{
    public Image ui_IconImage;
    public Text ui_NumText;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param == null || param.Length == 0 || !(param[0] is PropItemInfo))
        {
            return;
        }
        PropItemInfo info = (PropItemInfo)param[0];
        // The sprite name is built from the item id, so id 1001 looks up "item_1001".
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImage, "item_" + info.id);
        ui_NumText.text = "x" + info.num;
    }
}

/// <summary>
/// 出征部队详情: 部队所在城市和部队里的英雄; 出发按钮让这支部队向所选地块行军
/// </summary>
public class TroopItemDetailInfo : ComponentEx
{
    public Text ui_TroopNameText;
    public Transform ui_HeroContent;
    public Button ui_DepartButton;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Needs the troop at param[0] and its city entry at param[1]; with fewer than two entries
        // the cell stays as it is.
        if (param == null || param.Length < 2)
        {
            return;
        }
        TroopItem troop = param[0] as TroopItem;
        CityTroopItem cityTroop = param[1] as CityTroopItem;
        gameObject.SetActive(true);
        // The city name prefixes the troop id when the city entry has a city; otherwise only the
        // troop id shows.
        ui_TroopNameText.text = (cityTroop != null && cityTroop.city != null ? cityTroop.city.name + " " : string.Empty) + troop.troopId;
        List<c_HeroData> heros = troop.heros != null ? new List<c_HeroData>(troop.heros.Values) : new List<c_HeroData>();
        ViewList.fill(ui_HeroContent, heros.Count, (i, btn, txt) =>
        {
            txt.text = heros[i].heroConfig.name + " Lv." + heros[i].Level;
        });
        ui_DepartButton.onClick.RemoveAllListeners();
        ui_DepartButton.onClick.AddListener(() => depart(troop, cityTroop));
    }

    void depart(TroopItem troop, CityTroopItem cityTroop)
    {
        PaibingModel model = SingletonEx<PaibingCtr>.Singleton.model;
        // Marches from the troop's city coordinate to the tile chosen in PaibingCtr's model, so
        // cityTroop and its city must be set when the button is pressed; the view closes after the
        // request is sent.
        SingletonEx<PaibingCtr>.Singleton.reqMarchEvent(SingletonEx<DataMgr>.Singleton.user.userId, model.tile.starId, cityTroop.city.coord, model.tile.point, troop.troopId, 0, model.handleType);
        SingletonEx<PaibingCtr>.Singleton.view.closeView();
    }
}

/// <summary>
/// 征兵界面里一个英雄的兵力信息: 位置, 英雄名, 兵等级
/// </summary>
public class TroopItemDetailInfoSquadItem : ComponentEx
{
    public Text ui_PosText;
    public Text ui_HeroNameText;
    public Text ui_SoldierLvText;

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param == null || param.Length < 2)
        {
            return;
        }
        int index = (int)param[0];
        c_HeroData hero = param[1] as c_HeroData;
        // param[0] is a zero-based slot index shown one-based, so index 0 reads "1"; a null hero
        // leaves the name and level empty.
        ui_PosText.text = (index + 1).ToString();
        ui_HeroNameText.text = hero != null ? hero.heroConfig.name : string.Empty;
        ui_SoldierLvText.text = hero != null ? "Lv." + hero.SoldierLevel : string.Empty;
    }
}
