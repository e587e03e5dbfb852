/*
 * Holds the gameplay session state as a singleton: mode, each player's corner, color and
 * character, the selected game and difficulty, perks, and results collected for the result screen.
 * The corner setters derive each player's color from the current Mode, so Mode must be set before
 * the corners for the colors to match it. The class also maps raw character stats to ranks and
 * momentum caps, and loads the scene for the selected match. It mutes audio while the application
 * lacks focus, and reports totals from PlayerManager to named leaderboards, spacing the
 * submissions with Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameplayManager : MonoBehaviour
{
    //--------------------------------------------------------------------------
    void Awake()
    {
        // Sanity checking.
        if (m_Instance == null)
            m_Instance = this;
        else
        {
            // A second instance removes only its own component; the first keeps serving Instance.
            Debug.LogWarning("More than one instance of GameplayManager.", this);
            Destroy(this);
        }

        // By default, the mode is single player.
        if (m_Mode == 0)
            m_Mode = GameplayMode.SinglePlayer;
    }

    void Start()
    {
		// Assigning through the properties also sets each player's color. In single player, P1
		// gets m_SinglePlayerColor and P2 gets red, whatever their corners.
		P1Corner = HUDGenericGame.Corner.LowerRight;
		P2Corner = HUDGenericGame.Corner.UpperLeft;
    }

    public delegate void Restart();
    public delegate void OnQuit();

    public Restart m_Restart;
    public OnQuit  m_OnQuit;

    /// <summary>
    /// P1's color in single player, and the fallback color for a corner that has no color of its
    /// own.
    /// </summary>
    public Color m_SinglePlayerColor = new Color(1.0f, 0.42f, 0.0f);

    static GameplayManager m_Instance;

    // Gameplay info.
    GameplayMode m_Mode = GameplayMode.SinglePlayer;

    HUDGenericGame.Corner m_P1Corner = HUDGenericGame.Corner.None;
    Color m_P1Color;
    Character m_P1Character;

    /// <summary>
    /// Its perk array stays null until GamePerks.Clear is called.
    /// </summary>
    GamePerks m_PlayerGamePerks = new GamePerks();

    HUDGenericGame.Corner m_P2Corner = HUDGenericGame.Corner.None;
    Color m_P2Color;
    Character m_P2Character;
    
    bool m_PlayerHasWon = false;

    /// <summary>
    /// Kept in insertion order with strictly increasing jetski times; see AddResultScreenCharacter.
    /// </summary>
    List<ResultScreenInfo> m_ResultScreenInfo = new List<ResultScreenInfo>();

    Game m_SelectedGame;
    Difficulty m_CurrentDifficulty;

    public Game SelectedGame { get { return m_SelectedGame; } set { m_SelectedGame = value; } }
    public Difficulty CurrentDifficulty { get { return m_CurrentDifficulty; } set { m_CurrentDifficulty = value; } }

    void OnDestroy()
    {
        if (this == m_Instance)
        {
            m_Instance = null;
        }
        // This also runs on a destroyed duplicate, where it clears only that instance's own list.
        ClearResultScreenCharacter();
    }

    /// <summary>
    /// Values start at 1, so the default 0 is not a member; Awake treats 0 as unset. HUDGenericGame
    /// sizes its power bar array from the numeric value, 1 or 2.
    /// </summary>
    public enum GameplayMode
    {
        SinglePlayer = 1,
        MultiPlayer,
    }

    /// <summary>
    /// The numeric values double as indices into per-player arrays, such as the HUD's power bar
    /// controllers.
    /// </summary>
    public enum Player
    {
        Invalid = -1,
        Player1 = 0,
        Player2 = 1,
    }

    public enum Game
    {
        Tennis,
        JetSki,
        Both
    }

    public enum Difficulty
    {
        Easy = 0,
        Moderate = 1,
        Hard = 2,
        Heavy = 3,
        Impossible = 4
    }

    //------------------------------------------------------
    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    //------------
    // UTILTIES
    //------------
    #region Utilties
	public static GameplayManager Instance
    {
        get { return m_Instance; }
    }

    public GameplayMode Mode
    {
        get { return m_Mode; }
        set { m_Mode = value; }
    }

    public HUDGenericGame.Corner P1Corner
    {
        get { return m_P1Corner; }
        set 
        { 
            m_P1Corner = value;
            // The color is fixed when the corner is set; changing Mode afterwards does not
            // recompute it.
            m_P1Color = Mode == GameplayMode.SinglePlayer ? m_SinglePlayerColor : GetCornerColor(m_P1Corner);
        }
    }

    public GamePerks PlayerGamePerks
    {
        // The field is assigned only at construction, so callers change perks in place on this
        // shared instance.
        get { return m_PlayerGamePerks; }
    }

    public Color P1Color
    {
        get { return m_P1Color; }
    }

    public Character P1Character
    {
        get { return m_P1Character; }
        set
        {
            m_P1Character = value;

            if (Mode == GameplayMode.SinglePlayer)
            {
                // Only single-player picks are recorded as the last used visual. The value must be
                // non-null because its Visual is read.
                PlayerManager.Instance.LastUsedVisual = m_P1Character.Visual;
            }
        }
    }

    public HUDGenericGame.Corner P2Corner
    {
        get { return m_P2Corner; }
        set
        {
            m_P2Corner = value;
            // Mirrors P1Corner, but uses red instead of m_SinglePlayerColor in single player.
            m_P2Color = Mode == GameplayMode.SinglePlayer ? Color.red : GetCornerColor(m_P2Corner);
        }
    }

    public Color P2Color
    {
        get { return m_P2Color; }
    }

    public Character P2Character
    {
        get { return m_P2Character; }
        set
        {
            m_P2Character = value;
        }
    }

    public List<ResultScreenInfo> ResultScreenInfoList
    {
        get{ return m_ResultScreenInfo; } 
    }

    public bool PlayerHasWon
    {
        get { return m_PlayerHasWon; }
        set { m_PlayerHasWon = value; }
    }

    public void AddResultScreenCharacter(ResultScreenInfo i_ResultScreenInfo)
    {
        // Contains compares references, since ResultScreenInfo has no equality override, so the
        // same object is never added twice.
        if (!m_ResultScreenInfo.Contains(i_ResultScreenInfo))
        {
            // Example: if the last entry's time is 42.0 and the new one is 40.5 or 42.0, the new
            // time becomes 43.0. This keeps times strictly increasing in list order. The passed
            // object itself is modified, and the first entry is kept as given.
            if ((m_ResultScreenInfo.Count > 0) && (i_ResultScreenInfo.m_JetskiRaceTime <= m_ResultScreenInfo[m_ResultScreenInfo.Count - 1].m_JetskiRaceTime))
            {
                // forcer le jetski race time, rien ne sert d'avoir 2 personnages
                // avec le meme temps
                i_ResultScreenInfo.m_JetskiRaceTime = m_ResultScreenInfo[m_ResultScreenInfo.Count - 1].m_JetskiRaceTime + 1.0f;
            }
            m_ResultScreenInfo.Add(i_ResultScreenInfo);
        }
    }

    public void ClearResultScreenCharacter()
    {
        m_ResultScreenInfo.Clear();
    }

    public void SetRandomCharacter(Player i_Player, bool i_Opponent = false, bool i_OnlyUnused = false)
    {
        // An Invalid result from GetRandomVisual makes SetCharacter leave the current character
        // unchanged.
        SetCharacter(i_Player, Instance.GetRandomVisual(i_Opponent, i_OnlyUnused));
    }

    public void SetCharacter(Player i_Player, Character.CharacterVisual i_Visual)
    {
        if (i_Visual != Character.CharacterVisual.Invalid)
        {
            // Any player value other than Player1, including Invalid, is stored as Player2.
            Character character = PlayerManager.Instance.GetCharacter(i_Visual);

            if (i_Player == Player.Player1)
                P1Character = character;
            else
                P2Character = character;
        }
    }

    public PlayerManager.PooledVisual GetPooledVisual(Player i_Player)
    {
        // The matching character must already be set, because its Visual is read directly.
        if (i_Player == Player.Player1)
            return PlayerManager.Instance.GetVisual(P1Character.Visual);
        return PlayerManager.Instance.GetVisual(P2Character.Visual);
    }

    public PlayerManager.PooledVisual GetRandomPooledVisual(bool i_Opponent = false, bool i_OnlyUnused = false)
    {
        Character.CharacterVisual visualRand = GetRandomVisual(i_Opponent, i_OnlyUnused);
        if (visualRand != Character.CharacterVisual.Invalid)
        {
            return PlayerManager.Instance.GetVisual(visualRand);
        }
        // Null means that no suitable visual was found within GetRandomVisual's retries.
        return null;
    }

    public bool GameIsEnded
    {
        get { return m_GameEnded; }
        set { m_GameEnded = value; }
    }

    #endregion Utilties

    #region Methods
    bool m_GameEnded = false;

    public static float GetCharacterSkills(float i_Amout, float i_Min, float i_Max)
    {
        // Mathf.Lerp clamps the amount to 0..1. For example, amount 0.5 between 10 and 20 gives
        // 15, and amount 1.5 still gives 20.
        return Mathf.Lerp(i_Min, i_Max, i_Amout);
    }

    public static float GetCharacterMomemtumMax(float i_Strength, float i_Dexterity, float i_Speed)
    {
        Character.CharacterRank rank = GetRankWithData(i_Strength, i_Dexterity, i_Speed);

        // Caps by rank: hobbyist and amateur get 0.33, semipro and pro 0.66, and allstar 1.0.
        // Unranked falls through to 1.0 as well.
        switch (rank)
        {
            case Character.CharacterRank.hobbyist:
                return 0.33f;
            case Character.CharacterRank.amateur:
                return 0.33f;
            case Character.CharacterRank.semipro:
                return 0.66f;
            case Character.CharacterRank.pro:
                return 0.66f;
            case Character.CharacterRank.allstar:
                return 1.0f;
        }

        return 1.0f;
    }
    //----------------------
    // raw data max 21stats
    //----------------------
    public static float NormalizeThis(float i_Value, float i_Min, float i_Max, float i_Range)
    {
        // Unclamped linear mapping of i_Value/i_Range onto min..max. For example, value 10.5 with
        // range 21, min 0 and max 1 gives 0.5; values above i_Range go past i_Max.
        return (i_Min + (i_Max - i_Min) * (i_Value / i_Range)) ;
    }

    public void LoadSelectedLevel()
    {
        // Uses DivisionManager's current match for the scene, so a division and match must be
        // selected first. The audio bank is switched right after the load request, and Game.Both
        // loads nothing.
        switch (Instance.SelectedGame)
        {
            case Game.Tennis:
                ApplicationManager.Instance.LoadLevel(DivisionManager.Instance.SelectedMatch.Tennis.m_Scene, true);
                FabricManagerExt.Instance.ChangeBank(FabricManagerExt.Group.TENNIS_GAME_GROUP, true, false);
                break;
            case Game.JetSki:
                ApplicationManager.Instance.LoadLevel(DivisionManager.Instance.SelectedMatch.Jetsky.m_Scene, true);
                FabricManagerExt.Instance.ChangeBank(FabricManagerExt.Group.JETSKI_GAME_GROUP, true, false);
                break;
        }
    }

    /// <summary>
    /// Unity focus message: losing focus mutes music, effects and voice, and regaining it restores
    /// the user's option settings.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        if (focus)
            StartSound();
        else
            StopSound();
    }

    private void StopSound()
    {
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.music, true);
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.sfx, true);
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.voice, true);
    }

    private void StartSound()
    {
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.music, OptionsManager.Instance.mMusicMuted);
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.sfx, OptionsManager.Instance.mSoundFXMuted);
        // Voice has no option of its own here and follows the sound effects mute setting.
        FabricManagerExt.Instance.MuteByType(FabricManagerExt.SoundType.voice, OptionsManager.Instance.mSoundFXMuted);
    }

    public void SimpleDismissHandler()
    {
        Debug.Log("GameplayManager.SimpleDismissHandler ");
        // Restores sound from the options, the same as regaining focus.
        StartSound();
    }

    /// <summary>
    /// One result-screen row for one character. The first constructor fills jetski data and the
    /// second fills tennis data; the other game's fields stay at zero.
    /// </summary>
    public class ResultScreenInfo
    {
        public Character.CharacterVisual m_Visual;
        public float m_JetskiRaceTime;
        public int m_TennisSetPts;
        public int m_TennisGames;
        public int m_TennisAces;

        public ResultScreenInfo(Character.CharacterVisual i_Visual, float i_JetskiRaceTime)
        {
            m_Visual        = i_Visual;
            m_JetskiRaceTime   = i_JetskiRaceTime;
            m_TennisSetPts  = 0;
            m_TennisAces    = 0;
        }

        public ResultScreenInfo(Character.CharacterVisual i_Visual, int i_TennisSetPts, int i_TennisGames, int i_TennisAces)
        {
            m_Visual        = i_Visual;
            m_JetskiRaceTime   = 0.0f;
            m_TennisSetPts  = i_TennisSetPts;
            m_TennisGames   = i_TennisGames;
            m_TennisAces    = i_TennisAces;
        }
    }

    /// <summary>
    /// A fixed set of m_NbPerks slots, where PlayerManager.Perks.none marks an empty slot.
    /// </summary>
    public class GamePerks
    {
        // constants
        public const int m_NbPerks = 3;

        public PlayerManager.Perks[] m_Perks;

        public void Clear()
        {
            // Allocates the slots. m_Perks is null until this runs, so GetPerksInUse needs Clear
            // first, while IsPerkExist returns false instead.
            m_Perks = new PlayerManager.Perks[m_NbPerks] { PlayerManager.Perks.none, PlayerManager.Perks.none, PlayerManager.Perks.none };
        }

        public int GetPerksInUse()
        { // find matching perk names
            int perksOwned = 0;
            // Counts the non-empty slots; for example, two set slots and one none give 2.
            for (int i = 0; i < m_Perks.Length; ++i)
            {
                if (m_Perks[i] != PlayerManager.Perks.none)
                    ++perksOwned;
            }
            return perksOwned;
        }

        public bool IsPerkExist(PlayerManager.Perks iPerk)
        {
            if (m_Perks == null)
                return false;

            foreach (PlayerManager.Perks perk in m_Perks)
            {
                // Asking for Perks.none returns true whenever any slot is empty.
                if (perk == iPerk)
                    return true;
            }

            return false;
        }

    }

    private Character.CharacterVisual GetRandomVisual(bool i_Opponent = false, bool i_OnlyUnused = false)
    {
        // Draws a random visual up to 18 times and returns the first one accepted, or Invalid
        // after 18 misses. Draws can repeat, so an acceptable visual can still be missed.
        for (int retry = 0; retry < 18; retry++)
        {
            Character.CharacterVisual visual = (Character.CharacterVisual)Random.Range(0, (int)Character.CharacterVisual.count);

            // if only unused view, then can be worthy to skip to try random again
            bool skipIt = false;
            if (i_OnlyUnused)
            {
                // With i_OnlyUnused, visuals already held by either player or reported used by
                // PlayerManager are rejected.
                bool isUsedInSelecteds = (m_P1Character != null && m_P1Character.Visual == visual) || (m_P2Character != null && m_P2Character.Visual == visual);
                skipIt = isUsedInSelecteds || PlayerManager.Instance.IsVisualUsed(visual);
            }
            if (!skipIt)
            {
                bool available = PlayerManager.Instance.IsVisualAvailable(visual);
                bool isOpponent = PlayerManager.Instance.IsVisualOpponent(visual);
                // A visual is accepted only if it is available and its opponent flag equals
                // i_Opponent, so opponents and playable characters come from separate pools.
                if (available && isOpponent == i_Opponent)
                {
                    return visual;
                }
            }
        }

        return Character.CharacterVisual.Invalid;
    }

    private Color GetCornerColor(HUDGenericGame.Corner i_Corner)
    {
        // Starts from the single-player color, so Corner.None keeps it; LowerRight gives green and
        // UpperLeft gives red.
        Color color = m_SinglePlayerColor;

        switch (i_Corner)
        {
            case HUDGenericGame.Corner.LowerRight:
                color = Color.green;
                break;
            case HUDGenericGame.Corner.UpperLeft:
                color = Color.red;
                break;
        }

        return color;
    }

    public static Character.CharacterRank GetRankWithData(float i_Strength, float i_Dexterity, float i_Speed)
    {
        // Averages the three stats and compares the average with each rank's maximum divided by
        // the allstar maximum, so the stats are expected on that normalized scale.
        float avgData = (i_Strength + i_Dexterity + i_Speed) / 3.0f;

        float maxData = Character.MAX_ALLSTAR_VALUE;// chip10 (max lvl + 1 chip)
        float divider = Character.MAX_HOBBYIST_VALUE / maxData;
        float divider2 = Character.MAX_AMATEUR_VALUE / maxData;
        float divider3 = Character.MAX_SEMIPRO_VALUE / maxData;
        float divider4 = Character.MAX_PRO_VALUE / maxData;
        // Each branch is reached only after the previous bound is exceeded, so the extra > checks
        // always hold. Only a NaN average fails every test and reaches unranked.
        if (avgData <= divider)
        {
            return Character.CharacterRank.hobbyist;
        }
        else
        {
            if (avgData > divider && avgData <= divider2)
            {
                return Character.CharacterRank.amateur;
            }
            else
            {
                if (avgData > divider2 && avgData <= divider3)
                {
                    return Character.CharacterRank.semipro;
                }
                else
                {
                    if (avgData > divider3 && avgData <= divider4)
                    {
                        return Character.CharacterRank.pro;
                    }
                    else
                    {
                        if (avgData > divider4)
                        {
                            return Character.CharacterRank.allstar;
                        }
                    }
                }
            }
        }

		return Character.CharacterRank.unranked;
	}
	//----------------------
	// Leaderboard registering functions
	//----------------------
	public enum Leaderboard
	{
		/// <summary>
		/// Member names form the end of the leaderboard ID in ReportScore and RetrieveScore, so
		/// renaming a member changes which leaderboard is used.
		/// </summary>
		totalcoins, //0
		matchwins, //1
		gamesplayed, //2
		pointswon, //3
		jetskiwins, //4
		jetskiracesplayed, //5
		jetskidiv1time, //6
		jetskidiv2time, //7
		jetskidiv3time, //8
		jetskidiv4time, //9
		jetskidiv5time, //10
		jetskitournamenttime, //11
		matchpercent,  //12
		jetskiwinpercent  //13
	}

	private void ReportTennisGamesPlayed()
	{
		ulong totalGames = PlayerManager.Instance.GetTotalGames(Game.Tennis);
		// The unsigned total is cast to long for submission.
		Instance.ReportScore((long)totalGames, Leaderboard.gamesplayed);
	}

	private void ReportTennisPointsWon()
	{
		ulong totalPoints = PlayerManager.Instance.GetTotalTennisPoints();
		Instance.ReportScore((long)totalPoints, Leaderboard.pointswon);
	}

	private void ReportTennisMatchWins()
	{
		ulong totalWins = PlayerManager.Instance.GetTotalWins(Game.Tennis);
		Instance.ReportScore((long)totalWins, Leaderboard.matchwins);
	}

	private void ReportTennisMatchPercent()
	{
		float matchPercent = PlayerManager.Instance.GetWinPerc(Game.Tennis);
		// The cast truncates the percentage; for example, 66.7 is submitted as 66.
		Instance.ReportScore((long)matchPercent, Leaderboard.matchpercent);
	}

	// CALL THIS FUNCTION WHEN PLAYERS WINS AND REACH THE END OF A TOURNAMENT!
	public void ReportTennisLeaderboard()
	{
		// Submissions are spaced 1.5 seconds apart with Invoke, which finds methods by name, so
		// renaming a Report method means updating its string too.
		ReportTennisGamesPlayed();
		Invoke("ReportTennisPointsWon", 1.5f);
		Invoke("ReportTennisMatchWins", 3f);
		Invoke("ReportTennisMatchPercent", 4.5f);
	}

	private void ReportJetSkiRacesPlayed()
	{
		ulong totalGames = PlayerManager.Instance.GetTotalGames(Game.JetSki);
		Instance.ReportScore((long)totalGames, Leaderboard.jetskiracesplayed);
	}
	
	private void ReportJetSkiWins()
	{
		ulong totalWins = PlayerManager.Instance.GetTotalWins(Game.JetSki);
		Instance.ReportScore((long)totalWins, Leaderboard.jetskiwins);
	}

	private void ReportJetSkiWinPercent()
	{
		float jetskiPercent = PlayerManager.Instance.GetWinPerc(Game.JetSki);
		Instance.ReportScore((long)jetskiPercent, Leaderboard.jetskiwinpercent);
	}

	public void ReportJetSkiLeaderboard()
	{
		// Unlike the tennis variant, even the first submission here is delayed.
		Invoke("ReportJetSkiRacesPlayed", 1.5f);
		Invoke("ReportJetSkiWins", 3f);
		Invoke("ReportJetSkiWinPercent", 4.5f);
	}

	public void ReportScore(long i_Score, Leaderboard i_Leaderboard)
	{
		// Without a logged-in player the score is dropped, not queued.
		if (!GooglePlayGameServicesManager.IsLoggedIn())
		{
			return;
		}
		
		// The ID is a fixed prefix followed by the enum member name.
		string leaderboard = "com.elrira.onebuttonsports." + i_Leaderboard.ToString();
		
		// Submit score.
		GooglePlayGameServicesManager.SubmitLeaderboardScore(leaderboard, i_Score, null, null);
	}

	/// <summary>
	/// Action for the record when the player chose the leaderboard menu.
	/// </summary>
	protected void GPGSM_LoginSuccess()
	{
        // Submits whatever ID and score are held in m_LeaderboardID and m_LeaderboardScore.
        GooglePlayGameServicesManager.SubmitLeaderboardScore(m_LeaderboardID, m_LeaderboardScore, null, null);
	}

	private string m_LeaderboardID;
	private long m_LeaderboardScore;

	public void RetrieveScore(Leaderboard i_Leaderboard)
	{
		string leaderboard = "com.elrira.onebuttonsports." + i_Leaderboard.ToString();
		// Retrieve list
		GooglePlayGameServicesManager.FetchPlayerLeaderboardScores(leaderboard, 25, GPGS_FetchScoresSuccess, GPGS_FetchScoresFailed);
	}
	
	protected void GPGS_FetchScoresSuccess()
	{
	
	}
	
	protected void GPGS_FetchScoresFailed(string ao_Error)
	{
		Debug.LogError("== Failed to fetch leaderboard scores: " + ao_Error );
	}
	#endregion Methods
}
