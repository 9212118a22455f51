/*
 * Runs the main overlay shown on top of the region map. It binds UI fields, wires button and
 * GlobalED handlers, and redraws resources, player info, the task summary, tip badges, the small
 * map and the direction arrow from DataMgr state. origin_Start builds everything in a fixed order,
 * and destroy undoes the listeners, effects, render textures and clock timers. Most navigation
 * buttons go through funcBtnHideMainUi: it first collapses the more-function panel if it is open,
 * then fadeView(true) animates the overlay away before the target view opens. Weak guides are
 * driven by TimeInfoMgr timers that re-check one shared set of conditions before creating a guide
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;
using Data.Beans;
using Data.Containers;
using DG.Tweening;
using DG.Tweening.Core;


public partial class MainInterfaceView :ComponentEx
{
		/// <summary>
		/// Assigned in origin_Start from the region map view. WorldMapPosToViewPos projects world
		/// positions through this camera.
		/// </summary>
		public Camera MapCamera;
		public Transform ui_MainViewPos;
		public TroopInfoGroup troopInfoGroup;
		public QueneListComponent queneListCom;
		public MapBuild mapBuild;
		
		public Transform ui_MainInterfaceView;
		public Transform ui_MainRawImage;
		public Transform ui_TouchMask;
		public Transform ui_PanelMiddle;
		public Transform ui_PanelQueue;
		public Transform ui_QueneListView;
		public Transform ui_PanelTopLeft;
		public Transform ui_PanelMapBuild;
		public Transform ui_PanelTopRight;
		public Transform ui_PanelDown;

		//任务
		public RawImage ui_modelFinishTskRawImage;
		public Button ui_MissionButton;
		public Button ui_missionBtn1;
		public Transform ui_taskCircle;
		public Text ui_MissionText;
		public Text ui_taskTitle;
		public Transform ui_MissionTip;
		public Text ui_MissionTipNum;
		public Transform ui_MissionTipImage;

		//玩家信息
		public Button ui_SwitchInfoButton;
		public Button ui_ResourceButton;
		public Transform ui_PanelTroopInfo;
		public Transform ui_PlayerInfoBg;
		public Button ui_PlayInfoPanel;
		public Transform ui_SwitchButton;
		public Image ui_SteelIcon;
		public Image ui_CrystalIcon;
		public Image ui_HydrogenIcon;
		public Image ui_WaterIcon;
		public Image ui_energy;
		public Text ui_SteelText;
		public Text ui_CrystalText;
		public Text ui_HydrogenText;
		public Text ui_WaterText;
		public Text ui_NameText;
		public Text ui_NameText1;
		public Text ui_OccupyText;
		public Text ui_TimeText;
		public Text ui_TimeTitle;
		public Text ui_PrestigeText;

		//状态提示
		public Transform ui_TipsPanel;
		public Button ui_MailTip;
		public Text ui_NewMailNumTxt;
		public Button ui_BattleReportTip;
		public Text ui_NewBattleReportNumTxt;
		public Button ui_NewbieBuffTip;
		public Button ui_ActivityTip;
		public Transform ui_ActivityBg;
		public Text ui_ActivityNumTxt;
		public Button ui_YuekaTip;
		public Image ui_RecruitTipImage;
		public Text ui_RecruitTipNum;


		//右侧按钮
		public Button ui_AddShandianButton;
		public Button ui_CollectionButton;
		public Transform ui_CollectionButtonTipImage;
		public Transform ui_CollectionTipImage;
		public RawImage ui_modelRawCollectionImage;

		public Button ui_WorldMapButton;

		public Button ui_MoneyBg;
		public Transform ui_SmallMapPanel;
		public Transform ui_SmallMapMaskImage;
		public Image ui_SmallMapElement;
		public Text ui_coordText;
		public Text ui_GoldNum;
		public Text ui_MoneyNum;
		public Text ui_ShandianNum;
		public Slider ui_energySlider;
		public Image ui_GoldIcon;
		public Image ui_MoneyIcon;

		//下载
		public Transform ui_SubpackagePanel;
		public Button ui_DownLoadBtn;
		public RawImage ui_modelRawDownLoad;

		//ui_PanelDown
		public Button ui_RecruitButton;
		public Button ui_DisplayButton;
		public Image ui_DisplayBtnImage;
		public Image ui_DisplayButtonTip;
		public Button ui_ChatButton;
		public Text ui_RecruitText;
        public Transform ui_UnreadMessagesBg;
        public Transform ui_PanelMoreFunctionBg;
        public Transform ui_PanelMoreFunctionMask;
        //消息提示
        public Transform ui_menuBtn;
        public Transform ui_ChatContent;
		public Text ui_LatestChatTxt;
		public Text ui_UnreadText;
		public Transform ui_NewLatestChatPanel;
        public Transform ui_MoreFuncImageBg;
		public MainMenuGroup mainMenu;
        public Transform ui_GMPanel;
		//指向提示
		public Transform ui_DistanceTipPanel;
		public Transform ui_DistanceTipContent;
		public Button ui_JianTouImg;
		public Text ui_DistanceTxt;
		public Transform ui_obj1;
		public Transform ui_obj2;
		public Transform ui_obj3;
		public Transform ui_obj4;
		public Transform ui_obj5;
		public Transform ui_obj6;

		public GameObject evtModel;
		/// <summary>
		/// Set to true while OnSwitchInfo has grown the resource button to 1.8 times its height.
		/// Each call of OnSwitchInfo flips it after choosing the target size.
		/// </summary>
		private bool isShowMoreInfo;
		/// <summary>
		/// True while the more-function panel is expanded. Many click handlers check it and call
		/// OnDisplay first, so the panel collapses before another view opens.
		/// </summary>
		private bool isDisplayFunction;
		/// <summary>
		/// Coroutine id returned by delayedCall in OnSwitchInfo. The delayed callback stops this
		/// same id after it re-enables the switch button.
		/// </summary>
		private long btnEnable;
		/// <summary>
		/// Multiplier for the show tweens in fadeView and for the button pulse and resize tweens.
		/// Raising it slows all of those animations together.
		/// </summary>
		public float mainViewTimeScale =0.7f;
		public float displayMoreTimeScale =1f;
		/// <summary>
		/// Id of the one-second clock timer that calls displayTime. It is stopped before each
		/// re-add, so a restart never leaves two clocks running.
		/// </summary>
		private long timerid;
		private long newbiebuffTimeId;

		/// <summary>
		/// Menu ids parsed from a config text split on '+'. origin_Start passes them to
		/// mainMenu.Init.
		/// </summary>
		public List<int> menuIds;
		/// <summary>
		/// Forces threshold read from config. OnOccupyTile stops showing its tip once user.forces
		/// reaches this value.
		/// </summary>
		public int OccupyTileLimitForce;

		/// <summary>
		/// Temporary render textures for the three effects added in origin_Start. destroy removes
		/// the effects and releases these textures.
		/// </summary>
		private RenderTexture texture;
		private RenderTexture shengjitishitexture;
		private RenderTexture ditudingweitexture;
		public RawImage ui_modelRawMissionImage;
		private RenderTexture DownLoadtexture;
		private long ScaleScreen;
		/// <summary>
		/// Resting local positions of the animated widgets. setScaleScreen captures them on the
		/// first real fade. setLocalPos restores them, and setFadePos offsets from them.
		/// </summary>
		private Vector3 TipsPanelVec;
		private Vector3 MoneyBgVec;
		private Vector3 RecruitButtonVec;
		private Vector3 ChatButtonVec;
		private Vector3 PanelMoreFunctionBgVec;
		private Vector3 AddShandianButtonVec;
		private Vector3 WorldMapButtonVec;
		private Vector3 CollectionButtonVec;
		private Vector3 DownLoadPanelVec;
		private Vector3 PlayerInfoBgVec;
		private Vector3 PanelQueueVec;

		/// <summary>
		/// Current Z rotation of ui_taskCircle. ShowTaskCircleAnimation lowers it by 2 each frame
		/// and wraps it back by 360.
		/// </summary>
		private float rotateRate = 0;
		public long taskWeakGuidetimer;
		public long taskWeakGuideReshowTimer;
		/// <summary>
		/// The weak-guide window that is currently open. Every guide check requires it to be null,
		/// so only one guide window is created at a time.
		/// </summary>
		public GameObject weakGuideGo;
		public GameObject weakGuideGoTo;
		/// <summary>
		/// Reset to true in origin_Start. CheckGuideCap uses it to pick the finger-move guide
		/// prefab once and then clears it.
		/// </summary>
		bool firstWeakGuide = false;

		public long branchTaskGuideTimeId;
		public long branchTaskGuideShowTimeId;

		/// <summary>
		/// Small-map state. posDataList keeps own land, then bingzhan, then city entries, followed
		/// by NPC cities. The three per-category lists mirror the own entries.
		/// </summary>
		public Dictionary<int, NPCBelongInfo> NPCInfoDic;
		public List<MapTileInfo> ownMapTileList;
		public List<MapPosData> posDataList; //红外雷达的战争迷雾内容
		public List<MapPosData> myLandposDataList;
		public List<MapPosData> myCityposDataList;
		public List<MapPosData> myBingzhanposDataList;
		/// <summary>
		/// Keyed by "starId_X_Y". That is the same string used as the name of each small-map child
		/// image, which is how updates and removals find the image.
		/// </summary>
		public Dictionary<string, MapPosData> posDataDic;
		/// <summary>
		/// Pixels per map coordinate on the small map. createSmallMapPos computes it from the panel
		/// size, and xingxismallMapToRegionMap needs it set first.
		/// </summary>
		private Vector2 smallMapScale;
		/// <summary>
		/// Transparent marker image on the small map. moveSmallMap places it at the recorded centre
		/// coordinate and uses its screen position to recentre the panel.
		/// </summary>
		public Image imgTemple;

		/// <summary>
		/// Stays true until fadeView performs its first real transition. At that point
		/// setScaleScreen captures the resting positions and this flag is cleared.
		/// </summary>
		private bool firstLogin = true;
		/// <summary>
		/// The only task when taskListDic holds exactly one entry. displayTaskCompNum sets it, and
		/// OnMission and getPorp read it.
		/// </summary>
		public TaskInfo curTaskInfo;
		public string taskCanClaim = "taskCanClaim";
		public string taskClaimEftRes = "UIeffect_renwukelingqu";
		public bool isShowTaskEft = false;
		public RenderTexture finishTaskTexture;
		/// <summary>
		/// True when the single task's bean has category 6. OnMission uses it to choose between
		/// claiming or jumping and opening TaskView. CheckGuideCap uses it to pick the guide
		/// prefab.
		/// </summary>
		public bool isMainTask = true;
		/// <summary>
		/// The current faded state of the overlay. fadeView skips the tweens when asked for the
		/// state it is already in.
		/// </summary>
		private bool mainUIFade = false;
		public float fadeTimeScale = 0.13f;

		/// <summary>
		/// Captured in origin_Start after the menu is initialised. OnSwitchInfo resizes between
		/// originResBtnSize and 1.8 times its height. OnDisplay resizes between originBtnGroupSize
		/// and maxBtnGroupSize.
		/// </summary>
		public Vector2 originResBtnSize;
		public Vector2 originBtnGroupSize;
		public Vector2 maxBtnGroupSize;
		private Message.SkillInfo skillInfo;
		private int index;
		private long recruitTimerId;
		private List<MainChatContentTipCompont> ChatComlist;
		private NewMainChatContentTipCompont NewChatCom;
		/// <summary>
		/// Timestamp of the newest chat line shown. showLatestTwoChat drops any item that is not
		/// strictly newer.
		/// </summary>
		private long lastChatTime;

		public string colorBlueBeginString = "<color=#8DD0FF>"; //我方蒂英蓝

		private long heroId = -1L;
		private int baseId = 13001;
		private int posIndex = 1;
		private List<long> heroIds = new List<long>();
		public List<resType> resList = new List<resType>();
		
		public MainInterfaceView()
		{
		}
	

		/// <summary>
		/// Binds this view's fields against the given GameObject through AutoSetGoProperty.
		/// origin_Start dereferences many of these ui_ fields.
		/// </summary>
		public void DoStart(GameObject go)
		{			
				AutoSetGoProperty(this, go);
		}
	

		public override void origin_Start (params object[] param)
		{
				base.origin_Start (param);
				// The camera is taken from the region map view, so that view must already exist
				// when this runs.
				MapCamera = SingletonEx<RegionMapviewCtr>.Singleton.view.mapCamera; 
				menuIds = BeanFactory.getAnythingBean(274).text.splitStringToIntList('+');
				//播放背景音乐
				AudioAssetManager.Singleton.PlayBGMById(1);
				gameObject.SetActive(true);
                ui_menuBtn.gameObject.SetActive(false);
				// Registers this instance as MainInterfaceCtr's view. destroy sets it back to
				// null.
				SingletonEx<MainInterfaceCtr>.Singleton.view = this;
				ui_PanelMapBuild.gameObject.SetActive(false);
				NPCInfoDic = new Dictionary<int, NPCBelongInfo>();
				ownMapTileList = new List<MapTileInfo>();
				posDataList = new List<MapPosData>();
				posDataDic = new Dictionary<string, MapPosData>();
                
				// mainMenu must be created and initialised before AddListener, which walks
				// mainMenu.items. It must also exist before maxBtnGroupSize is computed from
				// mainMenu.viewSize.
				mainMenu = new MainMenuGroup();
				mainMenu.TipImage = ui_DisplayButtonTip;
				mainMenu.DoStart(ui_PanelMoreFunctionMask.gameObject);
				mainMenu.Init(4, 4, menuIds);
				// The config text is parsed as a float scale for the whole small-map panel. Each
				// icon added later is scaled by the inverse of this value so its on-screen size
				// does not change.
				ui_SmallMapPanel.transform.localScale = Vector3.one * System.Convert.ToSingle(BeanFactory.getAnythingBean(278).text);
				AddListener();

				ui_MainInterfaceView.gameObject.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
				troopInfoGroup = new TroopInfoGroup();
				

				queneListCom = new QueneListComponent();
				queneListCom.DoStart(ui_PanelQueue.gameObject);
                troopInfoGroup.DoStart(ui_PanelTroopInfo.gameObject);
				// These three calls fill in every widget, the task summary and all tip badges from
				// the current DataMgr state.
				displayView();
				displayTaskCompNum();
				displayAllTips();
				
				ui_TouchMask.gameObject.AddComponent<CommonTouchHandle>();

				// Captured only after Init has sized the menu. Example: viewSize.y 400, original
				// background height 200 and mask height 120 give a maximum height of 400 + 200 -
				// 120 + 10 = 490.
				originResBtnSize = ui_ResourceButton.rectTransform().sizeDelta;
				originBtnGroupSize = ui_PanelMoreFunctionBg.rectTransform().sizeDelta;
				maxBtnGroupSize = new Vector2(originBtnGroupSize.x,
					mainMenu.viewSize.y + originBtnGroupSize.y - ui_PanelMoreFunctionMask.rectTransform().rect.height + 10);

				ui_CollectionButtonTipImage.gameObject.getOrAddComponent<GuideNotice>().Type = GuideNotice.NoticeType.Shine;
				// Stopping the old id first keeps a second origin_Start from stacking two clock
				// timers.
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer (timerid);
				timerid = SingletonBase<TimeInfoMgr>.Singleton.AddTimer (1, displayTime, -1);
            
                GMComponet gm = new GMComponet();
                gm.DOStart(ui_GMPanel.gameObject);
				SingletonEx<CommonCtr>.Singleton.loadMain = true;
				if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
						SingletonEx<CommonCtr>.Singleton.displayGuide ();

				//引导 --》 设置任务引导
				texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
				texture.name = "renwutishiRender";
				ui_modelRawMissionImage.texture = texture;
				SingletonEx<CommonCtr>.Singleton.addEffect("renwutishi", ui_modelRawMissionImage);

				//撤回基地
				ditudingweitexture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
				ditudingweitexture.name = "fanhuijidiRender";
				ui_modelRawCollectionImage.texture = ditudingweitexture;
				SingletonEx<CommonCtr>.Singleton.addEffect("fanhuijidi", ui_modelRawCollectionImage);

				//下载渲染图
				DownLoadtexture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
				DownLoadtexture.name = "DownLoadSubRender";
				ui_modelRawDownLoad.texture = DownLoadtexture;
				SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_xiazaianniu", ui_modelRawDownLoad);
				// Registers the per-frame rotation of the task circle. ShowTaskCircleAnimation
				// returns true only once ui_taskCircle is null.
				FramefuncManager.Add(new FrameFunc(ShowTaskCircleAnimation));

				// Resets the fade and info-switch state, so a second origin_Start begins from the
				// unfaded layout with the switch arrow turned to 180.
				firstLogin = true;
				mainUIFade = false;
				isShowMoreInfo = false;
				ui_SwitchButton.setRotationZ(180);
				OccupyTileLimitForce = BeanFactory.getAnythingBean (276).value;
				firstWeakGuide = true;
            // While the scripted guide is open the weak guides are not started here. After the
            // guide ends, ShowBuildMainCity calls updateMainWeakGuideNewbie.
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen) {
							return;
						}
				updateMainWeakGuideNewbie();
				updateTaskWeakGuideNewbie();
		}
        


		/// <summary>
		/// Snapshots the resting local positions that setLocalPos restores and setFadePos offsets
		/// from. fadeView calls it once, on the first transition after login.
		/// </summary>
		private void setScaleScreen()
		{
			MoneyBgVec = ui_MoneyBg.transform.localPosition;
			TipsPanelVec = ui_TipsPanel.localPosition;
			RecruitButtonVec = ui_RecruitButton.transform.localPosition;
			ChatButtonVec = ui_ChatButton.transform.localPosition;
			PanelMoreFunctionBgVec = ui_PanelMoreFunctionBg.localPosition;
			AddShandianButtonVec = ui_AddShandianButton.transform.localPosition;
			WorldMapButtonVec = ui_WorldMapButton.transform.localPosition;
			CollectionButtonVec = ui_CollectionButton.transform.localPosition;
			DownLoadPanelVec = ui_SubpackagePanel.transform.localPosition;
			PlayerInfoBgVec = ui_PlayerInfoBg.localPosition;
			PanelQueueVec = ui_QueneListView.localPosition;
		}

		/// <summary>
		/// Labels come from language ids, so displayView re-runs this after a language change.
		/// </summary>
		public void showBtnTxt(){
			ui_TimeTitle.text =BeanFactory.getLanguageContent(10054);
			ui_taskTitle.text = BeanFactory.getLanguageContent(10055);
			ui_RecruitText.text =BeanFactory.getLanguageContent(10057);
		}

		/// <summary>
		/// Returns pos as a local position under ui_MainViewPos, projected through MapCamera.
		/// </summary>
		public Vector3 WorldMapPosToViewPos(Vector3 pos)
		{
			return ui_MainViewPos.GetLocalPosition(pos, MapCamera);
		}
		
		/// <summary>
		/// Binds each menu item by its type, then the fixed buttons, then the GlobalED events.
		/// destroy removes the GlobalED handlers with the same delegates.
		/// </summary>
		protected void AddListener ()
		{
			foreach (var item in mainMenu.items.Container.Values) {
				switch (item.type) {
				case MainMenuEnum.Hero:
					item.AddListener (OnHeros);
					break;
				case MainMenuEnum.Skill:
					item.AddListener (OnSkills);
					break;
				case MainMenuEnum.Troop:
					item.AddListener (OnTroop);
					break;
				case MainMenuEnum.Citys:
					item.AddListener (OnBase);
					break;
				case MainMenuEnum.Alliance:
					item.AddListener (OnUnion);
					break;
				case MainMenuEnum.Soldier:
					item.AddListener (OnArms);
					break;
				case MainMenuEnum.Chronicle:
					item.AddListener (OnWorld);
					break;
				case MainMenuEnum.Rank:
					item.AddListener (OnRank);
					break;
				case MainMenuEnum.Commerce:
					item.AddListener (OnInteriort);
					break;
				case MainMenuEnum.WarBrief:
					item.AddListener (OnBattlefield);
					break;
				case MainMenuEnum.Mail:
					item.AddListener (OnMail);
					break;
				case MainMenuEnum.BlackList:
					item.AddListener (OnBlackList);
					break;
				case MainMenuEnum.Activity:
					item.AddListener (OnActivity);
					break;
				case MainMenuEnum.Notice:
					item.AddListener (OnNotice);
					break;
				case MainMenuEnum.PlayerInfo:
					item.AddListener (OnPower);
					break;
				case MainMenuEnum.Setting:
					item.AddListener (OnSetting);
					break;

				}
			}
			ui_MissionButton.onClick.AddListener (OnMission);
			ui_missionBtn1.onClick.AddListener(OnMission);
			ui_SwitchInfoButton.onClick.AddListener (OnSwitchInfo);

			ui_ResourceButton.onClick.AddListener (OnResource);
			// Existing listeners are cleared first, so onPlayerInfo is the only handler on this
			// panel after setup.
			ui_PlayInfoPanel.onClick.RemoveAllListeners ();
			ui_PlayInfoPanel.onClick.AddListener (onPlayerInfo);
			
			ui_MoneyBg.onClick.AddListener (OnAddMoney);
			ui_AddShandianButton.onClick.AddListener (OnAddShandian);
			ui_CollectionButton.onClick.AddListener(OnCollect);
			ui_WorldMapButton.onClick.AddListener(OnWorldMap);
			ui_DownLoadBtn.onClick.AddListener(OnDownLoadSubPackage);
			ui_RecruitButton.onClick.AddListener (OnRecruit);
			ui_DisplayButton.onClick.AddListener (ondisplayNocomp);
			ui_ChatButton.onClick.AddListener (OnChat);
			ui_JianTouImg.onClick.AddListener(backToMainCity);
			ui_MailTip.onClick.AddListener(OnMailTip);
			ui_BattleReportTip.onClick.AddListener(OnBattleReportTip);
			ui_NewbieBuffTip.onClick.AddListener(OnNewbieBuffTip);
			// The activity tip button reuses the public parameterless OnActivity, which forwards
			// to the menu handler with a null item.
			ui_ActivityTip.onClick.AddListener(OnActivity);
			ui_YuekaTip.onClick.AddListener(OnMallCardTip);
			
			GlobalED.addListener (EventId.onUpdateRes, updateRes);
			GlobalED.addListener (EventId.onUpdateLandAndForces, updateLandAndForces);
			GlobalED.addListener (EventId.onUpdateFame, updateFrame);
			GlobalED.addListener(EventId.MailRefreshView,showUnreadMailTip);
			GlobalED.addListener (EventId.Chat_ChatTipChanges, showUnreadChatTipIcon);
			GlobalED.addListener (EventId.Chat_ReceiveNotice, showLatestChatContetn);
			GlobalED.addListener (EventId.onUpdateTaskList, refreshTaskCompNum);
			GlobalED.addListener (EventId.onRoleDataUpdate, refeshRoleBaseData);
			GlobalED.addListener (EventId.updateUnreadWarReportNum, updateUnreadReport);
			GlobalED.addListener (EventId.guideToBattle, guideToBattle);
			GlobalED.addListener (EventId.onUnionInviteMeNotice, showUnionTipIcon);
			GlobalED.addListener (EventId.onUserApplyUniomNotice, showUnionTipIcon);
			GlobalED.addListener (EventId.onRecruitInfoListChanged, showRecruitHeroTipIcon);
			GlobalED.addListener (EventId.onRewardCountNotice, updateChronicleRewardCount);
			GlobalED.addListener (EventId.newAnnounceNotcie, showNewAnnounceTip);
			GlobalED.addListener (EventId.settingLanguagetType, changeLanguageType);
			GlobalED.addListener (EventId.onUpdateSoldier, updateshowArmsTip);
			GlobalED.addListener (EventId.onActivityAddOrModify, updateActivityTip);
			GlobalED.addListener (EventId.onActivityRemove, updateActivityTip);
			GlobalED.addListener (EventId.onUpdateInterior, updateInterior);
			GlobalED.addListener (EventId.onMallCarkInfoUpdate, showMallCardTip);
			GlobalED.addListener (GuideEventId.EndGuide, EndGuide);
			GlobalED.addListener (EventId.OnOccupyTile, OnOccupyTile);
			GlobalED.addListener (EventId.onDownLoadStatusChange, OnDownLoadSubPackageChange);
			GlobalED.addListener (EventId.OnTimeScaleReset, refreshQueneList);
			GlobalED.addListener (EventId.OnPlayerLandChange, OnPlayerLandChange);
		}

		/// <summary>
		/// Tears down what origin_Start set up: the GlobalED handlers, the three named effects,
		/// their temporary textures, the controller's reference to this view and the clock, recruit
		/// and newbie-buff timers.
		/// </summary>
		public void destroy(){
			GlobalED.removeListener (EventId.onUpdateRes, updateRes);
			GlobalED.removeListener (EventId.onUpdateLandAndForces, updateLandAndForces);
			GlobalED.removeListener (EventId.onUpdateFame, updateFrame);
			GlobalED.removeListener(EventId.MailRefreshView,showUnreadMailTip);
			GlobalED.removeListener (EventId.Chat_ChatTipChanges, showUnreadChatTipIcon);
			GlobalED.removeListener (EventId.Chat_ReceiveNotice, showLatestChatContetn);
			GlobalED.removeListener (EventId.onUpdateTaskList, refreshTaskCompNum);
			GlobalED.removeListener (EventId.onRoleDataUpdate, refeshRoleBaseData);
			GlobalED.removeListener (EventId.updateUnreadWarReportNum, updateUnreadReport);
			GlobalED.removeListener (EventId.guideToBattle, guideToBattle);
			GlobalED.removeListener (EventId.onUnionInviteMeNotice, showUnionTipIcon);
			GlobalED.removeListener (EventId.onUserApplyUniomNotice, showUnionTipIcon);
			GlobalED.removeListener (EventId.onRecruitInfoListChanged, showRecruitHeroTipIcon);
			GlobalED.removeListener (EventId.onRewardCountNotice, updateChronicleRewardCount);
			GlobalED.removeListener (EventId.newAnnounceNotcie, showNewAnnounceTip);
			GlobalED.removeListener (EventId.settingLanguagetType, changeLanguageType);
			GlobalED.removeListener (EventId.onUpdateSoldier, updateshowArmsTip);
			GlobalED.removeListener(EventId.onActivityAddOrModify, updateActivityTip);
			GlobalED.removeListener(EventId.onActivityRemove, updateActivityTip);
			GlobalED.removeListener(EventId.onUpdateInterior, updateInterior);
			GlobalED.removeListener(EventId.onMallCarkInfoUpdate, showMallCardTip);
			GlobalED.removeListener (GuideEventId.EndGuide, EndGuide);
			GlobalED.removeListener (EventId.OnOccupyTile, OnOccupyTile);	
			GlobalED.removeListener (EventId.onDownLoadStatusChange, OnDownLoadSubPackageChange);	
			GlobalED.removeListener (EventId.OnTimeScaleReset, refreshQueneList);
			SingletonEx<CommonCtr>.Singleton.removeEffect("renwutishi");
			SingletonEx<CommonCtr>.Singleton.removeEffect("fanhuijidi");
			SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_xiazaianniu");
			RenderTexture.ReleaseTemporary(texture);
			texture.Release ();
			RenderTexture.ReleaseTemporary(ditudingweitexture);
			ditudingweitexture.Release ();
			RenderTexture.ReleaseTemporary(DownLoadtexture);
			DownLoadtexture.Release ();
			// finishTaskTexture exists only while displayTaskCompNum shows finished tasks, so it
			// is released only when present and then cleared.
			if(finishTaskTexture != null)
			{
				SingletonEx<CommonCtr>.Singleton.removeEffect(taskClaimEftRes);
				RenderTexture.ReleaseTemporary (finishTaskTexture);
				finishTaskTexture.Release ();
				finishTaskTexture = null;
			}
			SingletonEx<MainInterfaceCtr>.Singleton.view = null;
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer (timerid);
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer (recruitTimerId);
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(newbiebuffTimeId);
		}

		/// <summary>
		/// Called when the app becomes active again. It restarts the clock timer and recomputes the
		/// recruit countdown, the newbie-buff remaining time and the march queue from current data.
		/// </summary>
		public void RefeshOnApplicationBecomeActive ()
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer (timerid);
			timerid = SingletonBase<TimeInfoMgr>.Singleton.AddTimer (1, displayTime, -1);
			recruitInfoTipNum ();
			showNewbieBuff ();
			disPlayQuene();
		}

		private void refeshRoleBaseData (BaseEvent evt)
		{
			RefreshEnergy ();
		}
		/// <summary>
		/// Reads the current and maximum values from user.decree_limit and passes them to
		/// SetEnergy.
		/// </summary>
		public void RefreshEnergy()
		{
			VLimit limit = SingletonEx<DataMgr>.Singleton.user.decree_limit;
			SetEnergy(limit.value, limit.limit);
		}

		/// <summary>
		/// Sets the fill ratio and "cur/max" text. A max of zero or less shows a full bar instead
		/// of dividing. Example: cur 30 and max 100 give 0.3 and the text "30/100", with 30 wrapped
		/// in a white color tag.
		/// </summary>
		public void SetEnergy(int cur, int max)
		{
			float value = max <= 0? 1 : (float)cur /(float)max;
			ui_energySlider.value = value;
			ui_ShandianNum.text = "<color=#ffffff>" + cur.ToString() + "</color>/" + max.ToString();
		}
		private void updateUnreadReport(BaseEvent evt){
			showUnreadReportTip();
		}


		/// <summary>
		/// evt.Data is read as a WarReport. It is stored as the guide report and BattleReportView
		/// is pushed. The battle scene is then requested with the user's id and union id.
		/// </summary>
		private void guideToBattle (BaseEvent evt)
		{
			SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = true;
			SingletonEx<BattleReportCtr>.Singleton.guideReport = evt.Data as WarReport;
			SingletonTemplate<UIMgr> .Singleton.PushView<BattleReportView> (false);
			SingletonEx<BattleCtr>.Singleton.ReqToEnterBattleScene (evt.Data as WarReport, SingletonEx<DataMgr>.Singleton.user.userId, SingletonEx<DataMgr>.Singleton.user.myUnion.unionId);
		}
		

		private void refreshTaskCompNum (BaseEvent evt)
		{
			displayTaskCompNum();
		}

		/// <summary>
		/// Turns the circle 2 degrees per frame and keeps the angle within [-360, 0). Example: -358
		/// becomes -360, which is kept, and the next frame's -362 wraps to -2. Returns false while
		/// the circle exists and true once it is null.
		/// </summary>
		public  bool ShowTaskCircleAnimation ()
		{
			rotateRate -= 2;
			if(rotateRate < -360)
			{
				rotateRate += 360;
			}

			if(ui_taskCircle != null)
			{
				ui_taskCircle.setLocalRotationZ(rotateRate);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Logs, then parses the token before the first '+' in the event data as a newbie bean id.
		/// int.Parse throws if that token is not an integer.
		/// </summary>
		public void updateGuideFinishNewbie(BaseEvent evt)
		{
			Debug.LogError("updateGuideFinishNewbie");
			if(evt.Data != null)
			{
				string[] splitfuncid = evt.Data.ToString().split('+');
				int id = int.Parse(splitfuncid[0]);
				t_newbieBean data = BeanFactory.getNewbieBean(id);
				if(data != null)
				{
					if(data.next > 0)
					{
					}
				}
				
			}
		}

		/// <summary>
		/// Starts a one-second loop that runs reshowMainWeakguide, drops the handler for event
		/// 5000002 and schedules an immediate guide check.
		/// </summary>
		public void updateMainWeakGuideNewbie()
		{			
			taskWeakGuideReshowTimer = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(1f, reshowMainWeakguide);			
			GlobalED.removeListener(5000002, updateGuideFinishNewbie);			
			UpdateGuideCap();
		}

		/// <summary>
		/// Runs every second. The guide applies only when taskListDic holds exactly one task whose
		/// bean category is 6. If that holds and the map view is on top with nothing else open, no
		/// march or city build events, and no guide showing, a check is scheduled. If the category
		/// test fails, the loop stops itself.
		/// </summary>
		public void reshowMainWeakguide()
		{
			bool showWeakTaskGuide = false;
			if(SingletonEx<DataMgr>.Singleton.taskListDic.Count == 1)
			{
				foreach(var item in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
				{
					t_taskBean taskbean = BeanFactory.getTaskBean(item.taskId);
					showWeakTaskGuide = taskbean.category == 6 ? true : false;
					break;
				}
			}

			if(showWeakTaskGuide)
			{
				if(SingletonTemplate<UIMgr>.Singleton.CurWinName.Equals(typeof(RegionMapview).ToString())
				&& weakGuideGo == null
				&& !SingletonEx<GuideCtr>.Singleton.isGuideOpen
				&& SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu != null
				&& !SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.mIsShowMenu
				&& SingletonEx<CommonCtr>.Singleton.popViewStack.Count <= 0
				&& SingletonEx<DataMgr>.Singleton.getMyMarchEvents().Count <1
				&& SingletonEx<DataMgr>.Singleton.eventModel.cityBuildEventDic.Count <1
				&& SingletonEx<CommonCtr>.Singleton.guideIsNull()
				&& !SingletonEx<CommonCtr>.Singleton.isViewShowInViewPoolPanel()
				)
				{
					UpdateGuideCap();
				}
			}
			else
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer (taskWeakGuideReshowTimer);
			}
		}

		/// <summary>
		/// Replaces any pending check with a new 0.5-second one-shot. Several calls in a row
		/// therefore end up as a single CheckGuideCap.
		/// </summary>
		public void UpdateGuideCap()
		{				
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(taskWeakGuidetimer);
			taskWeakGuidetimer = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(0.5f, () => {CheckGuideCap();});
		}

		/// <summary>
		/// Only acts while a guide window exists. It cancels the pending check and closes the guide
		/// view.
		/// </summary>
		public void removeMainWeakGuide()
		{
			if(weakGuideGo != null)
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(taskWeakGuidetimer);
				SingletonEx<CommonCtr>.Singleton.closeGuideView();
			}
		}

		

		/// <summary>
		/// Same category-6 and screen conditions as reshowMainWeakguide. When they all pass it
		/// creates the guide window. The first time it uses the finger-move prefab, and afterwards
		/// it picks by isMainTask. It returns whether the single task is category 6. When it is
		/// not, both the check timer and the reshow loop are stopped.
		/// </summary>
		public bool CheckGuideCap()
		{
			bool showWeakTaskGuide = false;
			if(SingletonEx<DataMgr>.Singleton.taskListDic.Count == 1)
			{
				foreach(var item in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
				{
					t_taskBean taskbean = BeanFactory.getTaskBean(item.taskId);
					showWeakTaskGuide = taskbean.category == 6 ? true : false;
					break;
				}
			}

			if(showWeakTaskGuide)
			{

				if(SingletonTemplate<UIMgr>.Singleton.CurWinName.Equals(typeof(RegionMapview).ToString())
				&& weakGuideGo == null
				&& !SingletonEx<GuideCtr>.Singleton.isGuideOpen
				&& SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu != null
				&& !SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.mIsShowMenu
				&& SingletonEx<CommonCtr>.Singleton.popViewStack.Count <= 0
				&& SingletonEx<DataMgr>.Singleton.getMyMarchEvents().Count <1
				&& SingletonEx<DataMgr>.Singleton.eventModel.cityBuildEventDic.Count <1
				&& SingletonEx<CommonCtr>.Singleton.guideIsNull()
				&& !SingletonEx<CommonCtr>.Singleton.isViewShowInViewPoolPanel())
				{
					GameObject go = SingletonTemplate<Res>.Singleton.CreateUIWindow(firstWeakGuide ? "weakguide_renwumovefinger" : isMainTask ?"weakguide_renwu" : "weakguide_skiprenwu");
					weakGuideGo = go;
					firstWeakGuide = false;
					// Parented under the guide layer with zero offsets, so the window stretches
					// over its parent at unit scale.
					go.transform.SetParent(SingletonEx<CommonCtr>.Singleton.view.ui_GuideChildView);
					SingletonEx<CommonCtr>.Singleton.view.ui_GuideView.gameObject.SetActive(true);

					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					go.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
					go.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;	

					TipCapComp compt = new TipCapComp();
					compt.DoStart(go, false);
				}
			}
			else
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(taskWeakGuidetimer);
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer (taskWeakGuideReshowTimer);
			}

			return showWeakTaskGuide;
			
		}

		/// <summary>
		/// Returns the first progress value of the task whose id is configured in bean 286. It
		/// returns 0 when that task is absent or has no progress entries. The local curTaskInfo
		/// hides the field of the same name, and the field is not changed.
		/// </summary>
		public int GetCapTaskNum()
		{
			int rate = 0;
			if(SingletonEx<DataMgr>.Singleton.taskListDic.ContainsKey(BeanFactory.getAnythingBean(286).value))
			{
				TaskInfo curTaskInfo = SingletonEx<DataMgr>.Singleton.taskListDic[BeanFactory.getAnythingBean(286).value];
				if(curTaskInfo.rateList.Count > 0)
				{
					rate = curTaskInfo.rateList[0];
				}
			}
			return rate;
		}

		/// <summary>
		/// Guide click entry point. It behaves exactly like tapping the mission button.
		/// </summary>
		public void weakGuideClickMisson()
		{
			OnMission();
		}

		public void showBranchTaskWeakGuide()
		{
			updateTaskWeakGuideNewbie();
			showBranchTaskGuide();
		}
		/// <summary>
		/// The inverse of the main guide: the branch guide applies when taskListDic does not hold
		/// exactly one category-6 task, including when it is empty. Unless the
		/// "FinishTaskWeakGuide" pref already holds the current user id, a loop with period (config
		/// 293 + 1) seconds is started. Example: a value of 10 gives an 11-second loop.
		/// </summary>
		public void updateTaskWeakGuideNewbie()
		{
			

			//任主线任务已经全部接受
			bool showWeakTaskGuide = true;
			if(SingletonEx<DataMgr>.Singleton.taskListDic.Count == 1)
			{
				foreach(var item in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
				{
					t_taskBean taskbean = BeanFactory.getTaskBean(item.taskId);
					showWeakTaskGuide = taskbean.category == 6 ? true : false;
					break;
				}
			}
			else
			{
				showWeakTaskGuide = false;
			}
			string finishTaskWeakGuideUid = LocalPlayerPrefs.GetString("FinishTaskWeakGuide", string.Empty);
			if(!showWeakTaskGuide)
			{
				// The pref marks the guide as done per user. A missing key or a different user id
				// both count as not done.
				if(!LocalPlayerPrefs.HasKey("FinishTaskWeakGuide") || (LocalPlayerPrefs.HasKey("FinishTaskWeakGuide") && !LocalPlayerPrefs.GetString("FinishTaskWeakGuide", string.Empty).Equals(SingletonEx<DataMgr>.Singleton.user.userId.ToString())))
				{					
					int delaytime = BeanFactory.getAnythingBean(293).value;
					branchTaskGuideTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(delaytime + 1, UpdateBranchTaskGuideCap);
				}
				else
				{
					SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideTimeId);
				}
			}
			else
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideTimeId);
			}
		}

		/// <summary>
		/// On each loop tick, replaces the pending show timer with a new one delayed by the config
		/// 293 value, so at most one show is pending.
		/// </summary>
		public void UpdateBranchTaskGuideCap()
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideShowTimeId);
			int delaytime = BeanFactory.getAnythingBean(293).value;
			branchTaskGuideShowTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(delaytime, () => {showBranchTaskGuide();},delaytime);
		}

		/// <summary>
		/// Cancels the pending show timer, then repeats the branch-guide predicate and the per-user
		/// pref test. If every screen condition passes, it opens the skip-task guide window with
		/// TipCapComp started in branch mode. When the pref already matches the user, the loop is
		/// stopped.
		/// </summary>
		public void showBranchTaskGuide()
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideShowTimeId);
			//任主线任务已经全部接受
			bool showWeakTaskGuide = true;
			if(SingletonEx<DataMgr>.Singleton.taskListDic.Count == 1)
			{
				foreach(var item in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
				{
					t_taskBean taskbean = BeanFactory.getTaskBean(item.taskId);
					showWeakTaskGuide = taskbean.category == 6 ? true : false;
					break;
				}
			}
			else
			{
				showWeakTaskGuide = false;
			}

			if(!showWeakTaskGuide)
			{
				if(!LocalPlayerPrefs.HasKey("FinishTaskWeakGuide") || (LocalPlayerPrefs.HasKey("FinishTaskWeakGuide") && !LocalPlayerPrefs.GetString("FinishTaskWeakGuide", string.Empty).Equals(SingletonEx<DataMgr>.Singleton.user.userId.ToString())))
				{
					if(SingletonTemplate<UIMgr>.Singleton.CurWinName.Equals(typeof(RegionMapview).ToString())
					&& weakGuideGo == null
					&& !SingletonEx<GuideCtr>.Singleton.isGuideOpen
					&& SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu != null
					&& !SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.mIsShowMenu
					&& SingletonEx<CommonCtr>.Singleton.popViewStack.Count <= 0
					&& SingletonEx<DataMgr>.Singleton.getMyMarchEvents().Count <1
					&& SingletonEx<DataMgr>.Singleton.eventModel.cityBuildEventDic.Count <1
					&& SingletonEx<CommonCtr>.Singleton.guideIsNull()
					&& !SingletonEx<CommonCtr>.Singleton.isViewShowInViewPoolPanel())
					{
						GameObject go = SingletonTemplate<Res>.Singleton.CreateUIWindow("weakguide_skiprenwu");
						weakGuideGo = go;
						go.transform.SetParent(SingletonEx<CommonCtr>.Singleton.view.ui_GuideChildView);
						SingletonEx<CommonCtr>.Singleton.view.ui_GuideView.gameObject.SetActive(true);

						go.transform.localPosition = Vector3.zero;
						go.transform.localScale = Vector3.one;
						go.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
						go.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;	

						TipCapComp compt = new TipCapComp();
						compt.DoStart(go, true);
					}
				}
				else
				{
					SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideTimeId);
				}
			}
			else
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(branchTaskGuideTimeId);
			}
		}

		/// <summary>
		/// 设置小地图的数据，主要有外围，外面随机的跳跃坐标点
		/// </summary>
		/// <param name="NPCDic">NPCDic.</param>
		public void setSmallMapData(Dictionary<int,NPCBelongInfo> NPCDic){
			if(NPCInfoDic != null)
			{
				NPCInfoDic = NPCDic;
			}

			ownMapTileList = SingletonEx<DataMgr>.Singleton.ownMapTileList;
			posDataList = new List<MapPosData>();
			myLandposDataList = new List<MapPosData>();
			myCityposDataList = new List<MapPosData>();
			myBingzhanposDataList = new List<MapPosData>();
			setSmallMapPosData ();

		}

		/// <summary>
		/// Returns null when the city id has no belong info.
		/// </summary>
		private NPCBelongInfo getNPCBelongByCId(int cIds){
			if(NPCInfoDic.ContainsKey(cIds))
			{
				return NPCInfoDic[cIds];
			}
			return null;
		}

		/// <summary>
		/// A cityType of 2 picks xjyqz. Otherwise executiveLevel 10, 11 and 12 pick cjtk, zjtk and
		/// gjtk, and any level above 12 picks ditk. Levels below 10 keep the default cjtk. Example:
		/// level 9 gives cjtk, and level 13 gives ditk.
		/// </summary>
		private EnumPosType getNPCType(t_npcCityInfoBean bean){
			EnumPosType type = EnumPosType.cjtk;
			if(bean.cityType == 2)
			{
				type = EnumPosType.xjyqz;
			}
			else
			{
				if(bean.executiveLevel == 10)
				{
					type = EnumPosType.cjtk;
				}
				else if(bean.executiveLevel == 11)
				{
					type = EnumPosType.zjtk;
				}
				else if(bean.executiveLevel == 12)
				{
					type = EnumPosType.gjtk;
				}
				else if(bean.executiveLevel > 12)
				{
					type = EnumPosType.ditk;
				}
			}
			return type;
		}

		/// <summary>
		/// 构造显示数据.
		/// </summary>
		private void setSmallMapPosData(){
			foreach (MapTileInfo info in ownMapTileList) {
				EnumPosType type = EnumPosType.mineLingdi;
				mapTileType t  = info.getMapTileType();
				if(t == mapTileType.chengqu || t== mapTileType.fencheng){
					type = EnumPosType.mineZjd;
					myCityposDataList.Add(new MapPosData(info.starId, info.coord.x, info.coord.y, type,EnumBelongType.friend));
				}else if(t == mapTileType.baolei || t == mapTileType.bingzhan ||t == mapTileType.shaosuo){
					type = EnumPosType.mineLingdi;
					myBingzhanposDataList.Add(new MapPosData(info.starId, info.coord.x, info.coord.y, type,EnumBelongType.friend));
				}else if(t == mapTileType.res1 || t == mapTileType.res2 ||
				         t == mapTileType.res3 || t == mapTileType.res4 ||
				         t == mapTileType.res5 || t == mapTileType.res6 ||
				         t == mapTileType.res7 || t== mapTileType.res8 ||
				         t == mapTileType.res9 ||	t== mapTileType.res10){
						type = EnumPosType.mineTudi;
					myLandposDataList.Add(new MapPosData(info.starId, info.coord.x, info.coord.y, type,EnumBelongType.friend));
				}
			}

			// This order (land, bingzhan, city) is the child order that addGoInSmallMap's sibling
			// indices rely on.
			posDataList.AddRange(myLandposDataList);
			posDataList.AddRange(myBingzhanposDataList);
			posDataList.AddRange(myCityposDataList);

			List<t_npcCityInfoBean> npcs = GameDataManager.Instance.t_npcCityInfoContainer.getList();
			long unionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
			// An NPC city is neutral unless its belong info names a union above 0. It is friend
			// when that union equals the user's and hostile otherwise. Its starId is the first
			// comma-separated token of the bean's starId.
			foreach (t_npcCityInfoBean bean in npcs) {
				EnumBelongType unionType = EnumBelongType.neutral;
				NPCBelongInfo npcinfo = getNPCBelongByCId(bean.t_id);

				if(npcinfo != null && npcinfo.unionId > 0)
				{
					unionType = npcinfo.unionId != unionId ? EnumBelongType.hostile : EnumBelongType.friend;
				}

				posDataList.Add(new MapPosData(Convert.ToInt32(bean.starId.split(',')[0]), bean.coordX, bean.coordY, getNPCType(bean),unionType,bean));
			}
		
		}

		public void showSmallMap(){
			createSmallMapPos ();
			moveSmallMap ();
		}

		/// <summary>
		/// Rebuilds the data lists, derives the scale from the panel size, clears the old icons and
		/// creates one child image per entry in posDataList order. The transparent marker is added
		/// last.
		/// </summary>
		public void createSmallMapPos(){
			setSmallMapData(SingletonEx<DataMgr>.Singleton.npcDic);
			smallMapScale = ui_SmallMapPanel.GetComponent<RectTransform> ().sizeDelta.getSmallMapScale();
		
			// The decrement and increment cancel, so i stays 0. The loop destroys child 0 until
			// childCount reaches 0, which works because DestroyImmediate detaches the child at
			// once.
			for(int i = 0; i < ui_SmallMapPanel.childCount ; i--, i++)
			{
				GameObject.DestroyImmediate(ui_SmallMapPanel.GetChild(i).gameObject);
			}

			foreach (MapPosData data in posDataList) {
				t_npcCityInfoBean bean = data.bean;
				Vector2 mapPos = xingxismallMapToRegionMap(data.X,data.Y,ui_SmallMapPanel.GetComponent<RectTransform> ().sizeDelta);
				Image img = (GameObject.Instantiate (ui_SmallMapElement.gameObject) as GameObject).transform.GetComponent<Image>();
				// The name doubles as the posDataDic key, so later updates can find this image by
				// name.
				img.name = data.starId+"_"+data.X+"_"+data.Y;
				posDataDic[img.name] = data;
				SingletonTemplate<Res>.Singleton.SetImageSprite(img, data.smallMapIcon);
				img.transform.SetParent(ui_SmallMapPanel);
				img.SetNativeSize();
				img.gameObject.SetActive (true);
				// Dividing by the panel's scale keeps icons at native size on screen. Example: a
				// panel scale of 0.5 gives each icon a local scale of 2.
				img.transform.localScale = Vector3.one / ui_SmallMapPanel.transform.localScale.x;
				img.transform.localPosition = new Vector3(mapPos.x,mapPos.y,0);
			}

			

			imgTemple = (GameObject.Instantiate (ui_SmallMapElement.gameObject) as GameObject).transform.GetComponent<Image>();
			imgTemple.color = new Color (0, 0, 0, 0);
			imgTemple.transform.SetParent(ui_SmallMapPanel);
			imgTemple.transform.localScale = Vector3.one / ui_SmallMapPanel.transform.localScale.x;
		}

		/// <summary>
		/// 局部地块事件维护
		/// </summary>
		/// <param name="maptileinfo">Maptileinfo.</param>
		public void refreshSmallMap(EnumRefreshSmallMap refreshType, System.Object maptileinfo){
			if(maptileinfo is MapTileInfo) {
				mapTileType type = (maptileinfo as MapTileInfo).getMapTileType();
				if (type == mapTileType.chengqu) {
					return;
				}
			}
			
			MapPosData newMapPosData = createMapPosData(maptileinfo);
			if(newMapPosData == null){
				return;
			}

			switch (refreshType) {
			case EnumRefreshSmallMap.add:
				addGoInSmallMap(newMapPosData);
				break;
			case EnumRefreshSmallMap.update:
				updateGoInSmallMap(newMapPosData);
				break;
			case EnumRefreshSmallMap.remove:
				removeGoInSmallMap(newMapPosData);
				break;
			}
			
		}

		/// <summary>
		/// A MapTileInfo becomes a friend entry. Unlike setSmallMapPosData, a tile of any type
		/// outside the three groups is not skipped and keeps the default mineLingdi. An
		/// NPCBelongInfo gets the same neutral, friend or hostile rule as in setSmallMapPosData.
		/// Any other object returns null.
		/// </summary>
		public MapPosData createMapPosData(System.Object maptileinfo){
			if(maptileinfo is MapTileInfo) {
				MapTileInfo info = maptileinfo as MapTileInfo;
				EnumPosType type = EnumPosType.mineLingdi;
				mapTileType t  = info.getMapTileType();
				if(t == mapTileType.chengqu || t== mapTileType.fencheng){
					type = EnumPosType.mineZjd;
				}else if(t == mapTileType.baolei || t == mapTileType.bingzhan ||t == mapTileType.shaosuo){
					type = EnumPosType.mineLingdi;
				}else if(t == mapTileType.res1 || t == mapTileType.res2 ||
				         t == mapTileType.res3 || t == mapTileType.res4 ||
				         t == mapTileType.res5 || t == mapTileType.res6 ||
				         t == mapTileType.res7 || t == mapTileType.res8 ||
				         t == mapTileType.res9 ||	t== mapTileType.res10){
					type = EnumPosType.mineTudi;
				}
				
				MapPosData posData = new MapPosData(info.starId, info.coord.x, info.coord.y, type,EnumBelongType.friend);
				return posData;
			}else if(maptileinfo is NPCBelongInfo) {
				NPCBelongInfo info = maptileinfo as NPCBelongInfo;
				if(info == null){
					return null;
				}
				t_npcCityInfoBean bean = BeanFactory.getNPCCityInfoBeanById(info.CId);
				long unionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
				EnumBelongType unionType = EnumBelongType.neutral;
				if(info != null && info.unionId > 0)
				{
					unionType = info.unionId != unionId ? EnumBelongType.hostile : EnumBelongType.friend;
				}
				
				MapPosData posData = new MapPosData(Convert.ToInt32(bean.starId.split(',')[0]), bean.coordX, bean.coordY, getNPCType(bean),unionType,bean);
				return posData;
			}
				
			return null;
		}

		/// <summary>
		/// Creates the icon and records the data in posDataList, posDataDic and its category list.
		/// It then moves the icon into its group's slot in the child order.
		/// </summary>
		public void addGoInSmallMap(MapPosData newMapPosData){	
			if(newMapPosData == null){
				return;
			}
			string key = newMapPosData.starId+"_"+newMapPosData.X+"_"+newMapPosData.Y;
			
			Vector2 mapPos = xingxismallMapToRegionMap(newMapPosData.X,newMapPosData.Y,ui_SmallMapPanel.GetComponent<RectTransform> ().sizeDelta);
			Image img = (GameObject.Instantiate (ui_SmallMapElement.gameObject) as GameObject).transform.GetComponent<Image>();
			img.name = newMapPosData.starId+"_"+newMapPosData.X+"_"+newMapPosData.Y;
			SingletonTemplate<Res>.Singleton.SetImageSprite(img, newMapPosData.smallMapIcon);
			img.transform.SetParent(ui_SmallMapPanel);
			img.SetNativeSize();
			img.gameObject.SetActive (true);
			img.transform.localScale = Vector3.one / ui_SmallMapPanel.transform.localScale.x;
			img.transform.localPosition = new Vector3(mapPos.x,mapPos.y,0);
			
			posDataList.add(newMapPosData);
			posDataDic[key] = newMapPosData;
			
			// Land icons sit at the front, bingzhan after all land icons, and city after land plus
			// bingzhan. Example: with 3 land and 2 bingzhan entries, a new city icon goes to index
			// 5. NPC entries touch no category list and stay at the end.
			if(newMapPosData.type == EnumPosType.mineZjd){
				myCityposDataList.add(newMapPosData);
				img.transform.SetSiblingIndex(myLandposDataList.Count + myBingzhanposDataList.Count);
			}else if(newMapPosData.type == EnumPosType.mineLingdi){
				myBingzhanposDataList.add(newMapPosData);
				img.transform.SetSiblingIndex(myLandposDataList.Count);
			}else if(newMapPosData.type == EnumPosType.mineTudi){
				myLandposDataList.add(newMapPosData);
				img.transform.SetSiblingIndex(0);
			}
		}

		/// <summary>
		/// Matches entries by X and Y only, not by starId, and replaces the first match. Only the
		/// list for the new data's type is searched. The dictionary entry is written even when no
		/// list entry matched, and the icon is re-sprited by its name.
		/// </summary>
		public void updateGoInSmallMap(MapPosData newMapPosData){	
			if(newMapPosData == null){
				return;
			}
			string key = newMapPosData.starId+"_"+newMapPosData.X+"_"+newMapPosData.Y;
			
			if(newMapPosData.type == EnumPosType.mineZjd){
				for(int j = 0; j < myCityposDataList.Count; j++)
				{					
					MapPosData item = myCityposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myCityposDataList[j] = newMapPosData;
						break;
					}					
				}
			}else if(newMapPosData.type == EnumPosType.mineLingdi){
				for(int j = 0; j < myBingzhanposDataList.Count; j++)
				{					
					MapPosData item = myBingzhanposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myBingzhanposDataList[j] = newMapPosData;
						break;
					}					
				}
			}else if(newMapPosData.type == EnumPosType.mineTudi){
				for(int j = 0; j < myLandposDataList.Count; j++)
				{					
					MapPosData item = myLandposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myLandposDataList[j] = newMapPosData;
						break;
					}					
				}
			}

			for(int i = 0; i < posDataList.Count; i++)
			{
				MapPosData item = posDataList[i];
				if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
				{
					posDataList[i] = newMapPosData;
					break;
				}
			}
			posDataDic[key] = newMapPosData;
			Transform tran = ui_SmallMapPanel.FindChild (key);
			if (tran != null) {
				SingletonTemplate<Res>.Singleton.SetImageSprite(tran.GetComponent<Image>(), newMapPosData.smallMapIcon);
			}
			
		}

		/// <summary>
		/// Removes the first X,Y match from the category list and from posDataList, deletes the key
		/// and destroys the child image with that name if it exists.
		/// </summary>
		public void removeGoInSmallMap(MapPosData newMapPosData){
			if(newMapPosData == null){
				return;
			}
			string key = newMapPosData.starId+"_"+newMapPosData.X+"_"+newMapPosData.Y;
			if(newMapPosData.type == EnumPosType.mineZjd){
				for(int j = 0; j < myCityposDataList.Count; j++)
				{					
					MapPosData item = myCityposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myCityposDataList.RemoveAt(j);
						break;
					}					
				}
			}else if(newMapPosData.type == EnumPosType.mineLingdi){
				for(int j = 0; j < myBingzhanposDataList.Count; j++)
				{					
					MapPosData item = myBingzhanposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myBingzhanposDataList.RemoveAt(j);
						break;
					}					
				}
			}else if(newMapPosData.type == EnumPosType.mineTudi){
				for(int j = 0; j < myLandposDataList.Count; j++)
				{					
					MapPosData item = myLandposDataList[j];
					if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
					{
						myLandposDataList.RemoveAt(j);
						break;
					}					
				}
			}


			for(int i = 0; i < posDataList.Count; i++)
			{
				MapPosData item = posDataList[i];
				if(item.X == newMapPosData.X && item.Y == newMapPosData.Y)
				{
					posDataList.RemoveAt(i);
					break;
				}
			}
			posDataDic.Remove(key);
			Transform tran = ui_SmallMapPanel.FindChild (key);
			if (tran != null) {
				GameObject.DestroyImmediate(tran.gameObject);
			}
		}

		/// <summary>
		/// Maps the recorded centre coordinate onto the panel and places the marker there, creating
		/// one that ignores raycasts if needed. It then reads the marker's point inside the mask
		/// rect and shifts the panel by the negative of that point. Example: a marker at (40, -20)
		/// in mask space moves the panel by (-40, +20).
		/// </summary>
		public void moveSmallMap(){
			
			Vector2 c = RegionMapManager.Singleton.recordCenterCoord;
			Vector2 pos = xingxismallMapToRegionMap (c.x, c.y, ui_SmallMapPanel.GetComponent<RectTransform> ().sizeDelta);
			if (null == imgTemple) {
				imgTemple = new GameObject ().AddComponent<Image> ();
				imgTemple.color = new Color (0, 0, 0, 0);
				imgTemple.transform.SetParent(ui_SmallMapPanel);
				imgTemple.transform.localScale = Vector3.one / ui_SmallMapPanel.transform.localScale.x;
				imgTemple.gameObject.AddComponent<IgnoreRaycast> ();
			}
			
			
			imgTemple.transform.localPosition = new Vector3 (pos.x, pos.y, 0);
			Vector2 v = Vector2.zero;
			bool b = RectTransformUtility.ScreenPointToLocalPointInRectangle (
				ui_SmallMapMaskImage.transform as RectTransform,
				imgTemple.transform.screenPosition(SingletonEx<CommonCtr> .Singleton.view.ui_Camera_MainUI),
				SingletonEx<CommonCtr> .Singleton.view.ui_Camera_MainUI,
				out v
			);
			if (b) {
				ui_SmallMapPanel.localPosition = new Vector3 (ui_SmallMapPanel.localPosition.x - v.x, ui_SmallMapPanel.localPosition.y - v.y, ui_SmallMapPanel.localPosition.z);
			}
					
		}

		/// <summary>
		/// Scales map coordinates to panel pixels and shifts by half the panel size. Example: scale
		/// (2, 2), size (400, 300) and coordinate (50, 30) give (100 - 200, 60 - 150) = (-100,
		/// -90).
		/// </summary>
		private Vector2 xingxismallMapToRegionMap(float x, float y, Vector2 smallMapSize){
			Vector2 pos;
			pos.x = x * smallMapScale.x;
			pos.y = y * smallMapScale.y;
			pos.x = pos.x - smallMapSize.x * 0.5f;
			pos.y = pos.y - smallMapSize.y * 0.5f;
			return pos;
		}


		
		
		
		///////////////////////////////////以下更新ui部分///////////////////////////////////////////////
		
		private void displayTaskCompNum ()
		{
			int totalcount = 0;
			int finishCount = 0;
			List<int> captaskId = new List<int>(ToolsEx.splitStringToIntArray(BeanFactory.getAnythingBean(227).text, '+'));
			foreach(TaskInfo tasInfo in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
			{
				if(tasInfo.isFinished)
				{
					++finishCount;
				}		


				if(captaskId.IndexOf(tasInfo.taskId) > -1 )
				{
					++totalcount;
				}			
			}
			if(finishCount > 0 || totalcount > 0)
			{
				ui_MissionTipImage.gameObject.SetActive(true);
			}
			else
			{
				ui_MissionTipImage.gameObject.SetActive(false);
			}
			
			if(finishCount > 0)
			{
				isShowTaskEft = true;
				ui_MissionTipNum.text = finishCount.ToString();
				ui_MissionTip.gameObject.SetActive (true);
				ui_MissionTip.gameObject.SetActive (true);
				if(finishTaskTexture == null)
					finishTaskTexture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
				finishTaskTexture.name = "finishTaskRenderTexture";
				ui_modelFinishTskRawImage.texture = finishTaskTexture;
				SingletonEx<CommonCtr>.Singleton.addEffect(taskClaimEftRes, ui_modelFinishTskRawImage);
				ui_modelFinishTskRawImage.gameObject.SetActive(true);
			}
			else
			{
				isShowTaskEft = false;
				ui_MissionTip.gameObject.SetActive(false);
				SingletonEx<CommonCtr>.Singleton.removeEffect(taskClaimEftRes);
				if(finishTaskTexture != null)
				{
					RenderTexture.ReleaseTemporary (finishTaskTexture);
					finishTaskTexture.Release ();
					finishTaskTexture = null;
				}
				ui_modelFinishTskRawImage.gameObject.SetActive(false);
			}
			// With exactly one task, that task becomes curTaskInfo. A category-6 task sets
			// isMainTask and shows a one-line progress summary. Any other case clears isMainTask
			// and hides the second mission button.
			if (SingletonEx<DataMgr>.Singleton.taskListDic.Count == 1) {
				foreach(TaskInfo tasInfo in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
				{
					curTaskInfo = tasInfo;
				}
				
				t_taskBean taskBean = BeanFactory.getTaskBean (curTaskInfo.taskId);
				if (taskBean.category == 6) {
					isMainTask = true;
					ui_missionBtn1.gameObject.SetActive(true);
					ui_MissionText.text = taskBean.name; 
					string objectives = taskBean.objectiveDescription;
					// The four strings are split on ';' into parallel arrays indexed by objective.
					// The loop ends with a break, so only objective 0 is displayed.
					string[] objArr = objectives.split(';');
					string taskValue = taskBean.taskValue;
					string[] taskValArr = taskValue.split(';');
					string target = taskBean.target;
					string[] targetArr = target.split(';');
					string[] showValArr = taskBean.taskShowValue.split(';');
					for (int i = 0;i < objArr.Length; i++) {
						int level = 0;
						
						if (taskBean.type == 1) {
							int targetId = Convert.ToInt32(targetArr[i]);
							Message.City city = SingletonEx<DataMgr>.Singleton.getMainCity ();
							// Level is taken from the city building whose cId matches the target
							// in every digit except the last two, and the last such match wins.
							// Example: target 60105 and building 60103 share 601, so that
							// building's level is compared with the target bean's level.
							for (int j = 0; j < city.buildingList.Count; j++) {
								if (targetId / 100 == city.buildingList [j].cId / 100) {
									t_buildingBean bbeanTemp = BeanFactory.getBuildingInfoBean (city.buildingList [j].cId);
									level = bbeanTemp.level;
								}
							}
							t_buildingBean bbean = BeanFactory.getBuildingInfoBean (targetId);
							if (level >= bbean.level) {
								ui_MissionText.text = BeanFactory.getLanguageContent (Convert.ToInt32(objArr [i])) + " " + bbean.level + "/" + bbean.level;
								ui_MissionText.color = ColorEx.blueNormal;
							} else {
								ui_MissionText.text = BeanFactory.getLanguageContent (Convert.ToInt32(objArr[i])) + " " + level + "/" + bbean.level;
								ui_MissionText.color = ColorEx.redNormal;
							}
						} else {
							// Progress is compared with taskValue, but the numbers shown come from
							// taskShowValue. A show value of 1 displays as 1/1 or 0/1. Example:
							// show value "10", task value 10 and rate 4 give "4/10" in red.
							int rate = curTaskInfo.rateList [i];
							string curRate = string.Empty;
							string needVal = showValArr[i];
							int needInt = Convert.ToInt32(showValArr[i]);
							if (rate >= Convert.ToInt32(taskValArr [i])) {
								needVal = needInt == 1 ? "1" :showValArr [i];
								curRate = needVal;
								ui_MissionText.text = BeanFactory.getLanguageContent (Convert.ToInt32(objArr [i])) + " " + curRate + "/" + needVal;
								ui_MissionText.color = ColorEx.blueNormal;
							} else {
								curRate = needInt == 1 ? "0" : rate.ToString ();
								ui_MissionText.text = BeanFactory.getLanguageContent (Convert.ToInt32(objArr[i])) + " " + curRate + "/" + needVal;
								ui_MissionText.color = ColorEx.redNormal;
							}
						}
						break;
					}
				}else {
					isMainTask = false;
					ui_missionBtn1.gameObject.SetActive(false);
				}
			}
			else{
				isMainTask = false;
				ui_missionBtn1.gameObject.SetActive(false);
			}
		}
	
		/// <summary>
		/// Plays the claim effect only when displayTaskCompNum last found a finished task.
		/// </summary>
		public void CheckShowTaskEft() {
			if (isShowTaskEft) {
				UIEftMgr.Singleton.ShowEft(taskCanClaim);
			}
		}
		public void updateRes (BaseEvent evt= null)
		{
			disPlayRes ();
			displayTopRight ();
			showArmsTip(); 
		}
		/// <summary>
		/// 玩家领土改变 设置界面显示
		/// </summary>
		/// <param name="evt">Evt.</param>
		public void updateLandAndForces (BaseEvent evt)
		{
			displayPlayerInfo ();
		}

		private void updateFrame (BaseEvent evt)
		{
			displayPlayerInfo ();
			showActivityTip();
		}

		/// <summary>
		/// Re-applies every localized text: labels, the task summary, menu captions and the latest
		/// chat panel if it exists.
		/// </summary>
		private void changeLanguageType (BaseEvent evt = null)
		{
			displayView ();
			displayTaskCompNum ();
			mainMenu.refreshAllMenuTxt ();
			if(NewChatCom!=null)
			{
				NewChatCom.display();
			}
			
		}


		/// <summary>
		/// 显示所有界面数据
		/// </summary>
		private void displayView ()
		{
			showBtnTxt ();
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SteelIcon, BeanFactory.getIconNameBeanById (1).pic);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CrystalIcon, BeanFactory.getIconNameBeanById (2).pic);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HydrogenIcon, BeanFactory.getIconNameBeanById (3).pic);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_WaterIcon, BeanFactory.getIconNameBeanById (4).pic);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GoldIcon, BeanFactory.getIconNameBeanById (6).pic);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MoneyIcon, BeanFactory.getIconNameBeanById (7).pic);
			disPlayRes ();
			

			displayPlayerInfo ();
			displayTopRight ();
			disPlayQuene();
			
			showSubpackagepanel();

		}

		/// <summary>
		/// Snaps every animated widget back to its captured rest position at full alpha.
		/// CanvasGroups are added where missing. fadeView only calls it after setScaleScreen has
		/// filled the vectors.
		/// </summary>
		private void setLocalPos(){
			ui_MoneyBg.transform.localPosition = MoneyBgVec;
			ui_TipsPanel.localPosition = TipsPanelVec;
			ui_RecruitButton.transform.localPosition = RecruitButtonVec;
			ui_ChatButton.transform.localPosition = ChatButtonVec;
			ui_PanelMoreFunctionBg.localPosition = PanelMoreFunctionBgVec;
			ui_WorldMapButton.transform.localPosition = WorldMapButtonVec;
			ui_CollectionButton.transform.localPosition = CollectionButtonVec;
			ui_SubpackagePanel.transform.localPosition = DownLoadPanelVec;
			ui_PlayerInfoBg.localPosition = PlayerInfoBgVec;
			ui_QueneListView.localPosition = PanelQueueVec;

			ui_MoneyBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_TipsPanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_RecruitButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_ChatButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_PanelMoreFunctionBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_WorldMapButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_CollectionButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_SubpackagePanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_PlayerInfoBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_QueneListView.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
			ui_PanelMiddle.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
		}

		/// <summary>
		/// The hidden layout: top widgets up 150, bottom widgets down 150, right buttons 160 to the
		/// right and the queue 226 to the left, with alphas lowered. These offsets match the hide
		/// tween distances in fadeView, so snapping here leaves the same end state.
		/// </summary>
		private void setFadePos(){
			ui_MoneyBg.transform.localPosition = new Vector3(MoneyBgVec.x,MoneyBgVec.y+150,MoneyBgVec.z);
			ui_TipsPanel.localPosition = new Vector3(TipsPanelVec.x,TipsPanelVec.y+150,TipsPanelVec.z);
			ui_RecruitButton.transform.localPosition = new Vector3(RecruitButtonVec.x,RecruitButtonVec.y-150,RecruitButtonVec.z);
			ui_ChatButton.transform.localPosition = new Vector3(ChatButtonVec.x,ChatButtonVec.y-150,ChatButtonVec.z);
			ui_PanelMoreFunctionBg.localPosition = new Vector3(PanelMoreFunctionBgVec.x,PanelMoreFunctionBgVec.y-150,PanelMoreFunctionBgVec.z);
			ui_WorldMapButton.transform.localPosition = new Vector3(WorldMapButtonVec.x+160,WorldMapButtonVec.y,WorldMapButtonVec.z);
			ui_CollectionButton.transform.localPosition =new Vector3(CollectionButtonVec.x+160,CollectionButtonVec.y,CollectionButtonVec.z);
			ui_SubpackagePanel.transform.localPosition =new Vector3(DownLoadPanelVec.x+160,DownLoadPanelVec.y,DownLoadPanelVec.z);
			ui_PlayerInfoBg.localPosition = new Vector3(PlayerInfoBgVec.x,PlayerInfoBgVec.y+150,PlayerInfoBgVec.z);
			ui_QueneListView.localPosition = new Vector3(PanelQueueVec.x-226,PanelQueueVec.y,PanelQueueVec.z);

			ui_MoneyBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_TipsPanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_RecruitButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_ChatButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_PanelMoreFunctionBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_SubpackagePanel.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_WorldMapButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_CollectionButton.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.1f;
			ui_PlayerInfoBg.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.5f;
			ui_QueneListView.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
			ui_PanelMiddle.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
		}

		/// <summary>
		/// Hides (true) or shows (false) the overlay with tweens. When the requested state is
		/// already current, it snaps to the matching layout after the first login and re-triggers
		/// guide checks when showing. onComplete is not invoked on that path, so funcBtnHideMainUi
		/// callers only open their view on a real transition.
		/// </summary>
		public void fadeView(bool isFade,UnityAction onComplete = null)
		{			
			if(mainUIFade == isFade)
			{
				if(!firstLogin)
				{
					if(isFade)
					{
						setFadePos();
					}
					else
					{
						setLocalPos();
					}
				}
				if (!isFade) {
					UpdateGuideCap();
					showBranchTaskGuide();
				}
				return;
			}

			mainUIFade = isFade;

			// The rest positions are captured at the first real transition, so any layout changes
			// made before that are included.
			if(firstLogin)
			{
				setScaleScreen();
				firstLogin = false;
			}			
			
			// The background stays on for the whole animation. The completion callback of the
			// final tween turns it off.
			SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
			if(isFade)
			{
				setLocalPos();
				TweenerMgr.moveAni(ui_SubpackagePanel.transform,()=>{},0,0.3f,0.1f , 160, fadeTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_CollectionButton.transform,()=>{},0,0.3f,0.1f , 160, fadeTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_WorldMapButton.transform,()=>{},0,0.3f,0.1f , 160, fadeTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_QueneListView,()=>{},0,0.3f,0f , -226, fadeTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_MoneyBg.transform, ()=>{}, 0, 0.3f, 0.5f, 150, fadeTimeScale, HideAnimEnum.moveVect);

				TweenerMgr.moveAni(ui_PlayerInfoBg.transform,()=>{},0,0.3f,0.5f, 150, fadeTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_TipsPanel.transform,()=>{},0,0.3f,0.5f, 150, fadeTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_ChatButton.transform, ()=>{}, 0, 0.3f, 0.1f, -150, fadeTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_PanelMoreFunctionBg.transform, ()=>{}, 0, 0.3f, 0.1f, -150, fadeTimeScale, HideAnimEnum.moveVect);
				// The ui_RecruitButton tween's completion is the one that hides the background,
				// runs onComplete and snaps to the faded layout.
				TweenerMgr.moveAni(ui_RecruitButton.transform, ()=>{SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);	if(onComplete != null){onComplete();} 
					setFadePos();}, 0, 0.3f, 0.1f, -150, fadeTimeScale, HideAnimEnum.moveVect);

				ui_PanelMiddle.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0,0.2f * fadeTimeScale);
				ui_missionBtn1.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0,0.2f * fadeTimeScale);
				ui_MissionButton.gameObject.getOrAddComponent<CanvasGroup>().DOFade(0,0.2f * fadeTimeScale);
			}
			else
			{
				SingletonEx<RegionMapviewCtr>.Singleton.hideGlassEffect();
				ui_PanelTopLeft.gameObject.SetActive(true);
				ui_PanelDown.gameObject.SetActive(true);
				ui_PanelTopRight.gameObject.SetActive(true);
				
				// Starts from the faded layout. Each widget moves in and then gets a chained
				// 10-unit move of opposite sign. The queue list's second move completes the show:
				// it hides the background, runs onComplete, restores rest positions and re-runs
				// both guide checks.
				setFadePos();
				TweenerMgr.moveAni(ui_PlayerInfoBg, ()=>{TweenerMgr.moveAni(ui_PlayerInfoBg.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.moveVect); }, 0, 0.2f, 1, -160, mainViewTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_TipsPanel, ()=>{TweenerMgr.moveAni(ui_TipsPanel.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.moveVect); }, 0, 0.2f, 1, -160, mainViewTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_MoneyBg.transform, ()=>{TweenerMgr.moveAni(ui_MoneyBg.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.moveVect);  }, 0, 0.2f, 1, -160, mainViewTimeScale, HideAnimEnum.moveVect);

				TweenerMgr.moveAni(ui_WorldMapButton.transform, ()=>{TweenerMgr.moveAni(ui_WorldMapButton.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.movHor); }, 0.2f, 0.2f, 1, -170, mainViewTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_CollectionButton.transform, ()=>{TweenerMgr.moveAni(ui_CollectionButton.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.movHor); }, 0.2f, 0.2f, 1, -170, mainViewTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_SubpackagePanel.transform, ()=>{TweenerMgr.moveAni(ui_SubpackagePanel.transform,()=>{},0,0.1f,1f , 10, mainViewTimeScale, HideAnimEnum.movHor); }, 0.2f, 0.2f, 1, -170, mainViewTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_QueneListView.transform, ()=>{TweenerMgr.moveAni(ui_QueneListView.transform,()=>{SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);	if(onComplete != null){onComplete();}
				setLocalPos();UpdateGuideCap();showBranchTaskGuide();},0,0.1f,1f , -10, mainViewTimeScale, HideAnimEnum.movHor); }, 0.2f, 0.2f, 1, 236, mainViewTimeScale, HideAnimEnum.movHor);
				TweenerMgr.moveAni(ui_PanelMoreFunctionBg, ()=>{TweenerMgr.moveAni(ui_PanelMoreFunctionBg.transform, ()=>{}, 0, 0.1f, 1, -10, mainViewTimeScale, HideAnimEnum.moveVect); }, 0.1f, 0.3f, 1, 160, mainViewTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_ChatButton.transform, ()=>{TweenerMgr.moveAni(ui_ChatButton.transform, ()=>{}, 0, 0.1f, 1, -10, mainViewTimeScale, HideAnimEnum.moveVect); }, 0.1f, 0.3f, 1, 160, mainViewTimeScale, HideAnimEnum.moveVect);
				TweenerMgr.moveAni(ui_RecruitButton.transform, ()=>{	TweenerMgr.moveAni(ui_RecruitButton.transform, ()=>{}, 0, 0.1f, 1, -10, mainViewTimeScale, HideAnimEnum.moveVect); }, 0.1f, 0.3f, 1, 160, mainViewTimeScale, HideAnimEnum.moveVect);

				ui_PanelMiddle.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.2f * fadeTimeScale);
				ui_missionBtn1.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.5f);
				ui_MissionButton.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.5f);
			}
		}

		private void backToMainCity()
		{
			SingletonEx<RegionMapviewCtr>.Singleton.stopCameraMove(true);
			RegionMapManager.Singleton.toPositionToMainCity ();
		}

		/// <summary>
		/// Hides the arrow below a distance of 6. Otherwise the text reads "&gt;500km" above 500.
		/// The arrow is rotated to the signed angle from straight down to the main-city vector,
		/// minus 45. The label turns -90 when that normalised angle is at most 180 and 90
		/// otherwise. Example: an angle of -100 normalises to 260, giving 90.
		/// </summary>
		public void disPlayDistanceTip(Vector2 mainPos,Vector2 curPos,float distance){
			if(distance >= 6)
			{
				ui_JianTouImg.gameObject.SetActive(true);
				ui_DistanceTxt.text = distance > 500 ? ">500km" : distance + "km";
				Vector2 vec1 = new Vector2 (mainPos.x - curPos.x, mainPos.y - curPos.y);
				double angle = AngleBetween (Vector2.down, vec1) - 45;
				ui_JianTouImg.transform.localRotation = Quaternion.Euler (0, 0, (float)angle);
				Vector2 size = ui_DistanceTipPanel.rectTransform().rect.size;
				double rotationAngle = (angle + 360) % 360;
				float txtangle = 90;
				if (rotationAngle <= 90) {
					txtangle = -90;
				} else if (rotationAngle <= 180) {
					txtangle = -90;
				} else if (rotationAngle <= 270) {
					txtangle = 90;
				}

				ui_DistanceTxt.transform.localRotation = Quaternion.Euler(0,0,txtangle);
			
				setJianTouTipPosition (vec1,Mathf.Max(size.x/2,size.y/2));
			}
			else
			{
				ui_JianTouImg.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// 设置提示框 根据 箭头的位置 向量 和 线的绘制长度
		/// </summary>
		/// <param name="vec"></param>
		/// <param name="Linelength"></param>
		public void setJianTouTipPosition(Vector2 vec,float Linelength)
		{
			// Rotates the direction by -45 degrees and scales it by Linelength without
			// normalising, then takes the first intersection with the tip outline. With no
			// intersection pos stays at the origin. A point within 200 by 100 of the centre hides
			// the arrow; anything else moves the tip content there.
			Vector2 jiantoutip =  (Vector2)(Quaternion.Euler (0, 0, -45) * vec) ;
			jiantoutip  *= Linelength ;
			List<Vector3> rangevec = getTipRange() ;
			Vector2 p1 = new Vector2 (0, 0);
			Vector3 pos = new Vector3 (0, 0);
			for(int i=0 ; i<rangevec.Count-1 ; i++)
			{
				if(segmentsIntr(p1,jiantoutip,rangevec[i],rangevec[i+1],out pos))
				{
					break;
				}
			}
			if(Math.Abs(pos.x) <= 200 && Math.Abs(pos.y)<=100)
			{
				ui_JianTouImg.gameObject.SetActive(false);
			}
			else
			{
				ui_DistanceTipContent.localPosition = pos;
			}
		}
		/// <summary>
		/// 获取线段的点向量数组
		/// </summary>
		/// <returns>The tip range.</returns>
		public List<Vector3> getTipRange()
		{
			Vector3 pos1 = ui_obj1.localPosition;
			List<Vector3> temp = new List<Vector3>();
			temp.add(pos1);
			temp.add(ui_obj2.localPosition);
			temp.add(ui_obj3.localPosition);
			temp.add(ui_obj4.localPosition);
			temp.add(ui_obj5.localPosition);
			temp.add(ui_obj6.localPosition);
			temp.add(new Vector3(pos1.x,pos1.y,1));
			return temp; 
		}
		/// <summary>
		/// 获取两个向量的角度
		/// </summary>
		/// <param name="vector1"></param>
		/// <param name="vector2"></param>
		/// <returns></returns>
		public static double AngleBetween(Vector2 vector1, Vector2 vector2) 
		{
			double sin = vector1.x * vector2.y - vector2.x * vector1.y;
			double cos = vector1.x * vector2.x + vector1.y * vector2.y;
			
			return Math.Atan2(sin, cos) * (180 / Math.PI);
		}






		/// <summary>
		/// For the single category-6 task: a finished task checks whether the ';' separated rewards
		/// can be received and then claims, while an unfinished task jumps by its link. In every
		/// other case the overlay hides and TaskView opens.
		/// </summary>
		public void OnMission ()
		{
			if(isMainTask)
			{
				t_taskBean taskBean = BeanFactory.getTaskBean (curTaskInfo.taskId);
				if(taskBean != null)
				{
				if(curTaskInfo.isFinished)
				{
					string taskRewardItem = taskBean.taskReward;
					string[] taskReward = taskRewardItem.split(';');
					AwardTipsComp.canGetProps( taskReward, (isCanget) => {	
						getPorp(isCanget);
					});									
				}
				else
				{
					missionSkip(taskBean);
				}
				}
				else
				{
					Debug.LogError("任务错误");
				}
			}
			else
			{
				funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<TaskView> (false);});
			}
		}

		/// <summary>
		/// Requests the reward when the props can be received. If the task is the one configured in
		/// bean 292, it subscribes once to event 3 to show weak guide 1041. It then advances guide
		/// "82".
		/// </summary>
		private void getPorp(bool isCanget) {
			if (isCanget) {
			SingletonEx<ReqCtr> .Singleton.reqGetTaskReward (curTaskInfo.taskId);

			if(curTaskInfo.taskId == BeanFactory.getAnythingBean(292).value)
			{
				SingletonTemplate<GlobalED>.Singleton.ED.addListener(3, showTaskWeakGuide);
			}

			SingletonEx<GuideCtr>.Singleton.dispatchNextGuide ("82");
		}
		}

		/// <summary>
		/// Unsubscribes itself, so the guide is created once per subscription.
		/// </summary>
		private void showTaskWeakGuide(BaseEvent evt)
		{
			SingletonEx<GuideCtr>.Singleton.createWeakGuide(1041);
			SingletonTemplate<GlobalED>.Singleton.ED.removeListener(3, showTaskWeakGuide);
		}
			
			
		/// <summary>
		/// Dispatches by taskBean.link. Link 1 opens the building tree on the capital, found as the
		/// last city of the ZhuJiDi type, and scrolls to the target building. 2, 8 and 20 push
		/// views. 5 to 7 open the soldier view at index type - 5. 301 and 401 to 499 show menu
		/// tips. 23 moves to the main city, then creates weak guide 1024. Other links do nothing.
		/// </summary>
		public void missionSkip(t_taskBean taskBean){
			if (taskBean.link == 1) {
				CityTroopGroup cityTroopGroup = new CityTroopGroup (-1);
				Message.City captialcity = null;
				
				for (int i = 0; i < cityTroopGroup.cityTroop.Count; i++) {
					Message.City city = cityTroopGroup.cityTroop [i].city;
					TileTypeEnum cityType = RegionMapManager.Singleton.GetMapElementTypeById(city .elementType ); 
					if (cityType == TileTypeEnum.ZhuJiDi) {
						captialcity = city;
					}
				}
				if (null != captialcity) {
					SingletonEx<BuildingTreeCtr>.Singleton.SetBuildingList(captialcity.buildingList);
					SingletonEx<BuildingTreeCtr>.Singleton.Model.city = captialcity;
					funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<BuildingTreeView> (false);
						SingletonEx<BuildingTreeCtr>.Singleton.moveToDes(Convert.ToInt32(taskBean.target),true);
					}) ;
				}
			}else if(taskBean.link == 2){
				funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<InteriorView> (false);						
				});
			}else if(taskBean.link == 5 || taskBean.link == 6 || taskBean.link == 7 ){
				SingletonEx<SoldierMianCtr>.Singleton.openSoldierMainView(taskBean.type - 5,true,"push");
			}else if(taskBean.link == 8){
				funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<DecomposeSkillView> (false);						
				});
			}else if(taskBean.link == 20){
				funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<ObtainSkillExpView> (false);						
				});
			}else if(taskBean.link == 301){
				SingletonBase<TaskToshowZhanLinMenuTip>.Singleton.showTip();
			}else if(taskBean.link >=401 && taskBean.link <= 499){
				SingletonBase<TaskToshowZhanLinMenuTip>.Singleton.showTip(taskBean.link);
			}
			else if(taskBean.link == 23){
				
				Message.Point ccoord = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
				RegionMapManager.Singleton.toPositionToPosition(ccoord.pointToVec2(), ()=>{
					SingletonEx<GuideCtr>.Singleton.createWeakGuide(1024);
				});
			}

		}

		/// <summary>
		/// Toggles the resource button between its original height and 1.8 times it over 0.32 times
		/// the scale. It turns the arrow half a turn and blocks re-taps for 0.5 seconds. Example: a
		/// height of 100 grows to 180.
		/// </summary>
		private void OnSwitchInfo()
		{
			if(isDisplayFunction) {OnDisplay();}
			this.ui_SwitchInfoButton.enabled = false;

			Vector2 size = !isShowMoreInfo ? new Vector2(originResBtnSize.x, originResBtnSize.y * 1.8f) : new Vector2(originResBtnSize.x, originResBtnSize.y);
			ui_ResourceButton.rectTransform().DOSizeDelta(size, 0.32f * mainViewTimeScale, false);

			if(isShowMoreInfo)
				iTween.RotateBy(ui_SwitchButton.gameObject, new Vector3(0, 0, -0.5f), 0.5f);
			else
				iTween.RotateBy(ui_SwitchButton.gameObject, new Vector3(0, 0, 0.5f), 0.5f);
            
			btnEnable = CoroutineManager.Singleton.delayedCall(0.5f,()=>{ui_SwitchInfoButton.enabled = true;CoroutineManager.Singleton.stopCoroutine(btnEnable);});
			isShowMoreInfo = !isShowMoreInfo;
		}

		private void OnResource() { 
			if(isDisplayFunction) {OnDisplay();}
			SingletonTemplate<UIMgr> .Singleton.PushView <PersonalInfoView> (false);}

		private void onPlayerInfo(){
			if(isDisplayFunction) {OnDisplay();}
			SingletonTemplate<UIMgr> .Singleton.PushView <PersonalInfoView> (false);
		}

		/// <summary>
		/// Each of the four resources shows a colored current amount, the shared warehouse cap, and
		/// the hourly rise on a second line. All amounts are formatted by intTransformStringKTM.
		/// </summary>
		public void disPlayRes(){
	
				ui_SteelText.text = ToolsEx.getMainViewResLimitColor(SingletonEx<DataMgr>.Singleton.user.steel) + ToolsEx.intTransformStringKTM (SingletonEx<DataMgr>.Singleton.user.steel)+"</color> /" 
						+ ToolsEx.intTransformStringKTM ( SingletonEx<DataMgr>.Singleton.user.warehouse) + "\n<color=#ffd964ff> +"+SingletonEx<DataMgr>.Singleton.user.steelRise+"</color> /h";
				ui_CrystalText.text = ToolsEx.getMainViewResLimitColor(SingletonEx<DataMgr>.Singleton.user.crystal) + ToolsEx.intTransformStringKTM (SingletonEx<DataMgr>.Singleton.user.crystal)+"</color> /" 
						+ ToolsEx.intTransformStringKTM ( SingletonEx<DataMgr>.Singleton.user.warehouse) + "\n<color=#ffd964ff> +"+SingletonEx<DataMgr>.Singleton.user.crystalRise+"</color> /h";
				ui_HydrogenText.text =ToolsEx.getMainViewResLimitColor(SingletonEx<DataMgr>.Singleton.user.H) + ToolsEx.intTransformStringKTM (SingletonEx<DataMgr>.Singleton.user.H)+"</color> /" 
						+ ToolsEx.intTransformStringKTM ( SingletonEx<DataMgr>.Singleton.user.warehouse) + "\n<color=#ffd964ff> +"+SingletonEx<DataMgr>.Singleton.user.HRise+"</color> /h";
				ui_WaterText.text = ToolsEx.getMainViewResLimitColor(SingletonEx<DataMgr>.Singleton.user.water) + ToolsEx.intTransformStringKTM (SingletonEx<DataMgr>.Singleton.user.water)+"</color> /" 
						+ ToolsEx.intTransformStringKTM ( SingletonEx<DataMgr>.Singleton.user.warehouse) + "\n<color=#ffd964ff> +"+SingletonEx<DataMgr>.Singleton.user.waterRise+"</color>/h";
		}

		/// <summary>
		/// The null check covers events that arrive after the text object is gone.
		/// </summary>
		public void OnPlayerLandChange(BaseEvent evt) {
			if (ui_OccupyText == null) {
				return;
			}
			ui_OccupyText.text = BeanFactory.getLanguageContent (10051)+ colorBlueBeginString+SingletonEx<DataMgr>.Singleton.user.landStr +"</color>";
		}

		/// <summary>
		/// Besides the texts, this asks SubPackageCom to start its download when its own conditions
		/// hold, so every forces refresh re-evaluates that.
		/// </summary>
		private void displayPlayerInfo(){
			ui_NameText.text= BeanFactory.getLanguageContent (10050);
			ui_NameText1.text = "<color=#8DD0FF>"+SingletonEx<DataMgr>.Singleton.user.userName+"</color> ";
			ui_PrestigeText.text =BeanFactory.getLanguageContent (10053)+ "\n<color=#8DD0FF>"+SingletonEx<DataMgr>.Singleton.user.forces+"</color> ";	
			SingletonTemplate<SubPackageCom>.Singleton.DownLoadWhenSatisfyWifeandForces();
		}

		/// <summary>
		/// Shows TimeInfoMgr's current time in local time as HH:mm:ss. The clock timer calls it
		/// every second.
		/// </summary>
		private void displayTime()
		{
			if (ui_TimeText == null) {
				return;
			}
			ui_TimeText.text = SingletonBase<TimeInfoMgr>.Singleton.Now.ToLocalTime().ToString("HH:mm:ss");
		}

		private void OnAddMoney(){
			if(isDisplayFunction) {OnDisplay();}
			SingletonEx<MallCtr> .Singleton.showMallView();
		}

		private void OnAddShandian(){
			this.funcBtnHideMainUi (() => {
				SingletonEx<BuyEnergyCtr>.Singleton.openBuyEnergyView ();
			});
		}

		


		private void OnLocation()
		{
			if(isDisplayFunction) {OnDisplay();}
		}


		/// <summary>
		/// The tile menu is closed before the overlay fades, so it does not stay over the opened
		/// view.
		/// </summary>
		private void OnCollect(){
			SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
			this.funcBtnHideMainUi (() => {
				SingletonEx<MapMarkCtr>.Singleton.openMapMarkView ();
			});
		}

		private void OnWorldMap(){
			SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
			this.funcBtnHideMainUi (() => {
				SingletonEx<SatelliteMapsCtr>.Singleton.openSatelliteView ();
			});
		}

		/// <summary>
		/// The panel appears only when checkSubPackage(false) holds. The animated effect is shown
		/// only while the status is downLoadIng.
		/// </summary>
		private void showSubpackagepanel(){
			if(SingletonTemplate<SubPackageCom>.Singleton.checkSubPackage(false))
			{
				ui_SubpackagePanel.gameObject.SetActive(true);
				if(SingletonTemplate<SubPackageCom>.Singleton.curStatus == DLSubpackageStatus.downLoadIng)
				{
					ui_modelRawDownLoad.gameObject.SetActive(true);
				}
				else
				{
					ui_modelRawDownLoad.gameObject.SetActive(false);
				}
						
			}
			else
			{
				ui_SubpackagePanel.gameObject.SetActive(false);
			}
		}

		private void OnDownLoadSubPackage(){
			SingletonTemplate<SubPackageCom>.Singleton.ToDownLoadSubpackageWithTip(true);
		}

		/// <summary>
		/// Only enum payloads are handled; they are unboxed through int, which requires an
		/// int-based enum. On complete, notice 19801208 is shown before the panel is refreshed.
		/// </summary>
		public void OnDownLoadSubPackageChange(BaseEvent evt){
			if (evt.Data == null) {
				return;
			}
			Type type = evt.Data.GetType();
			if(type.IsEnum)
			{
				DLSubpackageStatus status = (DLSubpackageStatus)(int)evt.Data;
				if(status == DLSubpackageStatus.complete)
				{
					SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801208, 2, true);
				}
				showSubpackagepanel();
			}
		}

		private void displayTopRight(){
			ui_coordText.text = RegionMapManager.Singleton.RecordCenterCoord.ToString("#0");
			ui_GoldNum.text = BeanFactory.getLanguageContent (30150) + "\n<color=#8DD0FF>"+ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.Coin)+"</color> ";
			ui_MoneyNum.text = SingletonEx<DataMgr>.Singleton.user.token.ToString();
			RefreshEnergy();
		}

		/// <summary>
		/// Shows the centre coordinate and the distance to the main city, truncated to an integer.
		/// The collection tip appears when the per-user "backHome" pref is absent and the distance
		/// is at least 8. Example: at distance 7 the arrow shows (threshold 6) but this tip does
		/// not.
		/// </summary>
		public void disPlayCurLocation(){
		
			Vector2 a =RegionMapManager.Singleton.RecordCenterCoord;
			ui_coordText.text = a.x+ "," +a.y;

			ui_coordText.text = a.ToString("#0");
			ui_CollectionButtonTipImage.gameObject.SetActive(false);
			ui_CollectionTipImage.gameObject.SetActive(false);
				
			Vector2 mainPos = SingletonEx<DataMgr>.Singleton.getMainCity().coord.pointToVec2();
			float distance = (int)ToolsEx.getDistance(a,mainPos);
			if(!LocalPlayerPrefs.HasKey("backHome"+SingletonEx<DataMgr>.Singleton.user.userId) && distance >= 8)
			{
				ui_CollectionButtonTipImage.gameObject.SetActive(false);
				ui_CollectionTipImage.gameObject.SetActive(true);
			}
			
			disPlayDistanceTip(mainPos,a,distance);
		}

		/// <summary>
		/// Runs oncomplete after the panel collapses, or immediately when it is already collapsed.
		/// </summary>
		public void hideFunctionPanel(UnityAction oncomplete = null)
		{
			if(isDisplayFunction)
			{
				OnDisplay(oncomplete);
			}
			else if(oncomplete != null)
			{
				oncomplete.Invoke();
			}
		}

		/// <summary>
		/// Killing earlier tweens keeps rapid taps from stacking pulses. The button scales to 1.137
		/// and back, 0.2 times the scale each way, and only then does the overlay hide and the
		/// recruit view open.
		/// </summary>
		private void OnRecruit(){
			SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
			ui_RecruitButton.transform.DOKill(false);
			this.ui_RecruitButton.transform.DOScale(Vector3.one * 1.137f, 0.2f * mainViewTimeScale).SetEase(Ease.Linear).OnComplete(()=>{
				this.ui_RecruitButton.transform.DOScale(Vector3.one,0.2f * mainViewTimeScale).SetEase(Ease.Linear).OnComplete(()=>{
					SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
					this.funcBtnHideMainUi (() => {
						SingletonEx<RecruitHeroCtr>.Singleton.openRecruitHeroView();
					});

				});
			});
		}

		/// <summary>
		/// Collapses the panel first and then fades. onComplete runs only if fadeView actually
		/// transitions.
		/// </summary>
		private void funcBtnHideMainUi(UnityAction onComplete){
			if (isDisplayFunction) {
				OnDisplay (() => {
					fadeView (true, onComplete);
				});

			} else {
				fadeView (true, onComplete);
			}
		}

		private void ondisplayNocomp()
		{
			OnDisplay();
		}

		/// <summary>
		/// The target size is chosen from the state before the flag flips. The OnComplete lambda
		/// reads the flipped flag, so event 2 fires only after an expand. The button stays disabled
		/// until the tween finishes.
		/// </summary>
		private void OnDisplay(UnityAction oncomplete = null)
		{
			SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
			ui_DisplayButton.enabled = false;
			var size = !isDisplayFunction ?maxBtnGroupSize : originBtnGroupSize;
			ui_PanelMoreFunctionBg.rectTransform().DOSizeDelta(size, 0.32f * mainViewTimeScale, false).OnComplete(()=>{
				ui_DisplayButton.enabled = true;SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
				if(oncomplete != null){oncomplete();}

				if(isDisplayFunction)
				{
					SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2,null);
				}
			});
			if (isDisplayFunction)
			{
				iTween.RotateBy (ui_DisplayBtnImage.gameObject, new Vector3 (0, 0, -0.5f), 0.5f);
			}
			else
			{
				iTween.RotateBy (ui_DisplayBtnImage.gameObject, new Vector3 (0, 0, 0.5f), 0.5f);
			}
			isDisplayFunction = !isDisplayFunction;
		}

		/// <summary>
		/// Opens the building tree for the first city returned by getAllBaseCity after the overlay
		/// hides.
		/// </summary>
		private void OnBase(MainMenuItem item)
		{
			Debug.LogError("onbase");
			List<Message.City> cities = new List<Message.City>();
			cities = SingletonEx<DataMgr>.Singleton.getAllBaseCity();
			funcBtnHideMainUi(()=>{SingletonEx<BuildingTreeCtr>.Singleton.Model.city = cities[0];
				SingletonEx<BuildingTreeCtr>.Singleton.SetBuildingList(cities[0].buildingList);
				SingletonTemplate<UIMgr>.Singleton.PushView<BuildingTreeView> (false);
			});
		}

		private void OnTroop(MainMenuItem item)
		{
			Debug.LogError("ontroop");
			funcBtnHideMainUi (()=>{
				CityTroopGroup cityTroopGroup = new CityTroopGroup(-1); 
				SingletonEx<CityViewCtr>.Singleton.Model.curStarCities = cityTroopGroup.cityTroop;
				SingletonTemplate<UIMgr>.Singleton.PushView<CityView> (false);
			});
		}


		/// <summary>
		/// Chat opens without fading the overlay. It only waits for the panel to collapse when the
		/// panel is open.
		/// </summary>
		private void OnChat()
		{
			if(isDisplayFunction) {OnDisplay(()=>{openChat();});}
			else{openChat();}
		}

		private void OnBlackList(MainMenuItem item)
		{
			OnChat();
		}

		private void  openChat()
		{
			SingletonEx<ChatCtr>.Singleton.openChatView(-1, string.Empty);
		}

		private void OnHeros(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{
				SingletonEx<HeroCardInterfaceCtr>.Singleton.showHeroCardList();
				});
			
		}

		private void OnSkills(MainMenuItem item)
		{
			if(isDisplayFunction) {OnDisplay();}
			funcBtnHideMainUi (() => {
				SingletonEx<SkillMainCtr>.Singleton.openSkillMainView ();
			});
		}

		public void mainUIBtnAni(Transform btn,UnityAction onComplete = null)
		{
			SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
			TweenerMgr.moveAni(btn.transform, ()=>{
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
				if(onComplete != null)
				{onComplete();}}, 0, 0.2f, 0, 1.5f,
				mainViewTimeScale,HideAnimEnum.onClickBtn);
		}

		private void OnArms(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonEx<SoldierMianCtr>.Singleton.openSoldierMainView(0,false,"push");});
		}

		private void OnInteriort(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<InteriorView> (false);});
		}

		private void OnRank(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr> .Singleton.PushView<RankView> (false);	});	
		}

		private void OnPower(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr>.Singleton.PushView<PersonalInfoView>(false);});
			
			
		}

		/// <summary>
		/// A unionId of 0 or -1 opens the join view. Any other id opens that union's main view.
		/// </summary>
		private void OnUnion(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{if(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId == 0 || SingletonEx<DataMgr>.Singleton.user.myUnion.unionId == -1)
					SingletonEx<JoinUnionCtr>.Singleton.openJoinUnionView (0,true,"push");
					else
					{
						SingletonEx<UnionMainCtr>.Singleton.openUnionMainView(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId, null, null);
					}
			});
		}

		public void openChroin(){
			funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr>.Singleton.PushView<ChronicleView>(false);});
		}


		/// <summary>
		/// Only sends the chronicle check request. openChroin is the method here that pushes
		/// ChronicleView.
		/// </summary>
		private void OnWorld(MainMenuItem item)
		{
			SingletonEx<ReqCtr>.Singleton.reqCheckChronicle();
		}

		private void OnBattlefield(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = true;SingletonTemplate<UIMgr>.Singleton.PushView<BattleReportView>(false);});
		}

		private void OnBattleReportTip(){
			funcBtnHideMainUi(()=>{SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = true;SingletonTemplate<UIMgr>.Singleton.PushView<BattleReportView>(false);});
		}

		private void OnNewbieBuffTip(){
			funcBtnHideMainUi(()=>{SingletonTemplate<UIMgr>.Singleton.PushView<NewbieBuffView>(true);});		
		}

		private void OnMail(MainMenuItem item)
		{
			funcBtnHideMainUi (() => {
				SingletonEx<MailMainCtr>.Singleton.openMailMainView (SingletonEx<DataMgr>.Singleton.getUnreadMailType ());
			});
		}

		private void OnMailTip()
		{
			funcBtnHideMainUi (() => {
				SingletonEx<MailMainCtr>.Singleton.openMailMainView (SingletonEx<DataMgr>.Singleton.getUnreadMailType ());
			});
		}

		public void OnActivity()
		{
			OnActivity (null);
		}

		private void OnActivity(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{SingletonEx<ActivityCtr>.Singleton.openActivityView();});
		}
		#region EventBtn
		
		
		
		private void OnEnbu()
		{
			funcBtnHideMainUi(()=>{
			});

		}
		private void OnSetting(MainMenuItem item)
		{
			
			funcBtnHideMainUi(()=>{
					SingletonTemplate<UIMgr> .Singleton.PushView<SettingView> (true);						
			});
		}
		private void OnHelp()
		{
			funcBtnHideMainUi(()=>{
			SingletonTemplate<UIMgr> .Singleton.PushView<HelpView> (true);						
			});

		}
		private void OnNotice(MainMenuItem item)
		{
			funcBtnHideMainUi(()=>{
				SingletonEx<AnnouncementCtr>.Singleton.openAnnounceView(SingletonEx<DataMgr>.Singleton.hasNewAnnounce);
			});

		}

		/// <summary>
		/// 跳转充值
		/// </summary>
		private void OnRecharge(){
			if(isDisplayFunction) {OnDisplay();}
		}

		private void OnMallCardTip()
		{
			funcBtnHideMainUi(()=>{
				SingletonEx<MallCardCtr>.Singleton.openMallCardView();
			});
		}

		#endregion EventBtn

		/// <summary>
		/// Called on time-scale reset and from displayView and RefeshOnApplicationBecomeActive to
		/// rebuild the queue.
		/// </summary>
		public void refreshQueneList(BaseEvent evt)
		{
			disPlayQuene();
		}


		/// <summary>
		/// Only the user's march events are passed to the queue component.
		/// </summary>
		private void disPlayQuene(){
			List<CityBuildEvent> cityQue = SingletonEx<DataMgr>.Singleton.getCityBuildEventByCityId(-1);
			List<MarchEvtModel> march = SingletonEx<DataMgr>.Singleton.getMyMarchEvents();
			queneListCom.addQueneEvent(march.ToArray ());
		}

		private void toFightView(){		
			RegionMapManager.Singleton.isHideRegionMap (true);
			SingletonTemplate<UIMgr>.Singleton.PushView<BattleView>(false);		

		}

		/// <summary>
		/// The map build panel is created on first use and then reused for each starId and coord.
		/// </summary>
		public void showMapBuildView(int starId,Vector2 coord)
		{
			if(mapBuild == null)
			{
				mapBuild = new MapBuild();
				mapBuild.DoStart(ui_PanelMapBuild.gameObject);	
			}
			mapBuild.show(starId, coord);
		}

		/// <summary>
		/// Refreshes every badge at start. openActivtyWhenFirstEnterGame runs last because it reads
		/// ActivityTipDic[5], which showActivityTip fills just before.
		/// </summary>
		private void displayAllTips(){
			showUnreadMailTip (null);
			showUnreadChatTip ();
			showUnreadReportTip ();
			showUnionTipIcon();
			showRecruitHeroTipIcon ();
			showNewbieBuff ();
			updateChronicleRewardCount (null);
			showNewAnnounceTip (null);
			showActivityTip ();
			showArmsTip ();
			displayIntriorTip ();
			showMallCardTip(null);
			openActivtyWhenFirstEnterGame ();
		}

		/// <summary>
		/// The count comes from recruitInfoTipNum, which also re-arms the countdown timer. It is
		/// forced to 0 while the scripted guide is open.
		/// </summary>
		private void showRecruitHeroTipIcon (BaseEvent evt = null)
		{
			int count = recruitInfoTipNum ();
			if (SingletonEx<GuideCtr>.Singleton.isGuideOpen) { count = 0; }
			if (count > 0) {
				ui_RecruitTipImage.gameObject.SetActive (true);
				ui_RecruitTipNum.text = count.ToString();
			} else {
				ui_RecruitTipImage.gameObject.SetActive (false);
			}
		}
		

		/// <summary>
		/// Fires when the first type-1 recruit countdown ends, so the badge counts it as ready.
		/// </summary>
		private void reeCountdownCb()
		{
			showRecruitHeroTipIcon (null);
		}

		public void updateInterior (BaseEvent evt)
		{
			displayIntriorTip ();
		}

		public void EndGuide(BaseEvent evt)
		{
			ShowBuildMainCity();
			OverGuidRefreshTip ();
		}

		/// <summary>
		/// Plays an effect on the main city tile with a text 120 units above its overlay position.
		/// The text fades in while rising 50 over one second. After the effect's particle length,
		/// or 1 second if that is zero or less, both fade and scale to 2 and are destroyed. Half a
		/// second later the activity view check and weak guides start.
		/// </summary>
		public void ShowBuildMainCity ()
		{
			//顯示燈光照亮特效。
			MapTile mapTile = RegionMapManager.Singleton.getTile (SingletonEx<DataMgr>.Singleton.getMainCity ().coord);
			Vector3 vec = mapTile.uf_ground.transform.position;
			Vector3 uiPos = SingletonEx<MainInterfaceCtr>.Singleton.WorldMapPosToViewPos (vec);
			GameObject cEffect = SingletonTemplate<Res>.Singleton.InstantiateCEffect ("jidishengji", null, null);
			SingletonEx<RegionMapviewCtr>.Singleton.addTo3DLayer (cEffect, mapTile.MCoord2, 0, EnumMap3DLayer.ground);
			
			Text txt = new GameObject ().AddComponent<Text> ();
			txt.font = ResourceHelper.myfont;
			txt.fontSize = 40;
			txt.color = Color.white;
			txt.alignment = TextAnchor.MiddleCenter;
			txt.FitTextContent(BeanFactory.getLanguageContent (19801203), 600);
			txt.transform.ResetParent (ui_MainInterfaceView, uiPos + Vector3.up * 120);
			txt.gameObject.setLayer (Const.UILayer);
			Color c = new Color ();
			c.r = 0.99609375f;
			c.g = 0.6796875f;
			c.b = 0f;
			c.a = 0.5f;
			Outline outline = txt.gameObject.AddComponent<Outline> ();
			outline.effectColor = c;
			outline.effectDistance = new Vector2(3, 3);
			GameObject canvasGroupObj = txt.gameObject;
			CanvasGroup canvas = canvasGroupObj.getOrAddComponent<CanvasGroup> ();
			canvas.alpha = 0f;
			
			Tweener moveTween = canvas.transform.DOLocalMoveY (txt.transform.localPosition.y + 50, 1);
			canvas.DOFade (1, 1).SetAs (moveTween);
			
			float lifeTime = 1;
			if (cEffect != null) {
				lifeTime = ToolsEx.ParticleSystemLength (cEffect.transform);
			}
			if (lifeTime <= 0) {
				lifeTime = 1;	
			}
			SingletonBase<TimeInfoMgr>.Singleton.AddTimer (lifeTime, () => {
				Tweener tween = canvas.DOFade (0, 0.2f);
				canvas.transform.DOScale (2, 0.2f).SetAs (tween as Tween).OnComplete (() => {
					GameObject.DestroyImmediate (txt.gameObject);
					GameObject.DestroyImmediate (cEffect);
				});
			});
			
			SingletonBase<TimeInfoMgr>.Singleton.AddTimer (lifeTime + 0.5f, () => {
				openActivtyWhenFirstEnterGame ();
				updateMainWeakGuideNewbie();
			});
		}

		public void OverGuidRefreshTip ()
		{
			showUnreadMailTip (null);
			showActivityTip ();
			showRecruitHeroTipIcon (null);
		}

		/// <summary>
		/// Returns null for resource types without an icon on this overlay. ShowMoveResEftTo then
		/// skips the flight.
		/// </summary>
		public Transform GetResTransform(resType type)
		{
			switch(type)
			{
			case resType.titanium:
				return ui_SteelIcon.transform;
			case resType.crystal:
				return ui_CrystalIcon.transform;
			case resType.H2:
				return ui_HydrogenIcon.transform;
			case resType.water:
				return ui_WaterIcon.transform;
			case resType.energy:
				return ui_energy.transform;
			}
			
			return null;
		}

		/// <summary>
		/// Shows the occupy tip only when the notice has data, forces are below
		/// OccupyTileLimitForce, the tile is loaded and enabled, and the region map is the top
		/// scene.
		/// </summary>
		public void OnOccupyTile(BaseEvent evt)
		{
			if (null == evt.Data) {
				return;
			}

			if(SingletonEx<DataMgr>.Singleton.user.forces >= OccupyTileLimitForce)
			{
				return;
			}
			
			OccupyTileNotice notice = evt.Data as OccupyTileNotice;
			MapTile tile = RegionMapManager.Singleton.getTile(notice.coord);
			if(tile == null || tile.enabled == false)
			{
				//格子，没有加载
				return;
			}
			if(!UIMgr.isTopScene<RegionMapview>())
			{
				//地图上面的窗口 不是 regionmap  所以，不显示ocupy 的tip 提示
				return;
			}
			SingletonEx<CommonCtr>.Singleton.view.showRollAddnumTip(BeanFactory.getOutputBeanById(notice.tileType));
		}

		/// <summary>
		/// Spawns the fly effect at startPos and moves it to the resource icon, converted into
		/// ui_MainInterfaceView local space. It plays the hit effect on the icon when it arrives.
		/// </summary>
		public void ShowMoveResEftTo(Vector3 startPos, resType type)
		{
			GameObject obj = UIEftMgr.Singleton.ShowOnceEft("UIeffect_shengwanghuode_fly" ,ui_MainInterfaceView , startPos);
			Transform endPosTrans = GetResTransform(type);
			if(endPosTrans == null)
				return;
			Vector3 pos = ui_MainInterfaceView.InverseTransformPoint(endPosTrans.position);
			ShowMoveEft(obj, pos, ()=>{
				UIEftMgr.Singleton.ShowOnceEft("UIeffect_shengwanghuode_hit" , endPosTrans.transform, Vector3.zero);
			});	
		}

		public void ShowMoveEft(GameObject eft, Vector3 endPos, UnityAction callback = null)
		{
			// The duration grows with distance at 800 units per second. Example: 400 units takes
			// 0.5 seconds. The effect is destroyed before the callback runs.
			float time = Vector3.Distance(endPos, eft.transform.localPosition) / 800f;
			eft.transform.DOLocalMove(endPos, time).OnComplete(()=>{
				GameObject.DestroyImmediate(eft);
				if(callback != null)
					callback();
			});
		}

		/// <summary>
		/// The commerce tip needs building 602 at level 1 or more in the capital. With that, it
		/// shows when there are no tax records, or one or two records with at least 7,200,000 ms (2
		/// hours) since the last tax. Three or more records give no tip.
		/// </summary>
		public void displayIntriorTip(){
			bool showTax = false;

			Message.City captialCity = SingletonEx<DataMgr>.Singleton.getMainCity();

			bool isTaxRoom = SingletonEx<DataMgr>.Singleton.getBuildLev(captialCity.uId, 602) >= 1;

			if(isTaxRoom)
			{
				TaxViewInfo taxinfo = SingletonEx<DataMgr>.Singleton.taxViewInfo;
				if(taxinfo.taxInfoList.Count <= 0)
				{
					showTax = true;
				}
				else if(taxinfo.taxInfoList.Count > 0 && taxinfo.taxInfoList.Count < 3)
				{
					long leftCD = TimeUtils.currentMilliseconds(false) - taxinfo.LastTaxTime;
					if(leftCD >=  7200000)
					{
						showTax = true;
					}
				}
			}

			mainMenu.ShowMenuTip(MainMenuEnum.Commerce, showTax);
		}

		/// <summary>
		/// 招募武将，存在倒计时建筑数量
		/// </summary>
		/// <returns></returns>
		public int recruitInfoTipNum(){
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(recruitTimerId);
			int countBuilding = 0;
			
			bool isExistExistOne = false;
			foreach(RecruitInfo r in SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.infoDic.Values)
			{
				
				t_recruitBean bean = BeanFactory.getRecruitBeanById(r.bagCId);
				if(bean != null)
				{
					if(bean.type == 1)
					{
						if(!isExistExistOne)
						{ 
							isExistExistOne = true;
							int leftTime = (int)ToolsEx.getRemainTime(r.endTime);
							if(leftTime <= 0)
							{
								++countBuilding;
							}
							else
							{
								recruitTimerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer((float)leftTime,reeCountdownCb);
							}
						}
					}
					else if(bean.type == 4)
					{
						countBuilding += r.remainCount;
					}
					else
					{
						countBuilding += r.tipType;
					}
				}
			}
			
			return countBuilding;
		}

		/// <summary>
		/// Sets ActivityTipDic[1] to one plus the index of the first unclaimed award whose
		/// threshold is met, or -1. A threshold is the part before '+' in the matching target
		/// entry. Forces come from act.oldForces when above 0, else user.oldMaxForces. Ids and
		/// thresholds are parsed as Int16, so each must fit in -32768 to 32767.
		/// </summary>
		public void weiwangTipCount()
		{
			SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1] = -1;
			if (SingletonEx<DataMgr>.Singleton.activityDic.ContainsKey(2)) {
				Activity act = SingletonEx<DataMgr>.Singleton.activityDic[2];
				if(act != null)
				{
					t_event_rank_rewardBean wmBean = BeanFactory.getEventRankRewardBean(2);
					string[] targetAll = wmBean.target.split(';');
					string[] sign = wmBean.sign.split(';');
					string[] reward = wmBean.taskReward.split(';');
					for(int i = 0 ; i < act.awardInfo.Count ; i++)
					{
						AwardInfo  award = act.awardInfo[i];
						for (int j = 0; j < sign.Length; j++) 
						{
							if(award.awardId == Convert.ToInt16(sign[j]))
							{
								string[] targetAndReward = targetAll[j].split('+');
								if(award.status == 0)
								{
									if(act.oldForces > 0)
									{								
										if(act.oldForces >= Convert.ToInt16(targetAndReward[0]) && SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1] <= 0)
										{										
											SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1]  = i + 1;
										}
									}
									else
									{								
										if(SingletonEx<DataMgr>.Singleton.user.oldMaxForces >= Convert.ToInt16(targetAndReward[0]) && SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1] <= 0)
										{										
											SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1]  = i + 1;
										}
									}
								}
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets ActivityTipDic[5] to the round-list index of the bean whose days equal gotDays when
		/// its award is unclaimed, or -1. The search stops at the first day match either way. The
		/// dictionary lookup throws if the activity has no award for that bean id.
		/// </summary>
		public void signInCount()
		{
			SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[5] = -1;
			if (SingletonEx<DataMgr>.Singleton.activityDic.ContainsKey(5)) {
				Activity act = SingletonEx<DataMgr>.Singleton.activityDic[5];
				if(act != null)
				{
					List<t_sign_rewardBean> allRewardBean = GameDataManager.Instance.t_sign_rewardContainer.getList();
					List<t_sign_rewardBean> currentActRewardBeanList = new List<t_sign_rewardBean>();
					currentActRewardBeanList.Clear();
					for(int i = 0 ; i < allRewardBean.Count ; i++)
					{
						t_sign_rewardBean rewardBean = allRewardBean[i];
						if(rewardBean.round == act.curTrun)
						{
							currentActRewardBeanList.Add(rewardBean);
						}
					}
					
					Dictionary<int, AwardInfo> awardDict = new Dictionary<int, AwardInfo>();
					
					awardDict.Clear();
					for(int i = 0; i < act.awardInfo.Count ; i++)
					{
						AwardInfo awardInfo = act.awardInfo[i];
						awardDict[awardInfo.awardId] = awardInfo;
					}
					
					for(int i = 0 ; i < currentActRewardBeanList.Count ; i++)
					{
						t_sign_rewardBean rewardBean = currentActRewardBeanList[i];
						if(rewardBean.days == act.gotDays)  
						{
							AwardInfo retInfo = awardDict[rewardBean.t_id];
							if(retInfo != null && retInfo.status == 0)
							{								
								SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[5]= i;
								break;
							}
							else
							{
								break;
							}
						}
					}
				}
			}
		}

		//判断充值活动的红点
		public void rechargeActivityTipConut()
		{
			for(int i = 6; i <= 13; i++)
			{
				SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic [i] = -1;
				Activity act = null;
				if(SingletonEx<DataMgr>.Singleton.activityDic.TryGetValue(i, out act))
				{	
					if(act == null || act.rechargeActivity == null)
					{
						continue;
					}
					act.rechargeActivity.awardList.Sort((a,b)=>{ return a.awardId.CompareTo(b.awardId);});
					for(int itemIndex = 0; itemIndex < act.rechargeActivity.awardList.Count ; ++itemIndex)
					{
						if(act.rechargeActivity.awardList[itemIndex].status == 0 
						&& act.rechargeActivity.userRechargeNum >= act.rechargeActivity.awardList[itemIndex].limitNum)
						{
							SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic [i] = itemIndex;
							break;
						}
					}
				}
			}
		}

		public void updateActivityTip(BaseEvent evt)
		{
			showActivityTip();
		}
		/// <summary>
		/// Recomputes the three tip sources, lets ActivityCtr update its own, then counts every
		/// entry above -1, so an index of 0 counts as a tip. While the scripted guide is open the
		/// button is hidden and the count is zeroed.
		/// </summary>
		public void showActivityTip()
		{
			
			ui_ActivityTip.gameObject.SetActive(true);
			//判断威望活动红点
			weiwangTipCount();
			//判断签到活动红点
			signInCount();
			//如果充值活动
			rechargeActivityTipConut();
			
			SingletonEx<ActivityCtr>.Singleton.displayTip();
			int tipCount = 0;
			foreach(KeyValuePair<int,int> act in SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic)
			{
				if(act.Value > -1)
				{
					++tipCount ;
				}
			}

			if(SingletonEx<GuideCtr>.Singleton.isGuideOpen)
			{
				ui_ActivityTip.gameObject.SetActive(false);
				tipCount = 0;
			}
			else
			{
				ui_ActivityTip.gameObject.SetActive(true);
			}
			if (tipCount > 0) {
			
				ui_ActivityNumTxt.text = tipCount + "";
				ui_ActivityBg.gameObject.SetActive(true);
				mainMenu.ShowMenuTip(MainMenuEnum.Activity, true);
			} else {
			
				ui_ActivityBg.gameObject.SetActive(false);
				mainMenu.ShowMenuTip(MainMenuEnum.Activity, false);
			}
		} 

		/// <summary>
		/// Opens the activity view on its own when a sign-in tip exists, no scripted guide is
		/// running and that view is not already on top.
		/// </summary>
		public void openActivtyWhenFirstEnterGame() {
			if (!SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic [5] > -1
				&&!UIMgr.IsTopView<ActivityView> ()) {
				SingletonEx<ActivityCtr>.Singleton.openActivityView ();
			}
		}

		/// <summary>
		/// A member of a union (id above 0) sees the tip only with the memberApply right and
		/// pending applicants. Otherwise the tip shows for any pending invitation.
		/// </summary>
		private void showUnionTipIcon (BaseEvent evt = null)
		{
			if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0) {
				mainMenu.ShowMenuTip (MainMenuEnum.Alliance, ToolsEx.hasUnionRight(ToolsEx.UnionRightType.memberApply)&&SingletonEx<DataMgr>.Singleton.getUserInfoApplyUnionList ().Count > 0);
			} else {
				mainMenu.ShowMenuTip (MainMenuEnum.Alliance, SingletonEx<DataMgr>.Singleton.getUnionInfoInviteMeList().Count > 0);
			}
		}

		private void updateChronicleRewardCount (BaseEvent evt = null)
		{
			mainMenu.ShowMenuTip (MainMenuEnum.Chronicle, SingletonEx<DataMgr>.Singleton.ChronicleRewardCount != 0);
		}

		/// <summary>
		/// The count is forced to 0 during the scripted guide, which hides both the button and the
		/// menu tip.
		/// </summary>
		public void showUnreadMailTip (BaseEvent evt = null)
		{
			int count = SingletonEx<DataMgr>.Singleton.getUnReadMailCount ();
			if (SingletonEx<GuideCtr>.Singleton.isGuideOpen) { count = 0; }
			if (count == 0)
			{
				ui_MailTip.gameObject.SetActive (false);
				mainMenu.ShowMenuTip (MainMenuEnum.Mail, false);
			}
			else
			{
				ui_MailTip.gameObject.SetActive (true);
				ui_NewMailNumTxt.text = numToChange(count);
				mainMenu.ShowMenuTip (MainMenuEnum.Mail, true);
			}
		}

		/// <summary>
		/// Caps the badge text: 42 gives "42" and 150 gives "99+".
		/// </summary>
		private string numToChange(int num){
			string numstr = num + "";
			if (num <= 99) {
				numstr = num + "";
			} else {
				numstr = "99+";
			}
			return numstr;
		}

		/// <summary>
		/// 战斗聊天数据维护
		/// </summary>
		public void showUnreadChatTip()
		{
			showUnreadChatTipIcon();
			showLatestChatContetn();

		}

		public void showUnreadChatTipIcon (BaseEvent evt = null)
		{

			ChatModel model = SingletonEx<ChatCtr>.Singleton.Model;
			if(model.isshowWorldTip || model.isshowStarTip || model.isshowUnionTip)
			{
				ui_UnreadMessagesBg.gameObject.SetActive(true);
			}
			else
			{
				ui_UnreadMessagesBg.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// A pushed chat item is dropped when it is a sys message, from a blacklisted user or on a
		/// channel without info. Without an item, the model's main-view list is used instead. Every
		/// item goes through showLatestTwoChat.
		/// </summary>
		public void showLatestChatContetn(BaseEvent evt = null)
		{
			List<ChatItemData> datalist = new List<ChatItemData>();
			if (evt!=null && evt.Data != null && evt.Data is ChatItemData)
			{
				ChatItemData data = evt.Data as ChatItemData;
				if (data.channelType == ChannelType.sys) return;		
				if (!SingletonEx<DataMgr>.Singleton.isInBlackListById(data.userId) && SingletonEx<DataMgr>.Singleton.hasChannelInfo(data.channelType))
				{
					datalist.Add (data);
				}
				
			}
			else
			{
				datalist = SingletonEx<ChatCtr>.Singleton.getMainViewChatListData();
			}
			foreach(ChatItemData  data in datalist)
			{
				showLatestTwoChat(data);
			}

		}

		/// <summary>
		/// Only strictly newer items are shown. Example: times 10, 12 and 11 in that order show 10
		/// and 12 and skip 11. The chat component is created on first use.
		/// </summary>
		public void showLatestTwoChat(ChatItemData data)
		{
			if(lastChatTime >= data.time){return;}
			lastChatTime = data.time;

			if(NewChatCom==null)
			{
				NewChatCom = new NewMainChatContentTipCompont();
				NewChatCom.DoStart(ui_NewLatestChatPanel.gameObject);
			}
			NewChatCom.addNewChat(data);
		
		}


		/// <summary>
		/// Walks from the end so RemoveAt does not shift unvisited entries. Index 0 stays, 1 and 2
		/// move down a slot, and 3 or above run ThirdToEnd and are removed.
		/// </summary>
		public void refreshChatContent()
		{
			for (int i = ChatComlist.Count - 1; i >=0 ; i--)
			{
				if(i == 0)
				{continue;}
				else if(i == 1)
				{ChatComlist[i].FirstToSecnd();}
				else if(i == 2)
				{ChatComlist[i].SecndToThird();}
				else
				{ChatComlist[i].ThirdToEnd();ChatComlist.RemoveAt(i);}
				

			}
		}

		public void showUnreadReportTip()
		{
			if (SingletonEx<DataMgr>.Singleton.unreadWarReport > 0)
			{
				mainMenu.ShowMenuTip (MainMenuEnum.WarBrief, true);
				ui_BattleReportTip.gameObject.SetActive(true);
				ui_NewBattleReportNumTxt.text = numToChange(SingletonEx<DataMgr>.Singleton.unreadWarReport);
			}
			else
			{
				mainMenu.ShowMenuTip (MainMenuEnum.WarBrief, false);
				ui_BattleReportTip.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// With a deadline, the remaining seconds are computed and a one-second countdown starts.
		/// Without one, the tip is hidden and the tiles around the main city are refreshed.
		/// </summary>
		public void showNewbieBuff(){
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(newbiebuffTimeId);
			if (SingletonEx<DataMgr>.Singleton.user.newbieBuffDeadline > 0)
			{
				ui_NewbieBuffTip.gameObject.SetActive(true);
				
				newbieBudffRemaintime = ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.newbieBuffDeadline);
				newbiebuffTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, showNewbieBuffTime, -1);
			}
			else
			{
				ui_NewbieBuffTip.gameObject.SetActive (false);
				RegionMapManager.Singleton.refreshAroundCoordAndSelf(SingletonEx<DataMgr>.Singleton.getMainCity().coord.pointToVec2());	
			}
		}

		/// <summary>
		/// Decremented once per tick. The tip hides when it goes below 0. Example: 3 remaining
		/// hides it on the fourth tick.
		/// </summary>
		private long newbieBudffRemaintime;
		private void showNewbieBuffTime(){
			newbieBudffRemaintime--;
			if(newbieBudffRemaintime < 0)
			{
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(newbiebuffTimeId);
				ui_NewbieBuffTip.gameObject.SetActive(false);
			}
		}

		public void showNewAnnounceTip(BaseEvent evt = null)
		{
			mainMenu.ShowMenuTip (MainMenuEnum.Notice, SingletonEx<DataMgr>.Singleton.hasNewAnnounce);
		}


		private void updateshowArmsTip (BaseEvent evt)
		{
			showArmsTip ();
		}

		/// <summary>
		/// 展示兵种是否可以升级
		/// </summary>
		public void showArmsTip ()
		{
			bool candition = false;
			List<bool> showTipList = ToolsEx.judgeSoldierCanUpgrade ();
			for (int i = 0; i < showTipList.Count; i++) {
				bool tip = showTipList [i];
				if (tip) {
					candition = true;
					break;
				}
			}
			mainMenu.ShowMenuTip (MainMenuEnum.Soldier, candition);
		}
		//月卡推送
		public void showMallCardTip(BaseEvent evt = null)
		{
			if (SingletonEx<DataMgr>.Singleton.mallCardInfo == null || SingletonEx<DataMgr>.Singleton.mallCardInfo.type == 0) {
				ui_YuekaTip.gameObject.SetActive (false);
				return;
			}
			ui_YuekaTip.gameObject.SetActive (true);
			if (SingletonEx<DataMgr>.Singleton.mallCardInfo.type == 1) {
				SingletonEx<MallCardCtr>.Singleton.openMallCardView ();
			} 
		}

		

	}
