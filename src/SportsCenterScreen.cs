using UnityEngine;

// The sports center: the selected athlete with the bottom bar, and the way to the training.
public class SportsCenterScreen : MenuScreen
{
	// The shop's panels that the sports center's buttons open.
	public enum Panel
	{
		Perks,
		Premium
	}

	public void OnClick_Training()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.TrainningScreen);
	}
}
