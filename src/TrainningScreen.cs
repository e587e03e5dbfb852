using UnityEngine;

// The training of the selected athlete: choose a pack, start it for its cost; it ends when its time is up, or at
// once when it is skipped for coins.
public class TrainningScreen : MenuScreen
{
	public TrainingPack[] m_Packs;
	public SpriteText m_Skills;			// the athlete's skills
	public SpriteText m_Status;			// the training chosen or running, and its time left

	TrainingPack m_CurrentPack;

	public TrainingPack CurrentPack
	{
		get { return m_CurrentPack; }
	}

	protected override void Awake()
	{
		base.Awake();
		foreach (TrainingPack pack in m_Packs)
		{
			TrainingSession session = pack.m_Session;
			pack.m_Text.Text = "+" + session.m_Boost + " " + SkillName(session.m_Type) + " " + session.m_Cost + "^ " + new System.TimeSpan(session.m_Hours, session.m_Minutes, session.m_Seconds);
		}
		Messenger.AddListener(Character.TRAINING_ENDED, OnTrainingEnded);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Messenger.RemoveListener(Character.TRAINING_ENDED, OnTrainingEnded);
	}

	protected override void Update()
	{
		base.Update();

		Character athlete = GameplayManager.Instance.P1Character;
		if (athlete == null)
		{
			m_Skills.Text = string.Empty;
			return;
		}
		m_Skills.Text = athlete.Name + ": " + SkillName(Character.CharacterSkills.Strength) + " " + athlete.GetStrenghtValue() + "/" + athlete.StrengthMax
			+ ", " + SkillName(Character.CharacterSkills.Dexterity) + " " + athlete.GetDexterityValue() + "/" + athlete.DexterityMax
			+ ", " + SkillName(Character.CharacterSkills.Speed) + " " + athlete.GetSpeedvalue() + "/" + athlete.SpeedMax;
		if (athlete.State == Character.CharacterState.Training)
		{
			System.TimeSpan left = athlete.TrainingEndTime - System.DateTime.Now;
			m_Status.Text = SkillName(athlete.Training.m_Type) + " " + new System.TimeSpan(left.Hours, left.Minutes, Mathf.Max(left.Seconds, 0)) + " " + athlete.Training.m_SkipCost + "^";
		}
		else
		{
			m_Status.Text = (m_CurrentPack != null) ? m_CurrentPack.m_Text.Text : string.Empty;
		}
	}

	// A skill's name from the language sheet.
	static string SkillName(Character.CharacterSkills i_Skill)
	{
		return LocalizationManager.Instance.GetString("id_Skill_" + i_Skill);
	}

	// A pack's button passes its index.
	public void SelectPack(string i_Index)
	{
		Character athlete = GameplayManager.Instance.P1Character;
		if (athlete == null || athlete.State == Character.CharacterState.Training)
		{
			return;
		}
		m_CurrentPack = m_Packs[int.Parse(i_Index)];
		Messenger.Broadcast(BottomBar.UPDATE_BOTTOMBAR);
		PlayButtonSfx();
	}

	public void OnClick_Start()
	{
		Character athlete = GameplayManager.Instance.P1Character;
		if (athlete == null || m_CurrentPack == null || athlete.State == Character.CharacterState.Training)
		{
			return;
		}
		PlayButtonSfx();
		if (PlayerManager.Instance.RemoveCoins(m_CurrentPack.m_Session.m_Cost))
		{
			athlete.StartTraining(m_CurrentPack.m_Session);
		}
	}

	public void OnClick_Skip()
	{
		Character athlete = GameplayManager.Instance.P1Character;
		if (athlete == null || athlete.State != Character.CharacterState.Training)
		{
			return;
		}
		PlayButtonSfx();
		if (PlayerManager.Instance.RemoveCoins(athlete.Training.m_SkipCost))
		{
			athlete.StopTraining();
			ProfileManager.Instance.SaveAllFiles();
		}
	}

	void OnTrainingEnded()
	{
		m_CurrentPack = null;
	}
}
