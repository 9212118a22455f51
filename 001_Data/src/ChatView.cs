/*
 * Drives the chat panel: on load it wires the close buttons, the channel tab bar, the input field
 * and the voice button, then slides the panel in with a tween. A tab change writes the channel
 * into the ChatCtr model and calls displayContent, which refreshes the title, the tab tip markers,
 * either the blacklist component or the message list, and the input bar. The ChatCtr model and the
 * DataMgr singleton hold the shared state that every method reads: the current channel,
 * per-channel info (remaining count, cooldown and recovery times) and union membership. Text and
 * voice sends both go through canSendMsg first, and two one-second timers count down the send
 * cooldown and the recovery time shown on the input bar.
 */
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;

public class ChatView : UIView
{
    public Transform ui_ChatView; //聊天界面
    public Button ui_ChatPanel; //聊天弹出框
    public Button ui_CloseView; //关闭界面
    public Transform ui_CloseviewSplash; //点击关闭界面的提示
    public ZUITable ui_TagPanel; //标签菜单栏
    public Image ui_WorldTagTip; //世界标签
    public Image ui_StarTagTip;//星际标签
    public Image ui_UnionTagTip;//公会标签
    public Image ui_SysTagTip;//系统标签
    public Image ui_blackTagTip;//黑名单标签
    public Text ui_TypeTitleTxt; //对应频道类型标题
    public Transform ui_ChatListPanel;//聊天栏列表父物体
    public Transform ui_ChatCell;//聊天信息格子
    public Transform ui_WordTxtPanel;//文本聊天消息父物体
    public Text ui_WordTxt; //文本聊天消息
    public Transform ui_ChatListView; //聊天信息列表
    public Transform ui_ChatListContent; //聊天信息列表Content
    public Transform ui_JoinUnionTipPanel;//加入公会提示界面
    public Text ui_JoinUnionTipxt;//加入公会提示
    public Button ui_JoinUnionBtn;//加入公会按鈕
    public Text ui_JoinUnionBtnTxt;//加入公会按鈕文本
    public Transform ui_BlackListPanel; //聊黑名单列表父物体
    public BlackListComponent blackComp; //黑名单组件

    public Transform ui_InputPanel; //输入栏父物体
    public Transform ui_VoiceBtn;//语音按钮
    public Transform ui_VoiceBtnSplash1; //发出语音波纹1
    public Transform ui_VoiceBtnSplash2;//发出语音波纹2

    public InputField ui_InputFieldContent; //输入框
    public Text ui_Placeholder; //占位文本
    public Text ui_TextContent; //输入文本
    public Button ui_SendBtn; //发送聊天按钮
    public Text ui_SendBtnTxt; //发送聊天按钮文本
    public Text ui_RemainSendNun; //剩余发言次数
    public Text ui_SendCDTimeTxt; //发言恢复时间

    public Transform ui_SayTipPanel;//说话提示界面
    public Transform ui_SayTipIconBg;//语音背景    
    public ZUITweenRotation ui_SayTipBg;//说话提示背景
    public Image ui_SayTipIcon;//说话提示图标 
    public Text ui_SayTimeTip;//说话提示时长

    /// <summary>
    /// Passed to every TweenerMgr.moveAni call in this view.
    /// </summary>
    public float chatviewTimeScale = 1;

    /// <summary>
    /// Decremented once per tick by CdCountdownCB. cdtimerId is reset to 0 whenever that timer is
    /// stopped, so a value above 0 means a cooldown timer is running.
    /// </summary>
    private int sendCDRemainTime; //发言剩余时间
    private long cdtimerId; //发言剩余时间计时器
    /// <summary>
    /// Same pattern as the cooldown pair, driven by RecoveCountdownCB. retimerId is 0 when no
    /// recovery timer is running.
    /// </summary>
    private int sendRcoverRemainTime; //发言恢复剩余时间
    private long retimerId; //发言恢复剩余时间计时器
    private Tweener tweener;
    /// <summary>
    /// Replaced with a new list on every showChatList call and then handed to the container.
    /// </summary>
    private List<SampleCell> chatCellComList; //聊天消息格子列表
    /// <summary>
    /// Fetched from ui_ChatListView inside showChatList. addNewChatCellToList reads BottomIndex and
    /// Count from it, so showChatList must have run before that method is called.
    /// </summary>
    public SampleVerticalContainer sysTimeList;
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<ChatCtr>.Singleton.view = this; 
        RootObject.SetActive(true);
        // Makes the chat canvas render through the main UI camera owned by CommonCtr's view.
        ui_ChatView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ui_ChatPanel.onClick.AddListener(Back);
        ui_CloseView.onClick.AddListener(Back);
        
