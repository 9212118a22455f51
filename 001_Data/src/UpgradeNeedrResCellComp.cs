/*
 * Draws one resource-cost cell: an icon, a name, a need/have text and a fill bar. updateData reads
 * the player's current amount from DataMgr, and panduanRes formats the pair and sets isEnough.
 * updateCurData then splits that string to choose the text color and bar fill, and picks sprites
 * by resource type. The three-argument DoStart takes a preformatted string instead and leaves
 * isEnough untouched; the one-argument DoStart only binds fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeNeedrResCellComp : ComponentEx
{
    public Image ui_ResIcon;
    public Slider ui_ziyuanSlider;
    public Image ui_ziyuanbili;
    public Image ui_ziyuanSliderBg;
    public Text ui_ResNum;
    public Text ui_ResName;
    public bool isEnough;

    public void DoStart(GameObject go, resType resourceType, string numRate)
    {
        AutoSetGoProperty(this, go);
        updateCurData(resourceType, numRate);
    }

    private void updateCurData(resType resourceType, string numRate)
    {
        string resTypeName = string.Empty;
        string imageSlideBg = string.Empty;
        string imageSlideBg_percent = string.Empty;
        string curResIamge = ToolsEx.getResImageName(resourceType);
        int propId = 0;
        // Unlisted types keep empty names and sprite names and propId 0; energy reuses the water
        // bar sprites.
        switch (resourceType)
        {
            case resType.titanium:
                resTypeName = "钛钢";
                imageSlideBg = "tongyong_ziyuan02";
                imageSlideBg_percent = "tongyong_ziyuan022";
                propId = 1;
                break;
            case resType.crystal:
                resTypeName = "水晶";
                imageSlideBg = "tongyong_ziyuan01";
                imageSlideBg_percent = "tongyong_ziyuan011";
                propId = 2;
                break;
            case resType.H2:
                resTypeName = "液态氢";
                imageSlideBg = "tongyong_ziyuan03";
                imageSlideBg_percent = "tongyong_ziyuan033";
                propId = 3;
                break;
            case resType.water:
                resTypeName = "水";
                imageSlideBg = "tongyong_ziyuan04";
                imageSlideBg_percent = "tongyong_ziyuan044";
                propId = 4;
                break;
            case resType.energy:
                resTypeName = "政令";
                imageSlideBg = "tongyong_ziyuan04";
                imageSlideBg_percent = "tongyong_ziyuan044";
                propId = 24;
                break;
            default:
                break;
        }
        string[] arr = numRate.Split('/');
        // "---" marks a resource that is not needed, shown with a full bar.
        if (arr[0].Equals("---"))
        {
            ui_ResNum.text = "<color=white>" + arr[0] + "</color> /" + arr[1];
            ui_ziyuanSlider.value = 1;
        }
        else if (System.Convert.ToDouble(arr[0]) <= System.Convert.ToDouble(arr[1]))
        {
            ui_ResNum.text = "<color=white>" + arr[0] + "</color> /" + arr[1];
            ui_ziyuanSlider.value = 1;
        }
        else
        {
            // A shortfall uses the other color tag and fills the bar by have/need: need 500 and
            // have 200 give 0.4.
            ui_ResNum.text = "<color=#FF0707>" + arr[0] + "</color> /" + arr[1];
            ui_ziyuanSlider.value = (float)(System.Convert.ToDouble(arr[1]) / System.Convert.ToDouble(arr[0]));
        }
        ui_ResName.text = resTypeName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ziyuanSliderBg, imageSlideBg);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ziyuanbili, imageSlideBg_percent);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIcon, curResIamge);
        var propBean = BeanFactory.getPropBean(propId);
        // The icon gets a click tip from the purpose of the prop bean found by the propId chosen
        // above.
        ui_ResIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean.purpose);
    }


    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
    }


    /// <summary>
    /// updateData
    /// </summary>
    /// <param name="resourceType">类型</param>
    /// <param name="needNum">需求数量</param>
    public void updateData(resType resourceType, int needNum)
    {
        int curNum = SingletonEx<DataMgr>.Singleton.getRes(resourceType);//玩家当前拥有数量
        // Example: need 500 and have 200 give "500/200" and set isEnough to false.
        string numRate = panduanRes(needNum, curNum);
        updateCurData(resourceType, numRate);
    }

    /// <summary>
    /// 判断资源数量
    /// </summary>
    /// <param name="needNum">需要消耗的资源</param>
    /// <param name="curNum">玩家拥有的资源</param>
    /// <returns></returns>
    private string panduanRes(int needNum, int curNum)
    {
        string properString = string.Empty;
        // isEnough is reset to true on each call and cleared only when need exceeds what the
        // player has, so a need of 0 always counts as enough.
        isEnough = true;
        if (needNum == 0)
        {
            //不需要的资源
            properString = "---/" + curNum;

        }
        else if (needNum > curNum)
        {
            //资源不充足
            properString = needNum.ToString() + "/" + curNum;
            isEnough = false;
        }
        else
        {
            //充足
            properString = needNum.ToString() + "/" + curNum;
        }

        return properString;
    }
}
