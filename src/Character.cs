/*
 * Models one athlete: three single-player skill values kept within caps taken from a per-visual
 * prefab entry, a separate set of multiplayer values, a rank class derived from the skill total, a
 * timed training session, per-match bitmasks for Tennis and JetSki progression, trophy flags and a
 * nested Stats record of results. A character is built through Setup, or restored from a save with
 * UpdateCharacter and ReloadTraining. Both paths derive the class quietly through SetupRankClass.
 * Later skill changes go through the Increment methods, whose UpdateRankClass call sends rank-up
 * messages, achievements, a popup request and a FlurryManager event. Stats.UdateJetSki and
 * SetMatchWon read the current division and match from DivisionManager.Instance, so they must run
 * while that match is the current level.
 */
#define DEBUG

using System.Collections.Generic;
using UnityEngine;

public class Character
{

	#region ENUM

	/// <summary>
	/// Entries before count are the concrete looks, so count (18) is how many there are; Aleatoire
	/// is resolved to one of them on first read of Visual, and Invalid sits past both.
	/// </summary>
	public enum CharacterVisual
	{
		Boy = 0,
		Boy2,
		Boy3,
		Boy4,
		
		Girl,
		Girl2,
		Girl3,
		Girl4,

		OppBoy1,
		OppBoy2,
		OppBoy3,
		OppBoy4,
		OppBoy5,
		OppGirl1,
		OppGirl2,
		OppGirl3,
		OppGirl4,
		OppGirl5,
		count,
		Aleatoire,
		Invalid
	};

	public enum CharacterState
	{
		Inactive = 0,
		Idle,
		Selected,
		Training
	};

	public enum CharacterSkills
	{
		Strength = 0,
		Dexterity,
		Speed,
		None
	};

	/// <summary>
	/// Values rise with the skill total; unranked is the field default until SetupRankClass finds a
	/// positive total, and it is also what allstar + 1 evaluates to.
	/// </summary>
	public enum CharacterRank
	{
		hobbyist = 0,
		amateur,
		semipro,
		pro,
		allstar,
		unranked,
	}

    /// <summary>
    /// Single-bit values ORed into m_Trophies, so each game owns one bit of that ulong.
    /// </summary>
    public enum TrophiesFlags
    {
        Tennis = 0x000000001,
        Jetski = 0x000000002,

    }

	#endregion

	/// <summary>
	/// MAX_VALUE caps one skill. The other constants are inclusive upper bounds of the three-skill
	/// total for each class: 7, 14, 21, 27 and 36 (3 x 12). For example, a total of 15 falls in
	/// semipro.
	/// </summary>
	public const int MAX_VALUE = 12;
	public const int MAX_HOBBYIST_VALUE = 7;
	public const int MAX_AMATEUR_VALUE = MAX_HOBBYIST_VALUE + 7;
	public const int MAX_SEMIPRO_VALUE = MAX_AMATEUR_VALUE + 7;
	public const int MAX_PRO_VALUE = MAX_SEMIPRO_VALUE + 6;
	public const int MAX_ALLSTAR_VALUE = MAX_VALUE * 3;

	#region Character Stats
	/// <summary>
	/// Per-character results. Reset must run before the JetSki methods, because it is the only code
	/// here that allocates m_JetSkiDivTime.
	/// </summary>
	public class Stats
	{
		/// <summary>
		/// One entry per division. A match time of 0 means the match has no recorded time yet, and
		/// m_MatchWin stays true once set.
		/// </summary>
		public class JetskiDivisionStats
		{
			public float[] m_MatchTime = new float[DivisionManager.NB_MATCH];
			public bool[] m_MatchWin = new bool[DivisionManager.NB_MATCH];

			/// <summary>
			/// Return true if the player played al match of the division currently in progress
			/// </summary>
			public bool IsAllDivisionMatchPlayed()
			{
				// Any time of 0 or less counts as unplayed, so one missing match makes the whole
				// division incomplete.
				for (int Idx = 0; Idx < m_MatchTime.Length; Idx++)
				{
					if (m_MatchTime[Idx] <= 0f)
						return false;
				}

				return true;
			}

			/// <summary>
			/// Return total time in sec needed to finish the division, otherwise -1
			/// </summary>
			/// <returns>The match time in sec.</returns>
			public float GetTotalMatchTimeInSec()
			{
				float Time = 0f;
				for (int Idx = 0; Idx < m_MatchTime.Length; Idx++)
				{
					Time += m_MatchTime[Idx];
				}
				// The sum is built first but only returned when every match has a time; for
				// example times 30, 0 and 25 give -1, not 55.
				return IsAllDivisionMatchPlayed() ? Time : -1f;
			}
		}

		public float					m_TennisWinRatio;
		public float					m_JetSkiWinRatio;
		public uint						m_TennisDailyWin;
		public uint						m_JetSkiDailyWin;
		public ulong					m_TennisWin;
		public ulong					m_JetSkiWin;
		public ulong					m_TennisPlayed;
		public ulong					m_JetSkiPlayed;
		public ulong					m_TennisPoints;
		public ulong					m_TennisPointsAgainst;
		public ulong					m_TennisAce;
		public JetskiDivisionStats[]	m_JetSkiDivTime;
		
		public Stats()
		{}

		public void Reset()
		{
			m_TennisWinRatio = 0f;
			m_JetSkiWinRatio = 0f;
			m_TennisDailyWin = 0;
			m_JetSkiDailyWin = 0;
			m_TennisWin = 0;
			m_JetSkiWin = 0;
			m_TennisPlayed = 0;
			m_JetSkiPlayed = 0;
			m_TennisPoints = 0;
			m_TennisPointsAgainst = 0;
			m_TennisAce = 0;
			// NB_DIVISION entries, each given its own JetskiDivisionStats below so that indexing
			// by division never meets null.
			m_JetSkiDivTime = new JetskiDivisionStats[DivisionManager.NB_DIVISION]; // 6 divisions + allstar

			for(int i = 0; i < m_JetSkiDivTime.Length; i++)
			{
				m_JetSkiDivTime[i] = new JetskiDivisionStats();
			}
		}

