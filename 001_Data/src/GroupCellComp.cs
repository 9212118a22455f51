/*
 * Fills one group cell in the server-group list and routes its click through LoginServerListCtr to
 * the view's onGroupClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupCellComp : ComponentEx
{
    public Image ui_CellSelectBg;
    public Text ui_GroupName;

    private Button thisBtn;
    private ServerGroupListEntry _data;

    public void DoStart(GameObject go, ServerGroupListEntry data)
    {
        this.AutoSetGoProperty(this, go);
        _data = data;
        thisBtn = go.getComponent<Button>();
        if(thisBtn != null)
        {
            thisBtn.onClick.AddListener(onClicked);
        }
        // Name must hold an integer language id, because int.Parse throws on anything else.
        ui_GroupName.text = BeanFactory.getLanguageContent(int.Parse(data.Name));
        ui_CellSelectBg.gameObject.SetActive(true);
    }

    private void onClicked()
    {
        SingletonEx<LoginServerListCtr>.Singleton.onGroupClicked(_data);
    }
}
