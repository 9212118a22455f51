/*
 * Drives the mail screen from the controller side. It keeps the mail type being shown in a lazily
 * created model and opens and closes the view through the UI manager. It also sends view, award
 * and union-member requests to the server. The view registers itself in the view field when it
 * loads, so view calls here first check that the view and its root object exist. Helpers build the
 * subject, preview and time strings that the view and cells show.
 */
using System;
using Message;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Data.Beans;

public class MailMainCtr : Controller<MailMainCtr>
{
    public MailMainView view;

    public override void initService()
    {
        base.initService();
        // The first event carries a mail type and the second a mail id; both refresh the open list
        // only when they concern the type on screen.
        GlobalED.addListener(EventId.MailRefreshView, refreshSelectData);
        GlobalED.addListener(EventId.NewMailRefresh, addNewMail);
    }

    private MailMainModel _model;
    public MailMainModel Model
    {
        get
        {
            // Created on first access, so readers never see null; the view's Back replaces it with
            // a fresh model, which resets the type to receive.
            if (_model == null)
                _model = new MailMainModel();
            return _model;
        }
        set
        {
            this._model = value;
        }
    }

    public void closeView()
    {
        if (view != null && view.RootObject != null)
        {
            view.Back();
        }
    }

    public void openMailMainView(EnumMailType type = EnumMailType.receive)
    {
        // The type is stored before the view is pushed, because the view reads it when it loads to
        // pick its starting tab.
        Model._type = type;
        Singleton<UIMgr>.Singleton.PushView<MailMainView>();
    }

    private void refreshSelectData(BaseEvent evt = null)
    {
        if (evt != null && evt.Data != null)
        {
            // Data arrives boxed as an int and is unboxed before the enum cast; events for another
            // type, or while the view is closed, are ignored.
            EnumMailType type = (EnumMailType)(int)evt.Data;
            if (type == Model._type && view != null && view.RootObject != null)
            {
                view.reFreshSelectData();
            }
        }
    }
    private void addNewMail(BaseEvent evt = null)
    {
        if (evt != null && evt.Data != null)
        {
            MailInfo mainInfo = SingletonEx<DataMgr>.Singleton.getMailById((long)evt.Data);
            // A mail the data manager cannot find, or one of a type other than the one shown,
            // leaves the list untouched.
            if (mainInfo == null || mainInfo.type != Model._type)
            {
                return;
            }
            if (view != null && view.RootObject != null)
            {
                view.reFreshSelectData();
            }
        }
    }

    public void reqViewMail(long mailId)
    {
        ReqViewMail reqmsg = new ReqViewMail();
        reqmsg.mailId = mailId;
        sendMessage<ReqViewMail>(reqmsg);
    }

    public void reqMailGetAward(long mailId)
    {
        ReqMailGetAward reqmsg = new ReqMailGetAward();
        reqmsg.mailId = mailId;
        sendMessage<ReqMailGetAward>(reqmsg);
    }

    public void reqUnionSimpleMember(long unionId)
    {
        ReqUnionSimpleMember reqmsg = new ReqUnionSimpleMember();
        reqmsg.unionId = unionId;
        sendMessage<ReqUnionSimpleMember>(reqmsg);
    }

    private void resUnionSimpleMember(RMessage msg)
    {
        ResUnionSimpleMember resmsg = msg.deserialize<ResUnionSimpleMember>();
        if (view != null && view.RootObject != null)
        {

        }
    }

    public void oneMailClicked(long mailId)
    {
        if (view != null && view.RootObject != null)
        {
            view.mailcellClick(mailId);
        }
    }

    public string getContentStr(MailInfo info, bool isSimple = false)
    {
        string content = ToolsEx.getServerToClientStr(info.mailContent);
        if (isSimple)
        {
            // Split returns at least one element, so the first line exists even for text without
            // line breaks.
            string[] arr = content.Split('\n');
            content = ToolsEx.removeColorStr(arr[0]);
            // Only the first line is kept and color tags removed; a line longer than 15 characters
            // is cut to 10 plus an ellipsis, so a 20-character line shows 10 characters followed
            // by three dots.
            if (content.Length > 15)
            {
                content = content.Substring(0, 10) + "...";
            }
        }
        return content;
    }

    public string getSendmailTimeTxt(MailInfo mailInfo)
    {
        string time = ToolsEx.getTimeStr(mailInfo.mailTime);
        return time;
    }

    public string getTopicstr(MailInfo info)
    {
        string Topicname = string.Empty;

        if (info.type == EnumMailType.receive)
        {
            Topicname = string.Format(BeanFactory.getLanguageContent(19804001), info.SName);
        }
        else if (info.type == EnumMailType.group)
        {
            Topicname = string.Format(BeanFactory.getLanguageContent(19804002), info.SName);
        }
        else if (info.type == EnumMailType.system)
        {
            // System mail reuses the receive format string, filled with a fixed language entry
            // instead of a sender name.
            Topicname = string.Format(BeanFactory.getLanguageContent(19804001), BeanFactory.getLanguageContent(20166));
        }
        else
        {
            // Any other type shows the recipient name, falling back to a fixed language entry when
            // it is null or empty.
            Topicname = string.Format(BeanFactory.getLanguageContent(20164), !string.IsNullOrEmpty(info.CName) ? info.CName : BeanFactory.getLanguageContent(20167));
        }

        return Topicname;
    }
}

public class MailMainModel
{
    public EnumMailType _type;

    public MailMainModel()
    {
        _type = EnumMailType.receive;
    }
}

/// <summary>
/// Forwards Unity's begin and end drag events to optional delegates; an unset delegate makes the
/// event a no-op.
/// </summary>
public class OnDragHnadleComp : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public UnityEngine.Events.UnityAction begionDragHandle;
    public UnityEngine.Events.UnityAction endDragHandle;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (begionDragHandle != null)
        {
            begionDragHandle();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (endDragHandle != null)
        {
            endDragHandle();
        }
    }
}
