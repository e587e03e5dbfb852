using UnityEngine;

// The race: sets the racers up (the human players' athletes, then the match's opponents), counts down through the HUD,
// starts the cars and ranks them. Once the human racers have ended the race and every car is in, it gives the results
// in finish order and shows the rewards (a single player's win) or the result screen.
public class TurboTimeLevelManager : MonoBehaviour
{
	enum State { Countdown, Racing, Ended }

	const int COUNTDOWN_SECONDS = 3;		// as the HUD's countdown sounds

	public int			m_TotalLap = 3;
	public JetSkySetting	m_JetSkySetting = new JetSkySetting();
	public SpriteText	m_CountdownText;
	public float		m_GoTextTime = 1f;

	static TurboTimeLevelManager m_Instance;

	State	m_State;
	float	m_StateTime;
	int[]	m_Positions;
	int		m_EndedRacePlayerCount;
	bool	m_RaceEndAsked;

	public static TurboTimeLevelManager Instance
	{
		get { return m_Instance; }
	}

	public int TotalLap
	{
		get { return m_TotalLap; }
	}

	// The human players racing.
	public int NbPlayer
	{
		get
		{
			int lCount = 0;
			foreach (TurboTimeBaseCar lCar in Cars)
			{
				if (lCar.AmIHuman())
					lCount++;
			}
			return lCount;
		}
	}

	public int EndedRacePlayerCount
	{
		get { return m_EndedRacePlayerCount; }
	}

	static TurboTimeBaseCar[] Cars
	{
		get { return TurboTimeRefManager.Instance.m_CarArray; }
	}

	static HUDOneButtonRacing Hud
	{
		get { return TurboTimeRefManager.Instance.m_Hud; }
	}

	#region MonoBehaviour

	void Awake()
	{
		m_Instance = this;
		GameplayManager.Instance.m_Restart = GameplayManager.Instance.LoadSelectedLevel;	// the level again, from its countdown
		GameplayManager.Instance.m_OnQuit = OnQuit;
	}

	void Start()
	{
		GameplayManager lGameplay = GameplayManager.Instance;
		MatchOpponentSetting[] lOpponents = DivisionManager.Instance.SelectedMatch.Jetsky.OpponentSetting;
		int lHumans = NbPlayer;
		for (int i = 0; i < Cars.Length; i++)
		{
			if (i < lHumans)
			{
				Character lCharacter = (i == 0) ? lGameplay.P1Character : lGameplay.P2Character;
				Cars[i].m_Visual = lGameplay.GetPooledVisual((GameplayManager.Player)i);
				Cars[i].SetSkill(lCharacter.Strength, lCharacter.Speed, lCharacter.Dexterity, m_JetSkySetting);
			}
			else
			{
				MatchOpponentSetting lOpponent = lOpponents[i - lHumans];
				Cars[i].m_Visual = PlayerManager.Instance.GetVisual(lOpponent.m_OpponentsVisual);
				Cars[i].SetSkill(lOpponent.m_Strength, lOpponent.m_Speed, lOpponent.m_Dexterity, m_JetSkySetting);
			}
		}
		m_Positions = new int[Cars.Length];
		lGameplay.GameIsEnded = false;
		lGameplay.PlayerHasWon = false;

		Hud.StartRace();
		Hud.PlayCountdown();
	}

	void Update()
	{
		m_StateTime += Time.deltaTime;
		switch (m_State)
		{
		case State.Countdown:
			m_CountdownText.Text = Mathf.Max(1, COUNTDOWN_SECONDS - (int)m_StateTime).ToString();
			Rank();
			if (Hud.IsCountdownFinish())
				Go();
			break;
		case State.Racing:
			if (m_StateTime > m_GoTextTime)
				m_CountdownText.Text = string.Empty;
			Rank();
			if (m_RaceEndAsked && AllCarsFinished())
				EndRace();
			break;
		}
	}