		/// <summary>
		/// Only the daily win counters are cleared; totals, ratios and division times are kept.
		/// </summary>
		public void ResetDailyStats()
		{
			m_JetSkiDailyWin = 0;
			m_TennisDailyWin = 0;
		}

		/// <summary>
		/// Points, points against and aces accumulate across matches. The ratio is recomputed from
		/// the totals after the played count is bumped, so the divisor is at least 1.
		/// </summary>
		public void UpdateTennis(bool i_Won, ulong i_QtyPoint, ulong i_PointsAgainst = 0, ulong i_Aces = 0)
		{
			++m_TennisPlayed;

			m_TennisPoints += i_QtyPoint;
			m_TennisPointsAgainst += i_PointsAgainst;
			m_TennisAce += i_Aces;

			if(i_Won)
			{
				++m_TennisWin;
				++m_TennisDailyWin;
			}

			// Example: after 3 wins in 4 matches the ratio is 3 / 4 = 0.75.
			m_TennisWinRatio = (float)m_TennisWin / (float)m_TennisPlayed;
		}

		/// <summary>
		/// The division and match slots come from DivisionManager.Instance rather than parameters,
		/// so this must be called before the manager advances to another match.
		/// </summary>
		public void UdateJetSki(bool i_Won, float i_Time)
		{
            int divIndex = DivisionManager.Instance.DivisionIndex;
            int matchIndex = DivisionManager.Instance.MatchIndex;

			++m_JetSkiPlayed;

			if(i_Won)
			{
				++m_JetSkiWin;
				++m_JetSkiDailyWin;
				// Set only on a win and never cleared, so a later loss of the same match keeps the
				// division's win record.
				m_JetSkiDivTime[divIndex].m_MatchWin[matchIndex] = true;
			}

			m_JetSkiWinRatio = (float)m_JetSkiWin / (float)m_JetSkiPlayed;

			// Save best time of match completed
			if(m_JetSkiDivTime[divIndex].m_MatchTime[matchIndex] == 0f || i_Time < m_JetSkiDivTime[divIndex].m_MatchTime[matchIndex])
			{
				m_JetSkiDivTime[divIndex].m_MatchTime[matchIndex] = i_Time;

			}

            CheckForJetskiAcheivement(i_Time);

        }

