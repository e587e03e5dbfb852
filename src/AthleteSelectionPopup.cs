using UnityEngine;

// Chooses the athlete (or, for two players, the two athletes) to play with. An athlete never named is named first.
public class AthleteSelectionPopup : BasePopup
{
	public SpriteText[] m_Names;			// indexed by the athlete's visual
	public SpriteText m_Title;

	bool m_MultiPlayer;
	Callback m_OnOk;
	Callback m_OnCancel;
	Character m_FirstChoice;

	public override void SetInfo(PopupManager.SetInfo i_Info)
	{
		PopupManager.SetInfoAthleteSelectionPopup info = (PopupManager.SetInfoAthleteSelectionPopup)i_Info;
		m_MultiPlayer = info.m_MultiPlayer;
		m_OnOk = info.m_OnOk;
		m_OnCancel = info.m_OnCancel;
		m_AndroidCallback += Cancel;
		Refresh();
	}

	void Refresh()
	{
		for (int i = 0; i < m_Names.Length; i++)
		{
			Character athlete = PlayerManager.Instance.GetCharacter((Character.CharacterVisual)i);
			m_Names[i].Text = athlete.Name + " - " + athlete.GetCurrentRankClassText();
		}
		m_Title.Text = (m_MultiPlayer && m_FirstChoice != null) ? m_FirstChoice.Name + " +" : string.Empty;
	}

	// An athlete's button passes its visual.
	public void OnClick_Athlete(string i_Visual)
	{
		Character athlete = PlayerManager.Instance.GetCharacter((Character.CharacterVisual)int.Parse(i_Visual));
		if (!athlete.IsPlayable() || athlete == m_FirstChoice)
		{
			return;
		}
		PlayButtonSfx();
		if (m_MultiPlayer && m_FirstChoice == null)
		{
			m_FirstChoice = athlete;
			GameplayManager.Instance.P1Character = athlete;
			Refresh();
			return;
		}
		if (m_MultiPlayer)
		{
			GameplayManager.Instance.P2Character = athlete;
			SelectPlayer();
			return;
		}
		GameplayManager.Instance.P1Character = athlete;
		if (!athlete.WasNamed)
		{
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.AthleteNamePopup);
			return;
		}
		SelectPlayer();
	}

	// The choice is made (the name popup calls this once the athlete is named).
	public void SelectPlayer()
	{
		if (!m_MultiPlayer)
		{
			GameplayManager.Instance.P1Character.WasNamed = true;
		}
		HidePopup();
		Messenger.Broadcast(BottomBar.UPDATE_BOTTOMBAR);
		ProfileManager.Instance.SaveAllFiles();
		if (m_OnOk != null)
		{
			m_OnOk();
		}
	}

	public void Cancel()
	{
		HidePopup();
		if (m_OnCancel != null)
		{
			m_OnCancel();
		}
	}
}