	#endregion

	#region Race

	// Left from the pause, as a tennis match is: the perks go, the menus' sounds come back and the race stops.
	void OnQuit()
	{
		GameplayManager.Instance.PlayerGamePerks.Clear();
		FabricManagerExt.Instance.ChangeBank(FabricManagerExt.Group.UI_GROUP, true, false);
		Destroy(CameraFollowMultipleTarget.Instance.gameObject);
		Destroy(gameObject);
	}

	// 1 for the first: the cars in by their race time, then the others by how far they are (a tie to the lower id).
	public int GetMyPosition(int i_CarId)
	{
		int lPosition = 1;
		for (int i = 0; i < Cars.Length; i++)
		{
			if (i != i_CarId && IsAhead(i, i_CarId))
				lPosition++;
		}
		return lPosition;
	}

	// A human player has ended the race.
	public void RaceFinishState(bool i_Won)
	{
		m_EndedRacePlayerCount++;
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
			GameplayManager.Instance.PlayerHasWon = i_Won;
		Hud.PlayResult(i_Won);
		if (m_EndedRacePlayerCount == NbPlayer)
			Hud.EnablePauseBtn(false);
	}

	// A human player's end of race is shown: the results follow once every car is in.
	public void RaceEnded()
	{
		m_RaceEndAsked = true;
	}

	void Go()
	{
		m_State = State.Racing;
		m_StateTime = 0f;
		m_CountdownText.Text = LocalizationManager.Instance.GetString("id_JS_Go");
		foreach (TurboTimeBaseCar lCar in Cars)
			lCar.StartCar();
		Hud.StartTimer();
	}

	void Rank()
	{
		int lHumans = NbPlayer;
		for (int i = 0; i < Cars.Length; i++)
		{
			int lPosition = GetMyPosition(i);
			if (lPosition != m_Positions[i])
			{
				m_Positions[i] = lPosition;
				Cars[i].OnChangePosition();
			}
			if (i < lHumans && Cars[i].HasFinished())
				Hud.DisablePlayerButton(i);
		}
	}

	bool IsAhead(int i_Car, int i_Other)
	{
		TurboTimeBaseCar lCar = Cars[i_Car], lOther = Cars[i_Other];
		if (lCar.HasFinished() != lOther.HasFinished())
			return lCar.HasFinished();
		float lMine = lCar.HasFinished() ? -lCar.GetCurrentTime() : lCar.ComputedPosition;
		float lTheirs = lOther.HasFinished() ? -lOther.GetCurrentTime() : lOther.ComputedPosition;
		return lMine > lTheirs || (lMine == lTheirs && i_Car < i_Other);
	}

	bool AllCarsFinished()
	{
		foreach (TurboTimeBaseCar lCar in Cars)
		{
			if (!lCar.HasFinished())
				return false;
		}
		return true;
	}

	void EndRace()
	{
		m_State = State.Ended;
		GameplayManager lGameplay = GameplayManager.Instance;
		lGameplay.ClearResultScreenCharacter();
		for (int lPosition = 1; lPosition <= Cars.Length; lPosition++)
		{
			for (int i = 0; i < Cars.Length; i++)
			{
				if (GetMyPosition(i) == lPosition)
					lGameplay.AddResultScreenCharacter(new GameplayManager.ResultScreenInfo(Cars[i].m_Visual.m_Visual, Cars[i].GetCurrentTime()));
			}
		}
		lGameplay.GameIsEnded = true;

		bool lSinglePlayer = lGameplay.Mode == GameplayManager.GameplayMode.SinglePlayer;
		if (lSinglePlayer && lGameplay.PlayerHasWon)
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
		else
			ApplicationManager.Instance.LoadScreen(lSinglePlayer ? ApplicationConfig.SCREEN.ResultJetskiScreen : ApplicationConfig.SCREEN.ResultJetskiScreenMultiPlayer);
	}

	#endregion
}
