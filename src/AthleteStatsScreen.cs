using UnityEngine;

// The selected athlete's record in both sports.
public class AthleteStatsScreen : MenuScreen
{
	public SpriteText m_Name;
	public SpriteText m_Tennis;
	public SpriteText m_JetSki;

	protected override void Start()
	{
		base.Start();
		Character athlete = GameplayManager.Instance.P1Character;
		if (athlete == null)
		{
			return;
		}
		Character.Stats stats = athlete.Statistics;
		m_Name.Text = athlete.Name + " - " + athlete.GetCurrentRankClassText();
		m_Tennis.Text = LocalizationManager.Instance.GetString("id_Game_Tennis") + ": " + stats.m_TennisWin + "/" + stats.m_TennisPlayed + ", " + stats.m_TennisPoints + " - " + stats.m_TennisPointsAgainst + ", " + stats.m_TennisAce;
		m_JetSki.Text = LocalizationManager.Instance.GetString("id_Game_JetSki") + ": " + stats.m_JetSkiWin + "/" + stats.m_JetSkiPlayed;
	}
}
