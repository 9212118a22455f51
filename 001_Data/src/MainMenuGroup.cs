/*
 * Builds a grid of main-menu buttons from a list of menu ids and keeps them in a map keyed by menu
 * type. Init creates the items, lays them out and sizes the view. Each item shows its name from
 * the menu bean and a tip marker. ShowMenuTip sets one marker and then recomputes the group's
 * overall marker from every item.
 */
using System.Collections.Generic;
using Data.Beans;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 主界面"更多功能"菜单: 按菜单号排成网格的按钮, 各按钮可显示提示点
/// </summary>
public class MainMenuGroup : ComponentEx
{
    public Image TipImage;
    public Map<MainMenuEnum, MainMenuItem> items = new Map<MainMenuEnum, MainMenuItem>();
    public Vector2 viewSize;
    public Vector2 cellSize = new Vector2(120, 120);

    /// <summary>
    /// 每行 columns 个, 最多 rows 行, 菜单号来自 ids
    /// </summary>
    public void Init(int columns, int rows, List<int> ids)
    {
        items.clear();
        // Ids beyond columns * rows are dropped. A repeated id replaces the earlier entry in
        // items, but both buttons stay in the hierarchy.
        int count = Mathf.Min(ids.Count, columns * rows);
        for (int i = 0; i < count; i++)
        {
            MainMenuEnum type = (MainMenuEnum)ids[i];
            GameObject go = new GameObject("Menu" + type);
            go.transform.SetParent(gameObject.transform, false);
            // Items fill rows left to right, and each row sits one cell lower; with 3 columns,
            // index 4 lands at (120, -120).
            go.transform.localPosition = new Vector3((i % columns) * cellSize.x, -(i / columns) * cellSize.y, 0);
            MainMenuItem item = new MainMenuItem();
            item.DoStart(go, type);
            items.add(type, item);
        }
        // Rows are rounded up: 7 items in 3 columns use 3 rows, giving a 360 by 360 view, while 2
        // items give 240 by 120.
        int usedRows = (count + columns - 1) / columns;
        viewSize = new Vector2(Mathf.Min(count, columns) * cellSize.x, usedRows * cellSize.y);
        refreshAllMenuTxt();
    }

    public void refreshAllMenuTxt()
    {
        foreach (MainMenuItem item in items.Container.Values)
        {
            item.refreshText();
        }
    }

    /// <summary>
    /// 显示菜单项的提示点; 任一项有提示时总提示点也显示
    /// </summary>
    public void ShowMenuTip(MainMenuEnum type, bool isShow)
    {
        MainMenuItem item = items.get(type);
        if (item != null)
        {
            item.showTip(isShow);
        }
        if (TipImage != null)
        {
            // The group marker reflects every item, so hiding one tip keeps it lit while any other
            // item still shows one.
            bool any = false;
            foreach (MainMenuItem each in items.Container.Values)
            {
                any |= each.isTipShowing;
            }
            TipImage.gameObject.SetActive(any);
        }
    }
}

/// <summary>
/// 主菜单的一个按钮
/// </summary>
public class MainMenuItem : ComponentEx
{
    public MainMenuEnum type;
    public Button button;
    public Text ui_nameText;
    public Image ui_tipImage;
    public bool isTipShowing;

    public override void DoStart(GameObject go, params object[] param)
    {
        // param[0] must be the menu type; the name text and a hidden tip image are created as
        // children before base.DoStart runs.
        type = (MainMenuEnum)param[0];
        button = go.getOrAddComponent<Button>();
        GameObject textGo = new GameObject("Text");
        textGo.transform.SetParent(go.transform, false);
        ui_nameText = textGo.AddComponent<Text>();
        GameObject tipGo = new GameObject("Tip");
        tipGo.transform.SetParent(go.transform, false);
        ui_tipImage = tipGo.AddComponent<Image>();
        tipGo.SetActive(false);
        base.DoStart(go, param);
    }

    public void refreshText()
    {
        t_mainmenuBean bean = BeanFactory.getMainMenuBean((int)type);
        // Falls back to the enum name when no menu bean exists for this id.
        ui_nameText.text = bean != null ? bean.name : type.ToString();
    }

    public void AddListener(UnityAction<MainMenuItem> handler)
    {
        // The handler receives the item itself, so one handler can serve every button and tell
        // them apart by type.
        button.onClick.AddListener(() => handler(this));
    }

    public void showTip(bool isShow)
    {
        isTipShowing = isShow;
        ui_tipImage.gameObject.SetActive(isShow);
    }
}
