/*
 * Moves and turns a battle unit each physics step according to a MoveType mode set by the Set…
 * methods. Init must run first to pick the rotation transform, and InitNavMeshAgent must run
 * before any call that uses navAgent. Most modes clear the rigidbody's horizontal velocity, then
 * step toward endPos or followTarget, mostly moving through NavMeshAgent.Move. A move ends when it
 * gets close enough, calling back with 0, or when its time budget runs out, calling back with 1.
 * StopMove returns the mode to None.
 */
using UnityEngine;
using Data;
using Data.Beans;

public class UnitMoveMono : MonoBehaviour
{

    public Unit unit;

    float mMoveSpeed = 1.0f;
    Vector3 endPos;
    Vector3 mTargetDirection;
    bool isMoving = false;
    float mTempRepelSpeed;

    /// <summary>
    /// It receives 0 when the unit arrived within the end distance and 1 when mMoveLeftTime ran
    /// out. OnlyMove, Face and AnimationSync never invoke it.
    /// </summary>
    Event_Void_Int mEndCallBack;

    // 移动的角度transform
    Transform mRotationTS;

    /// <summary>
    /// This target is shared by the Follow, Face and AnimationSync modes.
    /// </summary>
    Transform followTarget = null;

    public MoveType mMoveType;
    /// <summary>
    /// Each value selects one branch in FixedUpdate. None still clears horizontal velocity, and
    /// Show does nothing at all.
    /// </summary>
    public enum MoveType
    {
        None = 0,
        MovePos = 1,
        movePosOnGround = 2,
        Follow = 3,
        AnimationSync = 4,
        Forward = 5,
        Face = 6,
        Show = 7,
        OnlyMove = 8,
        navMove = 9,

    }
    //到最后一个follow多远才真正结束移动
    float followEndDistance = 0.1f;

    //到多远结束移动
    float mMoveEndDistance = 0.1f;

    /// <summary>
    /// Setting Speed also updates the agent's speed. Writing mMoveSpeed directly would leave the
    /// agent's speed stale.
    /// </summary>
    public float Speed
    {
        get
        {
            return mMoveSpeed;
        }
        set
        {
            mMoveSpeed = value;
            if (navAgent != null)
            {
                navAgent.speed = mMoveSpeed;
            }
        }
    }
    /// <summary>
    /// This is the time budget for the current move, counted down by HandleTimeCountIsEnd. Reaching
    /// 0 ends the move with callback 1.
    /// </summary>
    float mMoveLeftTime;
    bool mIsPause;
    public float mRotationSpeed = 5.0f;
    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

    void Awake()
    {

    }

    public Transform rotationTS
    {
        get
        {
            return mRotationTS;
        }
    }


    /// <summary>
    /// Rotation and facing act on the child Animator's transform when there is one, otherwise on
    /// the child Animation's transform. Init also resets the mode to None and clears the pause.
    /// </summary>
    public void Init(Unit unit)
    {
        this.unit = unit;
        mTargetDirection = transform.forward;

        mMoveType = MoveType.None;

        Animator mAnimator = ToolsEx.FindScriptInChild<Animator>(gameObject);
        if (mAnimator == null)
        {
            mRotationTS = ToolsEx.FindScriptInChild<Animation>(gameObject).transform;
        }
        else
        {
            mRotationTS = mAnimator.transform;
        }

        mIsPause = false;
    }
    

