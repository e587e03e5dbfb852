/*
 * Drives a computer-controlled car on top of TurboTimeBaseCar. SetSkill first copies catch-up and
 * corner-speed tuning from the global settings. Each speed update calls ManageSpeed, which speeds
 * the car up or slows it down depending on its distance to the car at index 0 of
 * TurboTimeRefManager. UpdateMoveSpeed then caps speed in curves and stores m_TrackFactor, which
 * CurveDrifting reads to decide whether to suppress drifting. TrickOrJump picks a trick flow, and
 * IsTrickButtonPressed steps that flow to simulate holding and releasing the trick button.
 */
using UnityEngine;
using BriteLix;

public class TurboTimeAICar : TurboTimeBaseCar
{
	float m_AICatchBackMin = -5;
	float m_AICatchBackRange = 40;
	float m_AICatchBackFactor = 0.35f;
	float m_AICatchFrontMin = 10;
	float m_AICatchFrontRange = 50;
	float m_AICatchFrontFactor = 0.35f;

	float m_MaxCornerSpeed = 30f;
	float m_MinCornerSpeed = 20f;
	
	private	float							m_TrackFactor;
	
	Timer		m_AITrickTimer = new Timer ();
	private int m_AITrickFlow;
	private float m_TrickMomentumTime;

	#region Event Management

	public override void SetSkill( float i_fStrengt, float i_fSpeed, float i_fDexterity, JetSkySetting i_GlobalSetting )
	{
		m_AICatchBackMin = i_GlobalSetting.m_AICatchBackMin;
		m_AICatchBackRange = i_GlobalSetting.m_AICatchBackRange;
		m_AICatchBackFactor = i_GlobalSetting.m_AICatchBackFactor;
		m_AICatchFrontMin = i_GlobalSetting.m_AICatchFrontMin;
		m_AICatchFrontRange = i_GlobalSetting.m_AICatchFrontRange;
		m_AICatchFrontFactor = i_GlobalSetting.m_AICatchFrontFactor;
		m_MaxCornerSpeed = i_GlobalSetting.m_MaxCornerSpeed;
		m_MinCornerSpeed = i_GlobalSetting.m_MinCornerSpeed;

		base.SetSkill( i_fStrengt, i_fSpeed, i_fDexterity, i_GlobalSetting );
	}

	#endregion

	#region internal Function

	void		ManageSpeed()
	{
		float	iMyLenghtPosition = ComputedPosition * m_CurrentSpline.Length;
		float	iDistance;

		TurboTimeBaseCar		MainPlayer = TurboTimeRefManager.Instance.m_CarArray[0];
		// Positive means the player is ahead, in track length units.
		iDistance = MainPlayer.ComputedPosition * m_CurrentSpline.Length - iMyLenghtPosition;

		// With the default values the condition is iDistance < 5. For example, at -35 (AI ahead by
		// 35): -35 + (-5) = -40, clamped 40/40 = 1, so the speed variation is -0.35 × m_MaxSpeed.
		if( iDistance < -m_AICatchBackMin )
		{
			iDistance += m_AICatchBackMin;
			iDistance = Mathf.Clamp01( -iDistance / m_AICatchBackRange );
			m_MaxSpeedVariation = -( iDistance * m_AICatchBackFactor * m_MaxSpeed );
			m_SpeedDifferential = 1.0f;
			m_TimeSpeedDifferential = 0.0f;
		}
		else
		if( iDistance > m_AICatchFrontMin )
		{
			// With the default values, if the player leads by 30: (30 - 10) / 50 = 0.4, giving
			// +0.14 × m_MaxSpeed.
			iDistance -= m_AICatchFrontMin;
			iDistance = iDistance / m_AICatchFrontRange;
			iDistance = Mathf.Clamp01( iDistance );
			m_MaxSpeedVariation = iDistance * m_AICatchFrontFactor * m_MaxSpeed;
			m_SpeedDifferential = 1.0f;
			m_TimeSpeedDifferential = 0.0f;
		}
		else
		{
			// Inside the neutral band, a new speed multiplier in 1 ± m_SpeedDifferentialFactor is
			// rolled every 2 seconds.
			m_TimeSpeedDifferential += Time.deltaTime;
			if(m_TimeSpeedDifferential > 2.0f)
			{
				m_TimeSpeedDifferential = 0.0f;
				m_SpeedDifferential = 1.0f + Random.Range( -m_SpeedDifferentialFactor, m_SpeedDifferentialFactor);
			}
		}
	}