        /// <summary>
        /// Works out which JetSki achievements apply after a result. It does this only when every
        /// match of the current division is flagged won. The practice notification at the end is
        /// sent on every call.
        /// </summary>
        private void CheckForJetskiAcheivement(float time)
        {
            int divIndex = DivisionManager.Instance.DivisionIndex;
            bool result = true;
            foreach (var match in m_JetSkiDivTime[divIndex].m_MatchWin)
            {
                if (match == false)
                {
                    result = false;
                    break;
                }
            }

            if(result)
            {
                // The tournament division sends JETSKI_MASTER, then counts how many of the
                // player's characters have won every tournament match. That count goes out as
                // JETSKI_ALLAROUND by reusing the same struct through Setup.
                if(divIndex == DivisionManager.INDEX_TOURNEMENT)
                {
                    QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.JETSKI_MASTER, 1, 0);
                    AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.JETSKI, qt);

                    int qty = 0;
                    foreach(Character i_Char in PlayerManager.Instance.GetCharacters())
                    {
                        result = true;
                        foreach (var match in i_Char.Statistics.m_JetSkiDivTime[divIndex].m_MatchWin)
                        {
                            if (match == false)
                            {
                                result = false;
                                break;
                            }
                        }

                        if(result)
                        {
                            qty++;
                        }
                    }

                    qt.Setup(AchievementConfig.ITEM.JETSKI_ALLAROUND, qty, 0);
                    AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.JETSKI, qt);
                }
                else if(divIndex < DivisionManager.NB_STANDARD_DIVISION)
                {
                    // Standard divisions report a one-based number, so division index 0 sends 1.
                    QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.JETSKI_DIVISION, divIndex + 1, 0);
                    AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.JETSKI, qt);
                }
            }

            // Sends the lifetime win total cast to int on every call, even after a loss.
            QuantityBasedStruct q = new QuantityBasedStruct(AchievementConfig.ITEM.JETSKI_PRACTICE, (int)m_JetSkiWin, 0);
            AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.JETSKI, q);
        }

		/// <summary>
		/// Unlike GetTotalMatchTimeInSec, this sums whatever is stored without checking completion,
		/// so unplayed matches simply add 0.
		/// </summary>
		public float GetJetSkiDivisionTime(int i_Division)
		{
			float Time = 0f;
			for (int Idx = 0; Idx < m_JetSkiDivTime[i_Division].m_MatchTime.Length; Idx++)
			{
				Time += m_JetSkiDivTime[i_Division].m_MatchTime[Idx];
			}

			return Time;
		}
	};
	#endregion

    #region Public messages
    /// <summary>
    /// Message keys for Messenger.Broadcast. TRAINING_STARTED and TRAINING_ENDED carry no argument;
    /// RANK_UP carries the new CharacterRank.
    /// </summary>
    public static string TRAINING_STARTED = "TRAINING_STARTED";
    public static string TRAINING_ENDED = "TRAINING_ENDED";
    public static string RANK_UP = "RANK_UP";
    #endregion
    #region Public variables and properties

    public bool Locked
    {
        get { return m_Locked; }
        set { m_Locked = value; }
    }

    public bool Bought
    {
        get { return m_Bought; }
        set { m_Bought = value; }
    }

    /// <summary>
    /// Both get and set pass through, but the setter routes through SetState so state changes share
    /// one path.
    /// </summary>
    public CharacterState State
    {
        get { return m_State; }
        set { SetState(value); }
    }

    public TrainingSession Training
    {
        get { return m_Training; }
        set { m_Training = value; }
    }
    
    public System.DateTime TrainingEndTime
    {
        get { return m_TrainingEndTime; }
        set { m_TrainingEndTime = value; }
    }
    
    public bool WasNamed
    {
        get { return m_WasNamed; }
        set { m_WasNamed = value; }
    }

    public string Name
    {
        get { return m_Name; }
        set { m_Name = value; }
    }

    public string GetCurrentRankClassText()
    {
        return GetRankClassText(m_RankClass);
    }

    /// <summary>
    /// m_RankClass + 1 is passed without bounds checks. From allstar it yields unranked, and from
    /// unranked it yields an unnamed value, so both give an empty string.
    /// </summary>
    public string GetNextRankClassText()
    {
        return GetRankClassText(m_RankClass + 1);
    }

    public Stats Statistics
    {
        get { return m_Stats; }
        set { m_Stats = value; }
    }

    // This method is used to get the value needed to reach the next class
    public int GetNextClassTrainingNeeded()
    {
        if (m_RankClass == CharacterRank.allstar ||
           m_RankClass == GetMaxRankClass())
            return 0;

        int trainingValue = GetRankMaxValue(m_RankClass) - GetNewRank() + 1;

        // Only logs; the value below 1 is still returned.
        if (trainingValue < 1)
            Debug.LogError("TrainingNeeded is under 1! Investigate");

        return trainingValue;
    }

    /// <summary>
    /// unranked and any value without a case return an empty string instead of a localized text.
    /// </summary>
    public static string GetRankClassText(CharacterRank i_Rank)
    {
        switch (i_Rank)
        {
            case CharacterRank.amateur:
                return LocalizationManager.Instance.GetString("id_AthleteClass_Amateur");
            case CharacterRank.hobbyist:
                return LocalizationManager.Instance.GetString("id_AthleteClass_Hobbyist");
            case CharacterRank.semipro:
                return LocalizationManager.Instance.GetString("id_AthleteClass_Semipro");
            case CharacterRank.pro:
                return LocalizationManager.Instance.GetString("id_AthleteClass_Pro");
            case CharacterRank.allstar:
                return LocalizationManager.Instance.GetString("id_AthleteClass_AllStar");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Keys follow the class reached: amateur is id_Rank_1 and allstar is id_Rank_4. A hobbyist
    /// gets id_Rank_1, while allstar and unranked fall to the empty default.
    /// </summary>
    public string GetNextRankClass()
    {
        switch (m_RankClass + 1)
        {
            case CharacterRank.amateur:
                return LocalizationManager.Instance.GetString("id_Rank_1");
            case CharacterRank.semipro:
                return LocalizationManager.Instance.GetString("id_Rank_2");
            case CharacterRank.pro:
                return LocalizationManager.Instance.GetString("id_Rank_3");
            case CharacterRank.allstar:
                return LocalizationManager.Instance.GetString("id_Rank_4");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Applies the class thresholds to the sum of the single-player caps. Example: caps 10, 9 and 8
    /// give 27, so pro is the best class this character can reach.
    /// </summary>
    public CharacterRank GetMaxRankClass()
    {
        int nummMaxTotal = m_DexterityMax + m_SpeedMax + m_StrengthMax;
        if (nummMaxTotal <= MAX_HOBBYIST_VALUE)
            return CharacterRank.hobbyist;
        else if (nummMaxTotal <= MAX_AMATEUR_VALUE)
            return CharacterRank.amateur;
        else if (nummMaxTotal <= MAX_SEMIPRO_VALUE)
            return CharacterRank.semipro;
        else if (nummMaxTotal <= MAX_PRO_VALUE)
            return CharacterRank.pro;
        else
            return CharacterRank.allstar;
    }

    /// <summary>
    /// Computed on each read from the multiplayer values with the same thresholds, and not cached
    /// like m_RankClass. Example: 5 + 5 + 5 = 15 gives semipro.
    /// </summary>
    public CharacterRank MultiRankClass
    {
        get
        {
            int total = m_MultiDexterity + m_MultiSpeed + m_MultiStrength;

            if (total <= MAX_HOBBYIST_VALUE)
                return CharacterRank.hobbyist;
            else if (total <= MAX_AMATEUR_VALUE)
                return CharacterRank.amateur;
            else if (total <= MAX_SEMIPRO_VALUE)
                return CharacterRank.semipro;
            else if (total <= MAX_PRO_VALUE)
                return CharacterRank.pro;
            else
                return CharacterRank.allstar;
        } 
    }

    public CharacterRank RankClass
    {
        get
        {
            return m_RankClass;
        }
    }

    public int Rank
    {
        get
        {
            return m_Rank;
        }
    }

    public int Cost
    {
        get
        {
            return m_Cost;
        }
    }

    public int SpeedMin
    {
        get { return m_SpeedMin; }
    }

    /// <summary>
    /// Outside single-player mode the cap reported is MAX_VALUE, not the prefab cap; the Increment
    /// methods clamp with the field, not with this property.
    /// </summary>
    public int SpeedMax
    {
        get
        {
            if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
            {
                return m_SpeedMax;
            }
            else
            {
                return MAX_VALUE;
            }
        }
    }

    public float SpeedMaxNorm
    {
        // Reads the single-player cap field in every mode, so in multiplayer it can differ from
        // SpeedMax / MAX_VALUE.
        get { return m_SpeedMax/(float)MAX_VALUE; }
    }

    public int StrengthMin
    {
        get { return m_StrengthMin; }
    }

    public int StrengthMax
    {
        get
        {
            if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
            {
                return m_StrengthMax;
            }
            else
            {
                return MAX_VALUE;
            }
        }
    }

    public float StrengthMaxNorm
    {
        get { return m_StrengthMax / (float)MAX_VALUE; }
    }

    public int DexterityMin
    {
        get { return m_DexterityMin; }
    }

    public int DexterityMax
    {
        get 
		{
            if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
            {
                return m_DexterityMax;
            }
            else
            {
                return MAX_VALUE;
            }
		}
    }

    public float DexterityMaxNorm
    {
        get { return m_DexterityMax / (float)MAX_VALUE; }
    }

    /// <summary>
    /// Normalised to 0..1 by MAX_VALUE, using the multiplayer value outside single-player mode; for
    /// example 6 gives 0.5.
    /// </summary>
    public float Strength
    {
        get 
        {
			if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
			{
                return m_Strength / (float)MAX_VALUE;
			}
			else
			{
                return m_MultiStrength / (float)MAX_VALUE;
			}
        }
    }

    public float Dexterity
    {
        get 
        {
			if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
			{
                return m_Dexterity / (float)MAX_VALUE;
			}
			else
			{
                return m_MultiDexterity / (float)MAX_VALUE;
			}
        }
    }

    public float Speed
    {
        get 
        {
			if( GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer )
			{
                return m_Speed / (float)MAX_VALUE;
			}
			else
			{
                return m_MultiSpeed / (float)MAX_VALUE;
			}
        }
    }

    public int SpeedDots
    {
        get
        {
            // Scales the normalised value back to whole points; rounding absorbs float error, so
            // 0.5 becomes 6 again.
            return Mathf.RoundToInt(Speed * MAX_VALUE);
        }
    }

    public int DexterityDots
    {
        get
        {
            return Mathf.RoundToInt(Dexterity * MAX_VALUE);
        }
    }

    public int StrengthDots
    {
        get
        {
            return Mathf.RoundToInt(Strength * MAX_VALUE);
        }
    }

    public CharacterVisual Visual
    {
        get
        {
            // The random pick is written back into m_Visual, so every later read returns the same
            // look. Random.Range with ints excludes its upper bound, so only values below count
            // are chosen.
            if (m_Visual == CharacterVisual.Aleatoire)
            {
                // Randomizing the character
                m_Visual = (CharacterVisual)Random.Range(0, (int)CharacterVisual.count);
            }
            return m_Visual;
        }
    }

    #endregion

    #region Construction and Reloading

    /// <summary>
    /// Stats is created and reset here because only Reset allocates the JetSki division array.
    /// </summary>
    public Character()
    {
        m_Stats = new Stats();
        m_Stats.Reset();
        State = CharacterState.Inactive;
    }

    public Character(CharacterVisual i_Visual, string i_Name, int i_Strength, int i_Dexterity, int i_Speed, int i_Cost, int i_MultiStrength, int i_MultiSpeed, int i_MultiDexterity)
    {
        // Setup runs before Stats exists, which works because Setup never touches m_Stats.
        Setup(i_Visual, i_Name, i_Strength, i_Dexterity, i_Speed, i_Cost, i_MultiStrength, i_MultiSpeed, i_MultiDexterity);

        m_Stats = new Stats();
        m_Stats.Reset();
    }

    // This method is used as a constructor of an Idle character
    public void Setup(CharacterVisual i_Visual, string i_Name, int i_Strength, int i_Dexterity, int i_Speed, int i_Cost, int i_MultiStrength, int i_MultiSpeed, int i_MultiDexterity)
    {
        m_Visual    = i_Visual;
        
        m_Strength  = i_Strength;
        m_Dexterity = i_Dexterity;
        m_Speed     = i_Speed;

        m_Name      = i_Name;
        
        m_Cost      = i_Cost;

        m_MultiStrength = i_MultiStrength;
        m_MultiSpeed    = i_MultiSpeed;
        m_MultiDexterity    = i_MultiDexterity;
        
        PlayerManager.PlayableCharacter selectedCharacter = PlayerManager.Instance.m_VisualPrefab[(int)i_Visual];

        m_StrengthMin = selectedCharacter.m_MinStrength;
        m_StrengthMax = selectedCharacter.m_MaxStrength;

        m_DexterityMin = selectedCharacter.m_MinDexterity;
        m_DexterityMax = selectedCharacter.m_MaxDexterity;

        m_SpeedMin = selectedCharacter.m_MinSpeed;
        m_SpeedMax = selectedCharacter.m_MaxSpeed;

        SetupRankClass();

        // Locked and Bought are only set on the first Setup. Later calls keep values restored from
        // a save. A character with cost 0 or less starts bought.
        if (!m_IsFirstSetupDone)
        {
            m_IsFirstSetupDone = true;

            m_Locked = false;
            m_Bought = (m_Cost > 0) ? false : true;
        }

        State = CharacterState.Idle;
        
        // An existing session keeps its object but its type is set to None, so StopTraining would
        // apply no boost.
        if (m_Training != null)
        {
            m_Training.m_Type = CharacterSkills.None;
        }
    }

    // This method is used to reload character from the save file
    public void UpdateCharacter(int i_Strenght, int i_Dex, int i_Speed, ulong i_ProgressT, ulong i_ProgressJ, ulong i_Trophies, ulong i_FirstWinT, ulong i_FirstWinJ, ulong i_FirstPlayT, ulong i_FirstPlayJ
        , ulong i_FirstRestartT, ulong i_FirstRestartJ, ulong i_FirstCompletedT, ulong i_FirstCompletedJ, bool i_Locked, bool i_Bought, string i_Name, bool i_WasNamed)
    {
        m_Strength = i_Strenght;
        m_Dexterity = i_Dex;
        m_Speed = i_Speed;

        m_ProgressionTennis = i_ProgressT;
        m_ProgressionJetSki = i_ProgressJ;
        m_Trophies = i_Trophies;
        m_FirstWinTennis = i_FirstWinT;
        m_FirstWinJetSki = i_FirstWinJ;
        m_FirstPlayTennis = i_FirstPlayT;
        m_FirstPlayJetSki = i_FirstPlayJ;
        m_FirstRestartTennis = i_FirstRestartT;
        m_FirstRestartJetSki = i_FirstRestartJ;
        m_FirstCompletedTennis = i_FirstCompletedT;
        m_FirstCompletedJetSki = i_FirstCompletedJ;
        m_Locked = i_Locked;
        m_Bought = i_Bought;
        m_Name = i_Name;
        m_WasNamed = i_WasNamed;

        SetupRankClass();
    }

    // This method tell is an athlete is selectable to play games
    public bool IsPlayable()
    {
        // Both conditions are needed: an unlocked character that was never bought is not playable.
        return !Locked && Bought;
    }

    #endregion

    #region Character setter

    // Strength setter
    public int IncrementStrengh( int i_Qty )
    {
        // The sum is clamped to the single-player cap fields before the class check. Example:
        // strength 11 with max 12 plus 3 ends at 12. The returned value is the clamped one, not
        // the requested one.
        m_Strength += i_Qty;
        m_Strength = Mathf.Clamp(m_Strength, m_StrengthMin, m_StrengthMax);
        UpdateRankClass();
        return m_Strength;
    }

    // Dexterity setter
    public int IncrementDexterity( int i_Qty )
    {
        m_Dexterity += i_Qty;
        m_Dexterity = Mathf.Clamp(m_Dexterity, m_DexterityMin, m_DexterityMax);
        UpdateRankClass();
        return m_Dexterity;
    }

    // Speed setter
    public int IncrementSpeed( int i_Qty )
    {
        m_Speed += i_Qty;
        m_Speed = Mathf.Clamp(m_Speed, m_SpeedMin, m_SpeedMax);
        UpdateRankClass();
        return m_Speed;
    }

    #endregion
    #region Character getter

    public int GetStrenghtValue()
    {
        return m_Strength;
    }

    public int GetDexterityValue()
    {
        return m_Dexterity;
    }

    public int GetSpeedvalue()
    {
        return m_Speed;
    }

    public ulong GetProgressionTennis()
    {
        return m_ProgressionTennis;
    }

    public ulong GetProgressionJetSki()
    {
        return m_ProgressionJetSki;
    }

    public ulong GetTrophies()
    {
        return m_Trophies;
    }

    public ulong GetFirstPlayTennis()
    {
        return m_FirstPlayTennis;
    }

    public ulong GetFirstPlayJetski()
    {
        return m_FirstPlayJetSki;
    }

    public ulong GetFirstRestartTennis()
    {
        return m_FirstRestartTennis;
    }

    public ulong GetFirstRestartJetski()
    {
        return m_FirstRestartJetSki;
    }

    public ulong GetFirstCompletedTennis()
    {
        return m_FirstCompletedTennis;
    }

    public ulong GetFirstCompletedJetski()
    {
        return m_FirstCompletedJetSki;
    }

    public ulong GetFirstWinTennis()
    {
        return m_FirstWinTennis;
    }

    public ulong GetFirstWinJetSki()
    {
        return m_FirstWinJetSki;
    }

    public bool GetLocked()
    {
        return m_Locked;
    }

    public bool GetBought()
    {
        return m_Bought;
    }

    public string GetName()
    {
        return m_Name;
    }

    #endregion

    #region Help Functions

    // Getting the portraits in ressources
    public static string GetPortraitPath(CharacterVisual i_Visual)
    {
        // The portrait numbers do not follow enum order. count, Aleatoire and Invalid fall to
        // Portrait_00.
        switch (i_Visual)
        {
            case CharacterVisual.Boy:
                return "Character/Portraits/Portrait_01";
            case CharacterVisual.Boy2:
                return "Character/Portraits/Portrait_04";
            case CharacterVisual.Boy3:
                return "Character/Portraits/Portrait_02";
            case CharacterVisual.Boy4:
                return "Character/Portraits/Portrait_03";
            case CharacterVisual.Girl:
                return "Character/Portraits/Portrait_08";
            case CharacterVisual.Girl2:
                return "Character/Portraits/Portrait_07";
            case CharacterVisual.Girl3:
                return "Character/Portraits/Portrait_06";
            case CharacterVisual.Girl4:
                return "Character/Portraits/Portrait_05";
            case CharacterVisual.OppBoy1:
                return "Character/Portraits/opponent_01";
            case CharacterVisual.OppBoy2:
                return "Character/Portraits/opponent_02";
            case CharacterVisual.OppBoy3:
                return "Character/Portraits/opponent_03";
            case CharacterVisual.OppBoy4:
                return "Character/Portraits/opponent_04";
            case CharacterVisual.OppBoy5:
                return "Character/Portraits/opponent_05";
            case CharacterVisual.OppGirl1:
                return "Character/Portraits/opponent_06";
            case CharacterVisual.OppGirl2:
                return "Character/Portraits/opponent_07";
            case CharacterVisual.OppGirl3:
                return "Character/Portraits/opponent_08";
            case CharacterVisual.OppGirl4:
                return "Character/Portraits/opponent_09";
            case CharacterVisual.OppGirl5:
                return "Character/Portraits/opponent_10";
            default:
                return "Character/Portraits/Portrait_00";
        }
    }

    public void SetTrophiesFlag(TrophiesFlags i_Flag)
    {
        m_Trophies |= (ulong)i_Flag;
    }

    public void ClearTrophiesFlag(TrophiesFlags i_Flag)
    {
        // XOR only runs when at least one of the flag's bits is set. For a single-bit flag it
        // clears that bit and leaves an unset bit unset.
        if ((m_Trophies & (ulong)i_Flag) != 0)
        {
            m_Trophies ^= (ulong)i_Flag;
        }
    }

    public bool TestTrophiesFlag(TrophiesFlags i_Flag)
    {
        // Compares against the whole flag, so it is true only when every bit of it is set.
        return (m_Trophies & (ulong)i_Flag) == (ulong)i_Flag;
    }

    // This method is used to launch training
    public void StartTraining(TrainingSession i_Training)
    {
        // Here we create the time that sets the end of the training
        i_Training.m_Duration = new System.TimeSpan(i_Training.m_Hours, i_Training.m_Minutes, i_Training.m_Seconds);
        // The end time uses local System.DateTime.Now. A saved end time is later compared by code
        // outside this class.
        m_TrainingEndTime = System.DateTime.Now.Add(i_Training.m_Duration);

        m_Training = new TrainingSession(i_Training.m_Type, i_Training.m_Boost, i_Training.m_Cost, i_Training.m_Hours, i_Training.m_Minutes, i_Training.m_Seconds, i_Training.m_SkipCost);

        // The state is set before the broadcast so listeners see the character as Training.
        State = CharacterState.Training;

        Messenger.Broadcast(TRAINING_STARTED);
    }

    // This method is used in the spend game for the time management of the training
    public void StopTraining()
    {
        // This sets the end of the training
        m_TrainingEndTime = System.DateTime.Now;

        // The boost goes through the Increment methods, so clamping and any rank-up messages run
        // before TRAINING_ENDED. A None type applies nothing.
        if (m_Training.m_Type == CharacterSkills.Dexterity)
        {
            IncrementDexterity(m_Training.m_Boost);
        }
        else if (m_Training.m_Type == CharacterSkills.Speed)
        {
            IncrementSpeed(m_Training.m_Boost);
        }
        else if (m_Training.m_Type == CharacterSkills.Strength)
        {
            IncrementStrengh(m_Training.m_Boost);
        }

        Messenger.Broadcast(TRAINING_ENDED);

        // Idle is set after the broadcast, so TRAINING_ENDED listeners still read State as
        // Training.
        State = CharacterState.Idle;
    }

    // This method is used to reaload character 's status from save file
    public void ReloadTraining(int i_Type, int i_Boost, System.DateTime i_Time, int i_SkipCost)
    {
        if (m_Training == null)
        {
            m_Training = new TrainingSession();
        }

        m_Training.m_Type = (CharacterSkills)i_Type;
        m_Training.m_Boost = i_Boost;
        m_TrainingEndTime = i_Time;
        m_Training.m_SkipCost = i_SkipCost;

        m_State = CharacterState.Training;
    }

    #endregion

    #region Private helper functions

    /// <summary>
    /// Progression is reset to 1 rather than 0 so that bit 0, the first match, stays unlocked.
    /// m_Stats must already exist, because Reset is called on it.
    /// </summary>
    private void ResetCharacter()
    {
        m_Strength = m_StrengthMin;
        m_Dexterity = m_DexterityMin;
        m_Speed = m_SpeedMin;
        m_ProgressionTennis = 1;
        m_ProgressionJetSki = 1;
        m_Trophies = 0;
        m_FirstWinTennis = (ulong)0;
        m_FirstWinJetSki = (ulong)0;
        m_FirstPlayTennis = (ulong)0;
        m_FirstPlayJetSki = (ulong)0;
        m_FirstRestartTennis = (ulong)0;
        m_FirstRestartJetSki = (ulong)0;
        m_FirstCompletedTennis = (ulong)0;
        m_FirstCompletedJetSki = (ulong)0;
        m_Training = null;
        m_Stats.Reset();
    }

    // This method is used to change the state of the character
    private void SetState(CharacterState i_State)
    {
        m_State = i_State;
    }

    // This method is called at the creation and tell the class of the character for the playmaker
    private void SetupRankClass()
    {
        m_Rank = GetNewRank();
        if (m_Rank > 0 && m_Rank <= MAX_HOBBYIST_VALUE)
        {
            m_RankClass = CharacterRank.hobbyist;
        }
        else if (m_Rank > MAX_HOBBYIST_VALUE && m_Rank <= MAX_AMATEUR_VALUE)
        {
            m_RankClass = CharacterRank.amateur;
        }
        else if (m_Rank > MAX_AMATEUR_VALUE && m_Rank <= MAX_SEMIPRO_VALUE)
        {
            m_RankClass = CharacterRank.semipro;
        }
        else if (m_Rank > MAX_SEMIPRO_VALUE && m_Rank <= MAX_PRO_VALUE)
        {
            m_RankClass = CharacterRank.pro;
        }
        else if (m_Rank > MAX_PRO_VALUE)
        {
            m_RankClass = CharacterRank.allstar;
        }
    }

    /// <summary>
    /// Each branch needs the new total inside a band and the previous total at or below that band's
    /// lower bound. Only upward crossings match, and a drop leaves the class unchanged. m_Rank is
    /// stored at the end so prevRank is always the value from the last call.
    /// </summary>
    private void UpdateRankClass()
    {
        int prevRank = m_Rank;
        int newRank = GetNewRank();

        CharacterRank previousRankClass = m_RankClass;
        bool bGrade = false;

        // Entering hobbyist sets the popup flag but, unlike the higher bands, broadcasts no
        // RANK_UP.
        if (newRank > 0 && newRank <= MAX_HOBBYIST_VALUE && prevRank <= 0)
        {
            bGrade = true;
            m_RankClass = CharacterRank.hobbyist;
        }
        else if (newRank > MAX_HOBBYIST_VALUE && newRank <= MAX_AMATEUR_VALUE && prevRank <= MAX_HOBBYIST_VALUE)
        {
            // The achievement fires only when the stored class is the one directly below. A jump
            // over two bands, say total 7 to 15, sets semipro but sends no SEMIPRO achievement,
            // because the class was hobbyist.
            if(m_RankClass == CharacterRank.hobbyist)
            {
                QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.AMATEUR, 1, 0);

                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, qt);
            }

            bGrade = true;
            m_RankClass = CharacterRank.amateur;

            Messenger.Broadcast<CharacterRank>(RANK_UP, m_RankClass);
        }
        else if (newRank > MAX_AMATEUR_VALUE && newRank <= MAX_SEMIPRO_VALUE && prevRank <= MAX_AMATEUR_VALUE)
        {
            if(m_RankClass == CharacterRank.amateur)
            {
                QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.SEMIPRO, 1, 0);

                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, qt);
            }

            bGrade = true;
            m_RankClass = CharacterRank.semipro;

            Messenger.Broadcast<CharacterRank>(RANK_UP, m_RankClass);
        }
        else if (newRank > MAX_SEMIPRO_VALUE && newRank <= MAX_PRO_VALUE && prevRank <= MAX_SEMIPRO_VALUE)
        {
            if(m_RankClass == CharacterRank.semipro)
            {
                QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.PRO, 1, 0);

                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, qt);
            }

            bGrade = true;
            m_RankClass = CharacterRank.pro;

            Messenger.Broadcast<CharacterRank>(RANK_UP, m_RankClass);
        }
        else if (newRank > MAX_PRO_VALUE && prevRank <= MAX_PRO_VALUE)
        {
            if(m_RankClass == CharacterRank.pro)
            {
                QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.ALLSTAR, 1, 0);

                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, qt);
            }
            bGrade = true;
            m_RankClass = CharacterRank.allstar;

            Messenger.Broadcast<CharacterRank>(RANK_UP, m_RankClass);
        }

        if (bGrade)
        {
            // Built after m_RankClass changed, so the popup gets both the old and the new class.
            RankUpPopup.RankUpNotifData notifData = new RankUpPopup.RankUpNotifData(
                i_Name: m_Name,
                i_Visual: m_Visual,
                i_From: previousRankClass,
                i_To: m_RankClass);

            PlayerManager.Instance.NotifyRankup(notifData);

            var data = new Dictionary<string, string>();
            data.Add("1", m_RankClass.ToString());
            FlurryManager.Instance.SendEventWithPAram("Rank Up", data);
        }

        // Sent on every call where the total equals the sum of the caps, not only on the first
        // time the caps are reached.
        if(GetNewRank() == GetMaxRank())
        {
            QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.TRAINING, 1, 0);

            AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.GENERAL, qt);
        }
        m_Rank = newRank;
    }
    
    // This method return the number of points (training) the character reached
    private int GetNewRank()
    {
        // The total is unclamped and built from single-player values only; m_Rank caches it
        // between calls.
        return m_Strength + m_Dexterity + m_Speed;
    }

    // this is a help function to know the maximum number of points (training) the character can reach 
    private int GetMaxRank()
    {
        return m_StrengthMax + m_DexterityMax + m_SpeedMax;
    }
    
    // This method is used to know the max value for a given rank
    private int GetRankMaxValue(CharacterRank i_Rank)
    {
        switch (i_Rank)
        {
            case CharacterRank.amateur:
                return MAX_AMATEUR_VALUE;
            case CharacterRank.hobbyist:
                return MAX_HOBBYIST_VALUE;
            case CharacterRank.semipro:
                return MAX_SEMIPRO_VALUE;
            case CharacterRank.pro:
                return MAX_PRO_VALUE;
            case CharacterRank.allstar:
                return MAX_ALLSTAR_VALUE;
            default:
                return 0;
        }
    }
    
    #endregion
    #region Progression

    // This method tells if a match was played
    public bool IsMatchPlayed(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        // Each game packs all matches into one ulong: division d, match m uses bit d * NB_MATCH +
        // m. C# masks a ulong shift count to its low 6 bits, so this unmasked read hits the same
        // bit as the masked write in SetMatchPlayed.
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            return (m_FirstPlayTennis & (1UL << MatchIndex)) == 0 ? false : true;
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            return (m_FirstPlayJetSki & (1UL << MatchIndex)) == 0 ? false : true;
        }

        return false;
    }

    // This method sets that a match was played
    public void SetMatchPlayed(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            m_FirstPlayTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            m_FirstPlayJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
    }

    // This method tells if a match was restarted
    public bool HasMatchBeenRestart(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            return (m_FirstRestartTennis & (1UL << MatchIndex)) == 0 ? false : true;
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            return (m_FirstRestartJetSki & (1UL << MatchIndex)) == 0 ? false : true;
        }

        return false;
    }

    // This method sets that a match was restarted
    public void SetMatchRestarted(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            m_FirstRestartTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            m_FirstRestartJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
    }

    // This method tells if a match was completed
    public bool HasMatchBeenCompleted(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            return (m_FirstCompletedTennis & (1UL << MatchIndex)) == 0 ? false : true;
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            return (m_FirstCompletedJetSki & (1UL << MatchIndex)) == 0 ? false : true;
        }

        return false;
    }

    // This method sets that a match was completed
    public void SetMatchCompleted(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            m_FirstCompletedTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            m_FirstCompletedJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
    }

    // This method tells if a match was won
    public bool IsMatchWon(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            return (m_FirstWinTennis & (1UL << MatchIndex)) == 0 ? false : true;
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            return (m_FirstWinJetSki & (1UL << MatchIndex)) == 0 ? false : true;
        }

        return false;
    }

    // This method sets that a match was won
    public void SetMatchWon(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        // This check must run before the win bit is set below; otherwise IsMatchWon would already
        // be true. It fires only for the first Tennis win of the tournament's last level.
        if (eGame == GameplayManager.Game.Tennis && DivisionManager.Instance.IsCurrentLevelLastOfTournament() && !IsMatchWon(eGame, i_Division, i_Match))
        {
            QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.TENNIS_ALLAROUND, 1, 0);
            AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TENNIS, qt);
        }

        // The achievement and trophy checks use DivisionManager's current division, while the
        // analytics event uses i_Division + 1. Division index 4 earns the game's trophy bit.
        if (eGame == GameplayManager.Game.Tennis && DivisionManager.Instance.IsCurrentLevelLastMatchOfHisDivision())
        {
            QuantityBasedStruct qt = new QuantityBasedStruct(AchievementConfig.ITEM.TENNIS_DIVISION, (DivisionManager.Instance.DivisionIndex + 1), 0);
            AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TENNIS, qt);

            if (DivisionManager.Instance.DivisionIndex == 4)
                SetTrophiesFlag(TrophiesFlags.Tennis);


            var data = new Dictionary<string, string>();
            data.Add("1", (i_Division + 1).ToString());
            FlurryManager.Instance.SendEventWithPAram("Tennis Division Completed", data);
        }
        else if (eGame == GameplayManager.Game.JetSki && DivisionManager.Instance.IsCurrentLevelLastMatchOfHisDivision())
        {
            if (DivisionManager.Instance.DivisionIndex == 4)
                SetTrophiesFlag(TrophiesFlags.Jetski);

            var data = new Dictionary<string, string>();
            data.Add("1", (i_Division + 1).ToString());
            FlurryManager.Instance.SendEventWithPAram("Jetski Division Completed", data);
        }

        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            // A win both unlocks the match bit and records it as won.
            m_ProgressionTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63
            m_FirstWinTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            m_ProgressionJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63
            m_FirstWinJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63	
        }

        // Unlocks the next index. When i_Match is the division's last, i_Match + 1 equals match 0
        // of the next division, because d * NB_MATCH + NB_MATCH = (d + 1) * NB_MATCH.
        UnlockMatch(eGame, i_Division, i_Match + 1);
    }

    // This method tells if a match is locked
    public bool IsMatchLock(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        // First match of the first division (tennis)
        if (MatchIndex < 0)
            return false;

        if (eGame == GameplayManager.Game.Tennis)
        {
            // A clear bit means locked, the opposite sense of the other bitmask queries.
            return (m_ProgressionTennis & (1UL << MatchIndex)) == 0 ? true : false;
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            return (m_ProgressionJetSki & (1UL << MatchIndex)) == 0 ? true : false;
        }

        return false;
    }

    // This method unlocks a given match
    public void UnlockMatch(GameplayManager.Game eGame, int i_Division, int i_Match)
    {
        int MatchIndex = i_Division * DivisionManager.NB_MATCH + i_Match;

        if (eGame == GameplayManager.Game.Tennis)
        {
            m_ProgressionTennis |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63
        }
        else if (eGame == GameplayManager.Game.JetSki)
        {
            m_ProgressionJetSki |= (1UL << (MatchIndex & 0x3f)); // Because last 6 bit represent 0-63
        }
    }
    #endregion

    #region Private variables
    /// <summary>
    /// Read and written through State or SetState, except in ReloadTraining, which assigns it
    /// directly.
    /// </summary>
    protected CharacterState m_State;

    // This is the visual ID of the character
    protected CharacterVisual m_Visual;

    // This is the rank class of the character (for the incs)
    protected CharacterRank m_RankClass = CharacterRank.unranked;

    // These are the main character stats
    protected int m_Strength = 1;
    protected int m_Dexterity = 1;
    protected int m_Speed = 1;

    // These are the multiplayer character stats
    protected int m_MultiStrength = 1;
    protected int m_MultiSpeed = 1;
    protected int m_MultiDexterity = 1;

    // These are the stats limits
    protected int m_StrengthMin = 1;
    protected int m_StrengthMax = MAX_VALUE;

    protected int m_DexterityMin = 1;
    protected int m_DexterityMax = MAX_VALUE;

    protected int m_SpeedMin = 1;
    protected int m_SpeedMax = MAX_VALUE;

    // These are the stats totals
    protected int m_Rank;

	// These are the character progression is ulong for save purpose. 
    protected ulong m_ProgressionTennis = 1;

    protected ulong m_ProgressionJetSki = 1;

    protected ulong m_Trophies = 0;
    protected ulong m_FirstWinTennis = 0;
    protected ulong m_FirstWinJetSki = 0;
    protected ulong m_FirstPlayTennis = 0;
    protected ulong m_FirstPlayJetSki = 0;
    protected ulong m_FirstRestartTennis = 0;
    protected ulong m_FirstRestartJetSki = 0;
    protected ulong m_FirstCompletedTennis = 0;
    protected ulong m_FirstCompletedJetSki = 0;

    protected int m_Cost;

    // Name of the character ( set by default in the prefab)
    protected string m_Name = "John Johnson";

    // This is used to check if some information are already set or not
    protected bool m_Locked = false;
    protected bool m_Bought = false;
    /// <summary>
    /// False until the first Setup call, which is the only point where Locked and Bought get their
    /// cost-based defaults.
    /// </summary>
    protected bool m_IsFirstSetupDone = false; // For backward compatibility
    // This character was given a custom name
    protected bool m_WasNamed = false;

    // Stats
    protected Stats m_Stats;

    // Training session
    protected TrainingSession m_Training;

    // Date of the end of training
    protected System.DateTime m_TrainingEndTime;

    #endregion
}