    public NavMeshAgent navAgent;
    public NavMeshObstacle meshObstacle;
    /// <summary>
    /// 初始化navimesh条件
    /// </summary>
    public void InitNavMeshAgent()
    {
        // The agent starts disabled. Among the shown code, only SetMoveToPos enables it.
        navAgent = gameObject.getOrAddComponent<NavMeshAgent>();
        navAgent.enabled = false;
        navAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        ChangeMeshState(false);
        
    }
    bool mLastCanMove;
    public void ChangeMeshState(bool isNavAgent)
    {
        if (isNavAgent)
        {
            navAgent.enabled = true;
        }
        else
        {
            navAgent.enabled = false;
        }
    }
    /// <summary>
    /// 设置navmesh 
    /// </summary>
    /// <param name="soldier"></param>
    public void SetNavMeshAgentInfo(Data.Beans.t_soldierBean soldier)
    {
        //最大速度 
        navAgent.speed = Speed;
        //半径 (给定一个半径 和 高度，用一个箱子作为navMeshAgent 的 判断条件)
        navAgent.radius = 0.1f;
        //移动高度修正
        navAgent.height = 0.2f;
        if(soldier.arms==3)
        {
            // areaMask is a bit mask, so 24 allows the area bit that 16 allows plus one more bit.
            navAgent.areaMask = 24;
            navAgent.baseOffset = -0.4f;
        }else
        {
            navAgent.areaMask = 16;
            navAgent.baseOffset = 0f;
        }
        //转向速度
        navAgent.angularSpeed = soldier.modelTurn;
        navAgent.autoRepath = true;
    }


    void Start()
    {
        Collider mCol = GetComponent<Collider>();
        // A zero-friction material stops contact friction from slowing or dragging the unit.
        GraphTools.SetPhysicMaterialZero(mCol);
    }

	/// <summary>
	/// While paused, FixedUpdate does nothing at all. The rigidbody is put to sleep and woken on
	/// resume, and the nav agent is left as it is.
	/// </summary>
	public void SetPause(bool isPause)
	{
		mIsPause = isPause;

		if (GetComponent<Rigidbody>() != null)
		{
			if (mIsPause)
			{
				GetComponent<Rigidbody>().Sleep();
			}
			else
			{
				GetComponent<Rigidbody>().WakeUp();
			}
		}
	}

    /// <summary>
    /// This turns the rotation transform about the up axis to face the target instantly, with no
    /// smoothing. It does nothing when there is no Rigidbody.
    /// </summary>
    public void SetForward(Vector3 _target)
    {
        // 刷新方向

        if (GetComponent<Rigidbody>() == null)
        {
            return;
        }

        Vector3 targetDir = _target - transform.position;
        targetDir.y = 0;
        targetDir.Normalize();


        // 朝向目标
        float _angle = GraphTools.AngleAroundAxis(mRotationTS.forward, targetDir, Vector3.up);
        Quaternion mNeedRot = mRotationTS.rotation;
        mNeedRot.eulerAngles += Vector3.up * _angle;
        mRotationTS.rotation = mNeedRot;
    }

    /// <summary>
    /// 直接显示
    /// </summary>
    public void SetShow()
    {
        mMoveType = MoveType.Show;
    }

    /// <summary>
    /// 瞬间传送
    /// </summary>
    /// <param name="_Direction"></param>
    /// <param name="_distance"></param>
    /// <returns></returns>
    public void Telesport(Vector3 _Direction, float _distance)
    {
        // This writes the transform directly, bypassing the rigidbody and the agent. _Direction is
        // not normalised, so its length scales the jump.
        var mpos = transform.position;
        mpos += _Direction * _distance;
        transform.position = mpos;

    }

