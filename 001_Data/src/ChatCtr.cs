/*
 * Drives the chat screen from a model holding the current channel, the draft content and the
 * per-channel unread flags. initService subscribes to the receive, channel-notice and voice
 * events. A message for the shown channel goes straight into the open list; a message for another
 * channel raises that channel's unread flag unless the player sent it. Sending builds a request
 * and passes it to sendMessage, and the list getters fetch from DataMgr and sort by time.
 */
using System.Collections.Generic;
using Message;

/// <summary>
/// 聊天控制器: 频道切换, 发送, 未读提示
/// </summary>
public class ChatCtr : Controller<ChatCtr>
{
    public ChatView view;
    private ChatModel _model;

    /// <summary>
    /// Created on first access and recreated whenever it is found null, so the getter never returns
    /// null.
    /// </summary>
    public ChatModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new ChatModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    public override void initService()
    {
        base.initService();
        GlobalED.addListener(EventId.Chat_ReceiveNotice, onReceive);
        GlobalED.addListener(EventId.Chat_ChannelNotice, onChannelNotice);
        GlobalED.addListener(EventId.Chat_SendVoice, onSendVoice);
    }

    /// <summary>
    /// 打开聊天界面; channel 大于 0 时切到该频道, content 填入输入框
    /// </summary>
    public void openChatView(int channel, string content)
    {
        if (channel > 0)
        {
            Model.channelType = (ChannelType)channel;
        }
        // Prefilled content never opens on the sys or black channel; it falls back to star even
        // when the channel argument asked for one of those.
        if (!string.IsNullOrEmpty(content) && (Model.channelType == ChannelType.sys || Model.channelType == ChannelType.black))
        {
            Model.channelType = ChannelType.star;
        }
        Model.content = content;
        // Opening the view clears the unread flag of the channel being shown.
        changeTisStatus(Model.channelType, false);
        SingletonTemplate<UIMgr>.Singleton.PushView<ChatView>(true);
    }

    public void reqSendChatData(ChannelType channelType, ChatContetnType type, ServerWordData word, ServerVoiceData voice = null)
    {
        ReqSendChatData req = new ReqSendChatData();
        req.channelType = channelType;
        req.type = type;
        req.wordDate = word;
        req.voiceData = voice;
        sendMessage(req);
    }

    public void shareBattleReport(ChannelType channelType, ServerWordData word, string reportId)
    {
        ReqSendChatData req = new ReqSendChatData();
        req.channelType = channelType;
        req.type = ChatContetnType.WORD;
        req.wordDate = word;
        req.reportIdstr = reportId;
        sendMessage(req);
    }

    /// <summary>
    /// 设置频道的未读提示
    /// </summary>
    public void changeTisStatus(ChannelType channelType, bool isShow)
    {
        switch (channelType)
        {
            case ChannelType.sys:
                Model.isshowSysTip = isShow;
                break;
            case ChannelType.star:
                Model.isshowStarTip = isShow;
                // The star channel also sets or clears the world flag; channels not listed change
                // no flag but still raise the event.
                Model.isshowWorldTip = isShow;
                break;
            case ChannelType.union:
                Model.isshowUnionTip = isShow;
                break;
        }
        GlobalED.dispatchEvent(EventId.Chat_ChatTipChanges, channelType);
    }

    public string getChannelTypeStr(ChannelType channelType)
    {
        // Black uses language id 20175; any other channel uses 20170 plus its value, so a channel
        // valued 2 reads id 20172.
        return BeanFactory.getLanguageContent(channelType == ChannelType.black ? 20175 : 20170 + (int)channelType);
    }

    public List<ChatItemData> getChatListData(ChannelType channelType)
    {
        List<ChatItemData> list = SingletonEx<DataMgr>.Singleton.getChatItemDataListByChannel(channelType, channelType != ChannelType.black, true);
        // Newest first.
        list.Sort((a, b) => b.time.CompareTo(a.time));
        return list;
    }

    /// <summary>
    /// 主界面显示的最近聊天(系统频道除外)
    /// </summary>
    public List<ChatItemData> getMainViewChatListData()
    {
        List<ChatItemData> list = SingletonEx<DataMgr>.Singleton.getChatItemDataListByNotChannel(ChannelType.sys, true, true);
        list.Sort((a, b) => a.time.CompareTo(b.time));
        // Sorted oldest first, then all but the last two are removed; for example, 5 messages lose
        // the first 3, leaving the two newest in time order.
        if (list.Count > 2)
        {
            list.RemoveRange(0, list.Count - 2);
        }
        return list;
    }

    /// <summary>
    /// 频道每天可发言次数(杂项表 300 + 频道)
    /// </summary>
    public int getMaxSendCountConfig(ChannelType channelType)
    {
        // The row id is 300 plus the channel value, so a channel valued 2 reads row 302.
        return BeanFactory.getAnythingBean(300 + (int)channelType).value;
    }

    void onChannelNotice(BaseEvent evt)
    {
        ChannelInfo info = evt.Data as ChannelInfo;
        // The input panel reopens only for a notice about the channel being shown while the view
        // is loaded.
        if (info != null && info.type == Model.channelType && view != null && view.RootObject != null)
        {
            view.showInputPanel();
        }
    }

    /// <summary>
    /// 录音结束: 压缩后发到当前频道
    /// </summary>
    void onSendVoice(BaseEvent evt)
    {
        float[] samples = evt.Data as float[];
        if (samples != null && view != null && view.RootObject != null)
        {
            view.sendVoice(AudioClipConverter.AudioClipToBytes(samples));
        }
    }

    void onReceive(BaseEvent evt)
    {
        ChatItemData item = evt.Data as ChatItemData;
        if (item == null)
        {
            return;
        }
        // A message for the shown channel is appended and raises no unread flag; the player's own
        // messages on other channels are ignored entirely.
        if (view != null && view.RootObject != null && item.channelType == Model.channelType)
        {
            view.addNewChatCellToList(item);
        }
        else if (item.userId != SingletonEx<DataMgr>.Singleton.user.userId)
        {
            changeTisStatus(item.channelType, true);
            if (view != null && view.RootObject != null)
            {
                // Tip icons are refreshed only when the view is loaded; otherwise the flag waits
                // in the model.
                view.showTipIcons();
            }
        }
    }
}

public class ChatModel
{
    public ChannelType channelType = ChannelType.star;
    public string content = string.Empty;
    public bool isshowWorldTip;
    public bool isshowStarTip;
    public bool isshowUnionTip;
    public bool isshowSysTip;
}
