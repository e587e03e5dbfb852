using UnityEngine;

// The play screen: a tile a sport, each with its single player and two players buttons.
public class PlayScreen : MenuScreen
{
	public SportPanelItem[] m_SportPanels;

	protected override void Awake()
	{
		base.Awake();
		foreach (SportPanelItem panel in m_SportPanels)
		{
			panel.InitCamera(mCamera);
		}
	}
}
