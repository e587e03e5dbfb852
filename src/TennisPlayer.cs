using UnityEngine;

// A player on the court: placed at its side's serve spot, tosses the ball and serves, runs to where the ball will
// come, charges its power, swings and hits, fears a perfect shot, wins or loses. The AI and the human derive.
// Team 1 plays the near half (negative z), team 2 the far half.
public class TennisPlayer : MonoBehaviour
{
	public enum STATE
	{
		IDLE,
		WAIT_TO_THROW,		// holding the ball before the toss
		THROWING,			// the ball is tossed
		SERVING,			// the serve swing
		RUNNING,			// running to a point, or waiting there for the ball
		FEAR,
		WIN_LOSE
	}

	public enum ANIM
	{
		Tennis_Idle_A,
		Tennis_Run,
		Tennis_Dash,
		Tennis_Fear,
		Tennis_Win,
		Tennis_Lose,
		Serve_IN,
		Serve_OUT,
		HitNormal_IN,
		HitNormal_OUT,
		HitBackHand_IN,
		HitBackHand_OUT
	}

	#region Inspector
	public Vector3 m_BallInHandOffset = new Vector3(0.3f, 1f, 0.3f);	// where the ball is held, the player facing the net
	public float m_AnimTimeBeforeServing = 0.3f;	// time from the start of the serve swing to the racket meeting the ball
	public float m_ReadyingTime = 0.3f;				// time to get ready to hit once at the point
	public float m_DashFactor = 2f;					// a dash is this much faster than a run
	public float m_Reach = 2.5f;					// how far to the side the racket reaches
	public bool m_LeftHanded;
	public Animation m_FxPerfectSmash;
	#endregion

	#region Variables
	public bool m_IsNextHitLob;
	public bool m_IsNextHitPerfect;

	protected int m_HitBallCount;			// hits in the current point
	protected bool m_IsLateHit;
	protected float mTimer;
	protected float mTimeWaitBeforeThrow = 1f;
	protected bool m_IsAtPoint;
	protected float m_IsAtPointTimer;
	protected Vector3 mPointToGo;
	protected Vector3 mPosition;
	protected Vector3 mDisplacement;
	protected Vector3 mInitialRotation;		// facing the net
	protected bool mMustHitNextBall;
	protected bool mBallIsRight;
	protected Ball mBallRef;
	protected float mAnimTimer;
	protected bool mBallWasThrown;
	protected bool mBallWasServed;
	protected int mTeamIndex;
	protected float mTimeInServeAir;
	protected GameObject mAnimatedObj;

	STATE mState = STATE.IDLE;
	int m_Index;
	int m_RealId;
	int m_AcesCount;
	bool m_IsServing;
	bool m_ServeRight = true;
	bool m_MustDash;
	bool m_IsPoweringUp;
	bool m_AllowedToCharge;
	float m_Power;
	float m_PowerMax = 1f;
	Character m_Character;
	TennisManager.GameSkills m_Skills;
	PlayerManager.PooledVisual m_Visual;
	#endregion

	#region Properties
	protected float DisplacementSpeed { get { return RunningSpeed * (m_MustDash ? m_DashFactor : 1f); } }
	protected float AnimTimeBeforeServing { get { return m_AnimTimeBeforeServing; } }
	protected bool IsPoweringUp { get { return m_IsPoweringUp; } set { m_IsPoweringUp = value; } }

	public bool AllowedToCharge { get { return m_AllowedToCharge; } set { m_AllowedToCharge = value; } }
	public bool IsLateHit { get { return m_IsLateHit; } set { m_IsLateHit = value; } }
	public float Power { get { return m_Power; } }
	public PowerBarController.PowerLvlType PowerLevel { get { return PowerBarController.GetTier(m_Power); } }
	public int TeamIndex { get { return mTeamIndex; } }
	public int AcesCount { get { return m_AcesCount; } }
	public int HitBallCount { get { return m_HitBallCount; } }
	public int Index { get { return m_Index; } }
	public STATE GetState { get { return mState; } }

	public bool MustDash
	{
		set
		{
			m_MustDash = value;
			if (m_MustDash && !m_IsAtPoint)
			{
				PlayAnimation(ANIM.Tennis_Dash, WrapMode.Loop);
			}
		}
	}

