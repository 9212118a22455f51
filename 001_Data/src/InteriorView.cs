/*
 * Builds and runs the interior screen, which has three working tabs, each backed by a component.
 * ShuishouComp and HeishiComp are created up front and restarted every time their tab is picked.
 * QianchengComp is created on the first pick of its tab and then kept. OnLoadCompleted registers
 * the view with InteriorCtr, fills the labels and hooks the tab callback. The controller then
 * calls the public refresh methods, which act only when the matching panel is active. Back closes
 * an open sub-panel of the third tab before leaving the screen, and OnDestroy removes the
 * listeners and the registration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Message;

public class InteriorView : UIView {
    public Transform ui_InteriorInterfaceView;
    public Button ui_BackButton;
    public Text ui_TitleText;
    public Transform ui_DownPanel;
    public ZUITable ui_InteriorTag;

    public Text ui_ShuishouText;
    public Text ui_HeishiText;
    public Text ui_QianchengText;
    public Text ui_LiulangText;
    public ZUITitleChangeTextByName ui_LiulangTag;

    public Transform ui_ShuishouPanel;
    public Transform ui_HeishiPanel;
    public Transform ui_QianchengPanel;
    public Transform ui_LiulangPanel;

    private ShuishouComp shuishouComp;
    private HeishiComp heishiComp;
    private QianchengComp qianchengComp;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        // This registration lets InteriorCtr forward server replies here. OnDestroy sets it back
        // to null.
        SingletonEx<InteriorCtr>.Singleton.view = this;

        RootObject.SetActive(true);
        ui_InteriorInterfaceView.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ZUIFixScreen.init(ui_DownPanel);

        ui_TitleText.text = BeanFactory.getLanguageContent(10091);
        shuishouComp = new ShuishouComp();
        heishiComp = new HeishiComp();
        // Stays null until tab 2 is first chosen. The null checks in Back and in the refresh
        // methods rely on this.
        qianchengComp = null;

        ui_ShuishouText.text = BeanFactory.getLanguageContent(10274);
        ui_HeishiText.text = BeanFactory.getLanguageContent(10094);
        ui_QianchengText.text = BeanFactory.getLanguageContent(10096);
        ui_LiulangText.text = BeanFactory.getLanguageContent(10097);
        ui_LiulangTag.gameObject.SetActive(false);
        ui_InteriorTag.AddChangeIndexCallback(onTableChanged);
        openWithAni();
    }

    public override void AddListener()
    {
        base.AddListener();

        ui_BackButton.onClick.AddListener(Back);

        GlobalED.Singleton.ED.addListener(EventId.onUpdateBuyResNum, refreshHeishiBuyResNum);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonEx<InteriorCtr>.Singleton.view = null;


        ui_BackButton.onClick.RemoveListener(Back);
        // Removing the same handler that AddListener added stops the global dispatcher from
        // calling into a destroyed view.
        GlobalED.Singleton.ED.removeListener(EventId.onUpdateBuyResNum, refreshHeishiBuyResNum);

        shuishouComp.DestoryComp();
    }

    private void refreshHeishiBuyResNum(BaseEvent evt)
    {
        if (ui_HeishiPanel.gameObject.activeSelf)
        {
            heishiComp.refreshBuyResNum();
        }
    }
    #region 系统功能
    private void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_InteriorInterfaceView.gameObject, () =>
        {
            //播放音效
            GlobalED.Singleton.ED.dispatchEvent(EventId.playSoundFile, null);
        });
    }

    public override void Back()
    {
        base.Back();
        // Order matters here. The city list panel closes first, then the confirm panel, and the
        // view is popped only when neither is open.
        if (qianchengComp != null && qianchengComp.ui_CitySelectPanel != null && qianchengComp.ui_CitySelectPanel.gameObject.activeSelf)
        {
            qianchengComp.hideSelectPanel();
        }
        else if (qianchengComp != null && qianchengComp.ui_QianchengSuerPanel != null && qianchengComp.ui_QianchengSuerPanel.gameObject.activeSelf)
        {
            qianchengComp.hideSurePanel();
        }
        else
        {
            UIMgr.Singleton.PopView();
        }
    }
    #endregion

    private void onTableChanged(int curIndex)
    {
        if (curIndex == 0)
        {
            shuishouComp.DoStart(ui_ShuishouPanel.gameObject);
        }
        else if (curIndex == 1)
        {
            heishiComp.DoStart(ui_HeishiPanel.gameObject);
        }
        else if (curIndex == 2)
        {
            // Unlike the other tabs, this component starts only once, so later picks of tab 2 keep
            // its selection and timer state.
            if (qianchengComp == null)
            {
                qianchengComp = new QianchengComp();
                qianchengComp.DoStart(ui_QianchengPanel.gameObject);
            }
        }
    }

    public void refreshTaxPanel()
    {
        if (ui_ShuishouPanel.gameObject.activeSelf)
        {
            shuishouComp.refreshView();
        }
    }

    /// <summary>
    /// Called by InteriorCtr after an exchange reply. It only refreshes when the panel is showing.
    /// </summary>
    public void refreshHeishiPanel()
    {
        if (ui_HeishiPanel.gameObject.activeSelf)
        {
            heishiComp.OnRefreshView();
        }
    }

    public void sliderValueChange(int idx ,float sliderValue)
    {
        if (ui_HeishiPanel.gameObject.activeSelf)
        {
            heishiComp.changeValue(idx, sliderValue);
        }
    }

    #region 迁城
    public void refreshQianchengmain()
    {
        if(qianchengComp != null)
        {
            qianchengComp.display();
        }
    }

    public void fenchengcellClikc(int cityId)
    {
        if(qianchengComp != null)
        {
            qianchengComp.oneCityCellClick(cityId);
        }
    }

    /// <summary>
    /// After the component handles success, Back runs, which closes an open sub-panel or pops the
    /// whole view.
    /// </summary>
    public void qianchengSuccess()
    {
        if(qianchengComp != null)
        {
            qianchengComp.qianchengSuccess();
        }
        Back();
    }
    #endregion
}
