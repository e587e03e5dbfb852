/*
 * Drives the tennis ball through its states: it is held, tossed for the serve, caught back if the
 * toss falls too low, served, and then in play. Collisions and net crossings are forwarded to
 * TennisManager. The expected call order is PlaceInHandForServe, then ThrowBallForServe, then
 * WasServed, then WasHit for each return. FixedUpdate spots a net crossing from a sign change in z
 * and can pin the ball to where it touched the net. Triggers are debounced by a short timer. The
 * ball also keeps its shadow projector under itself and plays hit effects, trails and sounds
 * chosen by hit type.
 */
using UnityEngine;
using BriteLix;

public class Ball : MonoBehaviour
{
    #region Enums
    public enum HitType { normal, speed, power, shattered, smash , glancing, off};
    public enum STATE
    {
        IN_HAND, // on the player hand
        IN_AIR, // after a throw before served
        SERVED,
        GO_BACK_IN_HAND,    // after if timed out, the ball returns in the players hand
        IN_PLAY
    };	
    #endregion

    #region Const
    /// <summary>
    /// After a trigger collision is handled, further triggers are ignored until Update counts this
    /// window down.
    /// </summary>
    const float mMAX_TIMER_COLLISION = 0.2f;
    #endregion

    #region Editor
    public GameObject ShadowProjector;
	GameObject mNet;
	public Animation m_FxHitAnimations;
    public Animation m_FxTrailAnimations;
	#endregion

	#region Variables
    bool mNetCrossingCheckEnabled = true;
	Ball.STATE mState;
	Ball.HitType m_LastHitType;
	
	bool mDidCollide;
	float mTimerCollision;
	float mRadius;
    /// <summary>
    /// A tossed ball that falls below this height is taken back by the server.
    /// </summary>
    float mLimitToGrabTheBall = 0.25f;
	
	Vector3 mBallImpulse;    
	Vector3 m_ServeTarget; 
	Vector3 mPreviousPos = Vector3.zero;
	
	
	Quaternion mProjectorGlobalRotation;
	TennisPlayer mPlayer;
	
	FabricManagerExt m_AudioManager;
	#endregion
	
	#region Properties
	public Ball.STATE CurrentState { get {return mState;} }

    public Ball.HitType LastHitType { get { return m_LastHitType; } }

	public Vector3 ServeTarget
	{
		get
		{
			return m_ServeTarget;
		}
		set
		{
			m_ServeTarget = value;
		}
	}
	
	public bool NetCrossingCheckEnabled
	{
		get
		{
			return mNetCrossingCheckEnabled;
		}
		set
		{
			mNetCrossingCheckEnabled = value;
		}
	}

	public Vector3 PreviousPos { get { return mPreviousPos; } }
	#endregion

	#region MonoBehaviour
	void Start()
	{
        m_AudioManager = FabricManagerExt.Instance;
		mDidCollide = false;
		// LateUpdate applies this fixed world rotation to the shadow projector, so the ball's spin
		// never turns the shadow.
		mProjectorGlobalRotation.eulerAngles = Vector3.up;
		mNet= TennisManager.Instance.Net;
		
		// cache the ball radius
		float[] lArray = {transform.localScale.x, transform.localScale.y, transform.localScale.z};
		// The collision radius uses the largest scale axis. For example, scale (0.1, 0.1, 0.12)
		// with a collider radius of 0.5 gives 0.06. This radius is used for the sphere cast in
		// OnCrossedNet.
		mRadius = Mathf.Max(lArray) * ((SphereCollider)GetComponent(typeof(SphereCollider))).radius;

        m_FxHitAnimations.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Characters"));
        m_FxTrailAnimations.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Characters"));
	}
	
	void Update()
	{
		switch(mState)
		{
		case STATE.IN_HAND :
				// The ball is put to sleep every frame while held, so physics does not move it.
				GetComponent<Rigidbody>().Sleep();
			break;
		case STATE.IN_AIR:
				if(transform.position.y <= mLimitToGrabTheBall)
				{
					// Requiring downward velocity keeps a toss that starts low from being caught
					// while it is still rising.
					if(GetComponent<Rigidbody>().velocity.y < 0)
					{
						GetComponent<Rigidbody>().velocity = Vector3.zero;
						GetComponent<Rigidbody>().Sleep();
						
						mPlayer.GrabBackTheBall();
						
						// The ball stays in GO_BACK_IN_HAND until another method sets a new state,
						// because Update does nothing in that state.
						mState = STATE.GO_BACK_IN_HAND;
					}
				}
			break;
		case STATE.GO_BACK_IN_HAND:
			break;
		case STATE.SERVED:
		case Ball.STATE.IN_PLAY:
			
			// When the window elapses, the timer is reset to its full length, ready for the next
			// trigger.
			if(mDidCollide)
			{
				mTimerCollision -= Time.deltaTime;
				if(mTimerCollision <= 0)
				{
					mDidCollide = false;
					mTimerCollision = mMAX_TIMER_COLLISION;
				}
			}
			
			break;
		}
	}
	
