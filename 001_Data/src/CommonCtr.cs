/*
 * Acts as the controller for a shared UI layer: most calls forward to CommonView, and the guarded
 * ones return early when the view or its RootObject is missing, so they do nothing before the view
 * loads. Popups are built by cloning a second- or third-level template and wrapping the clone in a
 * PopUpView. Each popup is pushed onto popViewStack and, as a pair, SceneType.commonTip is pushed
 * onto WindowMgr. hidePopUpView pops both, so every show needs exactly one hide to keep the two
 * stacks in step. Init must run first because it creates the stack. The quit tip and UI cameras
 * use similar show/hide pairs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Message;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CommonCtr : Controller<CommonCtr>
{
    public CommonCtr() : base()
    {
	}

	/// <summary>
	/// Holds open popups last-in first-out; every entry matches one commonTip push on WindowMgr,
	/// and hiding always removes the newest popup first.
	/// </summary>
	public Stack<PopUpView> popViewStack;
    public CommonView view;

    private CommonModel _model;
    /// <summary>
    /// Created lazily on the first read; assigning null makes the next read build a fresh, empty
    /// CommonModel.
    /// </summary>
    public CommonModel Model
    {
        get
        {
            if (_model == null)
            {
                _model =   new CommonModel(); 
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }
    
    public bool loadMain = false;
    int i = 0;
    public override void Init()
    {
	    base.Init();
        // Any show or hide call made before Init runs finds this stack null.
        popViewStack = new Stack<PopUpView>();
        ServerNotifyMgr.Singleton.initService(); //服务器通知
    }

    /// <summary>
    /// Guarded by isLoadView, unlike the effect helpers below, which call view directly and need
    /// view to be set.
    /// </summary>
    public void ShowAllEffect(bool isShow = true)
    {
        if (isLoadView())
        {
            view.ShowAllEffect(isShow);
        }
    }

    public void addEffect(string name, RawImage rawimage)
    {
        view.addEffect(name, rawimage);
    }
    public void addEffect(string name,RawImage rawimage,string eftName)
    {
        view.addEffect(name, rawimage, eftName);
    }
    public void removeEffect(string name)
    {
        view.removeEffect(name);
    }

    public GameObject getEffect(string name)
    {
        return view.getEffect(name);
    }

    public void effectComplete(string name,UnityAction onComplete = null)
    {
        view.onCompeleteEffect(name, onComplete);
    }

    public void showMouseEffect(Vector2 vector2)
    {
        // Checks both view and RootObject, because a view object can exist before its UI root is
        // loaded.
        if (view != null && view.RootObject != null)
        {
            view.showScreenHit(vector2);  
        }  
    }

    //显示二级界面
    bool isHideGuidePanel;
    /// <summary>
    /// All three overloads build a second-level popup and then set its title from an enum, a
    /// language id or a string; the PopUpView is returned so callers can chain more setters.
    /// </summary>
    public PopUpView showSecondView<T>(T content, EnumPopupTitleType type) { return showSecondViewContent(content).setTitle(type);}
    public PopUpView showSecondView<T>(T content, int languageId) { return showSecondViewContent(content).setTitle(languageId); }
    public PopUpView showSecondView<T>(T content, string title = null) { return showSecondViewContent(content).setTitle(title); }
    private PopUpView showSecondViewContent<T>(T content)
    {
        return showPopUpView<T>(content);
    }

    //显示三级界面
    public PopUpView showThirdView<T>(T content, EnumPopupTitleType type) { return showThirdViewContent(content).setTitle(type); }
    public PopUpView showThirdView<T>(T content, int languageId) { return showThirdViewContent(content).setTitle(languageId); }
    public PopUpView showThirdView<T>(T content, string title = null) { return showThirdViewContent(content).setTitle(title); }
    /// <summary>
    /// Public, unlike the second-level version, so the helpers below can chain setTitle, setType
    /// and setOk onto the bare third-level popup themselves.
    /// </summary>
    public PopUpView showThirdViewContent<T>(T content)
    {
        return showPopUpView (content, false);
    }

    /// <summary>
    /// Has no view guard, so view and its popup templates must already exist; isSecond true selects
    /// the second-level template and type, false the third-level ones.
    /// </summary>
    private PopUpView showPopUpView<T>(T content ,bool isSecond =true)
    {
        GameObject go = null;
        if (isSecond)
            go = GameObject.Instantiate(view.ui_secondPopView.gameObject);
        else
            go = GameObject.Instantiate(view.ui_thirdPopView.gameObject);

        PopupViewType type = isSecond ? PopupViewType.second : PopupViewType.third;

        PopUpView popView = new PopUpView();
        // DoStart takes the fresh clone, and setContent runs after it.
        popView.DoStart(go, type);
        popView.setContent(content);
        // The push onto popViewStack and the WindowMgr push are paired; hidePopUpView undoes both
        // together.
        popViewStack.Push(popView);
        push();

        return popView;
    }

    private void push()
    {
        WindowMgr.Singleton.pushCommonView(SceneType.commonTip);
    }

    /// <summary>
    /// Sets the title, buttons and handlers in one call through popview.ShowThirdView instead of
    /// setContent, and returns null when the view is not loaded, so callers must check the result.
    /// </summary>
    public PopUpView ShowThirdView<T>(string title, T content
                                          , PopupBtnType type = PopupBtnType.DoubleBtn
                                          , string okStr = null, UnityAction okHandle = null
                                          , string cancelStr = null, UnityAction cancelHandle = null
                                          , UnityAction closeHandle = null)
    {
        if (view != null && view.RootObject != null)
        {
            GameObject go = GameObject.Instantiate(view.ui_thirdPopView.gameObject);
            PopUpView popview = new PopUpView();
            popview.DoStart(go, PopupViewType.third);
            popview.ShowThirdView(title, content, type, okStr, okHandle,
                                  cancelStr, cancelHandle, closeHandle);
            popViewStack.Push(popview);
            push();
            return popview;
        }
        return null;
    }

    public void giveUpTile(TileTypeEnum type, UnityEngine.Vector2 coord)
    {
        if (view != null)
        {
            if (view.RootObject != null && view.giveUpTileView != null)
            {
                view.giveUpTileView.giveUpTile(type, coord);
            }
        }
    }

    /// <summary>
    /// Each pass pops one popup, so the loop ends once the stack is empty and leaves WindowMgr with
    /// one commonTip pop per removed popup.
    /// </summary>
    public void hideAllPopUpView()
    {
        while (popViewStack.Count > 0)
        {
            hidePopUpView();
        }
    }

    /// <summary>
    /// Does nothing on an empty stack, and the callback is then not called; otherwise the callback
    /// runs after the pop but before the popup is reset.
    /// </summary>
    public void hidePopUpView(UnityAction callback = null)
    {
        if (popViewStack.Count > 0)
        {
            PopUpView v = popViewStack.Pop();
            if (callback != null)
            {
                callback();
            }
            v.reset();
            WindowMgr.Singleton.popCommonView(SceneType.commonTip);
        }
    }

    /// <summary>
    /// Does nothing if the view is not loaded; the caller's handle receives the entered string.
    /// </summary>
    public void showInputText(string title, string placeholderStr, UnityAction<string> callBackHandle, int charLimit = 0)
    {
        if (view != null && view.RootObject != null)
        {
            view.commonInputTextComp.show(title, placeholderStr, callBackHandle, charLimit);
        }
    }
    /// <summary>
    /// Returns string.Empty when the view is not loaded, so an empty result can mean either no
    /// input or no view.
    /// </summary>
    public string getInputText()
    {
        if (view != null && view.RootObject != null)
        {
           return view.commonInputTextComp.getInputStr();
        }
        return string.Empty;
    }

    public void showRollNotifier(string str)
    {
        if (view != null && view.RootObject != null)
        {
            view.rollNoyifierComp.addNotify(str);
        }
    }

    public void showTextTipWithNOBtn(int title, string content)
    {
        if (view != null && view.RootObject != null)
        {
            // The text goes into the shared TextTipViewComponent, and its transform becomes the
            // popup content, so at most one such tip shows its own text at a time.
            view.TextTipViewComponent.displayText(content);
            showThirdViewContent(view.TextTipViewComponent.go.transform)
                   .setTitle(title)
                   .setType(PopupBtnType.Custom, null, null, null, null);
        }
    }

    public void showTextTipWithNOBtn(int titleId, int contentId)
    {
        if (view != null && view.RootObject != null)
        {
            // Turns the content id into text through BeanFactory, then reuses the string overload.
            string str = BeanFactory.getLanguageContent(contentId);
            showTextTipWithNOBtn(titleId, str);
        }
    }
 
    public void showSkillDetailWithConfig(int skillBaseId)
    {
        if (view != null && view.RootObject != null)
        {
            // The skill-detail methods differ only in how they build the SkillModel and which
            // SkillDetailHandle and show method they use; the three normal ones all end in
            // showNormalView.
            SkillModel skillModel = new SkillModel(skillBaseId);
            view.skillDetailView.updateData(skillModel, SkillDetailHandle.normal);
            view.skillDetailView.showNormalView();
        }
    }

    public void showSkillDetailWithUserHero(Hero hero,int skillPos)
    {
        if (view != null && view.RootObject != null)
        {
            SkillModel skillModel = new SkillModel(hero, skillPos);
            view.skillDetailView.updateData(skillModel, SkillDetailHandle.normal);
            view.skillDetailView.showNormalView();
        }
    }

    public void showSkillDetailWithSkillInfo(SkillInfo skillInfo)
    {
        if (view != null && view.RootObject != null)
        {
            SkillModel skillModel = new SkillModel(skillInfo);
            view.skillDetailView.updateData(skillModel, SkillDetailHandle.normal);
            view.skillDetailView.showNormalView();
        }
    }

    public void showSkillDetailWithHeroStudy(SkillInfo skillInfo, long heroId,int skillPos)
    {
        if (view != null && view.RootObject != null)
        {
            SkillModel skillModel = new SkillModel(skillInfo);
            view.skillDetailView.updateData(skillModel, SkillDetailHandle.heroStudy);
            // The heroStudy handle is paired with showHeroStudySkill, which also receives the hero
            // id and skill position.
            view.skillDetailView.showHeroStudySkill(heroId, skillPos);
        }
    }

    /// <summary>
    /// decomposeHeroId defaults to -1 when no hero id is supplied.
    /// </summary>
    public void ShowSkillDetailByDecompose(int skillBaseId, long decomposeHeroId =-1)
    {
        if (view != null && view.RootObject != null)
        {
            SkillModel skillModel = new SkillModel(skillBaseId);
            view.skillDetailView.updateData(skillModel, SkillDetailHandle.decompose);
            view.skillDetailView.showDecomposeSkill(decomposeHeroId);
        }
    }

    public void showWeakGuideTipsView(WeakGuideTipEnum weakGuideEnum)
    {
        if (view != null && view.RootObject != null)
        {
            view.weakGuideTipView.display(weakGuideEnum);
        }
    }

    public void showCreatUnionMarkView(int starId, Point point, string targName)
    {
        if (view != null && view.RootObject != null)
        {
            view.createUnionMarkComponent.init(starId, point, targName);
            // The component is initialised before its transform is placed into the popup, and its
            // onSureClicl handler is wired as the OK action.
            showThirdViewContent(view.createUnionMarkComponent.go.transform)
                .setTitle(20088)
                .setOk(null, view.createUnionMarkComponent.onSureClicl);
        }
    }

    public void showUnionMarkDetailView(UnionMarkInfo info,bool isGuest)
    {
        if (view != null && view.RootObject != null)
        {
            view.unionMarkDetailComponent.showDetailData(info, isGuest);
            
            // For example, a guest who holds the waijiao right still gets SingleBtn; only a
            // non-guest with that right gets DoubleBtn. deletemark is passed in both cases.
            bool showMarkBtn = !isGuest && ToolsEx.hasUnionRight(ToolsEx.UnionRightType.waijiao);
            showThirdViewContent(view.unionMarkDetailComponent.go.transform)
                .setTitle(20096)
                .setType(showMarkBtn ? PopupBtnType.DoubleBtn : PopupBtnType.SingleBtn, BeanFactory.getLanguageContent(20100), view.unionMarkDetailComponent.deletemark,null,null);
        }
    }

    public void showAwardTipsView(List<PropItemInfo> list)
    {
        if (view != null && view.RootObject != null)
        {
            AudioAssetManager.Singleton.PlaySoundById(16);
            view.awardTipsComp.display(list);
        }
    }

    public void showMapMarkModifyPanel(MapMark mark)
    {
        if(view!=null && view.RootObject != null)
        {
            view.modifyMapMarkComp.display(mark);

            showThirdViewContent(view.modifyMapMarkComp.go.transform)
                .setType(PopupBtnType.SingleBtn)
                .setOk(null, view.modifyMapMarkComp.sureClick)
                .setTitle(mark.uId != 0 ? 20207 : 20206);
        }
    }

    public void showQuitTipView()
    {
        if (view != null && view.quitGameTipComp != null && view.ui_QuitTipView != null)
        {
            // Hides the guide panel only if the guide is open, the panel is visible and it was not
            // already hidden here; isHideGuidePanel records this so hideQuitTipView restores only
            // what this method hid.
            if (view.ui_GuideView != null && SingletonEx<GuideCtr>.Singleton.isGuideOpen && view.ui_GuideView.gameObject.activeSelf && !isHideGuidePanel)
            {
                view.ui_GuideView.gameObject.SetActive(false);
                isHideGuidePanel = true;
            }
            view.quitGameTipComp.displayData();
            // Pushes commonQuit, which is separate from the commonTip entries that popups use;
            // hideQuitTipView pops it.
            WindowMgr.Singleton.pushCommonView(SceneType.commonQuit);
        }
    }

    public void hideQuitTipView()
    {
        if (view != null && view.quitGameTipComp != null && view.ui_QuitTipView != null)
        {
            // Mirrors the check in showQuitTipView: the panel is reactivated only when it is
            // inactive and the flag shows this class hid it.
            if (view.ui_GuideView != null && SingletonEx<GuideCtr>.Singleton.isGuideOpen && !view.ui_GuideView.gameObject.activeSelf && isHideGuidePanel)
            {
                view.ui_GuideView.gameObject.SetActive(true);
                isHideGuidePanel = false;
            }
            view.ui_QuitTipView.gameObject.SetActive(false);
            WindowMgr.Singleton.popCommonView(SceneType.commonQuit);
        }
    }

     /// <summary>
    /// 使用后 不要忘记调用 CloseUICamera  关闭掉
    /// </summary>  
    /// <param name="type"></param>
    /// <returns></returns>
    public Camera GetUICamera(UICameraEnum type)
    {
        // Turns the camera and its GameObject on only if the camera component is disabled; the
        // result can be null when view has no camera of that type.
        Camera ca = view.GetCamera(type);
        if (ca != null && !ca.enabled)
        {
            ca.enabled = true;
            ca.gameObject.SetActive(true);
        }
        return ca;
    }

    /// <summary>
    /// 设置地图场景Camera
    /// </summary>
    /// <param name="camera"></param>
    public void SetMapCamera(Camera camara)
    {
        view.Camera_map = camara;
    }

    public bool isLoadView()
    {
        return view != null && view.RootObject != null;
    }
                                                    
    /// <summary>
    /// 关闭没有用的Caemra
    /// </summary>
    public void CloseUICamera(UICameraEnum type)
    {
        // Disables only the Camera component and leaves its GameObject active, so a later
        // GetUICamera only has to re-enable the component.
        Camera ca = view.GetCamera(type);
        if (ca.enabled)
        {
            ca.enabled = false;
        }
    }
    /// <summary>
    /// 改变界面资源加载监听
    /// </summary>
    /// <param name="isOpen"></param>
    public void ChangeListener(bool isOpen)
    {
        view.ChangeListener(isOpen);
    }

    public void ChangeInputStatus(bool isOpen)
    {
        // Checks only that view is non-null, not RootObject.
        if (view == null) return;
        view.ChangeInputStatus(isOpen);
    }



    public void createNewbie(GameObject go)
    {
        if (view != null && view.RootObject != null)
            view.createNewbie(go);
    }

    public void createWeakGuide(GameObject go, int guideId, BaseEvent evt =null)
    {
        if (view != null && view.RootObject != null)
            view.createWeakGuide(go, guideId, evt);
    }

    public void closeGuideView()
    {
        if (isLoadView())
            view.closeGuideChildView();
    }

    public bool guideIsNull()
    {
        // Returns true when the view is not loaded, so callers treat a missing view the same as
        // having no weak guide.
        if (!isLoadView())
            return true;
        else
            return view.curWeakGuideIsNull();
    }

    public void displayGuide()
    {
        // Checks this instance's view but calls displayGuide through CommonCtr.Singleton.view.
        if (view != null && view.RootObject != null)
            CommonCtr.Singleton.view.displayGuide();
    }

    public Transform getNewBieTans()
    {     
        if (view != null && view.RootObject != null)
            return view.ui_GuideView;
        return null;
    }

    /// <summary>
    /// Returns false when the view is not loaded.
    /// </summary>
    public bool isViewShowInViewPoolPanel()
    {
        if (view != null && view.RootObject != null)
            return view.isViewShowInViewPoolPanel();

        return false ;
    }
}
