/*
 * Multiplayer jetski results. Awake writes each result entry's character name and formatted race
 * time into paired labels. Every win/lose label gets the winner text when player one's character
 * matches the first result entry, and the loser text otherwise. Player one's name is then shown.
 * Destroying the screen clears the result-screen character.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultJetskiScreenMultiPlayer : BaseResultScreen
{
    public List<SpriteText> mRaceTimeText = null;
    public List<SpriteText> mWinLoseText = null;
    public SpriteText mPlayerNameText = null;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GameplayManager.Instance.ClearResultScreenCharacter();
	}

    protected override void Awake()
    {
        base.Awake();

        // The loop is bounded by mNameText.Count but also indexes mRaceTimeText and
        // ResultScreenInfoList with i. Both must hold at least that many entries, or indexing
        // throws ArgumentOutOfRangeException.
        for (int i = 0; i < mNameText.Count; i++)
        {
            mNameText[i].Text = PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[i].m_Visual).Name;
            mRaceTimeText[i].Text = MathUtils.FloatTimeToString(GameplayManager.Instance.ResultScreenInfoList[i].m_JetskiRaceTime);
        }

        string lWinOrLoseKey = (GameplayManager.Instance.P1Character == PlayerManager.Instance.GetCharacter(GameplayManager.Instance.ResultScreenInfoList[0].m_Visual)) ? "id_RS_Winner" : "id_RS_Loser";
        for (int i = 0; i < mWinLoseText.Count; i++)
        {
			mWinLoseText[i].Text = LocalizationManager.Instance.GetString(lWinOrLoseKey);
        }

		mAdviceText.Text = string.Empty;
		mPlayerNameText.Text = GameplayManager.Instance.P1Character.Name;
    }

	private void OnTrainingClick()	{ IntegrationButton_Training_OnClick(); }
	private void OnRematchClick()	{ IntegrationButton_Retry_OnClick(); }
	private void OnNextClick()		{ IntegrationButton_NextQuit_OnClick(); }
}
