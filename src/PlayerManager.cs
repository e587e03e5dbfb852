using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// The player's profile: the athletes (one per visual), the coins, the perks bought, the daily streak and the totals
// reported to the leaderboards.
public class PlayerManager : MonoBehaviour
{
	#region nested
	public enum Perks
	{
		none,
		kickstart,
		stellarAccel,
		momentumEnthusiast,
		momentumSpecialist,
		speedAcrobat,
		lightningAcrobat,
		boostTrick,
		nitroTrick
	}

	// The scene's table of an athlete visual: its name, its skill ranges and its model.
	[Serializable]
	public class PlayableCharacter
	{
		public string m_Name;
		public int m_Cost;
		public GameObject m_Prefab;
		public int m_MinStrength = 1;
		public int m_MaxStrength = Character.MAX_VALUE;
		public int m_MinDexterity = 1;
		public int m_MaxDexterity = Character.MAX_VALUE;
		public int m_MinSpeed = 1;
		public int m_MaxSpeed = Character.MAX_VALUE;
	}

	[Serializable]
	public class PerkData
	{
		public int m_Cost;
		public string m_NameId;
		public string m_ShortDescriptionId;
	}

	// An athlete's model, made once and lent to the scenes that show it.
	public class PooledVisual
	{
		public GameObject m_Object;
		public Character.CharacterVisual m_Visual;
	}
	#endregion

	#region inspector
	public PlayableCharacter[] m_VisualPrefab;		// indexed by Character.CharacterVisual
	public PerkData[] m_PerkData;					// indexed by Perks
	#endregion

	#region members
	static PlayerManager m_Instance;

	Character[] m_Characters;
	PooledVisual[] m_Visuals;
	List<SportsCenterPlayer> m_AnimatedCharacters = new List<SportsCenterPlayer>();
	int[] m_PerksBought;

	ulong m_Coins;
	ulong m_TotalCoinsEarned;
	sbyte m_ConsecutivePlay;
	DateTime m_LastDayPlayed;
	int m_CoinsInPool;
	int m_CharactersInTraining;
	Character.CharacterVisual m_LastUsedVisual = Character.CharacterVisual.Invalid;
	#endregion

	#region properties
	public static PlayerManager Instance { get { return m_Instance; } }
	public ulong Coins { get { return m_Coins; } }
	public ulong TotalCoinsEarned { get { return m_TotalCoinsEarned; } }
	public sbyte ConsecutivePlay { get { return m_ConsecutivePlay; } }
	public DateTime LastDayPlayed { get { return m_LastDayPlayed; } }
	public int CharactersInTraining { get { return m_CharactersInTraining; } set { m_CharactersInTraining = value; } }
	public Character.CharacterVisual LastUsedVisual { get { return m_LastUsedVisual; } set { m_LastUsedVisual = value; } }
	#endregion

	#region unity
	void Awake()
	{
		m_Instance = this;
		m_PerksBought = new int[Enum.GetValues(typeof(Perks)).Length];
		m_Visuals = new PooledVisual[(int)Character.CharacterVisual.count];
		m_Characters = new Character[(int)Character.CharacterVisual.count];
		for (int i = 0; i < m_Characters.Length; i++)
		{
			PlayableCharacter data = m_VisualPrefab[i];
			m_Characters[i] = new Character();
			m_Characters[i].Setup((Character.CharacterVisual)i, data.m_Name, data.m_MinStrength, data.m_MinDexterity, data.m_MinSpeed, data.m_Cost,
				data.m_MinStrength, data.m_MinSpeed, data.m_MinDexterity);
		}
	}

	// Ends the trainings whose time is up.
	void Update()
	{
		foreach (Character character in m_Characters)
		{
			if (character.State == Character.CharacterState.Training && DateTime.Now >= character.TrainingEndTime)
			{
				character.StopTraining();
				ProfileManager.Instance.SaveAllFiles();
			}
		}
	}
	#endregion

	#region characters
	public Character[] GetCharacters()
	{
		return m_Characters;
	}

