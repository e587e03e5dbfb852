/*
 * Keeps a two-team tennis score and reports each point to the HUD. GainPoint is the single scoring
 * entry: points climb 0, 15, 30, 40, then deuce and advantage; winning a game runs GainGame, which
 * may run GainSet, which may run WinTheMatch to set TennisManager's game-over flag. After every
 * point, GainPoint picks a score or result animation from what the point decided, usually listing
 * the serving team's numbers first. Awake publishes the first instance as the singleton, and Start
 * calls StartNewGame to reset every counter and derive how many games win a set.
 */
using UnityEngine;
 
public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// With this at 1, the first set won ends the match.
    /// </summary>
    private const int mSET_IN_ONE_MATCH = 1;
    private const int mPOINTS_IN_TIE_BREAK = 7;  // 7 points for tie-break!
    /////////////////////////////////////////////////////////
    private bool mTeam1HasPerfectGame;
    private bool mTeam2HasPerfectGame;
    private int m_Team1TotalPoints;    //  For Stats
    private int m_Team2TotalPoints;    //  For Stats
    /// <summary>
    /// Point values are only ever 0, 15, 30 or 40; deuce and advantage are tracked by the flags
    /// below instead.
    /// </summary>
    private int mTeam1Point;
    private int mTeam2Point;
    private int mTeam1Game;
    private int mTeam2Game;
    private int mTeam1Set;
    private int mTeam2Set;
    /// <summary>
    /// Set by StartNewGame from TennisManager's round count, or 3 when no TennisManager exists yet.
    /// </summary>
    private int mGAME_IN_ONE_SET;
    /// <summary>
    /// At most one advantage flag is true at a time, and either is only set while both teams sit at
    /// 40.
    /// </summary>
    private bool mTeam1Advantage;
    private bool mTeam2Advantage;
    /////////////////////////////////////////////////////////
    private static ScoreManager instance;
    /////////////////////////////////////////////////////////
    public static ScoreManager Instance
    {
        get
        {
            return instance;
        }
    }
    /////////////////////////////////////////////////////////
    void Awake()
    {
        // Only the first ScoreManager to wake becomes the instance; later ones never replace it.
        if (instance == null)
        {
            instance = this;
        }
    }
    /////////////////////////////////////////////////////////
    // Use this for initialization
    void Start()
    {
        StartNewGame();
    }
 
    /////////////////////////////////////////////////////////
    // Update is called once per frame
    void Update()
    {
 
    }
    /////////////////////////////////////////////////////////
    public int GetNumberOfGames()
    {
        return mTeam1Game + mTeam2Game;
    }
    /////////////////////////////////////////////////////////
    public int GetGameTeam1()
    {
        return mTeam1Game;
    }
    /////////////////////////////////////////////////////////
    public int GetGameTeam2()
    {
        return mTeam2Game;
    }
    /////////////////////////////////////////////////////////
    public bool HasPerfectGame(int iTeam)
    {
        if (iTeam == 1)
        {
            return mTeam1HasPerfectGame;
        }
        else
        {
            return mTeam2HasPerfectGame;
        }
    }
    /////////////////////////////////////////////////////////
    public void GainPoint(int iTeam)
    {
        // Stays WinType_Point unless this point finishes a game, in which case GainGame's result
        // replaces it.
        WinType iWin = WinType.WinType_Point;
 
        // Crowd sounds play only when the selected match's scene differs from the enum's default
        // value, and then both reactions play on every point.
        if (DivisionManager.Instance.SelectedMatch.Tennis.m_Scene != default(ApplicationConfig.SCENE_TO_LOAD))
        {
            FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ten_crowd_reaction_bad);
            FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ten_crowd_reaction_good);
        }
 
        // Any iTeam other than 1 is scored as team 2.
        if (iTeam == 1)
        {
            m_Team1TotalPoints++;
            mTeam2HasPerfectGame = false;
            if (mTeam1Point == 0)
            {
                mTeam1Point = 15;
            }
            else if (mTeam1Point == 15)
            {
                mTeam1Point = 30;
            }
            else if (mTeam1Point == 30)
            {
                mTeam1Point = 40;
            }
            else if (mTeam1Point == 40)
            {
                // Tied at 40: with no advantage, the scorer gains it (40-40 becomes Adv); if the
                // opponent held it, it is cleared back to deuce; if the scorer held it, the game
                // is won. At 40 against a lower score, the game is won at once.
                if (mTeam1Point == mTeam2Point)
                {
                    if (mTeam1Advantage == false)
                    {
                        if (mTeam2Advantage == true)
                        {
                            mTeam2Advantage = false;
                        }
                        else
                        {
                            mTeam1Advantage = true;
                        }
                    }
                    else
                    {
                        iWin = GainGame(1);
                    }
                }
                else
                {
                    iWin = GainGame(1);
                }
            }
        }
        else
        {
            m_Team2TotalPoints++;
            mTeam1HasPerfectGame = false;
            if (mTeam2Point == 0)
            {
                mTeam2Point = 15;
            }
            else if (mTeam2Point == 15)
            {
                mTeam2Point = 30;
            }
            else if (mTeam2Point == 30)
            {
                mTeam2Point = 40;
            }
            else if (mTeam2Point == 40)
            {
                if (mTeam2Point == mTeam1Point)
                {
                    if (mTeam2Advantage == false)
                    {
                        if (mTeam1Advantage == true)
                        {
                            mTeam1Advantage = false;
                        }
                        else
                        {
                            mTeam2Advantage = true;
                        }
                    }
                    else
                    {
                        iWin = GainGame(2);
                    }
                }
                else
                {
                    iWin = GainGame(2);
                }
            }
        }
 
        // Score animations receive the serving team's values first, e.g. team 2 serving at team 1
        // 15, team 2 30 passes (30, false, 15, false).
        switch (iWin)
        {
            case WinType.WinType_Point:
                {
                    if (TennisManager.Instance.ServingTeam == 1)
                    {
                        TennisManager.Instance.m_HUD.PlayScoreAnim(mTeam1Point, mTeam1Advantage, mTeam2Point, mTeam2Advantage);
                    }
                    else
                    {
                        TennisManager.Instance.m_HUD.PlayScoreAnim(mTeam2Point, mTeam2Advantage, mTeam1Point, mTeam1Advantage);
                    }
                }
                break;
            // GainGame returns WinType_Set for a game that did not finish the set, and GainSet
            // returns WinType_Game for a set that did not finish the match, so both mean play
            // continues; game counts are again ordered server first.
            case WinType.WinType_Game:
            case WinType.WinType_Set:
                {
                    if (TennisManager.Instance.ServingTeam == 1)
                    {
                        TennisManager.Instance.m_HUD.PlayResultAnim(false, iTeam == 1, mTeam1Game, mTeam2Game);
                    }
                    else
                    {
                        TennisManager.Instance.m_HUD.PlayResultAnim(false, iTeam == 1, mTeam2Game, mTeam1Game);
                    }
                }
                break;
            // The match result always passes team 1's games first, whoever served.
            case WinType.WinType_Match:
                {
                    TennisManager.Instance.m_HUD.PlayResultAnim(true, iTeam == 1, mTeam1Game, mTeam2Game);
                }
                break;
        }
    }
 
    /////////////////////////////////////////////////////////
    private enum WinType
    {
        WinType_Point,
        WinType_Game,
        WinType_Set,
        WinType_Match
    }
    /////////////////////////////////////////////////////////
    public int TeamTotalPoints(int i_Team)
    {
        return (i_Team == 1 ? m_Team1TotalPoints : m_Team2TotalPoints);
    }
    public bool GetScore_Adv(int i_Team)
    {
        return (i_Team == 1 ? mTeam1Advantage : mTeam2Advantage);
    }
    public int GetScore_Point(int i_Team)
    {
        return (i_Team == 1 ? mTeam1Point : mTeam2Point);
    }
    public int GetScore_Game(int i_Team)
    {
        return (i_Team == 1 ? mTeam1Game : mTeam2Game);
    }
    public int GetScore_Set(int i_Team)
    {
        return (i_Team == 1 ? mTeam1Set : mTeam2Set);
    }
    /// <summary>
    /// A set point counts as match point only while the team has no set yet, which with one-set
    /// matches is every set point before the match ends.
    /// </summary>
    public bool IsMatchPoint(int i_Team)
    {
        return (IsSetPoint(i_Team) && GetScore_Set(i_Team) == 0);
    }
    /// <summary>
    /// Example: with mGAME_IN_ONE_SET at 3, a team holding 2 games and a game point is at set
    /// point.
    /// </summary>
    public bool IsSetPoint(int i_Team)
    {
        return (IsGamePoint(i_Team) && GetScore_Game(i_Team) == mGAME_IN_ONE_SET - 1);
    }
    /// <summary>
    /// True at 40 against 0-30 (e.g. 40-30), and at 40-40 only for the team holding advantage.
    /// </summary>
    public bool IsGamePoint(int i_Team)
    {
        if(GetScore_Point(i_Team) == 40)
        {
            if(mTeam1Point == mTeam2Point)
            {
                return (i_Team == 1 ? mTeam1Advantage : mTeam2Advantage);
            }
            return true;
        }
        return false;
    }
	/////////////////////////////////////////////////////////	
	private WinType GainGame(int iTeam)
    {
        // Starts as WinType_Set, meaning an ordinary game win, and is replaced by GainSet's result
        // once the games reach the threshold.
        WinType result = WinType.WinType_Set;
        if (iTeam == 1)
        {
            mTeam1Game++;
            if (mTeam1Game >= mGAME_IN_ONE_SET)
            {
                result = GainSet(1);
            }
        }
        else
        {
            mTeam2Game++;
            if (mTeam2Game >= mGAME_IN_ONE_SET)
            {
                result = GainSet(2);
            }
        }
        // Points and advantages reset here, even on a match win, so the HUD animation that follows
        // in GainPoint reads zeroed points but the updated game counts.
        StartNewPoint();
        return result;
    }
	/////////////////////////////////////////////////////////	
	private WinType GainSet(int iTeam)
    {
        // Stays WinType_Game unless this set reaches mSET_IN_ONE_MATCH; game counts are not reset
        // here.
        WinType result = WinType.WinType_Game;
        if (iTeam == 1)
        {
            mTeam1Set++;
            if (mTeam1Set >= mSET_IN_ONE_MATCH)
            {
                WinTheMatch(1);
                result = WinType.WinType_Match;
            }
        }
        else
        {
            mTeam2Set++;
            if (mTeam2Set >= mSET_IN_ONE_MATCH)
            {
                WinTheMatch(2);
                result = WinType.WinType_Match;
            }
        }
        return result;
    }
	/////////////////////////////////////////////////////////	
	public void StartNewGame()
    {
        mTeam1HasPerfectGame = true;
        mTeam2HasPerfectGame = true;
        m_Team1TotalPoints = 0;
        m_Team2TotalPoints = 0;
        mTeam1Point = 0;
        mTeam2Point = 0;
        mTeam1Game = 0;
        mTeam2Game = 0;
        mTeam1Set = 0;
        mTeam2Set = 0;
        mTeam1Advantage = false;
        mTeam2Advantage = false;
		// Example: 5 rounds gives 5 / 2 + 1 = 3 games per set, and 4 rounds also gives 3 because
		// of integer division.
		if(TennisManager.Instance != null)
		{
			mGAME_IN_ONE_SET = (TennisManager.Instance.GetNbRound / 2) + 1;
		}
		else
		{
			mGAME_IN_ONE_SET = 3;
		}
    }
 
	/////////////////////////////////////////////////////////	
	private void StartNewPoint()
    {
        // TennisManager is told to start its new set before the point counters are cleared.
        TennisManager.Instance.InitNewSet();
 
        mTeam1Point = 0;
        mTeam2Point = 0;
        mTeam1Advantage = false;
        mTeam2Advantage = false;
    }
 
    /////////////////////////////////////////////////////////
    private void WinTheMatch(int iTeam)
    {
        // The team argument is not read; only the shared game-over flag is set, which
        // TennisFXManager also checks.
        TennisManager.Instance.mGameIsOver = true;
    }
 
    /////////////////////////////////////////////////////////
    public void ShowCurrentPoints()
    {
    }
}
