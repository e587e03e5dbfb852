using System;
using UnityEngine;

// A jet-ski of the race. It follows the track's spline at its own distance from the middle: it speeds up towards its
// top speed, drifts out in the curves, jumps at the ramps (with a trick or not), counts its laps and race time and
// ends the race won or lost. The human and AI cars decide when to speed up and how long to hold a trick.
public class TurboTimeBaseCar : MonoBehaviour
{
	enum State { Waiting, Racing, Crossed, Win, Lose }

	const string RAMP_TAG = "Ramp";

	#region Inspector
	public float		m_TopSpeedMin = 22f;		// top speed (m/s) of the slowest athlete
	public float		m_TopSpeedMax = 32f;
	public float		m_AccelerationMin = 5f;		// m/s² of the weakest athlete
	public float		m_AccelerationMax = 10f;
	public float		m_GripMin = 14f;			// side acceleration held in a curve before drifting out (m/s²)
	public float		m_GripMax = 22f;
	public float		m_Deceleration = 6f;		// speed lost each second off the throttle
	public float		m_DriftFactor = 0.4f;		// drift speed to the outside for each m/s² over the grip
	public float		m_SteerSpeed = 2f;			// side speed back to the middle
	public float		m_BankBrake = 20f;			// speed lost each second along the bank
	public float		m_CurveLookAhead = 15f;		// how far ahead the curve direction is read
	public float		m_JumpSpeed = 7f;			// upward speed off a ramp
	public float		m_MomentumSpeed = 0.15f;	// momentum stored each second a trick is held
	public float		m_TrickBoost = 6f;			// boost (m/s) for each second of a landed trick
	public float		m_TierBoost = 3f;			// boost for each new tier of the momentum bar
	public float		m_BoostDecay = 1.5f;		// boost lost each second
	public float		m_FallSpeedFactor = 0.3f;	// share of the speed kept when a trick is held through the landing
	public float		m_SpeedDifferentialFactor = 0.05f;
	public Animation	m_DriverAnimation;
	public GameObject	m_JetSkiFXs;
	public HUDPosAndLap	m_HUDPosAndLap;
	#endregion

	public PlayerManager.PooledVisual m_Visual;		// the athlete, set by the race manager

	protected TurboTimeSpline	m_CurrentSpline;
	protected TurboTimeBaseCar	m_MainPlayer;
	protected Rigidbody			m_Rigidbody;
	protected FabricManagerExt	m_AudioManager;
	protected int				m_CarId;

	protected float		m_MaxSpeed;
	protected float		m_MaxSpeedSetting;
	protected float		m_MaxSpeedVariation;
	protected float		m_SpeedDifferential = 1f;
	protected float		m_TimeSpeedDifferential;
	protected float		m_CurrentSpeed;
	protected float		m_Acceleration;
	protected float		m_BoostAfterJump;
	protected float		m_DEXTERITY_FACTOR;
	float				m_Grip;

	protected float		m_DistanceFromTrack;
	protected float		m_TrackSize;
	protected Vector3	m_SplineDirection;
	protected Vector3	m_SplineDirectionRight;
	protected Vector3	m_SplineCurveDirection;
	float				m_SplineDistance;			// along the track from the start line

	protected int		m_CurrentLap = 1;
	protected float		m_CurrentLapTime;			// the time of the last lap done
	protected float		m_WholeRaceTime;
	float				m_LapStartTime;

	protected float		m_StoredPower;
	protected float		m_MaxPowerBar = 1f;
	protected float		m_MomentumPerkFactor = 1f;
	protected float		m_BoostTrickPerkFactor = 1f;
	protected float		m_LandingTrickPerkChangeMaxSpeed = 1f;

	State				m_State;
	bool				m_InAir;
	bool				m_Trick;
	bool				m_TrickReleased;
	float				m_TrickTime;

	#region Properties

	// Laps done, with the part of the current one: the finish line is at TotalLap.
	public float ComputedPosition
	{
		get
		{
			if( HasFinished() )
				return( TurboTimeLevelManager.Instance.TotalLap );
			return( m_CurrentLap - 1 + m_SplineDistance / m_CurrentSpline.Length );
		}
	}

	public float StoredPower
	{
		get { return( m_StoredPower ); }
	}

	public bool IsRacing
	{
		get { return( m_State != State.Waiting ); }
	}

	public bool HasFinished()
	{
		return( m_State > State.Racing );
	}

	public float GetCurrentTime()
	{
		return( m_WholeRaceTime );
	}

	#endregion

	#region MonoBehaviour

	// On the grid, one car a slot behind the start line, on either side, the first cars (the humans) at the back.
	protected virtual void Start()
	{
		TurboTimeBaseCar[] lCars = TurboTimeRefManager.Instance.m_CarArray;
		m_Rigidbody = rigidbody;
		m_Rigidbody.useGravity = false;
		m_CarId = Array.IndexOf( lCars, this );
		m_MainPlayer = lCars[0];
		m_CurrentSpline = TurboTimeRefManager.Instance.m_Spline;
		m_TrackSize = m_CurrentSpline.m_TrackSize;

		int lSlot = lCars.Length - 1 - m_CarId;
		m_SplineDistance = -3f * ( lSlot + 1 );
		m_DistanceFromTrack = ( lSlot % 2 == 0 ? -0.4f : 0.4f ) * m_TrackSize;
		FollowTrack();
	}

