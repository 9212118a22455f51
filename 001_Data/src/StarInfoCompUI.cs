/*
 * Fills a detail panel for one planet's chronicle entry and provides two helper components.
 * StarInfoComp.DoStart binds the widgets and the close button once. displayView then stores a
 * PlanetInfo and runs three passes, each looking up the same chronicle bean by cId: the title and
 * objective text, the finished or in-progress tip, and a progress area that depends on the bean's
 * type. For type 3, the progress area is rebuilt from the ui_YaosaiCell template, with one
 * YaoSaiCellComp per target entry. CommonInputTextComp is a separate text-entry popup that passes
 * the field's text to a caller-supplied callback when its middle button is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;
using Data.Beans;


public class StarInfoComp : ComponentEx
{
    /// <summary>
    /// DoStart reads these widget fields right after the AutoSetGoProperty call, so that call must
    /// have assigned them from the bound GameObject first.
    /// </summary>
    public Text ui_TitleInfoText;
    public Button ui_CloseBtn;
    public Text ui_UncompletText;
    public Transform ui_JinxingTip;
    public Text ui_JinxingTipText;
    public Slider ui_ProgressSlider;
    public Text ui_InfoText;
    public Text ui_JinduText;
    public Text ui_TaskInfoText;
    public Text ui_CompleteTime;
    public Text ui_IsCompleteText;
    public Text ui_ProgressText;

    //要塞
    public Transform ui_YaosaiCell;
    public Transform ui_YaosaiContent;
    public Transform ui_YaosaiScrollView;

    /// <summary>
    /// Set by displayView and read by all three display passes, so displayView must run before any
    /// of them.
    /// </summary>
    private PlanetInfo curInfo;


    public StarInfoComp()
    {
    }

    public void DoStart(GameObject go)
    {
        // Removing onClose before adding it means that calling DoStart again leaves exactly one
        // close handler, not a growing stack of them.
        AutoSetGoProperty(this, go);
        ui_InfoText.text = BeanFactory.getLanguageContent(10317);
        ui_IsCompleteText.text = BeanFactory.getLanguageContent(10315);
        ui_CloseBtn.onClick.RemoveListener(onClose);
        ui_CloseBtn.onClick.AddListener(onClose);
        
    }
    public void displayView(PlanetInfo plantInfo)
    {
        // Stored before the passes run, because each of them reads curInfo.baseInfo rather than
        // taking a parameter.
        curInfo = plantInfo;
        displayDes();
        displayFinish();
        displayContent();
    }

    private void displayDes()
    {
        t_chronicleBean cBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        ui_TitleInfoText.text = cBean.name;
        // The '+'-separated pieces become the format arguments, so with pieces "3" and "5", {0}
        // and {1} in objectiveDescription receive 3 and 5.
        string[] yaoStr = cBean.target_display.split('+');

        // If no pieces come back, objectiveDescription is shown unformatted after the same label.
        if (yaoStr != null && yaoStr.Length > 0)
        {
            ui_TaskInfoText.text = BeanFactory.getLanguageContent(10226) + ": " + string.Format(cBean.objectiveDescription, yaoStr);
        }
        else
        {
            ui_TaskInfoText.text = BeanFactory.getLanguageContent(10226) + ": " + cBean.objectiveDescription;
        }
        
    }

    private void displayFinish() { 
        //是否完成

        if (curInfo.baseInfo.isFinished)
        {
            // Exactly one of the in-progress tip and the completed label is visible at a time; the
            // branch always switches both.
            ui_JinxingTip.gameObject.SetActive(false);
            ui_IsCompleteText.gameObject.SetActive(true);
            this.ui_IsCompleteText.text = BeanFactory.getLanguageContent(10315);
        }
        else { 
            ui_JinxingTip.gameObject.SetActive(true);
            ui_IsCompleteText.gameObject.SetActive(false);
            t_chronicleBean cBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
            ui_JinxingTipText.text = "【" + cBean.name + "】" + BeanFactory.getLanguageContent(10321);
        }
    }

    /// <summary>
    /// Picks a layout from two facts, finished or not and bean type 1, 2 or 3, and in every branch
    /// it sets the slider, progress text, completion time and scroll view visibility itself. Any
    /// other type value leaves those widgets as the previous call left them.
    /// </summary>
    private void displayContent() {
        t_chronicleBean cBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        if (curInfo.baseInfo.isFinished)
        {  
            if (cBean.type == 1)
            {
                this.ui_ProgressSlider.gameObject.SetActive(false);
                ui_ProgressText.gameObject.SetActive(false);
                string jidu = BeanFactory.getLanguageContent(10326) + " ";
                // Appends one white-tagged name per target entry; an entry marked isBreakUp shows
                // language text 19801218 instead of its unionName.
                for (int i = 0; i < curInfo.baseInfo.targetAndUnionList.list.Count; i++)
                {
                    jidu = jidu + " <color=white>" + (curInfo.baseInfo.targetAndUnionList.list[i].isBreakUp == false ? curInfo.baseInfo.targetAndUnionList.list[i].unionName : BeanFactory.getLanguageContent(19801218)) + "</color>";
                }
                ui_JinduText.text = jidu;
                this.ui_CompleteTime.gameObject.SetActive(true);
                ui_CompleteTime.text = BeanFactory.getLanguageContent(10324) + (curInfo.baseInfo.finishTime.ToString()).coverttoDatetimeStr();
                ui_YaosaiScrollView.gameObject.SetActive(false);
            }
            else if (cBean.type == 2)
            {
                ui_JinduText.text = BeanFactory.getLanguageContent(10323);
                this.ui_ProgressSlider.gameObject.SetActive(true);
                ui_ProgressText.gameObject.SetActive(true);
                // The same rate feeds two places: the text shows rate / 100 followed by '%', and
                // the slider gets rate divided by 100 as a float.
                ui_ProgressText.text = curInfo.baseInfo.rate / 100 + "%";
                ui_ProgressSlider.value = (float)curInfo.baseInfo.rate / 100f;
                this.ui_CompleteTime.gameObject.SetActive(true);
                ui_CompleteTime.text = BeanFactory.getLanguageContent(10324) + (curInfo.baseInfo.finishTime.ToString()).coverttoDatetimeStr();
                ui_YaosaiScrollView.gameObject.SetActive(false);
            }
            else if (cBean.type == 3)
            {
                ui_JinduText.text = BeanFactory.getLanguageContent(10323);
                this.ui_ProgressSlider.gameObject.SetActive(true);
                ui_ProgressText.gameObject.SetActive(true);
                // Type 3 counts targets against cBean.targetValue, so a rate of 3 with a
                // targetValue of 5 shows "3/5" and a slider at 0.6.
                ui_ProgressText.text = curInfo.baseInfo.rate + "/" + cBean.targetValue;
                ui_ProgressSlider.value = (float)curInfo.baseInfo.rate / (float)cBean.targetValue;

                this.ui_CompleteTime.gameObject.SetActive(false);
                ui_YaosaiScrollView.gameObject.SetActive(true);

                // i++ and i-- cancel out, so i stays at 0. Each pass destroys the first child
                // immediately, which lowers childCount, and the loop ends once the content is
                // empty.
                for (int i = 0; i < this.ui_YaosaiContent.childCount; i++, i--)
                {
                    GameObject.DestroyImmediate(ui_YaosaiContent.GetChild(i).gameObject);
                }
                for (int i = 0; i < curInfo.baseInfo.targetAndUnionList.list.Count; i++)
                {
                    GameObject go1 = GameObject.Instantiate(ui_YaosaiCell.gameObject);
                    TargetAndUnion taui = curInfo.baseInfo.targetAndUnionList.list[i];
                    string str1 = string.Empty;
                    // Three cases: an empty name on an entry that is not broken up shows red text
                    // 10328, a broken-up entry shows red text 19801218, and otherwise the union
                    // name is shown in gold.
                    if (taui.unionName.isNullOrEmpty() && !taui.isBreakUp)
                        str1 = "<color=#FF0707>" + BeanFactory.getLanguageContent(10328) + "</color>";
                    else if (taui.isBreakUp)
                        str1 = "<color=#FF0707>" + BeanFactory.getLanguageContent(19801218) + "</color>";
                    else
                        str1 = "<color=#FFD964>" + taui.unionName + "</color>";

                    // The clone is parented first, then its scale and position are reset, so it
                    // sits at the content origin at unit scale whatever its transform was before.
                    go1.transform.SetParent(ui_YaosaiContent);
                    go1.transform.localScale = Vector3.one;
                    go1.transform.localPosition = Vector3.zero;
                    YaoSaiCellComp ysComp = new YaoSaiCellComp();
                    ysComp.DoStart(go1, BeanFactory.getLanguageContent(taui.langugeId), str1);
                    go1.SetActive(true);
                }
                // The entry count decides the filler. An even count adds one finish-time cell, so
                // 4 entries make 5 cells. An odd count adds a blank cell and then the finish-time
                // cell, so 3 entries also make 5.
                if (curInfo.baseInfo.targetAndUnionList.list.Count % 2 == 0)
                {
                    GameObject yaoSaiRecordGo = GameObject.Instantiate(ui_YaosaiCell.gameObject);
                    yaoSaiRecordGo.transform.SetParent(ui_YaosaiContent);
                    yaoSaiRecordGo.transform.localScale = Vector3.one;
                    yaoSaiRecordGo.transform.localPosition = Vector3.zero;
                    yaoSaiRecordGo.SetActive(true);
                    YaoSaiCellComp yaosaiEnds = new YaoSaiCellComp();
                    yaosaiEnds.DoStart(yaoSaiRecordGo, BeanFactory.getLanguageContent(10324) + "  " + (curInfo.baseInfo.finishTime.ToString()).coverttoDatetimeStr(), string.Empty);

                }
                else
                {
                    GameObject yaoSaiRecordGo = GameObject.Instantiate(ui_YaosaiCell.gameObject);
                    yaoSaiRecordGo.transform.SetParent(ui_YaosaiContent);
                    yaoSaiRecordGo.transform.localScale = Vector3.one;
                    yaoSaiRecordGo.transform.localPosition = Vector3.zero;
                    yaoSaiRecordGo.SetActive(true);
                    YaoSaiCellComp yaosaiEnds1 = new YaoSaiCellComp();
                    yaosaiEnds1.DoStart(yaoSaiRecordGo, string.Empty, string.Empty);
                    GameObject yaoSaiRecordGo2 = GameObject.Instantiate(ui_YaosaiCell.gameObject);
                    // Unlike the other cells, this clone also gets its own Text component, fetched
                    // or added, and holding the finish-time string before DoStart fills the cell's
                    // fields.
                    yaoSaiRecordGo2.getOrAddComponent<Text>().text = BeanFactory.getLanguageContent(10324) + "  " + (curInfo.baseInfo.finishTime.ToString()).coverttoDatetimeStr();
                    yaoSaiRecordGo2.transform.SetParent(ui_YaosaiContent);
                    yaoSaiRecordGo2.transform.localScale = Vector3.one;
                    yaoSaiRecordGo2.transform.localPosition = Vector3.zero;
                    yaoSaiRecordGo2.SetActive(true);
                    YaoSaiCellComp yaosaiEnds2 = new YaoSaiCellComp();
                    yaosaiEnds2.DoStart(yaoSaiRecordGo2, BeanFactory.getLanguageContent(10324) + "  " + (curInfo.baseInfo.finishTime.ToString()).coverttoDatetimeStr(), string.Empty);
                }

            }
        }
        else
        {
            // In-progress entries never show a completion time. Type 1 shows only the label 10326
            // followed by text 10316, with no slider.
            if (cBean.type == 1)
            {
                this.ui_ProgressSlider.gameObject.SetActive(false);
                ui_ProgressText.gameObject.SetActive(false);
                ui_JinduText.text = BeanFactory.getLanguageContent(10326) + " " + BeanFactory.getLanguageContent(10316);
                this.ui_CompleteTime.gameObject.SetActive(false);
                ui_YaosaiScrollView.gameObject.SetActive(false);
            }
            else if (cBean.type == 2)
            {
                ui_JinduText.text = BeanFactory.getLanguageContent(10323);
                this.ui_ProgressSlider.gameObject.SetActive(true);
                ui_ProgressText.gameObject.SetActive(true);
                ui_ProgressText.text = curInfo.baseInfo.rate / 100 + "%";
                // When unfinished, the slider gets rate divided by 10000, so a rate of 5000 gives
                // 0.5.
                ui_ProgressSlider.value = curInfo.baseInfo.rate / 10000f;
                this.ui_CompleteTime.gameObject.SetActive(false);
                ui_YaosaiScrollView.gameObject.SetActive(false);
            }
            else if (cBean.type == 3)
            {
                ui_JinduText.text = BeanFactory.getLanguageContent(10326);
                this.ui_ProgressSlider.gameObject.SetActive(true);
                ui_ProgressText.gameObject.SetActive(true);
                ui_ProgressText.text = curInfo.baseInfo.rate + "/" + cBean.targetValue;
                ui_ProgressSlider.value = (float)curInfo.baseInfo.rate / (float)cBean.targetValue;
                this.ui_CompleteTime.gameObject.SetActive(false);
                ui_YaosaiScrollView.gameObject.SetActive(true);

                // Same clearing loop as in the finished branch. The unfinished branch then adds
                // only the target rows, with no finish-time cells after them.
                for (int i = 0; i < this.ui_YaosaiContent.childCount; i++, i--)
                {
                    GameObject.DestroyImmediate(ui_YaosaiContent.GetChild(i).gameObject);
                }
                for (int i = 0; i < curInfo.baseInfo.targetAndUnionList.list.Count; i++)
                {
                    GameObject go1 = GameObject.Instantiate(ui_YaosaiCell.gameObject);
                    TargetAndUnion taui = curInfo.baseInfo.targetAndUnionList.list[i];
                    string str1 = string.Empty;
                    if (taui.unionName.isNullOrEmpty() && !taui.isBreakUp)
                        str1 = "<color=#FF0707>" + BeanFactory.getLanguageContent(10328) + "</color>";
                    else if (taui.isBreakUp)
                        str1 = "<color=#FF0707>" + BeanFactory.getLanguageContent(19801218) + "</color>";
                    else
                        str1 = "<color=#FFD964>" + taui.unionName + "</color>";
                    go1.transform.SetParent(ui_YaosaiContent);
                    go1.transform.localScale = Vector3.one;
                    go1.transform.localPosition = Vector3.zero;
                    YaoSaiCellComp ysComp = new YaoSaiCellComp();
                    ysComp.DoStart(go1, BeanFactory.getLanguageContent(taui.langugeId), str1);
                    go1.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Closing is handed to the ChronicleCtr singleton; this component does not hide its own
    /// GameObject.
    /// </summary>
    private void onClose()
    {
        SingletonEx<ChronicleCtr>.Singleton.onCloseChronicleInfo();
    }

}

/// <summary>
/// A single row in the list: a name label and an owner label, bound per cloned GameObject.
/// </summary>
public class YaoSaiCellComp : ComponentEx
{
    public Text ui_YaosaiNameText;
    public Text ui_ZhanlingUnionText;
    public YaoSaiCellComp()
    {
    }

    /// <summary>
    /// The owner label is always wrapped in a red tag. Unity rich text applies the innermost color,
    /// so the colored strings built by StarInfoComp keep their own color, and an empty string
    /// leaves the label blank.
    /// </summary>
    public void DoStart(GameObject go,string yaosaiName,string unionName)
    {
        AutoSetGoProperty(this, go);
        this.ui_YaosaiNameText.text = yaosaiName;
        this.ui_ZhanlingUnionText.text = "<color=#FF0707>" + unionName + "</color>";
    }
}

/// <summary>
/// Reusable text-input popup; DoStart hides it, and each show call reconfigures it and registers a
/// new callback.
/// </summary>
public class CommonInputTextComp : ComponentEx
{
    public InputField ui_CommonInputField;
    public Text ui_InputPlaceholder;
    public Button ui_MiddleButton;
    /// <summary>
    /// Replaced on every show call, so only the most recent caller receives the submitted text.
    /// </summary>
    private UnityAction<String> callback;
    public GameObject go;

    public CommonInputTextComp() { }
    public void DoStart(GameObject go) 
    {
        AutoSetGoProperty(this, go);
        // The root is kept and hidden straight away; it only becomes visible through show.
        this.go = go;
        this.go.SetActive(false);
    }

    /// <summary>
    /// charLimit is passed straight to the InputField, where 0, the default, means no limit.
    /// </summary>
    public void show(string title,string placeholderStr,UnityAction<string> callBackHandle,int charLimit=0) 
    {
        callback = callBackHandle;
        ui_InputPlaceholder.text = placeholderStr;
        ui_CommonInputField.characterLimit = charLimit;
        gameObject.SetActive(true);
        // The panel is handed to the CommonCtr singleton as a third view with the given title and
        // custom buttons; the title is used only here.
        SingletonEx<CommonCtr>.Singleton.showThirdView(gameObject.transform, title)
            .setType(PopupBtnType.Custom, null, null, null, null);
        // RemoveAllListeners before AddListener keeps exactly one click handler, even after show
        // has been called many times.
        ui_MiddleButton.onClick.RemoveAllListeners();
        ui_MiddleButton.onClick.AddListener(onbtnClick);
        ui_MiddleButton.transform.Find("Text").GetComponent<Text>().text = BeanFactory.getLanguageContent(30012);
    }

    public string getInputStr() 
    {
        return ui_CommonInputField.text;
    }

    /// <summary>
    /// Passes the field's current text as it is; with no callback set yet it does nothing, and it
    /// neither hides the popup nor clears the field.
    /// </summary>
    public void onbtnClick() 
    {
        if (callback != null) 
        {
            callback(ui_CommonInputField.text);
        }
    }
}
