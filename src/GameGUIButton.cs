using UnityEngine;

// The tennis HUD: each corner button sends its presses and releases to its player, the power bars show the players'
// power, and the score is shown after each point (the server's points first, as tennis calls them), then the games
// and who won after each game and at the end of the match.
public class GameGUIButton : HUDGenericGame
{
	public SpriteText m_ScoreText;
	public SpriteText m_GamesText;
	public SpriteText m_ResultText;
	public Animation m_ScoreAnim;
	public Animation m_ResultAnim;

	protected override void Start()
	{
		base.Start();

		m_PowerBarControllers[0] = m_P1Button.GetComponent<PowerBarController>();
		m_PowerBarControllers[0].Reset();
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
		{
			m_PowerBarControllers[1] = m_P2Button.GetComponent<PowerBarController>();
			m_PowerBarControllers[1].Reset();
		}

		ShowNewMatch();
		GameplayManager.Instance.m_Restart += ShowNewMatch;	// after TennisManager's Restart
	}

	void ShowNewMatch()
	{
		m_ScoreText.Text = "0 - 0";
		m_GamesText.Text = string.Format(LocalizationManager.Instance.GetString("id_Tennis_Games"), 0, 0);
		m_ResultText.Text = string.Empty;
	}

	protected override void Update()
	{
		base.Update();

		TennisPlayer[] lPlayers = { TennisManager.Instance.mPlayer1, TennisManager.Instance.mPlayer2 };
		for (int i = 0; i < m_PowerBarControllers.Length; i++)
		{
			if (m_PowerBarControllers[i] == null)
			{
				continue;
			}
			m_PowerBarControllers[i].Power = lPlayers[i].Power;
			if (m_PowerBarControllers[i].IsNewTier)
			{
				m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.obs_mb_charge);
				m_PowerBarControllers[i].IsNewTier = false;
			}
		}
	}

	public override void OnButtonPress(string i_Corner)
	{
		SendToPlayer(i_Corner, HumanTennisPlayer.PRESS);
	}

	public override void OnButtonRelease(string i_Corner)
	{
		SendToPlayer(i_Corner, HumanTennisPlayer.RELEASE);
	}

	void SendToPlayer(string i_Corner, string i_Gesture)
	{
		GameplayManager.Player lPlayer = GetAssociatedPlayer((Corner)int.Parse(i_Corner));
		if (lPlayer != GameplayManager.Player.Invalid)
		{
			TennisManager.Instance.SendMsg(string.Empty, i_Gesture, ((int)lPlayer).ToString());
		}
	}

	// The points of the serving team first; "AD" for an advantage, and deuce at 40 all.
	public void PlayScoreAnim(int i_Point1, bool i_Advantage1, int i_Point2, bool i_Advantage2)
	{
		if (i_Point1 == 40 && i_Point2 == 40 && !i_Advantage1 && !i_Advantage2)
		{
			m_ScoreText.Text = LocalizationManager.Instance.GetString("id_Tennis_Deuce");
		}
		else
		{
			m_ScoreText.Text = PointText(i_Point1, i_Advantage1) + " - " + PointText(i_Point2, i_Advantage2);
		}
		m_ResultText.Text = string.Empty;
		m_ScoreAnim.Play("Tennis_HUD_Score");
	}

	string PointText(int i_Point, bool i_Advantage)
	{
		return i_Advantage ? LocalizationManager.Instance.GetString("id_Tennis_Adv") : i_Point.ToString();
	}

	// i_MatchWon: the match is won; i_Team1: the near team won; the games of the serving team first, or of team 1 at the end.
	public void PlayResultAnim(bool i_MatchWon, bool i_Team1, int i_Games1, int i_Games2)
	{
		Character lWinner = i_Team1 ? GameplayManager.Instance.P1Character : GameplayManager.Instance.P2Character;
		m_ResultText.Text = string.Format(LocalizationManager.Instance.GetString(i_MatchWon ? "id_Tennis_Match" : "id_Tennis_Game"), lWinner.Name);
		m_GamesText.Text = string.Format(LocalizationManager.Instance.GetString("id_Tennis_Games"), i_Games1, i_Games2);
		m_ScoreText.Text = "0 - 0";
		m_ResultAnim.Play(i_MatchWon ? "Tennis_HUD_Match" : "Tennis_HUD_Game");
	}
}
