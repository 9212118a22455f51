/*
 * Fills the build menu's count tip panel with two grids of CountTipCell rows, one per building
 * kind, listing each successive building's prestige cost. updateData builds '+'-joined strings: a
 * header pair, then "index+cost" rows, with "+1" appended when the cost exceeds the user's
 * prestige. updateContent destroys the old cells, instantiates new ones from ui_contentCell and
 * sizes each grid to its row count. ReDisplayListView then lays out the scroll view again, keeping
 * its offset. DoStart must receive the owning MapBuild before updateData runs, because the costs
 * and the OK button both use it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapBuildCountTip : ComponentEx
{
    MapBuild mapBuild;
    Text ui_titleText;
    public Transform ui_contentCell;
    public Text ui_desText;
    public Text ui_yaoSaiTitleText;
    public Text ui_fenChengTitleText;
    public Transform ui_yaoSaiGrid;
    public Transform ui_fenChengGrid;
    public Button ui_okButton;
    public Transform ui_arrowUp;
    public Transform ui_arrowDown;
    public UIScrollRectEx ui_ScrollView;

    /// <summary>
    /// Selects which grid updateContent and destoryCountTipCell act on.
    /// </summary>
    public enum contentType 
    {
        yaoSai = 1,
        fenCheng = 2,
    }
    public void DoStart(GameObject go, MapBuild mapBuild)
    {
        this.AutoSetGoProperty<MapBuildCountTip>(this, go,new object[0]);
        this.mapBuild = mapBuild;
        // Both scroll arrows start hidden; onScollBottom and onScollTop show one and hide the
        // other.
        ui_arrowDown.gameObject.SetActive(false);
        ui_arrowUp.gameObject.SetActive(false);
        addListeners();
    }

    void onScollBottom()
    {
        ui_arrowDown.gameObject.SetActive(true);
        ui_arrowUp.gameObject.SetActive(false);
    }

    void onScollTop()
    {
        ui_arrowDown.gameObject.SetActive(false);
        ui_arrowUp.gameObject.SetActive(true);
    }

    void addListeners()
    {
        removeListeners();
        this.ui_okButton.onClick.AddListener(hideView);
    }

    void removeListeners()
    {
        this.ui_okButton.onClick.RemoveListener(hideView);
    }

    public void updateData()
    {
        ui_desText.text = BeanFactory.getLanguageContent(30003);
        ui_yaoSaiTitleText.text = BeanFactory.getLanguageContent(30062);
        ui_fenChengTitleText.text = BeanFactory.getLanguageContent(30063);
        // Two language strings joined by '+', so CountTipCell puts one in each text. Being
        // non-numeric, both are shown blue.
        string firstContent =BeanFactory.getLanguageContent(30060) + "+" + BeanFactory.getLanguageContent(30010);
        string firstContent2 = BeanFactory.getLanguageContent(30061) + "+" + BeanFactory.getLanguageContent(30010);
        List<string> yaoSaiContent = new List<string>();
        yaoSaiContent.Add(firstContent);
        int prestige = SingletonEx<DataMgr>.Singleton.user.prestige.value;
        int disCount = mapBuild.disYaoSaiCount;
        int cout = 0;
        string seqNumStr = string.Empty;
        // The header is inserted again before row midCount. With disCount 8, midCount is 4, giving
        // the list header, rows 1-4, header, rows 5-8: 10 entries.
        int midCount = Mathf.CeilToInt(disCount / 2f);
        Debug.LogError(midCount);
        for (int i = 0; i < disCount; i++)
        {
            cout = (i+1);
            // Cost of row i. With first 20 and per 10, i = 3 gives 50; if prestige is 40, the
            // string is "4+50+1" and the cell is grayed.
            int disEnough = i * mapBuild.perYaoSaiAddPrestige + mapBuild.FirstYaoSaiPrestige;
            seqNumStr = cout.ToString() + "+" + disEnough.ToString();
            if (disEnough > prestige)
            {
                seqNumStr += "+1";
            }
            if (midCount == i)
            {
                yaoSaiContent.Add(firstContent);
            }
            yaoSaiContent.Add(seqNumStr);
        }
        List<string> fenChengContent = new List<string>();
        fenChengContent.Add(firstContent2);
        // fenCheng rows run up to maxFenChengCount, with the same midpoint header rule.
        midCount = Mathf.CeilToInt(mapBuild.maxFenChengCount/ 2f);
        for (int i = 0; i < mapBuild.maxFenChengCount; i++)
        {
            cout = (i + 1);
            int needPrestige = i * mapBuild.perFenChengAddPrestige + mapBuild.FirstFenChengPrestige;
            seqNumStr = cout.ToString() + "+" + needPrestige.ToString();
            if (needPrestige > prestige)
            {
                seqNumStr += "+1";
            }
            if (midCount == i)
            {
                fenChengContent.Add(firstContent2);
            }
            fenChengContent.Add(seqNumStr);
        }
        updateContent(yaoSaiContent, contentType.yaoSai);
        updateContent(fenChengContent, contentType.fenCheng);
        ReDisplayListView();
    }

    private void updateContent(List<string> content, contentType type)
    {
        // Old cells are cleared first so that reopening the tip does not accumulate rows.
        destoryCountTipCell(type);
        for (int i = 0; i < content.Count; i++)
        {
            GameObject countTipCellGo = Instantiate(ui_contentCell).gameObject;
            // Each cell's component binds to its own instantiated GameObject.
            CountTipCell countTipCell = new CountTipCell();
            countTipCell.DoStart(countTipCellGo);
            countTipCell.update(content[i]);
            switch (type)
            {
                case contentType.yaoSai:
                    countTipCellGo.transform.SetParent(ui_yaoSaiGrid);
                    break;
                case contentType.fenCheng:
                    countTipCellGo.transform.SetParent(ui_fenChengGrid);
                    break;
                default:
                    break;
            }
            // SetParent keeps the world transform by default, so local scale and position are
            // reset to sit in the grid.
            countTipCellGo.transform.localScale = Vector3.one;
            countTipCellGo.transform.localPosition = Vector3.zero;
        }
        // Height counts two cells per row, rounded up. For example, 10 entries give 5 rows, so the
        // height is cellSize.y * 5.
        int realHoriwhole = Mathf.CeilToInt(content.Count / 2f);
        switch (type)
        {
            case contentType.yaoSai:
                GridLayoutGroup gridLayout1 = ui_yaoSaiGrid.GetComponent<GridLayoutGroup>();
                ui_yaoSaiGrid.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(
                        ui_yaoSaiGrid.GetComponent<RectTransform>().sizeDelta.x,
                        gridLayout1.cellSize.y * realHoriwhole);
                break;
            case contentType.fenCheng:

                GridLayoutGroup gridLayout2 = ui_fenChengGrid.GetComponent<GridLayoutGroup>();
                ui_fenChengGrid.GetComponent<RectTransform>().sizeDelta =
    new Vector2(
        ui_fenChengGrid.GetComponent<RectTransform>().sizeDelta.x,
        gridLayout2.cellSize.y * realHoriwhole);
                break;
            default:
                break;
        }
    }
    public void ReDisplayListView()
    {
       // The offset is read before the children are listed and repositioned again, then restored,
       // so a refresh does not jump the scroll position.
       float offset=  ui_ScrollView.GetOffset();
        ui_ScrollView.ReListChildern();
        ui_ScrollView.Reposition(true, true);
        ui_ScrollView.GotoOffset(offset);
    }
    
    public void destoryCountTipCell(contentType type)
    {
        switch (type)
        {
            case contentType.yaoSai:
                // DestroyImmediate lowers childCount inside the loop. A deferred Destroy would
                // leave the count unchanged and the loop would not end.
                while (ui_yaoSaiGrid.transform.childCount > 0)
                {
                    Transform childTrans = ui_yaoSaiGrid.transform.GetChild(0);
                    DestroyImmediate(childTrans.gameObject);
                }
                break;
            case contentType.fenCheng:
                while (ui_fenChengGrid.transform.childCount > 0)
                {
                    Transform childTrans = ui_fenChengGrid.transform.GetChild(0);
                    DestroyImmediate(childTrans.gameObject);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Closing goes through MapBuild so its panel stack and close-button order stay in step.
    /// </summary>
    public void hideView()
    {
        mapBuild.hideChildView();
    }
}