	public Character GetCharacter(Character.CharacterVisual i_Visual)
	{
		int index = (int)i_Visual;
		return (index >= 0 && index < m_Characters.Length) ? m_Characters[index] : null;
	}

	public PooledVisual GetVisual(Character.CharacterVisual i_Visual)
	{
		int index = (int)i_Visual;
		if (m_Visuals[index] == null)
		{
			m_Visuals[index] = new PooledVisual();
			m_Visuals[index].m_Visual = i_Visual;
		}
		if (m_Visuals[index].m_Object == null)
		{
			GameObject model = (GameObject)Instantiate(m_VisualPrefab[index].m_Prefab);
			model.name = i_Visual.ToString();
			DontDestroyOnLoad(model);
			m_Visuals[index].m_Object = model;
		}
		return m_Visuals[index];
	}

	// A visual is used when it is one of the player's own athletes.
	public bool IsVisualUsed(Character.CharacterVisual i_Visual)
	{
		Character character = GetCharacter(i_Visual);
		return character != null && !IsVisualOpponent(i_Visual) && character.IsPlayable();
	}

	public bool IsVisualAvailable(Character.CharacterVisual i_Visual)
	{
		int index = (int)i_Visual;
		return index >= 0 && index < m_VisualPrefab.Length && m_VisualPrefab[index].m_Prefab != null;
	}

	public bool IsVisualOpponent(Character.CharacterVisual i_Visual)
	{
		return i_Visual >= Character.CharacterVisual.OppBoy1 && i_Visual < Character.CharacterVisual.count;
	}

	public SportsCenterPlayer CreateAnimatedCharacter(Character i_Character, Transform i_Spot, bool i_KillLast)
	{
		if (i_KillLast)
		{
			RemoveAnimatedCharacter();
		}
		if (i_Character == null)
		{
			return null;
		}
		GameObject model = (GameObject)Instantiate(m_VisualPrefab[(int)i_Character.Visual].m_Prefab);
		if (i_Spot != null)
		{
			model.transform.parent = i_Spot;
			model.transform.localPosition = Vector3.zero;
		}
		SportsCenterPlayer player = model.AddComponent<SportsCenterPlayer>();
		m_AnimatedCharacters.Add(player);
		return player;
	}

	public void RemoveAnimatedCharacter()
	{
		if (m_AnimatedCharacters.Count > 0)
		{
			SportsCenterPlayer last = m_AnimatedCharacters[m_AnimatedCharacters.Count - 1];
			m_AnimatedCharacters.RemoveAt(m_AnimatedCharacters.Count - 1);
			if (last != null)
			{
				Destroy(last.gameObject);
			}
		}
	}

	public void RemoveAllAnimatedCharacter()
	{
		while (m_AnimatedCharacters.Count > 0)
		{
			RemoveAnimatedCharacter();
		}
	}

	public bool HasMatchBeenCompleted(GameplayManager.Game i_Game, int i_Division, int i_Match)
	{
		foreach (Character character in m_Characters)
		{
			if (character.HasMatchBeenCompleted(i_Game, i_Division, i_Match))
			{
				return true;
			}
		}
		return false;
	}

	public void NotifyRankup(RankUpPopup.RankUpNotifData i_Data)
	{
		RankUpPopup popup = (RankUpPopup)FindObjectOfType(typeof(RankUpPopup));
		if (popup != null)
		{
			popup.QueueData(i_Data);
		}
	}
	#endregion

	#region coins and perks
	public void AddCoins(int i_Coins)
	{
		// The coins given on the reward screen while today's reward is on offer collect it: today counts in the streak.
		if (ApplicationManager.Instance.CurrentScreen is DailyRewardsScreen && PlayToday())
		{
			m_ConsecutivePlay = (sbyte)Mathf.Min(m_ConsecutivePlay + 1, sbyte.MaxValue);
			m_LastDayPlayed = DateTime.Today;
		}
		m_Coins += (ulong)i_Coins;
		m_TotalCoinsEarned += (ulong)i_Coins;
		Messenger.Broadcast(BottomBar.PLAYER_COINS_UPDATED);
	}