        // A top-centre pivot plus a size equal to the parent panel's rect makes the list view fill
        // the panel from its top edge.
        ui_ChatListView.rectTransform().setPivot(new Vector2(0.5f, 1));
        ui_ChatListView.rectTransform().sizeDelta = ui_ChatListPanel.rectTransform().rect.size;
        ui_TagPanel.AddChangeIndexCallback(togIndexChanged);

        ui_JoinUnionTipxt.text = BeanFactory.getLanguageContent(20189);//尚未加入工会
        ui_JoinUnionBtnTxt.text = BeanFactory.getLanguageContent(20031);//加入工会
        ui_JoinUnionBtn.onClick.AddListener(jointoUnion);
        
        ui_Placeholder.text = BeanFactory.getLanguageContent(20155);//请输入聊天信息

        InputfieldComp inputComp = new InputfieldComp();
        inputComp.DoStart(ui_InputFieldContent.gameObject, ui_Placeholder, true);
        inputComp.limitLength = BeanFactory.getAnythingBean(189).value;
        ui_SendBtn.onClick.AddListener(sendWord);

        setVoiceBtn();


        ui_SayTipPanel.gameObject.SetActive(false);
        ui_ChatCell.gameObject.SetActive(false);
        // Restores the channel tab and the input text from the values kept in the ChatCtr model.
        ui_TagPanel.CurrentIndex = (int)SingletonEx<ChatCtr>.Singleton.Model.channelType;
        ui_InputFieldContent.text = SingletonEx<ChatCtr>.Singleton.Model.content;

        blackComp = new BlackListComponent();

