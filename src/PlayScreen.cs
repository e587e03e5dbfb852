using UnityEngine;

// The play screen: a tile a sport, each with its single player and two players buttons.
public class PlayScreen : UIScreen
{
	public SportPanelItem[] m_SportPanels;

	protected override void Awake()
	{
		base.Awake();
		foreach (SportPanelItem panel in m_SportPanels)
		{
			panel.InitCamera(mCamera);
		}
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
