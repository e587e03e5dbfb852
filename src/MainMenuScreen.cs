using UnityEngine;

// The main menu: the way to the game's other screens.
public class MainMenuScreen : UIScreen
{
	public SpriteText m_CreditsText;
	public SpriteText m_SportsCenterText;

	protected override void Awake()
	{
		base.Awake();
		m_CreditsText.Text = LocalizationManager.Instance.GetString("id_MM_Credits");
		m_SportsCenterText.Text = LocalizationManager.Instance.GetString("id_MM_SportsCenter");
	}

	public void OnClick_SportsCenter()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.SportsCenterScreen);
	}

	public void OnClick_Credits()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.CreditScreen);
	}
}
