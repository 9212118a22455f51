/*
 * Drives one skill-type filter cell. DoStart binds the ui_ fields from the given object and hooks
 * up its button. updateData shows the type's icon and skill count. A click passes the cell to
 * onSelectHandle, and IsCheck toggles the selection highlight.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 技能类型筛选格: 类型名, 该类型技能数, 选中状态
/// </summary>
public class SkillCategoryCell : ComponentEx
{
    public Image ui_categoryImage;
    public Text ui_skillCountText;
    public Image ui_selectImage;
    public Button ui_categoryButton;

    public int type;
    public UnityAction<SkillCategoryCell> onSelectHandle;
    bool isCheck;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        go.SetActive(true);
        // getOrAddComponent gives the cell a button even when the object has none, replacing
        // whatever AutoSetGoProperty assigned.
        ui_categoryButton = go.getOrAddComponent<Button>();
        // Each DoStart call adds another listener, so calling it twice fires onSelectHandle twice
        // per click.
        ui_categoryButton.onClick.AddListener(onClick);
    }

    public void updateData(int type, int skillCount)
    {
        this.type = type;
        if (ui_categoryImage != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_categoryImage, ToolsEx.getSkillCategoryImageName(type));
        }
        if (ui_skillCountText != null)
        {
            ui_skillCountText.text = skillCount.ToString();
        }
    }

    public bool IsCheck
    {
        get { return isCheck; }
        set
        {
            isCheck = value;
            if (ui_selectImage != null)
            {
                // Setting IsCheck only changes the display and does not call onSelectHandle.
                ui_selectImage.gameObject.SetActive(value);
            }
        }
    }

    public void destorySelf()
    {
        Object.Destroy(gameObject);
    }

    void onClick()
    {
        if (onSelectHandle != null)
        {
            onSelectHandle(this);
        }
    }
}
