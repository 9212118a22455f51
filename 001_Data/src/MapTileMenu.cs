/*
 * Runs the pop-up menu shown over a selected map tile. showTileMenu stores the tile, rebuilds
 * every panel from the tile's data and configuration beans, then plays a staggered fade-in.
 * hideTileMenu fades the panels out and tears the menu down inside a tween callback. doSetMenuInfo
 * does the rebuild: it hides the info panels, finishes pending tweens, then fills the top, bottom,
 * left, right, garrison and barrier sections in that order. Buttons carry an integer id through
 * TileMenuButton, and one click handler sends each id to its action. Most public methods first
 * forward to a type named after this class plus _L in the LSHelp script environment, if one
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Data.Beans;
using Message;
using DG.Tweening;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
public class MapTileMenu : ComponentEx
{
    //菜单状态
    public bool mIsShowMenu = false;
 
    /// <summary>
    /// Chooses how much hideTileMenu tears down. all deactivates the whole menu object and the
    /// selection ring. disTile only clears the shown flag and the panels that isShowMenu controls,
    /// so the ring stays under the tile while another view opens.
    /// </summary>
    public enum HideType
    {
        all,      //全部隐藏
        disTile,  //除去资源块 
    }

    public List<Sequence> animSequeneces; // 显示用序列动画
    /// <summary>
    /// Lift added to the tile's ground position when showAnimation places the selection ring, so
    /// the ring sits just above the ground plane instead of on it.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0.01f, 0f);
    /// <summary>
    /// Larger lift used only by showBuildSelectBg, so the building highlight sits above the
    /// selection ring, which uses offset.
    /// </summary>
    private Vector3 offset1 = new Vector3(0, 0.0276f, 0f);
    /// <summary>
    /// Maps each registered Button to its TileMenuButton. setButtonId fills it lazily.
    /// MenuButtonHandle reads it at click time to find the button's current id.
    /// </summary>
    public Dictionary<Button, TileMenuButton> buttons;

    public int testId = 0; // 测试tileMenu

    /// <summary>
    /// Canvas group on the menu root. Its fade is the last tween that doShowAnimation starts, and
    /// its completion runs the guide and main-city hooks.
    /// </summary>
    private CanvasGroup canvasGroup;

    /// <summary>
    /// 方便动画操作
    /// </summary>
    public Transform ts;

    /// <summary>
    /// 当前选中的格子
    /// </summary>
    public MapTile tile;

    /// <summary>
    /// 整个菜单物体
    /// </summary>
    public GameObject mGo;

    #region 地块选择光圈

#pragma warning disable 0169, 0649
    /// <summary>
    /// 地块信息
    /// </summary>
    public UnityEngine.Transform ui_groundInfoPanel;
    /// <summary>
    /// 地块选中光效
    /// </summary>
    public UnityEngine.UI.Image ui_3dTileMenuSelectedImage;
    /// <summary>
    /// 地块建筑选中光效
    /// </summary>
    public UnityEngine.UI.Image ui_TileBuildSelectedImage;
    /// <summary>
    /// 地域左上角信息
    /// </summary>
    public UnityEngine.Transform ui_groundInfoAnim;
    /// <summary>
    /// 名字样式
    /// </summary>
    public Transform ui_groundInfoPanelBg;
    /// <summary>
    /// 位置展示区域
    /// </summary>
    public UIScrollRectEx ui_locationPanel;
    /// <summary>
    /// 地域名称
    /// </summary>
    public UnityEngine.UI.Text ui_groundName;
    /// <summary>
    /// 耐久度
    /// </summary>
    public UnityEngine.UI.Slider ui_durableSlider;
    /// <summary>
    /// Paired with ui_durableSlider. displayTopViewInfo writes value/max here for own or neutral
    /// tiles and a whole percentage for all others.
    /// </summary>
    public UnityEngine.UI.Text ui_durableText;
    /// <summary>
    /// 位置名称
    /// </summary>
    public UnityEngine.UI.Text ui_locationName;
    public UnityEngine.UI.Image ui_locationImage;
    /// <summary>
    /// 位置
    /// </summary>
    public UnityEngine.UI.Text ui_locationValue;
    /// <summary>
    /// 地域菜单栏
    /// </summary>
    public UnityEngine.Transform ui_menuPanel;
    /// <summary>
    /// 地域菜单项
    /// </summary>
    public UIScrollRectEx ui_menuItemView;
    /// <summary>
    /// 标记
    /// </summary>
    public UnityEngine.UI.Button ui_markButton;
    /// <summary>
    /// 放弃
    /// </summary>
    public UnityEngine.UI.Button ui_giveupButton;
    /// <summary>
    /// Union mark toggle. It is shown only when DataMgr allows union marking, and its id switches
    /// between UnionBiaoJi and CancelUnionBiaoJi depending on whether a union mark already exists
    /// at the coordinate.
    /// </summary>
    public UnityEngine.UI.Button ui_unionMarkButton;
    /// <summary>
    /// Tip image beside the give-up button. playFunctionBtnAni shows and pulses it only when the
    /// pending menu tip type is fangqi.
    /// </summary>
    public UnityEngine.Transform ui_giveupTipImage;
    public UnityEngine.Transform ui_functionViewLineImage;
    /// <summary>
    /// 操作界面
    /// </summary>
    public UnityEngine.Transform ui_functionViewAnim;
    /// <summary>
    /// 样式
    /// </summary>
    public UnityEngine.Transform ui_functionPanelBg;
    /// <summary>
    /// 容器
    /// </summary>
    public UnityEngine.Transform ui_functionListView;
    /// <summary>
    /// 选项
    /// </summary>
    public UnityEngine.Transform ui_functionListPanel;
    /// <summary>
    /// 建筑 攻占 
    /// </summary>
    public UnityEngine.UI.Button ui_BuildButton;
    /// <summary>
    /// 宣战
    /// </summary>
    public UnityEngine.UI.Button ui_declareWar;
    /// <summary>
    /// 侦察/占领
    /// </summary>
    public UnityEngine.UI.Button ui_zhanLing;
    public UnityEngine.UI.Button ui_zhenYa;
    /// <summary>
    /// 攻击城市
    /// </summary>
    public UnityEngine.UI.Button ui_jieLue;
    /// <summary>
    /// 随机事件
    /// </summary>
    public UnityEngine.UI.Image ui_randomEvtTipImage;
    /// <summary>
    /// 驻防
    /// </summary>
    public UnityEngine.UI.Button ui_zhuFang;
    public UnityEngine.UI.Button ui_caiJi;
    public UnityEngine.UI.Button ui_yanXi;
    public UnityEngine.UI.Button ui_paiQian;
    /// <summary>
    /// Tip over the ZhanLing button. It pulses while TaskToshowZhanLinMenuTip has its one-shot flag
    /// set.
    /// </summary>
    public UnityEngine.Transform ui_zhanLingTipImage;
    public UnityEngine.Transform ui_CaijiTipImage;
    public UnityEngine.UI.RawImage ui_modelRawCaijiImage;
    public UnityEngine.Transform ui_YanxiTipImage;
    public UnityEngine.UI.RawImage ui_modelRawYanxiImage;
    /// <summary>
    /// 地域属性栏
    /// </summary>
    public UnityEngine.Transform ui_groundFeaturePanelBg;
    /// <summary>
    /// 地域属性展示区域
    /// </summary>
    public UnityEngine.Transform ui_groundFeatureView;
    /// <summary>
    /// 地域的描述
    /// </summary>
    public UnityEngine.UI.Text ui_groundDesText;
    /// <summary>
    /// 地域属性列表
    /// </summary>
    public UIScrollRectEx ui_groundFeatureListView;
    /// <summary>
    /// 地域属性列表样式
    /// </summary>
    public UnityEngine.Transform ui_groundFeaturePanel;
    /// <summary>
    /// 上连接线样式
    /// </summary>
    public UnityEngine.Transform ui_upLineImage;
    /// <summary>
    /// 属性展示样式
    /// </summary>
    public UnityEngine.Transform ui_groundFeatureCell;
    /// <summary>
    /// 邮件
    /// </summary>
    public UnityEngine.UI.Button ui_MailButton;
    /// <summary>
    /// 占领联盟+昵称 文字展示
    /// </summary>
    public UnityEngine.UI.Text ui_occupiedText;
    /// <summary>
    /// 免战保护
    /// </summary>
    public UnityEngine.Transform ui_mianzhanBg;
    /// <summary>
    /// Icon and countdown text of the avoid-battle badge. displayLeftViewInfo fills them, and
    /// updateProtectTime rewrites the text every second.
    /// </summary>
    public UnityEngine.UI.Image ui_mianzhanIcon;
    public UnityEngine.UI.Text ui_mianzhanshijian;
    /// <summary>
    /// Panel fed by randomEvtComp. When the tile has a map random event, it replaces the feature
    /// list.
    /// </summary>
    public UnityEngine.Transform ui_RandomEvtPrefab;
    /// <summary>
    /// Panel fed by mapTradeEvtComp. When the tile has trade data with a non-zero cId, it replaces
    /// the feature list.
    /// </summary>
    public UnityEngine.Transform ui_TradeEvtPrefab;


    #region 属性界面


    /// <summary>
    /// Garrison award and rank panel. doSetMenuInfo shows it only for tiles whose guard bean has
    /// occupyType 1, and positions it below the other panels.
    /// </summary>
    public Transform ui_cityAwardAndRankPanelBg;

    /// <summary>
    /// 驻防 -没被占领
    /// </summary>
    public Transform ui_UnoccupyPanel;
    /// <summary>
    /// 胜利奖励
    /// </summary>
    public Text ui_UnionAwardText;
    /// <summary>
    /// 土匪排名奖励
    /// </summary>
    public Text ui_RankAwardText;
    /// <summary>
    /// 驻防界面样式
    /// </summary>
    public Transform ui_AwardContent;
    /// <summary>
    /// 奖励展示
    /// </summary>
    public Transform ui_AwardCell;
    /// <summary>
    /// 剿灭
    /// </summary>
    public UIScrollRectEx ui_MiediList;
    /// <summary>
    /// 剿灭way
    /// </summary>
    public Transform ui_MiediPanel;
    /// <summary>
    /// 剿灭文字
    /// </summary>
    public Text ui_MiediText;
    /// <summary>
    /// 剿灭奖励图标
    /// </summary>
    public Image ui_MiediAwardIcon;
    /// <summary>
    /// 剿灭数值
    /// </summary>
    public Text ui_MiediNumText;
    // 攻城奖励列表
    public UIScrollRectEx ui_GongchengList;
    /// <summary>
    /// 攻城奖励背景
    /// </summary>
    public Transform ui_GongchengPanel;
    /// <summary>
    /// 攻城奖励文字
    /// </summary>
    public Text ui_GongchengText;
    /// <summary>
    /// 攻城奖励图标
    /// </summary>
    public Image ui_GongchengAwardIcon;
    /// <summary>
    /// 攻城奖励数值
    /// </summary>
    public Text ui_GongchengNumText;

    /// <summary>
    /// 驻防-奖励 当前占领界面
    /// </summary>
    public Transform ui_OccupyPanel;
    /// <summary>
    /// 首占  攻下奖励
    /// </summary>
    public UIScrollRectEx ui_ShouzhanUnion;
    /// <summary>
    /// 首占文字
    /// </summary>
    public Text ui_ShouzhanUnionText;
    /// <summary>
    /// 首占图标
    /// </summary>
    public Image ui_ShouzhanUnionIcon;
    /// <summary>
    /// 首占名称
    /// </summary>
    public Text ui_ShouzhanUnionName;

    /// <summary>
    /// 当前领土
    /// </summary>
    public UIScrollRectEx ui_UnionLeaderList;
    /// <summary>
    /// 当前领土-领导 文字
    /// </summary>
    public Text ui_LeaderText;
    /// <summary>
    /// 当前领土 图标
    /// </summary>
    public Image ui_LeaderIcon;
    /// <summary>
    /// 当前领土名称
    /// </summary>
    public Text ui_LeaderName;

    /// <summary>
    /// 声望排行
    /// </summary>
    public Text ui_ShouzhanDistribute;

    /// <summary>
    /// 击杀/攻城数值父物体
    /// </summary>
    public Transform ui_RankCell;

    /// <summary>
    /// 声望排行榜生成节点
    /// </summary>
    public Transform ui_MiediRankContent;
    /// <summary>
    /// 功绩排行榜生成节点
    /// </summary>
    public Transform ui_GongchengRankContent;
    #endregion


    #region 障碍界面
    /// <summary>
    /// 障碍界面
    /// </summary>
    public Transform ui_ZhangAiPanelBg;
    /// <summary>
    /// Text fields of the barrier panel. BarrierMenuView fills them for ZhangAi tiles that have no
    /// trade data.
    /// </summary>
    public Text ui_PosName;
    public Text ui_PosStarName;
    public Text ui_PosValue;
    public Text ui_ZhangAiTipTxt;
    #endregion


#pragma warning restore 0169,0649
    #endregion

    /// <summary>
    /// 保护时间ID
    /// </summary>
    public long protectTimeId;
    /// <summary>
    /// 保护时间
    /// </summary>
    public  long protectRemainTime;
    /// <summary>
    /// Timer id of the recovery countdown. The hide teardown stops this timer only when occupyComp
    /// has been created.
    /// </summary>
    public long recoverdTimeId;

    /// <summary>
    /// Created by displayLeftViewInfo when the tile's NPC info has a positive recover time. Once it
    /// is set, every later hide also stops recoverdTimeId.
    /// </summary>
    public ResOutputComp occupyComp;

    /// <summary>
    /// Fills ui_RandomEvtPrefab. It is created in origin_Start, updated by displayLeftViewInfo, and
    /// reset when a hide finishes.
    /// </summary>
    public RandomEvtComp randomEvtComp;
    /// <summary>
    /// Fills ui_TradeEvtPrefab. Its lifecycle matches randomEvtComp: created at start, updated for
    /// trade tiles, reset after hiding.
    /// </summary>
    public MapTradeEvtComp mapTradeEvtComp;
    
    /// <summary>
    /// Sends every menu button except mail through addButtonListener, so one handler serves them
    /// all. The mail button calls onMail directly. This needs the ui_ fields bound first, which
    /// DoStart does.
    /// </summary>
    private void AllButtonsAddListener()
    {
        addButtonListener(ui_markButton);
        addButtonListener(ui_giveupButton);
        addButtonListener(ui_unionMarkButton);
        addButtonListener(ui_BuildButton);
        addButtonListener(ui_zhanLing);
        addButtonListener(ui_zhenYa);
        addButtonListener(ui_zhuFang);
        addButtonListener(ui_caiJi);
        addButtonListener(ui_yanXi);
        addButtonListener(ui_paiQian);
        addButtonListener(ui_declareWar);
        addButtonListener(ui_jieLue);

        ui_MailButton.onClick.AddListener(onMail);
    }

    /// <summary>
    /// 按钮加监听事件
    /// </summary>
    /// <param name="btn"></param>
    private void addButtonListener(Button btn)
    {
        // The lambda captures btn and looks up its id at click time. Ids assigned later by
        // setButtonIdForActive, such as mark versus cancel-mark, therefore take effect without
        // re-adding listeners.
        btn.onClick.AddListener(() =>
        {
            MenuButtonHandle(btn);
        });
    }

    /// <summary>
    /// 打开邮件事件
    /// </summary>
    public void onMail()
    {
        // The menu hides first so it fades while the owner's detail view opens. This reads
        // tile.DataSd.playerId; displayLeftViewInfo shows the mail button only when that id is
        // positive and the tile is not the player's own.
        hideTileMenu();
        SingletonEx<PowerDetailCtr>.Singleton.openPowerDetailView(tile.DataSd.playerId, PowerDetailModel.OpenType.inWorld);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="go"></param>
    public void DoStart(GameObject go)
    {
        // Binds the ui_ fields from the given object through AutoSetGoProperty. This must run
        // before origin_Start, which dereferences nearly all of them.
        AutoSetGoProperty(this, go);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // The menu root starts inactive. showAnimation activates it once a tile is chosen.
        mGo = gameObject;
        mGo.gameObject.SetActive(false);

        // Centring the pivot and both anchors lets setPosition3DTo2D put the menu's centre exactly
        // on the tile's projected point, not on a corner.
        mGo.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        mGo.GetComponent<RectTransform>().anchorMin = Vector2.one * 0.5f;
        mGo.GetComponent<RectTransform>().anchorMax = Vector2.one * 0.5f;

        // Both highlight images move to the map menu layer so they draw inside the 3D map. A scale
        // of 0.01 turns their UI pixel size into map units. They wait at the origin with zero
        // rotation until a tile places them.
        SingletonEx<RegionMapviewCtr>.Singleton.addToLayer(ui_3dTileMenuSelectedImage.gameObject, EnumMapLayer.mapMenuLayer);
        SingletonEx<RegionMapviewCtr>.Singleton.addToLayer(ui_TileBuildSelectedImage.gameObject, EnumMapLayer.mapMenuLayer);
        ui_3dTileMenuSelectedImage.transform.localScale = Vector3.one * 0.01f;
        ui_3dTileMenuSelectedImage.transform.position = Vector3.zero;
        ui_3dTileMenuSelectedImage.transform.setLocalRotation(0f, 0f, 0f);
        ui_TileBuildSelectedImage.transform.localScale = Vector3.one * 0.01f;
        ui_TileBuildSelectedImage.transform.position = Vector3.zero;
        ui_TileBuildSelectedImage.transform.setLocalRotation(0f, 0f, 0f);

        // The building highlight gets a GuideNotice of type Shine at alpha 0.6, so it pulses
        // whenever showBuildSelectBg activates it.
        var guideNotice = ui_TileBuildSelectedImage.gameObject.getOrAddComponent<GuideNotice>();
        guideNotice.setAlpha(0.6f).Type = GuideNotice.NoticeType.Shine;

        // The feature list's mask is turned off. The cell is kept only as a hidden template that
        // displayLeftViewInfo clones for each row.
        ui_groundFeatureListView.gameObject.getOrAddComponent<Mask>().enabled = false;
        ui_groundFeatureCell.gameObject.SetActive(false);
        // Tilts the info panel by the map configuration's X rotation so it lies in the same plane
        // as the tilted map view.
        ui_groundInfoPanel.transform.setLocalRotationX(RegionMapManager.Singleton.mapConfig.RotateX);
        ui_menuItemView.CellSpace = 10;
        ui_menuItemView.BeginOffset = 5;
        ts = this.gameObject.transform;

        // The button map and sequence list are created here. Calling addButton, setButtonId or
        // getTileMenuButton before origin_Start therefore fails on a null dictionary.
        buttons = new Dictionary<Button, TileMenuButton>();
        animSequeneces = new List<Sequence>();
        canvasGroup = mGo.getComponent<CanvasGroup>();
        canvasGroup.alpha = 1f;

        ui_locationName.gameObject.SetActive(true);
        ui_locationImage.gameObject.SetActive(true);

        AllButtonsAddListener();

        // The eight function buttons get a TileMenuButton and a default id now. The mark, give-up,
        // union-mark and build buttons get theirs later, when the display methods call
        // setButtonIdForActive.
        setButtonId(ui_zhanLing, TileMenuButtonType.ZhanLing);
        setButtonId(ui_zhenYa, TileMenuButtonType.ZhenYa);
        setButtonId(ui_zhuFang, TileMenuButtonType.ZhuShou);

        setButtonId(ui_caiJi, TileMenuButtonType.CaiJi);
        setButtonId(ui_yanXi, TileMenuButtonType.YanXi);
        setButtonId(ui_paiQian, TileMenuButtonType.PaiQian);

        setButtonId(ui_declareWar, TileMenuButtonType.declareWar);
        setButtonId(ui_jieLue, TileMenuButtonType.jielue);
        // Event components are bound to their prefab objects once and reused for every tile. The
        // hide teardown only resets them.
        randomEvtComp = new RandomEvtComp();
        randomEvtComp.DoStart(ui_RandomEvtPrefab.gameObject);

        mapTradeEvtComp = new MapTradeEvtComp();
        mapTradeEvtComp.DoStart(ui_TradeEvtPrefab.gameObject);



    }
    /// <summary>
    /// 关闭隐藏所有功能按钮
    /// </summary>
    /// <param name="isActive"></param>
    public void setAllFuncBtnActive(bool isActive)
    {
        // setBtnWithString calls this with false before re-enabling only the buttons in the tile's
        // list, so buttons from a previous tile never stay visible.
        ui_zhanLing.gameObject.SetActive(isActive);
        ui_zhenYa.gameObject.SetActive(isActive);
        ui_zhuFang.gameObject.SetActive(isActive);

        ui_caiJi.gameObject.SetActive(isActive);
        ui_yanXi.gameObject.SetActive(isActive);
        ui_paiQian.gameObject.SetActive(isActive);

        ui_declareWar.gameObject.SetActive(isActive);
        ui_jieLue.gameObject.SetActive(isActive);
    }
    /// <summary>
    /// 向菜单中添加菜单按钮对象
    /// </summary>
    /// <param name="btn"></param>
    public void addButton(Button btn, TileMenuButton btnComp)
    {
        // The duplicate is logged, but Add still runs and throws for an existing key. setButtonId
        // avoids this by adding only when getTileMenuButton returns null.
        if (buttons.ContainsKey(btn))
        {
            Debug.LogError("repeat add!!!!!!");
        }
        buttons.Add(btn, btnComp);
    }
    /// <summary>
    /// 获取菜单按钮组件
    /// </summary>
    /// <param name="btn"></param>
    /// <returns></returns>
    public TileMenuButton getTileMenuButton(Button btn)
    {
        // Returns null for a button never registered. MenuButtonHandle then keeps id -1, which
        // matches no case, so the click does nothing.
        TileMenuButton comp = null;
        if (buttons.ContainsKey(btn))
        {
            comp = buttons[btn];
        }
        return comp;
    }
    /// <summary>
    /// 设置按钮id，并显示
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="id"></param>
    public void setButtonIdForActive(Button btn, TileMenuButtonType id, bool isGrey = false)
    {
        // Greying is applied to every Image under the button. Passing the default false clears a
        // grey left by an earlier tile, because buttons are reused.
        setButtonId(btn, id);
        btn.gameObject.SetActive(true);
        btn.gameObject.setToGrayIncludeChilds<Image>(isGrey);
    }
    /// <summary>
    /// 设置按钮Id
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="id"></param>
    public void setButtonId(Button btn, TileMenuButtonType id)
    {
        // Creates and registers the TileMenuButton on first use, so later calls for the same
        // button only change its id.
        TileMenuButton comp = getTileMenuButton(btn);
        if (comp == null)
        {
            comp = new TileMenuButton();
            comp.DoStart(btn.gameObject);
            addButton(btn, comp);
        }
        // The enum is stored as an int. MenuButtonHandle switches on these same integers, for
        // example ZhuShou arrives as 8.
        comp.setBtnId((int)id);
    }

    #region 开始

    /// <summary>
    /// 判断改地块菜单是否按射穿前配置
    /// </summary>
    /// <param name="mapTile"></param>
    /// <returns></returns>
    public bool isShowWithConfig( MapTile mapTile)
    {
        bool isCan = false;
        // Barrier tiles qualify only on star 14. Barrier tiles on other stars, and every other
        // tile type, fall through to false.
        if (mapTile.starId==14 && mapTile.elementType==TileTypeEnum.ZhangAi)
        {
            isCan = true;
        }else if (mapTile.elementType == TileTypeEnum.res)
        {
            // A resource tile is excluded if any march event at its coordinate has type
            // evtFightDraw. The loop stops at the first such event.
            List<MarchEvtModel> evtsList=  SingletonEx<DataMgr>.Singleton.getMarchEventsByCoord(mapTile.starId, mapTile.MCoord2, true);
            bool isDraw = false;
            foreach (var item in evtsList)
            {
                if (item.evtSD.type== MarchEvtType.evtFightDraw)
                {
                    isDraw = true;
                    break;
                }
            }
            bool isTrade = false;
            if (mapTile.DataSd != null && mapTile.DataSd.MapTradeCId != 0) {
                isTrade = true;
            }
            // Trace: DataSd null gives isTradePoint false and isTrade false, so isShowMenuPoint is
            // false. Non-null DataSd with MapTradeCId 0 gives isTradePoint true. A non-zero
            // MapTradeCId makes isTrade true. So isShowMenuPoint is false only when DataSd is
            // null.
            bool isTradePoint = mapTile.DataSd == null ? false : mapTile.DataSd.MapTradeCId == 0;
            bool isShowMenuPoint = isTradePoint == true ? true : isTrade;
            // A resource tile therefore returns true only when it has no server data and no draw
            // event.
            if (isShowMenuPoint == false && isDraw == false) {
                isCan = true;
            }
        }
        return isCan;
    }
    /// <summary>
    /// 显示地块菜单
    /// </summary>
    /// <param name="tile"></param>
    public void showTileMenu(MapTile mapTile)
    {
        // A null tile is ignored, and the previously shown tile and menu state stay as they were.
        if (mapTile == null)
        {
            return;
        }
        // tile must be assigned before updateMenuInfo, because every display and animation method
        // reads it.
        tile = mapTile;
        updateMenuInfo();
        showAnimation();
        // This only reads the tile's visibility; nothing in this method depends on the result.
        var isVisible = RegionMapManager.Singleton.IsPosVisible(tile.gameObject.transform.position);
      
    }
    /// <summary>
    /// 更新菜单
    /// </summary>
    private void updateMenuInfo()
    {
        // The build button is switched on here. displayRightViewInfo, reached through setMenuInfo,
        // decides its final state for the tile.
        if (tile != null)
        {
             if (tile.elementType == TileTypeEnum.ZhuJiDi || tile.elementType == TileTypeEnum.FenJiDi)
            {
                ui_BuildButton.gameObject.SetActive(true);
            }
            else
            {
                ui_BuildButton.gameObject.SetActive(true);
            }
            setMenuInfo();
        }
    }
    /// <summary>
    /// 刷新界面的数据 只刷新当前显示的地块界面
    /// </summary>
    /// <param name="coord"></param>
    public void refreshView(Vector2 coord)
    {
        // Only the menu on screen is rebuilt, and only when the refreshed coordinate is the shown
        // tile's. Updates for other tiles are ignored.
        if (this.mIsShowMenu && tile != null && coord.isEqualCoord(tile.MCoord2))
        {
            updateMenuInfo();
        }
    }
    /// <summary>
    /// 更新菜单
    /// </summary>
    public void updateTileMenu()
    {
        // While the menu is active, re-projects the tile's world position through the map camera
        // so the menu keeps following the tile as the view pans or zooms.
        if (mGo.activeSelf)
        {
            Vector3 pos = tile.position + offset - Vector3.up * tile.position.y;
            ts.setPosition3DTo2D(tile.position, UICameraEnum.camera_map);
        }
    }

    /// <summary>
    /// 显示菜单和显示动画
    /// </summary>
    public void showAnimation()
    {

        // If the script environment holds a type named after this class plus _L, the whole show
        // sequence runs there. This forward does not check that the type defines showAnimation.
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "showAnimation");
        }
        else
        {

            // Removes the tile's height and adds offset. Worked example: a tile at (4, 2, 7) gives
            // (4, 0, 7) plus (0, 0.01, 0), so the ring sits at (4, 0.01, 7).
            Vector3 pos = tile.position + offset - Vector3.up * tile.position.y;
            ts.setPosition3DTo2D(tile.position, UICameraEnum.camera_map);
            ui_3dTileMenuSelectedImage.transform.position = pos;
            // The root is activated before isShowMenu and doShowAnimation, so the panels and
            // tweens they touch run on active objects.
            mGo.SetActive(true);
            ui_3dTileMenuSelectedImage.gameObject.SetActive(true);
            isShowMenu(true);
            doShowAnimation();
            // The ring starts fully opaque. doShowColorAnimation then cycles its alpha between 1
            // and 0 for as long as the menu stays open.
            var startColor = ui_3dTileMenuSelectedImage.color;
            var endColor = ui_3dTileMenuSelectedImage.color;
            startColor.a = 1f;
            endColor.a = 0f;
            ui_3dTileMenuSelectedImage.color = startColor;
            doShowColorAnimation(endColor);
        }
    }
    /// <summary>
    /// 做动画，打开那些选项
    /// </summary>
    public void doShowAnimation()
    {
        // Every duration and delay below is multiplied by 0.3. For example, a nominal 0.2 second
        // fade lasts 0.06 seconds.
        float timeScale = 0.3f;
        // Kills tweens left by an earlier show or hide. Reopening during a fade-out then cannot
        // finish fading the new menu away.
        canvasGroup.DOKill();
        ui_groundInfoAnim.DOKill();
        ui_3dTileMenuSelectedImage.DOKill();
        ui_ZhangAiPanelBg.DOKill();
        ui_BuildButton.DOKill();
        ui_cityAwardAndRankPanelBg.DOKill();
        GlobalED.dispatchEvent(EventId.tileMenuEnable);
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
        // The award panel scales in after 0.2 times 0.3, so it starts 0.06 seconds in.
        TweenerMgr.show(ui_cityAwardAndRankPanelBg, ShowAnimEnum.pushScaleXY, 0f).SetDelay(0.2f * timeScale);
        // Every section's alpha is zeroed here, so each one becomes visible only through its own
        // fade below.
        ui_groundInfoAnim.GetComponent<CanvasGroup>().alpha = 0f;
        ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        ui_groundFeaturePanelBg.GetComponent<CanvasGroup>().alpha = 0f;
        ui_RandomEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        ui_TradeEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        ui_functionViewAnim.GetComponent<CanvasGroup>().alpha = 0f;
        ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        for (int i = 0; i < ui_menuItemView.childList.Count; i++)
        {
            var item = ui_menuItemView.childList[i].transform;
            item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        }

        for (int i = 0; i < ui_functionListPanel.childCount; i++)
        {
            var item = ui_functionListPanel.GetChild(i);
            item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
            item.DOKill();
        }
        TweenerMgr.show(ui_ZhangAiPanelBg, ShowAnimEnum.pushScaleXY, 0.3f * timeScale);
        TweenerMgr.show(ui_groundInfoAnim, ShowAnimEnum.pushScaleXY, 0.3f * timeScale);
        {
            // Finishes any earlier scale on the function view without callbacks, so originPivot is
            // read from a settled state.
            ui_functionViewAnim.transform.DOComplete(false);
            Vector2 originPivot = ui_functionViewAnim.GetComponent<RectTransform>().pivot;
            var rectTrans = ui_functionViewAnim.GetComponent<RectTransform>();
            // The scale tween's completion lays out the per-button fades. This flag makes that
            // block run only once even if the callback fires again.
            bool isComplete = false;

            // The view fades to full over 0.06 seconds after a 0.06 second delay. It is joined
            // with a Y-scale to 1 whose completion staggers the individual buttons.
            var anim = ui_functionViewAnim.GetComponent<CanvasGroup>().DOFade(1, 0.2f * timeScale).SetDelay(0.2f * timeScale);
            anim.SetAs(ui_functionViewAnim.DOScaleY(1, 0.2f * timeScale).OnComplete(() =>
            {
                if (isComplete)
                {
                    return;
                }
                isComplete = true;
                // Puts back the pivot that OnPlay moved to the top edge, so later layout uses the
                // panel's own pivot.
                rectTrans.setPivot(originPivot);
                int index = 0;
                for (int i = 0; i < ui_functionListPanel.childCount; i++)
                {
                    Transform item = ui_functionListPanel.GetChild(i).transform;
                    if (item.gameObject.activeSelf)
                    {
                        // Only active children count toward the stagger. The first visible button
                        // waits (0.1 times 0 plus 0.1) times 0.3, which is 0.03 seconds; the third
                        // waits 0.09 seconds.
                        float delay = 0.1f * index + 0.1f;
                        item.DOKill();
                        var re = item.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.2f * timeScale).SetDelay(delay * timeScale);
                        // OnPlay re-zeroes alpha when the delayed fade starts, so the button fades
                        // up from transparent even if something changed it during the delay.
                        re.OnPlay(() =>
                        {
                            item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
                        });
                        index++;
                    }
                }
                // The tip animations wait until the buttons have faded in. With three visible
                // buttons the delay is 3 times 0.2 times 0.3, which is 0.18 seconds.
                playFunctionBtnAni(index * 0.2f * timeScale);
            }).SetDelay(0.2f * timeScale));
            anim.OnPlay(() =>
            {
                ui_functionViewAnim.GetComponent<CanvasGroup>().alpha = 0.2f;
                // Any non-zero height divides to 1, which moves the pivot to the top edge. The
                // panel then starts at 0.3 Y-scale and unfolds downward from there.
                float y = rectTrans.sizeDelta.y / rectTrans.sizeDelta.y;
                rectTrans.setPivot(new Vector2(originPivot.x, y));
                ui_functionViewAnim.setScaleY(0.3f);
            });
        }

        ui_menuPanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
        float menuTimeDelay = 0.1f;
        int menTimeIndex = 0;
        for (int i = 0; i < ui_menuItemView.childList.Count; i++)
        {
            var item = ui_menuItemView.childList[i].transform;
            if (item.gameObject.activeSelf)
            {
                // Menu items start after a 0.4 base delay. Item 0 waits 0.12 seconds and item 1
                // waits 0.15 seconds, each fading over 0.045 seconds from an OnPlay alpha of 0.2.
                float delay = menuTimeDelay * menTimeIndex + 0.4f;
                item.DOKill();
                var re = item.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.15f * timeScale).SetDelay(delay * timeScale);
                re.OnPlay(() =>
                {
                    item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.2f;
                });
                menTimeIndex++;
            }
        }
        // The build button fades in over 0.045 seconds after 0.15 seconds. Its completion forces
        // scale and alpha to 1, in case a kill or complete interrupted it.
        if (ui_BuildButton.gameObject.activeSelf)
        {
            ui_BuildButton.transform.DOComplete(false);
            var re = ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.15f * timeScale).SetEase(Ease.Linear).SetDelay(0.5f * timeScale).OnComplete(() =>
            {
                ui_BuildButton.transform.setScaleY(1);
                ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            });
        }
        TweenerMgr.show(ui_groundFeaturePanelBg, ShowAnimEnum.pushScaleY, 0f);
        // The random event and trade panels scale in only when their data exists. These are the
        // same checks displayLeftViewInfo uses to activate them.
        var mapRandomEvt = SingletonEx<DataMgr>.Singleton.getMapRandomEvt(tile.MCoord2);
        if (mapRandomEvt != null)
        {
            TweenerMgr.show(ui_RandomEvtPrefab, ShowAnimEnum.pushScaleY, 0f);
        }
        if (tile.DataDetailSD != null && tile.DataDetailSD.mapTradeData!=null && tile.DataDetailSD.mapTradeData.cId!=0)
        {
            TweenerMgr.show(ui_TradeEvtPrefab, ShowAnimEnum.pushScaleY, 0f);
        }

        // The root fade, 0.3 seconds long, is the last to finish. Its callback raises the guide
        // event with the current window name while a guide is open.
        var r1 = canvasGroup.DOFade(1, 1f * timeScale).OnComplete(() =>
            {
                if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
                {
                    {
                        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000024, SingletonTemplate<UIMgr>.Singleton.CurWinName);
                    }
                }

                // If the tile is the player's main city, event 2 is dispatched with the tile.
                // Otherwise the weak guide listener is removed.
                Point cityPoint = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
                if (cityPoint.x == tile.point.x && cityPoint.y == tile.point.y)
                {
                    SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, tile);
                }
                else
                {
                    SingletonEx<GuideCtr>.Singleton.weakGuideRmoveLister();
                }
                ui_BuildButton.transform.setScaleY(1);
                SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
            });
    }
    public void doShowColorAnimation(Color endColor)
    {
        // Cycles the ring's colour to endColor and back every second without end (-1 loops, yoyo),
        // starting after 0.3 seconds. doShowAnimation kills it on the next show.
        Tween scaleOverTimeAni = ui_3dTileMenuSelectedImage.DOColor(endColor, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        scaleOverTimeAni.SetDelay(0.3f);
    }

    /// <summary>
    /// 隐藏菜单
    /// </summary>
    public void hideTileMenu(HideType type = HideType.all)
    {

        // Forwards to the script type along with the HideType, converted to that environment's
        // type for the enum.
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "hideTileMenu",  LSHelp.context.environment.GetType(typeof(HideType)), type);
        }
        else {
            // With a guide open, closing a shown menu brings back the guide mask and background
            // before the fade starts.
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && mIsShowMenu)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
                SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
            }
        

            // A hidden menu returns here, so repeated hide calls, including those from action
            // handlers, do nothing further.
            if (mIsShowMenu == false)
            {
                return;
            }

            float timeScale = 0.3f;
            // Each fade-out uses OnPlay to reset alpha to 1 first. An element caught halfway
            // through its fade-in therefore fades out from full.
            if (ui_BuildButton.gameObject.activeSelf)
            {
                ui_BuildButton.transform.DOComplete(false);
                var re = ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).OnPlay(() =>
                {
                    ui_BuildButton.transform.setScaleY(1);
                    ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            int functionIndex = 0;
            for (int m = 0; m < ui_functionListPanel.childCount; m++)
            {
                var item = ui_functionListPanel.GetChild(m);
                if (item.gameObject.activeSelf)
                {
                    // Visible function buttons fade out 0.006 seconds apart (0.02 times the index
                    // times 0.3), each over 0.15 seconds.
                    float delay = 0.02f * functionIndex;
                    var re = item.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(delay * timeScale).OnPlay(() =>
                    {
                        item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                    });
                    functionIndex++;
                }
            }
            // Tip images are hidden at once instead of faded, so their pulsing loops stop showing
            // immediately.
            ui_CaijiTipImage.gameObject.SetActive(false);
            ui_YanxiTipImage.gameObject.SetActive(false);
            ui_zhanLingTipImage.gameObject.SetActive(false);
            if (ui_cityAwardAndRankPanelBg.gameObject.activeSelf)
            {
                var re = ui_cityAwardAndRankPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_cityAwardAndRankPanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            if (ui_RandomEvtPrefab.gameObject.activeSelf)
            {
                var re = ui_RandomEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_RandomEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            if (ui_TradeEvtPrefab.gameObject.activeSelf)
            {
                var re = ui_TradeEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_TradeEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            if (ui_groundFeaturePanelBg.gameObject.activeSelf)
            {
                var re = ui_groundFeaturePanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_groundFeaturePanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }

            // For ordinary tiles, teardown waits for the info panel's fade to finish, about 0.06
            // plus 0.15 seconds. It then stops the countdown timers and resets both event
            // components.
            if (ui_groundInfoAnim.gameObject.activeSelf)
            {
                var re = ui_groundInfoAnim.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnComplete(() =>
                {
                    SingletonBase<TimeInfoMgr>.Singleton.StopTimer(protectTimeId);
                    randomEvtComp.reset();
                    mapTradeEvtComp.reset();
                    if (occupyComp != null)
                    {
                        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(recoverdTimeId);
                    }
                    // all deactivates the root and the ring. disTile only clears the shown flag,
                    // leaving the ring under the tile while a dispatch view opens.
                    switch (type)
                    {
                        case HideType.all:
                            mGo.SetActive(false);
                            ui_3dTileMenuSelectedImage.gameObject.SetActive(false);
                            isShowMenu(false);
                            break;
                        case HideType.disTile:
                            isShowMenu(false);
                            break;
                    }
                });
                re.OnPlay(() =>
                {
                    ui_groundInfoAnim.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }

            // Barrier tiles have the info panel inactive, so the barrier panel's fade completion
            // performs the same teardown instead.
            if (ui_ZhangAiPanelBg.gameObject.activeSelf)
            {
                var re = ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnComplete(() =>
                {
                    switch (type)
                    {
                        case HideType.all:
                            mGo.SetActive(false);
                            ui_3dTileMenuSelectedImage.gameObject.SetActive(false);
                            isShowMenu(false);
                            break;
                        case HideType.disTile:
                            isShowMenu(false);
                            break;
                    }
                });
                re.OnPlay(() =>
                {
                    ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            // If neither panel is active there is no completion to wait for, so the menu is torn
            // down at once. Timers and event components are not reset on this path.
            if (!ui_groundInfoAnim.gameObject.activeSelf && !ui_ZhangAiPanelBg.gameObject.activeSelf)
            {
                switch (type)
                {
                    case HideType.all:
                        mGo.SetActive(false);
                        ui_3dTileMenuSelectedImage.gameObject.SetActive(false);
                        isShowMenu(false);
                        break;
                    case HideType.disTile:
                        isShowMenu(false);
                        break;
                }
            }
            if (ui_menuPanel.gameObject.activeSelf)
            {
                var re = ui_menuPanel.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_menuPanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            if (ui_ZhangAiPanelBg.gameObject.activeSelf)
            {
                var re = ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
            // The check is on the background's active state, but the fade runs on the function
            // view's canvas group.
            if (ui_functionPanelBg.gameObject.activeSelf)
            {
                var re = ui_functionViewAnim.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0, 0.5f * timeScale).SetDelay(0.2f * timeScale).OnPlay(() =>
                {
                    ui_functionViewAnim.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                });
            }
        }
    }

    /// <summary>
    /// Jumps every section's canvas group fade to its end and kills transform tweens, so a rebuild
    /// starts from settled values. Because DOComplete runs without callbacks, a pending hide
    /// teardown is skipped.
    /// </summary>
    private void CompleteAllUIAni()
    {
        ui_BuildButton.DOKill();
        ui_BuildButton.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        for (int i = 0; i < ui_functionListPanel.childCount; i++)
        {
            var item = ui_functionListPanel.GetChild(i);
            item.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
            item.DOKill();
        }
        ui_cityAwardAndRankPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_cityAwardAndRankPanelBg.DOKill();
        ui_RandomEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_RandomEvtPrefab.DOKill();
        ui_TradeEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_TradeEvtPrefab.DOKill();
        ui_groundFeaturePanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_groundFeaturePanelBg.DOKill();
        ui_groundInfoAnim.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_groundInfoAnim.DOKill();
        ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_ZhangAiPanelBg.DOKill();
        ui_functionPanelBg.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_functionPanelBg.DOKill();
        ui_menuPanel.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_menuPanel.DOKill();
        ui_functionViewAnim.gameObject.getOrAddComponent<CanvasGroup>().DOComplete(false);
        ui_functionViewAnim.DOKill();
    }
    /// <summary>
    /// 隐藏在左上角信息
    /// </summary>
    private void hideAllPanel()
    {
        // Deactivates every direct child of the info panel. Each display section below then
        // re-activates only what applies to the current tile.
        int childCnt = ui_groundInfoPanel.childCount;
        for (int i = 0; i < childCnt; i++)
        {
            Transform child = ui_groundInfoPanel.GetChild(i);
            child.gameObject.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// 是否显示菜单
    /// </summary>
    /// <param name="isShow"></param>
    public void isShowMenu(bool isShow)
    {
        // Sets the flag that hideTileMenu and refreshView test, and toggles the location, menu
        // item and info panels with it.
        mIsShowMenu = isShow;
        ui_locationPanel.gameObject.SetActive(isShow);
        ui_menuItemView.gameObject.SetActive(isShow);
        ui_groundInfoPanel.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// 设置菜单显示的数据
    /// </summary>
    public void setMenuInfo()
    {
        // Unlike showAnimation, this checks that the script type defines a parameterless
        // setMenuInfo and falls back to the local build when it does not.
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var im= t.GetMethod("setMenuInfo", CLRSharp.MethodParamList.constEmpty());
            if (im == null)
            {
                doSetMenuInfo();
            }
            else {
                LSHelp.CallMethod(t, lsInstance, "setMenuInfo");
            }
        }
        else
        {
            doSetMenuInfo();
        }
    }

    public  void  doSetMenuInfo() {
        // Order matters. Panels are hidden and tweens completed before each section sets its own
        // visibility and sizes, so leftover animation values cannot overwrite the new layout.
        hideAllPanel();
        CompleteAllUIAni();
        DisplayTopView();
        DisplayBottomView();

        // The left feature panel is skipped while the guide index is 20, or while it is 68 with
        // the guide open.
        if (SingletonEx<GuideCtr>.Singleton.curIndex != 20 && !(SingletonEx<GuideCtr>.Singleton.curIndex == 68 && SingletonEx<GuideCtr>.Singleton.isGuideOpen))
        {
            DisplayLeftView();
        }
        DisplayRightView();
        BarrierMenuView();

        // Garrison tiles (guard occupyType 1) get the award and rank panel, placed under the
        // lowest of the other panels.
        t_guardBean guardData = BeanFactory.getGuardBean(tile.ElementTypeId);
        if (guardData != null && guardData.occupyType == 1)
        {
            DisplaySzView();
            // Each value is local Y minus half height, which is the lower edge for a centred
            // pivot. Example: edges -100, -150 and -120, compareSmall returning -150 and y4 80
            // place the panel centre at -250, a 20-unit gap.
            float y1 = ui_groundFeaturePanelBg.localPosition.y - ui_groundFeaturePanelBg.GetComponent<RectTransform>().sizeDelta.y * 0.5f;
            float y2 = ui_menuPanel.localPosition.y - ui_menuPanel.GetComponent<RectTransform>().sizeDelta.y * 0.5f;
            float y3 = ui_functionPanelBg.localPosition.y - ui_functionPanelBg.GetComponent<RectTransform>().sizeDelta.y * 0.5f;
            float y4 = ui_cityAwardAndRankPanelBg.GetComponent<RectTransform>().sizeDelta.y * 0.5f;
            List<float> yList = new List<float>();
            yList.Add(y1);
            yList.Add(y2);
            yList.Add(y3);
            float cityAwardPosY = yList.compareSmall() - y4 - 20;
            ui_cityAwardAndRankPanelBg.localPosition = new Vector3(ui_cityAwardAndRankPanelBg.localPosition.x, cityAwardPosY);
            ui_cityAwardAndRankPanelBg.gameObject.SetActive(true);
        }
        else
        {
            ui_cityAwardAndRankPanelBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示地理信息
    /// </summary>
    public void DisplayTopView() {
        // Same override pattern as setMenuInfo: the script version runs only if the type defines a
        // parameterless DisplayTopView.
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var tm = t.GetMethod("DisplayTopView", CLRSharp.MethodParamList.constEmpty());
            if (tm == null)
            {
                displayTopViewInfo();
            }
            else {
                LSHelp.CallMethod(t, lsInstance, "DisplayTopView");
            }
        }
        else
        {
            displayTopViewInfo();
        }
    }
    public void displayTopViewInfo()
    {
        // Barrier tiles show no top info. BarrierMenuView draws their panel instead.
        if (tile.elementType == TileTypeEnum.ZhangAi)
        {
            ui_groundInfoAnim.gameObject.SetActive(false);
            return;
        }
        ui_groundInfoAnim.gameObject.SetActive(true);

        //耐久度
        int durationMax = -1;
        // Both values stay -1 when no data is found, so the slider then reads -1 / -1, which is 1.
        int value = -1;
        // Non-base tiles take their maximum from the guard bean: durability when unowned (Belong
        // 0), durabilityPlayer otherwise. The value starts at that maximum.
        if (tile.elementType != TileTypeEnum.ZhuJiDi && tile.elementType != TileTypeEnum.FenJiDi && tile.elementType != TileTypeEnum.BingZhan)
        {
            t_guardBean guardBean = BeanFactory.getGuardBean(tile.ElementTypeId);
            if (guardBean != null)
            {
                if (tile.Belong == 0)
                {
                    durationMax = guardBean.durability;
                }
                else
                {
                    durationMax = guardBean.durabilityPlayer;
                }
                value = durationMax; ;
            }
        }
        else
        {
            // Bases and supply stations read limit and value from the tile's detail data. Without
            // it an error is logged and the defaults stay.
            if (tile.DataDetailSD != null && tile.DataDetailSD.durable != null)
            {
                durationMax = tile.DataDetailSD.durable.limit;
                value = tile.DataDetailSD.durable.value;
            }
            else
            {
                Debug.LogError("the tile DataDetailSD can not be null");
            }
        }
        // Live detail data overrides the value for every tile type, so a damaged non-base tile
        // still shows its real durability against the bean maximum.
        if (tile.DataDetailSD != null && tile.DataDetailSD.durable != null)
        {
            value = tile.DataDetailSD.durable.value;
        }
        // Example: value 450 and maximum 600 set the slider to 0.75.
        ui_durableSlider.value = (float)(value) / (float)(durationMax);
        if (tile.Belong == EnumMapTileBelongType.own || tile.Belong ==0)
        {
            ui_durableText.text = value.ToString() + "/" + durationMax.ToString();
        }
        else
        {
            // Integer percentage with the fraction dropped: 450 times 100 divided by 600 gives 75,
            // shown as 75%.
            int value1 = value * 100 / durationMax;
            ui_durableText.text = value1+"%";
        }


        ui_groundName.text = tile.getTileNameByTile(true);
        // The star name is cleared first, so a missing star bean leaves it empty instead of
        // showing the previous tile's star.
        ui_locationName.text = string.Empty;
        t_starDesBean starInfo = BeanFactory.getStarDesBean(tile.starId);
        if (starInfo != null)
        {
            ui_locationName.text = starInfo.name;
        }
        // 位置名称
        ui_locationName.FixTextBoundsToItsContent(true, false);
        // 位置
        ui_locationValue.text = ToolsEx.coordToString(tile.MCoord2);
        // The location row is relisted and repositioned after its texts change width, so the
        // coordinate follows the resized name.
        ui_locationPanel.ReListChildern();
        ui_locationPanel.Reposition(true, true);
    }
    /// <summary>
    ///显示底部信息 
    /// </summary>
    public void DisplayBottomView() {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var tm = t.GetMethod("DisplayBottomView", CLRSharp.MethodParamList.constEmpty());
            if (tm == null)
            {
                displayBottomInfo();
            }
            else {
                LSHelp.CallMethod(t, lsInstance, "DisplayBottomView");
            }
        }
        else
        {
            displayBottomInfo();
        }
    }
    public void displayBottomInfo()
    {
        // Barrier tiles get no bottom menu; the early return skips all mark and give-up logic.
        if (tile.elementType == TileTypeEnum.ZhangAi)
        {
            ui_menuPanel.gameObject.SetActive(false);
            return;

        }
        ui_menuPanel.gameObject.SetActive(true);

        // The mark button toggles between BiaoJi and CancelBiaoJi depending on whether the user
        // already has a mark at this star and coordinate.
        MapMark curUserMapMark = SingletonEx<DataMgr>.Singleton.getUserMapMarkByCoord(tile.starId, tile.MCoord2);
        if (curUserMapMark == null)
        {
            setButtonIdForActive(ui_markButton, TileMenuButtonType.BiaoJi);
        }
        else
        {
            setButtonIdForActive(ui_markButton, TileMenuButtonType.CancelBiaoJi);
        }
        // 标记联盟
        if (SingletonEx<DataMgr>.Singleton.isCanUnionMark())
        {
            // The union mark is looked up by star and integer-truncated coordinates.
            UnionMarkInfo unionMark = SingletonEx<DataMgr>.Singleton.getUnionMark(tile.starId, (int)tile.MCoord2.x, (int)tile.MCoord2.y);
            if (unionMark != null)
            {
                setButtonIdForActive(ui_unionMarkButton, TileMenuButtonType.CancelUnionBiaoJi);
            }
            else
            {
                setButtonIdForActive(ui_unionMarkButton, TileMenuButtonType.UnionBiaoJi);
            }
        }
        else
        {
            ui_unionMarkButton.gameObject.SetActive(false);
        }
        //放弃
        TileTypeEnum eleType = tile.elementType;
        // Give-up is offered only on own tiles of a type that isCanGiveUpWithTileElementType
        // accepts. Every other case hides the button.
        if (tile.Belong == EnumMapTileBelongType.own && isCanGiveUpWithTileElementType(eleType))
        {
            MapBuildEvent mapBuildEvent = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(tile.starId, tile.MCoord2);
            if (tile.DataSd.isBuilding)
            {
                ui_giveupButton.gameObject.SetActive(false);
            }
            else
            {
                // A pending dismantle or give-up turns the button into CancelFangQi. A pending
                // upgrade hides it. Otherwise a plain FangQi is shown.
                bool isInMapBuildEvent = (mapBuildEvent != null && (mapBuildEvent.type == MapBuildEvtType.dismantle || mapBuildEvent.type == MapBuildEvtType.giveUp));
                if (isInMapBuildEvent)
                {
                    setButtonIdForActive(ui_giveupButton, TileMenuButtonType.CancelFangQi);
                }
                else
                {
                    bool isInUpdate = mapBuildEvent != null && mapBuildEvent.type == MapBuildEvtType.upgrade;
                    if (isInUpdate)
                    {
                        ui_giveupButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Bases that still have a City at their city coordinate cannot be given
                        // up, so the button is hidden for them.
                        if (eleType == TileTypeEnum.FenJiDi || eleType == TileTypeEnum.ZhuJiDi)
                        {
                            City city = SingletonEx<DataMgr>.Singleton.getCityByCoord(tile.starId, tile.MCityCoord);
                            if (city != null)
                            {
                                ui_giveupButton.gameObject.SetActive(false);
                            }
                            else
                            {
                                setButtonIdForActive(ui_giveupButton, TileMenuButtonType.FangQi);
                            }
                        }
                        else
                        {
                            setButtonIdForActive(ui_giveupButton, TileMenuButtonType.FangQi);
                        }
 
                    }


                }
            }
        }
        else
        {
            ui_giveupButton.gameObject.SetActive(false);
        }
        // Relays out the menu item row after buttons were shown or hidden.
        ui_menuItemView.reDisplay(true,true,true);
    }
    /// <summary>
    ///是否可以放弃 
    /// </summary>
    /// <param name="elementType"></param>
    /// <returns></returns>
    public bool isCanGiveUpWithTileElementType(TileTypeEnum elementType)
    {
        // Only these seven element types can be given up. Any other type, including barriers and
        // jump stations, returns false.
        if (elementType == TileTypeEnum.res
            || elementType == TileTypeEnum.ShaoSuo
            || elementType == TileTypeEnum.BaoLei
            || elementType == TileTypeEnum.BingZhan
            || elementType == TileTypeEnum.FenJiDi
            || elementType == TileTypeEnum.ZhuJiDi
            || elementType == TileTypeEnum.TaiKongYaoSai)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Called by the one-second timer set in displayLeftViewInfo. With 1 second left, the next tick
    /// shows 0; the tick after drops to -1, which stops the timer and hides the badge.
    /// </summary>
    private void updateProtectTime()
    {
        this.protectRemainTime -= 1;
       
        if (protectRemainTime >= 0)
        {
            ui_mianzhanshijian.text = BeanFactory.getLanguageContent(10105) + ": " + ToolsEx.CoverttoCountdown((int)protectRemainTime);
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(protectTimeId);
            ui_mianzhanBg.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 显示地块属性信息
    /// </summary>
    public void DisplayLeftView()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var tm = t.GetMethod("DisplayLeftView", CLRSharp.MethodParamList.constEmpty());
            if (tm == null)
            {
                displayLeftViewInfo();
            }
            else
            {
                LSHelp.CallMethod(t, lsInstance, "DisplayLeftView");
            }
        }
        else
        {
            displayLeftViewInfo();
        }
    }
    public void displayLeftViewInfo()
    {
        // The panel is re-enabled here. It is hidden again at the end only if nothing at all was
        // added to it.
        ui_groundFeaturePanelBg.gameObject.SetActive(true);
        for (int i = 0; i < ui_groundFeaturePanel.childCount; i++)
        {
            // Destroying removes the child at once, and the decrement cancels the loop's
            // increment. Index 0 is therefore deleted repeatedly until the panel is empty.
            UnityEngine.Object.DestroyImmediate(ui_groundFeaturePanel.GetChild(i).gameObject);
            i--;
        }
        // The loop leaves no children, so this resets the panel size to zero and relists the
        // scroll view before new rows are added.
        if (ui_groundFeaturePanel.childCount == 0)
        {
            ui_groundFeaturePanel.gameObject.getComponent<RectTransform>().sizeDelta = Vector2.zero;
            ui_groundFeatureListView.gameObject.GetComponent<UIScrollRectEx>().ReListChildern();
        }

        t_guardBean guardData = BeanFactory.getGuardBean(tile.ElementTypeId);
        // 免战保护
        if (tile.isAvoidBattle && SingletonEx<GuideCtr>.Singleton.isGuideOpen == false)
        {
            // The avoid-battle countdown shows for own tiles, and for union tiles of type
            // YueQianZhan or TaiKongYaoSai. Other protected tiles, or any tile while a guide is
            // open, hide the badge.
            if (tile.Belong == EnumMapTileBelongType.own || (tile.Belong == EnumMapTileBelongType.union && (tile.elementType == TileTypeEnum.YueQianZhan || tile.elementType == TileTypeEnum.TaiKongYaoSai)))
            {
                ui_mianzhanBg.gameObject.SetActive(true);
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_mianzhanIcon, BeanFactory.getIconNameBeanById(67).pic);
                ui_mianzhanshijian.text = "";
                protectRemainTime = ToolsEx.getRemainTime(tile.avoidBattleStatus.endTime);
                // The old timer is stopped before a new one is added, so switching between
                // protected tiles never leaves two countdowns writing the same text.
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.protectTimeId);
                ui_mianzhanshijian.text = BeanFactory.getLanguageContent(10105) + ": " + ToolsEx.CoverttoCountdown((int)protectRemainTime);
                this.protectTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, new UnityAction(updateProtectTime), (int)protectRemainTime, "");

            }
            else
            {
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(protectTimeId);
                ui_mianzhanBg.gameObject.SetActive(false);
            }
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(protectTimeId);
            ui_mianzhanBg.gameObject.SetActive(false);
        }
        // 地块 占领中
        if (guardData != null && guardData.occupyType == 1 && tile.DataSd == null)
        {
            GameObject groundFeatureOcc = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
            groundFeatureOcc.transform.SetParent(ui_groundFeaturePanel);
            groundFeatureOcc.transform.localScale = Vector3.one;
            groundFeatureOcc.transform.localPosition = Vector3.zero;
            groundFeatureOcc.SetActive(true);

            ResOutputComp comp = new ResOutputComp();
            comp.DoStart(groundFeatureOcc, "5", "<color=#FF0707>" + BeanFactory.getLanguageContent(10166) + "</color>");//占领中
        }
        // The mail button starts hidden. Only the owner-name branch below can show it.
        ui_MailButton.gameObject.SetActive(false);
        // 玩家名称，联盟名
        if (tile.DataDetailSD != null && tile.DataSd != null && guardData != null)
        {
            if (guardData.occupyType != 1 )
            {
                // Owner rows appear when there is a user name, a union name or a positive user id.
                if ( !StringExtension.isNullOrEmpty(tile.DataDetailSD.userName) || !StringExtension.isNullOrEmpty(tile.DataDetailSD.unionName)|| tile.DataDetailSD.userId>0)
                {
                    // Two rows are built. With a union name, row 0 shows the user (with the
                    // occupied mark when IsOccupied) and row 1 shows the union (friend or enemy
                    // mark). Without one, row 1 shows language entry 10024.
                    for (int i = 0; i < 2; i++)
                    {
                        var groundFeature = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
                        groundFeature.transform.SetParent(ui_groundFeaturePanel);
                        groundFeature.transform.localScale = Vector3.one;
                        groundFeature.transform.localPosition = Vector3.zero;
                        groundFeature.SetActive(true);

                        ResOutputComp comp = new ResOutputComp();

                        string txet = string.Empty;
                        string showIcon = string.Empty;
                        EnumRightImageName rightIcon = EnumRightImageName.invalid;
                        if (!StringExtension.isNullOrEmpty(tile.DataDetailSD.unionName))
                        {
                            if (i == 1)
                            {
                                showIcon = "9";
                                txet = "<color=#8DD0FF>" + tile.DataDetailSD.unionName + "</color>";
                                if (tile.Belong==EnumMapTileBelongType.friend)
	                            {
                                    rightIcon = EnumRightImageName.friend;
	                            }else if (tile.Belong==EnumMapTileBelongType.enemy)
	                            {
                                    rightIcon = EnumRightImageName.enemy;
	                            }
	
                            }
                            else
                            {
                                txet = "<color=#8DD0FF>" + tile.DataDetailSD.userName + "</color>";
                                showIcon = "8";
                                if (tile.IsOccupied)
                                {
                                    rightIcon = EnumRightImageName.occupied;
                                }
                            }
                        }
                        else if (i == 0)
                        {
                            txet = "<color=#8DD0FF>" + tile.DataDetailSD.userName + "</color>";
                            showIcon = "8";
                            if (tile.IsOccupied)
                            {
                                rightIcon = EnumRightImageName.occupied;
                            }
                        }
                        else
                        {
                            showIcon = "9";
                            txet = "<color=#FF0707>" + BeanFactory.getLanguageContent(10024) + "</color>";
                        }

                        comp.DoStart(groundFeature, showIcon, txet);
                        comp.setLeftImage(rightIcon);
                    }
                    // Mail is offered for tiles not owned by the player whose owner has a positive
                    // player id.
                    if (tile.Belong != EnumMapTileBelongType.own && tile.DataSd.playerId > 0)
                    {
                        ui_MailButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        ui_MailButton.gameObject.SetActive(false);
                    }
                    

                }
            }
            else
            { 
                // Garrison tiles show only the holding union's name, and only when one is set.
                if (!StringExtension.isNullOrEmpty(tile.DataDetailSD.unionName))
                {
                    GameObject groundFeature = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
                    groundFeature.transform.SetParent(ui_groundFeaturePanel);
                    groundFeature.transform.localScale = Vector3.one;
                    groundFeature.transform.localPosition = Vector3.zero;
                    groundFeature.SetActive(true);
                    ResOutputComp comp = new ResOutputComp();
                    comp.DoStart(groundFeature, "9", "<color=#8DD0FF>" + tile.DataDetailSD.unionName + "</color>");
                }
            }
         
        }
        // 资源加成
        t_outputBean outputBean = BeanFactory.getOutputBeanById(tile.ElementTypeId);
        // The output bean lists resources as entries separated by ';', each entry being icon and
        // amount joined by '+'.
        if (outputBean != null && !StringExtension.isNullOrEmpty( outputBean.all))
        {
            string[] outputTexts =  outputBean.all.Split(';');
            for (int i = 0; i < outputTexts.Length; i++)
            {
                GameObject groundFeature = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
                groundFeature.transform.SetParent(ui_groundFeaturePanel);
                groundFeature.transform.localScale = Vector3.one;
                groundFeature.transform.localPosition = Vector3.zero;
                groundFeature.SetActive(true);

                ResOutputComp comp = new ResOutputComp();
                string[] re = outputTexts[i].Split('+');

                // Example: the entry "3+100" makes a row with icon key "3" and text "+100/h". An
                // entry without '+' makes re[1] throw IndexOutOfRangeException.
                string txet = "+" + re[1] + "/h";
                comp.DoStart(groundFeature, re[0], txet);
            }
        }

        // 驻军等级
        if (guardData != null)
        {
            // A garrison row appears only when guardLv is above 0.
            if (guardData.guardLv > 0)
            {
                GameObject groundFeature = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
                groundFeature.transform.SetParent(ui_groundFeaturePanel);
                groundFeature.transform.localScale = Vector3.one;
                groundFeature.transform.localPosition = Vector3.zero;
                groundFeature.SetActive(true);
                ResOutputComp comp = new ResOutputComp();


                string txet = string.Empty;
                if (tile.DataDetailSD != null&& tile.DataDetailSD.npcInfo!=null)
                {
                    // With NPC info the row shows remaining troops over the bean's amount, for
                    // example "Lv.3 120/300". Without it, full strength is assumed, as in "Lv.3
                    // 300/300".
                    txet = "<color=#FFD964>Lv." + guardData.guardLv + "</color> " + tile.DataDetailSD.npcInfo.remainTroopNum + "/" + guardData.guardAmount;
                }
                else
                {
                    txet = "<color=#FFD964>Lv." + guardData.guardLv + "</color> " + guardData.guardAmount + "/" + guardData.guardAmount;
                }
                comp.DoStart(groundFeature, "5", txet);
            }
        }

        // A positive recover time adds a countdown row and stores its component in occupyComp,
        // which also makes later hides stop recoverdTimeId.
        if (tile.DataDetailSD != null && tile.DataDetailSD.npcInfo!=null&& tile.DataDetailSD.npcInfo.recoverTime>0)
        {
            GameObject groundFeatureOcc = UnityEngine.Object.Instantiate(ui_groundFeatureCell.gameObject);
            groundFeatureOcc.transform.SetParent(ui_groundFeaturePanel);
            groundFeatureOcc.transform.localScale = Vector3.one;
            groundFeatureOcc.transform.localPosition = Vector3.zero;
            groundFeatureOcc.SetActive(true);

            occupyComp = new ResOutputComp();
            occupyComp.DoStart(groundFeatureOcc, "5", BeanFactory.getLanguageContent(10167));//占领倒计时
            occupyComp.updataTime(tile.DataDetailSD.npcInfo.recoverTime);
        }
        // 坐标文字及描述
        t_landNameBean landNameBean = BeanFactory.getLandNameBeanById(tile.ElementTypeId);
        // The NPC city description takes precedence over the land name description. Either one
        // adds a separator line followed by a text row sized to its content.
        t_npcCityInfoBean npcCityInfo = BeanFactory.getNPCCityInfoByCoord(tile.MCoord2, -1);
        if (landNameBean != null || npcCityInfo != null)
        {
            
            if ((landNameBean != null && !StringExtension.isNullOrEmpty(landNameBean.desc)) || npcCityInfo != null)
            {
                GameObject ui_groundFeatureLineView = GameObject.Instantiate(ui_upLineImage.gameObject);
                ui_groundFeatureLineView.transform.SetParent(ui_groundFeaturePanel);
                ui_groundFeatureLineView.transform.localScale = Vector3.one;
                ui_groundFeatureLineView.transform.localPosition = Vector3.zero;
                ui_groundFeatureLineView.SetActive(true);

                GameObject ui_groundFeatureDesText = GameObject.Instantiate(ui_groundDesText.gameObject);
                if (npcCityInfo != null)
                {
                    ui_groundFeatureDesText.GetComponent<Text>().text = npcCityInfo.desc;
                }
                else
                {
                    ui_groundFeatureDesText.GetComponent<Text>().text = landNameBean.desc;
                }
                ui_groundFeatureDesText.GetComponent<Text>().FixTextBoundsToItsContent(false, true);
                ui_groundFeatureDesText.transform.SetParent(ui_groundFeaturePanel);
                ui_groundFeatureDesText.transform.localScale = Vector3.one;
                ui_groundFeatureDesText.transform.localPosition = Vector3.zero;
                ui_groundFeatureDesText.SetActive(true);
            }
        }

        // Invisible rows stay enabled, and the scroll offset is kept across the relist so the view
        // does not jump.
        UIScrollRectEx scrollRect = ui_groundFeatureListView.gameObject.GetComponent<UIScrollRectEx>();
        scrollRect.DisableInvisileObj = false;
        float oldOffset = scrollRect.GetOffset();
        scrollRect.ReListChildern();
        scrollRect.Reposition(true, true);
        scrollRect.GotoOffset(oldOffset);
        // Vertical scrolling is turned off because the view is then resized to the full content
        // height, for example a 320-high panel makes the view, the feature view and the background
        // 320 high.
        ui_groundFeatureListView.gameObject.GetComponent<ScrollRect>().vertical = false;
        Vector2 sizeListView = ui_groundFeatureListView.gameObject.GetComponent<RectTransform>().sizeDelta;
        Vector2 sizeViewNew = new Vector2(sizeListView.x, ui_groundFeaturePanel.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        ui_groundFeatureListView.gameObject.GetComponent<RectTransform>().sizeDelta = sizeViewNew;

        Vector2 size = new Vector2(ui_groundFeatureView.gameObject.GetComponent<RectTransform>().sizeDelta.x,sizeViewNew.y);
        ui_groundFeatureView.gameObject.GetComponent<RectTransform>().sizeDelta = size;
        ui_groundFeaturePanelBg.GetComponent<RectTransform>().sizeDelta = size;

        // Priority: a random event panel wins, then a trade panel, and only otherwise the feature
        // view. Both early returns skip the empty-panel check below.
        ui_groundFeatureView.gameObject.SetActive(false);
        ui_RandomEvtPrefab.gameObject.SetActive(false);
        ui_TradeEvtPrefab.gameObject.SetActive(false);
        MapRandomEvent mapEventData = SingletonEx<DataMgr>.Singleton.getMapRandomEvt(tile.MCoord2);
        if (mapEventData!=null)
        {
            ui_RandomEvtPrefab.gameObject.SetActive(true);
            ui_RandomEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            randomEvtComp.update(mapEventData);
            return;
        }
        if (tile.DataDetailSD != null && tile.DataDetailSD.mapTradeData != null && tile.DataDetailSD.mapTradeData.cId != 0)
        {
            ui_TradeEvtPrefab.gameObject.SetActive(true);
            ui_TradeEvtPrefab.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            mapTradeEvtComp.update(tile);
            return;
        }
        ui_groundFeatureView.gameObject.SetActive(true);
        // The background hides only when no rows were added and neither the avoid-battle badge nor
        // the mail button is showing.
        if (ui_groundFeaturePanel.childCount == 0 && !ui_mianzhanBg.gameObject.activeSelf && !ui_MailButton.gameObject.activeSelf)
        {
            ui_groundFeaturePanelBg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示右边功能猜测
    /// </summary>
    public void DisplayRightView() {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var tm = t.GetMethod("DisplayRightView", CLRSharp.MethodParamList.constEmpty());
            if (tm == null)
            {
                displayRightViewInfo();
            }
            else {
                LSHelp.CallMethod(t, lsInstance, "DisplayRightView");
            }
        }
        else
        {
            displayRightViewInfo();
        }
    }
    public void displayRightViewInfo()
    {
        // mask 为了动画中的菜单过多need mask
        ui_functionListPanel.gameObject.GetComponent<Mask>().showMaskGraphic = true;




        // The build event is looked up at the tile's city coordinate here, not its own coordinate
        // as in displayBottomInfo.
        MapBuildEvent mapBuildEvent = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(tile.starId, tile.MCityCoord);
        bool isBuilding = false;
        if (tile.DataSd != null)
        {
            isBuilding = tile.DataSd.isBuilding;
        }
        // A pending build, dismantle or give-up counts as building, which hides the build button
        // below.
        if (mapBuildEvent != null)
        {
            if (mapBuildEvent.type == MapBuildEvtType.build || mapBuildEvent.type == MapBuildEvtType.dismantle || mapBuildEvent.type == MapBuildEvtType.giveUp)
            {
                isBuilding = true;
            }
        }
        // The build button starts hidden. Only own, non-building tiles can turn it back on.
        ui_BuildButton.gameObject.SetActive(false);
        // 建筑
        if (tile.Belong == EnumMapTileBelongType.own && !isBuilding)
        {

            if (tile.elementType == TileTypeEnum.ZhuJiDi
                || tile.elementType == TileTypeEnum.FenJiDi
                || tile.elementType == TileTypeEnum.BingZhan
                || tile.elementType == TileTypeEnum.BaoLei
                || tile.elementType == TileTypeEnum.ShaoSuo)
            {
                // Base-like tiles offer EnterCity only when they belong to one of the player's
                // cities.
                if (tile.isBelongMyCity)
                {
                    setButtonIdForActive(ui_BuildButton, TileMenuButtonType.EnterCity);
                }
            }
            else if (tile.elementType == TileTypeEnum.res)
            {
                // Own resource tiles offer ToBuild only when no build event of any kind is pending
                // there.
                if (mapBuildEvent == null)
                {
                    setButtonIdForActive(ui_BuildButton, TileMenuButtonType.ToBuild);
                }
            }
        }

        t_buttonBean tileMenuButtonBean = BeanFactory.getTileMenuButtonListByElementType(tile.ElementTypeId);
        string buttonStr = string.Empty;
        if (tileMenuButtonBean != null)
        {
            // nature uses list 0 and own uses list 1. Union uses list 3 when this tile or the
            // player's own union is occupied, otherwise list 2. Peace, enemy and friend all use
            // list 3. Any other belong type leaves the string empty.
            switch (tile.Belong)
            {
                case EnumMapTileBelongType.nature:
                    buttonStr = tileMenuButtonBean.buttonList0;
                    break;
                case EnumMapTileBelongType.own:
                    buttonStr = tileMenuButtonBean.buttonList1;
                    break;
                case EnumMapTileBelongType.union:
                    if (tile.IsOccupied|| SingletonEx<DataMgr>.Singleton.isOccupied())
                    {
                        buttonStr = tileMenuButtonBean.buttonList3;
                    }
                    else
                    {
                        buttonStr = tileMenuButtonBean.buttonList2;
                    }
                    break;
                case EnumMapTileBelongType.peace:
                    buttonStr = tileMenuButtonBean.buttonList3;
                    break;
                case EnumMapTileBelongType.enemy:
                    buttonStr = tileMenuButtonBean.buttonList3;
                    break;
                case EnumMapTileBelongType.friend:
                    buttonStr = tileMenuButtonBean.buttonList3;
                    break;
            }
        }
        setBtnWithString(buttonStr);

        // Only active children count toward the height, since setBtnWithString has just switched
        // the function buttons on or off.
        ZUIGridLayoutGroup layoutGrop = ui_functionListPanel.GetComponent<ZUIGridLayoutGroup>();
        int childCnt = 0;
        for (int i = 0; i < ui_functionListPanel.childCount; i++)
        {
            if (ui_functionListPanel.GetChild(i).gameObject.activeSelf)
            {
                childCnt++;
            }
        }
        float funcListHeight = layoutGrop.constraintCount * layoutGrop.cellSize.y + (layoutGrop.constraintCount - 1) * layoutGrop.spacing.y;
        if (childCnt > 0)
        {
            // Example: cell height 60, spacing 10, three visible buttons and padding 5 and 5 give
            // 180 + 20 + 10 = 210. With none, only the 10 of padding remains.
            funcListHeight = layoutGrop.cellSize.y * childCnt + (childCnt - 1) * layoutGrop.spacing.y + layoutGrop.padding.top + layoutGrop.padding.bottom;
        }
        else
        {
            funcListHeight = layoutGrop.padding.top + layoutGrop.padding.bottom;
        }
        Vector2 funcViewSize = ui_functionViewAnim.GetComponent<RectTransform>().sizeDelta;
        Vector2 newFuncViewSize = new Vector2(funcViewSize.x, funcListHeight);
        ui_functionViewAnim.GetComponent<RectTransform>().sizeDelta = newFuncViewSize;

        Vector2 funcBgSize = ui_functionPanelBg.GetComponent<RectTransform>().sizeDelta;
        Vector2 newFuncBgSize = new Vector2(funcBgSize.x, ui_functionViewAnim.GetComponent<RectTransform>().sizeDelta.y);
        // When the build button is visible, the background is made taller by its height so it
        // covers both.
        if (ui_BuildButton.gameObject.activeSelf)
        {
            ui_functionPanelBg.GetComponent<RectTransform>().sizeDelta = new Vector2(newFuncBgSize.x, newFuncBgSize.y + ui_BuildButton.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            ui_functionPanelBg.GetComponent<RectTransform>().sizeDelta = newFuncBgSize;
        }
    }
    /// <summary>
    /// 显示驻防界面信息
    /// </summary>
    public void DisplaySzView() {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            var tm = t.GetMethod("DisplaySzView", CLRSharp.MethodParamList.constEmpty());
            if (tm == null)
            {
                DisplaySzViewInfo();
            }
            else {
                LSHelp.CallMethod(t, lsInstance, "DisplaySzView");
            }
        }
        else
        {
            DisplaySzViewInfo();
        }
    }
    /// <summary>
    /// NPC info on the tile's detail data decides which garrison sub-panel shows. Without detail
    /// data the unoccupied layout is used.
    /// </summary>
    public void DisplaySzViewInfo()
    {
        NPCInfo npcInfo = null;
        if (tile.DataDetailSD != null)
        {
            npcInfo = tile.DataDetailSD.npcInfo;
        }
        if (npcInfo != null)
        {
            // A positive union id shows the occupied panel with rank lists. Zero or less shows the
            // unoccupied panel with rewards.
            ui_UnoccupyPanel.gameObject.SetActive(npcInfo.unionId <= 0);
            ui_OccupyPanel.gameObject.SetActive(npcInfo.unionId > 0);
            if (npcInfo.unionId > 0)
            {
                ui_ShouzhanDistribute.text = BeanFactory.getLanguageContent(10168);
                ui_ShouzhanUnionText.text = BeanFactory.getLanguageContent(10169);
                ui_ShouzhanUnionName.text = npcInfo.unionName;
                ui_ShouzhanUnionText.FixTextBoundsToItsContent(true, false);
                ui_ShouzhanUnionName.FixTextBoundsToItsContent(true, false);
                // 首占奖励
                float oldOffset = ui_ShouzhanUnion.GetOffset();
                ui_ShouzhanUnion.ReListChildern();
                ui_ShouzhanUnion.Reposition(true, true);
                ui_ShouzhanUnion.GotoOffset(oldOffset);

                ui_LeaderText.text = BeanFactory.getLanguageContent(20016);
                ui_LeaderName.text = npcInfo.leaderName;
                ui_LeaderText.FixTextBoundsToItsContent(true, false);
                ui_LeaderName.FixTextBoundsToItsContent(true, false);
                // 当前领土
                oldOffset = ui_UnionLeaderList.GetOffset();
                ui_UnionLeaderList.ReListChildern();
                ui_UnionLeaderList.Reposition(true, true);
                ui_UnionLeaderList.GotoOffset(oldOffset);

                // Same delete-index-0 loop as the feature panel. It empties the kill ranking
                // before rebuilding it from sdRankList.
                for (int i = 0; i < ui_MiediRankContent.childCount; i++)
                {
                    UnityEngine.Object.DestroyImmediate(ui_MiediRankContent.GetChild(i).gameObject);
                    i--;
                }
                // Rows are numbered from 1 in list order, so the first entry of sdRankList shows
                // as rank 1.
                for (int i = 0; i < npcInfo.sdRankList.Count; i++)
                {
                    GameObject rankObj = GameObject.Instantiate(ui_RankCell.gameObject);
                    rankObj.transform.SetParent(ui_MiediRankContent);
                    rankObj.transform.localScale = Vector3.one;
                    rankObj.transform.localPosition = Vector3.zero;
                    rankObj.SetActive(true);
                    SzRank rankData = npcInfo.sdRankList[i];
                    RankCellComp rankCom = new RankCellComp();
                    rankCom.DoStart(rankObj, i + 1, rankData.userName, rankData.num, BeanFactory.getLanguageContent(10170));
                }

                for (int i = 0; i < ui_GongchengRankContent.childCount; i++)
                {
                    UnityEngine.Object.DestroyImmediate(ui_GongchengRankContent.GetChild(i).gameObject);
                    i--;
                }
                // The siege ranking is rebuilt the same way from gcRankList, with language entry
                // 10171 as its unit label.
                for (int i = 0; i < npcInfo.gcRankList.Count; i++)
                {
                    GameObject rankObj = GameObject.Instantiate(ui_RankCell.gameObject);
                    rankObj.transform.SetParent(ui_GongchengRankContent);
                    rankObj.transform.localScale = Vector3.one;
                    rankObj.transform.localPosition = Vector3.zero;
                    rankObj.SetActive(true);
                    SzRank rankData = npcInfo.gcRankList[i];
                    RankCellComp rankCom = new RankCellComp();
                    rankCom.DoStart(rankObj, i + 1, rankData.userName, rankData.num, BeanFactory.getLanguageContent(10171));
                }

            }
            else
            {
                ui_UnionAwardText.text = BeanFactory.getLanguageContent(10172);
                ui_RankAwardText.text = BeanFactory.getLanguageContent(10173);
                t_guardBean  myGuardData = BeanFactory.getGuardBean(tile.ElementTypeId);
                // Rewards are entries separated by ';', each being icon and text joined by '+'.
                // Example: "2+500;4+30" makes two cells, icon "2" with "500" and icon "4" with
                // "30".
                string[] awardItems = myGuardData.reward.Split(';');
                for (int i = 0; i < ui_AwardContent.childCount; i++)
                {
                    UnityEngine.Object.DestroyImmediate(ui_AwardContent.GetChild(i).gameObject);
                    i--;
                }
                for (int i = 0; i < awardItems.Length; i++)
                {
                    GameObject awardObj = GameObject.Instantiate(ui_AwardCell.gameObject);
                    awardObj.transform.SetParent(ui_AwardContent);
                    awardObj.transform.localScale = Vector3.one;
                    awardObj.transform.localPosition = Vector3.zero;
                    awardObj.SetActive(true);
                    ResOutputComp awardCom = new ResOutputComp();
                    string[] awardVal = awardItems[i].Split('+');
                    string awardText = awardVal[1];
                    awardCom.DoStart(awardObj, awardVal[0], awardText);
                }


                ui_MiediText.text = BeanFactory.getLanguageContent(10170);
                // killReward holds a single icon id and amount joined by '+'. Convert.ToInt16
                // throws for an id that is not a number within the Int16 range.
                string[] MiediList = myGuardData.killReward.Split('+');
                t_iconListBean iconBean = BeanFactory.getIconNameBeanById(Convert.ToInt16(MiediList[0]));
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MiediAwardIcon, iconBean.pic);
                ui_MiediNumText.text = MiediList[1];
                ui_MiediText.FixTextBoundsToItsContent(true, false);
                ui_MiediNumText.FixTextBoundsToItsContent(true, false);
                float oldOffset = ui_MiediList.GetOffset();
                ui_MiediList.ReListChildern();
                ui_MiediList.Reposition(true, true);
                ui_MiediList.GotoOffset(oldOffset);

                ui_GongchengText.text = BeanFactory.getLanguageContent(10171);
                // siegeReward uses the same icon-plus-amount form as killReward and fills the
                // siege reward row.
                string[] GongchengList = myGuardData.siegeReward.Split('+');
                t_iconListBean iconBean1 = BeanFactory.getIconNameBeanById(Convert.ToInt16(GongchengList[0]));
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GongchengAwardIcon, iconBean1.pic);
                ui_GongchengNumText.text = GongchengList[1];
                ui_GongchengText.FixTextBoundsToItsContent(true, false);
                ui_GongchengNumText.FixTextBoundsToItsContent(true, false);
                oldOffset = ui_GongchengList.GetOffset();
                ui_GongchengList.ReListChildern();
                ui_GongchengList.Reposition(true, true);
                ui_GongchengList.GotoOffset(oldOffset);
            }

        }
        else
        {
            // Without NPC info the tile is treated as unoccupied and the same reward rows are
            // built straight from the guard bean.
            ui_UnoccupyPanel.gameObject.SetActive(true);
            ui_OccupyPanel.gameObject.SetActive(false);
            ui_UnionAwardText.text = BeanFactory.getLanguageContent(10172);
            ui_RankAwardText.text = BeanFactory.getLanguageContent(10173);

            t_guardBean  myGuardData = BeanFactory.getGuardBean(tile.ElementTypeId);

            string[] awardItems = myGuardData.reward.Split(';');

            for (int i = 0; i < ui_AwardContent.childCount; i++)
            {
                UnityEngine.Object.DestroyImmediate(ui_AwardContent.GetChild(i).gameObject);
                i--;
            }
            for (int i = 0; i < awardItems.Length; i++)
            {
                GameObject awardObj = GameObject.Instantiate(ui_AwardCell.gameObject);
                awardObj.transform.SetParent(ui_AwardContent);
                awardObj.transform.localScale = Vector3.one;
                awardObj.transform.localPosition = Vector3.zero;
                awardObj.SetActive(true);
                ResOutputComp awardCom = new ResOutputComp();
                string[] awardVal = awardItems[i].Split('+');
                string awardText = awardVal[1];
                awardCom.DoStart(awardObj, awardVal[0], awardText);
            }

            ui_MiediText.text = BeanFactory.getLanguageContent(10170);
            string[] MiediList = myGuardData.killReward.Split('+');
            t_iconListBean iconBean = BeanFactory.getIconNameBeanById(Convert.ToInt16(MiediList[0]));
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MiediAwardIcon, iconBean.pic);
            ui_MiediNumText.text = MiediList[1];
            ui_MiediText.FixTextBoundsToItsContent(true, false);
            ui_MiediNumText.FixTextBoundsToItsContent(true, false);
            float oldOffset = ui_MiediList.GetOffset();
            ui_MiediList.ReListChildern();
            ui_MiediList.Reposition(true, true);
            ui_MiediList.GotoOffset(oldOffset);

            // 攻城奖励
            ui_GongchengText.text = BeanFactory.getLanguageContent(10171);
            string[] GongchengList = myGuardData.siegeReward.Split('+');
            t_iconListBean iconBean1 = BeanFactory.getIconNameBeanById(Convert.ToInt16(GongchengList[0]));
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GongchengAwardIcon, iconBean1.pic);
            ui_GongchengNumText.text = GongchengList[1];
            ui_GongchengText.FixTextBoundsToItsContent(true, false);
            ui_GongchengNumText.FixTextBoundsToItsContent(true, false);
            oldOffset = ui_GongchengList.GetOffset();
            ui_GongchengList.ReListChildern();
            ui_GongchengList.Reposition(true, true);
            ui_GongchengList.GotoOffset(oldOffset);
        }
    }

    /// <summary>
    /// 设置按钮对
    /// </summary>
    /// <param name="btnsString"></param>
    public void setBtnWithString(string btnsString)
    {
        // An empty list returns before any panel or button is touched, so their states from the
        // previous tile remain.
        if (StringExtension.isNullOrEmpty(btnsString))
        {
            return;
        }
        // Ids 1 and 2 (EnterCity and ToBuild in MenuButtonHandle) are removed because the separate
        // build button handles them.
        List<int> buttonList = StringExtension.splitStringToIntList(btnsString, ';');
        if (buttonList.Contains(1))
        {
            buttonList.Remove(1);
        }
        if (buttonList.Contains(2))
        {
            buttonList.Remove(2);
        }
        // Dispatch (7) is removed while the tile's data marks it as building.
        if (tile.DataSd != null && tile.DataSd.isBuilding && buttonList.Contains(7))
        {
            buttonList.Remove(7);
        }
        // Without trade data, loot (30) is removed. With trade data, scout (3) is removed instead,
        // so only one of the two can appear.
        if (tile.DataDetailSD == null || tile.DataDetailSD.mapTradeData == null || tile.DataDetailSD.mapTradeData.cId == 0){
            if(buttonList.Contains(30))buttonList.Remove(30);
        }else{
            if (buttonList.Contains(3)) buttonList.Remove(3);
        }

        bool isCanDeclareWark = false;
        bool isDeclareWark = false;
        // Declaring war needs the union right and a tile held by a different union with positive
        // id, plus detail data for the prestige check.
        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.declaredWar) 
            && tile.DataSd != null && tile.DataDetailSD != null && tile.DataSd.unionId > 0 && tile.DataSd.unionId != SingletonEx<DataMgr>.Singleton.user.myUnion.unionId)
        {
            int unionPrestige = tile.DataDetailSD.unionPrestige;
            int minUnionPrestige =  BeanFactory.getAnythingBean(115).value;
            // When the tile union's prestige reaches the configured minimum, the button is
            // allowed. isDeclareWark then marks it grey if the player's union is occupied, the
            // tile has a leader support union, or a union war is already running.
            if (unionPrestige >= minUnionPrestige){
                isCanDeclareWark = true;
                long leaderSupUnionId = tile.DataDetailSD.leaderSupUnionId;
                if (SingletonEx<DataMgr>.Singleton.user.occupyUnion!=null && SingletonEx<DataMgr>.Singleton.user.occupyUnion.unionId > 0)
                {
                    isDeclareWark = true;
                }
                else if (leaderSupUnionId>0)
                {
                    isDeclareWark = true;
                }else if (tile.isInUnionBattle || SingletonEx<DataMgr>.Singleton.user.unionWarStatus!=EnmuDeclareState.normalState)
                {
                    isDeclareWark = true;
                }
            }
            
        }

        // Without permission or enough prestige, declare war (28) is removed entirely instead of
        // greyed.
        if(buttonList.Contains(28) && !isCanDeclareWark){
            buttonList.Remove(28);
        }
        // A tile occupied by the player's union shows only garrison (8). A tile the player
        // occupies shows nothing, because that check runs second.
        if(tile.IsOccupiedByMyUnion ){ 
            buttonList.Clear();
            buttonList.Add(8);}

        if (tile.IsOccupySelf)
        {
            buttonList.Clear();
        }
        // Garrison is then removed if the player's prestige is below configured value 225, so on a
        // union-occupied tile the list can end up empty.
        if (buttonList.Contains(8) && SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(225).value)
        {
            buttonList.Remove(8);
        }


        // The background stays visible when the build button is, even with an empty list. The list
        // panel itself shows only when it has buttons.
        ui_functionPanelBg.gameObject.SetActive((buttonList.Count > 0 || ui_BuildButton.gameObject.activeSelf));
        ui_functionListPanel.gameObject.SetActive((buttonList.Count > 0));
        setAllFuncBtnActive(false);
        for (int i = 0; i < buttonList.Count; i++)
        {
            // Each id is cast to the enum. Ids without a case, such as a leftover 1 or 2, or an
            // unknown id, log a configuration error.
            TileMenuButtonType id = (TileMenuButtonType)buttonList[i];
            switch (id)
            {
                case TileMenuButtonType.ZhanLing:
                    setButtonIdForActive(ui_zhanLing, id);
                    break;
                case TileMenuButtonType.ZhenYa:
                    setButtonIdForActive(ui_zhenYa, id);
                    // Pressing down shows a random-event tip when the tile has a map random event,
                    // and then passes 29 to setBtnview.
                    MapRandomEvent mapEventData = SingletonEx<DataMgr>.Singleton.getMapRandomEvt(tile.MCoord2);
                    ui_randomEvtTipImage.gameObject.SetActive(mapEventData != null);
                    if (mapEventData != null)
                    {
                        getTileMenuButton(ui_zhenYa).setBtnview(29);
                    }
                    break;
                case TileMenuButtonType.CaiJi:
                    // Below the prestige threshold the collect button is registered and greyed,
                    // then hidden, so it has an id but is not shown.
                    if (SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(212).value)
                    {
                        setButtonIdForActive(ui_caiJi, id, true);
                        ui_caiJi.gameObject.SetActive(false);
                    }
                    else 
                    {
                        // On first sight, a lock record with isLock 0 is stored under caiji plus
                        // the user id. playFunctionBtnAni later finds it and shows the red-dot tip
                        // until CaiJi sets isLock to 1.
                        if (!LocalPlayerPrefs.HasKey("caiji" + SingletonEx<DataMgr>.Singleton.user.userId))
                        {
                            isLockFunction tileMenuLock = new isLockFunction();
                            tileMenuLock.isLock = 0;
                            string data = JsonUtility.ToJson(tileMenuLock);
                            LocalPlayerPrefs.SetString("caiji" + SingletonEx<DataMgr>.Singleton.user.userId, data);
                        }
                        else
                        {
                            string str = LocalPlayerPrefs.GetString("caiji" + SingletonEx<DataMgr>.Singleton.user.userId);
                            isLockFunction tileMenuLock = JsonUtility.FromJson<isLockFunction>(str);
                            //红点提示
                            if (tileMenuLock.isLock != 0)
                            {
                                ui_CaijiTipImage.gameObject.SetActive(false);
                            }
                        }
                        setButtonIdForActive(ui_caiJi, id);
                    }
                    break;
                case TileMenuButtonType.YanXi:
                    if (SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(213).value)
                    {
                        setButtonIdForActive(ui_yanXi, id, true);
                        ui_yanXi.gameObject.SetActive(false);
                    }
                    else {
                        if (!LocalPlayerPrefs.HasKey("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId))
                        {
                            isLockFunction tileMenuLock = new isLockFunction();
                            tileMenuLock.isLock = 0;
                            string data = JsonUtility.ToJson(tileMenuLock);
                            LocalPlayerPrefs.SetString("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId, data);
                        }
                        else
                        {
                            string str = LocalPlayerPrefs.GetString("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId);
                            isLockFunction tileMenuLock = JsonUtility.FromJson<isLockFunction>(str);
                            //红点提示
                            if (tileMenuLock.isLock != 0)
                            {
                                ui_YanxiTipImage.gameObject.SetActive(false);
                            }
                        }
                        setButtonIdForActive(ui_yanXi, id);
                    }
                    break;
                case TileMenuButtonType.PaiQian:
                    setButtonIdForActive(ui_paiQian, id);
                    break;
                case TileMenuButtonType.ZhuShou:
                    setButtonIdForActive(ui_zhuFang, id);
                    break;

                case TileMenuButtonType.declareWar:
                    // Declare war stays clickable but greyed when isDeclareWark is set. declareWar
                    // then explains the block with a notice.
                    setButtonIdForActive(ui_declareWar,id,isDeclareWark);
                    break;
                case TileMenuButtonType.jielue:
                    setButtonIdForActive(ui_jieLue, id);
                    break;
                default:
                    Debug.LogError("地图块菜单功能按钮 配置表出错");
                    break;

            }
        }
    }

    public void playFunctionBtnAni(float delay)
    {
        // The collect tip appears only when the prefs record exists, prestige meets bean 212, and
        // the record's isLock is still 0. Clicking CaiJi stores 1 and ends it.
        if (!LocalPlayerPrefs.HasKey("caiji" + SingletonEx<DataMgr>.Singleton.user.userId) || SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(212).value)
        {
            ui_CaijiTipImage.gameObject.SetActive(false);
        }else {
            string str = LocalPlayerPrefs.GetString("caiji" + SingletonEx<DataMgr>.Singleton.user.userId);
            isLockFunction tileMenuLock = JsonUtility.FromJson<isLockFunction>(str);
            //红点提示
            if (tileMenuLock.isLock == 0)
            {
                ui_CaijiTipImage.gameObject.SetActive(true);
                if (ui_CaijiTipImage.gameObject.activeSelf)
                {
                    //功能模型
                    SingletonEx<CommonCtr>.Singleton.addEffect("anniubiankuang01", ui_modelRawCaijiImage);
                }
            }
            else
            {
                ui_CaijiTipImage.gameObject.SetActive(false);
            }
        }
        // The exercise tip follows the same rules with the yanxi key and prestige bean 213.
        if (!LocalPlayerPrefs.HasKey("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId) || SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(213).value)
        {
            ui_YanxiTipImage.gameObject.SetActive(false);
        }
        else
        {
            string str = LocalPlayerPrefs.GetString("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId);
            isLockFunction tileMenuLock = JsonUtility.FromJson<isLockFunction>(str);
            //红点提示
            if (tileMenuLock.isLock == 0)
            {

                ui_YanxiTipImage.gameObject.SetActive(true);
                if (ui_YanxiTipImage.gameObject.activeSelf)
                {
                    //功能模型
                    SingletonEx<CommonCtr>.Singleton.addEffect("anniubiankuang01", ui_modelRawYanxiImage);
                }
            }
            else
            {
                ui_YanxiTipImage.gameObject.SetActive(false);
            }
        }
        // The occupy tip is a one-shot request. The flag is cleared on use, and the tip pulses
        // only if the ZhanLing button is visible.
        if (SingletonBase<TaskToshowZhanLinMenuTip>.Singleton.isSHowZhangling)
        {
            SingletonBase<TaskToshowZhanLinMenuTip>.Singleton.isSHowZhangling = false;
            ui_zhanLingTipImage.gameObject.SetActive(ui_zhanLing.gameObject.activeSelf);
            functionBtnAni(ui_zhanLingTipImage, delay);
        }
        else {
            ui_zhanLingTipImage.gameObject.getOrAddComponent<CanvasGroup>().DOKill();
            ui_zhanLingTipImage.gameObject.SetActive(false);
        }


        // A pending menu tip type overrides the red-dot results above for collect, exercise and
        // give-up, then is reset to invalid so it fires once.
        if (SingletonBase<TaskToShowSomeMenuTip>.Singleton.type!= EnmuMenuTip.invalid)
        {
            if (SingletonBase<TaskToShowSomeMenuTip>.Singleton.type == EnmuMenuTip.caiji)
            {
                ui_CaijiTipImage.gameObject.SetActive(ui_caiJi.gameObject.activeSelf);
                if (ui_CaijiTipImage.gameObject.activeSelf)
                {
                    //功能模型
                    SingletonEx<CommonCtr>.Singleton.addEffect("anniubiankuang01", ui_modelRawCaijiImage);
                }
            }
            else
            {
                ui_CaijiTipImage.gameObject.SetActive(false);
            }
            if (SingletonBase<TaskToShowSomeMenuTip>.Singleton.type == EnmuMenuTip.yanxi)
            {
                ui_YanxiTipImage.gameObject.SetActive(ui_yanXi.gameObject.activeSelf);
                if (ui_YanxiTipImage.gameObject.activeSelf)
                {
                    //功能模型
                    SingletonEx<CommonCtr>.Singleton.addEffect("anniubiankuang01", ui_modelRawYanxiImage);
                }
            }
            else
            {
                ui_YanxiTipImage.gameObject.SetActive(false);
            }

            if (SingletonBase<TaskToShowSomeMenuTip>.Singleton.type == EnmuMenuTip.fangqi)
            {
                ui_giveupTipImage.gameObject.SetActive(ui_giveupButton.gameObject.activeSelf);
                functionBtnAni(ui_giveupTipImage, delay);
            }
            else
            {
                ui_giveupTipImage.gameObject.getOrAddComponent<CanvasGroup>().DOKill();
                ui_giveupTipImage.gameObject.SetActive(false);
            }
            SingletonBase<TaskToShowSomeMenuTip>.Singleton.type = EnmuMenuTip.invalid;
        }
        

    }

    /// <summary>
    /// Restarts the tip's pulse from alpha 0. Each finished fade pair calls this again with no
    /// delay, so the loop ends only when the tip is inactive at the start of a call.
    /// </summary>
    public void functionBtnAni(Transform tran, float delay)
    {
        float timeScale = 1f;
        tran.gameObject.getOrAddComponent<CanvasGroup>().DOKill();
        tran.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        if (!tran.gameObject.activeSelf)
        {
            return;
        }
        TweenerMgr.dispalyAni(tran, () =>
        {
            TweenerMgr.dispalyAni(tran, () =>{ 
                functionBtnAni(tran, 0);
            }, delay, 1, 1, 0, timeScale, AnimType.fadeAni, false);
        }, delay, 1, 0, 1, timeScale, AnimType.fadeAni, false);

    }
    /// <summary>
    /// 障碍地块
    /// </summary>
    public void BarrierMenuView()
    {
        //障碍
        if (tile.elementType == TileTypeEnum.ZhangAi)
        {
            // Barrier tiles with trade data hide this panel. Their trade panel shows from
            // displayLeftViewInfo instead.
            if (tile.DataDetailSD != null && tile.DataDetailSD.mapTradeData != null && tile.DataDetailSD.mapTradeData.cId != 0)
            {
                ui_ZhangAiPanelBg.gameObject.SetActive(false);
                

            }
            else
            {
                ui_PosName.text = tile.getTileNameByTile(true);

                t_starDesBean starInfo = BeanFactory.getStarDesBean(tile.starId);
                // A missing star bean leaves the star name empty instead of failing.
                ui_PosStarName.text = starInfo == null ? "" : starInfo.name;
                ui_PosValue.text = ToolsEx.coordToString(tile.MCoord2);

                t_landNameBean landNameBean = BeanFactory.getLandNameBeanById(tile.ElementTypeId);
                if (landNameBean!=null)
                {
                    // The tip text is set only when a land name bean exists, so otherwise the
                    // previous barrier's tip stays.
                    ui_ZhangAiTipTxt.text = landNameBean.tip;
                }
                ui_ZhangAiPanelBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
                ui_ZhangAiPanelBg.gameObject.SetActive(true);
            }
        }
        else
        {
            ui_ZhangAiPanelBg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// disTile keeps the selection ring while the main interface fades and the building info view
    /// is pushed. The map is hidden once that view is ready.
    /// </summary>
    public void onBuildCity()
    {
        hideTileMenu(HideType.disTile);
        SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
        {
            SingletonTemplate<UIMgr>.Singleton.PushView<BuildingInfoView>(true, LoadingType.invalid, (view) =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
            }, true);
        });
    }
    /// <summary>
    /// 资源地块
    /// </summary>
    public void ResMenuView()
    {

    }
    /// <summary>
    /// 太空要塞
    /// </summary>
    public void TaiKongYaoSaiMenuView()
    {

    }
    /// <summary>
    /// 兵站
    /// </summary>
    public void BingZhanMenuView()
    {

    }
    /// <summary>
    /// 哨所
    /// </summary>
    public void ShaoSuoMenuView()
    {
        
    }
    /// <summary>
    /// 堡垒
    /// </summary>
    public void BaoLeiMenuView()
    {
    }
    /// <summary>
    /// 基地
    /// </summary>
    public void JiDiMenuView()
    {
    }
    /// <summary>
    /// 商队
    /// </summary>
    public void ShangDuiMenuView()
    {
    }
    /// <summary>
    /// 越迁站
    /// </summary>
    public void YueQianZhanMenuView()
    {

    }

    public void MenuButtonHandle(Button btn)
    {

        // Unregistered buttons keep id -1, and ids without a case, such as 29, fall through
        // without doing anything.
        int id = -1;
        TileMenuButton tileBtn= getTileMenuButton(btn);
        if (tileBtn!=null)
        {
            id = tileBtn.btnId;
        }
        switch (id)
        {
            case 1://进入城市
                EnterCity();
                break;
            case 2://如要建筑
                ToBuild(tileBtn);
                break;
            case 3://侦查
                ZhanLing(tileBtn);
                break;
            case 4://占领
                ZhenYa(tileBtn);
                break;
            case 5://采集
                CaiJi(tileBtn);
                break;
            case 6://演习
                YanXi(tileBtn);
                break;
            case 7://派遣
                PaiQian(tileBtn);
                break;
            case 8://驻守
                ZhuShou(tileBtn);
                break;
            case 9://标记界面
                BiaoJi(); 
                break;
            case 10://标记界面
                CancelBiaoJi();
                break;
            case 11://放弃界面
                FangQi(); 
                break;
            case 12://放弃界面
                CancelFangQi();
                break;

            case 13://联盟标记
                UnionBiaoJi();
                break;
            case 14://取消联盟标记
                CancelUnionBiaoJi();
                break;
            case 28://宣战
                declareWar(tileBtn);
                break;
            case 30://劫掠
                JieLue(tileBtn);
                break;
        }
    }

    /// <summary>
    /// 显示建造面板
    /// </summary>
    public void EnterCity()
    {
        Debug.LogError("进入城市 加屏蔽");

        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "EnterCity");
        }
        else
        {
            hideTileMenu();

            // If the map centre is already within 0.1 of the city coordinate on both axes, the
            // building interface opens at once. Otherwise the map first moves there over 0.5
            // seconds.
            if (RegionMapManager.Singleton.CenterPos2D.x - tile.MCityCoord.x < 0.1f && RegionMapManager.Singleton.CenterPos2D.x - tile.MCityCoord.x > -0.1f &&
            RegionMapManager.Singleton.CenterPos2D.y - tile.MCityCoord.y < 0.1f && RegionMapManager.Singleton.CenterPos2D.y - tile.MCityCoord.y > -0.1f)
            {
                displayBuildinginterface();
            }
            else
            {
                RegionMapManager.Singleton.toMoveToCoordinate(tile.MCityCoord, () =>
                {
                    displayBuildinginterface();
                }, 0.5f, 0f);
            }
        }
    }

    public void displayBuildinginterface()
    {
        // Loads the list of cities for group -1 into the building interface model, and stores the
        // index of this tile's city as curIndex. If no match is found, curIndex keeps its previous
        // value.
        City city = SingletonEx<DataMgr>.Singleton.getCityByCoord(tile.starId, tile.MCityCoord);
        CityTroopGroup group = new CityTroopGroup(-1);
        SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = group.cityTroop;
        for (int i = 0, length = group.cityTroop.Count; i < length; i++)
        {
            if (city.uId == group.cityTroop[i].city.uId)
            {
                SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex = i;
                break;
            }
        }
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            SingletonEx<GuideCtr>.Singleton.displayMask(true);
        }

        SingletonEx<MainInterfaceCtr>.Singleton.hideTroopInfo();



        // The camera tilts 17 degrees less on X and its target drops 3.9 units on Y. Both moves
        // run over 0.5 seconds once the building interface view is pushed.
        Vector3 euAn = new Vector3(RegionMapManager.Singleton.mapCamera.transform.eulerAngles.x - 17f, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.y, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.z);
        Vector3 pos = new Vector3(RegionMapManager.Singleton.CenterPos.x, RegionMapManager.Singleton.CenterPos.y - 3.9f, RegionMapManager.Singleton.CenterPos.z);
        SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.hideGlassEffect();
            SingletonTemplate<UIMgr>.Singleton.PushView<BuildingInterfaceView>(true, LoadingType.invalid, (view) =>
            {
                RegionMapManager.Singleton.DoCameraMove(pos, 0.5f, true, (endCoord) =>
                {
                });
                RegionMapManager.Singleton.mapCamera.transform.DORotate(euAn, 0.5f);

            }, true);
            RegionMapManager.Singleton.toZoomIn();
        });
    }


    /// <summary>
    /// 建造资源地块
    /// </summary>
    public void ToBuild(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "ToBuild",  LSHelp.context.environment.GetType(typeof(TileMenuButton)),tileBtn);
        }
        else
        {
            // Resource building opens the map build view for this star and coordinate after the
            // menu starts hiding.
            hideTileMenu();
            SingletonEx<MainInterfaceCtr>.Singleton.showMapBuildView(tile.starId, tile.MCoord2);
        }
    }
    /// <summary>
    /// 标记
    /// </summary>
    public void BiaoJi()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "BiaoJi");
        }
        else
        {
            // The user's total mark count is compared with configured value 155. Example: a limit
            // of 20 with 20 marks already placed shows a notice and keeps the menu open.
            if (BeanFactory.getAnythingBean(155).value <= SingletonEx<DataMgr>.Singleton.getAllMapMark().Count)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20210), 2, true);
                return;
            }
            hideTileMenu();
            Message.MapMark markData = new Message.MapMark();
            // uId 0 and the normal mark type describe a new mark. The edit panel then lets the
            // user name it, starting from the tile's mark name.
            markData.uId = 0;
            markData.type = Message.MapMarkTypeEnum.MarkTypeNormal;
            markData.starId = tile.starId;
            markData.pos = new Message.Point();
            markData.pos.x = (int)tile.MCoord2.x;
            markData.pos.y = (int)tile.MCoord2.y;
            markData.name = tile.getTileMarkNameByTile(true);
            SingletonEx<CommonCtr>.Singleton.showMapMarkModifyPanel(markData);
        }
    }
    /// <summary>
    /// 取消标记
    /// </summary>
    public void CancelBiaoJi()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "CancelBiaoJi");
        }
        else
        {
            hideTileMenu();
            // The mark is looked up again after hiding, and the remove request is sent only if one
            // still exists.
            MapMark curUserMapMark = SingletonEx<DataMgr>.Singleton.getUserMapMarkByCoord(tile.starId, tile.MCoord2);
            if (curUserMapMark != null)
            {
                SingletonEx<MapMarkCtr>.Singleton.reqMapMark(curUserMapMark, Message.DataHandleType.remove);
            }
        }
    }
    /// <summary>
    /// 联盟标记
    /// </summary>
    public void UnionBiaoJi()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "UnionBiaoJi");
        }
        else
        {
            // Permission is checked before the count limit (configured value 70). Either failure
            // shows a notice without hiding the menu.
            if (!SingletonEx<DataMgr>.Singleton.isCanUnionMark())
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20209), 2, true);
                return;
            }
            if (SingletonEx<DataMgr>.Singleton.getUnionMarkCount() >= BeanFactory.getAnythingBean(70).value)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20208), 2, true);
                return;
            }
            hideTileMenu();

            Point point = new Point();
            point.x = (int)tile.MCoord2.x;
            point.y = (int)tile.MCoord2.y;
         

            SingletonEx<CommonCtr>.Singleton.showCreatUnionMarkView(tile.starId, point, tile.getTileNameByTile(true));

        }
    }
    /// <summary>
    /// 联盟取消标记
    /// </summary>
    public void CancelUnionBiaoJi()
    {

        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "CancelUnionBiaoJi");
        }
        else
        {
            hideTileMenu();
            Point point = new Point();
            point.x = (int)tile.MCoord2.x;
            point.y = (int)tile.MCoord2.y;
            // The same union mark handler is used with empty name and text and true as its last
            // argument.
            SingletonEx<UnionMarkCtr>.Singleton.reqHandlerUnionMark(tile.starId, point, "", "", true);
        }

      
    }
    /// <summary>
    /// 放弃
    /// </summary>
    public void FangQi()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "FangQi");
        }
        else
        {
            // Protected tiles cannot be given up; notice 30104 is shown and the menu stays open.
            if (tile.isAvoidBattle)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30104, 2, true);
                return;
            }
            hideTileMenu();
            SingletonEx<CommonCtr>.Singleton.giveUpTile(tile.elementType, tile.MCoord2);
        }
    }
    /// <summary>
    /// 取消放弃
    /// </summary>
    public void CancelFangQi()
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "CancelFangQi");
        }
        else
        {
            hideTileMenu();
            // Cancelling routes by the pending event type. A give-up goes to ReqGiveUpTile with
            // true, a dismantle to cancelDismantle. Any other type does nothing after the hide.
            MapBuildEvent mapBuildEvt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(tile.starId, tile.MCoord2);
            if (mapBuildEvt != null)
            {
                if (mapBuildEvt.type == MapBuildEvtType.giveUp)
                {
                    SingletonEx<RegionMapviewCtr>.Singleton.ReqGiveUpTile(true,tile.MCoord2);
                }
                else if (mapBuildEvt.type == MapBuildEvtType.dismantle)
                {
                    SingletonEx<MapBuildInfoCtr>.Singleton.cancelDismantle(tile.MCoord2);
                }
            }
        }
    }
    /// <summary>
    /// 宣战
    /// </summary>
    public void declareWar(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "declareWar", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            bool isCanDeclareWark = true;
            int errorId = 0;
            // Same conditions as setBtnWithString's grey check, tested in order. The first match
            // picks the notice: 30117 occupied union, 30118 leader support union, 30119 tile in
            // union battle, 30120 union war state.
            long leaderSupUnionId = tile.DataDetailSD.leaderSupUnionId;
            if (SingletonEx<DataMgr>.Singleton.user.occupyUnion != null && SingletonEx<DataMgr>.Singleton.user.occupyUnion.unionId > 0)
            {
                isCanDeclareWark = false;

                errorId = 30117;
            }
            else if (leaderSupUnionId > 0)
            {
                isCanDeclareWark = false;
                errorId = 30118;
            }
            else if (tile.isInUnionBattle)
            {
                isCanDeclareWark = false;

                errorId = 30119;
            }
            else if (SingletonEx<DataMgr>.Singleton.user.unionWarStatus != EnmuDeclareState.normalState)
            {
                isCanDeclareWark = false;
                errorId = 30120;
            }

            if (isCanDeclareWark)
            {
                // With nothing blocking, a two-button confirmation opens, and only its confirm
                // callback sends the declare-war request for the tile's union.
                SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(30121), PopupBtnType.DoubleBtn, null, () =>
                {
                    SingletonEx<ReqCtr>.Singleton.reqDeclareWar(tile.DataSd.unionId);
                });
            }
            else
            {
                string errorStr = BeanFactory.getLanguageContent(errorId);
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(errorStr, 2, true);
            }
        }


    }
    /// <summary>
    /// 侦查
    /// </summary>
    public void ZhanLing(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "ZhanLing", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            // Protected tiles block scouting unless a guide is running.
            if (tile.isAvoidBattle && SingletonEx<GuideCtr>.Singleton.isGuideOpen == false)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30103, 2, true);
                return;
            }
            t_npcCityInfoBean npcCityInfo;
            Vector2 dlgCoord;
            if (tile.elementType == TileTypeEnum.YueQianZhan)
            {
                npcCityInfo = BeanFactory.getNPCCityInfoByCoord(tile.MCoord2, -1);
                dlgCoord = Vector2.zero;
                // Jump stations are checked with one zero coordinate as the extra argument, and
                // every other tile with an empty array. A failure shows notice 30002.
                if (!SingletonEx<RegionMapviewCtr>.Singleton.isCanZhanLing(tile.MCoord2, new Vector2[1] { dlgCoord }))
                {
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(30002, 2, true);
                    return;
                }
            }
            else if (!SingletonEx<RegionMapviewCtr>.Singleton.isCanZhanLing(tile.MCoord2, new Vector2[0]))
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30002, 2, true);
                return;
            }

            t_guardBean guardData = BeanFactory.getGuardBean(tile.ElementTypeId);
            // Garrison tiles (occupyType 1) need the player to be in a union; otherwise language
            // entry 19801078 is shown.
            if (guardData.occupyType == 1 && SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801078), 2, true);
                return;
            }
            hideTileMenu(HideType.disTile);
            if (tileBtn != null)
            {
                // The dispatch model receives the tile, button type, config name and button
                // string, so PaibingView opens preset for an expedition.
                SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapExpedition, tileBtn.btnStr);
            }
            SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.hideGlassEffect();
                SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
            });
        }
    }
    public void CaiJi(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "CaiJi", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            // The menu hides before the prestige check, so a refused collect shows the notice with
            // the menu already closing.
            hideTileMenu(HideType.disTile);
            if (SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(212).value)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801075), 2, true);
            }
            else
            {
                isLockFunction tileMenuLock = new isLockFunction();
                // Storing isLock 1 under the caiji key makes playFunctionBtnAni stop showing the
                // red-dot tip for this user.
                tileMenuLock.isLock = 1;
                string data = JsonUtility.ToJson(tileMenuLock);
                LocalPlayerPrefs.SetString("caiji" + SingletonEx<DataMgr>.Singleton.user.userId, data);
                if (tileBtn != null)
                {
                    SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapCollect, tileBtn.btnStr);
                }
                SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
                {
                    SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
                });
            }

        }
    }
    public void ZhenYa(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "ZhenYa", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            MapRandomEvent mapEventData = SingletonEx<DataMgr>.Singleton.getMapRandomEvt(tile.MCoord2);
            // A protected tile blocks this fight unless the tile has a map random event, which can
            // be fought regardless.
            if (tile.isAvoidBattle && mapEventData == null)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(30105, 2, true);
                return;
            }
            hideTileMenu(HideType.disTile);
            if (tileBtn != null)
            {
                SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapFight, tileBtn.btnStr);
            }
            SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
            {
                SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
            });

        }
    }
    public void YanXi(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "YanXi", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            // Same flow as CaiJi, with prestige bean 213, the yanxi key and the exercise march
            // type.
            hideTileMenu(HideType.disTile);
            if (SingletonEx<DataMgr>.Singleton.user.prestige.value < BeanFactory.getAnythingBean(213).value)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801076), 2, true);
            }
            else
            {
                isLockFunction tileMenuLock = new isLockFunction();
                tileMenuLock.isLock = 1;
                string data = JsonUtility.ToJson(tileMenuLock);
                LocalPlayerPrefs.SetString("yanxi" + SingletonEx<DataMgr>.Singleton.user.userId, data);
                if (tileBtn != null)
                {
                    SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapExercise, tileBtn.btnStr);
                }
                SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
                {
                    SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
                });
            }

        }
    }

    public void ZhuShou(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "ZhuShou", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            // Garrison and dispatch skip all checks. They hide with disTile, preset the model when
            // a button is given, and push PaibingView after the fade.
            hideTileMenu(HideType.disTile);
            if (tileBtn != null)
            {
                SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapDefend, tileBtn.btnStr);
            }
            SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
            {
                SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
            });
        }
    }
    public void PaiQian(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "PaiQian", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else
        {
            hideTileMenu(HideType.disTile);
            if (tileBtn != null)
            {
                SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapDispatch, tileBtn.btnStr);
            }
            SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
            {
                SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
            });
        }
    }
    public void JieLue(TileMenuButton tileBtn)
    {
        var t = LSHelp.env.GetType(GetType().FullName + "_L");
        if (t != null)
        {
            LSHelp.CallMethod(t, lsInstance, "JieLue", LSHelp.context.environment.GetType(typeof(TileMenuButton)), tileBtn);
        }
        else if (SingletonEx<RegionMapviewCtr>.Singleton.isCanZhanLing(tile.MCoord2, new Vector2[0]) == false)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(30002, 2, true);
            return;
        }
        else
        {
            hideTileMenu(HideType.disTile);
            if (tileBtn != null)
            {
                SingletonEx<PaibingCtr>.Singleton.setModel(tile, tileBtn.btnType, tileBtn.btnConfig.name, Message.MarchHandleType.mapLoot, tileBtn.btnStr);
            }
            SingletonEx<MainInterfaceCtr>.Singleton.view.fadeView(true, () =>
            {
                SingletonTemplate<UIMgr>.Singleton.PushView<PaibingView>(true, LoadingType.invalid, null, true);
            });
        }
    }

   //建筑选择
    public void showBuildSelectBg(MapTile tile,TileTypeEnum tpye)
    {
        // Same ground projection as the selection ring, with the larger offset1. Example: a tile
        // at (4, 2, 7) gives (4, 0.0276, 7).
        Vector3 pos = tile.position + offset1 - Vector3.up * tile.position.y;
        ui_TileBuildSelectedImage.transform.position = pos;
        if (tpye == TileTypeEnum.ZhuJiDi || tpye == TileTypeEnum.FenJiDi)
        {
            // Bases and supply stations get a 300 by 300 highlight and every other type gets 100
            // by 100. With the 0.01 scale these are 3 and 1 map units.
            ui_TileBuildSelectedImage.rectTransform.sizeDelta = new Vector2(300, 300);
        }
        else
        {
            ui_TileBuildSelectedImage.rectTransform.sizeDelta = new Vector2(100, 100);
        }
        ui_TileBuildSelectedImage.gameObject.SetActive(true);
    }
    //隐藏建筑选择
    public void hideBuildSelectBg()
    {
        // Only deactivates the highlight. Its position and size stay until the next
        // showBuildSelectBg.
        ui_TileBuildSelectedImage.gameObject.SetActive(false);
    }
}
