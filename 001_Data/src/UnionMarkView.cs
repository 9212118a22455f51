/*
 * Screen listing the current union's marks. On load it registers itself with UnionMarkCtr, fits
 * the background, sets the localized titles and hides the cell template. It then draws the list
 * and plays the open animation. displayListData rebuilds all rows from the user's union
 * markInfoList every time, and UnionMarkCtr calls it again on its refresh event. Back pops the
 * view from UIMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Message;

public class UnionMarkView : UIView {
    #region view object
    public Transform ui_UnionMarkView;
    public Transform ui_ImageBg;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Button ui_HelpBtn;
    public Text ui_titleTxt1;
    public Text ui_titleTxt2;
    public Text ui_titleTxt3;
    public Text ui_titleTxt4;
    public Text ui_NOMarkTipTxt;
    public Transform ui_MarkListPanel;
    public Transform ui_MarkListView;
    public Transform ui_MarkListContent;
    public Transform ui_MarkCell;
    #endregion

    private UnionMarkDetailComponent detailComponent;

    public override void OnLoadCompleted() {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<UnionMarkCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_UnionMarkView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_ImageBg);
        ui_TitleText.text = BeanFactory.getLanguageContent(20088);
        ui_BackButton.onClick.AddListener(Back);
        ui_HelpBtn.onClick.AddListener(onhelp);
        ui_titleTxt1.text = BeanFactory.getLanguageContent(20089);
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20098);
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20091);
        ui_titleTxt4.text = BeanFactory.getLanguageContent(20092);
        ui_NOMarkTipTxt.text = BeanFactory.getLanguageContent(20093);

        // The template stays hidden and is only cloned. The no-mark tip is the default until
        // displayListData finds entries.
        ui_MarkCell.gameObject.SetActive(false);
        ui_NOMarkTipTxt.gameObject.SetActive(true);
        ui_MarkListPanel.gameObject.SetActive(false);
        displayListData();
        openWithAni();
    }

    public void onhelp() {
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 19815004);
    }

    private void openWithAni() {
        ToolsEx.showViewWithAni(ui_UnionMarkView.gameObject);
    }

    public override void Back() {
        base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true, null);
    }

    public void displayListData() {
        //先清空之前的数据
        for (int i = 0; i < ui_MarkListContent.childCount; i++) {
            DestroyImmediate(ui_MarkListContent.GetChild(i).gameObject);
            // Undoes the loop's i++ because DestroyImmediate removes the child at once and the
            // next child moves to index 0; without it every second row would survive.
            i--;
        }
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList != null && SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList.Count > 0) {
            ui_NOMarkTipTxt.gameObject.SetActive(false);
            ui_MarkListPanel.gameObject.SetActive(true);
            foreach (UnionMarkInfo info in SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList) {
                // Each mark gets a fresh clone of the template with its own MarkCellComponent;
                // scale and position are reset after reparenting.
                GameObject tmpGO= Instantiate<GameObject>(ui_MarkCell.gameObject);
                tmpGO.SetActive(true);
                tmpGO.transform.SetParent(ui_MarkListContent);
                tmpGO.transform.localScale = Vector3.one;
                tmpGO.transform.localPosition = Vector3.zero;
                MarkCellComponent coms = new MarkCellComponent();
                coms.DoStart(tmpGO);
                coms.initData(info);
            }
            UIScrollRectEx scrollrect = ui_MarkListView.gameObject.GetComponent<UIScrollRectEx>();
            // The offset read before ReListChildern and Reposition is handed back to GotoOffset
            // afterwards, so a rebuild returns the list to the same offset.
            float offset = scrollrect.GetOffset();
            scrollrect.ReListChildern();
            scrollrect.Reposition(true, true);
            scrollrect.GotoOffset(offset);
        } else {
            ui_NOMarkTipTxt.gameObject.SetActive(true);
            ui_MarkListPanel.gameObject.SetActive(false);
        }
    }
}
