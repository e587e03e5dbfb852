using UnityEngine;

// A menu screen whose back button, on the screen or Android's, goes to the previous screen.
public class MenuScreen : UIScreen
{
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

	public void OnClick_Back()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadPreviousScreen();
	}
}
