/*
 * Drives one title row in the announcement list. DoStart binds the text field, stores the notice
 * and the row object, and shows the title. It also points the row's Button at selectAnnounce,
 * which forwards the notice to AnnouncementCtr.refreshCurAnnounce. refreshAnnounceSelectStatus
 * restyles the row as selected or not by comparing notice indices.
 */
using Data.Beans;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AnnouncementTitleComp : ComponentEx
{
    public UnityEngine.UI.Text ui_AnnouncementText;
    private GameObject curGo;
    private NoticeJsonData _data;

    public AnnouncementTitleComp()
    {
    }

    public void DoStart(GameObject go, NoticeJsonData data)
    {
        base.AutoSetGoProperty<AnnouncementTitleComp>(this, go, new object[0]);
        this._data = data;
        this.curGo = go;
        this.ui_AnnouncementText.text = this._data.title;
        // Clearing listeners first leaves exactly one selectAnnounce handler, even if DoStart runs
        // again on the same row object.
        go.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityAction(this.selectAnnounce));
    }

    private void selectAnnounce()
    {
        SingletonEx<AnnouncementCtr>.Singleton.refreshCurAnnounce(this._data);
    }

    public void refreshAnnounceSelectStatus(NoticeJsonData curdata)
    {
        // Rows are matched by the notice's index field, not by object identity, so an equal-index
        // notice from a fresh download still selects this row.
        if (curdata.index == this._data.index)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.curGo.GetComponent<UnityEngine.UI.Image>(), "youjian_beijing2");
            this.ui_AnnouncementText.color = Color.white;
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.curGo.GetComponent<UnityEngine.UI.Image>(), "youjian_beijing1");
            this.ui_AnnouncementText.color = ColorEx.blueNormal;
        }
    }
}
