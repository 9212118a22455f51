/*
 * Drives the login server-selection window. On show it reads the cached server list, builds one
 * tab per server group, selects the tab that holds the current server, and fills a pooled scroll
 * list with rows of two servers for the chosen tab. Tab changes come back through
 * onTableIndexChanged, which reuses or clones the row objects kept in objList and then highlights
 * the current server through SetItemState. Server history lives in the S_H_L preference as
 * '+'-joined ids; saveServerToHistory writes it and setHistoryList reads it. onUpdate watches for
 * a long press that opens a three-line input popup, and onJiHuo handles the text entered there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIPanelServerList : BaseWindow
{
	/// <summary>
	/// Holds the instance set by the constructor and is read through Singleton.
	/// </summary>
	protected static UIPanelServerList mSingleton;
    public Transform ui_ModuleServerItem;

	public Transform ui_TextErr;
    public static UIServerState LastState;
    public Transform ui_PanelSeverList;
    public ZUITable Table;
	public UIScrollRectEx serverList;
	public UIScrollRectEx ui_serverTitleList;
    public UIServerItem ui_HistoryItem;
    public Transform ui_ImageLiShi;
    public Transform ui_ImageFrame;
    public Text ui_TextVersion;
	public Button ui_ImageClose;

	private bool inited = false;

	private int lastTableIndex;
	/// <summary>
	/// True when the key3 preference holds a stored value; SetTableToLastIndex uses it to decide
	/// whether any tab shows its TextLast marker.
	/// </summary>
	private bool hasLast = false;
	/// <summary>
	/// Pool of row objects. Element 0 is the template ui_ModuleServerItem itself, added in onShow,
	/// and later elements are clones made on demand in onTableIndexChanged.
	/// </summary>
	private List<GameObject> objList = new List<GameObject>();
    public UIPanelServerList(string name) : base(name)
	{
		// The exact-type check keeps a subclass instance from overwriting mSingleton.
		if (this.GetType() == typeof(UIPanelServerList))
		{
			mSingleton = this;
		}
	}
	public static UIPanelServerList Singleton
	{
		get
		{
			return mSingleton;
		}
	}
	public List<UIServerState> ServerStateList
	{
		get;
		private set;
	}
	protected override void onShow()
	{
		base.onShow();
		// Components are looked up only when they are not already assigned, so references set
		// beforehand are kept.
		if (Table == null)
		{
            Table = ui_PanelSeverList.GetComponent<ZUITable>();
		}
		if (serverList == null)
		{
            serverList = ui_PanelSeverList.GetComponent<UIScrollRectEx>();
		}
		// -123 acts as a sentinel default. The comparison is on the string form, so a stored value
		// of -123 also reads as no previous choice.
		hasLast = !LocalPlayerPrefs.GetInt("key3", -123).ToString().Equals("-123");
		// Seeds the pool with the template row; onClose clears the list so that a later show does
		// not add the template twice.
		objList.Add(ui_ModuleServerItem.gameObject);
		setHistoryList();
		InitailizeList();
		ServerList l = ServerList.Singleton;
		// Without a server list, only a language-table message is shown in place of version data.
		if (l == null)
		{
			ui_TextVersion.text = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20141));
            return;
		}
		// Each part that is present is appended, the later two behind a newline. For example,
		// Version 1.2 and AppVersion 3 give "Version:  1.2\nAppVersion:  3", while a null Version
		// with a ResVersion leaves a leading newline.
		string v = string.Empty;
		if (l.Version != null)
		{
            v = v + "Version:  " + l.Version;
		}
		if (l.ResVersion != null)
		{
            v = v + "\nResVersion:  " + l.ResVersion;
		}
		if (l.AppVersion != null)
		{
            v = v + "\nAppVersion:  " + l.AppVersion;
		}
		ui_TextVersion.text = v;
	}

	protected override void OnAutoSetUIProperty()
	{
		AutoSetUIProperty(this);
	}

	public override void onClose()
	{
		base.onClose();
		// Only the pool references are dropped, so the next onShow starts again from the template;
		// cloned row objects are not destroyed by List.Clear.
		objList.Clear();
	}
    protected override void addListeners()
    {
        ui_ImageClose.gameObject.addListener(WinEventType.OnClick, closeWindow, true);
    }

    protected override void removeListeners()
    {
        ui_ImageClose.gameObject.removeListener(WinEventType.OnClick, closeWindow);
    }
    /// <summary>
    /// Counts how many of the first two history entries parse as an integer and resolve to a known
    /// server, then sizes the history row to that count. With no usable entry, the history label is
    /// hidden and the frame is moved to y -228 and resized to 532x465.
    /// </summary>
    private void setHistoryList()
    {
        string serverlist = LocalPlayerPrefs.GetString("S_H_L", string.Empty);
        string[] listarr = serverlist.split('+');
        // Covers the split helper returning null, so the length checks below still work.
        if (listarr == null)
        {
            listarr = new string[0];
        }
        int historyLength = 0;
        if (listarr.Length >= 1)
        {
            int serverId = -1;
            if (int.TryParse(listarr[0], out serverId))
            {
                ServerListEntry server = ServerList.GetServerByID(int.Parse(listarr[0]));
                if (server != null)
                {
                    historyLength++;
                }
            }
        }
        if (listarr.Length >= 2)
        {
            int serverId = -1;
            if (int.TryParse(listarr[1], out serverId))
            {
                ServerListEntry server = ServerList.GetServerByID(int.Parse(listarr[1]));
                if (server != null)
                {
                    historyLength++;
                }
            }
        }
        ui_HistoryItem.SetEnableLen(historyLength);
        if (historyLength == 0)
        {
            ui_ImageLiShi.gameObject.SetActive(false);
            ui_ImageFrame.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -228);
            ui_ImageFrame.GetComponent<RectTransform>().sizeDelta = new Vector2(532, 465);
        }
    }
    /// <summary>
    /// Keeps at most two ids, older first and newest last. For example, stored "5+7" with id 9
    /// becomes "+5+7+", which has no "+9+" to drop, so the last element 7 plus the id gives "7+9".
    /// With id 5 instead, "+5+" is removed, leaving "7", and the result is "7+5".
    /// </summary>
    public static void saveServerToHistory(int id)
    {
        string serverlist = LocalPlayerPrefs.GetString("S_H_L", string.Empty);
        // A history that is exactly this id needs no change.
        if (serverlist == id.ToString())
        {
            return;
        }
        else
        {
            // Wrapping the list in '+' makes Replace match the id only as a whole entry, so id 5
            // does not cut into 15 or 51.
            serverlist = ("+" + serverlist + "+").Replace("+" + id + "+", "+").Trim('+');
            string[] listarr = serverlist.split('+');
            if (listarr != null && listarr.Length >= 1)
            {
                serverlist = listarr[listarr.Length - 1] + "+" + id;
            }
            else
            {
                // Reached when the split yields no parts; the id is appended to whatever text is
                // left.
                serverlist += id;
            }
        }
        LocalPlayerPrefs.SetString("S_H_L", serverlist);
    }
	/// <summary>
	/// Rebuilds the rows for the group at index. Each row object shows two servers, so a group of n
	/// servers needs (n+1)/2 rows, taken from objList first and cloned from the template when the
	/// pool is short.
	/// </summary>
	private void onTableIndexChanged(int index)
	{
		this.serverList.ReListChildern();
		List<ServerListEntry> serverList = ServerList.Singleton.GroupServer[index].serverList;
		int tempIndex = 0;
		// Steps by two, making one pass per row; for example, 5 servers give i = 0, 2, 4 and so
		// three rows.
		for (int i = 0; i < serverList.Count; i += 2)
		{
			GameObject itemObj = null;
			if (tempIndex < objList.Count)
			{
				itemObj = objList[tempIndex];
			}
			else
			{
				itemObj = GameObject.Instantiate(ui_ModuleServerItem.gameObject) as GameObject;
				objList.Add(itemObj);
			}
			tempIndex++;
		}

		// Rows beyond the needed count stay in the pool and are deactivated rather than destroyed.
		for (int i = 0; i < objList.Count; i++)
		{
			int serverIndex = i * 2;
			if (serverIndex < serverList.Count)
			{
				objList[i].SetActive(true);
				this.serverList.AddItemAt(objList[i], -1);

				objList[i].transform.localScale = Vector3.one;
				UIServerItem item = objList[i].GetComponent<UIServerItem>();


                // serverIndex now points at the row's second server. With 5 servers, the third row
                // gets serverIndex 5, which is out of range, so only one slot is enabled.
                serverIndex++;
				if (serverIndex < serverList.Count)
				{
					item.SetEnableLen(2);
				}
				else
				{
					item.SetEnableLen(1);
				}

			}
			else
			{
				objList[i].SetActive(false);
			}
		}
        ui_TextVersion.gameObject.SetActive(false);
        this.serverList.ReListChildern();
        this.serverList.Reposition(false, true);
        ui_TextVersion.gameObject.SetActive(true);
        // A fresh list replaces the previous selection states before SetItemState walks it.
        ServerStateList = new List<UIServerState>();
		foreach (GameObject item in this.serverList.GetListObj())
		{
			UIServerItem itemComponent = item.GetComponent<UIServerItem>();
            if (itemComponent != null)
            {
            }
		}
        SetItemState();
	}
	private void InitailizeList()
	{
		ServerList list = ServerList.Singleton;

		// Removing the callback before adding it keeps a single registration across repeated
		// shows.
		Table.RemoveChangeIndexCallback(onTableIndexChanged);
		Table.AddChangeIndexCallback(onTableIndexChanged);

		// A missing or empty server list hides the tab strip and shows the error text instead of
		// building rows.
		if (list == null || list.ServerLists == null || list.ServerLists.Length == 0)
		{
			ui_serverTitleList.gameObject.SetActive(false);
			NetError();
			return;
		}
		ui_serverTitleList.gameObject.SetActive(true);
		if (serverList == null)
		{
			serverList = mWinPrefab.GetComponent<UIScrollRectEx>();
		}
		ui_TextErr.gameObject.SetActive(false);
		// Creates one tab per group. When the table has fewer titles than groups, the first
		// existing title is cloned under the same parent, so Table.TableTitles[0] must already
		// exist.
		for (int i = 0, imax = list.GroupServer.Length; i < imax; i++)
		{
			if (Table.TableTitles.Count <= i)
			{
				GameObject obj = Table.TableTitles[0].gameObject;
				GameObject Title = GameObject.Instantiate(obj) as GameObject;
				Title.transform.SetParent(obj.transform.parent);
				Title.transform.localScale = Vector3.one;
				Table.AddTitle(Title.GetComponent<ZUITableTitle>(), null, -1);
			}
			Table.TableTitles[i].gameObject.GetComponentInChildren<Text>().text = list.GroupServer[i].Name;
		}

		ui_serverTitleList.ReListChildern();
		ui_serverTitleList.Reposition(true,true);
		
        SetTableToLastIndex();
	}

	private void NetError()
	{
		ui_TextErr.gameObject.SetActive(true);
		ui_ModuleServerItem.gameObject.SetActive(false);
	}

	/// <summary>
	/// Finds the first group that contains the current server and makes it the active tab. TextLast
	/// is shown only on that tab, and only when hasLast is set; if no group contains the current
	/// server, no tab is changed and every TextLast is hidden.
	/// </summary>
	private void SetTableToLastIndex()
	{
		ServerList list = ServerList.Singleton;
		int lastIndex = -1;
		for (int i = 0, imax = list.GroupServer.Length; i < imax; i++)
		{
			ServerGroupListEntry group = list.GroupServer[i];
			for (int j = 0, jmax = group.serverList.Count; j < jmax; j++)
			{
				if (group.serverList[j].ServerId == ServerList.CurrentServer.ServerId)
				{
					lastIndex = i;
					Table.SetCurrentIndex(lastIndex);
					// This break leaves only the inner loop; the lastIndex check below stops the
					// outer one.
					break;
				}
			}
			if (lastIndex != -1)
			{
				break;
			}
		}
		for (int i = 0, imax = Table.TableTitles.Count; i < imax; i++)
		{
			Transform LastTransform = Table.TableTitles[i].transform.FindChild("TextLast");
			if (LastTransform != null)
			{
				if (hasLast && lastIndex != -1)
				{
					LastTransform.gameObject.SetActive(i == lastIndex);
				}
				else
				{
					LastTransform.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Marks the current server's state as selected, clears the rest, and then scrolls to that
	/// server's row. With two servers per row, list index 5 gives row 5/2 = 2.
	/// </summary>
	private void SetItemState()
	{
        int SelectIndex = 0;
        foreach (UIServerState k in ServerStateList)
        {
            if (k.serverData.ServerId == ServerList.CurrentServer.ServerId)
            {
                k.SetLastSelect();
                SelectIndex = ServerStateList.IndexOf(k) / 2;
            }
            else
            {
                k.SetNotSelect();
            }
        }
        // Row 0 gets no goToIndex call; only later rows are scrolled to.
        if (SelectIndex > 0)
        {
            serverList.goToIndex(SelectIndex);
        }
        ui_PanelSeverList.FindChild("PanelContent/TextVersion").localPosition = new Vector3(-160, 100, 0);
	}
	/// <summary>
	/// Start time in milliseconds of the current press, or -1 while no qualifying press is held.
	/// </summary>
	private long mouseDownTime = -1;
    public override void onUpdate(float deltaTime)
    {
        base.onUpdate(deltaTime);
        // Once the popup has opened, the static flag stops these checks for every instance of this
        // window, since the shown code does not reset it.
        if (showed)
        {
            return;
        }
        // A press counts while three touches are down or the left mouse button is held. Releasing
        // resets the timer to -1.
        if (Input.touchCount == 3 || Input.GetMouseButton(0))
        {
            if (mouseDownTime == -1)
                mouseDownTime = TimeUtils.currentMilliseconds();
        }
        else
            mouseDownTime = -1;
        // After more than 15000 ms of holding, touches are split at half the screen width, and
        // exactly two on the left with one on the right opens the popup.
        if (mouseDownTime > 0 && TimeUtils.currentMilliseconds() - mouseDownTime > 15000)
        {
            int fingerCountLeft = 0, fingerCountRight = 0;

            foreach (Touch touch in Input.touches)
            {
                if (touch.position.x < (Screen.width / 2))
                    fingerCountLeft += 1;
                else
                    fingerCountRight += 1;
            }
            if (fingerCountLeft == 2 && fingerCountRight == 1)
            {
                //三线弹窗
                ThreeLinePopup.GetInstance().Show(BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20142)), BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20143)), string.Empty, BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20143)), onJiHuo, BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20143)));
                ThreeLinePopup.GetInstance().SetMaxLen(1000);
                showed = true;
            }
            // With OpenGM equal to 1, the popup opens after the hold whatever the finger layout.
            // This also covers a mouse hold, where Input.touches is empty.
            if (AppConfigList.Current.OpenGM == 1 && !showed)
            {
                //三线弹窗
                ThreeLinePopup.GetInstance().Show("后台激活", "校验码", string.Empty, "校验码", onJiHuo, "校验码");
                ThreeLinePopup.GetInstance().SetMaxLen(1000);
                showed = true;
            }
        }
    }
    static bool showed = false;
    /// <summary>
    /// Handles the popup's entered text. The branches are tried in order, so text that holds both
    /// sw@ and g@ takes the sw@ branch.
    /// </summary>
    private void onJiHuo(string str)
    {
        ServerList list = ServerList.Singleton;
        if (str == "whoami")
        {
            // Reopens the popup through delayCall rather than directly, with onJiHuo again as its
            // handler.
            delayCall(1, delegate()
            {
                ThreeLinePopup.GetInstance().Show("whoami", "@brasaro", "@evdato", "copy right @2014~2025", onJiHuo, BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20143)));
            });
        }
        else if (str.Contains("sw@"))
        {
            string tempstr = str;
            string[] strArr = tempstr.split('@');
            // Only the second element of the split is compared with list.Back. On a match, a
            // preference is set, the Config folder is cleared and the application quits.
            tempstr = strArr[1];
            if (!string.IsNullOrEmpty(tempstr) && tempstr == list.Back)
            {
                LocalPlayerPrefs.SetString("WanYongserverlist", "test");

                string strPath = GameConfig.getAppliactionPath + "/Config";
                AppUpdater.ClearFolder(strPath);
                Application.Quit();
            }
        }
        else if (str.Contains("g@"))
        {
            string tempstr = str;
            string[] strArr = tempstr.split('@');
            tempstr = strArr[1];
            if (!string.IsNullOrEmpty(tempstr) && tempstr == list.Back)
            {
                LocalPlayerPrefs.SetString("WanYongGuide", "1");
                Application.Quit();
            }
        }
        else if (str == list.Back)
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20144)), Color.red, 2, true);
            List<ServerGroupListEntry> NewGroupServer = new List<ServerGroupListEntry>();
            foreach (ServerGroupListEntry info in list.GroupServer)
            {
                NewGroupServer.Add(info);
            }
            ServerGroupListEntry tempEntry = new ServerGroupListEntry();
            tempEntry.serverList = new List<ServerListEntry>();
            NewGroupServer.Add(tempEntry);
            foreach (ServerGroupListEntry info in list.GroupMaintainServer)
            {
                NewGroupServer.Add(info);
            }
            list.GroupServer = NewGroupServer.ToArray();
        }
    }
    /// <summary>
    /// Closes the window through WindowManager under the name LoginServerList.
    /// </summary>
    private void closeWindow()
    {
        SingletonTemplate<WindowManager>.Singleton.close("LoginServerList");
    }
}
