/*
 * Renders one battle report into a prefab. DoStart binds the UI fields, stores the report and the
 * viewer's ids, and runs displayView, which fills the two troop panels, the reward and summary
 * block, and the viewer's hero list, then relays out the outer scroll view. displayReportTroop
 * works out from the stored ids whether the viewer is the attacker or the defender and sets
 * selfUserInf and EmenyUserInf. displayMyHeros and the share handler read those two fields later,
 * so displayReportTroop has to run first. The buttons lead to sharing, battle replay, the text
 * report and a map jump; ReportTroopComponent draws one side's heroes and soldier totals.
 */
using Data;
using Data.Beans;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BattleReportInfoComponent : ComponentEx
{
    public UIScrollRectEx ui_BattleReportInfoView;
    public Button ui_FenxiangButton;
    public Button ui_HuifangButton;
    public Button ui_textReportButton;

    public Image ui_BattleReportResultImage;
    public Transform ui_ReportSelfTroopInfo;
    public Transform ui_ReportEmenyTroopInfo;
    public Transform ui_BattleLocationList;
    public Text ui_BattleTesultText;
    public Text ui_BattleLocationDesText;

    public Button ui_LocationButton;
    public Transform ui_ImageLine;
    public Text ui_BattleLocationText;
    public Text ui_TipsText;

    public Transform ui_BattleResultAwardList;
    public Transform ui_BattleResultAwardPanel;
    public Text ui_BattleResultAwardText;
    public Text ui_JianShaoNaijiuText;
    public Text ui_OccupyLandText;
    public Transform ui_AwardCell;
    public Transform ui_AwardListPanel;
    public Transform ui_AwardPanel;

    public Transform ui_HeroTitleImageBg;
    public Transform ui_HeroCellPanel;
    public Transform ui_BattleMyHerosList;
    public Transform ui_BattleMyHerosPanel;

    /// <summary>
    /// Report being shown; every display step and every button handler reads it, and moveToPos
    /// returns early when it is null.
    /// </summary>
    private WarReport curBattleReportData;
    private ReportTroopComponent selfTroop;
    private ReportTroopComponent emenyTroop;
    /// <summary>
    /// Side of the report the viewer fought on, chosen in displayReportTroop; when neither side
    /// matches the viewer it stays a fresh empty WarUser.
    /// </summary>
    private WarUser selfUserInf;
    private WarUser EmenyUserInf;
    private Point fightPos;

    /// <summary>
    /// Report result seen from the viewer's side: -1 until displayReportTroop runs, then 0 to 3,
    /// with results 1 and 2 swapped when the viewer defended.
    /// </summary>
    private int resultType = -1;
    private bool selfIsAttacker = true;
    private long curUId;
    private string userName;
    /// <summary>
    /// Union id of the viewer, defaulting to 0; it only matters for reports of type 1, where a side
    /// is matched by union instead of by user id.
    /// </summary>
    private long curUnId;
    public BattleReportInfoComponent() { }

    /// <summary>
    /// The fields must be assigned before displayView, because every display step reads the report
    /// and the ids stored here.
    /// </summary>
    public void DoStart(GameObject go, WarReport battleReportData, long uId, string uName, long unId = 0)
    {

        AutoSetGoProperty<BattleReportInfoComponent>(this, go);

        this.curBattleReportData = battleReportData;

        this.curUId = uId;

        this.userName = uName;

        curUnId = unId;

        fightPos = null;

        ui_BattleLocationDesText.text = BeanFactory.getLanguageContent(19802024);



        // New troop helpers on each call, so a second DoStart on the same object does not reuse
        // the previous report's helpers.
        selfTroop = new ReportTroopComponent();
        emenyTroop = new ReportTroopComponent();

        displayView();

        // The offset is captured before the children are relisted and put back afterwards, so the
        // scroll position survives the new content sizes.
        float offset1 = ui_BattleReportInfoView.GetOffset();
        ui_BattleReportInfoView.ReListChildern();
        ui_BattleReportInfoView.Reposition(true, true);
        ui_BattleReportInfoView.GotoOffset(offset1);
    }

    /// <summary>
    /// Order matters: displayReportTroop assigns selfUserInf, which displayMyHeros sorts and
    /// iterates.
    /// </summary>
    private void displayView()
    {
        displayReportTroop();
        displayResultAward();
        displayMyHeros();
    }

    public void showShareBtn(bool isShow)
    {
        this.ui_FenxiangButton.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Fills the header: button handlers, share visibility, both troop panels, the result sprite
    /// and texts, and the location line.
    /// </summary>
    private void displayReportTroop()
    {
        this.ui_HuifangButton.gameObject.SetActive(true);
        // The replay button is placed 150 units to the left of the text report button.
        this.ui_HuifangButton.transform.localPosition = this.ui_textReportButton.transform.localPosition - Vector3.right * 150;
       
        // Listeners are cleared before they are added, so calling DoStart again on the same prefab
        // does not stack duplicate handlers.
        this.ui_FenxiangButton.onClick.RemoveAllListeners();
        this.ui_HuifangButton.onClick.RemoveAllListeners();
        this.ui_textReportButton.onClick.RemoveAllListeners();
        ui_LocationButton.onClick.RemoveAllListeners();
        this.ui_FenxiangButton.onClick.AddListener(onShare);
        this.ui_HuifangButton.onClick.AddListener(onDisplayBattle);
        this.ui_textReportButton.onClick.AddListener(onDisplayTextReport);
        ui_LocationButton.onClick.AddListener(onLocation);


        // Sharing is offered only for reports of type 0.
        if (curBattleReportData.type == 0)
        {
            showShareBtn(true);
        }
        else
        {
            showShareBtn(false);
        }


        selfUserInf = new WarUser();
        EmenyUserInf = new WarUser();
        // The viewer is the attacker if their user id matches, or, for type 1 reports, if their
        // union id matches. The attacker test runs first, so it wins when both sides match.
        if (curBattleReportData.atkUId == curUId || (curBattleReportData.atkUnId == curUnId && curBattleReportData.type == 1))
        {
            selfIsAttacker = true;
            selfUserInf = curBattleReportData.atkUser;
            EmenyUserInf = curBattleReportData.dfdUser;

            // The viewer's own side always goes in the left panel (last argument true), and the
            // other side in the right panel.
            selfTroop.DoStart(ui_ReportSelfTroopInfo.gameObject, selfUserInf, true, curUId, userName, true);
            emenyTroop.DoStart(ui_ReportEmenyTroopInfo.gameObject, EmenyUserInf, false, curUId, userName, false);

            // Results 1 and 2 are kept as they are for an attacking viewer; the defender branch
            // below swaps them.
            if (curBattleReportData.result == 1)
            {
                resultType = 1;
            }
            if (curBattleReportData.result == 2)
            {
                resultType = 2;
            }
        }

        else if (curBattleReportData.dfdUId == curUId || (curBattleReportData.dfdUnId == curUnId && curBattleReportData.type == 1))
        {
            selfIsAttacker = false;
            selfUserInf = curBattleReportData.dfdUser;
            EmenyUserInf = curBattleReportData.atkUser;

            selfTroop.DoStart(ui_ReportSelfTroopInfo.gameObject, selfUserInf, false, curUId, userName, true);
            emenyTroop.DoStart(ui_ReportEmenyTroopInfo.gameObject, EmenyUserInf, true, curUId, userName, false);

            // Swap for a defending viewer: report result 1 becomes resultType 2 and result 2
            // becomes 1.
            if (curBattleReportData.result == 1)
            {
                resultType = 2;
            }
            if (curBattleReportData.result == 2)
            {
                resultType = 1;
            }
        }

        // Results 0 and 3 mean the same to both sides, so they are set after either branch and
        // also apply when neither side matched.
        if (curBattleReportData.result == 0)
        {
            resultType = 0;
        }
        if (curBattleReportData.result == 3)
        {
            resultType = 3;
        }
        // The result sprite comes from resultType through ToolsEx, and SetNativeSize resizes the
        // image to that sprite.
        Res.Singleton.SetImageSprite(ui_BattleReportResultImage, global::ToolsEx.battleReportResult(resultType));
        ui_BattleReportResultImage.SetNativeSize();


        // Each combination of side and resultType picks its own title text. For results 1 to 3 the
        // tip is the report's desc looked up as a language id; for result 0 the tip formats
        // restCount into a template.
        if (selfIsAttacker)
        {
            if (resultType == 1)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10130);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else if (resultType == 2)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10131);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else if (resultType == 3)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10210);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10132);
                ui_TipsText.text = string.Format(BeanFactory.getLanguageContent(10138), curBattleReportData.restCount);
            }
        }
        else if (!selfIsAttacker)
        {
            if (resultType == 1)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10133);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else if (resultType == 2)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10134);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else if (resultType == 3)
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10210);
                ui_TipsText.text = BeanFactory.getLanguageContent(curBattleReportData.desc);
            }
            else
            {
                ui_BattleTesultText.text = BeanFactory.getLanguageContent(10135);
                ui_TipsText.text = string.Format(BeanFactory.getLanguageContent(10138), curBattleReportData.restCount);
            }
        }


        // Location label: when the report has no tile name, it is built from the land-name table
        // as name + "Lv." + level with no space in between (for example level 3 gives "...Lv.3");
        // otherwise the report's own tiledName is used.
        string tiledName = string.Empty;
        t_landNameBean bean;
        if (curBattleReportData.tiledName.isNullOrEmpty() || curBattleReportData.tiledName.Equals(string.Empty))
        {
            bean = BeanFactory.getLandNameBeanById(curBattleReportData.tiledType);
            if (bean != null)
            {
                tiledName = bean.name + "Lv." + bean.level;
            }
        }
        else
        {
            tiledName = curBattleReportData.tiledName;
        }

        int starId = curBattleReportData.starId;
        t_starDesBean tStarDesBean = BeanFactory.getStarDesBean(starId);
        // Final label is the star name, the tile name and "(x,y)" separated by spaces, for example
        // "... ... (12,34)".
        ui_BattleLocationText.text = tStarDesBean.name + " " + tiledName + " " + "(" + curBattleReportData.x + "," + curBattleReportData.y + ")";
        ZUITools.FixTextBoundsToItsContent(ui_BattleLocationText);
        ZUITools.FixTextBoundsToItsContent(ui_BattleTesultText);
        ZUITools.FixTextBoundsToItsContent(ui_BattleLocationDesText);

        // The location button takes the text's size after it was fitted to its content, so the
        // clickable area matches the label.
        ui_LocationButton.gameObject.GetComponent<RectTransform>().sizeDelta = ui_BattleLocationText.gameObject.GetComponent<RectTransform>().sizeDelta;
        UIScrollRectEx uiScrollRectEx = ui_BattleLocationList.gameObject.getComponent<UIScrollRectEx>();
        var offset = uiScrollRectEx.GetOffset();
        uiScrollRectEx.ReListChildern();
        uiScrollRectEx.Reposition(true, true);
        uiScrollRectEx.GotoOffset(offset);
        // The location list is laid out, then locked against horizontal scrolling.
        ui_BattleLocationList.gameObject.getComponent<ScrollRect>().horizontal = false;
    }

    /// <summary>
    /// Builds the reward area with isShowAward, relays out the list, and then decides whether the
    /// list shows at all.
    /// </summary>
    private void displayResultAward()
    {
        isShowAward();

        var uiScrollRectEx = ui_BattleResultAwardList.gameObject.getComponent<UIScrollRectEx>();
        uiScrollRectEx.ReListChildern();
        uiScrollRectEx.Reposition(true, true);
        uiScrollRectEx.EnableAllChildren();
        uiScrollRectEx.GotoOffset(uiScrollRectEx.GetOffset());
        ui_BattleResultAwardList.gameObject.getComponent<ScrollRect>().vertical = false;
        // The list takes the panel's size so the outer layout sees its real height.
        ui_BattleResultAwardList.gameObject.GetComponent<RectTransform>().sizeDelta = ui_BattleResultAwardPanel.gameObject.GetComponent<RectTransform>().sizeDelta;

        ui_BattleResultAwardList.gameObject.getComponent<UIScrollRectEx>().reDisplay(true, true, true);
        // The list is hidden only when the occupy, summary and item rows are all inactive, as
        // isShowAward left them.
        if (!ui_OccupyLandText.gameObject.activeSelf && !ui_JianShaoNaijiuText.gameObject.activeSelf && !ui_AwardListPanel.gameObject.activeSelf)
        {
            ui_BattleResultAwardList.gameObject.SetActive(false);
        }
        else
        {
            ui_BattleResultAwardList.gameObject.SetActive(true);
        }

        // The item and summary rows are set visible again from the report data; the occupy row
        // always ends up hidden.
        if (curBattleReportData.items.Count > 0)
        {
            ui_AwardListPanel.gameObject.SetActive(true);
            ui_AwardListPanel.gameObject.getComponent<ScrollRect>().horizontal = false;
        }
        else
        {
            ui_AwardListPanel.gameObject.SetActive(false);
        }

        string tKey = curBattleReportData.sDesc;
        string[] tKeys = tKey.split('+');
        if (tKeys != null && tKeys.Length > 0)
        {
            ui_JianShaoNaijiuText.gameObject.SetActive(true);
        }
        else
        {
            ui_JianShaoNaijiuText.gameObject.SetActive(false);
        }



        ui_OccupyLandText.gameObject.SetActive(false);

    }


    /// <summary>
    /// Fills the reward content: it rebuilds one cloned cell per reward item, then builds the
    /// multi-line summary from sDesc and sPara.
    /// </summary>
    private void isShowAward()
    {
        //奖励
        string tiledName = string.Empty;
        t_landNameBean bean;
        if (curBattleReportData.tiledName.isNullOrEmpty() || curBattleReportData.tiledName.Equals(string.Empty))
        {
            bean = BeanFactory.getLandNameBeanById(curBattleReportData.tiledType);
            if (bean != null)
            {
                tiledName = bean.name + "Lv." + bean.level;
            }
        }
        else
        {
            tiledName = curBattleReportData.tiledName;
        }

        int starId = curBattleReportData.starId;
        t_starDesBean tStarDesBean = BeanFactory.getStarDesBean(starId);
        ui_BattleResultAwardText.text = "【" + BeanFactory.getLanguageContent(10090) + "】";

        // The increment clause leaves i at 0, and DestroyImmediate removes the child at once, so
        // each pass deletes the first child until the panel is empty.
        for (int i = 0; i < ui_AwardPanel.childCount; i--, i++)
        {
            GameObject.DestroyImmediate((ui_AwardPanel.GetChild(i)).gameObject);
        }

        if (curBattleReportData.items.Count > 0)
        {
            ui_AwardListPanel.gameObject.SetActive(true);
            for (int i = 0; i < curBattleReportData.items.Count; i++)
            {
                // Each item gets a clone of the template cell, reset to unit scale and zero
                // position under the award panel, and bound to that item.
                GameObject go = GameObject.Instantiate(ui_AwardCell.gameObject) as GameObject;
                go.transform.SetParent(ui_AwardPanel);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                AwardCellComponent itemCell = new AwardCellComponent();
                itemCell.DoStart(go, curBattleReportData.items[i]);
                go.SetActive(true);
            }

            UIScrollRectEx uiScrollRectEx = ui_AwardListPanel.gameObject.getComponent<UIScrollRectEx>();
            // 25 units of spacing is set before the relayout so the cells are placed with it.
            uiScrollRectEx.CellSpace = 25f;
            var offset = uiScrollRectEx.GetOffset();
            uiScrollRectEx.ReListChildern();
            uiScrollRectEx.Reposition(true, true);
            uiScrollRectEx.GotoOffset(offset);
            ui_AwardListPanel.gameObject.getComponent<ScrollRect>().horizontal = false;
        }
        else
        {
            ui_AwardListPanel.gameObject.SetActive(false);
        }

        // sDesc holds language ids joined by '+'; sPara holds one argument group per id, with
        // groups joined by '-' and arguments joined by '+'. Example: sDesc "101+102" and sPara
        // "5+'200'-7" give text 101 formatted with {"5", text of 200}, then "\n ", then text 102
        // formatted with {"7"}.
        string tKey = curBattleReportData.sDesc;
        string[] tKeys = tKey.split('+');
        string tPara = curBattleReportData.sPara;
        string[] tParas = tPara.split('-');
        // The result starts with one space, and each later line starts with a space after "\n ",
        // so all lines get the same indent.
        string tStr = " ";
        if (tKeys != null && tKeys.Length > 0)
        {
            for (int i = 0; i < tKeys.Length; i++)
            {
                string tTempKey = tKeys[i];
                // Each key must parse as an integer; Convert.ToInt32 throws a FormatException for
                // text that does not.
                string sString = BeanFactory.getLanguageContent(Convert.ToInt32(tTempKey));
                if (tParas != null)
                {
                    // Group i of sPara belongs to key i of sDesc, so the two lists are expected to
                    // have the same number of entries.
                    string tStrTemp = tParas[i];
                    string[] tSubStrTemps = tStrTemp.split('+');
                    if (tSubStrTemps != null)
                    {
                        for (int j = 0; j < tSubStrTemps.Length; j++)
                        {
                            string str = tSubStrTemps[j];
                            // An argument wrapped in single quotes is itself a language id: the
                            // quotes are removed and the argument is replaced with that entry's
                            // text before formatting.
                            if (str.Contains("'"))
                            {

                                str = tSubStrTemps[j].Replace("'", string.Empty);
                                tSubStrTemps[j] = BeanFactory.getLanguageContent(Convert.ToInt32(str));
                            }
                        }
                        // The arguments array fills the {0}, {1}… placeholders of the key's text
                        // in order.
                        tStr += string.Format(sString, tSubStrTemps);
                    }
                    else
                    {
                        tStr += sString;
                    }
                }
                else
                {
                    tStr += sString;
                }

                if (i != tKeys.Length - 1)
                {
                    tStr += "\n ";
                }
            }
            ui_JianShaoNaijiuText.text = tStr;
            // The text bounds are refitted to the content so the multi-line summary gets its full
            // height.
            ZUITools.FixTextBoundsToItsContent(ui_JianShaoNaijiuText, false, true);
            ui_JianShaoNaijiuText.gameObject.SetActive(true);

        }
        else
        {
            ui_JianShaoNaijiuText.gameObject.SetActive(false);
        }

        ui_OccupyLandText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the viewer's hero list: a cloned title row first, then one cloned cell per hero of
    /// selfUserInf in location order.
    /// </summary>
    private void displayMyHeros()
    {
        // Same clearing pattern as in isShowAward: i stays 0 and the first child is destroyed
        // until none remain.
        for (int i = 0; i < ui_BattleMyHerosPanel.childCount; i--, i++)
        {
            GameObject.DestroyImmediate((ui_BattleMyHerosPanel.GetChild(i)).gameObject);
        }
        GameObject go1 = GameObject.Instantiate(ui_HeroTitleImageBg.gameObject) as GameObject;
        go1.transform.SetParent(ui_BattleMyHerosPanel);
        go1.transform.localScale = Vector3.one;
        go1.transform.localPosition = Vector3.zero;
        HeroTitleComponent heroTitle = new HeroTitleComponent();
        heroTitle.DoStart(go1);
        go1.SetActive(true);

        // Sorting changes selfUserInf.heros in place, and onShare later depends on this order.
        selfUserInf.heros.Sort(SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation);


        for (int i = 0; i < selfUserInf.heros.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ui_HeroCellPanel.gameObject) as GameObject;
            go.transform.SetParent(ui_BattleMyHerosPanel);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            BattleMyHeroComponent battleMyHero = new BattleMyHeroComponent();
            battleMyHero.DoStart(go, selfUserInf.heros[i]);
            go.SetActive(true);
        }

        var uiScrollRectEx = ui_BattleMyHerosList.gameObject.getComponent<UIScrollRectEx>();
        var offset = uiScrollRectEx.GetOffset();
        uiScrollRectEx.EnableAllChildren();
        uiScrollRectEx.ReListChildern();
        uiScrollRectEx.Reposition(true, true);
        uiScrollRectEx.GotoOffset(offset);
        ui_BattleMyHerosList.gameObject.getComponent<ScrollRect>().vertical = false;
        // The list takes the panel's size after the rows are added; EnableAllChildren runs again
        // after the resize.
        ui_BattleMyHerosList.gameObject.GetComponent<RectTransform>().sizeDelta = ui_BattleMyHerosPanel.gameObject.GetComponent<RectTransform>().sizeDelta;
        uiScrollRectEx.EnableAllChildren();

    }

    /// <summary>
    /// Shares the report only when both sides have heroes; otherwise it shows a notice.
    /// </summary>
    private void onShare()
    {
        if (selfUserInf.heros.Count > 0 && EmenyUserInf.heros.Count > 0)
        {
            // The viewer's heroes are sorted by location and the enemy's in reverse, so the last
            // element of each list is the viewer's last and the enemy's first by location.
            selfUserInf.heros.Sort(SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation);
            EmenyUserInf.heros.Sort((obj1, obj2) => { return -SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation(obj1, obj2); });

            // The message always gets exactly seven parameters, in this order: attacking hero,
            // defending hero, star name, land name, land level, x, y. A missing table row adds an
            // empty type 0 entry, so the positions never shift.
            ServerWordData langData = new ServerWordData();
            langData.content = string.Empty;
            langData.languageId = 10364;
            t_herolistBean exAttackHerosBean = null;
            t_herolistBean exDefendHerosBean = null;

            // Attacker and defender are chosen by comparing against the logged-in user's id, not
            // the curUId passed to DoStart.
            if (curBattleReportData.atkUId == DataMgr.Singleton.user.userId)
            {          
                exAttackHerosBean = BeanFactory.getHerolistBean(selfUserInf.heros[selfUserInf.heros.Count - 1].cId);
                exDefendHerosBean = BeanFactory.getHerolistBean(EmenyUserInf.heros[EmenyUserInf.heros.Count - 1].cId);
                
            }
            else
            {  
                exAttackHerosBean = BeanFactory.getHerolistBean(EmenyUserInf.heros[EmenyUserInf.heros.Count - 1].cId);
                exDefendHerosBean = BeanFactory.getHerolistBean(selfUserInf.heros[selfUserInf.heros.Count - 1].cId);
            }


            if (exAttackHerosBean != null)
            {
                // Names read from tables are added as type 1; literal text and empty slots are
                // added as type 0.
                langData.parms.Add(new LanguageParmDate() { type = 1, parm = exAttackHerosBean.m_name });
            }
            else
            {
                langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
            }

            if (exDefendHerosBean != null)
            {
                langData.parms.Add(new LanguageParmDate() { type = 1, parm = exDefendHerosBean.m_name });
            }
            else
            {
                langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
            }

            t_starDesBean starDesBean = BeanFactory.getStarDesBean(curBattleReportData.starId);
            if (starDesBean != null)
            {
                langData.parms.Add(new LanguageParmDate() { type = 1, parm = starDesBean.m_name });
            }
            else
            {
                langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
            }

            string tiledName = string.Empty;
            if (curBattleReportData.tiledName.isNullOrEmpty() || curBattleReportData.tiledName.Equals(string.Empty))
            {
                var landNameBean = BeanFactory.getLandNameBeanById(curBattleReportData.tiledType);
                if (landNameBean != null)
                {
                    langData.parms.Add(new LanguageParmDate() { type = 1, parm = landNameBean.m_name });
                    langData.parms.Add(new LanguageParmDate() { type = 0, parm = "Lv." + landNameBean.level });
                }
                else
                {
                    langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
                    langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
                }
            }
            else
            {
                // A custom tile name fills the name slot, and the level slot stays empty so the
                // count stays at seven.
                tiledName = curBattleReportData.tiledName;
                langData.parms.Add(new LanguageParmDate() { type = 0, parm = tiledName });
                langData.parms.Add(new LanguageParmDate() { type = 0, parm = string.Empty });
            }


            langData.parms.Add(new LanguageParmDate() { type = 0, parm = curBattleReportData.x.ToString() });
            langData.parms.Add(new LanguageParmDate() { type = 0, parm = curBattleReportData.y.ToString() });



            // Share id is the report id, then the owner id, then the type, joined by '+': for
            // example report 55 and user 9 give "55+9+0". Reports of another type use the union id
            // and a literal 1.
            string id = string.Empty;
            if (curBattleReportData.type == 0)
            {
                id = curBattleReportData.warReportId + "+" + DataMgr.Singleton.user.userId + "+" + curBattleReportData.type;
            }
            else
            {
                id = curBattleReportData.warReportId + "+" + DataMgr.Singleton.user.myUnion.unionId + "+" + 1;
            }
            SingletonEx<BattleReportCtr>.Singleton.shareReport(id, langData);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10363), 2, true);
        }
    }

    private string getHeroNameById(int heroId)
    {
        string tStrHeroName = string.Empty;
        t_herolistBean tHerolistBean = BeanFactory.getHerolistBean(heroId);
        tStrHeroName = tHerolistBean.name;
        return tStrHeroName;
    }
    private void onDisplayBattle()
    {
        // Battles where both user ids are positive, or tiles of level 4 and up, first ask the
        // sub-package check; a true result stops the replay here.
        if (curBattleReportData.atkUId > 0 && curBattleReportData.dfdUId > 0 || curBattleReportData.tiledLevel >= 4)
        {
            if (SingletonTemplate<SubPackageCom>.Singleton.tipDownLoadWhenOpenView())
            {
                return;
            }
        }
        SingletonEx<BattleCtr>.Singleton.ReqToEnterBattleScene(curBattleReportData, curUId, curUnId);
    }

    private void onDisplayTextReport()
    {
        SingletonEx<WarReportCtr>.Singleton.show(curBattleReportData, curUId, curUnId);
    }

    /// <summary>
    /// Opens a single-button popup with the coordinates and passes moveToPos as the button
    /// callback.
    /// </summary>
    private void onLocation()
    {
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), string.Format(BeanFactory.getLanguageContent(10085), curBattleReportData.x+"",curBattleReportData.y+""),
          PopupBtnType.SingleBtn, null,moveToPos, null, null, null);
    }
    /// <summary>
    /// Closes the report views before moving the map to the report's x and y. The views still close
    /// when the report is null.
    /// </summary>
    private void moveToPos()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView(false, null);
        SingletonEx<UnionMainCtr>.Singleton.closeView(null);
        if (curBattleReportData == null)
        {
            return;
        }
        Vector2 tPoint = new Vector2(curBattleReportData.x, curBattleReportData.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(tPoint, null);
    }
}

