using UnityEngine;

// Two players choose the court or the track: a card each in a scroll list; a tap on the current card goes on to
// the corner selection.
public class SelectRaceScreen : MenuScreen
{
	public GameObject m_TrackCardPrefab;
	public UIScrollListWithDots m_ScrollList;
	public SpriteText m_Title;
	public string[] m_TennisCourtIds;		// the courts' names in the language sheet
	public string[] m_JetskiTrackIds;		// the tracks' names in the language sheet

	protected override void Start()
	{
		base.Start();
		GameplayManager.Game game = GameplayManager.Instance.SelectedGame;
		string[] names = (game == GameplayManager.Game.Tennis) ? m_TennisCourtIds : m_JetskiTrackIds;
		m_Title.Text = LocalizationManager.Instance.GetString("id_RS_DivMulti");
		for (int i = 0; i < names.Length; i++)
		{
			GameObject card = (GameObject)Instantiate(m_TrackCardPrefab);
			card.name = "Card" + i;
			m_ScrollList.AddItem(card);
			card.GetComponent<TrackCard>().Setup(mCamera, LocalizationManager.Instance.GetString(names[i]), false, game, i, m_ScrollList, OnTrackChosen);
		}
	}

	void OnTrackChosen()
	{
		PlayButtonSfx();
		DivisionManager.Instance.SelectDivision(DivisionManager.INDEX_MULTIJOUEUR);
		DivisionManager.Instance.SelectMatch(m_ScrollList.CurrentItemIndex);
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.CornerSelectScreen);
	}
}
