/*
 * Shows a dialog whose text is a language entry chosen by the window parameter. On confirm it
 * hands off to CommentService and then closes; the other button only closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好评有礼
/// </summary>
public class CommentWindow : BaseWindow
{
    private Text TxtContent;
    private Button BtnYes;
    private Button BtnNo;

    public CommentWindow(string name, string prefabPath) : base(name)
    {
    }

    protected override void onShow()
    {
        base.onShow();

        // mWinParam must be an integer id in string form; a param of 5226 selects that entry and
        // fills its first placeholder with the character level.
        int id = int.Parse(mWinParam.ToString());
        string content = BeanFactory.getLanguageContent(id);
        if (id == 5226)
        {
            content = string.Format(content, SingletonTemplate<CharacterService>.Singleton.Level);
        }
        TxtContent.text = content;
        // Listeners are cleared before adding, so reopening the window does not stack duplicate
        // handlers.
        BtnYes.onClick.RemoveAllListeners();
        BtnYes.onClick.AddListener(onYes);
        BtnNo.onClick.RemoveAllListeners();
        BtnNo.onClick.AddListener(onNo);
    }

    private void onYes()
    {
        SingletonTemplate<CommentService>.Singleton.onCommentShare();
        onClose();
    }

    private void onNo()
    {
        onClose();
    }

    protected override void cacheComponents()
    {
        base.cacheComponents();
        TxtContent = getChild("PanelContent/Content/TextContent").GetComponent<Text>();
        BtnYes = getChild("PanelContent/Content/ButtonYes").GetComponent<Button>();
        BtnNo = getChild("PanelContent/Content/ButtonNo").GetComponent<Button>();
    }

    protected override void clearComponents()
    {
        base.clearComponents();
        TxtContent = null;
        BtnYes = null;
        BtnNo = null;
    }
    public override void onClose()
    {
        base.onClose();
    }
}
