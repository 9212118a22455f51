/*
 * Click listeners go onto the object's Button, which is added when absent; graying tints Image or
 * Text colors to mid gray and back to white.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 窗口物体的点击监听和置灰
/// </summary>
public static class WindowEventExtension
{
    private static readonly Color Gray = new Color(0.5f, 0.5f, 0.5f, 1f);

    public static void addListener(this GameObject go, WinEventType type, UnityAction action, bool playSound = false)
    {
        button(go).onClick.AddListener(action);
    }

    public static void removeListener(this GameObject go, WinEventType type, UnityAction action)
    {
        button(go).onClick.RemoveListener(action);
    }

    /// <summary>
    /// 置灰只是显示: 置灰的按钮仍可点, 由点击处理判断条件并提示
    /// </summary>
    public static void setToGray(this GameObject go, bool isGray)
    {
        // Only the object's own Image changes; children keep their colors.
        Image img = go.GetComponent<Image>();
        if (img != null)
        {
            ImageGreyToggle(img, isGray);
        }
    }

    public static void setToGrayIncludeChilds(this GameObject go, bool isGray)
    {
        setToGrayIncludeChilds<Image>(go, isGray);
    }

    public static void setToGrayIncludeChilds<T>(this GameObject go, bool isGray) where T : Graphic
    {
        foreach (T graphic in go.GetComponentsInChildren<T>(true))
        {
            // Inactive children are included; clearing the gray sets every color to white, not to
            // the color it had before.
            graphic.color = isGray ? Gray : Color.white;
        }
    }

    public static void setTextToGrayIncludeChilds(this GameObject go, bool isGray)
    {
        setToGrayIncludeChilds<Text>(go, isGray);
    }

    public static void ImageGreyToggle(this Image img, bool isGray)
    {
        // Gray halves each color channel of the graphic, leaving alpha at 1.
        img.color = isGray ? Gray : Color.white;
    }

    private static Button button(GameObject go)
    {
        Button btn = go.GetComponent<Button>();
        if (btn == null)
        {
            btn = go.AddComponent<Button>();
        }
        return btn;
    }
}
