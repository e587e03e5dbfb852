using System;

// A match of a division: its settings for each sport.
[Serializable]
public class Match
{
	public TennisMatchSetting Tennis = new TennisMatchSetting();
	public JetskiMatchSetting Jetsky = new JetskiMatchSetting();
}
