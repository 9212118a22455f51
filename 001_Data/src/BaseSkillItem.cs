/*
 * A skill icon widget: DoStart binds fields from a GameObject and wires its Button click to
 * handleCall. updateData fills icon, quality, name and level from a SkillModel, and destroy drops
 * the callback before destroying the object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 技能图标: 图标, 品质, 名字, 等级; 点击交给 handleCall
/// </summary>
public class BaseSkillItem : ComponentEx
{
    public Image ui_skillIcon;
    public Image ui_qualityImage;
    public Text ui_skillNameText;
    public Text ui_skillLvText;

    public SkillModel skillModel;
    public UnityAction<BaseSkillItem> handleCall;
    Button button;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        // Replaces any icon bound by AutoSetGoProperty with the Image on the root object itself.
        ui_skillIcon = go.getOrAddComponent<Image>();
        button = go.getOrAddComponent<Button>();
        button.onClick.AddListener(onClick);
    }

    /// <summary>
    /// DoStart must run first, because button is only set there.
    /// </summary>
    public void setEnable(bool enable)
    {
        button.interactable = enable;
    }

    public void updateData(SkillModel model)
    {
        skillModel = model;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_skillIcon, model.skillPic);
        // Only the icon is required; quality, name and level are filled only when their fields are
        // bound and, for the two texts, only when skillConfig exists.
        if (ui_qualityImage != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_qualityImage, model.skillQualityPic);
        }
        if (ui_skillNameText != null && model.skillConfig != null)
        {
            ui_skillNameText.text = model.skillConfig.name;
        }
        if (ui_skillLvText != null && model.skillConfig != null)
        {
            ui_skillLvText.text = "Lv." + model.skillConfig.level;
        }
    }

    public void destroy()
    {
        handleCall = null;
        Object.Destroy(gameObject);
    }

    void onClick()
    {
        if (handleCall != null)
        {
            handleCall(this);
        }
    }
}
