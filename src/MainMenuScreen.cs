using UnityEngine;

// The main menu: the way to the game's other screens.
public class MainMenuScreen : UIScreen
{
	public SpriteText m_CreditsText;

	protected override void Awake()
	{
		base.Awake();
		m_CreditsText.Text = LocalizationManager.Instance.GetString("id_MM_Credits");
	}

	public void OnClick_Credits()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.CreditScreen);
	}
}
