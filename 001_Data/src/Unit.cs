/*
 * Models one battle unit and the per-unit components it owns. init builds the dynamic data, the
 * skill list (seeded with a normal attack), the model GameObject, movement, animation, attacker,
 * effects and buffs. The state machine and behaviour tree are built last, because the tree is
 * loaded disabled and DisableBehavior switches the machine to idle. While the unit is active,
 * OnUpdate ticks attacker, animator, skills, state machine and effects in that order, and Destory
 * tears them down and hides the model, keeping its last position. UnitRole adds a collider-event
 * hook and, for players, a ring of follow points; UnitPlayer adds a kinematic rigidbody and a box
 * collider after the base setup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using DG.Tweening;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityComponent;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityRigidbody;

/// <summary>
/// Base battle unit; the subclasses shown here call the base init, OnUpdate, SetPause and Destory
/// first, and those base versions create and own every shared component.
/// </summary>
public class Unit
{
    public Unit()
    {
        // Active from construction; OnUpdate null-checks each component, so a tick before init
        // only skips the components that are not built yet.
        isAvtive = true;
    }
    /// <summary>
    /// Stays -1 until init assigns the unit's id.
    /// </summary>
    public int id = -1;
    public int idInTeam;
    public int BodyRadius = 1;
    /// <summary>
    /// Behaviour tree component that LoadAI adds to Root; it is null until then, and StartBehavior
    /// and DisableBehavior check for that.
    /// </summary>
    private BehaviorDesigner.Runtime.BehaviorTree bt;
    public bool BeHit = false;
    public int attackCount = 0;
    public bool isTargetInAttackRang = false;
    public bool isAttacking = false;
    /// <summary>
    /// Reset to 0 every time StartBehavior starts the tree.
    /// </summary>
    public int totalAttackCount = 0;
    public bool isRotateFinish = false;
    public string mName;
    /// <summary>
    /// Gates OnUpdate; Destory clears it before tearing the components down.
    /// </summary>
    public bool isAvtive;
    protected bool isPause = false;
    /// <summary>
    /// Captured by Destory from Root's position just before the model is hidden.
    /// </summary>
    public Vector3 diePos;
    public RolePosData rolePos;
    public bool isMainRole;
    /// <summary>
    /// Set through SetDead; when true, DisableBehavior leaves the state machine in its current
    /// state instead of forcing idle.
    /// </summary>
    public bool isDead;

    public UnitJobEnum job
    {
        get { return info.job; }
        set { info.job = value; }
    }
    public bool isValidTarget
    {
        // True only when a target is set and that target is not flagged dead.
        get { return target != null && !target.isDead; }
    }
    public Unit target = null;

    public int batpos = 0; //阵法位置
    public GameObject Root;   //节点
    public AnimationMgr mAnimator;    //动画组件
    public EventDispatcher evtHander;   //事件派送器
    public UnitMoveMono unitMove;    //移动组件
    public UnitEft unitEft;     //特效组件
    public UnitBuff meft_buff;  //Buff组件
    public UnitStateMachine machine;    //机器管理组件
    public UnitAttacker mAttacker;   //攻击组件
    public UnitDynamicData info;      //当前动态数据 

    public UnitSkill unitSkill;     //技能组件
    
    public float attackMotionTime = 0.5f;
    public float delayTime = 0.5f;

    public Transform RootTS
    {
        // init always leaves Root non-null (a bare GameObject is created when the model can't be
        // instantiated), so this can be used once init has run.
        get{ return Root.transform;}
    }

    public NavMeshAgent navAgent
    {
        get
        {
            // Null when no movement component exists yet, as before init.
            return unitMove == null ? null : unitMove.navAgent;
        }
    }
    
    protected float mRadius;             //角色身体碰撞半径
    protected GameObject mHeadPos;       //角色头部位置节点
    protected GameObject mBodyPos;       //角色身体中心位置节点
    //初始化方法
    public virtual void init(RolePosData rolePos, int id)
    {
        this.id = id;
        // Each init makes a new dispatcher; listeners added through addListener live on it until
        // UnitDead destroys it.
        evtHander = new EventDispatcher ();

        this.rolePos = rolePos;
        batpos =  rolePos.batpos;
        info = new UnitDynamicData();
        // Dynamic data is seeded from the soldier config and the hero's camp; the camp and job
        // properties read through info, so they throw once Destory has set it to null.
        info.Init(rolePos.soldierBean, rolePos.hero.camp);
        unitSkill = new UnitSkill();
        unitSkill.SetUnit(this);

        SkillData normalAttack = new SkillData();
        // Every unit gets a normal attack built from its soldier config, added before any other
        // skill; UseNormalAttackSkill reads it back through unitSkill.NormalSkill.
        normalAttack.initNormalAttack(rolePos.soldierBean);
        unitSkill.AddSkill(normalAttack);

        SetDead(false);

        Root = Res.Singleton.InstantiateModel(rolePos.modelName);
        // If the model can't be instantiated, an empty GameObject is used, so every later step
        // that touches Root still has an object to work on.
        if (Root == null)
        {
            Root = new GameObject();
            Debug.LogError(rolePos.modelName + " is not exist，so use default obj.");
        }
        // Links the GameObject back to this Unit through ActorHolder.Owner, so code holding only
        // the GameObject can reach the unit.
        Root.getOrAddComponent<ActorHolder>().Owner = this;
        Root.SetActive(true);
        unitMove = Root.getOrAddComponent<UnitMoveMono>();
        unitMove.Init(this);
        mAnimator = new AnimationMgr(this);     //初始化动画管理器.
        // The attack clip length replaces the 0.5 default, so AnimationMgr has to be built before
        // this line.
        attackMotionTime = mAnimator.GetAnimationTime(AnimStateEnum.attack1);
        mAttacker = new UnitAttacker();
        mAttacker.SetUnit(this);
        //先粗略的让mAttack持有个攻击力，并且随着攻击时机自动发出伤害信息.
        unitEft = new UnitEft();
        unitEft.SetUnit(this);
        // Effects come from BattleSys.instance, so the battle system must exist before any unit is
        // initialised.
        unitEft.SetEftSys(BattleSys.instance.eftSys);
        unitEft.PlayTrailEft();

        meft_buff = new UnitBuff();
        meft_buff.SetUnit(this);

        isAvtive = true;


        ////Warning:AI需要与技能、buff、移动（碰撞）等方面进行交互，故建议在其他模块初始化完后再进行初始化
        InitMachineState(); //初始化单位状态机
        // LoadAI must follow InitMachineState: it ends with DisableBehavior, which calls
        // machine.ChangeStateToIdle on a living unit and would throw if machine were still null.
        LoadAI(rolePos.btPath);
        initBodyPos();
    }

    public void SetPosAndAddNavMeshAgent(float x, float y)
    {
        // The y argument becomes world z; world y is the nav-mesh height that the role system
        // returns for the unit's arms type.
        float navheight = BattleSys.instance.mRoleSys.GetNavMeshPos(rolePos.soldierBean.arms).y;
        RootTS.position = new Vector3(x, navheight, y);

        // The agent is created and configured from the soldier config only after Root has been
        // moved to its final position.
        unitMove.InitNavMeshAgent();
        unitMove.SetNavMeshAgentInfo(rolePos.soldierBean);
    }
    public void initBodyPos()
    {
        // Head and body anchors both point at Root, so anything attached to headObj or bodyObj
        // sits at the model's origin.
        mBodyPos = Root;
        mHeadPos = Root;
    }
    public virtual void LoadAI(string btPath)
    {
        bt = Root.getOrAddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        // Loads the tree asset from Resources under the Behavior folder, using btPath as the rest
        // of the path.
        bt.ExternalBehavior = Resources.Load<ExternalBehavior>("Behavior/" + btPath);
        // The tree is set to restart after it completes and to pause when disabled, then
        // DisableBehavior turns it off at once; StartBehavior is what actually runs it.
        bt.StartWhenEnabled = true;
        bt.RestartWhenComplete = true;
        bt.PauseWhenDisabled = true;
        DisableBehavior();
    }

    public void StartBehavior()
    {
        if (bt != null)
        {
            totalAttackCount = 0;
            // Raises the shared BehaviorManager tick interval to at least one second; this setting
            // is global, so it affects every tree, not only this unit's.
            if(BehaviorManager.instance.UpdateIntervalSeconds < 1f)
            {
                BehaviorManager.instance.UpdateIntervalSeconds = 1f;
            }
			// Undoes DisableBehavior in reverse: enable the component, restore StartWhenEnabled,
			// then start the tree.
			bt.enabled = true;
            bt.StartWhenEnabled = true;
            bt.Start();
        }
    }
    public void SetDead(bool isDead)
    {
        this.isDead = isDead;
    }
    public void DisableBehavior()
    {
        if (bt != null)
        {
            // StartWhenEnabled is cleared first so that disabling and later re-enabling the
            // component does not restart the tree on its own.
            bt.StartWhenEnabled = false;
            bt.DisableBehavior();
            bt.enabled = false;
            // A dead unit keeps its current state (for example dead) instead of being forced back
            // to idle.
            if (!isDead)
            {
                machine.ChangeStateToIdle();
            }
        }
    }


    public virtual void InitMachineState() {
        // Registers the seven actor states and enters idle; DisableBehavior depends on machine
        // being set by this point.
        machine = new UnitStateMachine(this);
        machine.RegisterState(UnitStateEnum.ActorIdle);
        machine.RegisterState(UnitStateEnum.ActorMove);
        machine.RegisterState(UnitStateEnum.ActorAttack);
        machine.RegisterState(UnitStateEnum.ActorMoveToActor);
        machine.RegisterState(UnitStateEnum.ActorDead);
        machine.RegisterState(UnitStateEnum.ActorBeHit);
        machine.RegisterState(UnitStateEnum.ActorFaceToActor);
        machine.ChangeStateToIdle();
    }

    public void playAnimState(AnimStateEnum animState, UnityAction callback = null)
    {
        // Plays the clip with a fade and passes the optional callback through to the animation
        // manager.
        mAnimator.PlayAnimationFade(animState, callback);
    }

    //卸载方法
    public virtual void Destory ()
    {
        // Cleared first so OnUpdate stops ticking the components while they are being destroyed.
        isAvtive = false;

        // DisableBehavior runs before machine.Destory because on a living unit it calls
        // machine.ChangeStateToIdle.
        DisableBehavior();
        if (mAttacker != null) {
            mAttacker.Destory();
        }

        if (unitEft != null){
            unitEft.Destory ();
        }
        if (meft_buff != null) {
            meft_buff.Destory ();
        }

        if (machine != null)
            machine.Destory ();
        if (mAnimator != null){
            mAnimator.Destory ();
        }
        if (unitSkill != null) {
            unitSkill.Destory ();
        }
        // After this, camp, job and SetSuperArmor throw, because they all read info.
        info = null;
        if (Root != null) {
            // The position is saved before the model is hidden; the GameObject is deactivated, not
            // destroyed.
            diePos = Root.transform.position;
            Root.SetActive (false);
        }
    }

    //每帧调用
    public virtual void OnUpdate()
    {

        // Components tick in a fixed order: attacker, animator, skills, state machine, effects, so
        // the state machine sees this frame's attack and animation updates.
        if (isAvtive)
        {
            if (mAttacker != null) {
                mAttacker.Update ();
            }
            if (mAnimator != null) {
                mAnimator.UpdateEx ();
            }
            if (unitSkill != null) {
                unitSkill.UpdateEx (); 
            }

            if (machine != null)
                machine.Update();

            if (unitEft != null) {
                unitEft.update ();
            }

        }

    }

    //虚暂停方法
    public virtual void SetPause(bool _Pause)
    {
        isPause = _Pause;
        // Requires init: mAnimator and unitEft are used here without null checks.
        mAnimator.SetPause(_Pause);   //动画组件
        unitEft.SetPause(_Pause);       //特效组件
    }

    #region Property
    public CampEnum camp {
        get {
            return info.camp;
        }
    }
    //角色身体所占的碰撞半径属性
    public float Radius
    {
        get { return mRadius; }
    }
    //角色头部挂载节点
    public GameObject headObj { get { return mHeadPos; } }
    //角色身体中心位置节点
    public GameObject bodyObj { get { return mBodyPos; } }

    //当前状态属性
    public UnitStateEnum state {
        get {
            // Reads the machine directly, so it throws before InitMachineState has run.
            return machine.curStateEnum;
        }
    }

    #endregion
    #region Function
    //转换为受伤状态
    public void convertToInjure(Unit from)
    {
    }

    //转换为死亡状态
    public void convertToDead()
    {
    }

    //死亡方法
    public void UnitDead()
    {
        // Turns off the collider and gravity so the body neither collides nor falls, then destroys
        // the event dispatcher.
        Collider mCollider = Root.GetComponent<Collider>();
        if (mCollider != null)
            mCollider.enabled = false;

        if (Root.gameObject.GetComponent<Rigidbody>() != null)
        {
            Root.gameObject.GetComponent<Rigidbody>().useGravity = false;
        }
        evtHander.Destory();
    }
    #endregion

    public bool UseSkill(SkillData skillData)
    {
        // Effects play only when the target exists and has a Root; the method returns false in
        // every case.
        GameObject atkTarget = target == null ? null : target.Root;
        if (atkTarget != null)
        {
            unitEft.PlayEftToShoot(skillData, UnitEftType.fire, target);
            unitEft.PlayEftToShoot(skillData, UnitEftType.bullet, target, true);
        }
        return false;
    }

    public bool UseNormalAttackSkill()
    {
        return UseSkill(unitSkill.NormalSkill);
    }

    void UseSkillConfirm(SkillData skill)
    {
    }


    public void SetSuperArmor(BuffSuperArmorEnum _enum)
    {
        // Each armor level sets its own group of flags: Player sets break on normal hits, PVP adds
        // flyback, and Boss adds flyback, speed-down and a rim-light shader on the main_body mesh.
        // Flags are only ever set to true here, so switching to a lower level does not clear flags
        // set earlier.
        info.d_superArmor = _enum;
        switch (_enum)
        {
            case BuffSuperArmorEnum.Player:
                info.d_sa_NormalHit_break = true;
                break;
            case BuffSuperArmorEnum.Boss:
                info.d_sa_NormalHit_break = true;
                info.d_sa_NormalHit_flyback = true;
                info.d_sa_SpeedDown = true;
                var bodySkin = ToolsEx.FindScriptInChild<SkinnedMeshRenderer>(Root.gameObject, "main_body");
                if (bodySkin != null)
                {
                    // Reading Renderer.material creates a per-renderer material instance, so only
                    // this unit's shader changes.
                    bodySkin.material.shader = Shader.Find(StrFixed.Shader_Custom_Unlit_RimLight);
                }
                break;
            case BuffSuperArmorEnum.PVP:
                info.d_sa_NormalHit_break = true;
                info.d_sa_NormalHit_flyback = true;
                break;
        }
    }

    public void StopMove()
    {
        if (unitMove != null)
        {
            // Stops the mover, then clears the motion effect by playing the None state.
            unitMove.StopMove();

            if(unitEft != null)
            {
                unitEft.playMotionStateEft(AnimStateEnum.None);
            }
        }
    }

    public void MoveAt(Vector3 _pos)
    {
        if (unitMove != null)
        {
            // Places the unit directly at the position through the movement component; nothing
            // happens if that component is missing.
            unitMove.SetPos(_pos);
        }
    }

    public void MoveTo(Vector3 _pos)
    {
    }

    public void MoveToOnControlStick(Vector3 _pos)
    {
    }
    public void FollowTo(Unit _Unit)
    {

        if (_Unit == null || _Unit.Root == null)
        {
            return;
        }
    }
    public void RingFollow(Unit _Unit)
    {
    }
    public void addListener(WarEvtId evtId, UnityAction<BaseEvent> handler)
    {
        // The WarEvtId is cast to int, so handlers are keyed by the enum's numeric value on this
        // unit's dispatcher.
        evtHander.addListener((int)evtId, handler);
    }

    public void removeListener(WarEvtId evtId, UnityAction<BaseEvent> handler)
    {
        evtHander.removeListener((int)evtId, handler);
    }
    public void dispatchEvent(WarEvtId evtType, object parameter = null)
    {
        evtHander.dispatchEvent((int)evtType, parameter);
    }
    public virtual void ResetData()
    {
    }


}

/// <summary>
/// Player unit: after the full role setup it adds a heavy kinematic rigidbody and a box collider so
/// collision callbacks can fire on the model.
/// </summary>
public class UnitPlayer : UnitRole
{
    private c_WarSkillEffect skill;

    public Transform GetTransform
    {
        get
        {
            // Same as RootTS, but returns null instead of throwing when Root is missing.
            if (Root != null)
            {
                return Root.transform;
            }

            return null;
        }
    }

    public c_WarSkillEffect Skill
    {
        get { return skill; }
        set { skill = value; }
    }

	//添加角色的基本属性
	public void addBoxCollider()
    {
        //增加碰撞器类型.
        BoxCollider mBoxCollider = Root.gameObject.GetComponent<BoxCollider>();
        // A BoxCollider already on the model is kept as it is; only a newly added one gets the 0.5
        // x 1 x 0.5 size centred on the origin.
        if (mBoxCollider == null)
        {
            mBoxCollider = Root.gameObject.AddComponent<BoxCollider>();
            mBoxCollider.size = new Vector3(0.5f, 1, 0.5f);
            mBoxCollider.center = Vector3.zero;
        }
    }

    public override void init(RolePosData rolePos, int id)
    {
        base.init(rolePos, id);

        //增加刚体属性,保证碰撞方法有效捕获.
        Rigidbody mRigidbody = Root.getOrAddComponent<Rigidbody>();
        mRigidbody.mass = 1000;
        mRigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        mRigidbody.useGravity = false;
        mRigidbody.isKinematic = true;

        // Runs after base.init, so Root exists when the collider is added.
        addBoxCollider();
    }


    //每帧调用 
    public override void OnUpdate()
    {
        base.OnUpdate();

	}


    public override void Destory()
    {
        base.Destory();

    }

    #region Attack(NouAtk, SkillAtk and Flash...)
    //将攻击划分为 普通与技能
    //普通攻击预留给策划进行调节(增加碰撞判定) 设计中
    public override void Nor_Attack(TargetPackage _tgt)
    {
    }
    public void Exe_Action(TargetPackage _tgt, int type)
    {
    }
    #endregion


    public void UpdateRoleData(UnitDynamicData predata)//更换主角
    {

    }
}

public class UnitRole : Unit
{
    /// <summary>
    /// Follow points made by ProduceLocation; the list stays empty for roles that are not
    /// UnitPlayer, and then GetFollowObj returns null.
    /// </summary>
    private List<GameObject> mLocationList;
    private GameObject mLocationRoot;
    protected bool mIsSolid;
    List<int> _mEquips = new List<int>();

    public bool isSolid {
        get {
            return mIsSolid;
        }
    }

    //初始化方法
    public override void init(RolePosData rolePos, int id)
    {
        base.init(rolePos, id);
        mLocationList = new List<GameObject>();

        // Hooks collider events to this unit, reusing a UnitColliderEventMono if the model already
        // has one.
        UnitColliderEventMono _eventMono = Root.GetComponent<UnitColliderEventMono>();
        if (_eventMono == null)
        {
            _eventMono = Root.AddComponent<UnitColliderEventMono>();
        }
        _eventMono.mUnit = this;
        _eventMono.mType = ColliderEventType.Unit;

        //---临时跟随点添加-------------------(现环形跟随)
        mLocationRoot = new GameObject();
        mLocationRoot.name = "mLocationRoot";
        GraphTools.ResetTransformParent(mLocationRoot.transform, unitMove.rotationTS);

        ProduceLocation();
    }


    //添加攻击方法
    public virtual void Nor_Attack(TargetPackage _Geter)
    {
    }
    //每帧调用 
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void SetPause(bool _Pause)
    {
        base.SetPause(_Pause);
        // Besides animation and effects, a role also pauses its movement component.
        unitMove.SetPause(_Pause);
    }

    public override void Destory()
    {
        base.Destory();
    }



    //环形跟随
    private void ProduceLocation()
    {
        // Only players get follow points: 12 in all, six on each side, at radius 2.
        if (this is UnitPlayer)
        {
            float _angle = 120f;
            int _count = 6;//角色阵法数量
            int _radius = 2;//半径值
            float _per = 0.01745329f;//角度转换成弧度
            // Example: 120 degrees over 6 points gives 20-degree steps; a point at 20 degrees sits
            // at x = sin(20)*2 = 0.68, z = cos(20)*2 = 1.88, and one at 120 degrees at x = 1.73, z
            // = -1 (behind the unit).
            float _avgAngle = (float)_angle / _count;

            int locIndex = 0;
            // The left side counts down from the largest angle, so Pos0 to Pos5 run from the
            // rearmost point (120 degrees) to the foremost (20 degrees); the right side then runs
            // Pos6 to Pos11 from front to back.
            for (int i = _count; i > 0; i--)
            {
                //左侧生成点坐标
                float _curr_angle = _avgAngle * i;
                _curr_angle *= _per;

                float _pow_x = Mathf.Sin(_curr_angle) * _radius;
                float _pow_z = Mathf.Cos(_curr_angle) * _radius;

                GameObject _parent = new GameObject();
                _parent.name = "Pos" + locIndex++;
                GraphTools.ResetTransformParent(_parent.transform, mLocationRoot.transform);

                Vector3 _pos = new Vector3(_pow_x, 0, _pow_z);
                _parent.transform.localPosition = _pos;

                mLocationList.Add(_parent);
            }

            //右侧对称生成点坐标
            for (int i = 0; i < _count; i++)
            {
                float _curr_angle = _avgAngle * (i + 1);
                _curr_angle *= _per;

                float _pow_x = Mathf.Sin(_curr_angle) * _radius;
                float _pow_z = Mathf.Cos(_curr_angle) * _radius;

                GameObject _parent = new GameObject();
                _parent.name = "Pos" + locIndex++;
                GraphTools.ResetTransformParent(_parent.transform, mLocationRoot.transform);

                // Negating x mirrors each left-side point across the forward axis.
                Vector3 _pos = new Vector3(-_pow_x, 0, _pow_z);
                _parent.transform.localPosition = _pos;

                mLocationList.Add(_parent);
            }
        }
    }

    //同步还原数据 (战场的 这部是因为 不想频繁获取 主角的comp后在操作)👽
    public void SetOrgMoveSpeed(float _speed)
    {
        // Overwrites both the base speed and the current speed, plus the mover's speed;
        // SetMoveSpeed changes only the current one and keeps the base.
        info.moveSpeed = _speed;
        info.d_moveSpeed = _speed;
        unitMove.Speed = _speed;
    }

    //设置动态移动速度(玩家抽搐问题)
    public void SetMoveSpeed(float _speed)
    {
        info.d_moveSpeed = _speed;
        unitMove.Speed = _speed;
    }

    #region Follow
    public GameObject GetFollowObj()
    {
        // Empty for roles that are not players, so those get null.
        if (mLocationList.Count <= 0)
        {
            return null;
        }
        // Tries each point once in random order: every pass picks a random remaining index,
        // removes it, and returns the first point whose world position passes
        // GraphTools.GetRoadColliderPos. With 12 points this means at most 12 checks, and null if
        // none pass.
        List<int> _rid_index = new List<int>();
        for (int i = 0; i < mLocationList.Count; i++)
        {
            _rid_index.Add(i);
        }

        while (_rid_index.Count > 0)
        {
            var _index = UnityEngine.Random.Range(0, _rid_index.Count);
            var _xx = _rid_index[_index];
            _rid_index.RemoveAt(_index);

            var _tar_pos = mLocationList[_xx].transform.position;
            RaycastHit _rayhit;
            if (GraphTools.GetRoadColliderPos(_tar_pos, out _rayhit))
            {
                return mLocationList[_xx];
            }
        }

        return null;
    }



    #endregion


    #region eft inter***

	//加载类型的特效id
    public void ShowEft(int id)
    {
        // Hands the effect id to the unit's effect component to play.
        unitEft.PlayEft(id);
    }

    #endregion

}
