/*
 * Implements the human-controlled jet-ski racer on top of TurboTimeBaseCar. A single InputManager
 * control, looked up by car id in Start, sets throttle and also decides tricks and jumps. The
 * class shows a who's-who HUD marker that is created once and then reused, with a P1 or P2
 * animation. It reports a win or loss to TurboTimeLevelManager, and in single player it also
 * records statistics, plays a stinger and tells the camera. In single player, any perks are
 * applied to the base car's tuning fields.
 */
using UnityEngine;

public class TurboTimePlayerCar : TurboTimeBaseCar
{
    /// <summary>
    /// This is the name of the resource loaded for the marker. The two constants below are the
    /// animations played for P1 and P2.
    /// </summary>
    const string m_HUDWhosWho = "JetSki_WhosWho";
    const string m_HUDWhosWhoP1Anim = "JetSki_WhosWho";
    const string m_HUDWhosWhoP2Anim = "JetSki_WhosWhoP2";

    InputManager.Controls m_MyControls;

    public float m_RotationSpeed = 180.0f;

    public float m_RotationFactor = 40;
    public float m_MomentumAccumulationSpeed = 2;

    GameObject m_CurHUDWhosWho = null;

	#region MonoBehaviour

    protected override void Start()
    {
        base.Start();
        m_AudioManager = FabricManagerExt.Instance;
        // The control must be fetched here before any movement or trick method runs, because those
        // methods read it.
        m_MyControls = InputManager.Instance.GetControls(m_CarId);

        m_AudioManager.PlaySFX_3D(FabricManagerExt.SoundEvent.jet_idle, gameObject);

    }

	#endregion

	#region TurboTimeBaseCar Implementation

	#region Override TurboTimeBaseCar Methods

    protected override void ShowPlayerHUD()
    {
        // The marker is instantiated only the first time, then re-enabled on later calls.
        // Parenting it to the FX object lets it follow the jet ski.
        if (m_CurHUDWhosWho == null)
        {
            m_CurHUDWhosWho = (GameObject)Instantiate(Resources.Load(m_HUDWhosWho));
            m_CurHUDWhosWho.transform.parent = m_JetSkiFXs.transform;
        }
        m_CurHUDWhosWho.SetActive(true);

        if (m_CurHUDWhosWho.transform.childCount > 0)
        {
            // If this car's character is the P1 character, the P1 animation plays. Otherwise the
            // P2 animation plays.
            string s = (PlayerManager.Instance.GetCharacter(m_Visual.m_Visual) == GameplayManager.Instance.P1Character) ? m_HUDWhosWhoP1Anim : m_HUDWhosWhoP2Anim;
            m_CurHUDWhosWho.transform.GetChild(0).animation.Play(s);
        }
    }

