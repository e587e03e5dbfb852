using System;

// A training offered by the training screen, with the text that shows it.
[Serializable]
public class TrainingPack
{
	public TrainingSession m_Session;
	public SpriteText m_Text;
}
