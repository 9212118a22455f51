/*
 * Binds one star slot of the selection map to its StarInfo, showing its name, icon and an
 * availability marker, and forwards clicks to PlaceSelectCtr. ModulePlaceSelect creates one for
 * each slot through doStart and later calls selectedid on each one to move the highlight.
 */
using Data;
using UnityEngine;
using UnityEngine.UI;

using Data.Beans;
using Message;

public class OneStarView : ComponentEx
{
    public Image ui_StarIcon;
    public Image ui_StatusIcon;
    public Text ui_StarName;
    public Image ui_SelectBg;
    public Button objBtn;

    /**星球信息*/
    private StarInfo info;

    public void doStart(GameObject obj, int id)
    {
        AutoSetGoProperty(this, obj);

        var starDesInfo = BeanFactory.getStarDesBean(id);
        // Without a description bean, the method returns before the button and its click handler
        // are attached, so that slot stays inert.
        if(starDesInfo == null)
        {
            return;
        }

        info = SingletonEx<PlaceSelectCtr>.Singleton.getStarInfoById(id);
        // If Model.stars has no entry for this id, a placeholder with status 0 and a new VLimit
        // stands in, so info is never null once the method gets past this point.
        if (info == null)
        {
            info = new StarInfo();
            info.starId = id;
            info.bronPointInfo = new VLimit();
            info.status = 0;
        }

        ui_StarName.text = starDesInfo.name;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StarIcon, starDesInfo.icon);
        ui_StarIcon.SetNativeSize();

        var statu = SingletonEx<PlaceSelectCtr>.Singleton.getStarStatus(info);
        string statuIcon = string.Empty;


        // Busy stars get their name and marker at half alpha with the busy sprite, and idle stars
        // get full alpha with the idle sprite. Unusable stars have the marker hidden and keep the
        // prefab alpha on the name.
        if (statu == PlaceSelectCtr.StarStatuEnum.busy)
        {
            ui_StarName.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.5f;
            ui_StatusIcon.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.5f;
            statuIcon = "denglu_honghong";
        }
        else if (statu == PlaceSelectCtr.StarStatuEnum.idea)
        {
            ui_StarName.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            ui_StatusIcon.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            statuIcon = "denglu_lvlv";
        }
        else
        {
            ui_StatusIcon.gameObject.SetActive(false);
        }

        if (statuIcon != string.Empty)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_StatusIcon, statuIcon);
        }

        ui_SelectBg.gameObject.SetActive(false);

        objBtn = obj.getOrAddComponent<Button>();
        objBtn.onClick.AddListener(OnOneStarBtnClick);

        // Clicks on pixels of the slot image whose alpha is below 0.1 are ignored, so only the
        // visible star shape reacts.
        obj.getComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;

        obj.getOrAddComponent<ZUIButtonSound>();
    }

    /**点击星球 */
    private void OnOneStarBtnClick()
    {
        Debug.LogError("点击了星球" + info.starId);
        var statu = SingletonEx<PlaceSelectCtr>.Singleton.getStarStatus(info);
        // Only unusable stars are stopped here; busy stars still become the selection and are
        // rejected later by checkStar on Next or Sure.
        if (statu == PlaceSelectCtr.StarStatuEnum.noUseAble)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20276), 2);
        }
        else
        {
            SingletonEx<PlaceSelectCtr>.Singleton.onstarClicked(info);
        }
    }

    /**选择了就选哪一个 */
    public void selectedid(int id)
    {
        // The matching slot gets full alpha and its selection background, and every other slot is
        // dimmed to 0.8 with the background hidden.
        if (info != null && info.starId == id)
        {
            ui_StarName.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;
            ui_SelectBg.gameObject.SetActive(true);
        }
        else
        {
            ui_StarName.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.8f;
            ui_SelectBg.gameObject.SetActive(false);
        }
    }
}