	void FixedUpdate()
	{
		// This is for the Net checke, after that the gameManager will take values to check collision.
	    if (mNetCrossingCheckEnabled) 
	    {
			// Mathf.Sign returns 1 for zero, so z = 0 counts as the positive side. Moving from
			// -0.1 to 0.2 counts as a crossing. Because mPreviousPos starts at zero, the first
			// step taken at negative z also counts.
			if(Mathf.Sign(transform.position.z) != Mathf.Sign(mPreviousPos.z))
				OnCrossedNet();
	    }
		// The position is stored after the check, because OnCrossedNet sweeps from this value.
		mPreviousPos = transform.position;
	}
	
	public void OnCrossedNet()
	{
		if(!GetComponent<Rigidbody>().isKinematic)
		{
			RaycastHit lInfo;
            Vector3 lVelocity = transform.position - mPreviousPos;
            float lDistance = lVelocity.magnitude;
            lVelocity.Normalize();

            // The ball's path over the last physics step is swept with its own radius, from the
            // previous position to the current one.
            if(Physics.SphereCast(mPreviousPos, mRadius, lVelocity, out lInfo, lDistance))
            {
                if(lInfo.collider == this.mNet.collider)
                {
                    // If the sweep touched the net, the ball is moved to the contact point, with
                    // isKinematic toggled around the move.
                    GetComponent<Rigidbody>().isKinematic = true;
                    transform.position = lInfo.point;
                    GetComponent<Rigidbody>().isKinematic = false;
                }
            }
		}
		
		// The sign is checked again after a possible snap to the net, so the bounce count is reset
		// only when the ball still ends on the far side.
		if(Mathf.Sign(transform.position.z) != Mathf.Sign(mPreviousPos.z))
		{
			TennisManager.Instance.ResetNbBallBounces();
		}
	}
	
	void LateUpdate()
	{
		// The shadow is placed after movement, at height 0.1 directly below the ball.
		ShadowProjector.transform.rotation = mProjectorGlobalRotation;
		ShadowProjector.transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
	}
	#endregion
	
	#region Functions
	public void PlaceInHandForServe(TennisPlayer iServingPlayer)
	{
		// The serving player is stored so that a missed toss can call GrabBackTheBall on them.
		mPlayer = iServingPlayer;
        TennisFXManager.Instance.CancelTrail();
		mState = STATE.IN_HAND;
        // The serve target starts at the human target spot. WasServed later replaces it.
        m_ServeTarget = TennisManager.Instance.TargetServeSpotHuman;
		GetComponent<Rigidbody>().Sleep();
		GetComponent<Rigidbody>().isKinematic = true;
	}
	
	public void ThrowBallForServe()
	{
		mState = STATE.IN_AIR;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().WakeUp();
		// Velocity is zeroed first so that the toss impulse alone sets the ball's speed.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().AddForce(TennisManager.Instance.ThrowBallVelocity,ForceMode.Impulse);
	}
	
	public void WasServed(Vector3 i_Impulse, Vector3 i_Target)
	{
		// The SERVED state sends the first trigger to the serve rules in OnTriggerEnter.
		mState = Ball.STATE.SERVED;
        m_ServeTarget = i_Target;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().AddForce(i_Impulse,ForceMode.Impulse);
		transform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Unlike WasServed, this also clears spin and leaves the state and serve target unchanged.
	/// </summary>
	public void WasHit(Vector3 i_Impulse)
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().AddForce(i_Impulse,ForceMode.Impulse);
		transform.rotation = Quaternion.identity;
	}
	
	public void OnCollisionEnter(Collision iCollision)
	{
        // The flag is written on every physical collision. Only the net also plays a sound.
        TennisManager.Instance.LastHitWasNet = (iCollision.gameObject == TennisManager.Instance.Net);
		if(iCollision.gameObject == mNet)
		{
            m_AudioManager.PlaySFX_3D(FabricManagerExt.SoundEvent.ball_net, gameObject);
		}
	}

