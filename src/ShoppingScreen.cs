using UnityEngine;

// The shop: a panel of perks and a panel of coin packs.
public class ShoppingScreen : MenuScreen
{
	// The panel shown when the shop opens.
	public static SportsCenterScreen.Panel m_InitPanel = SportsCenterScreen.Panel.Perks;

	public GameObject[] m_Panels;			// indexed by SportsCenterScreen.Panel
	public ShopPanel[] m_PerkPanels;		// one a perk, in the order of PlayerManager.Perks after none (the coin packs' panels hold their sku)

	protected override void Awake()
	{
		base.Awake();
		ShowPanel(((int)m_InitPanel).ToString());
		for (int i = 0; i < m_PerkPanels.Length; i++)
		{
			PlayerManager.Perks perk = (PlayerManager.Perks)(i + 1);
			m_PerkPanels[i].SetupPerk(perk, PlayerManager.Instance.m_PerkData[(int)perk].m_Cost);
		}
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
}
