/*
 * Controller for the settings screen. It lazily owns a SettingModel, builds the language choices
 * from a language table entry, and sends the language and push-notification requests through
 * sendMessage. SettingView stores itself in view when loaded, and calls that forward to the view
 * do nothing until view and its RootObject exist.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Data.Beans;
using Data.Containers;

public class SettingCtr : Controller<SettingCtr>
{
    public SettingView view;

    private SettingModel _model;

    public SettingModel Model
    {
        get
        {
            // First access builds the model, whose constructor reads and may write the stored tag
            // setting.
            if (_model == null)
            {
                _model = new SettingModel();
            }

            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public Dictionary<string, string> getLanguageTypeData()
    {
        Dictionary<string, string> dicTemp = new Dictionary<string, string>();

        t_languageBean languageBean = null;
        // Reads the entry with key 9. Each of its properties whose name lacks t_id becomes an
        // entry keyed by the property name with its text as value, and properties with empty text
        // are left out.
        GameDataManager.Instance.t_languageContainer.getMap().TryGetValue(9, out languageBean);
        if (languageBean != null)
        {
            PropertyInfo[] propertyInfos = languageBean.GetType().GetProperties();
            foreach (PropertyInfo p in propertyInfos)
            {
                if (p.Name.Contains("t_id") == true)
                {
                    continue;
                }

                string content = p.GetValue(languageBean, null).ToString();
                if (string.IsNullOrEmpty(content) == false)
                {
                    dicTemp.Add(p.Name, content);
                }
            }
            
        }
        return dicTemp;
    }

    public void chooseLanguageType(string lanType)
    {
        if (view != null && view.RootObject != null)
        {
            view.chooseLanguageType(lanType);
        }
    }

    public void NoticeLangugaeTypeToServer()
    {
        Message.ReqChangeLanguuageType req = new Message.ReqChangeLanguuageType();
        // Reads Main.CurLanguage at send time, so this must be called after the new language is
        // assigned.
        req.type = SingletonBehaviour<Main>.Singleton.CurLanguage;
        sendMessage(req);
        return;
    }

    public void reqSetPushNotif(List<Message.PushNotifItem> pushNotifList)
    {
        Message.ReqSetPushNotif req = new Message.ReqSetPushNotif();
        // The request list is cleared before copying, so the request carries only the given items.
        req.pushNotifList.Clear();
        req.pushNotifList.AddRange(pushNotifList);
        sendMessage(req);
        return;
    }

    public void updatePushNotify(List<Message.PushNotifItem> pushNotifList)
    {
        if (view != null && view.RootObject != null)
        {
            view.updatePushNotify(pushNotifList);
        }
    }
}
