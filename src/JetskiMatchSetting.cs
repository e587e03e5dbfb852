using System;

// A jet-ski race of a division: the track's scene and the AI racers.
[Serializable]
public class JetskiMatchSetting
{
	public ApplicationConfig.SCENE_TO_LOAD m_Scene = ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonRacing;
	public MatchOpponentSetting[] OpponentSetting = new MatchOpponentSetting[0];
}
