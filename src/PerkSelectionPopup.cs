using UnityEngine;

// Before a match: the perks taken into it, one a slot and three at most. A perk taken is used up; taken back, or
// the popup closed, it returns to the perks bought. Play loads the selected match.
public class PerkSelectionPopup : BasePopup
{
	public PerkSelectionPanel[] m_Panels;			// one a perk, in the order of PlayerManager.Perks after none

	protected override void Start()
	{
		base.Start();
		GameplayManager.Instance.PlayerGamePerks.Clear();
		for (int i = 0; i < m_Panels.Length; i++)
		{
			m_Panels[i].SetupPerk((PlayerManager.Perks)(i + 1));
		}
		m_AndroidCallback += OnClick_Close;
	}

	// False when the perk is in a slot already, none is left, or no slot is free.
	public bool AddPerk(PlayerManager.Perks i_Perk)
	{
		PlayerManager.Perks[] slots = GameplayManager.Instance.PlayerGamePerks.m_Perks;
		int slot = System.Array.IndexOf(slots, PlayerManager.Perks.none);
		if (slot < 0 || GameplayManager.Instance.PlayerGamePerks.IsPerkExist(i_Perk) || PlayerManager.Instance.PerkBought(i_Perk) <= 0)
		{
			return false;
		}
		slots[slot] = i_Perk;
		PlayerManager.Instance.GetPerks()[(int)i_Perk]--;
		return true;
	}

	public void RemovePerk(PlayerManager.Perks i_Perk)
	{
		PlayerManager.Perks[] slots = GameplayManager.Instance.PlayerGamePerks.m_Perks;
		int slot = System.Array.IndexOf(slots, i_Perk);
		if (slot >= 0)
		{
			slots[slot] = PlayerManager.Perks.none;
			PlayerManager.Instance.GetPerks()[(int)i_Perk]++;
		}
	}

	public void OnClick_Play()
	{
		PlayButtonSfx();
		ProfileManager.Instance.SaveAllFiles();
		HidePopup();
		GameplayManager.Instance.LoadSelectedLevel();
	}

	public void OnClick_Close()
	{
		PlayButtonSfx();
		foreach (PerkSelectionPanel panel in m_Panels)
		{
			RemovePerk(panel.Perk);
		}
		HidePopup();
	}
}