	public float RunningSpeed { get { return Mathf.Lerp(m_Skills.minRunningSpeed, m_Skills.maxRunningSpeed, m_Character.Speed); } }
	public float ReadyingTime { get { return m_ReadyingTime; } }
	public float UpperTargetNetClearance { get { return Mathf.Lerp(m_Skills.upperTargetNetClearanceMin, m_Skills.upperTargetNetClearanceMax, m_Character.Dexterity); } }
	public float LowerTargetNetClearance { get { return Mathf.Lerp(m_Skills.lowerTargetNetClearanceMin, m_Skills.lowerTargetNetClearanceMax, m_Character.Dexterity); } }

	// The ball can be hit from this far in front of the player to this far behind.
	public float HitBallFrontDistance { get { return TennisManager.Instance.m_HitBallFrontDistance; } }
	public float HitBallBackDistance { get { return TennisManager.Instance.m_HitBallBackDistance; } }

	// How far either side of straight ahead the player's shots can go: less with more dexterity.
	protected float HitAngle { get { return Mathf.Lerp(m_Skills.maxAngleToHitTheBall, m_Skills.minAngleToHitTheBall, m_Character.Dexterity); } }

	// The athlete's model, parented to this player.
	public PlayerManager.PooledVisual Visual
	{
		set
		{
			m_Visual = value;
			mAnimatedObj = value.m_Object;
			mAnimatedObj.SetActive(true);
			mAnimatedObj.transform.localPosition = Vector3.zero;
			mAnimatedObj.transform.localRotation = Quaternion.identity;
		}
	}
	#endregion

	#region MonoBehaviour
	protected virtual void Start()
	{
	}

	void Update()
	{
		switch (mState)
		{
			case STATE.WAIT_TO_THROW: CheckThrowBall(); break;
			case STATE.THROWING: CheckDuringThrow(); break;
			case STATE.SERVING: CheckDuringServe(); break;
			case STATE.RUNNING: CheckDuringRun(); break;
		}

		// Charging is slower on the run
		if (m_IsPoweringUp && m_AllowedToCharge)
		{
			float lSpeed = TennisManager.Instance.m_MomentunBarSpeed * (m_IsAtPoint ? 1f : TennisManager.Instance.m_MomentunBarRunningFactor);
			m_Power = Mathf.Min(m_Power + lSpeed * Time.deltaTime, m_PowerMax);
		}
	}
	#endregion

	#region Setup
	public void SetupPlayer()
	{
		mBallRef = TennisManager.Instance.mBallRef;
		collider.enabled = false;
	}

	// i_Index: the player's number (GameplayManager.Player, -1 for the computer), i_Team: 1 near or 2 far, i_RealId: its place.
	public void InitPlayer(int i_Index, int i_Team, int i_RealId)
	{
		m_Index = i_Index;
		mTeamIndex = i_Team;
		m_RealId = i_RealId;
		m_AcesCount = 0;
		mInitialRotation = new Vector3(0f, i_Team == 1 ? 0f : 180f, 0f);
		m_Character = i_Team == 1 ? GameplayManager.Instance.P1Character : GameplayManager.Instance.P2Character;
		m_Skills = AmIHuman() ? TennisManager.Instance.m_PlayerGameSkills : TennisManager.Instance.m_AIGameSkills;
		m_PowerMax = GameplayManager.GetCharacterMomemtumMax(m_Character.Strength, m_Character.Dexterity, m_Character.Speed);
	}

	public int GetRealID()
	{
		return m_RealId;
	}

	public virtual bool AmIHuman()
	{
		return false;
	}

	protected TennisPlayer GetRef()
	{
		return this;
	}

	// Gives the athlete's model back to the pool, out of the level.
	public void OnQuit()
	{
		if (m_Visual != null && m_Visual.m_Object != null)
		{
			m_Visual.m_Object.transform.parent = null;
		}
	}
	#endregion

	#region Serve
	public void StartToServe()
	{
		RestartPoint();
		m_IsServing = true;
		PlaceAtSpot();
		SetState(STATE.WAIT_TO_THROW);
	}

	public void StartToReceive()
	{
		RestartPoint();
		m_IsServing = false;
		PlaceAtSpot();
	}