	protected override void UpdateMoveSpeed(float i_Angle)
	{
		m_MaxSpeed = m_MaxSpeedSetting;

		ManageSpeed();

		// This is the angle in radians between the spline direction and the curve direction. The
		// clamp keeps the dot product inside the domain of Acos.
		float	anglebasefactor = Mathf.Acos( Mathf.Clamp( Vector3.Dot( m_SplineDirection, m_SplineCurveDirection ), -1.0f, 1.0f ) );

		float	LocalRelative = Vector3.Dot( m_SplineCurveDirection, m_SplineDirectionRight );
		// Lateral offset is mapped to 0..1 and mirrored depending on the side the curve bends to.
		// For example, with track size 10 and offset 0 the factor is 0.5; with offset 10 it is 0
		// or 1 depending on that side.
		float	fTrackFactor = m_TrackSize - Mathf.Clamp( m_DistanceFromTrack, -m_TrackSize, m_TrackSize );
		if( LocalRelative >= 0 )
		{
			fTrackFactor = 2.0f * m_TrackSize - fTrackFactor;
		}
		fTrackFactor = Mathf.Clamp01( fTrackFactor / ( 2.0f * m_TrackSize ) );
		m_TrackFactor = fTrackFactor;

		// Blends from straight-line top speed toward m_MinCornerSpeed as track factor, angle and
		// low dexterity grow. Exceeding the result sets m_MaxSpeed to zero for this update.
		float	fMaxspeedvariation = Mathf.Lerp( ( m_MaxSpeedSetting + m_MaxSpeedVariation + m_BoostAfterJump ) * m_SpeedDifferential,
			m_MinCornerSpeed,
			fTrackFactor * anglebasefactor * Mathf.Clamp( 1.0f - m_DEXTERITY_FACTOR, 0.5f, 1f ) );
		
		if( m_CurrentSpeed > fMaxspeedvariation )
		{
			m_MaxSpeed = 0;
		}
	}

	protected override float CurveDrifting()
	{
		// The 20 units are converted to a normalized position, so drifting is skipped when the car
		// is more than 20 units behind, or when m_TrackFactor exceeds 0.9.
		if( ( ComputedPosition - m_MainPlayer.ComputedPosition ) < ( -20 / m_CurrentSpline.Length ) ||
		    m_TrackFactor > 0.9f )
		{
			return( 0 );
		}

		return( base.CurveDrifting() );
	}

	protected override bool		IsTrickButtonPressed()
	{
		// In flow 0 the button is held while rising. Once vertical velocity stops rising, the
		// elapsed time × dexterity × 0.9 becomes the extra hold time, so 1.0 s at dexterity 0.5
		// gives 0.45 s. Flow 1 holds until that time passes, flow 2 releases, and flow 3 holds.
		switch( m_AITrickFlow )
		{
		case 0:
		{
			if( m_Rigidbody.velocity.y <= 0 )
			{
				m_TrickMomentumTime = m_AITrickTimer.elapsedTime;
				m_AITrickTimer.restart();
				m_TrickMomentumTime *= m_DEXTERITY_FACTOR * 0.9f;
				m_AITrickFlow = 1;
			}
			return ( true );
		}
		case 1:
		{
			if( m_TrickMomentumTime < m_AITrickTimer.elapsedTime )
				m_AITrickFlow = 2;
			return( true );
		}
		case 2:
		{
			return( false );
		}
		case 3:
		{
			return( true );
		}
		}
		return ( true );
	}

	// AI has some chances to perform a trick or a jump depending on its dexterity
	protected override bool		TrickOrJump()
	{
		// A dexterity of 0.6 acts 60% of the time, and 80% of those actions take flow 0.
		if( Random.value <= m_DEXTERITY_FACTOR )
		{
			m_AITrickTimer.restart();
			if( ( 0.5f + m_DEXTERITY_FACTOR * 0.5f ) > Random.value )
			{
				m_AITrickFlow = 0;
			}
			else
			{
				m_AITrickFlow = 3;
			}

			return( true );
		}

		return( false );
	}
	#endregion
}
