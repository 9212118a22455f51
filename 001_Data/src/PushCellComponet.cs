/*
 * Binds one push-notification row to a NotifyModel. The label is the title of the notify bean for
 * its t_id, and the toggle starts on when isOpen is 1. Each flip recolors the label and sends a
 * one-item ReqSetPushNotif through SettingCtr. updateStatus applies items passed down from
 * SettingView.updatePushNotify.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class PushCellComponet : ComponentEx
{
    public Toggle ui_PushTog;
    public Text ui_PushTogTxt;

    private NotifyModel _data;

    public void DoStart(GameObject go, NotifyModel data)
    {
        AutoSetGoProperty(this, go);

        _data = data;
        ui_PushTogTxt.text = BeanFactory.getNotifyBean(_data.t_id).t_title_desc;
        ui_PushTog.isOn = data.isOpen==1;
        ui_PushTog.onValueChanged.AddListener(valueChanged);

        ToolsEx.setTogTextColor(ui_PushTogTxt, ui_PushTog.isOn);
    }

    private void valueChanged(bool ison)
    {
        Debug.LogError(_data + "-----" + ison);

        ToolsEx.setTogTextColor(ui_PushTogTxt, ui_PushTog.isOn);


        Message.PushNotifItem item = new Message.PushNotifItem();
        item.cId = _data.cId;
        item.isOpen = ison ? 1 : 0;
        List<Message.PushNotifItem> list = new List<Message.PushNotifItem>();
        list.Add(item);

        SingletonEx<SettingCtr>.Singleton.reqSetPushNotif(list);
    }

    //玩家推送信息更新
    public void updateStatus(Message.PushNotifItem item)
    {
        // Changing isOn fires onValueChanged, so a status that differs from the toggle also runs
        // valueChanged and sends a request.
        ui_PushTog.isOn = item.isOpen==1;
    }
}
