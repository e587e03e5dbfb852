using UnityEngine;

// The matches of a division for the sport chosen on the play screen: a radio button a division, a card a match.
public class DivisionScreen : MenuScreen
{
	// Opens every match (a cheat code; the game never sets it).
	public static bool s_Cheat = false;

	public DivisionHandler m_DivisionHandler;		// the division's title and a radio button a division
	public DivisionPanel m_DivisionPanel;			// the cards of the division's matches

	protected override void Start()
	{
		base.Start();
		if (GameplayManager.Instance.P1Character == null)
		{
			// The cards show the athlete's progress: an athlete is chosen first.
			PopupManager.SetInfoAthleteSelectionPopup info = new PopupManager.SetInfoAthleteSelectionPopup(false, ShowSelectedDivision, OnClick_Back);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.AthleteSelectionPopup, info);
			return;
		}
		ShowSelectedDivision();
	}

	// A division's radio button: the division whose button is on.
	public void OnClick_Division()
	{
		ShowDivision(System.Array.FindIndex(m_DivisionHandler.m_RadioButtons, i_Radio => i_Radio.Value));
		PlayButtonSfx();
	}

	void ShowSelectedDivision()
	{
		// The two-player division has no radio button here: the first division is shown.
		ShowDivision(DivisionManager.Instance.DivisionIndex == DivisionManager.INDEX_MULTIJOUEUR ? 0 : DivisionManager.Instance.DivisionIndex);
	}

	void ShowDivision(int i_Division)
	{
		DivisionManager.Division division = DivisionManager.Instance.SelectDivision(i_Division);
		m_DivisionHandler.m_RadioButtons[i_Division].Value = true;
		m_DivisionHandler.m_Title.Text = DivisionManager.Instance.IsTournamentLevel() ? LocalizationManager.Instance.GetString("id_ds_tournement")
			: LocalizationManager.Instance.GetString(division.m_NameLocId) + " " + (i_Division + 1);
		// Setup locks the cards of locked matches but never unlocks a card: they are reset first.
		m_DivisionPanel.UnlockAll();
		m_DivisionPanel.Setup(mCamera, i_Division);
	}
}
