/*
 * Shows the jetski race results. Awake sorts the shared result list by ascending race time and
 * writes one formatted time per label. It keeps the time of the entry whose visual matches the
 * last used visual. In single player it builds a division-and-race title and reports the
 * division's total match time to a per-division leaderboard. FacebookWriteOnWall hides the share
 * button and runs login, then publish rights, re-entering itself, then posts text filled with the
 * division title and that time. Failure callbacks show the share button again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultJetskiScreen : BaseResultScreen
{
	public List<SpriteText> 	mRaceTimeText = null;
	public SpriteText			m_TitleText = null;
	public UIButton 			m_NextRaceBtn;

	private string				m_PlayerTime;
	private string 				m_DivisionText;

	protected override void Awake()
	{
		// Sorting before the labels are filled puts the fastest time at index 0.
		GameplayManager.Instance.ResultScreenInfoList.Sort(SortOnJetskiRaceTime);

		base.Awake();
		for (int  i = 0; i < mRaceTimeText.Count; i++)
		{
			// Stops when there are fewer results than labels. Extra labels keep their existing
			// text.
			if (i > GameplayManager.Instance.ResultScreenInfoList.Count - 1)
				break;

			mRaceTimeText[i].Text = MathUtils.FloatTimeToString(GameplayManager.Instance.ResultScreenInfoList[i].m_JetskiRaceTime);

			// If no entry matches, m_PlayerTime stays null, and string.Replace with null removes
			// the {1} placeholder from the wall text.
			if (GameplayManager.Instance.ResultScreenInfoList[i].m_Visual == PlayerManager.Instance.LastUsedVisual)
				m_PlayerTime = mRaceTimeText[i].Text;
		}

		int lDivisionIndex = DivisionManager.Instance.DivisionIndex;
		
		float lTotalMatchTimeSec = PlayerManager.Instance.GetTotalMatchTimeInSec(lDivisionIndex);
		// Converts the total to hundredths for the leaderboard. For example, 83.456 s becomes
		// 8345.6, and the long cast truncates it to 8345. Nothing is reported when the total is
		// zero or negative.
		float lTotalTimeForLeaderboard = lTotalMatchTimeSec * 100.0f;
		string lDivTitle = string.Empty;

		if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
		{		
			// Division indexes 0 to 5 each choose a title and a leaderboard, with 5 using the
			// tournament board. Any other index leaves the title empty and reports no score.
			switch (lDivisionIndex)
			{
				case 0:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_Hobbyist");
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskidiv1time);
					break;
				case 1:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_Amateur");
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskidiv2time);
					break;
				case 2:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_Amateur");
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskidiv3time);
					break;
				case 3:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_Semipro");
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskidiv4time);
					break;
				case 4:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_Pro");
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskidiv5time);
					break;
				case 5:
					lDivTitle = LocalizationManager.Instance.GetString("id_AthleteClass_AllStar");					
					if (lTotalTimeForLeaderboard > 0)
						GameplayManager.Instance.ReportScore((long)lTotalTimeForLeaderboard, GameplayManager.Leaderboard.jetskitournamenttime);
					break;
			}

			m_DivisionText = lDivTitle;
			// The race number is one-based, so MatchIndex 0 fills {0} with "1".
			lDivTitle = lDivTitle + " " + LocalizationManager.Instance.GetString("id_RS_Race").Replace("{0}", (DivisionManager.Instance.MatchIndex + 1).ToString());
			m_TitleText.Text = lDivTitle;

			if(mDivisionText != null)
			{
				mDivisionText.Text = string.Empty;
			}
		}
		else
		{
			// Multiplayer uses fixed title texts and reports no division score.
			m_TitleText.Text = LocalizationManager.Instance.GetString("id_RSJK_TitleMulti");
			mDivisionText.Text = LocalizationManager.Instance.GetString("id_RS_DivMulti");
		}

		// Runs in both single player and multiplayer.
		GameplayManager.Instance.ReportJetSkiLeaderboard();
	}

	// Compare results to know who was fastest
	private int SortOnJetskiRaceTime(GameplayManager.ResultScreenInfo i_ResultScreenA, GameplayManager.ResultScreenInfo i_ResultScreenB)
	{
		// if A is faster than B
		if (i_ResultScreenA.m_JetskiRaceTime < i_ResultScreenB.m_JetskiRaceTime)
			return -1;

		// if A is slower than B
		if (i_ResultScreenA.m_JetskiRaceTime > i_ResultScreenB.m_JetskiRaceTime)
			return 1;

		// Equal times compare as 0. List.Sort is not stable, so tied entries can swap order.
		return 0;
	}

	/// <summary>
	/// These forward to the base screen's training, retry and next/quit actions.
	/// </summary>
	private void OnTrainingClick()	{ IntegrationButton_Training_OnClick(); }
	private void OnRematchClick()	{ IntegrationButton_Retry_OnClick(); }
	private void OnNextClick()		{ IntegrationButton_NextQuit_OnClick(); }


	//Facebook Related Stuff
	private void FacebookWriteOnWall()
	{
		if (m_Facebook != null)
		{
			// Hiding the share button blocks a second tap while the chain runs.
			m_Facebook.SetActive(false);
		}

		// Login and SetPublishRights get this method as their success callback, so it re-runs
		// until both hold and then posts.
		if (!FacebookManager.IsLoggedIn())
		{	
			FacebookManager.Login( FacebookWriteOnWall, FacebookLoginFailed);
		}
		else if (!FacebookManager.HasPublishRights())
		{
			FacebookManager.SetPublishRights( FacebookWriteOnWall, FacebookSetRightsFailed );
		}
		else
		{
			string lWall = string.Empty;
			// Only single player sets text. In multiplayer lWall stays empty.
			if ( GameplayManager.Instance.PlayerHasWon && GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
				lWall = LocalizationManager.Instance.GetString("id_FacebookWall_JetSkiWon");
			else if (!GameplayManager.Instance.PlayerHasWon && GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
				lWall = LocalizationManager.Instance.GetString("id_FacebookWall_JetSkiLost");


			// {0} becomes the division title saved in Awake, and {1} becomes the player's
			// formatted race time.
			lWall = lWall.Replace("{0}", m_DivisionText);
			lWall = lWall.Replace("{1}", m_PlayerTime);
			FacebookManager.WriteToOwnWall(lWall, FacebookManager.m_GameIconLink, "http://www.publisher.example", "One Button Sports", FacebookDone, FacebookPostFailed);
			FlurryManager.Instance.LogEvent("Social Post");
		}
	}

	protected void FacebookLoginFailed(string ao_Error)
	{
		if(string.IsNullOrEmpty(ao_Error) == false)
		{
			// FacebookPopupCallback does nothing, so closing the popup has no further effect.
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FaceLogin_Fail"), ao_Error, FacebookPopupCallback, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		if (m_Facebook != null)
		{
			m_Facebook.SetActive(true);
		}
	}

	protected void FacebookSetRightsFailed(string ao_Error)
	{
		if(string.IsNullOrEmpty(ao_Error) == false)
		{
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePublish_Fail"), ao_Error, FacebookPopupCallback, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		if (m_Facebook != null)
		{
			m_Facebook.SetActive(true);
		}
	}
	
	//FacebookManager callback
	public void FacebookDone()
	{
		PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePost_Title"), LocalizationManager.Instance.GetString("id_FacePost_success"), FacebookPopupCallback, string.Empty);
		PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		QuantityBasedStruct lFacebookStruct = new QuantityBasedStruct(AchievementConfig.ITEM.FACEBOOK, 1, 0);
		AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, lFacebookStruct);
	}

	public void FacebookPostFailed(string i_Error)
	{
		if(string.IsNullOrEmpty(i_Error) == false)
		{
			PopupManager.SetInfoOneButton lButton = new PopupManager.SetInfoOneButton(LocalizationManager.Instance.GetString("id_FacePost_Title_Fail"), LocalizationManager.Instance.GetString("id_FacePost_Fail"), FacebookPopupCallback, string.Empty);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, lButton);
		}
		if (m_Facebook != null)
		{
			m_Facebook.SetActive(true);
		}
	}

	public void FacebookPopupCallback()
	{
	}
}
