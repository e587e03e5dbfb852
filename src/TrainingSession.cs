using System;

// A training: the skill it raises, by how much, its cost, its duration and the cost of skipping it.
[Serializable]
public class TrainingSession
{
	public Character.CharacterSkills m_Type = Character.CharacterSkills.None;
	public int m_Boost;
	public int m_Cost;
	public int m_Hours;
	public int m_Minutes;
	public int m_Seconds;
	public int m_SkipCost;
	public TimeSpan m_Duration;

	public TrainingSession()
	{
	}

	public TrainingSession(Character.CharacterSkills i_Type, int i_Boost, int i_Cost, int i_Hours, int i_Minutes, int i_Seconds, int i_SkipCost)
	{
		m_Type = i_Type;
		m_Boost = i_Boost;
		m_Cost = i_Cost;
		m_Hours = i_Hours;
		m_Minutes = i_Minutes;
		m_Seconds = i_Seconds;
		m_SkipCost = i_SkipCost;
		m_Duration = new TimeSpan(i_Hours, i_Minutes, i_Seconds);
	}
}
