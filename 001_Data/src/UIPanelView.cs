/*
 * The root UI panel view. When loading completes it binds its child transforms and registers
 * itself as UIPanelCtr's view. It then activates its root object and points its canvas at the main
 * UI camera held by CommonCtr's view.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
using DG.Tweening;
public class UIPanelView : UIView
{
	public Transform ui_UIPanelView;
	public Transform ui_View;
	public Transform ui_Loading;
	public Transform ui_Notice;
	public Transform ui_Guide;
	public Transform ui_Hold;

	public override void OnLoadCompleted() 
	{
		base.OnLoadCompleted ();
        AutoSetGoProperty (this);
        SingletonEx<UIPanelCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        // This reads CommonCtr's view, so that view must already be loaded when this panel
        // finishes loading.
        ui_UIPanelView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }


public override void origin_Start () 
{
    base.origin_Start ();
    
    
}



}
