using UnityEngine;

// The main menu: the way to the game's other screens.
public class MainMenuScreen : UIScreen
{
	public SpriteText m_CreditsText;
	public SpriteText m_SportsCenterText;
	public SpriteText m_PlayText;
	public SpriteText m_ShopText;

	protected override void Awake()
	{
		base.Awake();
		m_CreditsText.Text = LocalizationManager.Instance.GetString("id_MM_Credits");
		m_SportsCenterText.Text = LocalizationManager.Instance.GetString("id_MM_SportsCenter");
		m_PlayText.Text = LocalizationManager.Instance.GetString("id_MM_Play");
		m_ShopText.Text = LocalizationManager.Instance.GetString("id_MM_Shop");
	}

	public void OnClick_Play()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.PlayScreen);
	}

	public void OnClick_Shop()
	{
		PlayButtonSfx();
		ShoppingScreen.m_InitPanel = SportsCenterScreen.Panel.Perks;
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ShoppingScreen);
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
