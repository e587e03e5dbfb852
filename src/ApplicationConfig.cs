using UnityEngine;

public class ApplicationConfig
{
	#region enums
	// Every screen of the game; a screen's prefab is loaded from SCREEN_PATH + its name.
	public enum SCREEN
	{
		SplashScreen,
		MainMenuScreen,
		PlayScreen,
		SportsCenterScreen,
		DivisionScreen,
		SelectRaceScreen,
		CornerSelectScreen,
		TrainningScreen,
		ShoppingScreen,
		AthleteStatsScreen,
		DailyRewardsScreen,
		CreditScreen,
		TutorialScreen,
		ResultTennisScreen,
		ResultTennisScreenMultiPlayer,
		ResultJetskiScreen,
		ResultJetskiScreenMultiPlayer,
		HUDOneButtonRacing
	}

	// Every popup of the game; a popup's prefab is loaded from POPUP_PATH + its name.
	public enum POPUP
	{
		OneButtonPopup,
		TwoButtonPopup,
		PausePopup,
		HelpPopup,
		RewardsPopup,
		PerkSelectionPopup,
		AthleteSelectionPopup,
		AthleteNamePopup,
		RankUpPopup,
		TutorialInGame
	}

	public enum TRANSITION
	{
		FadeTransition
	}

	public enum SCENE_TO_LOAD
	{
		Level_OneButtonTennis,
		Level_OneButtonRacing
	}

	public enum LAYER
	{
		Hud,
		Popup
	}

	// The light of a scene; DynamicLightmapShaman stores its lightmaps per scene under these values (as ints).
	public enum LIGHTMAP_AMBIANCE
	{
		Day,
		Sunset,
		Night
	}
	#endregion

	#region paths
	public const string SCREEN_PATH = "Screens/";
	public const string POPUP_PATH = "Popups/";
	public const string TRANSITION_PATH = "Transitions/";
	#endregion
}
