/*
 * Runs one redemption slider, ranging from 0 to the player's stock of that resource. Each move is
 * capped so that its amount plus curToNum, the amount the other sliders use, stays within limitN.
 * BuildingInterfaceCtr.refreshShuhui is then called with this resource type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;

public class ShuhuiResComp : ComponentEx {

    public Slider ui_Slider;

    public Image ui_ResIcon;

    public Text ui_ResNumText;


    public EnumResourceType curType;

    /// <summary>
    /// Amount chosen on the other sliders; set through refreshResTo.
    /// </summary>
    public int curToNum;

    int limitN;

    public int curResNum;

    public int curResTotal;

    public void DoStart(GameObject go, EnumResourceType type, int curTotal, int limitNuM) {
        AutoSetGoProperty(this, go);

        curType = type;
        curToNum = curTotal;
        limitN = limitNuM;

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIcon, ToolsEx.getResImageName(type));
        curResTotal = ToolsEx.getResNum(type);
        ui_Slider.value = 0;
        curResNum = (int)ui_Slider.value;
        ui_Slider.maxValue = curResTotal;
        ui_Slider.onValueChanged.RemoveAllListeners();
        ui_Slider.onValueChanged.AddListener(valueChangeHandle);
        ui_ResNumText.text = "<color=white>" + (int)ui_Slider.value + "</color>/" + (int)ui_Slider.maxValue;
    }

    public void refreshResTo(int num) {
        curToNum = num;
    }

    void valueChangeHandle(float changeValue) {

        float cha = ui_Slider.value;

        // Example: with limitN 1000 and curToNum 700, dragging to 500 is reset to 300 with a
        // notice. Setting the value fires this handler again with 300, which then takes the first
        // branch.
        if (cha + curToNum <= limitN) {
            curResNum = (int)ui_Slider.value;
            //显示数字
            ui_ResNumText.text = "<color=white>" + (int)ui_Slider.value + "</color>/" + (int)ui_Slider.maxValue;
            //刷新插值
            SingletonEx<BuildingInterfaceCtr>.Singleton.refreshShuhui(curType);
        }
        else {
            ui_Slider.value = limitN - curToNum;
            curResNum = (int)ui_Slider.value;
            ui_ResNumText.text = "<color=white>" + (int)ui_Slider.value + "</color>/" + (int)ui_Slider.maxValue;
            SingletonEx<BuildingInterfaceCtr>.Singleton.refreshShuhui(curType);

            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10334), 2.0f, true);
        }



    }



}
