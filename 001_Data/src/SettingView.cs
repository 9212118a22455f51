/*
 * Settings screen view. On load it registers with SettingCtr, syncs the music and sound toggles
 * with AudioAssetManager, hides the cell templates and sub-panels, and wires the buttons. The
 * language, push and tag sub-panels fill their lists by cloning a hidden template cell per entry
 * and binding a cell component. The language list is built once and kept, while the push and tag
 * lists are rebuilt on each open. Language changes go through chooseLanguageType, which relabels
 * the screen via the settingLanguagetType event, and push updates from the controller reach rows
 * through updatePushNotify.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DarkTonic.MasterAudio;

public class SettingView : UIView
{
    
	///Transform
	public Transform ui_SettingView;
	public Button ui_CloseForPlane;
	///Text
	public Text ui_TitleTxt;
	///Transform
	public Transform ui_SettingScreen;
	///Toggle
	public Toggle ui_YYTog;
	///Text
	public Text ui_YXTogTxt;
	///Toggle
	public Toggle ui_YXTog;
	///Text
	public Text ui_YYTogTxt;
	///Button
	public Button ui_btnYHZX;
	///Text
	public Text ui_btnYHZXText;
	///Button
	public Button ui_btnTSXX;
	///Text
	public Text ui_btnTSXXText;
	///Button
	public Button ui_btnLanguage;
	///Text
	public Text ui_btnLanguageText;
	///Button
	public Button ui_btnTag;
	///Text
	public Text ui_btnTagText;
	///Transform
	public Transform ui_LanguagePanel;
	///Button
	public Button ui_CloseForPlane1;
	///Text
	public Text ui_Title1Txt;
	///Transform
	public Transform ui_LanguageCell;
	///Transform
	public Transform ui_LanguageListContent;
	///Transform
	public Transform ui_PushPanel;
	///Button
	public Button ui_CloseForPlane2;
	///Text
	public Text ui_Title2Txt;
	///Transform
	public Transform ui_PushCell;
	///Transform
	public Transform ui_PushListContent;
	///Transform
	public Transform ui_TagPanel;
	///Button
	public Button ui_CloseForPlane3;
	///Text
	public Text ui_Title3Txt;
	///Transform
	public Transform ui_TagCell;
	///Transform
	public Transform ui_TagListContent;

    /// <summary>
    /// Kept so chooseLanguageType can update every row; a non-empty list also stops
    /// showLanguagePanel from rebuilding.
    /// </summary>
    private List<LanguageCellComponet> languageCellComponetList;
    /// <summary>
    /// Push rows keyed by cId, looked up by updatePushNotify.
    /// </summary>
    private Dictionary<int, PushCellComponet> pushCellComponetDic;

    /// <summary>
    /// Drives the popup close in Back.
    /// </summary>
    private PopUpViewComp comp;

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		AutoSetGoProperty(this) ;
        // Registering with the controller lets SettingCtr forward language and push updates to
        // this view.
        SingletonEx<SettingCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        // The canvas renders with the main UI camera taken from CommonCtr's view.
        ui_SettingView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        // Initial isOn values are set before addListener runs, so these assignments do not invoke
        // onYinyue or onYinxiao.
        ui_YYTog.isOn = AudioAssetManager.Singleton.MusicFlag;
        ui_YXTog.isOn = AudioAssetManager.Singleton.SoundFlag;

        ToolsEx.setTogTextColor(ui_YYTogTxt, ui_YYTog.isOn);
        ToolsEx.setTogTextColor(ui_YXTogTxt, ui_YXTog.isOn);

        // Template cells stay inactive; each clone is activated when added to a list.
        ui_LanguageCell.gameObject.SetActive(false);
        ui_LanguagePanel.gameObject.SetActive(false);

        ui_PushCell.gameObject.SetActive(false);
        ui_PushPanel.gameObject.SetActive(false);

        ui_TagCell.gameObject.SetActive(false);

        setTxt();
        addListener();

        languageCellComponetList = new List<LanguageCellComponet>();
        pushCellComponetDic = new Dictionary<int, PushCellComponet>();

        comp = new PopUpViewComp();
        comp.DoStart(ui_SettingView.gameObject, null);
	}

    /// <summary>
    /// The optional event argument lets this serve both as a direct call and as the
    /// settingLanguagetType handler. It reloads every label by text id in the current language.
    /// </summary>
    public void setTxt(BaseEvent evt = null)
    {
        ui_TitleTxt.text = BeanFactory.getLanguageContent(20129);
        ui_Title1Txt.text = BeanFactory.getLanguageContent(20288);
        ui_Title2Txt.text = BeanFactory.getLanguageContent(20289);
        ui_Title3Txt.text = BeanFactory.getLanguageContent(30129);

        ui_YXTogTxt.text = BeanFactory.getLanguageContent(20290);
        ui_YYTogTxt.text = BeanFactory.getLanguageContent(20291);
        ui_btnYHZXText.text = BeanFactory.getLanguageContent(20292);
        ui_btnTSXXText.text = BeanFactory.getLanguageContent(20289);
        ui_btnLanguageText.text = BeanFactory.getLanguageContent(20288);
        ui_btnTagText.text = BeanFactory.getLanguageContent(30129);
    }

    public void addListener()
    {
        ui_CloseForPlane.onClick.AddListener(Back);

        ui_YXTog.onValueChanged.AddListener(onYinxiao);
        ui_YYTog.onValueChanged.AddListener(onYinyue);

        ui_btnYHZX.onClick.AddListener(onZhanghaoxinxi);

        ui_btnLanguage.onClick.AddListener(showLanguagePanel);
        ui_CloseForPlane1.onClick.AddListener(hidelanguagePanel);

        ui_btnTSXX.onClick.AddListener(showPushPanel);
        ui_CloseForPlane2.onClick.AddListener(hidePushPanel);

        ui_btnTag.onClick.AddListener(showTagPanel);
        ui_CloseForPlane3.onClick.AddListener(hideTagPanel);

        // Language changes relabel this screen through this event, and OnDestroy removes the
        // handler.
        GlobalED.addListener(EventId.settingLanguagetType, setTxt);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        languageCellComponetList.Clear();
        pushCellComponetDic.Clear();
        // Removing the handler stops the global dispatcher from calling setTxt on a destroyed
        // view.
        GlobalED.removeListener(EventId.settingLanguagetType, setTxt);
    }

    public override void Back()
    {
        base.Back();
        // Back closes the first open sub-panel in the order language, push, tag, and stops there.
        // Only when none is open does it close the whole screen through the popup component, which
        // then calls popUpViewClose.
        if (ui_LanguagePanel.gameObject.activeSelf)
        {
            hidelanguagePanel();
            return;
        }
        if (ui_PushPanel.gameObject.activeSelf)
        {
            hidePushPanel();
            return;
        }
        if (ui_TagPanel.gameObject.activeSelf)
        {
            hideTagPanel();
            return;
        }
           
        comp.onCloseCurScene(popUpViewClose);
    }

    private void popUpViewClose()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<SettingView>(false, null);
    }


    public void onYinyue(bool ison)
    {
        ToolsEx.setTogTextColor(ui_YYTogTxt, ison);
        // The flag is flipped only when it differs from the toggle, so the handler never inverts a
        // flag that already matches.
        if (ison != AudioAssetManager.Singleton.MusicFlag)
        {
            AudioAssetManager.Singleton.MusicFlag = !AudioAssetManager.Singleton.MusicFlag;
        }
    }

    public void onYinxiao(bool ison)
    {
        ToolsEx.setTogTextColor(ui_YXTogTxt, ison);
        if (ison != AudioAssetManager.Singleton.SoundFlag)
        {
            AudioAssetManager.Singleton.SoundFlag = !AudioAssetManager.Singleton.SoundFlag;
        }
    }

    public void onZhanghaoxinxi()
    {
        CallFunRes res = SingletonTemplate<QuickSDKMgr>.Singleton.enterUserCenter();

        // On failure, the localized text 20244 is shown through CommonCtr's notification.
        if (res == CallFunRes.SUCC)
        {
            Logger.err("进入用户中心成功");
        }
        else
        {
            //进入用户中心失败..
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20244), 2f, true);
        }
    }

    public void showLanguagePanel()
    {
        ui_LanguagePanel.gameObject.SetActive(true);

        // Rows are built only once. Later opens just show the panel, and chooseLanguageType keeps
        // the row states current.
        if (languageCellComponetList.Count > 0)
        {
            return;
        }

        for (int i = 0; i < ui_LanguageListContent.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so childCount drops and i-- keeps the
            // index at 0. With three children, the loop destroys index 0 three times and stops
            // when childCount reaches 0.
            GameObject.DestroyImmediate(ui_LanguageListContent.GetChild(i).gameObject);
            i--;
        }

        Dictionary<string, string> dic = SingletonEx<SettingCtr>.Singleton.getLanguageTypeData();
        if (dic.Count == 0)
        {
            return;
        }
        foreach (KeyValuePair<string, string> pair in dic)
        {
            GameObject item = GameObject.Instantiate(ui_LanguageCell.gameObject) as GameObject;
            item.SetActive(true);
            item.transform.SetParent(ui_LanguageListContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            // This local comp hides the PopUpViewComp field within the loop.
            LanguageCellComponet comp = new LanguageCellComponet();
            comp.DoStart(item, pair);
            languageCellComponetList.Add(comp);
        }
    }

    public void hidelanguagePanel()
    {
        ui_LanguagePanel.gameObject.SetActive(false);
    }

    public void chooseLanguageType(string languageType)
    {
        // Empty types and the current language are ignored, which also stops re-entry when a row's
        // toggle is set again for the same language.
        if (string.IsNullOrEmpty(languageType) == false && languageType != SingletonBehaviour<Main>.Singleton.CurLanguage)
        {
            SingletonBehaviour<Main>.Singleton.CurLanguage = languageType;
            BeanFactory.fi = null;
             // Dispatched after CurLanguage is set, so setTxt and other listeners read the new
             // language.
             GlobalED.dispatchEvent(EventId.settingLanguagetType, null);
            SingletonEx<SettingCtr>.Singleton.NoticeLangugaeTypeToServer();

            // setStatus turns on only the row whose key matches and turns the others off.
            foreach (LanguageCellComponet component in languageCellComponetList)
            {
                component.setStatus(languageType);
            }
        }
    }

    public void showPushPanel()
    {
        ui_PushPanel.gameObject.SetActive(true);

        for (int i = 0; i < ui_PushListContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_PushListContent.GetChild(i).gameObject);
            i--;
        }


        List<string> list = new List<string>();
        list.Add("消息1");
        list.Add("消息2");
        list.Add("消息3");
        list.Add("消息4");
        list.Add("消息5");
        list.Add("消息6");
        list.Add("消息7");
        list.Add("消息8");
        List<string> pushList = list;
        if (pushList.Count == 0)
        {
            return;
        }

        // Rows come from DataMgr.pushNotifDic; entries whose notify title is empty get no row.
        foreach (NotifyModel model in SingletonEx<DataMgr>.Singleton.pushNotifDic.Values)
        {
            string name = BeanFactory.getNotifyBean(model.t_id).t_title_desc;
            if (string.IsNullOrEmpty(name) == true || name.Equals(string.Empty) == true)
            {
                continue;
            }

            GameObject item = GameObject.Instantiate(ui_PushCell.gameObject) as GameObject;
            item.SetActive(true);
            item.transform.SetParent(ui_PushListContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            PushCellComponet comp = new PushCellComponet();
            comp.DoStart(item, model);
            // Indexing by cId replaces any earlier row for the same cId rather than throwing.
            pushCellComponetDic[model.cId] = comp;
        }
    }

    public void hidePushPanel()
    {
        ui_PushPanel.gameObject.SetActive(false);
    }
    public void showTagPanel()
    {
        ui_TagPanel.gameObject.SetActive(true);

        for (int i = 0; i < ui_TagListContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_TagListContent.GetChild(i).gameObject);
            i--;
        }

        // One row per chooseTagDic key, so two rows; the TagCellComponet instances are not stored.
        List<string> setingTagList = new List<string>(SingletonEx<SettingCtr>.Singleton.Model.chooseTagDic.Keys);
        if (setingTagList.Count == 0)
        {
            return;
        }

        foreach (string data in setingTagList)
        {

            GameObject item = GameObject.Instantiate(ui_TagCell.gameObject) as GameObject;
            item.SetActive(true);
            item.transform.SetParent(ui_TagListContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            TagCellComponet comp = new TagCellComponet();
            comp.DoStart(item, data);
        }
    }

    public void hideTagPanel()
    {
        ui_TagPanel.gameObject.SetActive(false);
    }

    public void updatePushNotify(List<Message.PushNotifItem> pushNotifList)
    {
        // Updates apply only while the push panel is visible, and items whose cId has no row are
        // skipped.
        if (ui_PushPanel.gameObject.activeSelf)
        {
            for (int i = 0; i < pushNotifList.Count; i++)
            {
                Message.PushNotifItem item = pushNotifList[i] as Message.PushNotifItem;
                if (pushCellComponetDic.ContainsKey(item.cId))
                {
                    PushCellComponet pushcomp = pushCellComponetDic[item.cId];
                    pushcomp.updateStatus(item);
                }
            }


        }
    }
}
