using UnityEngine;

// The pause of a match or a race: the game's time stands still while it is open. Resume goes on, restart plays
// the match again through the level's GameplayManager.m_Restart, quit leaves it through m_OnQuit.
public class PausePopup : BasePopup
{
	protected override void Awake()
	{
		base.Awake();
		Time.timeScale = 0f;
		m_AndroidCallback += OnClick_Resume;
	}

	public void OnClick_Resume()
	{
		Close();
	}

	public void OnClick_Restart()
	{
		Close();
		GameplayManager.Instance.m_Restart();
	}

	// Back to the division screen, or to the play screen after a two-player game.
	public void OnClick_Quit()
	{
		Close();
		GameplayManager.Instance.m_OnQuit();

		ApplicationConfig.SCREEN screen = ApplicationConfig.SCREEN.DivisionScreen;
		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
		{
			ApplicationManager.Instance.ScreenPathResetScreen = ApplicationConfig.SCREEN.SportsCenterScreen;
			screen = ApplicationConfig.SCREEN.PlayScreen;
		}
		ApplicationManager.Instance.LoadScreen(screen);
	}

	void Close()
	{
		PlayButtonSfx();
		Time.timeScale = 1f;
		HidePopup();
	}
}
