/*
 * Draws the connecting overlay and the map-change cloud animation on the tip UI camera.
 * OnLoadCompleted registers this view with Common_SecCtr and adds two per-frame callbacks.
 * UpdateEx counts time while the overlay is shown with auto-hide on; after 15 it posts a notice,
 * hides the overlay and closes a connected network that is not already reconnecting.
 * displayLoading cycles three images. showLockScreen shows the overlay at once and reveals the
 * loading image a second later through a timer, which hideLockSreen stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Common_SecondView : UIView {
    private const float outTime = 15f;
	public Transform ui_ChangeMap;
	private Dictionary<int, GameObject> dic_touding;
	private AudioSource aus;
	public UnityEngine.Object joy;
	public Transform ui_commonsecView;
	public Transform ui_ConnectingService;
	public Image ui_ImageLoading;
	public Image ui_Image1;
	public Image ui_Image2;
	public Image ui_Image3;
	public Transform ui_background;

	public float Step = 10f;

	/// <summary>
	/// Static, so the timeout count and auto-hide flag are shared by every instance of this view.
	/// </summary>
	static float passedTime;
	static bool autoHide;
	public long lockScreenTimer;
	public Vector2 screenSize;

	#region +booleb

	// Use this for initialization
	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		AutoSetGoProperty(this);
		SingletonEx<Common_SecCtr>.Singleton.view = this;
		dic_touding = new Dictionary<int, GameObject>();
		RootObject.SetActive(true);
		ui_commonsecView.gameObject.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_TipUI;
		// The overlay gets a fully transparent image, so it can take pointer raycasts while
		// nothing is visible until the loading image turns on.
		ui_ConnectingService.gameObject.getOrAddComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 0f, 0f);
		this.FramefuncManager.Add(UpdateEx);
		this.FramefuncManager.Add(displayLoading);
		setScreenSize();
		SingletonEx<CommonCtr>.Singleton.view.CheckUpdate();
	}

	public void setScreenSize()
	{
		CanvasScaler cs = ui_commonsecView.gameObject.getComponent<CanvasScaler>();
		screenSize = cs.referenceResolution;
	}

	public void ShowCloudTogether()
	{
		ui_ChangeMap.gameObject.SetActive(true);
		Animator ani = ui_ChangeMap.GetComponent<Animator>();
		if (ani == null) return;
		ani.speed = 3;
		ani.Play("together");
	}

	public void ShowCloudGoodBye()
	{
		ui_ChangeMap.gameObject.SetActive(true);
		Animator ani = ui_ChangeMap.GetComponent<Animator>();
		if (ani == null) return;
		ani.Play("goodbye");
		// The cloud object is hidden again 0.5 seconds after the goodbye animation starts.
		TimeInfoMgr.Singleton.AddTimer(0.5f, () =>
		{
			ui_ChangeMap.gameObject.SetActive(false);
		}, 1);
	}

	public void PlayClickSound()
	{
		if (aus == null) return;
		aus.Play();
	}

	void ShowItemUseEffect_Item(int typeid)
	{
		float maxTime = 3.5f;
	}

	public bool isShowing
	{
		get {
            return ui_ConnectingService.gameObject.activeSelf;
		}
	}

    private bool UpdateEx()
    {
		if (isShowing && autoHide)
		{
			// The fixed timestep is added once per frame callback, so the limit counts callbacks
			// rather than real time: with a 0.02 fixed step, 15 is reached after 750 callbacks.
			passedTime += Time.fixedDeltaTime;
            if (passedTime >= outTime)
			{
				SingletonEx<CommonCtr>.Singleton.view.AddNotify(20283, Color.red, 2, true);
				hideLockSreen();
                if (!SingletonTemplate<ConnectManager>.Singleton.isConnecting&&SingletonTemplate<NetworkManager>.Singleton.isConnected())
				{
					Debug.LogError("请求超时，主动断开连接");
                    SingletonTemplate<NetworkManager>.Singleton.close();
				}
			}
		}
        return false;
    }
	float scale = 0f;

	bool displayLoading()
	{
		if (ui_ConnectingService == null || ui_ImageLoading == null) return true;
        if (ui_ConnectingService.gameObject.activeInHierarchy && ui_ImageLoading.gameObject.activeInHierarchy)
        {
			// scale grows by 10 per frame, so the three images take turns every 12 frames: image 1
			// at 120, image 2 at 240, image 3 at 360, then it resets to 0; sums of 10 stay exact,
			// so the equality checks hit.
			scale += 10f;
            if (scale == 120)
			{
				ui_Image1.gameObject.SetActive(true);
				ui_Image2.gameObject.SetActive(false);
				ui_Image3.gameObject.SetActive(false);
			}
            else if (scale == 240)
			{
				ui_Image1.gameObject.SetActive(false);
				ui_Image2.gameObject.SetActive(true);
				ui_Image3.gameObject.SetActive(false);
			}
            else if (scale == 360)
			{
				ui_Image1.gameObject.SetActive(false);
				ui_Image2.gameObject.SetActive(false);
				ui_Image3.gameObject.SetActive(true);
                scale = 0f;
			}
        }
		return false;
	}

	public void showLockScreen(bool autoClose = true,bool delayShow = true)
	{
		// Each new lock restarts the shared timeout and replaces the auto-hide setting.
		passedTime = 0;
		autoHide = autoClose;
		ui_ConnectingService.gameObject.SetActive(true);
        ui_ImageLoading.gameObject.SetActive(false);
		// The loading image stays hidden for the first second; if hideLockSreen runs sooner it
		// stops this timer and the image never appears.
		lockScreenTimer = TimeInfoMgr.Singleton.AddTimer(1f, showConnectingService, 1);
	}

    public void showConnectingService()
    {
		Debug.LogError("showConnectingService");
        ui_ImageLoading.gameObject.SetActive(true); 
    }

	/// <summary>
	/// Like showLockScreen but without the one-second timer, so the loading image stays hidden.
	/// </summary>
	public void showLockWithOutConnect(bool autoClose = true)
	{
		passedTime = 0;
		autoHide = autoClose;
		ui_ImageLoading.gameObject.SetActive(false);
		ui_ConnectingService.gameObject.SetActive(true);
	}

	void showMask()
	{
		if (!WindowManager.Singleton.isWindowOpen("LoadingScreen"))
		{
			float delayTime = 24;
			if (WindowManager.Singleton.isWindowOpen("GameStore")) 
			{
				delayTime = 3600;
			}
		}
		else 
		{
			TimeInfoMgr.Singleton.AddTimer(0.5f, showMask, 1);
		}
	}

	void quitGame()
	{
		if (isShowing)
		{
	        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10154), PopupBtnType.SingleBtn, null, SingletonTemplate<ConnectManager>.Singleton.quitGame, null, null, null);
		}
	}

	public void hideLockSreen()
	{
		// The pending loading-image timer is stopped even if the overlay is already hidden,
		// followed by the quit-delay timer when one was set.
		TimeInfoMgr.Singleton.StopTimer(lockScreenTimer);
		if (quitDelayId > 0)
		{
			TimeInfoMgr.Singleton.StopTimer(quitDelayId);
			quitDelayId = 0;
		}
		if (!isShowing) return;
        if (ui_ConnectingService.gameObject.activeSelf)
        {
			ui_ConnectingService.gameObject.SetActive(false);
        } 
	}

	public void showBackground(bool autoClose = true)
	{
		// The flag sets background visibility directly: true shows it, false hides it.
		ui_background.gameObject.SetActive(autoClose);
        if (autoClose)
        {
            return;
        }
	}
	#endregion

	long quitDelayId = 0;

}
