/*
 * Sets up the name label of one planet and hooks its XingQiuMapComp. A click saves the planet id
 * to local preferences and passes the planet's info to SatelliteMapsCtr.disXingxiPanel. Drag
 * positions go to SatelliteMapsCtr.dragCurPosImg.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Message;

public class XingqiuNameComp:ComponentEx {
    public Text ui_StarText;
    //统一挂在这个按钮下
    public XingQiuMapComp objBtn;
    StarInfo info;
    private selectStarId selectStar;

	public XingqiuNameComp() : base()
	{
	}

	public void doStart(GameObject obj,int id){

        this.AutoSetGoProperty(this, obj);
        selectStar = new selectStarId();
        var bean=BeanFactory.getStarDesBean(id);
        // Without a description bean, setup stops here, so the label text is not set and no click
        // or drag callbacks are hooked.
        if (bean == null)
            return;
        info =SingletonEx<PlaceSelectCtr>.Singleton.getStarInfoById(id);
        if (info == null)
        {
            info = new StarInfo();
            info.starId = id;
            info.bronPointInfo = new VLimit();
        }

        ui_StarText.text = bean.name;

        objBtn = obj.getOrAddComponent<XingQiuMapComp>();
        objBtn.clickHandle = new UnityAction<Vector2>(OnOneStarBtnClick);
        objBtn.dragHandle = new UnityAction<Vector2>(onDragHandle);

        // A 0.1 alpha threshold makes nearly transparent parts of the planet image ignore
        // raycasts, so only its visible shape takes clicks and drags.
        obj.getComponent<Image>().alphaHitTestMinimumThreshold=0.1f;
    }

    private void OnOneStarBtnClick(Vector2 screenPos)
    {
        selectStar.starId = info.starId;
        // The selection is saved as the JSON of a selectStarId object under the StelliteMap key.
        var json = JsonUtility.ToJson(selectStar);
        LocalPlayerPrefs.SetString("StelliteMap", json);
        Debug.LogError("点击了星球" + info.starId);
        SingletonEx<SatelliteMapsCtr>.Singleton.disXingxiPanel(info);
    }

    private void onDragHandle(Vector2 screenPos) {
        Debug.Log(" statId:"+ info.starId+ "---screenPos---" + screenPos);
        SingletonEx<SatelliteMapsCtr>.Singleton.dragCurPosImg(screenPos);
    }

}
