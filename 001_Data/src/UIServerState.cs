/*
 * Binds one server entry to a slot in the list. DoStart wires the fields, stores the entry (which
 * redraws the name and state label) and hooks the slot's button to OnPointerClick. A click leads
 * to one of several outcomes: a level change, a shortcut for trusted users, a blocking notice for
 * maintenance or full servers, or normal selection. In normal selection the previous
 * LoginServerListView.LastState is unselected, this state becomes LastState, and the controller is
 * told of the choice.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIServerState : ComponentEx
{
	/// <summary>
	/// ServerStatus values that OnPointerClick and UpdateView compare against.
	/// </summary>
	public const int stateMaintain = 0;
	public const int stateHot = 1;	//火爆
	public const int stateEasy = 2;//爽快
	public const int stateFull = 3;	//繁忙
	public const int stateNew = 4;	//新服

    private const string stateHotImg = "UI_DL_Biaoqian_HuoBao_01";
    private const string stateNormalImg = "UI_DL_Biaoqian_Liuchang_01";
    private const string stateMaintainImg = "UI_DL_Biaoqian_weihu_01";
    private const string stateNewImg = "UI_DL_Biaoqian_Liuchang_01";
    private const string strImgUnSelected = "tongyong_anniu1";
    private const string strImgSelected = "tongyong_anniu11";
    public Image BackGround;
	/// <summary>
	/// Setting the entry redraws the view at once, so by then mServer must hold a numeric
	/// ServerName.
	/// </summary>
	public ServerListEntry serverData
	{
		get
		{
			return mServer;
		}
		set
		{
			mServer = value;
			UpdateView();
		}
	}
	public Image ui_StateImg;
	public Text ui_StateText;
	public Text ui_SeverName;

    public Image ui_ImageAvatar;
    public Image ui_ItemBg;
    public Image ui_ItemSelectBg;
	
	/// <summary>
	/// Looked up once among the parents and then cached in owner.
	/// </summary>
	public UIServerItem ownerItem
	{
		get
		{
			if (owner == null)
			{
				owner = this.gameObject.GetComponentInParent<UIServerItem>();
			}
			return owner;
		}
	}

	public BaseWindow ownerWindow;
	private ServerListEntry mServer;
	private UIServerItem owner;

	public void DoStart(GameObject obj, ServerListEntry data)
	{
		this.AutoSetGoProperty(this, obj);
        // BackGround comes from this component's own GameObject, not from obj.
        BackGround = this.gameObject.GetComponent<Image>();
		serverData = data;
        Button TmpButton = GameObjectExtension.getOrAddComponent<Button>(obj);
        if (TmpButton != null)
        {
            // Clearing listeners first keeps repeated DoStart calls on the same object from
            // stacking click handlers.
            TmpButton.onClick.RemoveAllListeners();
            TmpButton.onClick.AddListener(OnPointerClick);
        }
        // The current server's state is recorded as LastState so that a later click can unselect
        // it.
        if (data.ServerId == ServerList.CurrentServer.ServerId)
        {
            LoginServerListView.LastState = this;
        }
	}
    public void SetAvatarEnable(bool value)
    {
        ui_ImageAvatar.gameObject.SetActive(value);
    }
	public void OnPointerClick()
	{
        // Choosing a server other than the current one starts a level change. The one-time
        // levelLoaded listener then signals finish-loading when the same scene name comes back.
        if (mServer.ServerId != ServerList.CurrentServer.ServerId)
        {
            SingletonTemplate<GlobalED>.Singleton.ED.addListenerOnce(GlobalED.GlobalEvent.EVENT_CHANGE_LEVEL, levelLoaded);
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(GlobalED.GlobalEvent.EVENT_CHANGE_LEVEL, "EVDATO_xuanren_01");
        }

		if (mServer.ServerStatus == stateMaintain || mServer.ServerStatus == stateFull)
		{


			{
                // Users whose key1 id is in TrustList may select maintenance or full servers. They
                // get a notice and the highlight, but the method returns before onServerClicked.
                string CurrentUserID = LocalPlayerPrefs.GetString("key1", "-1");
				if (ServerList.Singleton.TrustList.Contains(CurrentUserID))
				{
                    if (LoginServerListView.LastState != null)
                    {
                        LoginServerListView.LastState.UnSelect();
                    }
                    LoginServerListView.LastState = this;
                    Select();
					TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20148)), 2f, true);
					return;
				}
				bool bShow = false;
				if (mServer.ServerStatus == stateMaintain)
				{
                    bShow = true;
				}
                else if (mServer.ServerStatus == stateFull)
                {
                    // A full server gets through only when its id is already in the S_H_L history;
                    // otherwise the click returns with no message.
                    bShow = true;
                    string serverlist = LocalPlayerPrefs.GetString("S_H_L", string.Empty);
                    string[] listarr = serverlist.split('+');
                    if (listarr == null)
                    {
                        listarr = new string[0];
                    }
                    foreach (string serverstr in listarr)
                    {
                        if (serverstr == mServer.ServerId.ToString())
                        {
                            bShow = false;
                            break;
                        }
                    }
                    if (bShow)
                    {
                        return;
                    }
                }

                if (bShow)
                {
                    int contentID = 0;
                    // Desc may hold a language id for the notice. When it is empty or not an
                    // integer, lang_10161 is used instead.
                    if(string.IsNullOrEmpty(mServer.Desc) || !int.TryParse(mServer.Desc, out contentID))
                    {
                        contentID = System.Convert.ToInt32(StrFixedLanguage.lang_10161);
                    }
                    else
                    {
                        contentID = System.Convert.ToInt32(mServer.Desc);
                    }

                    SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(contentID),
                    PopupBtnType.SingleBtn, null, null, null, null, null);
                    return;
                }
			}
		}
        // Normal selection: the old LastState loses its highlight before this state takes over and
        // the controller is notified.
        if (LoginServerListView.LastState != null)
        {
            LoginServerListView.LastState.UnSelect();
        }
        LoginServerListView.LastState = this;
        Select();
        SingletonEx<LoginServerListCtr>.Singleton.onServerClicked(mServer);
        SingletonEx<LoginServerListCtr>.Singleton.view.tempSelectServer = mServer;
        SingletonEx<LoginServerListCtr>.Singleton.view.SetItemState();
	}
	private void UpdateView()
	{
		// ServerName is parsed as a language id; int.Parse throws FormatException on a non-numeric
		// name.
		ui_SeverName.text = BeanFactory.getLanguageContent(int.Parse(mServer.ServerName));
        ui_ImageAvatar.enabled = false;
		// Only stateNew sets the state text here; other statuses leave ui_StateText as it was.
		switch (mServer.ServerStatus)
		{
			case stateNew:
                ui_StateText.text = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_5985));
				break;
		}
	}
	public void SetLastSelect()
	{
        ui_ItemSelectBg.gameObject.SetActive(true);
	}
	public void SetNotSelect()
	{
        ui_ItemSelectBg.gameObject.SetActive(false);
	}
    public void Select()
	{
        ui_ItemSelectBg.gameObject.SetActive(true);
	}
	public void UnSelect()
	{
        ui_ItemSelectBg.gameObject.SetActive(false);
	}
    /// <summary>
    /// Reacts only to the scene name dispatched in OnPointerClick.
    /// </summary>
    private void levelLoaded(BaseEvent evt)
    {
        if (evt.Data.ToString() == "EVDATO_xuanren_01")
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(GlobalED.GlobalEvent.EVENT_LEVEL_FINISH_LOADING, null);
        }
    }
}