	// Serving from the right: the server is on its right half, the receiver on the opposite one. (Every caller
	// places the player at once: i_Run is false.)
	public void SetStartingSide(bool i_ServeRight, bool i_Run)
	{
		m_ServeRight = i_ServeRight;
		PlaceAtSpot();
	}

	Vector3 SpotPosition()
	{
		TennisManager lManager = TennisManager.Instance;
		if (mTeamIndex == 1)
		{
			return (m_ServeRight ? lManager.mServeSpotDownRight : lManager.mServeSpotDownLeft).transform.position;
		}
		return (m_ServeRight ? lManager.mServeSpotTopLeft : lManager.mServeSpotTopRight).transform.position;
	}

	void PlaceAtSpot()
	{
		transform.position = mPosition = mPointToGo = SpotPosition();
		transform.eulerAngles = mInitialRotation;
		m_IsAtPoint = true;
		if (m_IsServing)
		{
			PutBallInHand();
		}
		PlayAnimation(ANIM.Tennis_Idle_A, WrapMode.Loop);
	}

	void PutBallInHand()
	{
		mBallRef.PlaceInHandForServe(this);
		mBallRef.transform.position = transform.position + transform.rotation * m_BallInHandOffset;
		mBallWasThrown = false;
		mBallWasServed = false;
		mTimer = 0f;
	}

	// The toss was not served: the ball is back in the hand for another toss.
	public void GrabBackTheBall()
	{
		PutBallInHand();
		SetState(STATE.WAIT_TO_THROW);
		PlayAnimation(ANIM.Tennis_Idle_A, WrapMode.Loop);
	}

	// The toss.
	protected virtual void CheckThrowBall()
	{
		mBallWasThrown = true;
		mTimeInServeAir = 0f;
		PlayAnimation(ANIM.Serve_IN, WrapMode.Once);
		mBallRef.ThrowBallForServe();
		SetState(STATE.THROWING);
	}

	// The swing starts so that the racket meets the ball at the top of the toss.
	protected virtual void CheckDuringThrow()
	{
		mTimeInServeAir += Time.deltaTime;
		float lTimeToTop = TennisManager.Instance.ThrowBallVelocity.y / Mathf.Abs(Physics.gravity.y);
		if (mTimeInServeAir >= lTimeToTop - AnimTimeBeforeServing)
		{
			mAnimTimer = 0f;
			SetState(STATE.SERVING);
			PlayAnimation(ANIM.Serve_OUT, WrapMode.Once);
		}
	}

	protected virtual void CheckDuringServe()
	{
		if (!IsPlaying(ANIM.Serve_OUT.ToString()))
		{
			SetState(STATE.RUNNING);
		}
	}

	public void AcesIncrement()
	{
		m_AcesCount++;
	}
	#endregion

	#region Run and hit
	// i_MustHit: the player goes there to hit the next ball.
	public void RunToPoint(Vector3 i_Point, bool i_MustHit)
	{
		mPointToGo = i_Point;
		mPosition = transform.position;
		mDisplacement = i_Point - mPosition;
		mDisplacement.y = 0f;
		mDisplacement.Normalize();
		mBallIsRight = Vector3.Dot(mDisplacement, transform.right) >= 0f;
		mMustHitNextBall = i_MustHit;
		m_IsAtPoint = false;
		m_MustDash = false;
		SetState(STATE.RUNNING);
		PlayAnimation(ANIM.Tennis_Run, WrapMode.Loop);
	}

	public void ReturnToWaitingSpot(Vector3 i_Spot)
	{
		RunToPoint(i_Spot, false);
	}

	// Runs to the point, then gets ready to hit or waits.
	protected virtual void CheckDuringRun()
	{
		if (m_IsAtPoint)
		{
			m_IsAtPointTimer += Time.deltaTime;
			return;
		}

		mPosition += mDisplacement * Time.deltaTime * DisplacementSpeed;
		transform.position = mPosition;
		if (Vector3.Dot(mDisplacement, mPointToGo - mPosition) <= 0f)
		{
			transform.eulerAngles = mInitialRotation;
			transform.position = mPosition = mPointToGo;
			m_IsAtPoint = true;
			m_IsAtPointTimer = 0f;
			if (mMustHitNextBall)
			{
				PlayAnimation(mBallIsRight ? ANIM.HitNormal_IN : ANIM.HitBackHand_IN, WrapMode.Once);
			}
			else
			{
				PlayAnimation(ANIM.Tennis_Idle_A, WrapMode.Loop);
			}
		}
	}

