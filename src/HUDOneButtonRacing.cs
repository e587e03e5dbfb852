/*
 * Drives the one-button race HUD. Button callbacks turn each player's input timer in InputManager
 * on while the button is held and off on click or release. Update copies every car's stored power
 * into its power bar and passes tier changes back to the car. A timer label shows car slot 0's
 * current time once StartTimer is called. Countdown, final-lap and result sequences pair animation
 * clips with sounds, and the delayed ones are scheduled by name with Invoke. StartRace resets and
 * disables the timer, so it must run before StartTimer.
 */
using UnityEngine;

/// <summary>
///	Jetski HUD
/// </summary>
public class HUDOneButtonRacing : HUDGenericGame
{
	public SpriteText 		m_AccelerationDisplay;
	public Animation 		m_FXAnimCountdown;
	public Animation 		m_FXAnimResult;
	public SpriteText 		m_Timer;

	bool 					m_AnimLastLapPlayed;
	bool					m_EnableTiemr;
	TurboTimeBaseCar		m_Player;

	/// <summary>
	/// On Button clic button pour les jet ski  = Energy
	/// </summary>	
	public override void OnButtonClick(string i_Corner)
	{
		// i_Corner is a numeric string cast to Corner, and int.Parse throws on non-numeric text.
		// Click and release both disable the player's input timer and only press enables it, so
		// the timer runs only while the button is down.
		Corner lCorner = (Corner) int.Parse(i_Corner);
		InputManager.Instance.DisableTimer((int)GetAssociatedPlayer(lCorner));
	}

	public override void OnButtonRelease(string i_Corner)
	{
		Corner lCorner = (Corner) int.Parse(i_Corner);
		InputManager.Instance.DisableTimer((int)GetAssociatedPlayer(lCorner));
	}

	public override void OnButtonPress(string i_Corner)
	{
		Corner lCorner = (Corner) int.Parse(i_Corner);
		InputManager.Instance.EnableTimer((int)GetAssociatedPlayer(lCorner));
	}


	/// <summary>
	/// Starts the race.
	/// </summary>
	public void StartRace()
	{
		// Clearing the flag lets PlayLastLap fire again in the new race. ResetTimer also disables
		// the timer, so calling StartTimer before this would leave the label frozen.
		m_AnimLastLapPlayed = false;
		ResetTimer();
	}


	/// <summary>
	/// Determines whether the countdown is finish.
	/// </summary>
	public bool IsCountdownFinish()
	{
		// With no countdown animation assigned, the countdown counts as finished at once, so a
		// caller polling this never waits.
		if(m_FXAnimCountdown == null)
			return true;

		return !(m_FXAnimCountdown.isPlaying);
	}

	/// <summary>
	/// Plays the countdown FX Animation.
	/// </summary>
	public void PlayCountdown()
	{
		if (m_FXAnimCountdown != null)
			m_FXAnimCountdown.Play("FX_Jetski_Countdown");

		// One beep now, beeps at 1 s and 2 s, then the go sound at 3 s. Invoke finds methods by
		// their name string, so renaming PlayCountdownSound or PlayGoSound breaks the schedule
		// without a compile error.
		this.PlayCountdownSound();
		Invoke("PlayCountdownSound", 1f);
		Invoke("PlayCountdownSound", 2f);
		Invoke("PlayGoSound", 3f);
	}

	private void PlayCountdownSound()
	{
		FabricManagerExt.Instance.PlaySFX_2D( FabricManagerExt.SoundEvent.obs_jet_countdown );
	}

	private void PlayGoSound()
	{
		FabricManagerExt.Instance.PlaySFX_2D( FabricManagerExt.SoundEvent.obs_jet_go );
	}

	/// <summary>
	/// Plays the result FX Animation.
	/// </summary>
	/// <param name="i_Win">If set to <c>true</c> i_ win.</param>
	public void PlayResult(bool i_Win)
	{
		if (m_FXAnimResult != null)
		{
			string lAnimName = i_Win ? "Jetski_HUD_FinishResult_WIN" : "Jetski_HUD_FinishResult_LOSE";
			m_FXAnimResult.Play(lAnimName);
			// The popup-in sound plays now and popup-out one second later. Neither plays when no
			// result animation is assigned.
			PlayPopupIn();
			Invoke("PlayPopupOut", 1f);
		}
	}


