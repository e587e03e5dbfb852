using System;

// A jet-ski race of a division: the track's scene, the AI racers and the coins a win gives (more the first time).
[Serializable]
public class JetskiMatchSetting
{
	public ApplicationConfig.SCENE_TO_LOAD m_Scene = ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonRacing;
	public MatchOpponentSetting[] OpponentSetting = new MatchOpponentSetting[0];
	public int m_WinCoins = 100;
	public int m_FirstTimeWin = 50;
}