/// <summary>
/// Draws one side of a report: title and sprite for attack or defence, the player and union names,
/// one cloned card per hero, and the surviving soldiers against the starting total.
/// </summary>
public class ReportTroopComponent : ComponentEx
{
    public Text ui_ReportNameText;
    public Image ui_SoldierNumSlider;
    public Image ui_ReportTroopType;
    public Text ui_ReportSoldierNum;
    public Text ui_ReportUnionName;
    public Transform ui_HeroContent;
    public Transform ui_HeroCardPanel;
    public ReportTroopComponent() { }

    /// <summary>
    /// isAttack picks the title and sprite, and troopIsLeft picks the hero order. The viewer's name
    /// decides whether the cards are drawn as the owner's.
    /// </summary>
    public void DoStart(GameObject go, WarUser userInfo, bool isAttack, long curReportOwnUTd, string curUserName, bool troopIsLeft)
    {

        this.AutoSetGoProperty<ReportTroopComponent>(this, go);
        // Clears cards left from an earlier call: i stays 0 and the first child is destroyed until
        // none remain.
        for (int i = 0; i < ui_HeroContent.childCount; i--, i++)
        {
            GameObject.DestroyImmediate((ui_HeroContent.GetChild(i)).gameObject);
        }
        string tStrTitle = string.Empty;
        if (isAttack)
        {
            tStrTitle = BeanFactory.getLanguageContent(10086);
            //重新拼接战报图片
            Res.Singleton.SetImageSprite(ui_ReportTroopType, "zhanbao_jinggong");

            userInfo.heros.Sort(SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation);
        }
        else
        {
            tStrTitle = BeanFactory.getLanguageContent(10087);
            //重新拼接战报图片
            Res.Singleton.SetImageSprite(ui_ReportTroopType, "zhanbao_fangyu");
            userInfo.heros.Sort(SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation);
        }
        ui_ReportNameText.text = tStrTitle + " " + "<color=white>" + userInfo.userName + "</color>";
        // The union line shows only when the user has a union name.
        if (!userInfo.unionName.isNullOrEmpty())
        {
            ui_ReportUnionName.text = BeanFactory.getLanguageContent(10088) + " " + userInfo.unionName;
            ui_ReportUnionName.gameObject.SetActive(true);
        }
        else
        {
            ui_ReportUnionName.gameObject.SetActive(false);
        }
        bool isOwner = true;
        // A side counts as the viewer's own when its user name equals the viewer's name; that flag
        // is passed to each card.
        if (curUserName == userInfo.userName)
        {
            isOwner = true;
        }
        else
        {
            isOwner = false;
        }

        // The right-hand side is sorted in reverse after the ascending sort above, so the two
        // panels mirror each other by location.
        if (!troopIsLeft)
        {
            userInfo.heros.Sort((obj1, obj2) => { return -SingletonEx<BattleReportCtr>.Singleton.SortHeroInfoByLocation(obj1, obj2); });
        }

        // Soldier counts are summed across heroes: starting counts 100 and 200 with ending counts
        // 50 and 100 give "150/300" and a fill of 0.5.
        int total = 0;
        int end = 0;
        for (int i = 0; i < userInfo.heros.Count; i++)
        {
            total += userInfo.heros[i].soldierBegin;
            end += userInfo.heros[i].soldierEnd;
            GameObject go1 = GameObject.Instantiate(ui_HeroCardPanel.gameObject) as GameObject;
            go1.transform.SetParent(ui_HeroContent);
            go1.transform.localScale = Vector3.one;
            go1.transform.localPosition = Vector3.zero;
            BattleHeroCardComponent itemCell = new BattleHeroCardComponent();
            itemCell.DoStart(go1, userInfo.heros[i],isOwner);
            go1.SetActive(true);
        }
        ui_ReportSoldierNum.text = "<color=white>" + end + "</color>" + "/" + total;
        ui_SoldierNumSlider.fillAmount = (float)end / total;
    }

}
