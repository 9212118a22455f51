/*
 * Shows the player's task list as a scrolling panel grouped by task category, plus a detail pane
 * for the selected task with goals, description and rewards, and one action button.
 * OnLoadCompleted builds the containers and calls displayView. displayView rebuilds the
 * controller's sorted task list and every row from DataMgr, then fills the detail pane through
 * displayTaskInfo. The view and TaskCtr.Singleton.Model share taskList and curTaskIdx, and
 * onHandle and getPorp act on whichever task curTaskIdx points to. A TaskRefresh event repeats the
 * whole rebuild, so the current selection goes back to the first finished task each time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Message;
using System;
using Data.Beans;
using DG.Tweening;
using UnityEngine.UI;


public class TaskView : UIView
{
#pragma warning disable 0649
    /// <summary>
    /// These UI references are never assigned in this class's code, which is why warning 0649 is
    /// silenced around them. AutoSetGoProperty(this) in OnLoadCompleted runs before any of them is
    /// read.
    /// </summary>
    public Transform ui_TaskSystemView;
    public Transform ui_DownLineImage;
    public UIScrollRectEx ui_TaskListViewPanel;
    public Transform ui_TaskListContent;
    public Transform ui_GrowPanel;
    public Transform ui_TaskCell;
    public Transform ui_StrategicPanel;
    public UnityEngine.UI.Text ui_TitleText;
    public UnityEngine.UI.Button ui_BackButton;
    public UnityEngine.UI.Text ui_TaskNameText;
    public UnityEngine.UI.Text ui_HandleText;
    public UnityEngine.UI.Text ui_GoalTitleText;
    public UnityEngine.UI.Text ui_GoalText;
    public Transform ui_DesPanel;
    public UnityEngine.UI.Text ui_DesTitleText;
    public UnityEngine.UI.Text ui_DesText;
    public Transform ui_GoalTextInfoPanel;
    public Transform ui_AwardPanel;
    public UnityEngine.UI.Text ui_AwardTitleText;
    public Transform ui_HandlePanel;
    public UnityEngine.UI.Button ui_HandleButton;
    public Transform ui_AwardCell;
    public Transform ui_AwardInfoPanel;
    public Transform ui_TaskInfoPanel;
    public UnityEngine.UI.Text ui_NoTaskText;
#pragma warning restore 0649

    /// <summary>
    /// One header controller per task group, reused across refreshes. DoStart is called again on a
    /// fresh title object whenever that group has tasks.
    /// </summary>
    GrowPanelComp growComp;
    GrowPanelComp strategicComp;
    GrowPanelComp buildComp;
    GrowPanelComp forcesComp;
    GrowPanelComp otherComp;
    /// <summary>
    /// Row controllers in the order they appear on screen. Each row's index is its position in this
    /// list.
    /// </summary>
    List<TaskCellComp> taskList;

    /// <summary>
    /// Per-category buckets, cleared and refilled by each displayView. The order within each bucket
    /// follows the sorted model list.
    /// </summary>
    List<Message.TaskInfo> growList;
    List<Message.TaskInfo> strategicList;
    List<Message.TaskInfo> buildList;
    List<Message.TaskInfo> forcesList;
    List<Message.TaskInfo> otherList;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();

        // Must run before anything below touches the ui_ fields.
        AutoSetGoProperty(this);
        // Registers this instance with the controller so other code can reach the open view.
        TaskCtr.Singleton.view = this;
        RootObject.SetActive(true);

        ui_TaskSystemView.gameObject.getComponent<Canvas>().worldCamera = CommonCtr.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_DownLineImage);

        ui_TitleText.text = BeanFactory.getLanguageContent(10055);
        ui_GoalTitleText.text = BeanFactory.getLanguageContent(10226);
        ui_DesTitleText.text = BeanFactory.getLanguageContent(10227);
        ui_AwardTitleText.text = BeanFactory.getLanguageContent(10228);

        // The containers must exist before displayView, because displayView starts by clearing
        // them.
        taskList = new List<TaskCellComp>();

        growList = new List<Message.TaskInfo>();
        strategicList = new List<Message.TaskInfo>();
        buildList = new List<Message.TaskInfo>();
        forcesList = new List<Message.TaskInfo>();
        otherList = new List<Message.TaskInfo>();

        growComp = new GrowPanelComp();
        strategicComp = new GrowPanelComp();
        buildComp = new GrowPanelComp();
        forcesComp = new GrowPanelComp();
        otherComp = new GrowPanelComp();

        // displayView resets and recomputes this index as well.
        TaskCtr.Singleton.Model.curTaskIdx = 0;
        displayView();
        openWithAni();

        string userId = DataMgr.Singleton.user.userId.ToString();
        // Stores the current user id under the "FinishTaskWeakGuide" key whenever this view is
        // opened.
        LocalPlayerPrefs.SetString("FinishTaskWeakGuide", userId);

    }

    public override void AddListener()
    {
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
        ui_HandleButton.onClick.AddListener(onHandle);
        // Every listener added here is removed in OnDestroy, so a destroyed view no longer
        // receives refresh events.
        GlobalED.Singleton.ED.addListener(EventTypeEnum.TaskRefresh.ToIntValue(), refeshView);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_BackButton.onClick.RemoveListener(Back);
        ui_HandleButton.onClick.RemoveListener(onHandle);
        GlobalED.Singleton.ED.removeListener(EventTypeEnum.TaskRefresh.ToIntValue(), refeshView);

    }

    /// <summary>
    /// Acts on the task at curTaskIdx in the model list. A finished task goes through the reward
    /// claim. An unfinished task is routed by its type, and most types pop this view and start a
    /// weak guide in the pop callback. A type with no matching branch does nothing.
    /// </summary>
    void onHandle()
    {
        Message.TaskInfo taskInfo = TaskCtr.Singleton.Model.taskList[TaskCtr.Singleton.Model.curTaskIdx];
        Data.Beans.t_taskBean tb = BeanFactory.getTaskBean(taskInfo.taskId);

        if (taskInfo.isFinished)
        {
            string award = tb.taskReward;
            // The reward string is a ';'-separated list. canGetProps calls getPorp back with
            // whether the props can be received.
            string[] awardStr = award.split(';');
            AwardTipsComp.canGetProps(awardStr, getPorp);
        }
        else
        {
            if (tb.type == (int)TaskTypeEnum.bianhao16)
            {
                // The guide is created inside the callback, so it starts only after this view has
                // been popped.
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.View, null);

                });

            }
            else if (tb.type == (int)TaskTypeEnum.bianhao01)
            {
                // Searches troop group -1 for a city whose element type maps to ZhuJiDi. If
                // several match, the last one wins.
                CityTroopGroup cityTroopGroup = new CityTroopGroup(-1);
                City city = null;
                for (int i = 0; i < cityTroopGroup.cityTroop.Count; i++)
                {
                    City tempCity = cityTroopGroup.cityTroop[i].city;
                    TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(tempCity.elementType);
                    if (type == TileTypeEnum.ZhuJiDi)
                    {
                        city = tempCity;
                    }
                }
                // If no such city is found, the button silently does nothing for this type.
                if (city != null)
                {
                    BuildingTreeCtr.Singleton.SetBuildingList(city.buildingList);
                    BuildingTreeCtr.Singleton.Model.city = city;
                    UIMgr.Singleton.ReplaceView<BuildingTreeView>(false, LoadingType.invalid, null);
                    // tb.target is read as a single integer here, although displayTaskInfo also
                    // splits it by ';'.
                    BuildingTreeCtr.Singleton.moveToDes(Convert.ToInt32(tb.target));
                }
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao02)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.ClipOpenRe, null);
                });
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao08)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.ResourceBuilding, null);
                });
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao20)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.Academy, null);
                });
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao05 || tb.type == (int)TaskTypeEnum.bianhao06 || tb.type == (int)TaskTypeEnum.bianhao07)
            {
                // The three consecutive type ids are shifted by 5 before being passed to the
                // soldier view, so this argument depends on those enum values staying in sequence.
                SoldierMianCtr.Singleton.openSoldierMainView(tb.type - 5, true, "replace");
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao03)
            {
                TaskToshowZhanLinMenuTip.Singleton.showTip();
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao24 || tb.type == (int)TaskTypeEnum.bianhao25 || tb.type == (int)TaskTypeEnum.bianhao26)
            {
                // The type is shifted by 23 and cast to EnmuMenuTip, so types 24 to 26 depend on
                // lining up with that enum's values.
                TaskToShowSomeMenuTip.Singleton.showTip((EnmuMenuTip)(tb.type - 23));
            }
            else if (tb.type == (int) TaskTypeEnum.bianhao04)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    MainInterfaceCtr.Singleton.missionSkip(tb);
                });
            }
            else if (tb.type == (int) TaskTypeEnum.bianhao10 || tb.type == (int) TaskTypeEnum.bianhao36)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.Post, null);
                });
            }
            else if (tb.type == (int) TaskTypeEnum.bianhao31)
            {
                UIMgr.Singleton.PopView<TaskView>(false, () =>
                {
                    GuideCtr.Singleton.createWeakGuide((int)GuideTypeEnum.Quest, null);
                });
            }
        }
       
    }

    /// <summary>
    /// Runs as the canGetProps callback. It does nothing unless the rewards can be received.
    /// </summary>
    void getPorp(bool isCanget)
    {
        if (isCanget)
        {
            // When the current task's id equals the value configured in anything bean 226, guide
            // 1000 is forced on and completed, and its id is broadcast before the reward is
            // requested.
            if (TaskCtr.Singleton.Model.taskList[TaskCtr.Singleton.Model.curTaskIdx].taskId == BeanFactory.getAnythingBean(226).value)
            {

                GuideCtr.Singleton.isGuideOpen = true;
                CommonCtr.Singleton.getNewBieTans().gameObject.SetActive(true);
                GuideCtr.Singleton.currGuideIds = new List<int>() { 1000 };
                GuideCtr.Singleton.reqFinishGuide(-1, 1000);
                GlobalED.Singleton.ED.dispatchEvent(EventTypeEnum.GuideId.ToIntValue(), GuideCtr.Singleton.currGuideIds);
            }

            // The task id is read again from the model at the time of the callback, so curTaskIdx
            // must not change between onHandle and this call.
            ReqCtr.Singleton.reqGetTaskReward(TaskCtr.Singleton.Model.taskList[TaskCtr.Singleton.Model.curTaskIdx].taskId);

            GuideCtr.Singleton.dispatchNextGuide("82");
        }
       
    }

    /// <summary>
    /// Rebuilds the whole list on every TaskRefresh event rather than updating a single row.
    /// </summary>
    void refeshView(BaseEvent evt)
    {
        displayView();
    }

 

    

    /// <summary>
    /// Comparison for List.Sort: lower category first, then finished before unfinished within the
    /// same category. For example, categories 1 and 2 give -1, and in the same category a finished
    /// item1 against an unfinished item2 gives -1. Ties return 0, and List.Sort keeps no guaranteed
    /// order among them.
    /// </summary>
    public int SortTask(Message.TaskInfo item1, Message.TaskInfo item2)
    {
        int idx = 0;

        Data.Beans.t_taskBean tb = BeanFactory.getTaskBean(item1.taskId);
        Data.Beans.t_taskBean tb2 = BeanFactory.getTaskBean(item2.taskId);
        if (tb.category < tb2.category)
        {
            idx = -1;
        }
        else if (tb.category > tb2.category)
        {
            idx = 1;
        }
        else if (item1.isFinished && !item2.isFinished)
        {
            idx = -1;
        }
        else if (!item1.isFinished && item2.isFinished)
        {
            idx = 1;
        }
        else
        {
            idx = 0;
        }
        return idx;
    }

    void openWithAni()
    {
        ui_TaskSystemView.gameObject.showViewWithAni(null);
    }

    public override void Back()
    {
        base.Back();
        // After the pop, the camera is restored only while the guide is open at the Vigour step
        // and BuildingInterfaceView is the top scene.
        UIMgr.Singleton.PopView<TaskView>(true, () =>
        {
            if (GuideCtr.Singleton.isGuideOpen && GuideCtr.Singleton.curIndex == (int)GuideTypeEnum.Vigour)
            {
                if (UIMgr.isTopScene<BuildingInterfaceView>())
                {
                    if (CommonCtr.Singleton.getNewBieTans() != null)
                    {
                        CommonCtr.Singleton.getNewBieTans().gameObject.SetActive(false);
                        BuildingInterfaceCtr.Singleton.onClose();
                        // Target rotation takes the map's current X angle and keeps the camera's
                        // present Y and Z angles.
                        Vector3 tarRot = new Vector3(RegionMapManager.Singleton.CurMapCameraRoX, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.y, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.z);
                        Vector3 endCoord;
                        Vector3 tarPos = RegionMapManager.Singleton.CenterPos;
                        // Moves to the map centre's X and Z at the current camera height.
                        endCoord = new Vector3(tarPos.x, RegionMapManager.Singleton.CurMapCameraH, RegionMapManager.Singleton.CenterPos.z);
                        // The guide overlay stays hidden during the 0.5 s move and is shown again
                        // in its completion callback. The rotation below runs over the same 0.5 s.
                        RegionMapManager.Singleton.DoCameraMove(endCoord, 0.5f, false, (Vector3 endCood) =>
                          {
                              CommonCtr.Singleton.getNewBieTans().gameObject.SetActive(true);
                          });
                        RegionMapManager.Singleton.mapCamera.transform.DORotate(tarRot, 0.5f);
                    }

                }
            }
        });

    }

    /// <summary>
    /// Rebuilds everything from DataMgr.Singleton.taskListDic: it refills and sorts the model list,
    /// picks the current task, buckets tasks by category, recreates the title and row objects, then
    /// refreshes the list layout and the detail pane.
    /// </summary>
    public void displayView()
    {
        if (TaskCtr.Singleton.Model.taskList == null)
        {
            TaskCtr.Singleton.Model.taskList = new List<Message.TaskInfo>();
        }
        // The model list is a fresh copy of the dictionary values on every call, so stale tasks
        // never survive a refresh.
        TaskCtr.Singleton.Model.taskList.Clear();
        TaskCtr.Singleton.Model.curTaskIdx = 0;
        foreach (Message.TaskInfo item in DataMgr.Singleton.taskListDic.Values)
        {
            TaskCtr.Singleton.Model.taskList.Add(item);
        }
        TaskCtr.Singleton.Model.taskList.Sort(SortTask);
      
        taskList.Clear();
        growList.Clear();
        strategicList.Clear();
        buildList.Clear();
        forcesList.Clear();
        otherList.Clear();
        // Selects the first finished task in sorted order. If none is finished, the index stays 0.
        for (int i = 0; i < TaskCtr.Singleton.Model.taskList.Count; i++)
        {
            Message.TaskInfo item = TaskCtr.Singleton.Model.taskList[i];
            if (item.isFinished)
            {
                TaskCtr.Singleton.Model.curTaskIdx = i;
                break;
            }
        }
        // A task whose category matches none of the five groups gets no row, although it stays in
        // the model list.
        for (int i = 0; i < TaskCtr.Singleton.Model.taskList.Count; i++)
        {
            Message.TaskInfo info = TaskCtr.Singleton.Model.taskList[i];
            Data.Beans.t_taskBean tb = BeanFactory.getTaskBean(info.taskId);
            if (tb.category == (int)TaskTypeEnum.C_GroupGrow)
            {
                growList.Add(TaskCtr.Singleton.Model.taskList[i]);
            }
            else if (tb.category == (int)TaskTypeEnum.C_GroupBuild)
            {
                buildList.Add(TaskCtr.Singleton.Model.taskList[i]);
            }
            else if (tb.category == (int)TaskTypeEnum.C_groupForces)
            {
                forcesList.Add(TaskCtr.Singleton.Model.taskList[i]);
            }
            else if (tb.category == (int)TaskTypeEnum.C_groupOther)
            {
                otherList.Add(TaskCtr.Singleton.Model.taskList[i]);
            }
            else if (tb.category == (int)TaskTypeEnum.C_GroupStrategic)
            {
                strategicList.Add(TaskCtr.Singleton.Model.taskList[i]);
            }
        }

        // The index stays 0 because DestroyImmediate detaches the child at once and childCount
        // shrinks. With the deferred Destroy, childCount would not drop and this loop would never
        // end.
        for (int i = 0; i < ui_TaskListContent.childCount; )
        {
            GameObject.DestroyImmediate(ui_TaskListContent.GetChild(i).gameObject);
        }

        // Groups are laid out in a fixed order: build, forces, grow, strategic, other. Each has a
        // title only when it has tasks. Build, forces and strategic reuse the ui_StrategicPanel
        // title prefab, while grow and other use ui_GrowPanel.
        if (buildList.Count>0)
        {
            GameObject title = GameObject.Instantiate(ui_StrategicPanel.gameObject);
            title.SetActive(true);
            title.transform.SetParent(ui_TaskListContent);
            title.transform.localPosition = Vector3.zero;
            title.transform.localScale = Vector3.one;
            buildComp.DoStart(title, BeanFactory.getLanguageContent(12440001));
        }
        for (int i = 0; i < buildList.Count; i++)
        {

            GameObject card = GameObject.Instantiate(ui_TaskCell.gameObject);
            card.SetActive(true);
            card.transform.SetParent(ui_TaskListContent);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            TaskCellComp y = new TaskCellComp();
            // The row index is taskList.Count before the add, so numbering runs on across groups.
            // With two build and one forces task, the forces row gets index 2.
            y.DoStart(card, taskList.Count, buildList[i]);
            taskList.Add(y);
        }

        if (forcesList.Count>0)
        {
            GameObject title = GameObject.Instantiate(ui_StrategicPanel.gameObject);
            title.SetActive(true);
            title.transform.SetParent(ui_TaskListContent);
            title.transform.localPosition = Vector3.zero;
            title.transform.localScale = Vector3.one;
            forcesComp.DoStart(title, BeanFactory.getLanguageContent(12440002));
        }
        for (int i = 0; i < forcesList.Count; i++)
        {

            GameObject card = GameObject.Instantiate(ui_TaskCell.gameObject);
            card.SetActive(true);
            card.transform.SetParent(ui_TaskListContent);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            TaskCellComp y = new TaskCellComp();
            y.DoStart(card, taskList.Count, forcesList[i]);
            taskList.Add(y);
        }

        if (growList.Count > 0)
        {
            GameObject title = GameObject.Instantiate(ui_GrowPanel.gameObject);
            title.SetActive(true);
            title.transform.SetParent(ui_TaskListContent);
            title.transform.localPosition = Vector3.zero;
            title.transform.localScale = Vector3.one;
            growComp.DoStart(title, BeanFactory.getLanguageContent(12440003));
        }
        for (int i = 0; i < growList.Count; i++)
        {

            GameObject card = GameObject.Instantiate(ui_TaskCell.gameObject);
            card.SetActive(true);
            card.transform.SetParent(ui_TaskListContent);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            TaskCellComp y = new TaskCellComp();
            y.DoStart(card, taskList.Count, growList[i]);
            taskList.Add(y);
        }

        if (strategicList.Count>0)
        {
            GameObject title = GameObject.Instantiate(ui_StrategicPanel.gameObject);
            title.SetActive(true);
            title.transform.SetParent(ui_TaskListContent);
            title.transform.localPosition = Vector3.zero;
            title.transform.localScale = Vector3.one;
            strategicComp.DoStart(title, BeanFactory.getLanguageContent(12440004));
        }
        for (int i = 0; i < strategicList.Count; i++)
        {

            GameObject card = GameObject.Instantiate(ui_TaskCell.gameObject);
            card.SetActive(true);
            card.transform.SetParent(ui_TaskListContent);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            TaskCellComp y = new TaskCellComp();
            y.DoStart(card, taskList.Count, strategicList[i]);
            taskList.Add(y);
        }

        if (otherList.Count>0)
        {
            GameObject title = GameObject.Instantiate(ui_GrowPanel.gameObject);
            title.SetActive(true);
            title.transform.SetParent(ui_TaskListContent);
            title.transform.localPosition = Vector3.zero;
            title.transform.localScale = Vector3.one;
            otherComp.DoStart(title, BeanFactory.getLanguageContent(12440005));
        }
        for (int i = 0; i < otherList.Count; i++)
        {

            GameObject card = GameObject.Instantiate(ui_TaskCell.gameObject);
            card.SetActive(true);
            card.transform.SetParent(ui_TaskListContent);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            TaskCellComp y = new TaskCellComp();
            y.DoStart(card, taskList.Count, otherList[i]);
            taskList.Add(y);
        }

        // The rows must exist before displayList re-lists the scroll content.
        displayList();

        // With no rows, the placeholder text replaces the detail and handle panels, and
        // displayTaskInfo is not called.
        if (taskList.Count > 0)
        {
            ui_NoTaskText.gameObject.SetActive(false);
            ui_TaskInfoPanel.gameObject.SetActive(true);
            // curTaskIdx indexes the model list while displayCurTask indexes the row list, and the
            // rows are ordered by group rather than by the model's order.
            displayCurTask(TaskCtr.Singleton.Model.curTaskIdx);
            displayTaskInfo(TaskCtr.Singleton.Model.curTaskIdx);
        }
        else
        {
            ui_NoTaskText.text = BeanFactory.getLanguageContent(10309);
            ui_NoTaskText.gameObject.SetActive(true);
            ui_TaskInfoPanel.gameObject.SetActive(false);
            ui_HandlePanel.gameObject.SetActive(false);
        }


    }



    /// <summary>
    /// Marks only the row at the given index as selected and clears all others. An index outside
    /// the range leaves every row unselected.
    /// </summary>
    public void displayCurTask(int curCityIndex)
    {
        for (int i = 0; i < taskList.Count; i++)
        {
            if (i == curCityIndex)
            {
                taskList[i].refreshCitySelectStatus(true);
            }
            else
            {
                taskList[i].refreshCitySelectStatus(false);
            }
        }
    }

    /// <summary>
    /// Fills the detail pane for the model task at taskIdx. The ';'-separated fields
    /// objectiveDescription, taskValue, target and taskShowValue, and rateList, are read in
    /// parallel by goal index. The number of goals comes from objectiveDescription, so the others
    /// need at least that many entries.
    /// </summary>
    public void displayTaskInfo(int taskIdx)
    {
        Message.TaskInfo taskInfo = TaskCtr.Singleton.Model.taskList[taskIdx];
        Data.Beans.t_taskBean tb = BeanFactory.getTaskBean(taskInfo.taskId);
        ui_TaskNameText.text = tb.name;
  
        string taskVal = tb.objectiveDescription;
        string[] taskValStr = taskVal.split(';');

        string taskTar = tb.taskValue;
        string[] taskTarStr = taskTar.split(';');

        string tarStr = tb.target;
        string[] targetStr = tarStr.split(';');

        string[] showTar = tb.taskShowValue.split(';');

        // Clears the previous goal lines using the same index-0 DestroyImmediate pattern as
        // displayView.
        for (int i = 0; i < ui_GoalTextInfoPanel.childCount; )
        {
            GameObject.DestroyImmediate(ui_GoalTextInfoPanel.GetChild(i).gameObject);
        }


        for (int i = 0; i < taskValStr.Length; i++)
        {
            GameObject goalText = GameObject.Instantiate(ui_GoalText.gameObject);
            goalText.SetActive(true);
            goalText.transform.SetParent(ui_GoalTextInfoPanel);
            goalText.transform.localPosition = Vector3.zero;
            goalText.transform.localScale = Vector3.one;
            int curLevel = 0;
            if (tb.type == (int)TaskTypeEnum.bianhao01)
            {
                // For this type each goal is a building id. The city's current level comes from a
                // building whose id gives the same quotient when divided by 100. For example,
                // 10305 and 10312 both give 103.
                int id = Convert.ToInt32(targetStr[i]);
                City city = DataMgr.Singleton.getMainCity();
                for (int j = 0; j < city.buildingList.Count; j++)
                {
                    if (id / 100 == city.buildingList[j].cId / 100)
                    {
                        t_buildingBean buildInfo = BeanFactory.getBuildingInfoBean(city.buildingList[j].cId);
                        curLevel = buildInfo.level;
                    }
                }

                t_buildingBean t_buildInfo = BeanFactory.getBuildingInfoBean(id);

                // Once the target level is reached, the line shows target/target in blue, for
                // example "5/5", instead of a current level above the target.
                if (curLevel >= t_buildInfo.level)
                {
                    goalText.GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(taskValStr[i])) + " " + t_buildInfo.level + "/" + t_buildInfo.level;
                    goalText.GetComponent<Text>().color = ColorEx.blueNormal;
                }
                else
                {
                    goalText.GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(taskValStr[i])) + " " + curLevel + "/" + t_buildInfo.level;
                    goalText.GetComponent<Text>().color = ColorEx.redNormal;
                }
            }
            else
            {
                // Progress comes from the server's rateList. For example, progress 3 with
                // taskValue "5" and show value "5" gives "3/5" in red.
                curLevel = taskInfo.rateList[i];
                string numWord = string.Empty;
                string rightTaskTarStr = showTar[i];
                int tempTarStr = Convert.ToInt32(showTar[i]);

                if (curLevel >= Convert.ToInt32(taskTarStr[i]))
                {
                    // A show value of 1 makes the line read as done or not done: "1/1" when
                    // complete and "0/1" when not, whatever the raw progress is.
                    rightTaskTarStr = tempTarStr == 1 ? "1" : showTar[i];
                    numWord = rightTaskTarStr;
                    goalText.GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(taskValStr[i])) + " " + numWord + "/" + rightTaskTarStr;
                    goalText.GetComponent<Text>().color = ColorEx.blueNormal;
                }
                else
                {
                    numWord = tempTarStr == 1 ? "0" : curLevel.ToString();
                    goalText.GetComponent<Text>().text = BeanFactory.getLanguageContent(Convert.ToInt32(taskValStr[i])) + " " + numWord + "/" + rightTaskTarStr;
                    goalText.GetComponent<Text>().color = ColorEx.redNormal;
                }
            }
        }

        ui_DesText.text = tb.taskDescription;
        ZUITools.FixTextBoundsToItsContent(ui_DesText, false, true);
        Vector2 desvec2 = ui_DesText.gameObject.GetComponent<RectTransform>().sizeDelta;
        // The panel height is the text's distance from the top plus its fitted height plus 17.5
        // padding. A text at y = -40 with height 120 gives 177.5.
        float posY = System.Math.Abs(ui_DesText.transform.localPosition.y) + desvec2.y + 17.5f;
        ui_DesPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(ui_DesPanel.GetComponent<RectTransform>().sizeDelta.x, posY);

        for (int i = 0; i < ui_AwardInfoPanel.childCount; )
        {
            GameObject.DestroyImmediate(ui_AwardInfoPanel.GetChild(i).gameObject);
        }

        string award = tb.taskReward;
        string[] awardStr = award.split(';');
        for (int i = 0; i < awardStr.Length; i++)
        {
            GameObject awardInfo = GameObject.Instantiate(ui_AwardCell.gameObject);
            awardInfo.SetActive(true);
            awardInfo.transform.SetParent(ui_AwardInfoPanel);
            awardInfo.transform.localPosition = Vector3.zero;
            awardInfo.transform.localScale = Vector3.one;
            AwardCellComp y = new AwardCellComp();
            y.DoStart(awardInfo, awardStr[i]);
        }
        // The grid and fitter lay out the new award cells before sizeDelta is read below.
        // AutoLayout is switched back on once the panel height has been set.
        ui_AwardInfoPanel.GetComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
        ui_AwardInfoPanel.GetComponent<ZUIContentSizeFitter>().SetLayoutAndClose();
        Vector2 vec2 = ui_AwardInfoPanel.gameObject.GetComponent<RectTransform>().sizeDelta;
        float posY1 = System.Math.Abs(ui_AwardInfoPanel.transform.localPosition.y) + vec2.y + 17.5f;
        ui_AwardPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(ui_AwardPanel.GetComponent<RectTransform>().sizeDelta.x, posY1);
        ui_AwardInfoPanel.GetComponent<ZUIGridLayoutGroup>().AutoLayout = true;
        ui_AwardInfoPanel.GetComponent<ZUIContentSizeFitter>().AutoLayout = true;

        // Only these types get the action button while unfinished. They match the branches
        // onHandle handles.
        if (tb.type == (int)TaskTypeEnum.bianhao01 || tb.type == (int)TaskTypeEnum.bianhao16 || tb.type == (int)TaskTypeEnum.bianhao02 ||
            tb.type == (int)TaskTypeEnum.bianhao05 || tb.type == (int)TaskTypeEnum.bianhao06 || tb.type == (int)TaskTypeEnum.bianhao07 ||
            tb.type == (int)TaskTypeEnum.bianhao03 || tb.type == (int)TaskTypeEnum.bianhao24 || tb.type == (int)TaskTypeEnum.bianhao25 ||
            tb.type == (int)TaskTypeEnum.bianhao26|| tb.type == (int) TaskTypeEnum.bianhao20 || tb.type == (int) TaskTypeEnum.bianhao08 ||
            tb.type == (int) TaskTypeEnum.bianhao04 || tb.type == (int) TaskTypeEnum.bianhao10 || tb.type == (int) TaskTypeEnum.bianhao31 ||
            tb.type == (int) TaskTypeEnum.bianhao36)
        {
            ui_HandlePanel.gameObject.SetActive(true);
        }
        else
        {
            ui_HandlePanel.gameObject.SetActive(false);
        }

        // A finished task always shows the button, with the claim label and sprite, whatever its
        // type.
        if (taskInfo.isFinished)
        {
            ui_HandlePanel.gameObject.SetActive(true);
            ui_HandleText.text = BeanFactory.getLanguageContent(10237);
            Res.Singleton.SetImageSprite(ui_HandleButton.GetComponent<Image>(), ToolsEx.getBtnImgName(ToolsEx.BtnImageType.getAward));
        }
        else
        {
            ui_HandleText.text = BeanFactory.getLanguageContent(10238);
            Res.Singleton.SetImageSprite(ui_HandleButton.GetComponent<Image>(), ToolsEx.getBtnImgName(ToolsEx.BtnImageType.normal));

            if (tb.type == (int)TaskTypeEnum.bianhao01)
            {
                // 建筑升级
                City city = DataMgr.Singleton.getMainCity();
                var queue = DataMgr.Singleton.getCityBuildEventByCityId(city.uId);
                for (int i = 0; i < queue.Count; i++)
                {
                    CityBuildEvent e = queue[i];
                    // A building event in the main city whose id gives the same quotient by 100 as
                    // the target swaps the label to 20233.
                    if (e.curCityBuildCId / 100 == Convert.ToInt32(tb.target) / 100)
                    {
                        ui_HandleText.text = BeanFactory.getLanguageContent(20233);
                        break;
                    }
                }
            }
            else if (tb.type == (int)TaskTypeEnum.bianhao05 || tb.type == (int)TaskTypeEnum.bianhao06 || tb.type == (int)TaskTypeEnum.bianhao07)
            {
                // The soldier event lookup offsets the type by 4, while onHandle offsets the same
                // types by 5 for the soldier view.
                SoldierEvent e = DataMgr.Singleton.getSoldierEventByType(tb.type - 4);
                if (e != null)
                {
                    ui_HandleText.text = BeanFactory.getLanguageContent(20233);
                }
            }
        }
        // The detail scroll is re-laid out last, after all content and panel sizes are final.
        displayTaskInfoList();
    }

    /// <summary>
    /// Saves the scroll offset, rebuilds and repositions the rows, then restores the offset, so a
    /// refresh keeps the list's scroll position.
    /// </summary>
    private void displayList()
    {
        float offset = ui_TaskListViewPanel.GetOffset();
        ui_TaskListViewPanel.EnableAllChildren();
        ui_TaskListViewPanel.ReListChildern();
        ui_TaskListViewPanel.Reposition(true, true);
        ui_TaskListViewPanel.GotoOffset(offset);
    }

    /// <summary>
    /// Same offset-preserving relayout for the detail pane's scroll rect, except that it does not
    /// re-enable children first.
    /// </summary>
    private void displayTaskInfoList()
    {

        var scrollRect = ui_TaskInfoPanel.gameObject.GetComponent<UIScrollRectEx>();
        float offset = scrollRect.GetOffset();
        scrollRect.ReListChildern();
        scrollRect.Reposition(true, true);
        scrollRect.GotoOffset(offset);
    }
}