    protected override void EnterWin()
    {
        TurboTimeLevelManager.Instance.RaceFinishState(true);
        // Statistics, the stinger and the camera hand-off happen only in single player. The finish
        // state is reported in every mode.
        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            GameplayManager.Instance.P1Character.Statistics.UdateJetSki(true, m_WholeRaceTime);
            FabricManagerExt.Instance.PlayStinger(FabricManagerExt.SoundEvent.jet_game, FabricManagerExt.SoundEvent.NONE);
            CameraFollowMultipleTarget.Instance.RaceEnded(this);
        }
        base.EnterWin();
    }

    protected override void UpdateWin()
    {
        // After the driver animation stops, every win update calls RaceEnded.
        if (m_DriverAnimation.isPlaying == false)
        {
            TurboTimeLevelManager.Instance.RaceEnded();
        }
        base.UpdateWin();
    }

	protected override void EnterLose()
	{
		TurboTimeLevelManager.Instance.RaceFinishState(false);
        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            GameplayManager.Instance.P1Character.Statistics.UdateJetSki(false, m_WholeRaceTime);
            FabricManagerExt.Instance.PlayStinger(FabricManagerExt.SoundEvent.jet_game, FabricManagerExt.SoundEvent.NONE);
        }
		
		// The camera is told in single player, or when the level manager's ended-race count equals
		// 1.
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer || TurboTimeLevelManager.Instance.EndedRacePlayerCount == 1)
        {
            CameraFollowMultipleTarget.Instance.RaceEnded(this);
        }

        base.EnterLose();
	}
	
	protected override void UpdateLose()
    {
        if (m_DriverAnimation.isPlaying == false)
        {
            TurboTimeLevelManager.Instance.RaceEnded();
        }
        base.UpdateLose();
    }

    /// <summary>
    /// Left empty, so this car's trick times lead to no achievement check here.
    /// </summary>
    protected override void CheckTrickAchievement(float i_TrickTime)
    {
    }

	#endregion

	#region TurboTimeBaseCar Abstract Method Implementation

    public override void StartCar()
    {
        base.StartCar();
    }

    public override bool AmIHuman()
    {
        return true;
    }

    protected override void UpdateMoveSpeed(float i_Angle)
    {
        // While the button is held, the top speed is the full setting. On release it drops to 0;
        // for example, with a setting of 30, releasing the button sets the maximum to 0.
        if(!m_MyControls.IsPressed)
        {
            m_MaxSpeed = 0;
        }
        else
        {
            m_MaxSpeed = m_MaxSpeedSetting;
        }
    }

    protected override bool IsTrickButtonPressed()
    {
        // The same button serves as trick input and as the choice between trick and jump.
        return m_MyControls.IsPressed;
    }

    protected override bool TrickOrJump()
    {
        return m_MyControls.IsPressed;
    }

    public override void OnChangePosition()
    {
        // A position change shows only the race position, with lap -1 and time 0.
        m_HUDPosAndLap.Show(TurboTimeLevelManager.Instance.GetMyPosition(m_CarId), -1, 0.0f);
    }

    protected override void SetPerk()
    {
        // Perks are skipped in multiplayer or when there is no perk list.
        if (GameplayManager.Instance.PlayerGamePerks.m_Perks == null || GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
        {
            return;
        }

        // Perks that assign a value are overwritten by a later perk in the list. For example,
        // enthusiast then specialist leaves a factor of 2. stellarAccel multiplies instead, so two
        // entries stack to 2.25 times acceleration.
        foreach (PlayerManager.Perks p in GameplayManager.Instance.PlayerGamePerks.m_Perks)
        {
            switch (p)
            {
                case PlayerManager.Perks.momentumEnthusiast:
                    m_MomentumPerkFactor = 1.5f;
                    break;
                case PlayerManager.Perks.momentumSpecialist:
                    m_MomentumPerkFactor = 2f;
                    break;
                case PlayerManager.Perks.kickstart:
                    // kickstart fills the stored power to the full bar.
                    m_StoredPower = m_MaxPowerBar;
                    break;
                case PlayerManager.Perks.boostTrick:
                    m_BoostTrickPerkFactor = 1.25f;
                    break;
                case PlayerManager.Perks.nitroTrick:
                    m_BoostTrickPerkFactor = 1.50f;
                    break;
                case PlayerManager.Perks.stellarAccel:
                    m_Acceleration *= 1.5f;
                    break;
                case PlayerManager.Perks.speedAcrobat:
                    m_LandingTrickPerkChangeMaxSpeed = 1.05f;
                    break;
                case PlayerManager.Perks.lightningAcrobat:
                    m_LandingTrickPerkChangeMaxSpeed = 1.10f;
                    break;
                case PlayerManager.Perks.none:
                    break;
            }
        }
    }
	#endregion
	#endregion

    protected override void OnChangeLap()
    {
        m_HUDPosAndLap.Show(TurboTimeLevelManager.Instance.GetMyPosition(m_CarId), m_CurrentLap, m_CurrentLapTime);
        base.OnChangeLap();
        // The last-lap HUD plays when the lap counter, read after the base handler runs, equals
        // the level's total.
        if(m_CurrentLap == TurboTimeLevelManager.Instance.TotalLap)
        {
            TurboTimeRefManager.Instance.m_Hud.PlayLastLap();
        }

    }


    protected override void TrickInit()
    {
        base.TrickInit();
        // The charge sound plays only if the button is already held when the trick starts.
        if (IsTrickButtonPressed())
        {
             FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.obs_mb_charge);
        }
    }
}