	void FixedUpdate()
	{
		float dt = Time.deltaTime;
		switch( m_State )
		{
		case State.Racing:
			Race( dt );
			break;
		case State.Crossed:		// won or lost once the cars that crossed the line in the same step have their time
			m_State = State.Lose;
			if( TurboTimeLevelManager.Instance.GetMyPosition( m_CarId ) == 1 )
			{
				m_State = State.Win;
				EnterWin();
			}
			else
				EnterLose();
			break;
		case State.Win:
			UpdateWin();
			Coast( dt );
			break;
		case State.Lose:
			UpdateLose();
			Coast( dt );
			break;
		}
	}

	void OnTriggerEnter( Collider i_Other )
	{
		if( m_State != State.Racing || m_InAir || !i_Other.CompareTag( RAMP_TAG ) )
			return;

		m_InAir = true;
		m_Rigidbody.useGravity = true;
		m_Rigidbody.velocity = Vector3.up * m_JumpSpeed;
		m_Trick = TrickOrJump();
		if( m_Trick )
			TrickInit();
	}

	#endregion

	#region Race

	// The skills go from 0 to 1; the perks come after them.
	public virtual void SetSkill( float i_fStrength, float i_fSpeed, float i_fDexterity, JetSkySetting i_GlobalSetting )
	{
		m_MaxSpeedSetting = GameplayManager.GetCharacterSkills( i_fSpeed, m_TopSpeedMin, m_TopSpeedMax );
		m_Acceleration = GameplayManager.GetCharacterSkills( i_fStrength, m_AccelerationMin, m_AccelerationMax );
		m_Grip = GameplayManager.GetCharacterSkills( i_fDexterity, m_GripMin, m_GripMax );
		m_DEXTERITY_FACTOR = Mathf.Clamp01( i_fDexterity );
		m_MaxPowerBar = GameplayManager.GetCharacterMomemtumMax( i_fStrength, i_fDexterity, i_fSpeed );
		SetPerk();
	}

	public virtual void StartCar()
	{
		m_State = State.Racing;
		OnChangeLap();
		ShowPlayerHUD();
	}

	public virtual bool AmIHuman()
	{
		return( false );
	}

	// A new tier of the momentum bar gives a boost.
	public void SetNewTier()
	{
		m_BoostAfterJump += m_TierBoost;
		m_CurrentSpeed += m_TierBoost;
	}

	void Race( float dt )
	{
		m_WholeRaceTime += dt;

		float lAngle = Vector3.Angle( m_SplineDirection, m_SplineCurveDirection ) * Mathf.Sign( Vector3.Dot( m_SplineCurveDirection, m_SplineDirectionRight ) );
		UpdateMoveSpeed( lAngle );

		if( m_InAir )
			Trick( dt );
		else
		{
			Throttle( dt );
			Drift( dt );
		}
		m_BoostAfterJump = Mathf.MoveTowards( m_BoostAfterJump, 0f, m_BoostDecay * dt );

		Advance( dt );
		FollowTrack();

		LandIfDown();
	}

	// Towards the top speed (with the AI's variations and the boost) while the throttle is on, else slowing down.
	void Throttle( float dt )
	{
		if( m_MaxSpeed > 0f )
		{
			float lTarget = ( m_MaxSpeed + m_MaxSpeedVariation + m_BoostAfterJump ) * m_SpeedDifferential;
			m_CurrentSpeed = Mathf.MoveTowards( m_CurrentSpeed, lTarget, ( m_CurrentSpeed < lTarget ? m_Acceleration : m_Deceleration ) * dt );
		}
		else
			m_CurrentSpeed = Mathf.MoveTowards( m_CurrentSpeed, 0f, m_Deceleration * dt );
	}

	// Out in the curves, else back to the middle of the track; along the bank the car slows down.
	void Drift( float dt )
	{
		float lDrift = CurveDrifting();
		if( lDrift != 0f )
			m_DistanceFromTrack += lDrift;
		else
			m_DistanceFromTrack = Mathf.MoveTowards( m_DistanceFromTrack, 0f, m_SteerSpeed * dt );

		if( Mathf.Abs( m_DistanceFromTrack ) > m_TrackSize )
		{
			m_DistanceFromTrack = Mathf.Clamp( m_DistanceFromTrack, -m_TrackSize, m_TrackSize );
			m_CurrentSpeed = Mathf.Max( 0f, m_CurrentSpeed - m_BankBrake * dt );
		}
	}