        // The shared background stays visible while the panel slides in and is hidden in the
        // tween's completion callback.
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
        TweenerMgr.moveAni(ui_ChatPanel.transform.transform, delegate
        {
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
        }, 0f, 0.2f,1f,840f, chatviewTimeScale, HideAnimEnum.movHor);
        
    }

    /// <summary>
    /// Runs the base Back, pops this view through onCloseClickOnComplete, then asks the main
    /// interface to recheck its task effect.
    /// </summary>
    public override void Back()
    {
        base.Back();
        onCloseClickOnComplete(null);
        SingletonEx<MainInterfaceCtr>.Singleton.view.CheckShowTaskEft();
    }

    /// <summary>
    /// Pops the top view from UIMgr first and only then runs the optional action. A null action is
    /// skipped.
    /// </summary>
    public void onCloseClickOnComplete(UnityEngine.Events.UnityAction action)
    {
        SingletonTemplate<UIMgr>.Singleton.PopView();
        if (action != null)
        {
            action(); ;
        }
       
    }


    private void togIndexChanged(int index)
    {
        // The tab index is cast directly to ChannelType, so the tab order must match the enum
        // order.
        SingletonEx<ChatCtr>.Singleton.Model.channelType = (Message.ChannelType)index;
        // Runs before displayContent, so any tip flag this call updates is already in the model
        // when showTipIcons reads it.
        SingletonEx<ChatCtr>.Singleton.changeTisStatus(SingletonEx<ChatCtr>.Singleton.Model.channelType,false);
        displayContent();
    }

     private void jointoUnion()
     {
         // A unionId of 0 or below is treated as "not in a union" here, as it is in canSendMsg and
         // showInputPanel.
         if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
         {
             SingletonEx<JoinUnionCtr>.Singleton.openJoinUnionView(0, true, "replace");
         }
         else
         {
             SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20019), 2,true);
         }
     }

     /// <summary>
     /// 发送文本聊天
     /// </summary>
     private void sendWord()
     {
         // The permission check runs before the emptiness check, so with an empty field the
         // cooldown or count notices can still appear. For example, empty input on a channel with
         // remainCount 0 shows the "used up" notice and sends nothing.
         if (!canSendMsg())
             return;

         if (!string.IsNullOrEmpty(ui_InputFieldContent.text))
         {
             Message.ServerWordData sendContent = new Message.ServerWordData();
             // The text is filtered through ToolsEx.strFilte before sending. The field is cleared
             // only when a request is actually issued.
             sendContent.content = ToolsEx.strFilte(ui_InputFieldContent.text);
             SingletonEx<ChatCtr>.Singleton.reqSendChatData(SingletonEx<ChatCtr>.Singleton.Model.channelType, Message.ChatContetnType.WORD, sendContent);
             ui_InputFieldContent.text = string.Empty;
         }
     }

     /// <summary>
     /// 发送语音聊天
     /// </summary>
     public void sendVoice(byte[] voice)
     {
         if (!canSendMsg())
             return;

         if (voice == null || voice.Length == 0)
             return;

         // The duration in seconds is derived from the voice bytes. The word argument is passed as
         // null and the voice data goes in the fourth slot.
         Message.ServerVoiceData sendContent = new Message.ServerVoiceData();
         sendContent.content =voice;
         sendContent.secNum = AudioClipConverter.getTime(voice);
         SingletonEx<ChatCtr>.Singleton.reqSendChatData(SingletonEx<ChatCtr>.Singleton.Model.channelType, Message.ChatContetnType.VOICE, null, sendContent);
     }

    /// <summary>
    /// 是否可以发聊天消息
    /// </summary>
    /// <returns></returns>
    public bool canSendMsg()
    {
        bool result = true;
        // Checks run in a fixed order. The system channel, a union channel without membership, and
        // missing channel info fail silently. An exhausted count and an active cooldown fail with
        // a notice.
        if (SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.sys)
        {
            result = false;
            return result;
        }
        else if (SingletonEx<ChatCtr>.Singleton.Model.channelType== Message.ChannelType.union&&SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
        {
            result = false;
            return result;
        }

        var chaInfo = SingletonEx<DataMgr>.Singleton.getChannelInfoByType(SingletonEx<ChatCtr>.Singleton.Model.channelType);
        if (chaInfo == null)
        {
            result = false;
            return result;
        }
        
        // Only exactly 0 blocks here. showInputPanel treats -1 as unlimited, so -1 passes this
        // check.
        if (chaInfo.remainCount == 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20190),2,true);//今日发言次数已用完
            result = false;
            return result;
        }

        // For example, remainCount 3 with 5 seconds of cooldown left shows the interval notice and
        // returns false.
        var cdRemain = ToolsEx.getRemainTime(chaInfo.cdTime);
        if (cdRemain > 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20191),2,true);//发言间隔时间不足，不能发言
            result = false;
            return result;
        }

        return result;
    }
    /// <summary>
    /// 显示内容
    /// </summary>
    public void displayContent()
    {
        ui_TypeTitleTxt.text = SingletonEx<ChatCtr>.Singleton.getChannelTypeStr(SingletonEx<ChatCtr>.Singleton.Model.channelType);
        showTipIcons();
        if (SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.black)//黑名单列表
        {
            ui_JoinUnionTipPanel.gameObject.SetActive(false);
            ui_ChatListPanel.gameObject.SetActive(false);
            // The blacklist path hides both the union tip and the chat list, then hands the
            // blacklist panel object to blackComp. DoStart runs again each time this tab is shown.
            blackComp.DoStart(ui_BlackListPanel.gameObject);
        }
        else
        {
            ui_BlackListPanel.gameObject.SetActive(false);         
            // Passes true so the list always jumps to its last cell when a channel is opened.
            showChatList(true);
        }
        showInputPanel();
    }

    /// <summary>
    /// 显示交西频道按钮小标记
    /// </summary>
    public void showTipIcons()
    {
        ui_WorldTagTip.gameObject.SetActive(SingletonEx<ChatCtr>.Singleton.Model.isshowWorldTip);
        ui_StarTagTip.gameObject.SetActive(SingletonEx<ChatCtr>.Singleton.Model.isshowStarTip);
        ui_UnionTagTip.gameObject.SetActive(SingletonEx<ChatCtr>.Singleton.Model.isshowUnionTip);
        ui_SysTagTip.gameObject.SetActive(SingletonEx<ChatCtr>.Singleton.Model.isshowSysTip);
        ui_blackTagTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示聊天列表
    /// </summary>
    public void showChatList(bool isgotoLast=false)
    {
        // The list is reset before the union check. On the early return, chatCellComList is empty
        // and sysTimeList is left with its previous data.
        chatCellComList = new List<SampleCell>();
        if (SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.union)
        {
            if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0 || !SingletonEx<DataMgr>.Singleton.hasChannelInfo(Message.ChannelType.union))
            {
                ui_JoinUnionTipPanel.gameObject.SetActive(true);
                ui_ChatListPanel.gameObject.SetActive(false);
                return;
            }
        }
        ui_JoinUnionTipPanel.gameObject.SetActive(false);
        ui_ChatListPanel.gameObject.SetActive(true);
        var chatList = SingletonEx<ChatCtr>.Singleton.getChatListData(SingletonEx<ChatCtr>.Singleton.Model.channelType);

        // Cells are added from chatList's last element to its first, so the container shows them
        // in reverse of chatList's order. chatCellComList[Count-1] holds chatList[0].
        for (int i = chatList.Count - 1; i >= 0; i--)
        {
            chatCellComList.Add(creatSampleCellItem(chatList[i]));
        }
        sysTimeList = ui_ChatListView.gameObject.GetComponent<SampleVerticalContainer>();
        sysTimeList.setDatas(chatCellComList);
        sysTimeList.display();
        if (isgotoLast)
        {
            // The guard avoids calling goToIndex(-1) when the channel has no messages.
            if (chatCellComList.Count > 0)
                sysTimeList.goToIndex(chatCellComList.Count - 1);
        }
    }


    /// <summary>
    /// 创建聊天cell
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public SampleCell creatSampleCellItem(Message.ChatItemData item)
    {
        SampleCell cell = new SampleCell();
        cell.init(ui_ChatCell.gameObject, item, typeof(ChatCellComponet));
        // Only word messages are resized. Voice and other types keep the prefab cell size set by
        // init.
        if (item.type == Message.ChatContetnType.WORD)
        {
             //文字大小该大小
            float originHeight = 37.5f;
            // The server string is converted first and then measured with the ZuiEmoji component
            // on the text panel, so emoji affect the measured height.
            var strSize = ui_WordTxtPanel.gameObject.GetComponent<ZuiEmoji>().getSize(ToolsEx.getServerToClientStr(item.wordDate));
            float strH = strSize.y;
            var originSize = ui_ChatCell.GetComponent<RectTransform>().sizeDelta;
            // The height works out to strH + 59. A single line of 37.5 gives 81 + 37.5 - 37.5 +
            // 15.5 = 96.5, and a measured 75 gives 134.
            cell.setSize(new Vector2(originSize.x, 70 + 11+ strH - originHeight+15.5f));
            
        }
        return cell;
    }

    /// <summary>
    /// 显示输入栏
    /// </summary>
    public void showInputPanel()
    {
        // The bar is hidden under the same conditions that make canSendMsg fail silently: system
        // channel, blacklist, a union channel without membership, or no channel info.
        if (SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.sys || SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.black)
        {
            ui_InputPanel.gameObject.SetActive(false);
            return;
        }
        else if (SingletonEx<ChatCtr>.Singleton.Model.channelType == Message.ChannelType.union && SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
        {
            ui_InputPanel.gameObject.SetActive(false);
            return;
        }

        var chaInfo = SingletonEx<DataMgr>.Singleton.getChannelInfoByType(SingletonEx<ChatCtr>.Singleton.Model.channelType);

        if (chaInfo == null)
        {
            ui_InputPanel.gameObject.SetActive(false);
            return;
        }

        ui_InputPanel.gameObject.SetActive(true);

        //剩余发言次数
        if (chaInfo.remainCount == -1)                          //-1表示不限次数
        {
            ui_RemainSendNun.gameObject.SetActive(false);
        }
        else
        {
            ui_RemainSendNun.gameObject.SetActive(true);
            ui_RemainSendNun.text = "(" + chaInfo.remainCount + "/" + SingletonEx<ChatCtr>.Singleton.getMaxSendCountConfig(SingletonEx<ChatCtr>.Singleton.Model.channelType) + ")";
        }

        //发言恢复
        if (retimerId > 0)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(retimerId);
            retimerId = 0;
        }
        sendRcoverRemainTime = (int)ToolsEx.getRemainTime(chaInfo.recoverTime);
        if (sendRcoverRemainTime > 0)
        {
            ui_SendCDTimeTxt.gameObject.SetActive(true);
            ui_SendCDTimeTxt.text = ToolsEx.CoverttoCountdown(sendRcoverRemainTime);
            // Ticks every second and receives the remaining seconds as its third argument.
            // RecoveCountdownCB decrements its own copy of the count.
            retimerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, RecoveCountdownCB, sendRcoverRemainTime, string.Empty);
        }
        else
        {
            ui_SendCDTimeTxt.gameObject.SetActive(false);
        }
        

        //发言cd
        if (cdtimerId > 0)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(cdtimerId);
            cdtimerId = 0;
        }
        // With 5 seconds left, the button reads "5S" and CdCountdownCB counts it down. With none
        // left, it shows the send label.
        sendCDRemainTime = (int)ToolsEx.getRemainTime(chaInfo.cdTime);
        if (sendCDRemainTime > 0)
        {
            ui_SendBtnTxt.gameObject.SetActive(true);
            ui_SendBtnTxt.text = sendCDRemainTime + "S";
            cdtimerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, CdCountdownCB, sendCDRemainTime, string.Empty);
        }
        else
        {
            ui_SendBtnTxt.text = BeanFactory.getLanguageContent(20174);
        }
    }

    /// <summary>
    /// cd 倒计时回调
    /// </summary>
    public void CdCountdownCB()
    {
        // The count is decremented before it is checked. Starting from 3, the ticks show "2S" and
        // "1S", then at 0 the timer stops and the send label returns. The null checks keep the
        // callback from writing to text that no longer exists.
        sendCDRemainTime--;
        if (ui_SendBtnTxt != null &&  sendCDRemainTime > 0)
        {
            ui_SendBtnTxt.text = sendCDRemainTime + "S";
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(cdtimerId);
            cdtimerId = 0;
            if (ui_SendBtnTxt != null)
            {
                ui_SendBtnTxt.text = BeanFactory.getLanguageContent(20174);//发送
            }
        }
    }

    /// <summary>
    /// 等待恢复发言倒计时回调
    /// </summary>
    public void RecoveCountdownCB()
    {
        // Works the same way as CdCountdownCB, but at 0 it hides the recovery text instead of
        // restoring a label.
        sendRcoverRemainTime--;

        if (ui_SendCDTimeTxt != null && sendRcoverRemainTime > 0)
        {
            ui_SendCDTimeTxt.text = ToolsEx.CoverttoCountdown(sendRcoverRemainTime);
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(retimerId);
            retimerId = 0;
            if (ui_SendCDTimeTxt != null)
            {
                ui_SendCDTimeTxt.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// 接收新消息
    /// </summary>
    /// <param name="item"></param>
    public void addNewChatCellToList(Message.ChatItemData item)
    {
        // BottomIndex and Count come from the list as it was before the rebuild. Someone else's
        // message scrolls to the end only if the viewer was already at the last cell. For example,
        // while viewing cell 5 of 20, the list is rebuilt without jumping. The user's own messages
        // always jump to the end.
        bool isgoLast = (sysTimeList.BottomIndex == sysTimeList.Count - 1 || item.userId == SingletonEx<DataMgr>.Singleton.user.userId);
        showChatList(isgoLast);
    }

    /// <summary>
    /// 播放语音按钮声波动画
    /// </summary>
    private void setVoiceBtn()
    {

        // The tip background spins from 0 to -360 degrees on z. It uses the same config duration
        // that is passed to VoiceBtnCom as its fourth argument.
        ui_SayTipBg.Duration = BeanFactory.getAnythingBean(138).value;
        ui_SayTipBg.to = new Vector3(0f, 0f, -360);
        ui_SayTipBg.from = Vector3.zero;
        VoiceBtnCom vbc = ui_VoiceBtn.gameObject.getOrAddComponent<VoiceBtnCom>();
        // VoiceBtnCom gets the tip panel, the time text and the start and end callbacks, so
        // recording start and end drive the animations below.
        vbc.Dostar(ui_SayTipPanel.gameObject, ui_SayTimeTip, false, BeanFactory.getAnythingBean(138).value, 8000,
            startPlaySayingFlash, endPlaySayingFlash);
        ui_SayTimeTip.gameObject.SetActive(false);
    }


    /// <summary>
    /// 开始播放录音声波动动
    /// </summary>
    private void startPlaySayingFlash()
    {
        // Starts the rotation, the looping ripple pair and the looping icon blink together. All
        // three keep running until endPlaySayingFlash.
        ui_SayTipBg.Begin();
        playAni(0f);
        playSayTipAni(0);
    }
    /// <summary>
    /// 结束播放播音声波动动
    /// </summary>
    private void endPlaySayingFlash()
    {
        // playAni and playSayTipAni restart themselves from their completion callbacks, so they
        // keep going until DOKill stops the tweens on these transforms and canvas groups. The
        // ripples are then reset to alpha 0.3 and scale 1.3 and hidden, so the next recording
        // starts from the same state.
        ui_VoiceBtnSplash1.DOKill();
        ui_VoiceBtnSplash2.DOKill();
        ui_SayTipIconBg.DOKill();
        ui_VoiceBtnSplash1.GetComponent<CanvasGroup>().DOKill();
        ui_VoiceBtnSplash2.GetComponent<CanvasGroup>().DOKill();
        ui_VoiceBtnSplash1.GetComponent<CanvasGroup>().alpha = 0.3f;
        ui_VoiceBtnSplash2.GetComponent<CanvasGroup>().alpha = 0.3f;
        ui_VoiceBtnSplash1.localScale = Vector3.one * 1.3f;
        ui_VoiceBtnSplash2.localScale = Vector3.one * 1.3f;
        ui_VoiceBtnSplash1.gameObject.SetActive(false);
        ui_VoiceBtnSplash2.gameObject.SetActive(false);
        ui_SayTipIconBg.GetComponent<CanvasGroup>().DOKill();
        ui_SayTipIconBg.GetComponent<CanvasGroup>().alpha = 0.3f;
        ui_SayTipBg.Finish();
    }

    /// <summary>
    /// 说话提示图标闪烁动画
    /// </summary>
    private void playSayTipAni(float delay)
    {
        // The second tween's completion calls playSayTipAni again, so the two tweens repeat in
        // turn for as long as they are not killed.
        TweenerMgr.moveAni(ui_SayTipIconBg, delegate()
        {
            TweenerMgr.moveAni(ui_SayTipIconBg, delegate()
            {
                playSayTipAni(0f);
            }, 0.2f, 0.5f, 0.2f, 1f, chatviewTimeScale, HideAnimEnum.bigger);
        }, 0f, 0.5f, 0.8f, 1f, chatviewTimeScale, HideAnimEnum.bigger);
    }
    /// <summary>
    /// 语音按钮声波动画
    /// </summary>
    private void playAni(float delay)
    {
        // Two ripples run the same show, tween, hide, reset chain, with the second ripple's chain
        // started at delay + 0.1. Only the second chain calls playAni again, with 0.4, so each
        // later cycle waits 0.4 before restarting both ripples.
        TweenerMgr.moveAni(ui_VoiceBtnSplash2, delegate()
        {
            ui_VoiceBtnSplash1.gameObject.SetActive(true);
            TweenerMgr.moveAni(ui_VoiceBtnSplash1, delegate()
            {
                ui_VoiceBtnSplash1.gameObject.SetActive(false);
                TweenerMgr.moveAni(ui_VoiceBtnSplash1, delegate()
                {

                }, 0f, 0.01f, 0.3f, 1.3f, chatviewTimeScale, HideAnimEnum.bigger);
            }, 0f, 0.2f, 0f, 2.5f, chatviewTimeScale, HideAnimEnum.bigger);
        }, delay, 0f, 0.3f, 1.3f, chatviewTimeScale, HideAnimEnum.bigger);

        TweenerMgr.moveAni(ui_VoiceBtnSplash2, delegate()
        {
            ui_VoiceBtnSplash2.gameObject.SetActive(true);
            TweenerMgr.moveAni(ui_VoiceBtnSplash2, delegate()
            {
                ui_VoiceBtnSplash2.gameObject.SetActive(false);
                TweenerMgr.moveAni(ui_VoiceBtnSplash2, delegate()
                {

                }, 0f, 0.01f, 0.3f, 1.3f, chatviewTimeScale, HideAnimEnum.bigger);
                playAni(0.4f);
            }, 0f, 0.2f, 0f, 2.5f, chatviewTimeScale, HideAnimEnum.bigger);
        }, delay + 0.1f, 0f, 0.3f, 1.3f, chatviewTimeScale, HideAnimEnum.bigger);
    }

}
