/*
 * Plays the opening CG movie. On load it registers itself with StartCGContrl, stops the background
 * music and points the UI canvas at the main UI camera. origin_Start sets up the skip button,
 * hides the UI panel, configures a MediaPlayerCtrl added to ui_PlayPanel and starts CGMovie.mp4;
 * the panel reappears when the player reports ready. Playback end or a skip runs DestroyCG, which
 * stops and unloads the player, removes its component, destroys the ui_CGCamera component and
 * requests garbage collection and unused-asset unloading. initWindowsCGSetting wires the same
 * hooks onto mediaPlayer1 instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGView : UIView
{
    public Transform ui_CGView;

    public Transform ui_PlayPanel;                 //播片的面板;
    public Camera ui_CGCamera;
    public Transform ui_CGUIPanel;                 //播片UI界面;
    public Button ui_skipBtn;                        //跳过按钮;
    public Text ui_skipText;

    public MediaPlayerCtrl mediaPlayer;
    public MoviePlayer mediaPlayer1;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<StartCGContrl>.Singleton.view = this;
        RootObject.SetActive(true);

        AudioAssetManager.Singleton.StopBGM();
        // The CG UI canvas renders through the main UI camera of CommonCtr's view, so that view
        // must exist when loading completes.
        ui_CGUIPanel.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }

    public override void origin_Start()
    {
        base.origin_Start();
        RootObject.SetActive(true);
        ui_PlayPanel.setScaleXYZ(100f, 100f, 100f);
        ui_skipText.text = BeanFactory.getLanguageContent(30035);
        // Clearing listeners first leaves exactly one SkipMovie handler, however often
        // origin_Start runs.
        ui_skipBtn.onClick.RemoveAllListeners();
        ui_skipBtn.onClick.AddListener(SkipMovie);
        // The skip UI stays hidden until the player's OnReady handler shows it.
        ui_CGUIPanel.gameObject.SetActive(false);

        mediaPlayer = this.ui_PlayPanel.gameObject.getOrAddComponent<MediaPlayerCtrl>();
        ui_CGCamera.gameObject.getOrAddComponent<MediaPlayerFullScreenCtrl>().m_objVideo = this.ui_PlayPanel.gameObject;
        // initCGMovieSetting must run before StartLoad so the ready and end hooks are in place
        // when loading begins.
        initCGMovieSetting();

        StartLoad();
    }

    public void initCGMovieSetting()
    {
        mediaPlayer.m_bFullScreen = true;
        mediaPlayer.m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_X_TO_Y;
        mediaPlayer.m_bLoop = false;
        mediaPlayer.m_bAutoPlay = true;
        // OnEnd is assigned, not added to, so the model's handler replaces whatever was set
        // before; the lambda then runs DestroyCG after the model's handler.
        mediaPlayer.OnEnd = SingletonEx<StartCGContrl>.Singleton.Model.OnEnd;
        mediaPlayer.OnEnd += () =>
        {
            DestroyCG();
        };

        mediaPlayer.OnReady = SingletonEx<StartCGContrl>.Singleton.Model.OnReady;
        mediaPlayer.OnReady += () =>
        {
            ui_CGUIPanel.gameObject.SetActive(true);
        };

        mediaPlayer.m_TargetMaterial = ui_PlayPanel.gameObject;
        mediaPlayer.m_objResize = ui_PlayPanel.gameObject;
    }

    public void StartLoad()
    {
        mediaPlayer.Load("CGMovie.mp4");
        mediaPlayer.Play();
    }

    public void initWindowsCGSetting()
    {
        mediaPlayer1.OnEnd = SingletonEx<StartCGContrl>.Singleton.Model.OnEnd;
        mediaPlayer1.OnEnd += () =>
        {
            if (ui_CGCamera != null)
            {
                ui_CGCamera.gameObject.SetActive(false);
            }
            if (ui_CGUIPanel != null)
            {
                ui_CGUIPanel.gameObject.SetActive(false);
            }
            if (mediaPlayer1 != null)
            {
                mediaPlayer1.Stop();
            }
            // This is the same teardown as DestroyCG but for the MoviePlayer path; the end handler
            // removes its own component and drops mediaPlayer1.
            ui_PlayPanel.gameObject.removeComponent<MoviePlayer>();
            mediaPlayer1 = null;
            DestroyObject(ui_CGCamera);
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        };
        mediaPlayer1.OnReady = SingletonEx<StartCGContrl>.Singleton.Model.OnReady;
        mediaPlayer1.OnReady += () =>
        {
            ui_CGUIPanel.gameObject.SetActive(true);
            mediaPlayer1.Play();
        };
        mediaPlayer1.m_objResize = ui_PlayPanel.gameObject;
    }

    public void SkipMovie()
    {
        // The model's OnEnd is called directly from the singleton because DestroyCG has just set
        // mediaPlayer to null.
        DestroyCG();
        if (SingletonEx<StartCGContrl>.Singleton.Model.OnEnd != null)
        {
            SingletonEx<StartCGContrl>.Singleton.Model.OnEnd();
        }
    }

    public void DestroyCG()
    {
        if (ui_CGCamera != null)
        {
            ui_CGCamera.gameObject.SetActive(false);
        }
        if (ui_CGUIPanel != null)
        {
            ui_CGUIPanel.gameObject.SetActive(false);
        }

        // mediaPlayer can already be null if DestroyCG ran earlier, so stopping and unloading are
        // guarded, while removeComponent and the camera destroy still run.
        if (mediaPlayer != null)
        {
            mediaPlayer.Stop();
            mediaPlayer.UnLoad();
        }

        ui_PlayPanel.gameObject.removeComponent<MediaPlayerCtrl>();
        mediaPlayer = null;
        DestroyObject(ui_CGCamera);
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
