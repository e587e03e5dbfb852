using UnityEngine;

// The sports center: the selected athlete with the bottom bar, and the way to the training.
public class SportsCenterScreen : UIScreen
{
	// The shop's panels that the sports center's buttons open.
	public enum Panel
	{
		Perks,
		Premium
	}

	protected override void Awake()
	{
		base.Awake();
		m_AndroidCallback += OnClick_Back;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_AndroidCallback -= OnClick_Back;
	}

	public void OnClick_Training()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.TrainningScreen);
	}

	public void OnClick_Back()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadPreviousScreen();
	}
}
