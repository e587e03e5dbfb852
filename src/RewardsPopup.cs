using UnityEngine;

// After a single-player win: the match is won for the athlete and its coins are given (with a bonus the first
// time), then the result screen of the sport follows.
public class RewardsPopup : BasePopup
{
	public SpriteText m_Title;
	public SpriteText m_Coins;

	protected override void Awake()
	{
		base.Awake();

		GameplayManager.Game game = GameplayManager.Instance.SelectedGame;
		int division = DivisionManager.Instance.DivisionIndex;
		int match = DivisionManager.Instance.MatchIndex;
		Character athlete = GameplayManager.Instance.P1Character;
		Match setting = DivisionManager.Instance.SelectedMatch;

		int coins = game == GameplayManager.Game.Tennis ? setting.Tennis.m_WinCoins : setting.Jetsky.m_WinCoins;
		if (!athlete.IsMatchWon(game, division, match))
		{
			coins += game == GameplayManager.Game.Tennis ? setting.Tennis.m_FirstTimeWin : setting.Jetsky.m_FirstTimeWin;
		}
		athlete.SetMatchWon(game, division, match);
		PlayerManager.Instance.AddCoins(coins);

		m_Title.Text = LocalizationManager.Instance.GetString("id_RP_Title");
		m_Coins.Text = coins + " " + LocalizationManager.Instance.GetString("id_DRS_Coins");
		m_AndroidCallback += OnClick_Continue;
	}

	public void OnClick_Continue()
	{
		PlayButtonSfx();
		HidePopup();
		ApplicationManager.Instance.LoadScreen(GameplayManager.Instance.SelectedGame == GameplayManager.Game.Tennis ? ApplicationConfig.SCREEN.ResultTennisScreen : ApplicationConfig.SCREEN.ResultJetskiScreen);
	}
}
