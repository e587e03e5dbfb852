/*
 * Adds computer-driven behaviour to a tennis player: timing the serve toss and the serve, running
 * to a target point, hitting the ball once it has crossed the net and is in range, and building
 * fatigue that scatters its shots. Each hit gets its impulse from TennisManager.HumanHit, is
 * jittered by fatigue, and is then sent through TennisManager.HitTheBall. After the player has
 * made more shots than the selected match's opponent maximum, each hit may be marked late by a
 * random roll.
 */
using UnityEngine;

public class AITennisPlayer : TennisPlayer
{
	bool mIsPartner = false;
	
	public bool IsPartner{ get{return mIsPartner;} set{mIsPartner = value;}}

	public override void HitBallStats()
    {
        base.HitBallStats();
        // Only past the match's shot limit does a roll from 0 to 100 decide a late hit. With a
        // miss percentage of 25, about one hit in four is marked late.
        if (m_HitBallCount > DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentMaxShot)
        {
            float randomVal = Random.Range(0f, 100f);
            if (randomVal <= DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentMaxShotMissPerc)
            {
                IsLateHit = true;
            }
        }
    }

    float mFatigue = 0f;
	
	public float Fatigue { get { return mFatigue; } }
	/// <summary>
	/// Fatigue stays in [0, 1]. For example, 0.95 plus 0.1 clamps to 1.
	/// </summary>
	public float IncrementFatigue(float aInc)
	{
		mFatigue += aInc;
		mFatigue = Mathf.Clamp01(mFatigue);
		return mFatigue;
	}

	public float ResetFatigue()
	{
		mFatigue = 0.0F;
		return mFatigue;
	}

	protected override void Start()
	{
		base.Start();
	}

	#region specialized functions
	
	#region Check Functions
	protected override void CheckThrowBall()
	{
		// The base toss only runs once the accumulated wait reaches mTimeWaitBeforeThrow.
		mTimer+=Time.deltaTime;
		if(mTimer >= mTimeWaitBeforeThrow)
			base.CheckThrowBall();
	}
	
	protected override void CheckDuringThrow()
	{
		base.CheckDuringThrow();
	}
	
	protected override void CheckDuringRun()
	{
		// If the player needs to go somewhere
		if(!m_IsAtPoint && mPointToGo != Vector3.zero)
		{
			// Change Position
			mPosition += mDisplacement * Time.deltaTime * DisplacementSpeed;
			transform.position = mPosition;
			
			// Check if at destination point
			Vector3 distVectorToFinalPos = mPointToGo - mPosition;
			// A dot product at or below zero means the last step reached or passed the target. For
			// example, with displacement (1,0,0) and a target at x 5, moving from 4.9 to 5.1
			// leaves -0.1 remaining, so the player snaps onto the point.
			if (Vector3.Dot(mDisplacement, distVectorToFinalPos) <= 0.0f)
			{
				transform.eulerAngles = mInitialRotation;
		 		transform.position = mPointToGo;
				
				m_IsAtPoint= true;
				m_IsAtPointTimer = 0.0f;

                // test if he has to hit the ball
				if (mMustHitNextBall)
				{
					// A ball that is not on the right side gets the backhand wind-up.
					if (!mBallIsRight)
						PlayAnimation(ANIM.HitBackHand_IN, WrapMode.Once);
					else
						PlayAnimation(ANIM.HitNormal_IN, WrapMode.Once);
				}
				// Else if the ball is not going to pass through the net (missing the ball)
				else if(!IsPlaying(ANIM.Tennis_Idle_A.ToString()))
				{
					PlayAnimation(ANIM.Tennis_Idle_A, WrapMode.Loop);
				}
			}		
		}
		// IsAtPoint? Then wait for ball and check if the ball is in range
		else
		{
			// Grab The ball when its time
			if(mMustHitNextBall && !IsBallInFront() && BallHasCrossedOverTheNet(mBallRef.GetRef().transform.position, mPosition) && IsBallInRangeToHit())
			{
				// Hitting ends any power-up. Otherwise the power-up flag follows AllowedToCharge.
				HitTheBall();
                if (IsPoweringUp)
                {
                    IsPoweringUp = false;
                }
			}
			else if (AllowedToCharge)
            {
                if (!IsPoweringUp)
                {
                    IsPoweringUp = true;
                }
            }
            else if (IsPoweringUp)
		    {
                IsPoweringUp = false;
		    }
		}
	}
	
	protected override void CheckDuringServe()
	{
		mAnimTimer+=Time.deltaTime;
		// mBallWasServed limits this to one serve per toss, even though the timer keeps running.
		if(mAnimTimer >= AnimTimeBeforeServing && mBallWasThrown && !mBallWasServed)
		{
			TennisManager.Instance.ServeTheBall(mTeamIndex, this);
			mBallWasServed = true;
			mTimeInServeAir = 0.0f;
		}
		
		// Left-handed players use the "Lt_" variant of the serve follow-through. Once it is no
		// longer playing, the player switches to running.
		if(!mAnimatedObj.animation.IsPlaying(ANIM.Serve_OUT.ToString()) && GetHand() == "Right")
		{
			SetState(STATE.RUNNING);
		}
		else if(!mAnimatedObj.animation.IsPlaying("Lt_" + ANIM.Serve_OUT.ToString()) && GetHand() == "Left")
		{
			SetState(STATE.RUNNING);
		}
	}
	#endregion

	public override void DecideHitType()
	{
		Vector3 lHitImpulse;
		PowerBarController.PowerLvlType lType = PowerLevel;
        Vector3 ballPosition = mBallRef.GetRef().transform.position;
		lHitImpulse = TennisManager.Instance.HumanHit(ballPosition,lType,0, this, false);


		float lMagnitude = lHitImpulse.magnitude;
		// A NaN or zero impulse sets the late-hit flag and asks HumanHit again with the same
		// arguments.
		if (System.Single.IsNaN(lMagnitude) || lMagnitude <= 0)
		{
			m_IsLateHit = true;
			lHitImpulse = TennisManager.Instance.HumanHit(ballPosition,lType,0, this, false);
		}

		// Fatigue is read before this hit adds to it, so the jitter scale runs from 1.0 when fresh
		// to 2.0 when fully tired. At 0.1 per hit, that ceiling is reached after about ten hits.
		TennisManager.Instance.SphericalJitter(ref lHitImpulse, 1.0F + Fatigue);
		TennisManager.Instance.HitTheBall(TeamIndex, lHitImpulse, true, false, this);
		
		// Add Fatigue for after hit, whatever it is
		IncrementFatigue(0.1f);
	}
	#endregion
	
	public TennisPlayer GetPlayerScript()
	{
		return GetRef();
	}
	
}
