/*
 * Draws a soldier's tech tree from SoldierTechCtr's model, runs its upgrade and reset pop-up
 * panels, and counts down until resets are allowed again. On load it sets itself as the
 * controller's view, which is how the controller's refresh and showUpdatePanel reach it.
 * origin_Start builds its dictionaries and components and then draws once. displayTree creates the
 * cells and connector lines only on its first run; every call after that restyles the cells and
 * grays the lines of locked techs. Reset state is drawn when onUpdateResetTech fires, and a loop
 * timer updates the countdown text until it runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SoldierTechView : UIView
{
	#region //控件绑定

	//	这里自动生成绑定的控件
	public Transform ui_SoldierTechView ;
	public Button ui_ClosePanel ;
	public Button ui_BackButton ;
	public Transform ui_TechPane ;
	public Transform ui_TechCell ;
	public Transform ui_LeftAngLineImg ;
	public Transform ui_VerticalLineImg ;
	public Transform ui_TreeContent ;
	public Text ui_title1 ;
	public Text ui_TipTxt1 ;
	public Text ui_title2 ;
	public ZUIScrollText ui_TipTxt2 ;
	public Text ui_TipTxt3 ;
	public Button ui_okButton ;
	public Text ui_okButtonTxt ;
	public Button ui_ResetPanel ;
	public Text ui_ResetTitle ;
	public ZUIScrollText ui_ResetTip ;
	public Text ui_ResetTip1 ;
	public Button ui_ResetBtn ;
	public Text ui_ResetBtnTxt ;
	public Button ui_UpdatePanel ;

	#endregion

    /// <summary>
    /// Keyed by tech id from the model's beanDic. imgDic holds only the techs that have a connector
    /// line.
    /// </summary>
    private Dictionary<int,SoldierTechCellComponet> cellComDic ;
    private Dictionary<int, Image> imgDic ;
    private UpdateTechComponet updateTechComponet ;

    PopUpViewComp comp;
    PopUpViewComp updatecomp;
    PopUpViewComp resetcomp;
    /// <summary>
    /// Id of the running countdown timer. It is stopped before a new one starts and when the view
    /// is destroyed.
    /// </summary>
    long timerId;
    /// <summary>
    /// The countdown value shown in the texts, decreased by one on each timer tick.
    /// </summary>
    int remainTime;
    
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // The controller checks view and RootObject before calling in, so this has to be set
        // before any refresh can reach the screen.
        SingletonEx<SoldierTechCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        // Points this screen's canvas at the main UI camera.
        ui_SoldierTechView.gameObject.getComponent<Canvas> ().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }

    public override void origin_Start()
    {
        base.origin_Start();

        // The dictionaries are created here, before display(), because displayTree reads their
        // counts.
        cellComDic = new Dictionary<int, SoldierTechCellComponet>();
        imgDic = new Dictionary<int, Image>();
        updateTechComponet = new UpdateTechComponet();
        // The upgrade panel component is started once here and reused for each tech shown by
        // showUpdatepanel.
        updateTechComponet.DoStart(ui_UpdatePanel.gameObject);
        ui_title2.text = BeanFactory.getLanguageContent(16120008);
        ui_TipTxt1.text = BeanFactory.getLanguageContent(16120007);
        ui_okButtonTxt.text = BeanFactory.getLanguageContent(16120009);
        ui_ResetTitle.text = BeanFactory.getLanguageContent(16120012);
        ui_ResetBtnTxt.text = BeanFactory.getLanguageContent(16120009);
        ui_TipTxt3.gameObject.SetActive(false);
        display();

        // Only the main pop-up is started here; updatecomp and resetcomp start each time their
        // panel is shown.
        comp = new PopUpViewComp();
        comp.DoStart(ui_SoldierTechView.gameObject);
        updatecomp = new PopUpViewComp();
        resetcomp = new PopUpViewComp();
    }

    public override void Back()
    {
        base.Back();
        // Back closes the top layer first: the update panel, then the reset panel, and only then
        // the whole view, through its close animation followed by PopView.
        if (ui_UpdatePanel.gameObject.activeSelf)
        {
            hideUpdatepanel();
            return;
        }
        else if (ui_ResetPanel.gameObject.activeSelf)
        {
            hideResetPanel();
            return;
        }
        
        comp.onCloseCurScene(closeView);
    }

    void closeView()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView();
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();

        cellComDic.Clear();
        imgDic.Clear();
        // Stopping the timer keeps the countdown callback from writing to destroyed text.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
    }

    public override void AddListener()
    {
        base.AddListener();
        ui_ClosePanel.onClick.AddListener(Back);
        ui_BackButton.onClick.AddListener(Back);
        // The ok button opens the reset confirmation panel, and tapping that panel's background
        // closes it again.
        ui_okButton.onClick.AddListener(showResetPanel);
        ui_ResetPanel.onClick.AddListener(hideResetPanel);
        ui_ResetBtn.onClick.AddListener(resetCilck);
        ui_UpdatePanel.onClick.AddListener(hideUpdatepanel);
        // Reset info is redrawn whenever the controller handles a reset-count notice.
        GlobalED.addListener(EventId.onUpdateResetTech, displayResetInfo);
    }

    public void display(BaseEvent evt = null)
    {
        displayTree();
        displayOtherInfo();
        // Only the controller's refresh passes an event, so the update panel is refreshed after an
        // upgrade but not on the first draw.
        if (evt != null)
        {
            updateTechComponet.refresh();
        }
    }

    public void resetCilck()
    {
        // The reset is refused with a notice when no resets remain or the study point count is
        // zero. Otherwise the request is sent and the panel closes without waiting for the reply.
        if (SingletonEx<SoldierTechCtr>.Singleton.Model.getResetInfo().resetRemainCount == 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(16130002, 2);
            return;
        }

        if (SingletonEx<SoldierTechCtr>.Singleton.Model.getTechStudyPoint() == 0)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801179, 2);
            return;
        }
        
        SingletonEx<SoldierTechCtr>.Singleton.reqResetSoldierTechCount((SoldierType)SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.soldierType);
        hideResetPanel();
    }

    public void showResetPanel()
    {
        // The tip text is formatted with the model's current study point count.
        ui_ResetTip.SetText(BeanFactory.getLanguageContent(16120013).format( SingletonEx<SoldierTechCtr>.Singleton.Model.getTechStudyPoint().ToString()));
        ui_ResetPanel.gameObject.SetActive(true);
        resetcomp.DoStart(ui_ResetPanel.gameObject);
    }

    public void hideResetPanel()
    {
        resetcomp.onCloseCurScene(() =>
        {
            // The panel is hidden inside the close callback, after the pop-up's close step has
            // run.
            ui_ResetPanel.gameObject.SetActive(false);
            return;
        });
    }

    public void displayOtherInfo()
    {
        // title1 shows the soldier's tech point count.
        ui_title1.text = string.Format(BeanFactory.getLanguageContent(16120006), SingletonEx<SoldierTechCtr>.Singleton.Model.soldierData.techPointCount);;
        string str = SingletonEx<SoldierTechCtr>.Singleton.setTechPropTxt(SingletonEx<SoldierTechCtr>.Singleton.Model.beanDic.Values.ToList());
        if (string.IsNullOrEmpty(str))
        {
            // When no tech has a level, setTechPropTxt returns an empty string and this fallback
            // text is shown instead.
            str = BeanFactory.getLanguageContent(19801179);
        }
        ui_TipTxt2.SetText(str);
    }

    public void displayResetInfo(BaseEvent evt = null)
    {
        // The old timer is stopped first, so repeated notices or a finished countdown never leave
        // two timers running.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
        ResetData data = SingletonEx<SoldierTechCtr>.Singleton.Model.getResetInfo();
        if (data.resetRemainCount > 0)
        {
            ui_TipTxt3.gameObject.SetActive(false);
            ui_okButton.gameObject.setToGray(false);
            ui_ResetTip1.text = string.Format(BeanFactory.getLanguageContent(16120011), data.resetRemainCount);
            ui_ResetBtn.gameObject.setToGray(false);
        }
        else
        {
            ui_TipTxt3.gameObject.SetActive(true);
            // Until the first tick, both texts show a zero countdown.
            ui_TipTxt3.text = string.Format(BeanFactory.getLanguageContent(16120010), ToolsEx.CoverttoCountdownWithDay(0));
            ui_okButton.gameObject.setToGray(true);
            ui_ResetTip1.text = string.Format(BeanFactory.getLanguageContent(16120010), ToolsEx.CoverttoCountdownWithDay(0));
            ui_ResetBtn.gameObject.setToGray(true);
            // Resets are allowed again at resetRemainTime plus the config value with id 254 times
            // 3600000. For example, a value of 24 adds 86,400,000 to the stored time.
            // getRemainTime gives the time left until that point.
            remainTime = (int)ToolsEx.getRemainTime(data.resetRemainTime + BeanFactory.getAnythingBean(254).value * 3600000);
            // If that point has already passed, no timer starts and the texts keep the zero
            // countdown.
            if (remainTime> 0)
            {
                timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(1, resetTimerCallback, remainTime - 1);
            }
        }
    }

    public void resetTimerCallback()
    {
        // Each tick shows remainTime and then decreases it. Once it is below zero, or the text is
        // gone, displayResetInfo stops this timer and reads the reset data again.
        if (ui_TipTxt3 != null && remainTime >= 0)
        {
            ui_TipTxt3.text = string.Format(BeanFactory.getLanguageContent(16120010), ToolsEx.CoverttoCountdownWithDay(remainTime));
            ui_ResetTip1.text = string.Format(BeanFactory.getLanguageContent(16120010), ToolsEx.CoverttoCountdownWithDay(remainTime));
            remainTime--;
        }
        else
        {
            displayResetInfo();
        }
    }

    public void displayTree()
    {
        // The tree is built only when a dictionary is empty, so after the first draw later calls
        // just update the existing cells and lines.
        if (cellComDic.Count == 0 || imgDic.Count == 0)
        {
            // The loop step i--, i++ leaves i at 0, so each pass destroys the first child.
            // DestroyImmediate removes it at once, so childCount falls until the content is empty.
            for (int i = 0; i < ui_TreeContent.childCount; i--, i++)
            {
                GameObject.DestroyImmediate(ui_TreeContent.GetChild(i).gameObject);
            }
            cellComDic.Clear();
            imgDic.Clear();
            foreach (var item in SingletonEx<SoldierTechCtr>.Singleton.Model.beanDic)
            {
                GameObject go = GameObject.Instantiate(ui_TechCell.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                // position is "x;y" in the content's local space, and getPos returns the same
                // point as the line's end.
                int[] pos = item.Value.bean.position.splitToIntArray(';');
                go.transform.localPosition = new Vector3(pos[0], pos[1], 0);
                SoldierTechCellComponet com = new SoldierTechCellComponet();
                com.DoStart(go);
                cellComDic.Add(item.Key, com);

                // A connector is drawn only when the model returns an unlock point for this bean
                // and getLine finds a line type other than inVlaid.
                Message.Point starpoint = SingletonEx<SoldierTechCtr>.Singleton.Model.getUnlockPos(item.Value.bean);
                if (starpoint != null)
                {
                    Vector2 starPos = new Vector2(starpoint.x, starpoint.y);
                    Vector2 endpos = item.Value.getPos();
                    Image img = getLine(starPos, endpos);
                    if (img != null)
                    {
                        imgDic.Add(item.Key, img);
                    }
                }
            }
        }
        foreach(var item in cellComDic)
        {
            SoldierTechData data = null;
            if (SingletonEx<SoldierTechCtr>.Singleton.Model.beanDic.TryGetValue(item.Key, out data) && data != null)
            {
                item.Value.display(data);
            }
        }
        foreach (var item in imgDic)
        {
            SoldierTechData data = null;
            if (SingletonEx<SoldierTechCtr>.Singleton.Model.beanDic.TryGetValue(item.Key, out data) && data != null)
            {
                // Lines are grayed while the model reports their tech as locked, so they follow
                // the lock state on every refresh.
                item.Value.gameObject.setToGray(SingletonEx<SoldierTechCtr>.Singleton.Model.IsLocked(data.bean));
            }
        }
    }

    /// <summary>
    /// Picks a line type from the direction between the unlock point and the cell, then trims both
    /// ends so the line meets the cell edges. width 32 pulls each end in from the node center,
    /// deltaheight 3 shortens the end side a little more, and deltaal 8 shifts angled ends
    /// sideways. For example, start (0,0) and end (0,-200) give a vertical line from (0,-32) to
    /// (0,-171).
    /// </summary>
    private Image getLine (Vector2 starPos, Vector2 endPos)
    {
        TechLineType type = TechLineType.inVlaid;
        float deltax = endPos.x - starPos.x;
        float deltay = endPos.y - starPos.y;
        Vector2 LStarPos = new Vector2();
        Vector2 LEndPos = new Vector2();
        int width = 32;
        int deltaheight = 3;
        int deltaal = 8;
        if (deltay > 0)
        {
            type = TechLineType.inVlaid;
        }
        // On the same row the line is horizontal, and identical points give no line.
        if (deltay == 0)
        {
            if (deltax == 0)
            {
                type = TechLineType.inVlaid;
            }
            else if (deltax <0 )
            {
                type = TechLineType.left;
                LStarPos = new Vector2(starPos.x - width, starPos.y);
                LEndPos = new Vector2(endPos.x + width - deltaheight, endPos.y );
            }
            else
            {
                type = TechLineType.right;
                LStarPos = new Vector2(starPos.x + width, starPos.y);
                LEndPos = new Vector2(endPos.x - width + deltaheight, endPos.y);
            }
        }
        else if (deltax == 0)
        {
            // Equal columns with any row difference give a vertical line.
            type = TechLineType.vertica;
            LStarPos = new Vector2(starPos.x, starPos.y - width);
            LEndPos = new Vector2(endPos.x, endPos.y + width - deltaheight);
        }
        else if (deltax < 0)
        {
            // When both rows and columns differ, an angled line is used: leftAng when the cell
            // lies left of the start, rightAng otherwise.
            type = TechLineType.leftAng;
            LStarPos = new Vector2(starPos.x - width, starPos.y);
            LEndPos = new Vector2(endPos.x - deltaal, endPos.y + width - deltaheight);
        }
        else
        {
            type = TechLineType.rightAng;
            LStarPos = new Vector2(starPos.x + width, starPos.y);
            LEndPos = new Vector2(endPos.x + deltaal, endPos.y + width - deltaheight);
        }
        if (type == TechLineType.inVlaid)
        {
            return null;
        }
        return setImgLinePos(creatLineObj(type), type,LStarPos,LEndPos);
    }
    /// <summary>
    /// Clones the matching template into the tree content. Horizontal lines reuse the vertical
    /// template rotated by -90 or 90 degrees, and rightAng mirrors the angled template with a 180
    /// degree Y rotation. getLine never passes inVlaid.
    /// </summary>
    public Transform creatLineObj(TechLineType type)
    {
        GameObject go = null;
        switch (type)
        {
             case TechLineType.vertica:
                go = GameObject.Instantiate(ui_VerticalLineImg.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                break;
            case TechLineType.left:
                go = GameObject.Instantiate(ui_VerticalLineImg.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90)); ;
                break;
            case TechLineType.right:
                go = GameObject.Instantiate(ui_VerticalLineImg.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
            case TechLineType.leftAng:
                go = GameObject.Instantiate(ui_LeftAngLineImg.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                break;

            case TechLineType.rightAng:
                go = GameObject.Instantiate(ui_LeftAngLineImg.gameObject);
                go.SetActive(true);
                go.transform.SetParent(ui_TreeContent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
                break;
            default:
                break;
        }
        return go.transform;
    }
    /// <summary>
    /// Centers the line between its trimmed ends and sizes it. The vertical example from (0,-32) to
    /// (0,-171) gets center (0,-101.5) and height 139. Horizontal lines put their length in
    /// sizeDelta.y because the sprite is vertical before rotation, and angled lines take both
    /// spans.
    /// </summary>
    public Image setImgLinePos(Transform img,TechLineType type,Vector2 LStarPos, Vector2 LEndPos)
    {
        img.localPosition = new Vector3( (LStarPos.x + LEndPos.x) / 2, (LStarPos.y + LEndPos.y) / 2);
        float deltax = System.Math.Abs(LEndPos.x - LStarPos.x);
        float deltay = System.Math.Abs(LEndPos.y - LStarPos.y);
        Vector2 img_sizeDelta = img.rectTransform().sizeDelta;
        if (type == TechLineType.vertica)
        {
            img_sizeDelta.y = deltay;
        }
        else if (type == TechLineType.right || type == TechLineType.left)
        {
            img_sizeDelta.y = deltax;
        }
        else
        {
            img_sizeDelta.x = deltax;
            img_sizeDelta.y = deltay;
        }
        img.rectTransform().sizeDelta = img_sizeDelta;
        return img.GetComponent<Image>();

    }

    public void showUpdatepanel(SoldierTechData data)
    {
        updateTechComponet.display(data);
        ui_UpdatePanel.gameObject.SetActive(true);
        // With the guide open, showing this panel at guide step 76 moves the guide forward, just
        // as hiding it does at step 78.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 76)
        {
            SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("124");
        }
        updatecomp.DoStart(ui_UpdatePanel.gameObject);
    }

    public void hideUpdatepanel()
    {
        // The panel is deactivated in the close callback, after the pop-up's close step has run.
        updatecomp.onCloseCurScene(hideUpdatepanelatonce);
    }

    public void hideUpdatepanelatonce()
    {
        ui_UpdatePanel.gameObject.SetActive(false);
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 78)
        {
            SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("126");
        }
    }
    /// <summary>
    /// Line shapes chosen by getLine; inVlaid means no line is drawn.
    /// </summary>
    public enum TechLineType
    {
        inVlaid,
        vertica,
        left,
        right,
        leftAng,
        rightAng,
    }
}
