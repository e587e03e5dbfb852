using UnityEngine;

// The player on the device, with one button: a press during the toss serves; holding it charges the power while the
// player may charge; the release swings: with the ball in range it hits (towards the perk arrow when it is used),
// before that it misses, and just after the ball has passed it is a late hit.
public class HumanTennisPlayer : TennisPlayer
{
	public const string PRESS = "Press";
	public const string RELEASE = "Release";

	public GameObject m_PerkArrow;		// shows where a hit now would send the ball

	bool m_UsePerkArrow;
	float m_LateTimer;

	public bool UsePerkArrow { set { m_UsePerkArrow = value; } }

	public Vector3 PerkArrowTarget { get { return TennisManager.Instance.GetApproxTarget(this); } }

	// The shot's direction goes from TargetIn, the ball at the front of the hit range, to TargetOut behind the player.
	public Vector3 TargetIn { get { return Quaternion.Euler(0f, -HitAngle, 0f) * transform.forward; } }
	public Vector3 TargetOut { get { return Quaternion.Euler(0f, HitAngle, 0f) * transform.forward; } }

	public override bool AmIHuman()
	{
		return true;
	}

	public TennisPlayer GetPlayerScript()
	{
		return GetRef();
	}

	public override void HandleMessage(string i_Strength, string i_GestureType)
	{
		if (i_GestureType == PRESS)
		{
			if (GetState == STATE.THROWING)
			{
				Serve();
			}
			else
			{
				IsPoweringUp = true;
			}
		}
		else if (i_GestureType == RELEASE && IsPoweringUp)
		{
			IsPoweringUp = false;
			Swing();
		}
	}

	void Serve()
	{
		if (TennisManager.Instance.ServeTheBall(TeamIndex, this))
		{
			mBallWasServed = true;
			SetState(STATE.SERVING);
			PlayAnimation(ANIM.Serve_OUT, WrapMode.Once);
		}
	}

	void Swing()
	{
		if (GetState != STATE.RUNNING || !mMustHitNextBall || !BallHasCrossedOverTheNet(mBallRef.GetRef().transform.position, transform.position))
		{
			return;
		}
		if (IsBallInRangeToHit())
		{
			HitTheBall();
		}
		else if (m_LateTimer > 0f && BallDistanceToTheSide() <= m_Reach)
		{
			IsLateHit = true;
			HitTheBall();
		}
		else
		{
			// Too early (or out of reach): the swing misses
			mMustHitNextBall = false;
			PlayAnimation(ANIM.HitNormal_OUT, WrapMode.Once);
		}
	}

	// The toss waits for the button.
	protected override void CheckDuringThrow()
	{
	}

	protected override void CheckDuringRun()
	{
		base.CheckDuringRun();

		// Once the ball has passed, a late hit is possible for a moment
		bool lPassed = mMustHitNextBall && BallHasCrossedOverTheNet(mBallRef.GetRef().transform.position, transform.position) && BallDistanceInFront() < -HitBallBackDistance;
		m_LateTimer = lPassed ? m_LateTimer + Time.deltaTime : 0f;
		if (m_LateTimer > TennisManager.Instance.GetLateHitWindowTime(this))
		{
			mMustHitNextBall = false;
		}

		m_PerkArrow.SetActive(m_UsePerkArrow && mMustHitNextBall);
		if (m_PerkArrow.activeSelf)
		{
			m_PerkArrow.transform.position = PerkArrowTarget;
		}
	}

	public override void DecideHitType()
	{
		Vector3 lBallPosition = mBallRef.GetRef().transform.position;
		Vector3 lImpulse = TennisManager.Instance.HumanHit(lBallPosition, PowerLevel, BallDistanceInFront(), this, m_UsePerkArrow);
		if (float.IsNaN(lImpulse.magnitude) || lImpulse.magnitude <= 0f)
		{
			m_IsLateHit = true;
			lImpulse = TennisManager.Instance.HumanHit(lBallPosition, PowerLevel, BallDistanceInFront(), this, false);
		}
		TennisManager.Instance.HitTheBall(TeamIndex, lImpulse, false, false, this);
	}
}
