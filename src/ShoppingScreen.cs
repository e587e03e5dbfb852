using UnityEngine;

// The shop: a panel of perks and a panel of coin packs.
public class ShoppingScreen : UIScreen
{
	// The panel shown when the shop opens.
	public static SportsCenterScreen.Panel m_InitPanel = SportsCenterScreen.Panel.Perks;

	public GameObject[] m_Panels;			// indexed by SportsCenterScreen.Panel

	protected override void Awake()
	{
		base.Awake();
		m_AndroidCallback += OnClick_Back;
		ShowPanel(((int)m_InitPanel).ToString());
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_AndroidCallback -= OnClick_Back;
	}

	// A tab's button passes the panel's index.
	public void ShowPanel(string i_Panel)
	{
		int panel = int.Parse(i_Panel);
		for (int i = 0; i < m_Panels.Length; i++)
		{
			m_Panels[i].SetActive(i == panel);
		}
	}

	public void OnClick_Back()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadPreviousScreen();
	}
}