	// The ball's place from the player: how far in front (towards the net) and how far to the side.
	protected float BallDistanceInFront()
	{
		return Vector3.Dot(mBallRef.GetRef().transform.position - transform.position, transform.forward);
	}

	protected float BallDistanceToTheSide()
	{
		return Mathf.Abs(Vector3.Dot(mBallRef.GetRef().transform.position - transform.position, transform.right));
	}

	// The ball is still too far in front to be hit.
	protected bool IsBallInFront()
	{
		return BallDistanceInFront() > HitBallFrontDistance;
	}

	protected bool IsBallInRangeToHit()
	{
		float lInFront = BallDistanceInFront();
		return lInFront <= HitBallFrontDistance && lInFront >= -HitBallBackDistance && BallDistanceToTheSide() <= m_Reach;
	}

	public float GetTotalDistanceToHit()
	{
		return HitBallFrontDistance + HitBallBackDistance;
	}

	protected bool BallHasCrossedOverTheNet(Vector3 i_BallPosition, Vector3 i_PlayerPosition)
	{
		return Mathf.Sign(i_BallPosition.z) == Mathf.Sign(i_PlayerPosition.z);
	}

	protected void HitTheBall()
	{
		PlayAnimation(mBallIsRight ? ANIM.HitNormal_OUT : ANIM.HitBackHand_OUT, WrapMode.Once);
		mMustHitNextBall = false;
		DecideHitType();
		m_IsLateHit = false;
		m_Power = 0f;
	}

	// Each player chooses its shot and sends the ball (TennisManager.HumanHit, then TennisManager.HitTheBall).
	public virtual void DecideHitType()
	{
	}

	public virtual void HitBallStats()
	{
		m_HitBallCount++;
	}

	// What the player's button sends; only a human player listens.
	public virtual void HandleMessage(string i_Strength, string i_GestureType)
	{
	}
	#endregion

	#region Point
	// A perfect shot is coming: the player freezes and cannot hit it.
	public void Fear()
	{
		ForceStop();
		SetState(STATE.FEAR);
		PlayAnimation(ANIM.Tennis_Fear, WrapMode.Loop);
	}

	public void ForceStop()
	{
		mPointToGo = mPosition = transform.position;
		m_IsAtPoint = true;
		mMustHitNextBall = false;
		m_MustDash = false;
		m_IsPoweringUp = false;
		SetState(STATE.IDLE);
		PlayAnimation(ANIM.Tennis_Idle_A, WrapMode.Loop);
	}

	// Ready for a new point (or the second serve).
	public void RestartPoint()
	{
		ForceStop();
		m_HitBallCount = 0;
		m_IsLateHit = false;
		m_IsNextHitLob = false;
		m_IsNextHitPerfect = false;
		m_Power = 0f;
		m_AllowedToCharge = false;
		collider.enabled = false;
	}

	public void StartWinLose(bool i_Won, int i_Team)
	{
		ForceStop();
		SetState(STATE.WIN_LOSE);
		PlayAnimation(i_Won ? ANIM.Tennis_Win : ANIM.Tennis_Lose, WrapMode.Loop);
	}

	public void PlayFXPerfectSmash()
	{
		if (m_FxPerfectSmash != null)
		{
			m_FxPerfectSmash.Play("FX_Tennis_PerfectSmash");
		}
	}
	#endregion

	#region Animation and state
	protected void SetState(STATE i_State)
	{
		mState = i_State;
	}

	protected string GetHand()
	{
		return m_LeftHanded ? "Left" : "Right";
	}

	string AnimName(string i_Anim)
	{
		return (m_LeftHanded ? "Lt_" : string.Empty) + i_Anim;
	}

	protected void PlayAnimation(ANIM i_Anim, WrapMode i_Mode)
	{
		string lName = AnimName(i_Anim.ToString());
		mAnimatedObj.animation[lName].wrapMode = i_Mode;
		mAnimatedObj.animation.Play(lName);
	}

	protected bool IsPlaying(string i_Anim)
	{
		return mAnimatedObj.animation.IsPlaying(AnimName(i_Anim));
	}
	#endregion
}
