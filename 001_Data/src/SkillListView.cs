/*
 * Builds and refreshes a scrolling list of skills grouped by quality, plus a floating filter panel
 * of skill categories. show fills skillDict with one list per quality from DataMgr, taking either
 * all skills or the enabled ones depending on the list mode. displaySkillList then destroys the
 * previous groups and creates one SkillCategoryItem per non-empty quality, highest quality first.
 * Each group creates SkillCell objects whose click handler depends on that same mode. DoStart must
 * run before any other call, because it creates the lists and the dictionary that the rest use.
 * Global skill events re-run show with the stored mode and types while the view is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Data.Beans;
using Message;
using DG.Tweening;

    /// <summary>
    /// 技能显示列表
    /// </summary>
    public class SkillListView : ComponentEx
    {
        public Transform ui_skillCategoryCell;

        public UIScrollRectEx ui_bgCategory;
        public UIScrollRectEx ui_skillCategoryList;
        public Transform ui_skillCategoryContent;
        public Transform ui_skillCategoryItem;
        public Transform ui_categoryContentImage;
        public Text ui_NOSkillTipText;
       
        /// <summary>
        /// Taken from ui_bgCategory in DoStart. Its alpha drives the fade-in and fade-out of the
        /// category panel.
        /// </summary>
        public CanvasGroup canvasGroup;
        public List<SkillCategoryCell> categoryCellList;
       

        /// <summary>
        /// Category whose cell is checked when showCategoryView rebuilds the panel. It is compared
        /// against the ids held in categoryList.
        /// </summary>
        public int curSkillCategory;
        public List<int> categoryList;
        public SkillModelGroup skillModelGroup;
        public SkillCategoryCell curSelectedCell;
        public bool isShouldRefreshListView;
        /// <summary>
        /// Maps each quality in Const.skillQualitys to its skills. The whole dictionary is rebuilt
        /// on every show call.
        /// </summary>
        public Dictionary<int, List<SkillInfo>> skillDict;
        /// <summary>
        /// Holds one group per non-empty quality, in the same order as the scroll list's children.
        /// This is why showSelectSkill can pass an index into this list to goToIndex.
        /// </summary>
        public List<SkillCategoryItem> skillItems;
        /// <summary>
        /// Type filter used by the last show. refreshView reuses it.
        /// </summary>
        public int[] skillTypeList;
        public EnumSkillListType skillListType = EnumSkillListType.skillPool;
        /// <summary>
        /// Reads and writes the active flag of ui_bgCategory directly, so there is no separate
        /// field to keep in sync.
        /// </summary>
        public bool isCategoryViewShowing
        {
            get { return ui_bgCategory.gameObject.activeSelf; }
            set { ui_bgCategory.gameObject.SetActive(value); }
        }
        public void DoStart(GameObject go)
        {
            // Binds the ui_ fields from the given object before anything below reads them. The
            // root stays hidden until show activates it.
            this.AutoSetGoProperty(this,go);
            go.SetActive(false);
            this.isShouldRefreshListView = false;
            // The cell and item objects are only templates cloned by createCategoryCell and
            // createCategoryItem, so they are hidden here.
            this.ui_skillCategoryCell.gameObject.SetActive(false);
            this.ui_skillCategoryItem.gameObject.SetActive(false);

            // Both handlers ignore events while the root is inactive, so registering them before
            // the first show has no visible effect.
            addListeners();
            this.skillModelGroup = new SkillModelGroup();
            canvasGroup = ui_bgCategory.GetComponent<CanvasGroup>();
            this.skillModelGroup.init();
            this.skillDict = new Dictionary<int, List<SkillInfo>>();
            //创建左侧select

            this.categoryList = new List<int>();
            // Fixed set of category ids for the floating panel, one cell each, in this order.
            this.categoryList.Add(1);
            this.categoryList.Add(2);
            this.categoryList.Add(3);
            this.categoryList.Add(4);
            this.categoryList.Add(5);
            categoryCellList = new List<SkillCategoryCell>();
            this.skillItems = new List<SkillCategoryItem>();
            this.isCategoryViewShowing = false;

        }
        void addListeners()
        {
            // Removing first keeps a single registration per handler, since show calls this on
            // every refresh.
            removeListeners();
            GlobalED.addListener(EventId.onRefreshSkillListView, onSkillUpdate);
            GlobalED.addListener(EventId.onSkillDelete, refreshSkillList);
            GlobalED.addListener(EventId.onSkillUpdate, refreshSkillList);
        }
        void removeListeners()
        {
            GlobalED.removeListener(EventId.onRefreshSkillListView, onSkillUpdate);
            GlobalED.removeListener(EventId.onSkillDelete, refreshSkillList);
            GlobalED.removeListener(EventId.onSkillUpdate, refreshSkillList);
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        public void hide()
        {
            this.gameObject.SetActive(false);
            reset();
        }
        /// <summary>
        /// 重置数据状态
        /// </summary>
        public void reset()
        {
            // Only detaches the global listeners. Built groups and the dictionary stay until the
            // next show rebuilds them.
            removeListeners();
        }
        /// <summary>
        /// 显示所有技能
        /// </summary>
        public void showAll()
        {
 
        }
        /// <summary>
        /// 刷新显示
        /// </summary>
        public void refreshView()
        {
            // Repeats the last show with the stored mode and type filter.
            this.show(this.skillListType, this.skillTypeList);
        }
        public void refreshSkillList(BaseEvent evt)
        {
            // Events that arrive while the list is hidden are dropped; the next show rebuilds from
            // current data anyway.
            if (this.gameObject != null && this.gameObject.activeSelf)
            {
                refreshView();
            }
        }
        public void showSkillPool(params int[] type)
        {
           show(EnumSkillListType.skillPool, type);
        }
        public void showStudyPool(params int[] type)
        {
            show(EnumSkillListType.studyPool, type);
        }
        public void showSelectSkill(SkillInfo info)
        {
          // Groups are keyed by quality, so the group whose curType equals this skill's quality is
          // the one that holds its cell.
          t_skillBean skillConfig = BeanFactory.getSkillBeanByBaseId(info.cId);
          //scrollrect定位
          for (int i = 0; i < this.skillItems.Count; i++)
          {
              SkillCategoryItem item = this.skillItems[i];
              if (skillConfig.quality == item.curType)
              {
                  // Scrolls that group into view, then flashes every cell in it whose skill has
                  // the same cId.
                  this.ui_skillCategoryList.goToIndex(i);
                  for (int j = 0; j < item.skillCellList.Count; j++)
                  {
                      SkillCell cell = item.skillCellList[j];
                      if (cell.curSkillModel.skillInfo.cId == info.cId)
                      {
                          cell.showSelect();
                      }
                  }
              }
          }
        }
        private void show(EnumSkillListType viewType, params int[] type)
        {
            if (this.gameObject == null)
            {
                return;
            }
            // The mode is stored before building, so createCategoryItem passes it down and each
            // cell gets the matching click handler.
            skillListType = viewType;
            addListeners();
            this.gameObject.SetActive(true);
            // A null or empty filter means all types from Const.skillTypes. For example,
            // showSkillPool() with no arguments lists every type.
            if (type==null || type.Length<=0)
            {
                this.skillTypeList = Const.skillTypes;
            }
            else
            {
                this.skillTypeList = type;
            }
            // Clearing drops entries from the previous call. Every quality in Const.skillQualitys
            // then gets an entry, even if its list is empty.
            skillDict.Clear();
            foreach (var quality in Const.skillQualitys)
            {
                switch (viewType)
                {
                    // Skill pool mode asks DataMgr for all skills of this quality and the filtered
                    // types.
                    case EnumSkillListType.skillPool:
                        skillDict[quality] = SingletonEx<DataMgr>.Singleton.getSkillsByQualityAndType(quality, skillTypeList.ToArray());
                        break;
                    // Study pool mode asks DataMgr for the enabled skills of this quality and the
                    // filtered types instead.
                    case EnumSkillListType.studyPool:
                        skillDict[quality] = SingletonEx<DataMgr>.Singleton.getSkillsEnableByQualityAndType(quality, skillTypeList.ToArray());
                        break;
                }
            }
            displaySkillList();
        }
        /// <summary>
        /// 显示技能
        /// </summary>
        public void displaySkillList()
        {
            //清理原数据
            for (int i = 0; i < this.ui_skillCategoryContent.childCount; i--,i++)
            {
                // i is decremented and then incremented on each pass, so it stays 0.
                // DestroyImmediate removes the first child at once, so each pass destroys the new
                // first child until childCount reaches 0.
                GameObject.DestroyImmediate(this.ui_skillCategoryContent.GetChild(i).gameObject);
            }
            // Empties skillItems so that it holds only the groups built below.
            destroyAllCategoryItem();
            //排序
            var keys = skillDict.Keys.ToList();
            // Sorts the qualities in descending order by swapping whenever a later key is larger.
            // For example, {1,3,2} becomes {3,1,2} at i=0 and {3,2,1} at i=1, so the
            // highest-quality group comes first.
            for (int i = 0; i < keys.Count; i++)
            {
                for (int j = i; j < keys.Count; j++)
                {
                    if (keys[j] > keys[i])
                    {
                        var temp = keys[i];
                        keys[i] = keys[j];
                        keys[j] = temp;
                    }
                }
            }
            for (int i = 0; i < keys.Count; i++)
            {
                List<SkillInfo> list = skillDict[keys[i]];
                // Qualities with no skills get no group, so skillItems can hold fewer entries than
                // skillDict.
                if (list.Count > 0)
                {
                    SkillCategoryItem item = createCategoryItem(keys[i], list);
                    skillItems.Add(item);
                }
            }
            // Lays out the scroll list again now that its children have changed.
            ui_skillCategoryList.reDisplay(true, true, true);

            // The empty-list tip appears only in skill pool mode. An empty study pool just shows
            // nothing.
            if (this.skillListType == EnumSkillListType.skillPool && this.skillItems.Count == 0)
            {
                this.ui_NOSkillTipText.text = BeanFactory.getLanguageContent(19801112);
                this.ui_NOSkillTipText.gameObject.SetActive(true);
            }
            else
            {
                this.ui_NOSkillTipText.gameObject.SetActive(false);
            }
        }

        public SkillCategoryCell createCategoryCell(int type, int skillCount)
        {
            // Clones the hidden template into the floating panel. Scale and position are then
            // reset, because SetParent keeps world-space values by default.
            GameObject tempGo = GameObject.Instantiate(ui_skillCategoryCell.gameObject) as GameObject;
            tempGo.transform.SetParent(this.ui_categoryContentImage);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localPosition = Vector3.zero;
            SkillCategoryCell skillCategoryCell = new SkillCategoryCell();
            skillCategoryCell.DoStart(tempGo);
            skillCategoryCell.updateData(type, skillCount);
            return skillCategoryCell;
        }
       
        /// <summary>
        /// 显示或隐藏浮动层
        /// </summary>
        public void onClickCategoryButton()
        {
            // Toggles based on the panel's active flag. During a fade-out the panel is still
            // active, so a click at that moment hides it again rather than showing it.
            showCategoryView(!isCategoryViewShowing);
        }
        public void showCategoryView(bool isShow = true)
        {
            // Existing cells are destroyed in both branches. A hide therefore empties the panel
            // before its fade starts, and a show never duplicates cells.
            this.destroyCategoryCells();
            if (isShow)
            {
                //构建所有需要显示的技能类型,默认为全显示
                for (int i = 0; i < categoryList.Count; i++)
                {
                    var categoryType = categoryList[i];
                    // The count shown on each cell comes from skillModelGroup, built once in
                    // DoStart, not from the current skillDict.
                    int count = this.skillModelGroup.getSkillsByType(categoryType).Count;
                    var cell = createCategoryCell(categoryType, count);
                    // Clicking a cell runs SelectCategoryCell, which unchecks the previously
                    // selected cell.
                    cell.onSelectHandle = SelectCategoryCell;
                    categoryCellList.Add(cell);
                    if (categoryType == this.curSkillCategory)
                    {
                        SelectCategoryCell(cell);
                    }
                    else
                    {
                        cell.IsCheck = false;
                    }
                }
                // Layout is redone after all cells exist so the panel's height matches them.
                reDisplayCategoryContentView();
                showCategoryAnimation();
            }
            else
            {
                hideCategoryAnimation();
            }
        }

        public void SelectCategoryCell(SkillCategoryCell cell)
        {
            // The new cell is checked first, so the previous cell receives the negation, which is
            // false. Reselecting the same cell leaves it checked.
            cell.IsCheck = true;
            if (curSelectedCell != null && !curSelectedCell.Equals(cell))
            {
                curSelectedCell.IsCheck = !cell.IsCheck;
            }
            curSelectedCell = cell;
        }

        public void showCategoryAnimation()
        {
            this.isCategoryViewShowing = true;
            // The fade starts from 0.3 alpha rather than 0 and reaches 1 in 0.08 seconds.
            canvasGroup.alpha = 0.3f;
            // Killing the tween without completing it drops any running fade-out. Its completion
            // callback therefore cannot deactivate the panel after this show.
            canvasGroup.DOKill(false);
            float duration = 0.08f;
            canvasGroup.DOFade(1f, duration);
        }
        public void hideCategoryAnimation()
        {
            canvasGroup.alpha = 1f;
            canvasGroup.DOKill(false);
            float duration = 0.08f;
            canvasGroup.DOFade(0f, duration).OnComplete(() =>
            {
                // The panel stays active, and isCategoryViewShowing stays true, until the fade to
                // 0 has finished.
                this.isCategoryViewShowing = false;
            });
        }
   
        public void destroyCategoryCells()
        {
            foreach (var item in this.categoryCellList)
            {
                item.destorySelf();
            }
            // The selected cell was one of the cells just destroyed, so the reference is cleared.
            this.curSelectedCell = null;
            this.categoryCellList.Clear();
        }
        #region 

        public void destroyAllCategoryItem()
        {
            foreach (var skillGroup in this.skillItems)
            {
                skillGroup.destroy();
            }
            this.skillItems.Clear();
        }
        public SkillCategoryItem createCategoryItem(int type, List<SkillInfo> skillInfos)
        {
            GameObject tempGo = GameObject.Instantiate(ui_skillCategoryItem.gameObject) as GameObject;
            tempGo.transform.SetParent(ui_skillCategoryContent);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localPosition = Vector3.zero;
            SkillCategoryItem skillItem = new SkillCategoryItem();
            // The current list mode is handed down so every cell in this group gets the matching
            // click handler.
            skillItem.DoStart(tempGo, skillListType);
            List<SkillModel> modelList = new List<SkillModel>();
            foreach (var info in skillInfos)
            {
                // Each SkillInfo is wrapped in a new SkillModel on every build; models are not
                // reused between refreshes.
                SkillModel skillModel = new SkillModel(info);
                modelList.Add(skillModel);
            }
            skillItem.updateData(type, modelList);
            return skillItem;
        }
        #endregion
        /// <summary>
        /// 重新定位listview
        /// </summary>
        private void reDisplayCategoryContentView()
        {
            UIScrollRectEx scrollView = this.ui_bgCategory.gameObject.GetComponent<UIScrollRectEx>();
            // Saves the scroll offset and restores it after the relist, so rebuilding the cells
            // does not jump the view.
            float offset = scrollView.GetOffset();
            scrollView.ReListChildern();
            scrollView.Reposition(false, true);
            scrollView.GotoOffset(offset);
            // Vertical scrolling is turned off and the view is resized to the full content height,
            // so all category cells show at once.
            scrollView.gameObject.getComponent<ScrollRect>().vertical = false;
            scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(scrollView.GetComponent<RectTransform>().sizeDelta.x, scrollView.ContentView.GetComponent<RectTransform>().sizeDelta.y);
        }



        /// <summary>
        /// Behaves the same as refreshSkillList, but is bound to the refresh-list-view event.
        /// </summary>
        public void onSkillUpdate(BaseEvent evt)
        {
            if (this.gameObject != null && this.gameObject.activeSelf)
            {
                refreshView();
            }
        }
    }


   /// <summary>
   /// 一个分类
   /// </summary>
    public class SkillCategoryItem : ComponentEx
    {
        public Transform ui_skillScrollView;
        public Transform ui_skillCell;
        public Image ui_quanlityImage;
        public Transform ui_skillContent;

        public List<SkillCell> skillCellList;
        Vector2 size;
        /// <summary>
        /// Quality of this group, as passed from the skillDict key. showSelectSkill matches skills
        /// against it.
        /// </summary>
        public int curType;
        public EnumSkillListType skillListType = EnumSkillListType.skillPool;

        public Vector2 Size
        {
            get { return size; }
        }

        public void DoStart(GameObject go, EnumSkillListType skillListType)
        {
            this.AutoSetGoProperty(this,go);
            this.skillListType = skillListType;
            this.gameObject.SetActive(true);
            // ui_skillCell is the template cloned for each skill and stays hidden itself.
            this.ui_skillCell.gameObject.SetActive(false);
            skillCellList = new List<SkillCell>();
        }
        public void updateData(int type,List<SkillModel> list)
        {
            curType = type;
   
            // The header image is chosen from the quality through ToolsEx.
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_quanlityImage, ToolsEx.getSkillCategoryImageName(type));

            foreach (var item in list)
            {
                SkillCell cell = createSkillCell(item);
                this.skillCellList.Add(cell);
            }
            // With no skills, the grid layout and resizing below are skipped, so the group keeps
            // its template size.
            if (list.Count <= 0)
            {
                return;
            }
            this.ui_skillContent.gameObject.getOrAddComponent<ZUIGridLayoutGroup>().AutoLayout=true;
            this.ui_skillContent.gameObject.getOrAddComponent<ZUIGridLayoutGroup>().AutoLayout = true;
            this.ui_skillContent.gameObject.getOrAddComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
            this.ui_skillContent.gameObject.getOrAddComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
            // Height is measured from the last laid-out child: its distance below the top plus
            // half its height. For example, a last cell at y = -250 that is 100 tall gives a
            // height of 300.
            Vector3 pos = this.ui_skillContent.GetChild(this.ui_skillContent.childCount - 1).localPosition;
            Vector2 cellSize = this.ui_skillContent.GetChild(this.ui_skillContent.childCount - 1).gameObject.GetComponent<RectTransform>().sizeDelta;
            Vector2 totalSize;
            var grid = this.ui_skillContent.GetComponent<RectTransform>().sizeDelta;
            totalSize = new Vector2(grid.x,Mathf.Abs(pos.y) + cellSize.y * 0.5f);
            this.ui_skillScrollView.GetComponent<RectTransform>().sizeDelta = totalSize;
            // The group's own height is set to the same value, so the outer scroll list sees the
            // grown group.
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (this.gameObject.GetComponent<RectTransform>().sizeDelta.x,totalSize.y);
            this.size = new Vector2(100, 100);
        }
        /// <summary>
        /// 销毁skillCell
        /// </summary>
        public void destroyAllSkillCell()
        {
            foreach (var item in skillCellList)
            {
                item.destroy();
            }
            this.skillCellList.Clear();
        }
        /// <summary>
        /// 创建SkillCell
        /// </summary>
        /// <param name="skillModel"></param>
        public SkillCell createSkillCell(SkillModel skillModel)
        {
            GameObject tempGo = GameObject.Instantiate(ui_skillCell.gameObject) as GameObject;
            tempGo.transform.SetParent(this.ui_skillContent);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localPosition = Vector3.zero;
            SkillCell skillCell = new SkillCell();
            skillCell.DoStart(tempGo);
            skillCell.updateData(skillModel, skillListType);
            return skillCell;
        }
        public void destroy()
        {
            destroyAllSkillCell();
            GameObject.DestroyImmediate(this.gameObject);
        }
    }

    public class SkillCell : ComponentEx
    {
        public Text ui_skillNameText;
        public Transform ui_skillImage;
        public Text ui_SkillStudyStatus;
 
        /// <summary>
        /// Wraps ui_skillImage and holds the click callback that UpdateViewType sets.
        /// </summary>
        public BaseSkillItem baseSkillItem;
        public SkillModel curSkillModel;
        public EnumSkillListType viewType;
        public void DoStart(GameObject go)
        {
            this.AutoSetGoProperty(this,go);
            this.gameObject.SetActive(true);
            baseSkillItem = new BaseSkillItem();
            baseSkillItem.DoStart(ui_skillImage.gameObject);
            baseSkillItem.setEnable(true);
         
        }
        public void updateData(SkillModel skillModel, EnumSkillListType viewType = EnumSkillListType.skillPool)
        {
            this.gameObject.SetActive(true);
            this.curSkillModel = skillModel;
            baseSkillItem.updateData(skillModel);
            // Name text is coloured from the skill's config through ToolsEx.
            ui_skillNameText.text = ToolsEx.getSkillColorName(skillModel.skillConfig);
            UpdateViewType(viewType);
        }
        /// <summary>
        /// 更新点击类型
        /// </summary>
        /// <param name="skillListType"></param>
        public void UpdateViewType(EnumSkillListType skillListType)
        {
          // The status label is hidden in every mode, and only showStudyStatus turns it back on,
          // so a cell switched out of study mode drops its label.
          HideStudyStatus();
            switch (skillListType)
            {
                case EnumSkillListType.invalid:
                    this.baseSkillItem.handleCall = null;
                    break;
                case EnumSkillListType.skillPool:
                    this.baseSkillItem.handleCall = this.showSkillDetail;
                    break;
                case EnumSkillListType.studyPool:
                    showStudyStatus();
                    this.baseSkillItem.handleCall = this.studySkillWithHero;
                    break;
                default:
                    break;
            }

        }
        public void studySkillWithHero(BaseSkillItem item)
        {
            // The status is recomputed at click time, which also refreshes the label.
            EnmuStudySkillStatus statu = showStudyStatus();
            switch (statu)
            {
                //可学习
                case EnmuStudySkillStatus.avalid:
                    // For a learnable skill, opens the detail view for study, passing the hero id
                    // and skill slot held in StudySkillListCtr's model.
                    SingletonEx<CommonCtr>.Singleton.showSkillDetailWithHeroStudy(item.skillModel.skillInfo, SingletonEx<StudySkillListCtr>.Singleton.Model.heroId, SingletonEx<StudySkillListCtr>.Singleton.Model.skillPos);
                    break;
                //已学习战法
                case EnmuStudySkillStatus.isStudy:
                    // Uses the same text id as the already-learned label set in showStudyStatus.
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10184),2,true);
                    break;
                //兵种发生冲突
                case EnmuStudySkillStatus.isNotConfirm:
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10304), 2, true);
                    break;

            }

        }
        public void showSkillDetail(BaseSkillItem item)
        {
            SingletonEx<CommonCtr>.Singleton.showSkillDetailWithSkillInfo(item.skillModel.skillInfo);
        }
        /// <summary>
        /// 隐藏学习状态
        /// </summary>
        public void HideStudyStatus()
        {
            this.ui_SkillStudyStatus.gameObject.SetActive(false);
        }
        /// <summary>
        /// 显示学习状态
        /// </summary>
        public EnmuStudySkillStatus showStudyStatus()
        {
          
            var heroData = SingletonEx<DataMgr>.Singleton.getHeroData(SingletonEx<StudySkillListCtr>.Singleton.Model.heroId);
            // With no hero data or no skill model, the skill counts as learnable and the label is
            // left unchanged.
            if (heroData == null || this.curSkillModel == null)
            {
                return EnmuStudySkillStatus.avalid;
            }
          
            // The already-learned check runs before the soldier-type test, so a learned skill that
            // also mismatches shows only the learned label.
            if (SingletonEx<DataMgr>.Singleton.isStudyCurSkill(heroData.heroSD, curSkillModel.skillConfig.t_id))
            {
                //显示已学习
                this.ui_SkillStudyStatus.gameObject.SetActive(true);
                this.ui_SkillStudyStatus.text = BeanFactory.getLanguageContent(10184);
                return EnmuStudySkillStatus.isStudy;
            }
           
            else if (!curSkillModel.UseSoldierTypes.Contains(BeanFactory.getSoldierBean(SingletonEx<DataMgr>.Singleton.getSoldierdata(heroData.heroConfig.amrs).soldierCid).arms))
            {
                //显示专属不符
                this.ui_SkillStudyStatus.gameObject.SetActive(true);
                // Reached when the skill's usable soldier types do not include the arms of the
                // soldier linked to the hero's config.
                this.ui_SkillStudyStatus.text = BeanFactory.getLanguageContent(10304);
                return EnmuStudySkillStatus.isNotConfirm;
            }
            else
            {
                return EnmuStudySkillStatus.avalid;
            }
        }
       


        public void destroy()
        {
          
            // Only the inner item is destroyed here. The cell's game object goes along with its
            // parent when SkillCategoryItem.destroy destroys the group.
            this.baseSkillItem.destroy();
        }
        /// <summary>
        /// 高亮显示某技能
        /// </summary>
        public void showSelect()
        {
            // Expects a child named ImageSelect that carries a CanvasGroup.
            Transform selectImg = this.gameObject.transform.FindChild("ImageSelect");
            CanvasGroup grop = selectImg.GetComponent<CanvasGroup>();
            grop.alpha = 0.0f;
            selectImg.gameObject.SetActive(true);
            // Fades in and out twice at one second per step, four seconds in all, then hides the
            // highlight again.
            grop.DOFade(1, 1f).OnComplete(() =>
            {
                grop.DOFade(0, 1f).OnComplete(() =>
                {
                    grop.DOFade(1, 1f).OnComplete(() =>
                    {
                        grop.DOFade(0, 1f).OnComplete(() =>
                        {
                            selectImg.gameObject.SetActive(false);
                        });
    
                    });

                });

            });
        }
    }
