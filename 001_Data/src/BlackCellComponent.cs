/*
 * Shows one blacklisted user as a row and lets the player remove that user. DoStart fills the name
 * and union texts from the given data, and the remove button asks PowerDetailCtr to drop that user
 * id from the blacklist.
 */
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 黑名单item
/// </summary>
public class BlackCellComponent : ComponentEx
{
    public Button ui_RemoveBtn;
    public Text ui_UserName;
    public Text ui_UserUnion;
    private UserSimpleData _data;

    public void DoStart(GameObject go, UserSimpleData data)
    {
        this.AutoSetGoProperty(this, go);
        _data = data;
        ui_RemoveBtn.onClick.AddListener(removeClick);
        ui_UserName.text = _data.userName;
        // A null or empty union name shows a language-table text instead of a blank.
        if (_data.userUnion.isNullOrEmpty())
        {
            ui_UserUnion.text = BeanFactory.getLanguageContent(10024);
        }
        else
        {
            ui_UserUnion.text = _data.userUnion;
        }
    }

    private void removeClick()
    {
        SingletonEx<PowerDetailCtr>.Singleton.reqBlackList(_data.userId, DataHandleType.remove);
    }
}
