/*
 * Renders one union member row, used both as a list cell and as the pinned row for the current
 * user. origin_Start passes a UnionMemberInfo given as the first parameter to initData. initData
 * rewires the row and coordinate buttons according to InfoType, then calls displayInfo.
 * displayInfo fills the texts and the fallen background and starts a retire countdown. The
 * countdown shares remainTime and timeId with retireCountdownCB, which TimeInfoMgr calls every
 * second until the timer is stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class MemberCellComponent : ComponentEx {
    #region view object
    public Text ui_UserName;
    public Text ui_gongxianAll;
    public Text ui_gongxianWeek;
    public Text ui_shengwang;
    public Text ui_StarName;
    public Text ui_coordTxt;
    public Text ui_Underline;
    public Text ui_WorkTxt;
    public Text ui_StatusTxt;
    public Image ui_lunxianBg;
    public Text ui_RetireTxt;
    public Text ui_LeaderCityTxt;
    #endregion

    /// <summary>
    /// mine makes a row click scroll the member list to the user's own row; other opens that
    /// member's power detail view.
    /// </summary>
    public enum InfoType {
        other,
        mine
    }

    private bool isInit;
    private UnionMemberInfo info;
    /// <summary>
    /// Seconds left on the retire countdown, decremented by retireCountdownCB.
    /// </summary>
    private int remainTime;
    /// <summary>
    /// Handle of the running countdown timer; it is stopped before each redisplay so a refreshed
    /// row does not keep the previous timer.
    /// </summary>
    private long timeId;

    public override void DoStart(GameObject go, params object[] param) {
        AutoSetGoProperty(this, go, param);
    }

    public override void origin_Start(params object[] data) {
        base.origin_Start(data);
        // Only a UnionMemberInfo in the first slot triggers initData, and the type then defaults
        // to other; any other data leaves the row untouched.
        if (data!=null && data.Length>0 && data[0] is UnionMemberInfo) {
            initData(data[0] as UnionMemberInfo);
        }
    }

    public void initData(UnionMemberInfo data,InfoType type=InfoType.other) {
        info = data;
        // Listeners are removed first because the same row can be initialised again; without this,
        // each call would stack another handler on the button.
        gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
        ui_coordTxt.gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
        if (type == InfoType.mine) {
            gameObject.getOrAddComponent<Button>().onClick.AddListener(positonMine);
            ui_coordTxt.gameObject.getOrAddComponent<Button>().onClick.AddListener(onPointClick);
        } else {
            gameObject.getOrAddComponent<Button>().onClick.AddListener(onMemberNameClick);
            ui_coordTxt.gameObject.getOrAddComponent<Button>().onClick.AddListener(onPointClick);
        }
        displayInfo();
    }

    public void displayInfo() {
        ui_UserName.text = info.userName;
        ui_gongxianAll.text = info.contributionAll + "";
        ui_gongxianWeek.text = info.contributionWeek + "";
        ui_shengwang.text = info.prestigeValue + "";
        ui_WorkTxt.text = ToolsEx.getUnionJobStr(info.job);
        ui_StatusTxt.text = BeanFactory.getLanguageContent(info.isOnline ? 20322 : 20323);
        string npcCityName = string.Empty;
        if (info.tileId > 0) {
            t_npcCityInfoBean tmpbean = BeanFactory.getNPCCityInfoBeanById(info.tileId);
            npcCityName = tmpbean == null ? string.Empty : tmpbean.name;
        }
        ui_LeaderCityTxt.text = npcCityName;
        ui_StarName.text = info.kv + "";
        // A missing point shows the text (0,0), and onPointClick returns early for such a row.
        ui_coordTxt.text = info.point != null ? info.point.x + "," + info.point.y : "(0,0)";
        // The link gets no callback here; clicks reach onPointClick through the Button listener
        // added in initData.
        ToolsEx.CreateTxtLink(ui_coordTxt, ui_Underline, null);
        // A fallen member gets the alternate background sprite and the overlay image; otherwise
        // the normal sprite is set and the overlay is hidden.
        if (info.isDown) {
            Image tmpImage = gameObject.getOrAddComponent<Image>();
            if (tmpImage != null) {
                SingletonTemplate<Res>.Singleton.SetImageSprite(tmpImage, "lianmeng_beijingtiao3");
            }
            ui_lunxianBg.gameObject.SetActive(true);
        } else {
            Image tmpImage = gameObject.getOrAddComponent<Image>();
            if (tmpImage != null) {
                SingletonTemplate<Res>.Singleton.SetImageSprite(tmpImage, "lianmeng_beijingtiao2");
            }
            ui_lunxianBg.gameObject.SetActive(false);
        }
        // Stops any earlier countdown before a new one may start.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        long time = ToolsEx.getRemainTime(info.retireTime);
        remainTime = (int)time;
        // The countdown shows only on the member named as the next leader, and only while time
        // remains. For example, with 90 seconds left the label shows the countdown and a 1-second
        // timer takes it down from 90.
        if (info.nextLeaderId == info.userId && remainTime > 0) {
            ui_RetireTxt.gameObject.SetActive(true);
            ui_RetireTxt.text = BeanFactory.getLanguageContent(19801126) + ToolsEx.CoverttoCountdown(remainTime);
            timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, retireCountdownCB, remainTime);
        } else {
            ui_RetireTxt.gameObject.SetActive(false);
        }
    }

    public void retireCountdownCB() {
        // Decrements first, so the label updates for each positive value and hides when zero is
        // reached. The null check covers a row whose label is already gone.
        remainTime--;
        if (remainTime>0 && ui_RetireTxt!=null) {
            ui_RetireTxt.text = BeanFactory.getLanguageContent(19801126) + ToolsEx.CoverttoCountdown(remainTime);
        } else {
            if (ui_RetireTxt != null) {
                ui_RetireTxt.gameObject.SetActive(false);
            }
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        }
    }

    public void onMemberNameClick() {
        SingletonEx<PowerDetailCtr>.Singleton.openPowerDetailView(info.userId,PowerDetailModel.OpenType.inUnion);
    }

    public void onPointClick() {
        // Guards rows shown with the (0,0) fallback, which have no point to move to.
        if (info == null || info.point == null) return;
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), string.Format(BeanFactory.getLanguageContent(10085),info.point.x+"",info.point.y+""), PopupBtnType.SingleBtn,
            null, moveToPos, null, null, null);
    }

    private void moveToPos() {
        SingletonEx<UnionMembersCtr>.Singleton.closeView();
        SingletonEx<UnionMainCtr>.Singleton.closeView();
        Vector2 targvect = new Vector2(info.point.x, info.point.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(targvect);
    }

    public void positonMine() {
        SingletonEx<UnionMembersCtr>.Singleton.gotoMydata();
    }
}
