/*
 * Small client-side services. CDKService sends a redeem code, and when the reply arrives it stores
 * the result code, appends the awards and raises an event. GMService records each command and
 * sends it. CommentService and PhoneRecordService only keep local state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 兑换码: 提交给服务器, 记下结果
/// </summary>
public class CDKService : BaseService<CDKService>
{
    public List<Message.AwardInfo> Awards = new List<Message.AwardInfo>();
    /// <summary>
    /// Holds -1 until the first reply arrives; afterwards it holds the server's result code.
    /// </summary>
    public int LastResult = -1;

    public override void initService()
    {
        addMsgReceiver<Message.ResUseCDKey>(resUseCDKey);
    }

    public void reqCDKeySubmit(string code)
    {
        Message.ReqUseCDKey req = new Message.ReqUseCDKey();
        req.cdkey = code;
        sendMessage(req);
    }

    void resUseCDKey(RMessage msg)
    {
        Message.ResUseCDKey res = msg.deserialize<Message.ResUseCDKey>();
        LastResult = res.res;
        // Awards accumulate across replies; nothing here clears the list.
        Awards.AddRange(res.awards);
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventDefine.eActivteCDKPush, null);
    }
}

/// <summary>
/// GM 指令
/// </summary>
public class GMService : BaseService<GMService>
{
    public List<string> Commands = new List<string>();

    public void reqGm(string command)
    {
        // The command is recorded before sending, whatever happens to the send.
        Commands.Add(command);
        Debug.Log("GM command: " + command);
        Message.ReqGm req = new Message.ReqGm();
        req.command = command;
        sendMessage(req);
    }
}

/// <summary>
/// 评价分享
/// </summary>
public class CommentService : SingletonTemplate<CommentService>
{
    public bool Shared;

    public void onCommentShare()
    {
        Shared = true;
    }
}

/// <summary>
/// 登记手机号和 QQ
/// </summary>
public class PhoneRecordService : SingletonTemplate<PhoneRecordService>
{
    public string Phone;
    public string QQ;
    public bool Refused;

    /// <summary>
    /// Only stores the values locally and clears Refused; no request is sent.
    /// </summary>
    public void reqRecordPhone(string phone, string qq)
    {
        Phone = phone;
        QQ = qq;
        Refused = false;
    }

    public void reqRefuseRecord()
    {
        Refused = true;
    }
}
