/*
 * Carries and renders one entry in the chronicle title list. ChronicleTitleData is the payload
 * handed to each list cell; origin_Start picks it out of the start arguments, and initData copies
 * its type, index and star id and fills both texts. Selection is not stored in the entry:
 * setSelectIdx compares this entry's index with the controller model's curChronicleIdx to choose
 * the sprite and text colours. A click goes through ChronicleCtr.selectCurChronicle, which updates
 * that shared index.
 */
using Data.Beans;
using Data.Containers;
using UnityEngine;
using UnityEngine.UI;

//编年史的标题标签
public class ChronicleTitleData
{
    public ChronicleType chronicleType;
    public string titleStr;
    public int curIdx = 0;
    public int starId = 0;
    public int selectIdx = 0;

    public string titleStr1 = string.Empty;

    /// <summary>
    /// titleStr1 defaults to empty. In ChronicleView only the galaxy entry passes a second text, so
    /// star entries show an empty second line.
    /// </summary>
    public ChronicleTitleData(int selectIdx, ChronicleType chronicleType, string titleStr, int curIdx, int starId, string titleStr1 = "")
    {
        this.chronicleType = chronicleType;
        this.titleStr = titleStr;
        this.curIdx = curIdx;
        this.starId = starId;
        this.titleStr1 = titleStr1;
        this.chronicleType = chronicleType;
        this.selectIdx = selectIdx;
    }
}

public class ChronicleTitleComp : ComponentEx
{
    public Text ui_ChronicleTitleText;
    public Text ui_ChronicleTitleText1;

    private ChronicleType curType;
    private GameObject curGo;
    private int curChronicleIdx = 0;
    private int curStarId = 0;

    private int selectIdx = 0;

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go);
        AutoSetGoProperty(this, go, param);
        curGo = go;
        // Existing listeners are removed first, so calling DoStart again on the same object does
        // not stack click handlers.
        curGo.GetComponent<Button>().onClick.RemoveAllListeners();
        curGo.GetComponent<Button>().onClick.AddListener(selectChronicle);
    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0 && data[0] is ChronicleTitleData)
        {
            ChronicleTitleData info = data[0] as ChronicleTitleData;
            initData(info);
        }
    }

    public void initData(ChronicleTitleData data)
    {
        curType = data.chronicleType;
        curChronicleIdx = data.curIdx;
        ui_ChronicleTitleText.text = data.titleStr;
        ui_ChronicleTitleText1.text = data.titleStr1;
        curStarId = data.starId;
        setSelectIdx();
    }

    public void setSelectIdx()
    {
        // Example: with the model index at 0, the galaxy entry (curIdx 0) shows as selected and
        // star entries (curIdx 1 and up) as unselected.
        refreshChronicleSelectStatus(curChronicleIdx == SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx);
    }

    //选择当前的编年史的章节
    private void selectChronicle()
    {
        SingletonEx<ChronicleCtr>.Singleton.selectCurChronicle(curChronicleIdx, curType, curStarId);
    }

    //刷新选中状态
    private void refreshChronicleSelectStatus(bool isSelect)
    {
        string spriteNormal = string.Empty;

        // Galaxy and star entries use different sprite pairs. A selected galaxy entry turns its
        // first text yellow and its second white; a selected star entry turns both texts white.
        // Unselected entries of either type use blue for both texts.
        if (curType == ChronicleType.GalaxyType)
        {
            if (isSelect)
            {
                spriteNormal = "xingji_biaotiliang";
                ui_ChronicleTitleText.color = ColorEx.yellowNormal;
                ui_ChronicleTitleText1.color = Color.white;
            }
            else
            {
                spriteNormal = "xingji_biaotian";
                ui_ChronicleTitleText.color = ColorEx.blueNormal;
                ui_ChronicleTitleText1.color = ColorEx.blueNormal;
            }
        }
        else
        {
            if (isSelect)
            {
                spriteNormal = "xingji_xiaobiaotiliang";
                ui_ChronicleTitleText.color = Color.white;
                ui_ChronicleTitleText1.color = Color.white;
            }
            else
            {
                spriteNormal = "xingji_xiaobiaotian";
                ui_ChronicleTitleText.color = ColorEx.blueNormal;
                ui_ChronicleTitleText1.color = ColorEx.blueNormal;
            }
        }

        // The sprite goes onto the Image of the object passed to DoStart, so DoStart must run
        // before the first initData.
        SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), spriteNormal);
    }
}