    //直接转移位置
    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }
    /// <summary>
    /// 设置移动
    /// </summary>
    public void SetTargetFllow(Transform _Target, Event_Void_Int _callback = null, float followDistance = 0.1f)
    {
        followEndDistance = followDistance;
        mMoveType = MoveType.Follow;
        followTarget = _Target;

        mEndCallBack = _callback;
        isMoving = true;
    }

    /// <summary>
    /// This turns the unit toward the target without moving it and never ends on its own. It keeps
    /// whatever end callback was set before.
    /// </summary>
    public void SetTargetFace(Transform faceTarget)
    {
        mMoveType = MoveType.Face;
        followTarget = faceTarget;
        isMoving = true;
    }
    /// <summary>
    /// 嗖嗖地闪到目标位置
    /// </summary>
    /// <param name="_Target"></param>
    public void SetOnlyMove(Vector3 _Target)
    {
        mMoveType = MoveType.OnlyMove;
        endPos = _Target;
        mTargetDirection = endPos - transform.position;
        mTargetDirection.y = 0;
        mTargetDirection.Normalize();

        float _distance = Vector3.Distance(endPos, transform.position);
        // Example: 3 units at speed 2 gives 1.5 s, plus a 0.25 s margin, for 1.75 s. The move ends
        // quietly, with no callback.
        mMoveLeftTime = _distance / mMoveSpeed;
        mMoveLeftTime += 0.25f;
        isMoving = true;
        mEndCallBack = null;
    }


    public void NavMoveToPos(Vector3 pos, Event_Void_Int _callback)
    {
        if (!isMoving)
        {
            isMoving = true;
        }
        mEndCallBack = _callback;
        
        // This leaves mMoveType and the agent's enabled state unchanged. Whichever mode is active
        // decides whether the callback ever fires.
        updatePriority();
        navAgent.SetDestination(pos);
        navAgent.Resume();
    }
    public void updatePriority(){
        //优先级一样
        float pow = Speed;
        if (pow < 10)
        {
            pow = pow * 10;
        }
        else if (pow < 100)
        {
            pow = pow % 10;
            pow = pow * 10;
        }
        else
        {
            pow = 50;
        }
        navAgent.avoidancePriority = 100 - (int)pow;
    }
    public void SetIsMoving()
    {
        if (!isMoving)
        {
            isMoving = true;
        }
    }
    /// <summary>
    /// 移动到某个位置
    /// </summary>
    public void SetMoveToPos(Vector3 pos, Event_Void_Int _callback)
    {
        mMoveType = MoveType.navMove;
        ChangeMeshState(true);
        // endPos keeps the unit's current height, so the arrival check is effectively horizontal.
        endPos = new Vector3(pos.x, transform.position.y, pos.z);
        mTargetDirection = endPos - transform.position;
        mTargetDirection.y = 0;
        mTargetDirection.Normalize();
        float mDistance = Vector3.Distance(endPos, transform.position);
        mMoveLeftTime = mDistance / Speed;
        // Example: 7 units at speed 1 gives 7 / 3.5 = 2 s, plus 0.25, for 2.25 s before the move
        // times out with callback 1.
        mMoveLeftTime /= 3.5f;
        mMoveLeftTime += 0.25f;
        if (TestBehavior.TestUnit(unit))
        {
            Debug.LogError("移动：" + pos +"->"+ transform.position + "[距离:" + mDistance + ";总时间 : " + mMoveLeftTime+ ";移动速度：" + Speed + "," + navAgent.speed + "]");
        }
        

        isMoving = true;
        mEndCallBack = _callback;
    }
   
    public void SetMoveToPosUnderGround(Vector3 pos, Event_Void_Int _callback)
    {
        mMoveType = MoveType.movePosOnGround;
        // The target's own y is kept because the on-ground handler snaps height to the road
        // surface each step.
        endPos = pos;
        mTargetDirection = endPos - transform.position;
        mTargetDirection.y = 0;
        mTargetDirection.Normalize();


        float mDistance = Vector3.Distance(endPos, transform.position);

        mMoveLeftTime = mDistance / mMoveSpeed;

        mMoveLeftTime += 0.25f;

        isMoving = true;
        mEndCallBack = _callback;
    }

    /// <summary>
    /// 向前移动一段时间
    /// </summary>
    /// <param name="_time"></param>
    /// <param name="_callback"></param>
    public void SetMoveForwardMore(float _time, Event_Void_Int _callback)
    {
        mMoveType = MoveType.MovePos;
        Vector3 mDir = mRotationTS.forward;
        mDir.y = 0;
        mDir.Normalize();

        // A target 1000 units ahead means the move almost always ends by the _time countdown, with
        // callback 1, rather than by arrival.
        Vector3 mOrgTar = mDir * 1000 + transform.position;
        endPos = mOrgTar;
        mTargetDirection = endPos - transform.position;
        mTargetDirection.y = 0;
        mTargetDirection.Normalize();


        mMoveLeftTime = _time;
        isMoving = true;
        mEndCallBack = _callback;
    }

	public void SetTargetAnimationSync(Transform _Target)
	{
		// This mode moves the body to where the animated child has moved to, so animation drives
		// position. It never calls back.
		mMoveType = MoveType.AnimationSync;
		followTarget = _Target;

		mEndCallBack = null;
		isMoving = true;
	}


	public void StopMove()
	{

		// The agent is stopped and its avoidance priority set to 0 only when it exists and is
		// enabled.
		isMoving = false;
        mMoveType = MoveType.None;
        if (navAgent == null)
        {
            return;
        }
        if (navAgent.enabled)
        {
            navAgent.avoidancePriority = 0;
            navAgent.Stop();
            if (TestBehavior.TestUnit(unit))
            {
                Debug.LogError("移动结束");
            }
        }

	}


	void FixedUpdate()
	{

		if (mIsPause)
		{
			
			return;
		}

		
		// movePosOnGround and navMove skip HandleRigidbody, so in those modes physics velocity is
		// left untouched.
		switch (mMoveType)
		{
			case MoveType.None:
				{
					HandleRigidbody();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.MovePos:
				{
					HandleRigidbody();
					HandleMovePos();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.movePosOnGround:
				{
					HandleMovePosOnGround();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.Follow:
				{
					HandleRigidbody();
					HandleMoveFollow();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.AnimationSync:
				{
					HandleRigidbody();
					HandleAnimationSync();
				}
				break;
			case MoveType.Forward:
				{
					HandleRigidbody();
					HandleForwardMove();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.Face:
				{
					HandleRigidbody();
					HandleFaceTarget();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.OnlyMove:
				{
					HandleRigidbody();
					HandleOnlyMove();
					ResetAnimationPosToZero();
				}
				break;
			case MoveType.Show:
				{
				}
				break;
            case MoveType.navMove:
                {
                    HandleNavMovePos();
                }
                break;
			default:
				Debug.LogError(" unknowe Movetype: must deal.");
				break;
		}



	}



	void ResetAnimationPosToZero()
	{
    }

	/// <summary>
	/// 击飞移动
	/// </summary>
	void HandleRepelMove()
	{
		// This is a knock-back step. It pushes along mTargetDirection at mTempRepelSpeed through
		// the agent, then shrinks the speed by 6 × the fixed step each time, e.g. a 0.02 s step
		// leaves 88% of the speed.
		if (!isMoving)
		{
			return;
		}

		if (GetComponent<Rigidbody>() == null)
		{
		
			return;
		}

		Vector3 mSrcPos = transform.position;

		mSrcPos += mTargetDirection * mTempRepelSpeed * TimeInfoMgrBattle.fiexeddeltaTime;

        // 刷新
        NavMoveOffset(mTargetDirection * mTempRepelSpeed * TimeInfoMgrBattle.fiexeddeltaTime);

        // 衰减
        mTempRepelSpeed -= TimeInfoMgrBattle.fiexeddeltaTime * mTempRepelSpeed * 6;
    }

	void HandleForwardMove()
	{
		if (!isMoving)
		{
			return;
		}

		HandleAction(mRotationTS.forward);

	}

	void HandleRigidbody()
	{

		// Only downward vertical velocity survives. Horizontal drift and upward bounce are
		// cleared, so falling still works.
		if (GetComponent<Rigidbody>() == null)
		{
			return;
		}

		Vector3 mSrcV = GetComponent<Rigidbody>().velocity;

		mSrcV.x = 0;
		mSrcV.z = 0;

		if (mSrcV.y > 0)
		{
			mSrcV.y = 0;

		}


		GetComponent<Rigidbody>().velocity = mSrcV;

	}

	void HandleMovePosOnGround()
	{
		if (isMoving == false)
		{

			return;
		}



		//计算方向
		mTargetDirection = endPos - transform.position;
		mTargetDirection.y = 0;
		mTargetDirection.Normalize();

		//朝向目标

		float _angle = GraphTools.AngleAroundAxis(mRotationTS.forward, mTargetDirection, Vector3.up);
		Quaternion mNeedRot = mRotationTS.rotation;
		// The turn is a fraction of the remaining angle. For 90° at rotation speed 5 and a 0.02 s
		// step, it turns 9° this step.
		mNeedRot.eulerAngles += Vector3.up * _angle * mRotationSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
		mRotationTS.rotation = mNeedRot;


		//朝向目标方向移动
		Vector3 mSrcPos = transform.position;
		mSrcPos += mTargetDirection * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
		RaycastHit m_hitbuf;

		//修正Y轴坐标
		if (GraphTools.GetRoadColliderPos(mSrcPos, out m_hitbuf))
		{
			mSrcPos.y = m_hitbuf.point.y;
		}
		else
		{
			// When the road raycast misses, the unit neither moves nor advances its timeout this
			// step, so the move can stall here.
			return;
		}

		transform.position = mSrcPos;
		mSrcPos = transform.position;



		float mDistan = Vector3.Distance(mSrcPos, endPos);

		if (mDistan <= mMoveEndDistance)
		{
			isMoving = false;
			// It snaps exactly onto endPos on arrival and also on timeout.
			transform.position = endPos;
			StopMove();
			if (mEndCallBack != null)
			{
				mEndCallBack(0);
			}

		}
		else
		{
			if (HandleTimeCountIsEnd())
			{
                isMoving = false;

				StopMove();

				transform.position = endPos;

				if (mEndCallBack != null)
				{
					mEndCallBack(1);
				}

			}

		}


	}

	void HandleAnimationSync()
	{
		if (!isMoving)
		{
			return;
		}

		if (GetComponent<Rigidbody>() != null)
		{
			Vector3 mAniPos = mRotationTS.transform.position;
			Vector3 mBodyPosXZ = gameObject.transform.position;

			
			Vector3 mMovePos = CountPositionCollider(mBodyPosXZ, mAniPos);
			GetComponent<Rigidbody>().MovePosition(mMovePos);
			// Zeroing the child's local offset hands the animation's displacement over to the
			// body, so the offset is not applied twice on the next step.
			mRotationTS.transform.localPosition = Vector3.zero;
		}

		if (followTarget != null)
		{

			//计算方向
			mTargetDirection = followTarget.position - transform.position;
			mTargetDirection.y = 0;
			mTargetDirection.Normalize();



			//朝向目标

			float _angle = GraphTools.AngleAroundAxis(mRotationTS.forward, mTargetDirection, Vector3.up);
			Quaternion mNeedRot = mRotationTS.rotation;
			mNeedRot.eulerAngles += Vector3.up * _angle * mRotationSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
			mRotationTS.rotation = mNeedRot;
		}


	}


	Vector3 CountPositionCollider(Vector3 _nowPos, Vector3 _movePos)
	{

		float distan = Vector3.Distance(_nowPos, _movePos);

		// Moves of 0.2 or less pass unchecked. Longer ones cast a ray from 0.25 above the start
		// and use the nearest hit on the air-collider layer.
		if (distan > 0.2f)
		{
			int mLayer = LayerMask.NameToLayer(StrFixed.Layer_air_collider);


			Vector3 mDir = _movePos - _nowPos;
			mDir.y = 0;
			mDir.Normalize();


			Vector3 mBegin = _nowPos;
			mBegin.y += 0.25f;
			RaycastHit[] mRayCasts = Physics.RaycastAll(mBegin, mDir, distan, ~mLayer);
			RaycastHit mGetCastH = new RaycastHit();
			float mLastDistan = 99999.0f;
			for (int ii = 0; ii < mRayCasts.Length; ii++)
			{
				if (mRayCasts[ii].collider.gameObject.layer == mLayer)
				{
					float dis = Vector3.Distance(mRayCasts[ii].point, _nowPos);
					if (mLastDistan > dis)
					{
						mLastDistan = dis;
						mGetCastH = mRayCasts[ii];

					}
				}
			}


			if (mLastDistan < 99999.0f)
			{
				Vector3 stopPos = mGetCastH.point;
				stopPos -= mDir * 1.0f;

				// Example: start z 0, wanted z 3, hit at z 2.5. The stop point is z 1.5, which is
				// 1.5 from the wanted position, so the unit stays where it is.
				if (Vector3.Distance(stopPos, _movePos) > 1.0f)
				{
					return _nowPos;
				}


				return stopPos;

			}

		}


		return _movePos;
	}

    /// <summary>
    /// 是否已到达导航终点
    /// </summary>
    public bool IsMoveEnd()
    {
        // With no agent this reports true. A disabled agent reports false.
        if (navAgent == null)
        {
            return true;
        }
        bool isEnd = navAgent.enabled && Mathf.Abs(navAgent.remainingDistance) < 0.01f;
        return isEnd;
    }

	/// <summary>
	/// 移动到某个位置
	/// </summary>
	void HandleMovePos()
	{
		if (isMoving == false)
		{

			return;
		}

		//计算方向
		mTargetDirection = endPos - transform.position;
		mTargetDirection.y = 0;
		mTargetDirection.Normalize();

		HandleAction(mTargetDirection);
	
		Vector3 mSrcPos = transform.position;

		mSrcPos.y = 0;

		Vector3 mep = endPos;
		mep.y = 0;
		float mDistan = Vector3.Distance(mSrcPos, mep);

		if (mDistan <= mMoveEndDistance)
		{
			isMoving = false;

			StopMove();

			if (mEndCallBack != null)
			{
				mEndCallBack(0);
			}

		}
		else
		{
			if (HandleTimeCountIsEnd())
			{
                
				isMoving = false;

				StopMove();

				if (mEndCallBack != null)
				{
                    mEndCallBack(1);
				}

			}

		}
	}

	bool HandleTimeCountIsEnd()
	{
		// This counts down by TimeInfoMgrBattle.deltaTime, the scaled frame delta, even though it
		// runs from FixedUpdate. While paused that delta is 0.
		mMoveLeftTime -= TimeInfoMgrBattle.deltaTime;
		if (mMoveLeftTime <= 0)
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// This works like HandleMovePos, but it turns and moves without the collider check. Arrival is
    /// measured in the horizontal plane only.
    /// </summary>
    public void HandleNavMovePos()
    {
        if (isMoving == false)
        {

            return;
        }

        //计算方向
        mTargetDirection = endPos - transform.position;
        mTargetDirection.y = 0;
        mTargetDirection.Normalize();

        HandleNavMoveAction(mTargetDirection);

        Vector3 mSrcPos = transform.position;

        mSrcPos.y = 0;

        Vector3 mep = endPos;
        mep.y = 0;
        float mDistan = Vector3.Distance(mSrcPos, mep);
        if (mDistan <= mMoveEndDistance)
        {
            isMoving = false;

            StopMove();

            if (mEndCallBack != null)
            {
                mEndCallBack(0);
            }

        }
        else
        {
            if (HandleTimeCountIsEnd())
            {

                isMoving = false;

                StopMove();

                if (mEndCallBack != null)
                {
                    mEndCallBack(1);
                }

            }

        }
    }
    Vector3 mLastPos;
	/// <summary>
	/// 朝着某个方向平滑移动
	/// </summary>
	/// <param name="_Direction"></param>
    private void HandleNavMoveAction(Vector3 _Direction)
    {
        Quaternion mNeedRot = Quaternion.LookRotation(_Direction, Vector3.up);
        // With a 0.02 s fixed step and rotation speed 5, the lerp factor is 0.1, so the unit
        // covers 10% of the remaining turn each step.
        transform.rotation = Quaternion.Lerp(transform.rotation, mNeedRot, Time.fixedDeltaTime * mRotationSpeed);

        //朝着指定方向移动
        if (GetComponent<Rigidbody>() == null)
        {
            return;
        }

        Vector3 mSrcPos = transform.position;
        mSrcPos += _Direction * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
        NavMoveOffset(_Direction * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime);
    }
    /// <summary>
    /// This turns the whole transform toward _Direction. Translation happens only through
    /// NavMoveOffset, so with no agent, or a disabled one, the unit just turns.
    /// </summary>
    private void HandleAction(Vector3 _Direction)
	{
		Vector3 mAniPos;
		Vector3 mBodyPosXZ;
		Vector3 mMovePos;
        if (GetComponent<Rigidbody>() != null)
        {
             mAniPos = mRotationTS.transform.position;
             mBodyPosXZ = gameObject.transform.position;
             mMovePos = CountPositionCollider(mBodyPosXZ, mAniPos);
        }
		//朝向目标
		float _angle = GraphTools.AngleAroundAxis(mRotationTS.forward, _Direction, Vector3.up);

        //刚体不需要旋转
        Quaternion mNeedRot = Quaternion.LookRotation(_Direction, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, mNeedRot, Time.fixedDeltaTime * mRotationSpeed);

		//朝着指定方向移动
		if (GetComponent<Rigidbody>() == null)
		{
			return;
		}

		Vector3 mSrcPos = transform.position;
		mSrcPos += _Direction * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime;
        NavMoveOffset(_Direction * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime);
	}

    public void NavMoveOffset(Vector3 offset)
    {
        if (navAgent == null)
        {
            
            return;
        }
        if (navAgent.enabled)
        {
            // Resume undoes an earlier Stop from StopMove before the offset is applied. Priority
            // is refreshed even when the agent is disabled.
            navAgent.Resume();
            navAgent.Move(offset);
        }
        updatePriority();
    }

    /// <summary>
    /// 目标跟随
    /// </summary>
    void HandleMoveFollow()
	{
		// Follow has no timeout. It ends only when within followEndDistance in the horizontal
		// plane, and then calls back with 0.
		if (isMoving == false || followTarget == null)
		{
			return;
		}

		//计算方向
		mTargetDirection = followTarget.position - transform.position;
		mTargetDirection.y = 0;
		mTargetDirection.Normalize();

		//刷新面向


		HandleAction(mTargetDirection);

		Vector3 mSrcPos = transform.position;
		mSrcPos.y = 0f;


		Vector3 mFollowSrcpos = followTarget.position;
		mFollowSrcpos.y = 0f;


		float mDistan = Vector3.Distance(mSrcPos, mFollowSrcpos);

		if (mDistan <= followEndDistance)
		{
			StopMove();

			if (mEndCallBack != null)
			{
				mEndCallBack(0);
			}
		}

	}

	/// <summary>
	/// This turns only the rotation transform and never ends by itself. StopMove or another Set…
	/// call replaces it.
	/// </summary>
	void HandleFaceTarget()
	{
		if (isMoving == false || followTarget == null)
		{
			return;

		}

		//计算方向
		mTargetDirection = followTarget.position - transform.position;
		mTargetDirection.y = 0;
		mTargetDirection.Normalize();



		//朝向目标
		float _angle = GraphTools.AngleAroundAxis(mRotationTS.forward, mTargetDirection, Vector3.up);

		Quaternion mNeedRot = mRotationTS.rotation;
		mNeedRot.eulerAngles += Vector3.up * _angle * mRotationSpeed * TimeInfoMgrBattle.fiexeddeltaTime;


		mRotationTS.rotation = mNeedRot;
	}

	/// <summary>
	/// This mode has no isMoving guard and moves through Rigidbody.MovePosition, so it needs a
	/// Rigidbody. It ends when it arrives or its time runs out.
	/// </summary>
	void HandleOnlyMove()
	{
		mTargetDirection = endPos - transform.position;
		mTargetDirection.y = 0;
		mTargetDirection.Normalize();


		Vector3 mSrcPos = transform.position;
		mSrcPos += mTargetDirection * mMoveSpeed * TimeInfoMgrBattle.fiexeddeltaTime;

		GetComponent<Rigidbody>().MovePosition(mSrcPos);

		mSrcPos.y = 0;
		Vector3 mep = endPos;
		mep.y = 0;
		if (Vector3.Distance(mSrcPos, mep) <= mMoveEndDistance || HandleTimeCountIsEnd())
		{
			StopMove();
		}

	}


}
