/*
 * Shows a resource output entry with an icon, a label that can turn into a recovery countdown, and
 * a side image for occupied, friend or enemy state. DoStart stores the icon id and label text
 * before binding fields, and origin_Start later reads both of them. updataTime starts a one-second
 * timer that rewrites the label as the base text plus the remaining time.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ResOutputComp : ComponentEx
{
    public Image ui_typeIcon;
    public Text ui_typeText;
    /// <summary>
    /// Base label text, kept so each countdown tick can prefix it.
    /// </summary>
    private string typeText;
    private long remainTime;
    /// <summary>
    /// Handle of the recovery timer; updataTime stops it before starting a new one.
    /// </summary>
    public long recoverTimeId;

    public Image ui_occupyImage;
    public Image ui_unionRelationImage;
    public string iconName;

    public void DoStart(GameObject go, string iconName, string resText)
    {
        this.iconName = iconName;
        this.typeText = resText;
        this.AutoSetGoProperty(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        setLeftImage(EnumRightImageName.invalid);
        this.ui_unionRelationImage.gameObject.SetActive(false);

        // iconName is converted to a 16-bit integer id. A non-numeric value throws
        // FormatException, and a value outside the Int16 range throws OverflowException.
        var cfg = BeanFactory.getIconNameBeanById(Convert.ToInt16(this.iconName));
        Res.Singleton.SetImageSprite(ui_typeIcon, cfg.pic);
        ui_typeText.text = typeText;
    }

    /// <summary>
    /// 设置左边的图片类型
    /// </summary>
    /// <param name="type"></param>
    public void setLeftImage(EnumRightImageName type)
    {
        // invalid, and any value not listed below, hides the image with no sprite set.
        bool isVisible = false;
        string resname = null;
        switch (type)
        {
            case EnumRightImageName.invalid:
                isVisible = false;
                break;
            case EnumRightImageName.occupied:
                isVisible = true;
                resname = "chuzheng_icon_lunxian";
                break;
            case EnumRightImageName.friend:
                isVisible = true;
                resname = "chuzheng_icon_youhao";
                break;
            case EnumRightImageName.enemy:
                isVisible = true;
                resname = "chuzheng_icon_didui";
                break;
        }
        ui_occupyImage.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            Res.Singleton.SetImageSprite(ui_occupyImage, resname);
        }

    }


    public void updataTime(long endTime)
    {
        // Stopping first means a repeated call does not leave two timers running. An endTime of 0
        // or less only stops the timer.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.recoverTimeId);
        if (endTime > 0)
        {
            this.remainTime = ToolsEx.getRemainTime(endTime);
            // remainTime is also passed, cast to int, as the timer's third argument.
            this.recoverTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1.0f, this.updateRecoverTime, (int)this.remainTime);
        }
    }

    void updateRecoverTime()
    {
        this.remainTime--;
        if (ui_typeText != null)
        {

            // For example, 65 seconds left shows the base text, a colon and the countdown form of
            // 65. Once the value goes negative, the label shows 00:00:00.
            if (remainTime >= 0)
            {
                this.ui_typeText.text = typeText + ": <color=#8DD0FF>" + ((int)remainTime).CoverttoCountdown() + "</color>";
            }
            else
            {
                this.ui_typeText.text = typeText + ": <color=#8DD0FF>00:00:00</color>";
            }

        }
        else
        {
            // With the label gone, the timer is stopped instead of ticking on.
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.recoverTimeId);
        }

    }
}
