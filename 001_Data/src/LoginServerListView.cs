/*
 * Shows the login server picker, with one item per server and one cell per server group. It holds
 * a provisional choice and commits it to ServerList.CurrentServer only when confirm is pressed.
 * OnLoadCompleted registers the view with LoginServerListCtr, which forwards cell clicks back to
 * onGroupClick and onServerClick. A per-frame check watches for a long hold and then opens a
 * hidden input prompt, whose text onJiHuo compares against ServerList.Singleton.Back. Closing runs
 * through PopUpViewComp before the view is popped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class LoginServerListView : UIView
{
    #region UI

    public Transform ui_LoginServerListView;

    /// <summary>
    /// 登录界面
    /// </summary>
    public Transform ui_LoginServerList;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button ui_ImageClose;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button ui_backButton;

    /// <summary>
    /// 标题文字
    /// </summary>
    public Text ui_TitleText;

    /// <summary>
    /// 当前服务器面板
    /// </summary>
    public Transform ui_PanelContent;

    /// <summary>
    /// 当前服务器的名字文字
    /// </summary>
    public Text ui_SeverDesTitle;

    /// <summary>
    /// 描述当前服务器的文字
    /// </summary>
    public ZUIScrollText ui_SeverDesContent;

    /// <summary>
    /// 选择服务器的文字
    /// </summary>
    public Text ui_SeverListTip;

    /// <summary>
    /// 服务器列白边框
    /// </summary>
    public Transform ui_ImageFrame;

    /// <summary>
    /// 服务器过长利用scrollrect实现
    /// </summary>
    public Transform ui_PanelServerList;

    /// <summary>
    /// 错误文字
    /// </summary>
    public Transform ui_TextErr;

    /// <summary>
    /// 历史服务器
    /// </summary>
    public Transform ui_ImageLiShi;

    /// <summary>
    /// 上次选择的服务器
    /// </summary>
    public Text ui_ListServerTip;

    /// <summary>
    /// 历史服务器prefab
    /// </summary>
    public Transform ui_HistoryItem;

    /// <summary>
    /// /选择服务器prefab
    /// </summary>
    public Transform ui_serverItem;

    /// <summary>
    /// 选择服务器界面的 确定按钮
    /// </summary>
    public Button ui_ConfirmBtn;

    public Button ui_CurGroupBtn;
    public Text ui_CurGroupTxt;
    public Image ui_StatusImge;
    public Transform ui_GroupListPanel;
    public Transform ui_GroupCell;
    public Transform ui_GroupListContent;

    #endregion

    public UIScrollRectEx serverList;

    public static UIServerState LastState;
    private bool hasLast;
    public List<UIServerState> ServerStateList { get; set; }
    /// <summary>
    /// 历史服务器
    /// </summary>
    public UIServerItem serverHistoryComponent;
    /// <summary>
    /// 服务器列表面板中创建的物体
    /// </summary>
    private List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// 临时选择的服务器
    /// </summary>
    public ServerListEntry tempSelectServer;
    /// <summary>
    /// Created in OnLoadCompleted on the list root. Back needs it to run the close before the view
    /// is popped.
    /// </summary>
    private PopUpViewComp comp;
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        // Registering here lets LoginServerListCtr forward clicks, which it drops until then.
        SingletonEx<LoginServerListCtr>.Singleton.view = this;
        Debug.LogError("....................");

        RootObject.SetActive(true);

        this.ui_LoginServerListView.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ui_CurGroupBtn.onClick.AddListener(curGroupClick);
        ui_TitleText.text = BeanFactory.getLanguageContent((int)StrFixedLanguage.lang_19801173);
        ui_SeverDesTitle.text = BeanFactory.getLanguageContent((int)StrFixedLanguage.lang_20299);
        ui_SeverListTip.text = BeanFactory.getLanguageContent((int)StrFixedLanguage.lang_20300);
        ui_ListServerTip.text = BeanFactory.getLanguageContent((int)StrFixedLanguage.lang_20301);

        onShow();

        setGroupPanel();
        comp = new PopUpViewComp();
        comp.DoStart(ui_LoginServerList.gameObject, null);
        // onUpdate is then called through FramefuncManager until OnDestroy removes it.
        FramefuncManager.Add(new FrameFunc(onUpdate));
    }

    protected void onShow()
    {
        ui_ConfirmBtn.transform.FindChild("Text").GetComponent<Text>().text = BeanFactory.getLanguageContent(30011);
        // Clearing first keeps repeated onShow calls from stacking confirm handlers.
        ui_ConfirmBtn.onClick.RemoveAllListeners();
        ui_ConfirmBtn.onClick.AddListener(onBtnClick);

        // The current server is copied here, and onBtnClick writes this copy back to
        // ServerList.CurrentServer.
        tempSelectServer = ServerList.CurrentServer;

        if (serverList == null)
        {
            serverList = ui_PanelServerList.gameObject.getOrAddComponent<UIScrollRectEx>();
        }
        // The list is rebuilt here because setSeverList fills it and SetItemState then reads it,
        // in that order.
        ServerStateList = new List<UIServerState>();
        setHistoryList();
        setSeverList();
        SetItemState();
    }

    /// <summary>
    /// 确认按钮响应事件
    /// </summary>
    public void onBtnClick()
    {
        ServerList.CurrentServer = tempSelectServer;
        // The choice is committed first, then the view is popped and the login screen's server
        // text is refreshed.
        SingletonTemplate<UIMgr>.Singleton.PopView(false);
        SingletonEx<LoginMainCtr>.Singleton.refreshServerTxt();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        objList.Clear();
        FramefuncManager.Remove(new FrameFunc(onUpdate));
    }

    public override void AddListener()
    {
        base.AddListener();
        // The close image and the back button both route to Back.
        ui_ImageClose.gameObject.addListener(WinEventType.OnClick, Back, true);
        ui_backButton.gameObject.addListener(WinEventType.OnClick, Back, true);
    }

    /// <summary>
    /// 历史服务器列表
    /// </summary>
    private void setHistoryList()
    {
       serverHistoryComponent = new UIServerItem();
       serverHistoryComponent.DoStart(ui_HistoryItem.gameObject);
    }

    /// <summary>
    /// 保存服务器到历史服务器列表中
    /// </summary>
    public static void saveServerToHistory(Int32 id)
    {
        string sLastserver = LocalPlayerPrefs.GetString("S_H_L", string.Empty);
        // Saving an id that already is the whole stored value changes nothing.
        if (sLastserver == id.ToString())
            return;
        // Removes any earlier copy of id, then keeps only the last remaining entry before
        // appending id. Stored "3+5" with id 7 gives "+3+5+", then "3+5", then "5+7". Stored "5+7"
        // with id 5 gives "+7+", then "7", then "7+5".
        sLastserver = ("+" + sLastserver + "+").Replace("+" + id + "+", "+");
        sLastserver = sLastserver.Trim('+');
        var splitStrs = sLastserver.split('+');
        if (splitStrs != null && splitStrs.Length >= 1)
            sLastserver = splitStrs[splitStrs.Length - 1] + "+" + id.ToString();
        else
            sLastserver = sLastserver + id;

        LocalPlayerPrefs.SetString("S_H_L", sLastserver);
    }

    /// <summary>
    /// 服务器列表
    /// </summary>
    private void setSeverList()
    {
        // The template item stays hidden, and only its clones are shown.
        ui_serverItem.gameObject.SetActive(false);
        ServerListEntry[] serverlists = ServerList.Singleton.ServerLists;
        // The error text is shown when there are no servers.
        if (serverlists == null || serverlists.Length == 0)
        {
            ui_TextErr.gameObject.SetActive(true);
        }
        else
        {
            ui_TextErr.gameObject.SetActive(false);
        }
        // Each clone is paired with a UIServerState, so objList and ServerStateList grow together.
        // objList[i] is the clone just added only while objList starts empty.
        for (int i = 0; serverlists != null && i < serverlists.Length; i++)
        {
            GameObject item = null;
            item = GameObject.Instantiate<GameObject>(this.ui_serverItem.gameObject);
            item.gameObject.SetActive(true);
            item.transform.SetParent(this.ui_PanelContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            UIServerState server = new UIServerState();
            server.DoStart(item, serverlists[i]);
            objList.Add(item);
            ServerStateList.Add(server);
            serverList.AddItemAt(objList[i], -1);
        }
        // Layout runs once, after all items are added.
        serverList.ReListChildern();
        serverList.Reposition();

    }
    private void NetError()
    {
        // Swaps the server list panel for the error text.
        ui_TextErr.gameObject.SetActive(true);
        ui_PanelServerList.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置上次选择的服务器状态
    /// </summary>
    public void SetItemState()
    {
        int final = 0;
        // The entry whose id matches tempSelectServer is marked as the last selection and its
        // description is shown. Every other entry is marked not selected. tempSelectServer must be
        // non-null whenever the list has entries.
        foreach (var state in ServerStateList)
        {
            if (state.serverData.ServerId == this.tempSelectServer.ServerId)
            {
                state.SetLastSelect();
                final = ServerStateList.IndexOf(state) / 2;
                onServerClick(state.serverData);
            }
            else
            {
                state.SetNotSelect();
            }

        }
    }

    public void setGroupPanel()
    {
        // The group list starts hidden, and so does the template cell. The button label shows the
        // first group's name, read as a language id.
        this.ui_GroupListPanel.gameObject.SetActive(false);
        this.ui_GroupCell.gameObject.SetActive(false);
        if(ServerList.Singleton.GroupServer.Length > 0)
        {
            this.ui_CurGroupTxt.text = BeanFactory.getLanguageContent(int.Parse(ServerList.Singleton.GroupServer[0].Name));
        }
        else
        {
            // With no groups, the toggle button is disabled and its label is emptied.
            this.ui_CurGroupBtn.enabled = false;
            this.ui_CurGroupTxt.text = string.Empty;
        }
        showGroupList();

    }

    public void showGroupList()
    {
        // i is decremented and incremented on each pass, so it stays 0. DestroyImmediate removes
        // the first child at once, and the loop repeats until no children are left.
        for (int i = 0;i < this.ui_GroupListContent.childCount;i--,i++)
        {
            GameObject.DestroyImmediate(this.ui_GroupListContent.GetChild(i).gameObject);
        }
        ServerGroupListEntry[] serverGroups = ServerList.Singleton.GroupServer;
        if (serverGroups.Length == 0)
            return;
        // One cell is built per group, and each is bound to its entry through GroupCellComp.
        for (int i = 0;i < serverGroups.Length;i++)
        {
            ServerGroupListEntry data = serverGroups[i];
            var item = GameObject.Instantiate<GameObject>(this.ui_GroupCell.gameObject);
            item.SetActive(true);
            item.transform.SetParent(this.ui_GroupListContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            GroupCellComp com = new GroupCellComp();
            com.DoStart(item, data);
        }
    }

    public void hideGroupPanel()
    {
        // The arrow image is turned to -90 degrees on z when the panel is closed and to 90 degrees
        // when it is open.
        this.ui_StatusImge.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        this.ui_GroupListPanel.gameObject.SetActive(false);
    }

    public void showGroupPanel()
    {
        this.ui_StatusImge.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        this.ui_GroupListPanel.gameObject.SetActive(true);
    }

    private void curGroupClick()
    {
        // The panel's own active state decides which way the toggle goes.
        if (this.ui_GroupListPanel.gameObject.activeSelf)
        {
            this.hideGroupPanel();
        }
        else
        {
            this.showGroupPanel();
        }
    }

    public void onGroupClick(ServerGroupListEntry groupInfo)
    {
        // Picking a group only closes the panel.
        this.hideGroupPanel();
    }

    public void onServerClick(ServerListEntry serverInfo)
    {
        // Only the description changes here; the selection that confirm commits is not updated.
        ui_SeverDesContent.SetText(ServerList.getSeverDesc(serverInfo));
    }

    private long mouseDownTime = -1;
    /// <summary>
    /// This is static, so after the prompt has opened once, onUpdate returns true at once in every
    /// later instance of this view as well.
    /// </summary>
    private static bool showed;
    public bool onUpdate()
    {
        if(showed)
        {
            return true;
        }
        // The hold timer starts when three touches are down or the left mouse button is held. It
        // resets as soon as neither holds.
        if (Input.touchCount == 3 || Input.GetMouseButton(0))
        {
            if(mouseDownTime == -1)
            {
               mouseDownTime = TimeUtils.currentMilliseconds();
            }
        }
        else
        {
            mouseDownTime = -1;
        }
        // For example, a hold that starts at 1000 ms passes this test at 16001 ms, since 15001
        // exceeds 15000.
        if(mouseDownTime > 0 && TimeUtils.currentMilliseconds() - mouseDownTime > 15 * 1000)
        {
            int leftCount = 0;
            int rightCount = 0;
            foreach (var touch in Input.touches)
            {
                // Touches are split at the horizontal midpoint; with a width of 1080, that is x =
                // 540.
                if(touch.position.x < Screen.width / 2)
                {
                    leftCount++;
                }
                else
                {
                    rightCount++;
                }
            }
            // Two touches on the left and one on the right open the input prompt.
            if(leftCount == 2 && rightCount == 1)
            {
                SingletonEx<CommonCtr>.Singleton.showInputText(BeanFactory.getLanguageContent(20286),
                    BeanFactory.getLanguageContent(20287),
                    onJiHuo, 1000);
                showed = true;
            }
            // With OpenGM set to 1, any qualifying hold opens the prompt, including a mouse hold
            // with no touches.
            if (AppConfigList.Current.OpenGM == 1 && showed == false)
            {
                SingletonEx<CommonCtr>.Singleton.showInputText(BeanFactory.getLanguageContent(20286),
                    BeanFactory.getLanguageContent(20287),
                    onJiHuo, 1000);
                showed = true;
            }
        }
        return showed;
    }

    void onJiHuo(string str)
    {
        // Apart from "whoami", each command acts only when its text matches serverData.Back.
        var serverData = ServerList.Singleton;
        if(str == "whoami")
        {
            return;
        }
        else if(str.Contains("sw@"))
        {
            // The second '@'-separated part must equal Back. Then the controller flips its stored
            // flag, clears Config and quits.
            var tempBack = str;
            var arr = tempBack.split('@');
            tempBack = arr[1];
            if(!string.IsNullOrEmpty(tempBack) && tempBack == serverData.Back)
            {
                SingletonEx<LoginServerListCtr>.Singleton.setWongyongStatus();
            }
            return;
        }
        else if(str.Contains("g@"))
        {
            var tempBack = str;
            var arr = tempBack.split('@');
            tempBack = arr[1];
            if (!string.IsNullOrEmpty(tempBack) && tempBack == serverData.Back)
            {
                // The WanYongGuide preference is set to "1" before the application quits.
                LocalPlayerPrefs.SetString("WanYongGuide", "1");
                Application.Quit();
            }
            return;
        }
        else if(str == serverData.Back)
        {
            // An exact match shows a red notice. It then appends an empty group and, after it, the
            // maintenance groups, behind the existing ones.
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20144)), Color.red, 2f, true);
            List<ServerGroupListEntry> serversGrl = new List<ServerGroupListEntry>();
            var tempserv = serverData.GroupServer;
            foreach (var item in tempserv)
            {
                serversGrl.Add(item);
            }
            {
                var item = new ServerGroupListEntry();
                item.serverList = new List<ServerListEntry>();
                serversGrl.Add(item);
                foreach (var item2 in serverData.GroupMaintainServer)
                {
                    serversGrl.Add(item2);
                }
                // Only ServerList.GroupServer is replaced here. The cells on screen are built by
                // showGroupList, which this branch does not call.
                serverData.GroupServer = serversGrl.ToArray();
            }
        }
    }
    public override void Back()
    {
        base.Back();
        // The view is popped only from the close callback, after base.Back has run.
        comp.onCloseCurScene(popUpViewClose);
    }
    private void popUpViewClose()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<LoginServerListView>(false);
    }
}
