/*
 * Runs a login character-selection screen that combines UI panels with a 3D scene. onShow finds
 * scene objects by hierarchy path, puts the camera at the wake-up pose and shows every UIRoleData
 * it finds. A tap or click raycasts into the scene, and PlayZhuanshen, OnWaiting and closeToRole
 * then zoom in on the hit role while coroutines lift the scene actor and drop a display copy under
 * the LoginRole node. The left and right buttons step to neighbouring professions by playing
 * camera clips, and the back button restores the far view. The shared moving flag blocks new input
 * while a transition runs, and isStop ends the lift and landing loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

[Serializable]
public class LoginRoleSelectMain : BaseWindow
{
    /// <summary>
    /// Set by the constructor only when the runtime type is exactly this class, so a subclass
    /// instance never replaces it. Singleton returns it as is, which is null before any
    /// construction.
    /// </summary>
    protected static LoginRoleSelectMain mSingleton;

    public Transform ui_PanelFay;
    public Transform ui_PanelClose;
    public Transform ui_PanelDetail;
    public Transform ui_PanelOld;
    public Transform ui_PanelNew;

    public Button ui_ImageLeft;
    public Button ui_ImageRight;

    public Button ui_ButtonCreate;
    public Button ui_ButtonSelect;
    public Button ui_ButtonFayBack;
    public Button ui_ImageRandom;
    public Button ui_BtnLogout;

    public InputField ui_InputField;

    public Text ui_TextName;
    public Text ui_TextProName;
    public Text ui_TextDes;
    public Text ui_OldName;
    public Text ui_OldLevel;
    public Text ui_TextLogout;
    public Text ui_Placeholder;
    public Text ui_TextInputField;
    public Text ui_TextCreate;
    public Text ui_TextSelect;
    public Text ui_SelectRoleTitleText;

    public Button ui_ButtonXingxiang1;
    public Button ui_ButtonXingxiang2;
    public Button ui_ButtonXingxiang3;

    public float UIAniTime = 0.5f;      //UI动画播放时间
   
    /// <summary>
    /// Filled in onShow by FindObjectsOfType, so it holds only the role objects active in the scene
    /// at that moment. onClose sets it to null.
    /// </summary>
    public UIRoleData[] AllRoleData;

    /// <summary>
    /// The role whose description and name are shown. It is set by closeToRole, moveLeft and
    /// moveRight. setCloseBtn and the chooseXingxiang handlers dereference it, so they expect a
    /// role to have been picked first.
    /// </summary>
    private UIRoleData currenRole;

    /// <summary>
    /// Cleared by setCloseBtn when the shown profession has not been created yet. Set back to true
    /// when the landing animation in OnCreateLoginRole finishes.
    /// </summary>
    private bool isCanCreate = true;

    public Camera mainCamera;       //3d摄影机

    private Transform mWakeupPos;   //3d唤醒摄影机位置
    private Transform mLoginPos;    //3d拉近摄影机位置

    private Transform mSixi;        //美女角色
    private Transform mJiumei;      //赛车角色
    private Transform mLoginRole;   //展示页面的角色父节点

    private Transform mLuodiEffect; //落地点特效父节点

    private bool isClose = false;   //是否已经点击了进入游戏选择角色
    /// <summary>
    /// Set true by PlayZhuanshen, closeToRole, moveLeft and moveRight. Cleared two seconds into
    /// OnCreateLoginRole, or by resetMoving after a camera clip's length. While it is true, taps,
    /// back, logout, select and the arrow buttons are ignored.
    /// </summary>
    private bool moving = false;    //角色移动中

    /// <summary>
    /// Both timers start at 0, so the first onUpdate plays sound 28 at once. After that the
    /// interval is re-rolled between 1 and 5 seconds each time it fires.
    /// </summary>
    private float yanhuaTime = 0;
    private float yanhuaAddTime = 0;

    /// <summary>
    /// Set true by backToFarView and false by closeToRole. OnRoleUp and OnCreateLoginRole check it
    /// every frame and stop when it is true.
    /// </summary>
    private bool isStop = false;

    /// <summary>
    /// Coroutine ids returned by CoroutineManager in closeToRole. selectCurrentRole uses them to
    /// stop the lift and landing coroutines.
    /// </summary>
    private long OnRoleUpId;
    private long OnCreateLoginRoleId;
    /// <summary>
    /// 构造函数
    /// </summary>
    public LoginRoleSelectMain(string name)
        : base(name)
    {
        if(GetType() == typeof(LoginRoleSelectMain))
        {
            mSingleton = this;
        }
    }

    /// <summary>
    /// 获取创建玩家场景
    /// </summary>
    public static LoginRoleSelectMain Singleton
    {
        get
        {
            return mSingleton;
        }
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    protected override void onShow()
    {
        base.onShow();
        // Each label is looked up by its language id, which is converted to short before the
        // lookup.
        ui_Placeholder.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_30047));
        ui_TextCreate.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_30053));//创建角色
        ui_TextSelect.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_30054));//选择角色

        // The title is set to a fixed string rather than taken from the language table.
        ui_SelectRoleTitleText.text = "选择角色";
        //初始化3d摄影机
        GameObject Login_Camera = null;
        if (Login_Camera == null)
        {
            // All scene nodes are found by their full hierarchy path, so renaming or moving a node
            // under Login__ makes Find return null.
            Login_Camera = GameObject.Find("EVDATO_xuanren_01/Login__/Xuanren Camera");
        }
        // These lookups dereference .transform directly, so the WakeupPos and LoginPos nodes must
        // exist or onShow throws before the panels are set up.
        mWakeupPos = GameObject.Find("EVDATO_xuanren_01/Login__/WakeupPos").transform;
        mLoginPos = GameObject.Find("EVDATO_xuanren_01/Login__/LoginPos").transform;

        if (Login_Camera != null)
        {
            mainCamera = Login_Camera.GetComponent<Camera>();
			// The Animator is disabled here and only re-enabled in closeToRole to play the xuanren
			// state. While it is off, the camera keeps the wake-up pose assigned next.
			mainCamera.GetComponent<Animator>().enabled = false;
            Login_Camera.transform.position = mWakeupPos.position;
            Login_Camera.transform.rotation = mWakeupPos.rotation;
        }

        AllRoleData = GameObject.FindObjectsOfType<UIRoleData>();

        // This listener is added in onShow rather than in addListeners, and removeListeners
        // removes it.
        GlobalED.Singleton.ED.addListener(int.MinValue, onScreenSwiped);
        if (AllRoleData != null)
        {
            foreach (UIRoleData role in AllRoleData)
            {
                role.Show(true);
            }
        }

        ui_TextLogout.text = BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_5893));//返回

        // The animated actor is the first child of each node, and ResetActorState expects an
        // Animation component on it.
        mSixi = GameObject.Find("EVDATO_xuanren_01/Login__/Sixi").transform.GetChild(0);
        mJiumei = GameObject.Find("EVDATO_xuanren_01/Login__/Jiumei").transform.GetChild(0);

        mLoginRole = GameObject.Find("EVDATO_xuanren_01/Login__/LoginRole").transform;

        // A wait of 0 shows the far-view panel at full alpha straight away (see PanelChange).
        setupView(true, 0);
        ResetActorState();

        CheckRoleState();
    }

    /// <summary>
    /// 自动设置界面
    /// </summary>
    protected override void OnAutoSetUIProperty()
    {
        this.AutoSetUIProperty<LoginRoleSelectMain>(this);
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    protected override void addListeners()
    {

        GlobalED.Singleton.ED.addListener(101029, OnCreateCharacterSucceed);
        // Clearing each button before adding its handler keeps repeated addListeners calls from
        // stacking duplicate callbacks.
        ui_ButtonCreate.onClick.RemoveAllListeners();
        ui_ButtonSelect.onClick.RemoveAllListeners();
        ui_ButtonFayBack.onClick.RemoveAllListeners();
        ui_ImageRandom.onClick.RemoveAllListeners();
        ui_ImageLeft.onClick.RemoveAllListeners();
        ui_ImageRight.onClick.RemoveAllListeners();
        ui_BtnLogout.onClick.RemoveAllListeners();

        
        ui_ButtonXingxiang1.onClick.RemoveAllListeners();
        ui_ButtonXingxiang2.onClick.RemoveAllListeners();
        ui_ButtonXingxiang3.onClick.RemoveAllListeners();


        ui_ButtonCreate.onClick.AddListener(createCurrentRole);
        ui_ButtonSelect.onClick.AddListener(selectCurrentRole);
        ui_ButtonFayBack.onClick.AddListener(onBackToFar);
        ui_ImageRandom.onClick.AddListener(onChangeName);

        ui_ImageLeft.onClick.AddListener(onLeftClick);
        ui_ImageRight.onClick.AddListener(onRightClick);
        ui_BtnLogout.onClick.AddListener(onLogout);

        ui_ButtonXingxiang1.onClick.AddListener(chooseXingxiang1);
        ui_ButtonXingxiang2.onClick.AddListener(chooseXingxiang2);
        ui_ButtonXingxiang3.onClick.AddListener(chooseXingxiang3);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    protected override void removeListeners()
    {
        GlobalED.Singleton.ED.removeListener(int.MinValue, onScreenSwiped);



        GlobalED.Singleton.ED.removeListener(101029, OnCreateCharacterSucceed);
        // onClose sets these fields to null, so each button is checked before its listeners are
        // cleared.
        if (ui_ImageLeft != null)
        {
            ui_ImageLeft.onClick.RemoveAllListeners();
        }
        if (ui_ImageRight != null)
        {
            ui_ImageRight.onClick.RemoveAllListeners();
        }
        if (ui_ButtonCreate != null)
        {
            ui_ButtonCreate.onClick.RemoveAllListeners();
        }
        if (ui_ButtonSelect != null)
        {
            ui_ButtonSelect.onClick.RemoveAllListeners();
        }
        if (ui_ButtonFayBack != null)
        {
            ui_ButtonFayBack.onClick.RemoveAllListeners();
        }
        if (ui_ImageRandom != null)
        {
            ui_ImageRandom.onClick.RemoveAllListeners();
        }
        if (ui_BtnLogout != null)
        {
            ui_BtnLogout.onClick.RemoveAllListeners();
        }
    }


    /// <summary>
    /// 更新界面
    /// </summary>
    /// <param name="deltaTime">时间增量</param>
    public override void onUpdate(float deltaTime)
    {
        
        // The firework sound timer advances before the animation check below, so the sound keeps
        // firing even while input is blocked.
        yanhuaAddTime += deltaTime;
        if(yanhuaAddTime >= yanhuaTime)
        {
            AudioAssetManager.Singleton.PlaySoundById(28);
            yanhuaAddTime = 0;
            yanhuaTime = UnityEngine.Random.Range(1f, 5f);
        }


        // Tap selection is ignored while a left or right camera clip (Animation component) is
        // playing.
        if (mainCamera != null && mainCamera.GetComponent<Animation>() != null && mainCamera.GetComponent<Animation>().isPlaying)
        {
            return;
        }


        // Touch takes precedence over the mouse. Only the first touch is used, and only in the
        // frame it ends, so a press registers on release.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                TryToSelectRole(Input.GetTouch(0).position);
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            TryToSelectRole(Input.mousePosition);
        }
    }

    private void CheckRoleState()
    {
    }

    /// <summary>
    /// Puts both scene actors back to the idle clip at their local origin, which undoes the lift
    /// that OnRoleUp applies.
    /// </summary>
    private void ResetActorState()
    {
        ((Component)mSixi).GetComponent<Animation>().PlayExt("XuanRenZuoZheDaiJi");
        ((Component)mJiumei).GetComponent<Animation>().PlayExt("XuanRenZuoZheDaiJi");
        mSixi.localPosition = Vector3.zero;
        mJiumei.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    private void onBackToFar()
    {
        if (!moving)
        {
            backToFarView(currenRole);
        }
    }

    public void onLogout()
    {  
        if (!moving)
        {
            SingletonTemplate<ConnectManager>.Singleton.logout();
        }
    }

    /// <summary>
    /// 设置界面显示
    /// </summary>
    /// <param name="isTopView">是否为俯视图</param>
    /// <param name="time">等待时间</param>
    private void setupView(bool isTopView, float time)
    {
        // Both panels are hidden first, and then only the chosen one is faded in after time
        // seconds. For example, closeToRole passes 3.5 so the close-up panel appears once the
        // camera move has played.
        if (isTopView)
        {
            ((Component)ui_PanelFay).gameObject.SetActive(false);
            ((Component)ui_PanelClose).gameObject.SetActive(false);
            startCoroutine(PanelChange(((Component)ui_PanelFay).gameObject, time));
        }
        else
        {
            ((Component)ui_PanelFay).gameObject.SetActive(false);
            ((Component)ui_PanelClose).gameObject.SetActive(false);
            startCoroutine(PanelChange(((Component)ui_PanelClose).gameObject, time));
        }
    }

    /// <summary>
    /// 界面显示控制
    /// </summary>
    /// <param name="go">显示的界面</param>
    /// <param name="waitTime">等待时间</param>
    private IEnumerator PanelChange(GameObject go, float waitTime)
    {
        // With waitTime 0 the alpha starts at 1, so the loop runs once and the panel is fully
        // visible. Otherwise it fades in from 0 at 0.5 per second, which takes about 2 seconds.
        yield return new WaitForSeconds(waitTime);

        go.SetActive(true);
        float alpha = (waitTime == 0) ? 1 : 0;

        CanvasGroup canvas = go.getOrAddComponent<CanvasGroup>();

        while (alpha <= 1)
        {
            alpha += Time.deltaTime * 0.5f;
            canvas.alpha = alpha;
            yield return null;
        }
    }


    ///<remarks>
    ///等待
    ///</remarks>
    ///<param name="role">前往角色</param>
    ///<param name="target">目标点</param>
    private IEnumerator OnWaiting(UIRoleData role, Transform target)
    {
        float upTime = 0;
        // The turn animation started by PlayZhuanshen is given 2 seconds for this name and 0.5
        // seconds for any other before the camera moves in.
        if (role.RoleName == "SiXi_XuanRen(Clone)")
        {
            upTime = 2f;
        }
        else
        {
            upTime = 0.5f;
        }

        while (upTime > 0)
        {
            upTime -= Time.deltaTime;
            yield return null;
        }
        closeToRole(role, target);
    }

    private IEnumerator OnRoleUp(Transform target)
    {
        // Moves the actor along its own up axis at 40 units per second for 4 seconds, about 160
        // units in total. It stops early when isStop is set or the actor is destroyed.
        float upSpeed = 40;
        float upTime = 4f;

        while (upTime > 0)
        {
            if (isStop)
            {
                yield break;
            }

            if (target == null)
            {
                yield break;
            }
            target.position += target.up * Time.deltaTime * upSpeed;
            upTime -= Time.deltaTime;
            yield return null;
        }
    }


    private IEnumerator OnCreateLoginRole(UIRoleData role)
    {
        // This clears the previous display model, and also the landing effect that PlayLuoDiEffect
        // parents here. Destroy takes effect at the end of the frame, so after the 2-second wait
        // CreateLoginRole's child 0 can only be the new model.
        for (int i = 0; i < mLoginRole.childCount; i++)
        {
            UnityEngine.Object.Destroy(mLoginRole.GetChild(i).gameObject);
        }

        yield return new WaitForSeconds(2f);
        // Input is unblocked here, before the landing plays. With the SiXi clone, input stays
        // blocked for about 4.2 seconds in total: 2 seconds in OnWaiting, 0.2 seconds of delay and
        // the 2 seconds above.
        moving = false;

        Transform target = CreateLoginRole(role);
        target.GetComponent<Animation>().CrossFadeExt("TiaoXia", 0.2f);
        // The model starts 20 units above its anchor and is moved linearly to local zero in 0.5
        // seconds while the TiaoXia clip plays.
        target.localPosition = new Vector3(0, 20, 0);


        // Profession 300 selects sound 27 and the isWoman landing effect. Any other profession
        // gets sound 26 and the other effect.
        if(role.Profession == 300)
        {
            AudioAssetManager.Singleton.PlaySoundById(27);
        }
        else
        {
            AudioAssetManager.Singleton.PlaySoundById(26);
        }

        // Facing is chosen by instance name. The same rule is used in closeToRole.
        if (target.name == "SiXi_XuanRen(Clone)")
        {
            target.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            target.localEulerAngles = new Vector3(0, 13.02f, 0);
        }

        iTween.MoveTo(target.gameObject, iTween.Hash(
            "position", Vector3.zero,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "time", 0.5f
            ));

        PlayLuoDiEffect(role.Profession == 300);



        // Polls each frame until the landing clip stops, then switches to the idle clip and
        // re-enables creation. It exits early if isStop is set or the model is destroyed.
        while (true)
        {
            if (target == null || isStop)
            {
                break;
            }

            if (!target.GetComponent<Animation>().isPlaying)
            {
                target.GetComponent<Animation>().CrossFadeExt("TiaoXiaDaiJi", 0.2f);
                isCanCreate = true;
                break;
            }
            yield return null;
        }
    }

    private void PlayLuoDiEffect(bool isWoman)
    {
        // The effect is delayed 0.8 seconds for isWoman and 0.5 seconds otherwise.
        float wt = isWoman ? 0.8f : 0.5f;

        this.delayCall(wt, delegate()
        {
            // The effect is created only when none is cached, so later calls reuse the variant
            // created first. It is recreated after OnCreateLoginRole destroys it along with the
            // other LoginRole children, because the destroyed reference then compares equal to
            // null.
            if (mLuodiEffect == null)
            {
                GameObject effect = null;

                if (isWoman)
                {
                    effect = Res.Singleton.InstantiateCEffect("Sence_luodiyannv");
                }
                else
                {
                    effect = Res.Singleton.InstantiateCEffect("Sence_luodiyan");
                }

                if (effect != null)
                {
                    mLuodiEffect = effect.transform;
                    mLuodiEffect.parent = mLoginRole;
                    mLuodiEffect.localPosition = Vector3.zero;
                }
            }

            if (mLuodiEffect != null)
            {
                // Switching the object off and on restarts whatever it begins on enable, so the
                // effect replays on each landing.
                mLuodiEffect.gameObject.SetActive(false);
                mLuodiEffect.gameObject.SetActive(true);
            }
        });
    }

    #region 角色移动

    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="role">创建角色信息</param>
    private Transform CreateLoginRole(UIRoleData role)
    {
        // A single UIRoleData on the LoginRole node is reused, and only its Profession is changed
        // before Show(false) builds the model.
        UIRoleData tempRole = mLoginRole.gameObject.getOrAddComponent<UIRoleData>();
        tempRole.Profession = role.Profession;
        tempRole.Show(false);

        Transform loginRole = tempRole.transform.GetChild(0);
        // Disabling the collider keeps TryToSelectRole's raycast from hitting the display copy.
        // The parent of that copy carries a UIRoleData and would otherwise be picked as a role.
        loginRole.GetComponent<BoxCollider>().enabled = false;

        return loginRole;
    }

    /// <summary>
    /// 前往角色
    /// </summary>
    /// <param name="role">角色</param>
    /// <param name="target">目标点</param>
    /// <param name="isInit">是否是开始</param>
    private void closeToRole(UIRoleData role, Transform target, bool isInit = false)
    {
        // With isInit the camera snaps straight to the login pose and the model appears already
        // idle. Without it, the camera animation, the lift and the landing coroutines carry the
        // change.
        currenRole = role;
        if (isInit)
        {
            if (AllRoleData != null)
            {
                foreach (UIRoleData tempRole in AllRoleData)
                {
                    tempRole.Hide();
                }
            }

            if (role != null)
            {
                // The Animator is kept off here because the pose is assigned directly.
                Animator mCamAni = mainCamera.GetComponent<Animator>();
                mCamAni.enabled = false;
                mainCamera.transform.position = mLoginPos.position;
                mainCamera.transform.rotation = mLoginPos.rotation;
                Transform loginRole = CreateLoginRole(role);
                if (loginRole.name == "SiXi_XuanRen(Clone)")
                {
                    loginRole.localEulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
                    loginRole.localEulerAngles = new Vector3(0, 13.02f, 0);
                }
                loginRole.GetComponent<Animation>().CrossFadeExt("TiaoXiaDaiJi", 0.2f);
                setCloseBtn();
                setupView(false, 0);
                ui_TextDes.text = currenRole.RoleDescribtion;
                ui_TextProName.text = currenRole.RoleName;
            }
        

            return;
        }

        if (AllRoleData != null)
        {
            foreach (UIRoleData tempRole in AllRoleData)
            {
                tempRole.Hide();
            }
        }
        if (role != null)
        {
            // isStop is cleared so that the coroutines started below are not cancelled at once.
            moving = true;
            isStop = false;
            Animator mCamAni = mainCamera.GetComponent<Animator>();
            mCamAni.enabled = true;
            if(mCamAni != null)
            {
                // Restarts the xuanren state on layer 0 from normalized time 0.
                mCamAni.Play("xuanren", 0, 0);
            }

            target.GetComponent<Animation>().CrossFadeExt("TiaoXia", 0.2f);

            // Whichever actor was not picked plays HuiTouKan to look round.
            if (target != mJiumei)
            {
                mJiumei.GetComponent<Animation>().CrossFadeExt("HuiTouKan", 0.2f);
            }
            else
            {
                mSixi.GetComponent<Animation>().PlayExt("HuiTouKan");
            }

            // After 0.2 seconds the detail panel is scheduled for 3.5 seconds later, and both
            // coroutines start with their ids kept for selectCurrentRole.
            delayCall(0.2f,delegate()
            {
                setCloseBtn();
                setupView(false, 3.5f);
                OnRoleUpId = CoroutineManager.Singleton.startCoroutine(OnRoleUp(target));
                OnCreateLoginRoleId = CoroutineManager.Singleton.startCoroutine(OnCreateLoginRole(role));

                ui_TextDes.text = currenRole.RoleDescribtion;
                ui_TextProName.text = currenRole.RoleName;
            });
        }
    }

    private void backToFarView(UIRoleData role)
    {
        // Setting isStop ends the lift and landing loops. ResetActorState then returns the lifted
        // actor to its seat.
        isStop = true;
        setupView(true, 0.1f);

        ResetActorState();

        if (AllRoleData != null)
        {
            foreach (UIRoleData tempRole in AllRoleData)
            {
                tempRole.Show(true);
            }
        }
        Animator mCamAni = mainCamera.GetComponent<Animator>();
        // The Animator is turned off before the camera is placed, so it stays at the wake-up pose.
        mCamAni.enabled = false;
        mainCamera.transform.position = mWakeupPos.position;
        mainCamera.transform.rotation = mWakeupPos.rotation;
    }

    /// <summary>
    /// 重置进行中的移动操作
    /// </summary>
    private void resetMoving()
    {
        // Called through delayCall once a left or right camera clip has run its full length.
        moving = false;
    }

    #endregion

    /// <summary>
    /// 设置关闭按钮
    /// </summary>
    private void setCloseBtn()
    {

        // An existing profession shows the Old panel. Otherwise the New panel is shown and
        // isCanCreate is cleared until the landing finishes.
        if (SingletonTemplate<LoginService>.Singleton.isProfessionCreated(currenRole.Profession))
        {
            ((Component)ui_PanelOld).gameObject.SetActive(true);
            ((Component)ui_PanelNew).gameObject.SetActive(false);
        }
        else
        {
            onChangeName();
            ((Component)ui_PanelOld).gameObject.SetActive(false);
            ((Component)ui_PanelNew).gameObject.SetActive(true);
            isCanCreate = false;
        }
    }

    /// <summary>
    /// 创建当前角色
    /// </summary>
    private void createCurrentRole()
    {

    }

    /// <summary>
    /// 选择当前角色
    /// </summary>
    private void selectCurrentRole()
    {
        // Both stored coroutines are stopped by id before the choice is saved.
        if(moving)
        {
            return;
        }
        CoroutineManager.Singleton.stopCoroutine(OnRoleUpId);
        CoroutineManager.Singleton.stopCoroutine(OnCreateLoginRoleId);

        if(currenRole != null)
        {
            if (!SingletonTemplate<LoginService>.Singleton.isProfessionCreated(currenRole.Profession))
            {
                // The profession is stored under key4 only when it has not been created yet.
                LocalPlayerPrefs.SetInt("key4", currenRole.Profession);
            }
        }
    }

    /// <summary>
    /// 改变角色姓名
    /// </summary>
    private void onChangeName()
    {
    }

    private void TryToSelectRole(Vector3 pos)
    {
        if (moving)
        {
            return;
        }

        if (mainCamera == null)
        {
            return;
        }
        // When nothing is hit, hit stays default and hit.transform is null, so the checks below
        // drop the tap.
        var ray = mainCamera.ScreenPointToRay(pos);
        RaycastHit hit;
        Physics.Raycast(ray, out hit);
        UIRoleData role;
        // Colliders sit on the model, so the role is the UIRoleData on the hit object's parent.
        if (hit.transform != null && hit.transform.parent != null && hit.transform.parent.GetComponent<UIRoleData>() != null)
        {
            role = hit.transform.parent.GetComponent<UIRoleData>();
            if (role == null && role == currenRole)
            {
                return;
            }

            PlayZhuanshen(role, hit.transform);
        }
    }

    private void PlayZhuanshen(UIRoleData role, Transform target, bool isInit = false)
    {
        // moving is raised before the turn animation so further taps are ignored.
        // OnCreateLoginRole clears it later.
        moving = true;
        role.PlayZhuanshen();
        startCoroutine(OnWaiting(role, target));
    }

    #region 创建服通知
    /// <summary>
    /// 创建角色成果
    /// </summary>
    /// <param name="evt">消息事件参数</param>
    private void OnCreateCharacterSucceed(BaseEvent evt)
    {
        // Handles event 101029 by asking the character service for reqClientOver and closing the
        // network loading indicator.
        SingletonTemplate<CharacterService>.Singleton.reqClientOver();

        ConnectingService.show(false);  //取消网络加载
    }
    #endregion

    #region 关闭界面
    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void onClose()
    {
        base.onClose();
        // This assumes onShow has filled AllRoleData. Each entry is checked on its own because
        // scene objects may already be destroyed.
        foreach (UIRoleData role in AllRoleData)
        {
            if(role != null)
            {
                role.Hide();
            }
        }
        // Dropping these references lets a later onShow and AutoSetUIProperty bind them again.
        currenRole = null;

        ui_PanelFay = null;
        ui_PanelClose = null;
        ui_PanelDetail = null;
        ui_PanelOld = null;
        ui_PanelNew = null;

        ui_ImageLeft = null;
        ui_ImageRight = null;

        ui_ButtonCreate = null;
        ui_ButtonSelect = null;
        ui_ButtonFayBack = null;
        ui_ImageRandom = null;
        ui_BtnLogout = null;

        ui_InputField = null;

        ui_TextName = null;
        ui_TextProName = null;
        ui_TextDes = null;
        mLuodiEffect = null;
        AllRoleData = null;
        mainCamera = null;
    }
    #endregion


    /// <summary>
    /// 滑动屏幕
    /// </summary>
    /// <param name="evt">事件类</param>
    private void onScreenSwiped(BaseEvent evt)
    {
        // Swipes are ignored while the connecting indicator shows, before a close-up, while
        // moving, or when a Button is the selected UI object.
        if (ConnectingService.isShowing)
        {
            return;
        }

        if (!isClose || moving)
        {
            return;
        }

        if (EventSystem.current != null)
        {
            GameObject currentObj = EventSystem.current.currentSelectedGameObject;
            if (currentObj != null && currentObj.GetComponent<Button>() != null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// 点击向左按钮回调
    /// </summary>
    private void onLeftClick()
    {

        // A LeftProfession of 0 or less means there is no neighbour on that side.
        if (currenRole != null && currenRole.LeftProfession > 0 && !moving)
        {
            moveLeft(currenRole);
        }
    }

    /// <summary>
    /// 点击向右按钮回调
    /// </summary>
    private void onRightClick()
    {
        if (currenRole != null && currenRole.RightProfession > 0 && !moving)
        {
            moveRight(currenRole);
        }
    }

    /// <summary>
    /// 向左移动
    /// </summary>
    /// <param name="role">移动角色</param>
    private void moveLeft(UIRoleData role)
    {
        if (role != null)
        {
            string aniName = role.LeftAnimation;
            // The camera plays the role's clip. When IsLeftReversed is set, it plays at speed -1
            // from the end, so a 2-second clip starts at time 2 and runs back to 0. In either case
            // resetMoving fires after length seconds.
            AnimationClip clip = mainCamera.GetComponent<Animation>().GetClipExt(aniName);
            if (clip != null)
            {
                moving = true;
                float length = mainCamera.GetComponent<Animation>()[aniName].length;
                mainCamera.GetComponent<Animation>()[aniName].speed = role.IsLeftReversed ? -1 : 1;
                mainCamera.GetComponent<Animation>()[aniName].wrapMode = WrapMode.Once;
                mainCamera.GetComponent<Animation>()[aniName].time = role.IsLeftReversed ? length : 0;
                mainCamera.GetComponent<Animation>().PlayExt(aniName);
                delayCall(length, resetMoving);
                // Only the role whose Profession matches LeftProfession is shown, and the rest are
                // hidden. If none matches, currenRole stays unchanged.
                foreach (UIRoleData tempRole in AllRoleData)
                {
                    if (tempRole.Profession == role.LeftProfession)
                    {
                        currenRole = tempRole;
                        tempRole.Show(true);
                        tempRole.showSkill();
                    }
                    else
                    {
                        tempRole.Hide();
                    }
                }
                ui_TextDes.text = currenRole.RoleDescribtion;
                ui_TextProName.text = currenRole.RoleName;
                setCloseBtn();
            }
            else
            {
                Debug.LogError("动画不存在: " + aniName);
            }
        }
    }


    /// <summary>
    /// 向右移动
    /// </summary>
    /// <param name="role">移动角色</param>
    private void moveRight(UIRoleData role)
    {
        if (role != null)
        {
            // Mirrors moveLeft, using the right-side clip, reverse flag and profession.
            string aniName = role.RightAnimation;
            AnimationClip clip = mainCamera.GetComponent<Animation>().GetClipExt(aniName);
            if (clip != null)
            {
                moving = true;
                float length = mainCamera.GetComponent<Animation>()[aniName].length;
                mainCamera.GetComponent<Animation>()[aniName].speed = role.IsRightReversed ? -1 : 1;
                mainCamera.GetComponent<Animation>()[aniName].wrapMode = WrapMode.Once;
                mainCamera.GetComponent<Animation>()[aniName].time = role.IsRightReversed ? length : 0;
                mainCamera.GetComponent<Animation>().PlayExt(aniName);
                delayCall(length, resetMoving);
                foreach (UIRoleData tempRole in AllRoleData)
                {
                    if (tempRole.Profession == role.RightProfession)
                    {
                        currenRole = tempRole;
                        tempRole.Show(true);
                        tempRole.showSkill();
                    }
                    else
                    {
                        tempRole.Hide();
                    }
                }
                ui_TextDes.text = currenRole.RoleDescribtion;
                ui_TextProName.text = currenRole.RoleName;

                setCloseBtn();
            }
            else
            {
                Debug.LogError("动画不存在: " + aniName);
            }
        }
    }

    /// <summary>
    /// 开关形象按钮
    /// </summary>
    /// <param name="ishide">参数</param>
    private void hideChangeXingxiangBtn(bool ishide)
    {
        ui_ButtonXingxiang1.gameObject.SetActive(false);
        ui_ButtonXingxiang2.gameObject.SetActive(false);
        ui_ButtonXingxiang3.gameObject.SetActive(false);
    }

    //选择形象1
    private void chooseXingxiang1()
    {
        // Passes the look index 1 to the current role. The other two handlers pass 2 and 3.
        currenRole.chooseXingxiang(1);
    }

    //选择形象2
    private void chooseXingxiang2()
    {
        currenRole.chooseXingxiang(2);
    }

    //选择形象3
    private void chooseXingxiang3()
    {
        currenRole.chooseXingxiang(3);
    }

}