	public void PlayFXHitAnim(Ball.HitType i_HitType)
	{
		string lAnim = "FX_Tennis_BallHit_Normal";
        // LastHitType changes only through this method, so it tracks the last hit effect that was
        // played.
        m_LastHitType = i_HitType;

		// The off type has no case here, so it keeps the normal hit animation.
		switch(i_HitType)
		{
            case Ball.HitType.normal:

			    lAnim = "FX_Tennis_BallHit_Normal";
                break;

		    case Ball.HitType.speed:
			    
                lAnim = "FX_Tennis_BallHit_Speed";
                break;

		    case Ball.HitType.power:

			    lAnim = "FX_Tennis_BallHit_Power";
                break;
	
		    case Ball.HitType.shattered:
			    
                lAnim = "FX_Tennis_BallHit_Shattered";
                break;

		    case Ball.HitType.smash:

			    lAnim = "FX_Tennis_BallHit_Smash";
                break;

            case Ball.HitType.glancing:

                lAnim = "FX_Tennis_BallHit_Glancing";
                break;

		    default:

			    break;
		}

        m_FxHitAnimations.transform.position = transform.position;
        // The hit effect is turned to face the main camera.
        m_FxHitAnimations.transform.rotation = Camera.main.transform.rotation;
        m_FxHitAnimations.Play(lAnim);
        
	}

    public void PlayFXTrailAnim(Ball.HitType i_HitType)
    {
        string lAnim = "FX_PowerTrail_Normal";

        switch (i_HitType)
        {
            case Ball.HitType.normal:

                lAnim = "FX_PowerTrail_Normal";
                break;
            case Ball.HitType.speed:

                lAnim = "FX_PowerTrail_Speed";
                break;
            case Ball.HitType.power:

                lAnim = "FX_PowerTrail_Power";
                break;
            case Ball.HitType.shattered:

                lAnim = "FX_PowerTrail_Shattered";
                break;
            case Ball.HitType.smash:

                lAnim = "FX_PowerTrail_Smash";
                break;
            case Ball.HitType.glancing:

                lAnim = "FX_PowerTrail_Glancing";
                break;
            case Ball.HitType.off:

                lAnim = "FX_PowerTrail_Off";
                break;


            default:

                break;
        }

        m_FxTrailAnimations.transform.position = transform.position;
        m_FxTrailAnimations.Play(lAnim);  
    }

    public void PlaySoundHit(Ball.HitType i_HitType)
    {
        // Only speed, power, shattered and smash hits make a sound. Normal, glancing and off hits
        // stay silent.
        FabricManagerExt.SoundEvent lSfx = FabricManagerExt.SoundEvent.NONE;
		switch(i_HitType)
		{
		    case Ball.HitType.speed:
			    
                lSfx = FabricManagerExt.SoundEvent.ten_speed_use;
                break;

		    case Ball.HitType.power:
			    
                lSfx = FabricManagerExt.SoundEvent.ten_power_use;
                break;

		    case Ball.HitType.shattered:
			    
                lSfx = FabricManagerExt.SoundEvent.ten_shatter_use;
                break;

		    case Ball.HitType.smash:

                lSfx = FabricManagerExt.SoundEvent.ball_smash;
                break;

		    default:
			    break;
		}
        if (lSfx != FabricManagerExt.SoundEvent.NONE)
        {
            FabricManagerExt.Instance.PlaySFX_3D(lSfx, gameObject);
        }
    }
	
	public void OnTriggerEnter(Collider iCollision)
	{
		// A trigger is ignored while the debounce window is open or while the game is not in play.
		if(!mDidCollide && TennisManager.Instance.IsGameInPlay())
		{
			// The first trigger after a serve goes to the serve rules and moves the ball into
			// play. Later triggers go to BallCollision.
			if(mState == STATE.SERVED)
			{
				TennisManager.Instance.BallCollisionForServe(iCollision);
				mTimerCollision = mMAX_TIMER_COLLISION;
				mDidCollide = true;
				mState = STATE.IN_PLAY;
			}
			else if(mState == STATE.IN_PLAY)
			{
				mTimerCollision = mMAX_TIMER_COLLISION;
				mDidCollide = true;
				TennisManager.Instance.BallCollision(iCollision);
			}


            // This is written for every accepted trigger, whatever the ball's state.
            TennisManager.Instance.LastHitWasNet = (iCollision.gameObject == TennisManager.Instance.Net);
		
		}
	}
		
	public GameObject GetRef()
	{
		return this.gameObject;
	}
	#endregion
}
