/*
 * Drives one spawned skill effect. A setup call picks a movement mode: chase a target, fly
 * straight, home in on a target along the ground, or follow a curved tween. FixedUpdate then steps
 * that mode each physics tick using the battle fixed delta time. Effects that reach their target
 * can spawn a hit effect and destroy themselves, and can also destroy the followed object. Connect
 * effects are instead stretched every frame between a start object and an end object, which
 * resizes their collider and lines. An attached AttackContainer is ticked in Update, and int
 * events from a child EffectAnimation change its attack properties, so SetAttackerCounter must run
 * before those events fire.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class EffectMono : MonoBehaviour {

    /// <summary>
    /// Movement modes dispatched in FixedUpdate; Bezier needs no per-tick work because a DOTween
    /// path moves the object.
    /// </summary>
    public enum EffectFllowType
    {
        None,
        Fllow,
        Attack,
        Forward,
        Bezier,
    }
    private EffectFllowType mType
    {
        set
        {
           _mType = value;

            if(_mType == EffectFllowType.None)
            {
                Debug.LogError("");
            }
        }
        get
        {
           return _mType;
        }
    }
    public EftData eftData;

    public bool isDeleteEndPos = true;
    public bool IsAttackAnyone
    {
        set
        {
            isAttackAnyone = value;
        }
        get
        {
            return isAttackAnyone;
        }
    }
    public AttackContainer atkCounter
    {
        get
        {
            return mAttackCounter;
        }
    }
    public Unit mUnit;
    public int eftIndex;
    private bool isAttackAnyone = false;
    private AttackContainer mAttackCounter;
    private SkillData skill;
    private EffectFllowType _mType;
    private float mAtkRotationSpeed = 10;
    private Vector3 mForward;
	/// <summary>
	/// Distance to the followed target at the previous reach check; -1 means there is no baseline
	/// yet, which turns off the overshoot test.
	/// </summary>
	public float preDistance = -1;
	/// <summary>
	/// Movement speed in units per second, multiplied by the battle fixed delta time each tick; for
	/// Bezier flights it also sets the tween duration.
	/// </summary>
	private float mSpeed = 0.05f;
    public GameObject model;
    public GameObject mFllowObj;
    public Vector3 mFllowLastPos;
    public GameObject mStartObj;
    public Event_Void_EffectMono mCallBack;
    public Event_Void_GameObject mSpeialSelfDeadCallBack;
    /// <summary>
    /// Set by SetLive with a positive time; turns on the lifetime countdown in FixedUpdate.
    /// </summary>
    private bool isDestorySelf = false;
    private Vector3 nowPos;
	/// <summary>
	/// Remaining lifetime in seconds, reduced by the battle fixed delta time.
	/// </summary>
	private float mLeftTime;
    /// <summary>
    /// When true, FixedUpdate runs only the end-of-life countdown and skips movement.
    /// </summary>
    private bool isEnd = false;
    private GameObject mColliderObj;
    private int mMoveDir;
    public Vector3 endPos;
    public Vector3 colliderSize = Vector3.one*0.1f;
    public float zLimit = 0.5f;
    public float yLimit = 0.5f;
    /// <summary>
    /// Integer percent bounds for the sideways offset of a Bezier control point; 20 and 30 give
    /// 0.20 to 0.29 units, because the upper bound of Random.Range is exclusive.
    /// </summary>
    public int startPercent = 20;
    public int endPercent = 30;
    private float reachLeftTime = 0.3f;
	
    public EffectMono() { }
    void Start()
    {
        mMoveDir = 1;
        this.isPause = false;
    }

    /// <summary>
    /// Pauses or resumes every ParticleSystem and Animator under this object; resuming sets
    /// animator speed back to 1, not to any earlier speed. Through isPause, movement and the attack
    /// counter stop too.
    /// </summary>
    public void SetPause(bool _Pause)
    {
        isPause = _Pause;

        List<ParticleSystem> particleList = ToolsEx.FindScriptsInChild<ParticleSystem>(this.gameObject);
        int i = 0;
        for (i = 0; i < particleList.Count; ++i)
        {
            if (isPause)
            {
                particleList[i].Pause(true);
            }
            else
            {
                particleList[i].Play(true);
            }
        }

        List<Animator> animtorList = ToolsEx.FindScriptsInChild<Animator>(this.gameObject);
        for (i = 0; i < animtorList.Count; ++i)
        {
            if (isPause)
            {
                animtorList[i].speed = 0;
            }
            else
            {
                animtorList[i].speed = 1;
            }
        }
    }
    bool isPause = false;
    Vector3 temp_v3= Vector3.zero;

    void Update()
    {
        // Connect effects are refreshed before the pause check, so they keep tracking their
        // endpoints while paused.
        if (this.eftData != null)
        {
            if (this.eftData.flyAction == (int)EffectFlyTypeEnum.Connect)
            {
                updateEffectConnect();
            }
         }
        if (isPause == true)
            return;
        if (mAttackCounter != null)
        {
            mAttackCounter.UpdateEx();
        }
    }
    void FixedUpdate()
    {
        if (isPause == true)
            return;
        if (isEnd == true)
        {
            HandleEndLiveTime();
            return;
        }

        switch (mType)
        {
            case EffectFllowType.None:
                break;
            case EffectFllowType.Fllow:
                HandleAction();
                break;
            case EffectFllowType.Attack:
                HandleMoveFollow();
                break;
            case EffectFllowType.Forward:
                HandleMoveForward();
                break;
            case EffectFllowType.Bezier:
                break;
            default:
                break;
        }

        // The lifetime countdown runs after movement, so an effect still moves on its last tick
        // before it is destroyed.
        if (isDestorySelf)
        {
            HandleLiveTime();
        }
    }

    /// <summary>
    /// With null, animation events are taken from an EffectAnimation under this object. Otherwise
    /// the given object is kept for connect sizing and its EffectAnimation is hooked. Each call
    /// adds the handlers again, so repeated calls deliver each event more than once.
    /// </summary>
    public void SetColliderGameObject(GameObject _obj)
    {
        if (_obj == null)
        {

            EffectAnimation effectAnima = ToolsEx.FindScriptInChild<EffectAnimation>(this.gameObject);
            if(effectAnima != null)
            {
                effectAnima.mCallBackString += EventCallBack_String;
                effectAnima.mCallBackInt += EventCallBack_Int;
            }

            
            return;
        }
        mColliderObj = _obj;

        EffectAnimation effectAnima2 = ToolsEx.FindScriptInChild<EffectAnimation>(mColliderObj);
        if (effectAnima2 != null)
        {
            effectAnima2.mCallBackString += EventCallBack_String;
            effectAnima2.mCallBackInt += EventCallBack_Int;
        }


    }

    private void EventCallBack_String(string _p)
    {
        
    }
    /// <summary>
    /// Applies the skill's upgrade attack property to the attack counter when an animation sends
    /// its int event. SetAttackerCounter must already have set skill and mAttackCounter, and the
    /// int argument is ignored.
    /// </summary>
    private void EventCallBack_Int(int _p)
    {
        int atkpropertieID = this.skill.upgradeData.ATKpro;
        AttackPropertyData data = AttackPropertyDataList.GetATKpropertiesDataByID(atkpropertieID);
        this.mAttackCounter.SetAtkPropertie(data);
    }
    /// <summary>
    /// Takes one more movement step toward the last known target position; it is called just before
    /// the effect is destroyed on arrival.
    /// </summary>
    void RandomMoveFiex()
    {
        handleDeltaTimeMove(mFllowLastPos);
    }
    /// <summary>
    /// With a target, switches to Attack mode, which steers along the ground toward the live target
    /// each tick. Without one, the effect flies straight along the owner's facing, which needs
    /// mUnit to be a UnitRole. Clearing isEnd restarts movement.
    /// </summary>
    public void SetEffectAttackFollow(GameObject _g, float _speed)
    {
          if (_g != null)
          {
              mType = EffectFllowType.Attack;
              setFollowObj(_g);
          }
          else
          {
              mType = EffectFllowType.Forward;
              UnitRole ur = mUnit as UnitRole;
              mForward = ur.unitMove.rotationTS.forward;
              mForward.Normalize();
          }
          mSpeed = _speed;
          isEnd = false;
    }
    /// <summary>
    /// Stretches the effect between mStartObj and mFllowObj: it sits at the midpoint facing the
    /// end, and its collider, line renderers and connectLine child span the gap. Example: start
    /// (0,0,0) and end (0,0,4) place it at (0,0,2), with collider size (0.1, 0.1, 4.1) and lines
    /// from local z -2 to 2.
    /// </summary>
    public void updateEffectConnect()
    {
        if (this.mFllowObj == null)
            return;
        if (this.mStartObj == null)
            return;
        Vector3 end_p = mFllowObj.transform.position;
        Vector3 start_p = mStartObj.transform.position;

        this.transform.forward = end_p - start_p;
        this.transform.position = (end_p+start_p)*0.5f;

        float maxLength = Vector3.Distance(end_p,start_p);
        float maxLengthHalf = maxLength * 0.5f;
        
        // The collider is 0.1 longer than the gap, so being centred at the midpoint it reaches
        // 0.05 past each endpoint.
        this.colliderSize = new Vector3(0.1f,0.1f,maxLength+0.1f);
        BoxCollider bc;
        if (mColliderObj != null)
        {
            bc = mColliderObj.GetComponent<BoxCollider>();
        }
        else
        {
            bc = ToolsEx.FindScriptSelf_Children<BoxCollider>(this.gameObject);
        }
        
        if (bc != null)
        {
            bc.size = this.colliderSize;
            bc.transform.localPosition = Vector3.zero;
            LineRenderer[] linelist = this.transform.GetComponentsInChildren<LineRenderer>();
            if (linelist != null)
            {
                foreach (LineRenderer line in linelist)
                {
                    Vector3[] vList = new Vector3[] { new Vector3(0, 0, -maxLengthHalf), new Vector3(0, 0, maxLengthHalf) };
                    line.SetPositions(vList);
                }
            }
        }
        // The connectLine child is placed half the length behind the midpoint and z-scaled to the
        // length divided by its own y scale; length 4 with y scale 2 gives z scale 2.
        GameObject collisionObj = ToolsEx.FindGameObject(this.gameObject, "connectLine");
        if (collisionObj != null)
        {
            float ylength = collisionObj.transform.localScale.y;
            collisionObj.transform.setLocalZ(-maxLengthHalf);
            collisionObj.transform.setScaleXYZ(1, 1, maxLength/ ylength);
        }
    }
    /// <summary>
    /// Sets both endpoints and lays out the connection at once, so it is correct before the next
    /// Update; endObj must not be null.
    /// </summary>
    public void SetEffectConnectTarget(GameObject startObj, GameObject endObj)
    {
        this.mStartObj = startObj;
        setFollowObj(endObj);
        updateEffectConnect();
    }

    /// <summary>
    /// With a target, switches to Fllow mode, which chases the target's current position in 3D and
    /// falls back to its last position once it is gone; otherwise the effect flies straight along
    /// the owner's facing.
    /// </summary>
    public void SetEffectFollow(GameObject _g, float _speed)
    {
        if (_g != null)
        {
            mType = EffectFllowType.Fllow;
            setFollowObj(_g);
        }
        else
        {
            mType = EffectFllowType.Forward;
            UnitRole ur = mUnit as UnitRole;
            mForward = ur.unitMove.rotationTS.forward;
            mForward.Normalize();
        }
        mSpeed = _speed;
        isEnd = false;
    }

    /// <summary>
    /// Starts a curved flight from the current position to where _g is now; the target is not
    /// tracked afterwards, and _g must not be null.
    /// </summary>
    public void SetEffectBezierFly(GameObject _g, float _speed,bool isPositive = true)
    {
        mSpeed = _speed;
        this.isEnd = false;
        this.mType = EffectFllowType.Bezier;
        Vector3 startPos = this.transform.position;
        Vector3 endPos = _g.transform.position;
        this.FlyToPosition(startPos,endPos,isPositive);
    }

    /// <summary>
    /// Builds a three-point Catmull-Rom path whose middle point is offset from the start in the
    /// owner's frame turned 90 degrees, then tweens along it at mSpeed.
    /// </summary>
    public void FlyToPosition(Vector3 startPos ,Vector3 endPos, bool isPositive = true)
    {
        Vector3 dir = endPos - startPos;
        float dis = Vector3.Distance(endPos, startPos);
        this.transform.rotation = Quaternion.LookRotation(dir);

        Quaternion quterAxis = this.mUnit.unitMove.rotationTS.rotation* Quaternion.Euler(0,-90,0);
        Vector3 randomMove = UnityEngine.Random.insideUnitCircle*1;
        randomMove = randomMove.normalized*(1+randomMove.magnitude);

        // Offsets in units: x is 0.20 to 0.29 with the default percents, y is -0.05 to 0.01, and z
        // is 0.50 to 0.69; z is negated when isPositive is false, which puts the bend on the other
        // side.
        float pre_xrana = UnityEngine.Random.Range(startPercent, endPercent) * 0.01f;
        float pre_yrana = UnityEngine.Random.Range(-5, 2) * 0.01f;
        float pre_zrana = (UnityEngine.Random.Range(50, 70) * 0.01f)* (isPositive ? 1 : -1);

        Vector3 cap = new Vector3(pre_xrana, pre_yrana, pre_zrana);
        Vector3 controlPos = quterAxis * (cap) + startPos;
        this.transform.position = startPos;
        Vector3[] path = new Vector3[] { startPos, controlPos, endPos};
        // When the owner's ActorHolder has isFire set, a small cube is placed at each path point
        // and named after the x values used.
        if (mUnit.RootTS.GetComponent<ActorHolder>().isFire)
        {
            for (int i = 0; i < path.Length; i++)
            {
                GameObject testobj = GameObject.CreatePrimitive(PrimitiveType.Cube);
                testobj.transform.position = path[i];
                testobj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                testobj.name = i+""+isPositive+startPos.x+"+"+cap.x+"="+controlPos.x+"->"+endPos.x;
            }
        }

        // Tween duration comes from distance and speed; for example, 6 units at speed 3 takes 2
        // seconds.
        float aimeTime = dis / (this.mSpeed);
        DoPath(path, aimeTime);
    }

    /// <summary>
    /// Tweens along the path at constant speed and destroys the effect on completion; each update
    /// eases the rotation toward the latest movement direction.
    /// </summary>
    public void DoPath(Vector3[] path, float time)
    {
        Vector3 prePos = endPos- this.transform.position;
        this.transform.DOPath(path, time, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
        {
            HandleEndLive();
        }).OnUpdate(() =>
        {
            Vector3 moveDir = this.transform.position - prePos;
            moveDir.Normalize();
            Quaternion tq = Quaternion.LookRotation(moveDir);
            // The blend factor is fixedDeltaTime times 10, so with 0.02 each update covers a fifth
            // of the remaining turn.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, tq, Time.fixedDeltaTime * 10);
            prePos = this.transform.position;
        });
    }
    public void PlayBombEft()
    {
    }
    /// <summary>
    /// Aims once toward _g's current position, or along the owner's facing when _g is null, and
    /// then flies straight; the target is not followed.
    /// </summary>
    public void SetEffectForward(GameObject _g, float _speed)
    {
        if (_g != null)
        {
            mForward = _g.transform.position - this.transform.position;
            mForward.Normalize();
        }
        else
        {
            UnitRole ur = mUnit as UnitRole;
            mForward = ur.unitMove.rotationTS.forward;
            mForward.Normalize();
        }

        mType = EffectFllowType.Forward;
        mSpeed = _speed;
		isEnd = false;
	}
    /// <summary>
    /// A positive time starts a self-destroy countdown and clears isEnd; zero or less turns
    /// self-destroy off but leaves mLeftTime unchanged.
    /// </summary>
    public void SetLive(float time)
    {
        if (time > 0)
        {
            isDestorySelf = true;
            mLeftTime = time;
            isEnd = false;
        }
        else
        {
            isDestorySelf = false;
        }
    }
    /// <summary>
    /// Records the target, its position, the heading toward it and the starting distance that
    /// isReachEndPos compares against; obj must not be null.
    /// </summary>
    public void setFollowObj(GameObject obj)
    {
        this.mFllowObj = obj;
        this.mFllowLastPos = obj.transform.position;
        nowPos = this.transform.position;
        mForward = mFllowLastPos - nowPos;
        mForward.Normalize();
        preDistance = Vector3.Distance(this.mFllowLastPos, nowPos);
    }

    public int soldierId = 30305;
    public bool isDeleteFloowObj = false;
    /// <summary>
    /// Notifies mCallBack with this effect whenever it is destroyed, whatever the cause.
    /// </summary>
    private void OnDestroy()
    {
        if (mCallBack != null)
        {
            mCallBack(this);
        }
    }

    /// <summary>
    /// Fllow mode chases the target's current position and remembers it, so after the target is
    /// destroyed the effect still flies to where it was last seen.
    /// </summary>
    private void HandleAction()
    {
        Vector3 targetPos = this.mFllowLastPos;
        if(mFllowObj!=null)
        {
            targetPos = this.mFllowObj.transform.position;
            this.mFllowLastPos = targetPos;
        }
        HandleUpdateMoveToEndPos(targetPos);
    }
    /// <summary>
    /// A lifetime of exactly -1 is never counted down.
    /// </summary>
    private void HandleLiveTime()
    {
        if (mLeftTime != -1)
        {
            mLeftTime -= TimeInfoMgrBattle.fiexeddeltaTime;
            if (mLeftTime <= 0)
            {
                HandleEndLive();
            }
        }
    }
    public void HandleEndLive()
    {
        HandleDeleteFollowObj();
        GameObject.Destroy(this.gameObject);
    }

    private void HandleDeleteFollowObj()
    {
        if (isDeleteFloowObj && this.mFllowObj != null)
        {
            GameObject.Destroy(mFllowObj);
        }
    }
    /// <summary>
    /// Countdown used once isEnd is set; unlike HandleLiveTime, it has no exception for -1.
    /// </summary>
    public void HandleEndLiveTime()
    {
        mLeftTime -= TimeInfoMgrBattle.fiexeddeltaTime;
        if (mLeftTime <= 0)
        {
            HandleDeleteFollowObj();
            GameObject.Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Attack mode moves horizontally toward the target, dropping the vertical difference, and
    /// destroys the effect as soon as the target is gone.
    /// </summary>
    void HandleMoveFollow()
    {
        if(mFllowObj == null)
        {
            this.isEnd = true;
            GameObject.Destroy(this.gameObject);
            return;
        }
        Vector3 dir = this.mFllowObj.transform.position - this.transform.position;
        dir.y = 0;
        dir.Normalize();
        HandleAction(dir);
    }

    /// <summary>
    /// Faces the direction and moves speed times the battle fixed delta time; speed 5 with 0.02
    /// moves 0.1 units per tick, provided _Direction is normalized.
    /// </summary>
    private void HandleAction(Vector3 _Direction)
    {
        nowPos = this.transform.position;
        this.transform.forward = _Direction;
        nowPos += _Direction * mSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
        this.transform.position = nowPos;
    }
    public void HandleUpdateMoveToEndPos(Vector3 endPos)
    {
        if (isReachEndPos()) 
        {
            HandleReachEndPos();

            if (mFllowObj != null)
            {
                reachLeftTime += TimeInfoMgrBattle.fiexeddeltaTime;
            }
        }
        else
        {
            handleDeltaTimeMove(endPos);
        }
    }
    /// <summary>
    /// Steps toward endPos but faces mFllowLastPos; in Fllow mode both are the same point.
    /// </summary>
    public void handleDeltaTimeMove(Vector3 endPos)
    {
        Vector3 nowPos = this.transform.position;
        Vector3 dir = endPos-nowPos;
        dir.Normalize();
        nowPos += dir * mSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
        this.transform.position = nowPos;
        this.transform.LookAt(mFllowLastPos);
    }
    /// <summary>
    /// Arrival counts on overshoot, when the distance grew by more than 0.1 since the last check,
    /// or when the effect is within one step of the target. Example: speed 5 and delta 0.02 give a
    /// 0.1 step, so 0.08 away counts as arrived. With no follow object it returns false. It updates
    /// preDistance, so call it once per tick.
    /// </summary>
    public bool isReachEndPos()
    {
        bool flag = false;
        if (mFllowObj != null)
        {
            Vector3 nowPos = this.transform.position;
            float dis = Vector3.Distance(nowPos, this.mFllowLastPos);
            if (dis - preDistance > 0.1f && preDistance != -1)
            {
                flag = true;
            }
            else
            {
                float temp = Vector3.Distance(Vector3.zero, this.mForward);
                float nowMax = temp * mSpeed * TimeInfoMgrBattle.fiexeddeltaTime * 1; //这个是乘于 TimeInfoMgrBattle.fiexeddeltaTime的速度的
                if (dis < nowMax)
                {
                    flag = true;
                }
            }
            preDistance = dis;
        }
        return flag;
    }
    /// <summary>
    /// Takes a final step, then spawns the hit effect only for Fllow-mode effects not flagged
    /// IsAttackAnyone. It then destroys the effect and calls mSpeialSelfDeadCallBack; Unity defers
    /// Destroy to the end of the frame, so the callback still receives a live object.
    /// </summary>
    public void HandleReachEndPos()
    {
        RandomMoveFiex();
        if (this._mType == EffectFllowType.Fllow && !this.IsAttackAnyone)
        {
            CreateHitEffect();
        }
        this.HandleEndLive();
        if (this.mSpeialSelfDeadCallBack != null)
        {
            this.mSpeialSelfDeadCallBack(this.gameObject);
        }
    }
    /// <summary>
    /// Spawns the skill's first hit effect at this position with the same owner; returns quietly
    /// when the skill defines none.
    /// </summary>
    public void CreateHitEffect()
    {
        EftData hitEft = this.skill.skillDamage.GetEftData(UnitEftType.hit, 0);

        if (hitEft == null)
        {
            return;
        }

        EffectMono t = BattleSys.instance.eftSys.instantiateEft(hitEft.id, this.transform.position, null);
        t.mUnit = this.mUnit;
        t.eftData = hitEft;
    }

    void HandleMoveForward()
    {
        this.HandleAction(mForward);
    }

    /// <summary>
    /// Must be called before any animation int event fires; it replaces any end callback already on
    /// the container.
    /// </summary>
    public void SetAttackerCounter(AttackContainer _attack, SkillData _skill)
    {
        this.mAttackCounter = _attack;
        mAttackCounter.mEndCallBack = AttackerEndCallBack;
        this.skill = _skill;
    }
    /// <summary>
    /// Called when the attack container ends; removes the effect only if its data marks it for
    /// deletion.
    /// </summary>
    public void AttackerEndCallBack()
    {
        if (eftData != null && eftData.isdelete > 0)
        {
            HandleEndLive();
        }
    }
}