	// Along the track; the lap (and the race) ends when the car crosses the start line, at the time it crossed it.
	void Advance( float dt )
	{
		m_SplineDistance += m_CurrentSpeed * dt;
		float lLength = m_CurrentSpline.Length;
		if( m_SplineDistance < lLength )
			return;

		m_SplineDistance -= lLength;
		float lLineTime = m_WholeRaceTime - m_SplineDistance / m_CurrentSpeed;
		m_CurrentLapTime = lLineTime - m_LapStartTime;
		m_LapStartTime = lLineTime;
		m_CurrentLap++;
		if( m_CurrentLap <= TurboTimeLevelManager.Instance.TotalLap )
		{
			OnChangeLap();
			return;
		}

		m_WholeRaceTime = lLineTime;
		m_State = State.Crossed;
	}

	// After the finish line, the car slows down to a stop; one that crossed it in the air lands.
	void Coast( float dt )
	{
		m_CurrentSpeed = Mathf.MoveTowards( m_CurrentSpeed, 0f, m_Deceleration * dt );
		m_SplineDistance += m_CurrentSpeed * dt;
		FollowTrack();
		LandIfDown();
	}

	void FollowTrack()
	{
		m_SplineDirection = m_CurrentSpline.GetDirection( m_SplineDistance );
		m_SplineDirectionRight = Vector3.Cross( Vector3.up, m_SplineDirection );
		m_SplineCurveDirection = m_CurrentSpline.GetDirection( m_SplineDistance + m_CurveLookAhead );

		Vector3 lPosition = m_CurrentSpline.GetPosition( m_SplineDistance ) + m_SplineDirectionRight * m_DistanceFromTrack;
		lPosition.y = m_InAir ? transform.position.y : 0f;
		transform.position = lPosition;
		transform.rotation = Quaternion.LookRotation( m_SplineDirection );
	}

	#endregion

	#region Jumps and tricks

	// While the trick is held, the momentum bar fills; letting go ends the trick.
	void Trick( float dt )
	{
		if( !m_Trick || m_TrickReleased )
			return;

		if( IsTrickButtonPressed() )
		{
			m_TrickTime += dt;
			m_StoredPower = Mathf.Min( m_StoredPower + m_MomentumSpeed * m_MomentumPerkFactor * dt, m_MaxPowerBar );
		}
		else
			m_TrickReleased = true;
	}

	// A car in the air lands once it comes down to the water.
	void LandIfDown()
	{
		if( m_InAir && transform.position.y <= 0f && m_Rigidbody.velocity.y <= 0f )
			Land();
	}

	// A trick let go before the landing gives a boost for its length; held through the landing, it fails: the car
	// loses most of its speed and its momentum.
	void Land()
	{
		m_InAir = false;
		m_Rigidbody.useGravity = false;
		m_Rigidbody.velocity = Vector3.zero;
		FollowTrack();
		if( !m_Trick )
			return;

		m_Trick = false;
		if( m_TrickReleased )
		{
			m_BoostAfterJump += m_TrickBoost * m_TrickTime * m_BoostTrickPerkFactor;
			m_CurrentSpeed = Mathf.Max( m_CurrentSpeed, m_MaxSpeedSetting * m_LandingTrickPerkChangeMaxSpeed );
			CheckTrickAchievement( m_TrickTime );
		}
		else
		{
			m_CurrentSpeed *= m_FallSpeedFactor;
			m_BoostAfterJump = 0f;
			m_StoredPower = 0f;
			m_DriverAnimation.Play( "JetSki_Fall" );
		}
	}

	#endregion

	#region Overridables

	protected virtual void UpdateMoveSpeed( float i_Angle )
	{
		m_MaxSpeed = m_MaxSpeedSetting;
	}

	// The side move (m) of this step: out of the curve when the speed asks more than the grip.
	protected virtual float CurveDrifting()
	{
		float lCurve = Vector3.Angle( m_SplineDirection, m_SplineCurveDirection ) * Mathf.Deg2Rad / m_CurveLookAhead;
		float lSlide = m_CurrentSpeed * m_CurrentSpeed * lCurve - m_Grip;
		if( lSlide <= 0f )
			return( 0f );

		float lOutside = Vector3.Dot( m_SplineCurveDirection, m_SplineDirectionRight ) >= 0f ? -1f : 1f;
		return( lOutside * lSlide * m_DriftFactor * Time.deltaTime );
	}

	protected virtual bool IsTrickButtonPressed()
	{
		return( false );
	}

	// At a ramp: true for a trick, false for a plain jump.
	protected virtual bool TrickOrJump()
	{
		return( false );
	}

	protected virtual void TrickInit()
	{
		m_TrickTime = 0f;
		m_TrickReleased = false;
		m_DriverAnimation.Play( "JetSki_Trick" );
	}

	protected virtual void CheckTrickAchievement( float i_TrickTime )
	{
	}

	protected virtual void ShowPlayerHUD()
	{
	}

	protected virtual void SetPerk()
	{
	}

	public virtual void OnChangePosition()
	{
	}

	protected virtual void OnChangeLap()
	{
	}

	protected virtual void EnterWin()
	{
		m_DriverAnimation.Play( "JetSki_Win" );
	}

	protected virtual void UpdateWin()
	{
	}

	protected virtual void EnterLose()
	{
		m_DriverAnimation.Play( "JetSki_Lose" );
	}

	protected virtual void UpdateLose()
	{
	}

	#endregion
}
