/*
 * Renders one planet row in the star content list and opens its detail on click. origin_Start
 * picks a PlanetInfo from the start arguments, and initData binds the button and calls
 * displayView. displayView looks up the chronicle bean by cId, fills the name and target text, and
 * then shows either a progress bar or a list of union names. After either branch, the completion
 * tag is set by comparing the planet's rate with the bean's targetValue.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Data.Beans;
using Data.Containers;
using Message;

public class StarCellComp : ComponentEx {

    public Button ui_StarInfoBg;
    public Text ui_taskName;
    public Text ui_taskTarget;
    public Text ui_finishUnion;
    public Text ui_finishTitle;
    public Text ui_curProgress;
    public Text ui_taskStatus;
    public Slider ui_ProgressSlider;

    private PlanetInfo curPlantInfo;
    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go);
        AutoSetGoProperty(this, go, param);
    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0 && data[0] is PlanetInfo)
        {
            PlanetInfo info = data[0] as PlanetInfo;
            initData(info);
        }
    }

    public void initData(PlanetInfo plantInfo)
    {
        // Listeners are cleared before adding, so repeated initData calls keep one click handler.
        // The button is bound even when plantInfo is null.
        ui_StarInfoBg.onClick.RemoveAllListeners();
        ui_StarInfoBg.onClick.AddListener(onClickBtn);
        if (plantInfo != null)
        {
            displayView(plantInfo);
        }
    }

    public void displayView(PlanetInfo info)
    {
        curPlantInfo = info;
        t_chronicleBean curBean = BeanFactory.getChronicleBean(info.baseInfo.cId);
        //任务的名称和目标
        displayDes(curBean);
        //显示进度条情况
        displayProgress(curBean);
    }

    private void displayDes(t_chronicleBean bean)
    {
        ui_taskName.text = bean.name;
        string target = bean.target_display;
        // target_display is split by '+', and the parts fill the placeholders of
        // objectiveDescription. Example: "3+5" with "Reach {0} of {1}" gives "Reach 3 of 5".
        string[] curTargetList = target.split('+');
        if (curTargetList != null && curTargetList.Length > 0)
        {
            ui_taskTarget.text = BeanFactory.getLanguageContent(10226) + ": " + string.Format(bean.objectiveDescription, curTargetList);
        }
        else
        {
            ui_taskTarget.text = BeanFactory.getLanguageContent(10226) + ": " + bean.objectiveDescription;
        }
    }
    private void displayProgress(t_chronicleBean bean)
    {
        if (curPlantInfo.baseInfo.isProgressBar)
        {
            ui_curProgress.gameObject.SetActive(true);
            ui_ProgressSlider.gameObject.SetActive(true);
            ui_finishUnion.gameObject.SetActive(false);
            ui_finishTitle.gameObject.SetActive(false);
            float rate = 0;
            // For type 2, rate and targetValue are both divided by 100. Example: rate 250 shows
            // 2.5%, and with targetValue 500 (totalLv 5) the slider is 0.5.
            if (bean.type == 2)
            {
                rate = curPlantInfo.baseInfo.rate / 100f;
                int totalLv = bean.targetValue / 100;
                ui_curProgress.text = BeanFactory.getLanguageContent(10312) + ": " + rate + "%";
                ui_ProgressSlider.value = rate / totalLv;
            }
            else
            {
                // Other types show raw progress. Example: rate 30 against target 120 displays
                // 30/120 and sets the slider to 0.25.
                rate = (float)(curPlantInfo.baseInfo.rate) / bean.targetValue;
                ui_curProgress.text = BeanFactory.getLanguageContent(10312) + ": " + curPlantInfo.baseInfo.rate + "/" + bean.targetValue;
                ui_ProgressSlider.value = rate;
            }
        }
        else
        {
            ui_curProgress.gameObject.SetActive(false);
            ui_ProgressSlider.gameObject.SetActive(false);
            ui_finishUnion.gameObject.SetActive(true);
            ui_finishTitle.gameObject.SetActive(true);
            ui_finishTitle.text = BeanFactory.getLanguageContent(10326);

            // With no union list, a fixed text is shown and the status tag hidden, though the
            // check below can show the tag again.
            if (curPlantInfo.baseInfo.targetAndUnionList == null || curPlantInfo.baseInfo.targetAndUnionList.list.Count <= 0)
            {
                ui_taskStatus.gameObject.SetActive(false);
                ui_finishUnion.text = BeanFactory.getLanguageContent(10316);
            }
            else
            {
                ui_finishUnion.text = string.Empty;
                for (int i = 0; i < curPlantInfo.baseInfo.targetAndUnionList.list.Count; i++)
                {
                    // Each union goes on its own line. A union flagged isBreakUp shows a fixed
                    // language text instead of its name.
                    ui_finishUnion.text += curPlantInfo.baseInfo.targetAndUnionList.list[i].isBreakUp == false ? curPlantInfo.baseInfo.targetAndUnionList.list[i].unionName : BeanFactory.getLanguageContent(19801218);
                    if (i != curPlantInfo.baseInfo.targetAndUnionList.list.Count - 1)
                    {
                        ui_finishUnion.text += "\n";
                    }
                }
            }

        }

        // This check runs after both branches, so the completion tag appears whenever rate reaches
        // targetValue, even when the union list was empty.
        if (curPlantInfo.baseInfo.rate >= bean.targetValue)
        {
            ui_taskStatus.gameObject.SetActive(true);
            ui_taskStatus.text = BeanFactory.getLanguageContent(10315);
        }
        else
        {
            ui_taskStatus.gameObject.SetActive(false);
        }
    }

    //显示详情
    private void onClickBtn()
    {
        // Sends the stored PlanetInfo to the controller, which opens the view's detail panel in
        // its planet layout.
        SingletonEx<ChronicleCtr>.Singleton.onClickChronicleInfo(curPlantInfo);
    }
}