	/// <summary>
	/// Plays the last lap FX Animation.
	/// </summary>
	public void PlayLastLap()
	{
		if (m_FXAnimResult == null)
			return;

		// The flag limits the final-lap clip to once per race, even if this is called every frame.
		if (m_AnimLastLapPlayed)
			return;

		m_FXAnimResult.Play("Jetski_HUD_FinishResult_FinalLap");
		m_AnimLastLapPlayed = true;
	}

	/// <summary>
	/// Disables the player button.
	/// </summary>
	/// <param name="i_Index">The Player index</param>
	public void DisablePlayerButton(int i_Index)
	{
		UIButton lButton = null;
		// Only indexes 0 and 1 map to buttons. Any other index leaves lButton null, and nothing is
		// disabled.
		if (i_Index == 0)
			lButton = m_P1Button.GetComponent<UIButton>();
		else if (i_Index == 1)
			lButton = m_P2Button.GetComponent<UIButton>();

		if (lButton != null)
			lButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
	}

	private void PlayPopupIn()
	{
		m_AudioManager.PlaySFX_2D( FabricManagerExt.SoundEvent.obs_jet_popup_in );
	}

	private void PlayPopupOut()
	{
		m_AudioManager.PlaySFX_2D( FabricManagerExt.SoundEvent.obs_jet_popup_out );
	}

	private void InitPowerBars()
	{
		PowerBarControllers[0] = m_P1Button.GetComponent<PowerBarController>();
		PowerBarControllers[0].Reset();

		// The second bar is fetched and reset only in multiplayer.
		if(GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
		{
			PowerBarControllers[1] = m_P2Button.GetComponent<PowerBarController>();
			PowerBarControllers[1].Reset();
		}
	}

	protected override void Awake() 
	{
		base.Awake();
		m_AccelerationDisplay.Text = string.Empty;
	}

	protected override void Start()
	{
		base.Start();
		InitPowerBars();
		// Slot 0 is the car whose time the label shows. If it is still null here, UpdateTimer
		// retries every frame until it is set.
		m_Player = TurboTimeRefManager.Instance.m_CarArray[0];
	}

	protected override void Update() 
	{
		base.Update();

		for (int i = 0; i < TurboTimeLevelManager.Instance.NbPlayer; i++)
		{
			// The explicit cast throws InvalidCastException if a slot holds a car that is not a
			// TurboTimePlayerCar.
			TurboTimePlayerCar lPlayerCar = (TurboTimePlayerCar)TurboTimeRefManager.Instance.m_CarArray[i];

			if (lPlayerCar != null && m_PowerBarControllers[i] != null)
			{
				m_PowerBarControllers[i].Power = lPlayerCar.StoredPower;
				// When the bar reports a new tier, the car is told once and the flag is cleared,
				// so the change is not sent again next frame.
				if(m_PowerBarControllers[i].IsNewTier)
				{
					lPlayerCar.SetNewTier();
					m_PowerBarControllers[i].IsNewTier = false;
				}
			}
		}

		m_AccelerationDisplay.Text = string.Empty;
		UpdateTimer();
	}

    void UpdateTimer()
    {
        if (m_Player != null)
        {
            // The label keeps its last value once the car stops racing or the timer is disabled.
            if (m_Player.IsRacing && m_EnableTiemr)
            {
                m_Timer.Text = MathUtils.FloatTimeToString(m_Player.GetCurrentTime());
            }
        }
        else
            m_Player = TurboTimeRefManager.Instance.m_CarArray[0];
    }

    void ResetTimer()
    {
        m_Timer.Text = MathUtils.FloatTimeToString(0.0f);
        m_EnableTiemr = false;
    }

    public void StartTimer()
    {
        m_EnableTiemr = true;
    }
}