	// False, and nothing taken, when the player has not that many coins.
	public bool RemoveCoins(int i_Coins)
	{
		if (i_Coins < 0 || m_Coins < (ulong)i_Coins)
		{
			return false;
		}
		m_Coins -= (ulong)i_Coins;
		Messenger.Broadcast(BottomBar.PLAYER_COINS_UPDATED);
		return true;
	}

	public int PerkBought(Perks i_Perk)
	{
		return m_PerksBought[(int)i_Perk];
	}

	public void AddPerkBought(Perks i_Perk)
	{
		m_PerksBought[(int)i_Perk]++;
	}

	// The count of each perk bought, indexed by Perks; the save reads and writes it in place.
	public int[] GetPerks()
	{
		return m_PerksBought;
	}
	#endregion

	#region profile
	public void SetPlayerInfo(sbyte i_ConsecutiveDays, DateTime i_LastDayPlayed, ulong i_Coins, ulong i_TotalCoins, int i_CoinsInPool)
	{
		m_ConsecutivePlay = i_ConsecutiveDays;
		m_LastDayPlayed = i_LastDayPlayed;
		m_Coins = i_Coins;
		m_TotalCoinsEarned = i_TotalCoins;
		m_CoinsInPool = i_CoinsInPool;
	}

	// True while today's reward is still to collect; the daily streak (the days collected in a row) goes on when
	// the last day collected is yesterday, else it starts again.
	public bool PlayToday()
	{
		DateTime today = DateTime.Today;
		if (m_LastDayPlayed.Date == today)
		{
			return false;
		}
		m_ConsecutivePlay = (m_LastDayPlayed.Date == today.AddDays(-1)) ? m_ConsecutivePlay : (sbyte)0;
		return true;
	}

	// Where the game goes after the splash screen (its ExecuteNextAction): the last athlete used is selected again,
	// then the daily reward when today's is still to collect, else the main menu.
	public IEnumerator ShowFirstScreen(string i_Argument)
	{
		yield return null;
		Character last = GetCharacter(m_LastUsedVisual);
		if (last != null && last.IsPlayable())
		{
			GameplayManager.Instance.P1Character = last;
		}
		ApplicationManager.Instance.LoadScreen(PlayToday() ? ApplicationConfig.SCREEN.DailyRewardsScreen : ApplicationConfig.SCREEN.MainMenuScreen);
	}
	#endregion

	#region totals
	public ulong GetTotalGames(GameplayManager.Game i_Game)
	{
		return Total(i_Stats => (i_Game == GameplayManager.Game.Tennis) ? i_Stats.m_TennisPlayed : i_Stats.m_JetSkiPlayed);
	}

	public ulong GetTotalWins(GameplayManager.Game i_Game)
	{
		return Total(i_Stats => (i_Game == GameplayManager.Game.Tennis) ? i_Stats.m_TennisWin : i_Stats.m_JetSkiWin);
	}

	public ulong GetTotalTennisPoints()
	{
		return Total(i_Stats => i_Stats.m_TennisPoints);
	}

	// A statistic added up over every athlete.
	ulong Total(Func<Character.Stats, ulong> i_Stat)
	{
		ulong total = 0;
		foreach (Character character in m_Characters)
		{
			total += i_Stat(character.Statistics);
		}
		return total;
	}

	// The percentage of the games played that were won.
	public float GetWinPerc(GameplayManager.Game i_Game)
	{
		ulong games = GetTotalGames(i_Game);
		return games == 0 ? 0f : 100f * GetTotalWins(i_Game) / games;
	}

	// The best time over a division's races among the athletes that raced all of them; 0 when none has.
	public float GetTotalMatchTimeInSec(int i_Division)
	{
		float best = 0f;
		foreach (Character character in m_Characters)
		{
			float time = character.Statistics.m_JetSkiDivTime[i_Division].GetTotalMatchTimeInSec();
			if (time > 0f && (best == 0f || time < best))
			{
				best = time;
			}
		}
		return best;
	}
	#endregion
}
