using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that runs one tennis match between mPlayer1 (team 1, "red") and mPlayer2 (team 2,
/// "blue"). It handles the serve and rally rules, the flow between points, and the ballistic maths
/// that turns chosen landing spots into ball velocities. Physics.gravity is switched here between
/// m_GameGravity and m_SmashGravity, and every velocity solve reads it at call time.
/// </summary>
public class TennisManager : MonoBehaviour
{
    // Constants
    private const float SQRT2 = 1.4142135623730950488016887242097f;
    private const float TWOPI = 2.0f * Mathf.PI;
    private const float HALFPI = 0.5f * Mathf.PI;
    
    // References to players
    [HideInInspector]
    public TennisPlayer mPlayer1;			// A reference to the player script of the player 1
    [HideInInspector]
    public InfosPlayer m_InfoPlayer1;		// The infos for this player
    [HideInInspector]
    public TennisPlayer mPlayer2;			// A reference to the player script of the player 2
    [HideInInspector]
    public InfosPlayer m_InfoPlayer2;		// The infos for this player

    // Public params
    public GameGUIButton m_HUD;					// A reference to the GUI manager
    public TennisCamera m_TennisCamera;			// A reference to the camera who follows the player
    public Ball mBallRef;							// A reference to the Ball script
    public LateHitParams m_LateHitParams;
    public GameSkills m_PlayerGameSkills;
    public GameSkills m_AIGameSkills;
    public ServingParams m_ServingParams ;		// A reference to the Default Parameters
    
    // Internal flags
    [HideInInspector]
    public bool mGameIsOver;				// Set when the game is almost over
    [HideInInspector]
    public bool isJustHit;

    // References to objects
    public GameObject m_TennisPlayerPrefabRef;		// Prefabs to instantiate the players
    [HideInInspector]
    public GameObject mServeSpotDownLeft;			// A reference to the spot for serving from bottom/left (human)
    [HideInInspector]
    public GameObject mServeSpotDownRight;			// A reference to the spot for serving from bottom/right (human)
    [HideInInspector]
    public GameObject mServeSpotTopLeft;			// A reference to the spot for serving top/left (AI)
    [HideInInspector]
    public GameObject mServeSpotTopRight;			// A reference to the spot for serving top/right (AI)

    // Net base
    [HideInInspector]
    public GameObject mNetSpotDownLeft;
    [HideInInspector]
    public GameObject mNetSpotDownRight;
    [HideInInspector]
    public GameObject mNetSpotTopLeft;
    [HideInInspector]
    public GameObject mNetSpotTopRight;

    // Global game params
    private ACTION_AFTER_RESTART mActionToDo;					// Determines what to do on restart
    private static TennisManager instance;							// Unique instance of this class
    private int playerCount;										// How many players are playing
    private int mTypeGround;

    // Match state
    private int mNumberOfBounces;
    private int mTeamWhoHits;
    private int mNumberOfFaults;
    private bool mMustServeRight;
    private bool mPlaying;
    private bool mIsScreenWinLose;
    private bool mWaitForRestart;
    private bool mNetWasHitOnServe;
    private bool m_LastHitWasNet;
    private bool mTeam1Serving;
    private bool mIsInTieBreak;
    private bool mGameIsPaused;
    private bool mFadeToBlack;
    private bool mGlobalPaused;
    private bool mShowScoreCamScheduled;
    private bool mIsShowingScore;
    private bool m_IsPerfectServe;
    private bool m_ForcePerfectShot;

    // Physics
    private Vector3 m_GameGravity;
    private Vector3 m_SmashGravity;
    private Vector3 mBallImpulse;
    private Vector3 mThrowBallVelocity;
    private float mBallRadius;
    private float mG;
    private float mTimerRestart;

    // Court colliders
    private GameObject mColliderServeLeftTop;
    private GameObject mColliderServeRightTop;
    private GameObject mColliderBackTop;
    private GameObject mColliderServeLeftDown;
    private GameObject mColliderServeRightDown;
    private GameObject mColliderBackDown;
    private GameObject mTargetServeSpotQ1;
    private GameObject mTargetServeSpotHumanMin;
    private GameObject mTargetServeSpotHumanMax;
    private GameObject mTargetPerfectServeSpotHuman;
    private GameObject mCorridorTopLeft;
    private GameObject m_Net;

    // Match durations
    private float m_MatchCurrentDuration;
    private float m_WholeMatchDuration;

    // Audio
    private FabricManagerExt m_AudioManager;

    // Game Constants
    public float m_GameSpeed = 5f;				// Gravity to apply
    public float m_SmashSpeed = 50f;			// Gravity to apply
    public float m_MomentunBarRunningFactor = 0.2f;
    public float m_MomentunBarSpeed = 0.1f;
    public float m_HitBallFrontDistance = 3.0f;
    public float m_HitBallBackDistance = 1.0f;
    public float m_PerfectHitChance = 100f;
    private GameSettings m_GameSettings = new GameSettings();

    // Module-level constants
    private int mNbRound = 3;   // determine Nombre de set

    private Vector3 m_DefaultGravity = new Vector3(0, -9.81f, 0);

    private Vector3 mBaseFarTargetPt = new Vector3();
    private Vector3 mBaseNearTargetPt = new Vector3();
    private float[] mCourtDimX = new float[3];          // Minimum, netX, Maximum
    private float[] mCourtDimY = new float[2];          // Minimum, netY
    private float[] mCourtDimZ = new float[5];          // Net, serveCenter, frontBase, baseMid, baseMax

    /// <summary>
    /// Indexed by the StrikeDirection values (Diagonal = 0, Straight = 1) through
    /// RandomlyPickOneOf. The weights should add up to 1 so that every pick lands inside the table.
    /// </summary>
    private float[] StrikeDirectionDistribution = new float[2] { 0.2f, 0.8f };   // diagonal, straight

    /// <summary>
    /// Both arrays stay zero until InitializeCourtPts fills them from the court colliders, so
    /// HumanHit aims at zero until InitMatch has run.
    /// </summary>
    private float[] mHumanTargetZ = new float[3] { 0, 0, 0 };        // nearLine, net, topBase
    private float[] mHumanTargetX = new float[3] { 0, 0, 0 };        // leftLine, center, rightLine - Left is the AI length
    private float mHitDistanceAfterRebound = 5f;                // Distance of after hit to return
    private float mHumanServiceNetClearance = 0.5f;             // Service net clearance for human serve [m]
    private float mHumanServiceIdealHitHeight = 3f;             // Height the service is hit at [m]
    private float HumanPlayerHitTolerance = 0.5f;               // Allowance of timing inaccuracy for human before error kicks in [m]
    private float HumanPlayerAzimuthErrorFactor = 10.0f * Mathf.Deg2Rad;     // Heading correction [rad/m]
    private float m_BallHeightForService = 3f;					// Ball height for service

    /// <summary>
    /// Seconds between the end of a point and ActAfterRestart: mTimerShowFear when either player is
    /// in the FEAR state, mTimerShowScore otherwise. The score display reuses mTimerShowScore.
    /// </summary>
    private float mTimerShowFear = 3.5f;                  // Timer of after hit
    private float mTimerShowScore = 2.5f;                 // Timer of after hit

    public GameObject Net
    {
        get { return m_Net; }
    }
    
    public bool LastHitWasNet
    {
        get { return m_LastHitWasNet; }
        set
        {
            m_LastHitWasNet = value;
        }
    }
    
    public Vector3 TargetServeSpotHuman
    {
        get { return mTargetServeSpotHumanMin.transform.position; }
    }

    // Playing set on
    public bool Playing
    {
        set
        {
            // Players are stopped only on a change from true to false. Setting false twice, or
            // setting true, leaves them alone.
            if (mPlaying && mPlaying != value)
            {
                mPlayer1.ForceStop();
                mPlayer2.ForceStop();
            }

            mPlaying = value;
        }
        get { return mPlaying; }
    }

    public float BallHeightForService
    {
        get { return m_BallHeightForService; }
    }

    public float GetLateHitLobChance(TennisPlayer i_Player)
    {
        if (i_Player.AmIHuman())
            return m_LateHitParams.m_LobChance;
        else
            return DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentLobChance;
    }

    public float GetLateHitWindowTime(TennisPlayer i_Player)
    {
        if (i_Player.AmIHuman())
            return m_LateHitParams.m_Time;
        else
            return DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentLateHitTime;
    }

    // Get TypeGround Value
    public int GetTypeGround()
    {
        return mTypeGround;
    }

    // Set TypeGround Value
    public void SetTypeGround(int Value)
    {
        mTypeGround = Value;
    }

    // Get Nb de round
    public int GetNbRound
    {
        get { return mNbRound; }
    }

    // Set Nb de round
    public void SetNbRound(int Value)
    {
        mNbRound = Value;
    }

    // Return the team index of a player or -1 if the parameter was wrong
    public int GetTeamPlayer(string iColor)
    {
        if (iColor == "red")
            return m_InfoPlayer1.sIdPlayer != -1 ? m_InfoPlayer1.sIdPlayer : -1;
        else if (iColor == "blue")
            return m_InfoPlayer2.sIdPlayer != -1 ? m_InfoPlayer2.sIdPlayer : -1;

        return -1;
    }

    // Reset infos of both players
    public void ResetPlayers()
    {
        m_InfoPlayer1.SetInfos(-1, 0, 0, "CPU", string.Empty, string.Empty);
        m_InfoPlayer2.SetInfos(-1, 0, 0, "CPU", string.Empty, string.Empty);
    }

    // Initialize the player's 1 infos
    public void InitPlayer1(int iIdPlayer, string iNamePlayer, string iURLPhotoFacebook, string iFacebookID)
    {
        if (m_InfoPlayer1.sIdPlayer != -1)
        {
            Debug.LogError("Player1 is already used.");
            return;
        }

        m_InfoPlayer1.sIdPlayer = iIdPlayer;
        m_InfoPlayer1.sNamePlayer = iNamePlayer;
        m_InfoPlayer1.sURLPhotoFacebook = iURLPhotoFacebook;
        m_InfoPlayer1.facebookID = iFacebookID;
    }
    
    // Initialize the player's 2 infos
    public void InitPlayer2(int iIdPlayer, string iNamePlayer, string iURLPhotoFacebook, string iFacebookID)
    {
        if (m_InfoPlayer2.sIdPlayer != -1)
        {
            Debug.LogError("Player2 is already used.");
            return;
        }

        m_InfoPlayer2.sIdPlayer = iIdPlayer;
        m_InfoPlayer2.sNamePlayer = iNamePlayer;
        m_InfoPlayer2.sURLPhotoFacebook = iURLPhotoFacebook;
        m_InfoPlayer2.facebookID = iFacebookID;
    }
    
    // Direction for ball's force
    public Vector3 ThrowBallVelocity
    {
        get { return mThrowBallVelocity; }
    }

    //Return unique instance of this class
    public static TennisManager Instance
    {
        get { return instance; }
    }

    // Team who hits on Ball
    public int TeamWhoHits
    {
        get { return mTeamWhoHits; }
        set { mTeamWhoHits = value; }
    }

    // Get and Set team who must hit the Ball
    public int TeamWhoReceives
    {
        // Maps team 1 to 2 and team 2 to 1. The setter stores the opposite of its argument as the
        // hitter, so TeamWhoReceives = 1 makes TeamWhoHits 2, and 3 also makes it 2.
        get { return mTeamWhoHits % 2 + 1; }
        set { mTeamWhoHits = value % 2 + 1; }
    }

    // Get and Set team who serves
    public int ServingTeam
    {
        get { return mTeam1Serving ? 1 : 2; }
        set { mTeam1Serving = value == 1; }
    }

    // Get and Set team who receives
    public int ReceivingTeam
    {
        get { return mTeam1Serving ? 2 : 1; }
        set { mTeam1Serving = value != 1; }   // 2 or invalid team id, choose 2 by default
    }

    // Reset the Nomber of Ball bounces
    public void ResetNbBallBounces()
    {
        mNumberOfBounces = 0;
    }

    // Function call when script is destroy
    public void OnDestroy()
    {
        if (m_AudioManager != null)
            m_AudioManager.m_AudioListener.enabled = true;
		
        // Only the live singleton restores default gravity and clears the shared state, so
        // destroying a duplicate leaves the running match's gravity and singleton as they are.
        if (instance == this)
        {
            Physics.gravity = m_DefaultGravity;
            instance = null;
            m_InfoPlayer2 = null;
            m_InfoPlayer1 = null;
        }
    }

    // When back to application check in perks if quest of span are done
    public void OnQuit()
    {
        // Runs while the players still exist. The Destroy calls below only take effect at the end
        // of the frame.
        mPlayer1.OnQuit();
        mPlayer2.OnQuit();
        GameplayManager.Instance.PlayerGamePerks.Clear();
        m_AudioManager.ChangeBank(FabricManagerExt.Group.UI_GROUP,true,false);

        // The match stops where it is: nothing of it plays on behind the menus
        Destroy(mBallRef.gameObject);
        Destroy(mPlayer1.gameObject);
        Destroy(mPlayer2.gameObject);
        Destroy(m_TennisCamera.gameObject);
        Destroy(gameObject);
    }

    /**********************************
     *              UNITY CALL BACK
     **********************************/

    //Awake called at the very beginning when the script is loaded
    private void Awake()
    {
        GameplayManager.Instance.m_Restart = Restart;
        GameplayManager.Instance.m_OnQuit = OnQuit;

        // Creation of singleton
        if (instance == null)
        {
            instance = this;

            // Initialisation des joueurs
            m_InfoPlayer2 = new InfosPlayer(-1, 0, 0, "CPU", string.Empty, string.Empty);
            m_InfoPlayer1 = new InfosPlayer(-1, 0, 0, "CPU", string.Empty, string.Empty);
            
            // Init colliders
            Transform lParent = RefManager.Instance.m_LayoutParent.FindChild("CourtCollider");
            if (lParent != null)
            {
                // Colliders of the top side
                Transform lSide = lParent.FindChild("_up");
                if (lSide != null)
                {
                    mColliderBackTop = lSide.FindChild("BackUp").gameObject;
                    mCorridorTopLeft = lSide.FindChild("CorridorUpLeft").gameObject;
                    mNetSpotTopLeft = lSide.FindChild("NetSpotTopLeft").gameObject;
                    mNetSpotTopRight = lSide.FindChild("NetSpotTopRight").gameObject;

                    mColliderServeLeftTop = lSide.FindChild("ServeLeftUp").gameObject;
                    mColliderServeRightTop = lSide.FindChild("ServeRightUp").gameObject;

                    mServeSpotTopLeft = lSide.FindChild("ServeSpotTopLeft").gameObject;
                    mServeSpotTopRight = lSide.FindChild("ServeSpotTopRight").gameObject;
                }
                
                lSide = lParent.FindChild("_down");
                if (lSide != null)
                {
                    mColliderBackDown = lSide.FindChild("BackDown").gameObject;
                    mNetSpotDownLeft = lSide.FindChild("NetSpotDownLeft").gameObject;
                    mNetSpotDownRight = lSide.FindChild("NetSpotDownRight").gameObject;

                    mColliderServeLeftDown = lSide.FindChild("ServeLeftDown").gameObject;
                    mColliderServeRightDown = lSide.FindChild("ServeRightDown").gameObject;

                    mServeSpotDownLeft = lSide.FindChild("ServeSpotDownLeft").gameObject;
                    mServeSpotDownRight = lSide.FindChild("ServeSpotDownRight").gameObject;
                }

                mTargetServeSpotQ1 = lParent.FindChild("ServeTargetSpot").gameObject;
                mTargetServeSpotHumanMin = lParent.FindChild("ServeTargetSpotHumanMin").gameObject;
                mTargetServeSpotHumanMax = lParent.FindChild("ServeTargetSpotHumanMax").gameObject;
                mTargetPerfectServeSpotHuman = lParent.FindChild("PerfectServeTargetSpotHuman").gameObject;

                // Collider du filet
                m_Net = lParent.FindChild("Net").gameObject;
            }
            else
            {
                Debug.LogError("Layout does not contain a object called 'Colliders'");
            }

            // Check if character exist
            if (GameplayManager.Instance.P1Character == null)
            {
                // Returning here leaves mPlayer1 and mPlayer2 unset, and also skips the audio
                // setup at the end of Awake.
                DRAVATRODebug.AssertFail(true, "P1Character == null");
                return;
            }

            if (GameplayManager.Instance.P2Character == null)
            {
                DRAVATRODebug.AssertFail(true, "P2Character == null");
                return;
            }

            // Init player infos
            ResetPlayers();
            // ResetPlayers must come first, because InitPlayer1 and InitPlayer2 refuse any slot
            // whose sIdPlayer is not -1. Player 1 always gets id 0, so it always becomes the human
            // player.
            InitPlayer1(0, "Player1", string.Empty, string.Empty);

            // Outside multiplayer, player 2 keeps sIdPlayer -1, which makes SetPlayer enable its
            // AI script.
            if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
                InitPlayer2(1, "Player2", string.Empty, string.Empty);

            // Create players
            PlayerManager.PooledVisual lVisualStruct = GameplayManager.Instance.GetPooledVisual(GameplayManager.Player.Player1);
            
            GameObject lVisual = lVisualStruct.m_Object;
            // The pooled visual is re-parented under a fresh player prefab instance. SetPlayer
            // then works on that parent, not on the visual.
            lVisual.transform.parent = (Instantiate(m_TennisPlayerPrefabRef, Vector3.zero, Quaternion.identity) as GameObject).transform;
            mPlayer1 = SetPlayer(lVisual.transform.parent.gameObject, "red");
            mPlayer1.SetupPlayer();
            mPlayer1.Visual = lVisualStruct;
            mPlayer1.name = GameplayManager.Instance.P1Character.Name;
            
            // Add Perk
			if (mPlayer1.AmIHuman())
			{
				((HumanTennisPlayer)mPlayer1).UsePerkArrow = true;
			}

            lVisualStruct = GameplayManager.Instance.GetPooledVisual(GameplayManager.Player.Player2);
            lVisual = lVisualStruct.m_Object;
            lVisual.transform.parent = (Instantiate(m_TennisPlayerPrefabRef, Vector3.zero, Quaternion.identity) as GameObject).transform;
            mPlayer2 = SetPlayer(lVisual.transform.parent.gameObject, "blue");
            mPlayer2.SetupPlayer();
            mPlayer2.Visual = lVisualStruct;
            mPlayer2.name = GameplayManager.Instance.P2Character.Name;
			
			// Add Perk
			if (mPlayer2.AmIHuman())
			{
				((HumanTennisPlayer)mPlayer2).UsePerkArrow = true;
			}
        }

        // The audio listener is turned off for the match and turned back on in OnDestroy.
        m_AudioManager = FabricManagerExt.Instance;
        if (m_AudioManager != null)
        {
            m_AudioManager.m_AudioListener.enabled = false;
            m_AudioManager.PlayMusic(FabricManagerExt.SoundEvent.NONE, true);
        }
    }   // Fin de Awake

    // Use this for initialization
    private void Start()
    {
        if (DivisionManager.Instance.SelectedMatch.Tennis.m_Scene != ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis)
        {
            m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ten_crowd);
        }

        // Set gravity
        m_GameGravity = new Vector3(0, -Mathf.Abs(m_GameSpeed), 0);
        m_SmashGravity = new Vector3(0, -Mathf.Abs(m_SmashSpeed), 0);
        // Set before GetReturnVelocity below, which reads Physics.gravity. Abs makes both
        // gravities point down whatever sign is entered, so m_GameSpeed 5 or -5 both give (0, -5,
        // 0).
        Physics.gravity = m_GameGravity;
        
        mBallRef = Instance.mBallRef;

        Vector3 lBallPos = new Vector3(0f, 0f, 0f);									// Ball held around its centre of mass
        Vector3 lTargetPos = new Vector3(0f, BallHeightForService, 1f);
        Vector3 lOffset = new Vector3(0, 0, 2);										// Target is at this offset from the ball

        // Fits y over z through (0,0), (1,3) and (2,0), giving y = -3z² + 6z with its apex at z 1,
        // y 3. With gravity 5 this gives vy = √(2·5·3) ≈ 5.48 and vz ≈ 0.91, so the toss peaks
        // exactly at BallHeightForService (3).
        mThrowBallVelocity = GetReturnVelocity(lBallPos, lTargetPos, lOffset);					// Take care, in our world y is the height
        // Dropping z turns this into a straight vertical toss; the peak height depends only on vy.
        mThrowBallVelocity.z = 0f;                                              // Horizontal flight vector of the ball in heads-on serve

        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
        {
            m_TennisCamera.SetForHeadToHead();
        }
        else
        {
            m_TennisCamera.SetForSinglePlayer();
        }

        InitMatch();

        HidePoints();
    }   // Fin de Start

    // Update is called once per frame
    private void Update()
    {
        // Counts every frame, including the pauses between balls and the score display.
        m_MatchCurrentDuration += Time.deltaTime;

        if (mWaitForRestart)
        {
            // Between two balls
            mTimerRestart -= Time.deltaTime;

            // The same timer serves two phases: the wait after a point (mWaitForRestart) and the
            // score display (mIsShowingScore). ShowScoreCam starts the second phase by clearing
            // mWaitForRestart and reloading the timer.
            if (mTimerRestart <= 0.0f)
                ActAfterRestart();
        }
        else if (mIsShowingScore)
        {
            // Auto show score cam back
            mTimerRestart -= Time.deltaTime;
            // A click ends the score display early.
            if (mTimerRestart <= 0.0f || Input.GetMouseButtonDown(0))
                GoBackToGameCam();
        }

		// Show the score cam when scheduled
		if(mShowScoreCamScheduled)
		{
			// This is checked after the timer block, so a schedule set by ActAfterRestart earlier
			// in this same Update is acted on in the same frame.
			ShowScoreCam();
		}
    }   // Fin de Update   
    
    // On est loose focus...!
    private void OnApplicationFocus(bool i_Focus)
    {
        if (!i_Focus)
        {
            m_HUD.OnPauseClick();
        }
    }

    private void OnApplicationPause(bool i_Pause)
    {

    }

    /**********************************
     *           GAME CONTROL
     **********************************/
    public void AllowPlayerCharge(int aTeam)
    {
        // A value of 0 disables charging for both players, as does any id other than 1 or 2.
        mPlayer1.AllowedToCharge = (aTeam == 1);
        mPlayer2.AllowedToCharge = (aTeam == 2);
    }

    public void PauseTheGame(string playerDisconnected)
    {}
    
    public void UnPauseTheGame()
    {}

    public bool IsGamePaused()
    {
        return mGlobalPaused;
    }

    public bool IsGameInPlay()
    {
        return !mWaitForRestart;
    }

    public void StartFadeToBlack()
    {		
    }

    // Callback called after the fade was done
    public void FadeIsDone()
    {
    }

    // Affect the tennis player script to a player prefab
    private TennisPlayer SetPlayer(GameObject iRefPlayer, string iTeamToCheck)
    {
        // A slot whose id is -1 gets the AI component enabled and the human one disabled. The
        // returned script comes from whichever component stays enabled.
        if (GetTeamPlayer(iTeamToCheck) == -1)
        {
            iRefPlayer.GetComponent<AITennisPlayer>().enabled = true;
            iRefPlayer.GetComponent<HumanTennisPlayer>().enabled = false;

            return iRefPlayer.GetComponent<AITennisPlayer>().GetPlayerScript();
        }
        else
        {
            iRefPlayer.GetComponent<AITennisPlayer>().enabled = false;
            iRefPlayer.GetComponent<HumanTennisPlayer>().enabled = true;

            return iRefPlayer.GetComponent<HumanTennisPlayer>().GetPlayerScript();
        }
    }
	
	// Check if there is a player or more
    private void CheckPlayerCount()
    {
        // Check if there is one player
        if (m_InfoPlayer1.sIdPlayer != -1)
            playerCount++;

        // Check if there is a second player
        if (m_InfoPlayer2.sIdPlayer != -1)
            playerCount++;
    }

    // Get a position of the point between the two players
    public Vector3 GetCameraTarget()
    {
        return mPlayer1.transform.position;
    }

    // Get and Show points for each player
    public void ShowPoints(int team1Point, int team2Point)
    {
    }

    // Hide points
    public void HidePoints()
    {
    }

    // Reset values to be ready for a fresh new game
    private void InitMatch()
    {
		mTeam1Serving = true;
		mMustServeRight = true;
		mWaitForRestart = false;
		mNetWasHitOnServe = false;
        m_LastHitWasNet = false;
		mGameIsOver = false;
		mIsScreenWinLose = false;
        m_ForcePerfectShot = false;
        mIsInTieBreak = false;
		mIsShowingScore = false;
        mGameIsPaused = false;
        mGlobalPaused = false;

        m_MatchCurrentDuration = 0.0f;
        m_WholeMatchDuration = 0.0f;
		
		ResetNbBallBounces();
		mNumberOfFaults = 0;
		TeamWhoHits = 1;

		// Paramétrage et Initialisation des players
		mPlayer1.InitPlayer(GetTeamPlayer("red"), 1, 1);
		mPlayer2.InitPlayer(GetTeamPlayer("blue"), 2, 2);
		// Turns player 2 to face player 1 across the net.
		mPlayer2.transform.eulerAngles = new Vector3(0, 180, 0);

		// Player 1 starts with serve
		mPlayer1.StartToServe();
		mPlayer2.StartToReceive();
		
		// Set visibility on both players
		mPlayer1.SetStartingSide(mMustServeRight, false);
		mPlayer2.SetStartingSide(mMustServeRight, false);
		
		// Set visibility on menu
        m_HUD.EnablePauseBtn(true);
        GameplayManager.Instance.GameIsEnded = false;
        // Game gravity must be in place before InitializeCourtPts, which captures it once into mG
        // for all trajectory predictions.
        Physics.gravity = m_GameGravity;
        InitializeCourtPts();

        // Invoked by name, so renaming PlayStigner stops the stinger without any compile error.
        Invoke("PlayStigner", 0.5f);

        // Tutorials
        if (!ProgressionManager.Instance.IsTutorialDone(ProgressionManager.eTutorial.knTennis))
        {
            // Open popup tutorial
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.TutorialInGame, Callback_TutorialInGame);
        }
    }

    private void PlayStigner()
    {
        if (DivisionManager.Instance.SelectedMatch.Tennis.m_Scene == ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis)
        {
            m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ambiance_ocean);
        }

        // Play jingle Stinger
        FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ten_start);
    }

    // Init the new match when the camera in on screen
    public void InitNewSet()
    {
        mActionToDo = ACTION_AFTER_RESTART.SHOW_SCORE_CAM;
	}

    // Change Serve Side
    public void ChangeServeSide()
    {
        // Toggles the serving team. The camera travel only runs when the serve passes to team 1.
        if (mTeam1Serving)
        {
            mTeam1Serving = false;
            mPlayer1.StartToReceive();
            mPlayer2.StartToServe();
        }
        else
        {
            m_TennisCamera.StartCamTravelingForServe();
            mTeam1Serving = true;
            mPlayer1.StartToServe();
            mPlayer2.StartToReceive();
        }
    }

    // Method call when a Set is over and game is end
	private void GoScreenWinLoose()
	{
        // Calculate the total score
        int player1Score = ScoreManager.Instance.GetScore_Game(1);
        int player2Score = ScoreManager.Instance.GetScore_Game(2);

        // Equal game scores take the else branch: player 1 plays the win animation and is listed
        // first. PlayerHasWon below uses a strict comparison and stays false.
        if(player1Score < player2Score)
		{
			mPlayer1.StartWinLose(false, 1);
			mPlayer2.StartWinLose(true, 2);
			GameplayManager.Instance.AddResultScreenCharacter(new GameplayManager.ResultScreenInfo(GameplayManager.Instance.P2Character.Visual, ScoreManager.Instance.TeamTotalPoints(2), ScoreManager.Instance.GetScore_Game(2), mPlayer2.AcesCount));
			GameplayManager.Instance.AddResultScreenCharacter(new GameplayManager.ResultScreenInfo(GameplayManager.Instance.P1Character.Visual, ScoreManager.Instance.TeamTotalPoints(1), ScoreManager.Instance.GetScore_Game(1), mPlayer1.AcesCount));
		}
        else
        {
            mPlayer1.StartWinLose(true, 1);
            mPlayer2.StartWinLose(false, 2);
            GameplayManager.Instance.AddResultScreenCharacter(new GameplayManager.ResultScreenInfo(GameplayManager.Instance.P1Character.Visual, ScoreManager.Instance.TeamTotalPoints(1), ScoreManager.Instance.GetScore_Game(1), mPlayer1.AcesCount));
            GameplayManager.Instance.AddResultScreenCharacter(new GameplayManager.ResultScreenInfo(GameplayManager.Instance.P2Character.Visual, ScoreManager.Instance.TeamTotalPoints(2), ScoreManager.Instance.GetScore_Game(2), mPlayer2.AcesCount));
        }        
        
        // Disable menu pause button
        m_HUD.EnablePauseBtn(false);
        GameplayManager.Instance.GameIsEnded = true;
        GameplayManager.Instance.PlayerHasWon = player1Score > player2Score ? true : false;
        // A single-player win shows the rewards popup instead of loading a result screen.
        if(GameplayManager.Instance.PlayerHasWon && GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);

            if(ScoreManager.Instance.HasPerfectGame(1))
            {
                QuantityBasedStruct lStruct = new QuantityBasedStruct(AchievementConfig.ITEM.TENNIS_PERFECTION, 1, 0);
                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TENNIS, lStruct);
            }
        }
        else
        {
            ApplicationConfig.SCREEN lScreen = ApplicationConfig.SCREEN.ResultTennisScreen;

            if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.MultiPlayer)
            {
                lScreen = ApplicationConfig.SCREEN.ResultTennisScreenMultiPlayer;
            }

            ApplicationManager.Instance.LoadScreen(lScreen);
        }        

        // [FLURRY] EVENT
        if (GameplayManager.Instance.Mode == GameplayManager.GameplayMode.SinglePlayer)
        {
            Dictionary<string, string> lParams = new Dictionary<string, string>();
            lParams.Add("0", ScoreManager.Instance.GetScore_Game(1).ToString());
            lParams.Add("1", ScoreManager.Instance.GetScore_Game(2).ToString());
            lParams.Add("2", m_WholeMatchDuration.ToString());
            lParams.Add("3", GameplayManager.Instance.PlayerHasWon.ToString());
            // Division and match indices are zero-based, so DivisionIndex 0 and MatchIndex 2 give
            // the event name "TennisDiv1Match3".
            FlurryManager.Instance.SendEventWithPAram("TennisDiv" + (DivisionManager.Instance.DivisionIndex + 1).ToString() + "Match" + (DivisionManager.Instance.MatchIndex + 1).ToString(), lParams);
        }
        
        // Set flag to set the screen
        mIsScreenWinLose = true;
	}

    private void GoBackToGameCam()
    {
        // Start the fade to black, disable the menu
        if (mGameIsOver)
        {
            // mIsScreenWinLose makes the end-of-match screen run only once, even if this is
            // reached again.
            if (!mIsScreenWinLose)
            {
                GoScreenWinLoose();
            }
        }
        else
        {
            // Between games, service restarts from the right side with no faults, the players are
            // re-placed, and ChangeServeSide hands the serve to the other team.
            StartFadeToBlack();
            
            // Put flag at the state for pause
            mIsShowingScore = false;

            // Change serve side
            mMustServeRight = true;
            mNumberOfFaults = 0;
            
            // Reset elements
            SetGoodPlayerAtServe();

            // Set visibility on both players
            mPlayer1.SetStartingSide(mMustServeRight, false);
            mPlayer2.SetStartingSide(mMustServeRight, false);

            // Change service side
            ChangeServeSide();

            // Remove BLACK
            mGameIsPaused = false;

            m_TennisCamera.StopTextAnimation();
        }

        // Display point
        if (!mIsScreenWinLose)
            ScoreManager.Instance.ShowCurrentPoints();
    }

    // Put each player on its side according to the number of games played
    private void SetGoodPlayerAtServe()
    {
        // Determine how much game was played
        int nbGamePlayed = ScoreManager.Instance.GetNumberOfGames() + 1;
        // Games 1, 2 and 5 (counting the one about to start) want real ids 1 and 2 on court; all
        // other games want 3 and 4.
        if ((nbGamePlayed == 1) || (nbGamePlayed == 2) || (nbGamePlayed == 5))
        {
            if (mPlayer1.GetRealID() != 1)
                VerticalSwap(1);
            if (mPlayer2.GetRealID() != 2)
                VerticalSwap(2);
        }
        else
        {
            if (mPlayer1.GetRealID() != 3)
                VerticalSwap(1);
            if (mPlayer2.GetRealID() != 4)
                VerticalSwap(2);
        }
    }

    // Called after a delay once ball was out for 
    private void ActAfterRestart()
    {
        // Gravity for game
        Physics.gravity = m_GameGravity;

        // Stop perfect shot if it was one
        m_ForcePerfectShot = false;

        // A second serve keeps the serving side and the fault count. START_NEW_SERVE goes through
        // PointIsOver, which clears the faults and switches side.
        if (mActionToDo == ACTION_AFTER_RESTART.SECOND_SERVE)
        {
            AllowPlayerCharge(0);
            mWaitForRestart = false;
            mPlayer1.RestartPoint();
            mPlayer2.RestartPoint();
            PlaceAfterServe();
        }
        else if (mActionToDo == ACTION_AFTER_RESTART.START_NEW_SERVE)
        {
            AllowPlayerCharge(0);

            // Changement de côté à chaque fin de jeu
            VerticalSwap(ReceivingTeam);

            // Preparing to swap sides of feild
            PointIsOver();

            // Og to serve placement for a new turn
            mWaitForRestart = false;
            mPlayer1.RestartPoint();
            mPlayer2.RestartPoint();

            PlaceAfterServe();
        }
        else if (mActionToDo == ACTION_AFTER_RESTART.SHOW_SCORE_CAM)
        {
            AllowPlayerCharge(0);
            // mWaitForRestart stays set here; ShowScoreCam clears it.
            ScheduleShowScoreCam();
        }
    }

    // Schedule the score cam for the next frame
    private void ScheduleShowScoreCam()
    {
        // The duration is frozen at the last score display, and that value is what
        // GoScreenWinLoose reports.
        m_WholeMatchDuration = m_MatchCurrentDuration;
        mShowScoreCamScheduled = true;
    }

    private void ShowScoreCam()
    {
        mShowScoreCamScheduled = false;
        m_TennisCamera.StopTextAnimation();

        // Reset the trail of the ball
        TennisFXManager.Instance.CancelTrail();

        // Raise flag to pause the game
        mGameIsPaused = true;

        // We want to obscure the screen before closing the court
        StartFadeToBlack();

        // Put flag at the state for pause
        mIsShowingScore = true;

        // Set flag waitting to restart
        mWaitForRestart = false;
        // From now on Update counts this timer down in the mIsShowingScore branch, then calls
        // GoBackToGameCam.
        mTimerRestart = mTimerShowScore;
    }

    // Swap the side of a team, no swap is done
    private bool VerticalSwap(int aTeamId)
    {
        // True if meets the criteria
        bool lIsSwaping = false;

        return lIsSwaping;
    }

    // Place player according to them serve or not and their side
    private void PlaceAfterServe()
    {
        // Set players serving and receiving
        if (mTeam1Serving)
        {
            m_TennisCamera.StartCamTravelingForServe();
            mPlayer1.StartToServe();
            mPlayer2.StartToReceive();
        }
        else
        {
            mPlayer1.StartToReceive();
            mPlayer2.StartToServe();
        }

        // Set visibility on both players
        mPlayer1.SetStartingSide(mMustServeRight, false);
        mPlayer2.SetStartingSide(mMustServeRight, false);
    }

    /*
     * Method call by gameplay manager when game is restart 
     * from the ResultScreen.
     */
    public void Restart()
    {
        // Init score
        ScoreManager.Instance.StartNewGame();
        GameplayManager.Instance.ClearResultScreenCharacter();

        // Go to basic step
        InitMatch();
    }

    /**********************************
    *             COLLISION
    **********************************/

    // When the ball bounces on a server field
    public void BallCollisionForServe(Collider iCollider)
    {
        // Collisions between the end of a point and ActAfterRestart are ignored, so a ball still
        // rolling cannot score twice.
        if (!mWaitForRestart)
        {
            // The first time that the ball touches the floor it's for serve so we don't incremente the counter
            if (iCollider.gameObject != Net)
                mNumberOfBounces++;
            
            // Net contacts never count as a bounce; they only mark the serve as a possible let.
            if (iCollider.gameObject == Net)
            {
                mNetWasHitOnServe = true;

                // Play sound
                m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ball_net);
            }
            else if (!IsServeIsOut(iCollider))
            {
                TennisFXManager.Instance.CreateABallBounce();

                // The second serve is playing, player made a fault and made new fault
                if (mNetWasHitOnServe)
                {
                    // A net touch followed by the correct box is a let. The serve is replayed
                    // through SECOND_SERVE without adding to mNumberOfFaults.
                    mActionToDo = ACTION_AFTER_RESTART.SECOND_SERVE;
                    RestartPoint();
                    Playing = false;
                }
            }
            else
            {
                // Play sound
                m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ball_out);

                ServeIsOut();
                Playing = false;
            }
            if (FabricManagerExt.Instance != null)
            {
                // isJustHit is cleared only by a floor collider not named "Outside", and only
                // while an audio manager exists.
                if (isJustHit == true)
                {
                    if (iCollider.tag == "Floor")
                    {
                        if (iCollider.name != "Outside")
                        {
                            isJustHit = false;
                        }
                    }
                }
            }
        }

    }   // Fin de BallCollisionForServe

    // Manage Service out
    private void ServeIsOut()
    {
        // Increment numberOfFaults
        mNumberOfFaults++;

        // The first fault replays the serve; the second gives the point to the receiver through
        // BallIsOut. The counter goes back to 0 in PointIsOver and GoBackToGameCam.
        if (mNumberOfFaults == 1)
        {
            m_TennisCamera.PlayTextAnimation("Fault");

            // First fault, launch a second serve
            mActionToDo = ACTION_AFTER_RESTART.SECOND_SERVE;
            RestartPoint();
        }
        else if (mNumberOfFaults == 2)
        {
            // Second fault, new point
            m_TennisCamera.PlayTextAnimation("Double fault");
            BallIsOut();
        }

        TennisFXManager.Instance.CreateAWrongBounce(LocalizationManager.Instance.GetString("id_Tennis_Out"));
    }

    // Ball collision with fields
    public void BallCollision(Collider iCollider)
    {
        if (!mWaitForRestart)
        {
            // The first time that the ball touches the floor it's for serve so we don't incremente the counter
            if (iCollider.gameObject != Net)
                mNumberOfBounces++;

            // Second serve situation
            if (mNetWasHitOnServe)
            {
                if ((iCollider.gameObject == mColliderServeLeftTop) && (mMustServeRight) ||
                    (iCollider.gameObject == mColliderServeRightTop) && (!mMustServeRight))
                {
                    //Play sound
                    m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ball_let);
                    TennisFXManager.Instance.CreateABallBounce();

                    // The second serve is playing, player could hit the ball
                    mActionToDo = ACTION_AFTER_RESTART.SECOND_SERVE;
                    RestartPoint();
                    Playing = false;
                }
                else
                {
                    //Play sound
                    m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ball_out);

                    ServeIsOut();
                    Playing = false;
                }
            }
            else
            {
                // A second bounce after a hit gives the point to the hitter. Net contacts are not
                // counted, and the counter restarts at every hit or serve.
                if (mNumberOfBounces == 2)
                {
                    TennisFXManager.Instance.CreateABallBounce();

                    // Good another turn in game: new turn
                    mActionToDo = ACTION_AFTER_RESTART.START_NEW_SERVE;
                    BallMadeTwoBounces();
                }
                else if (mNumberOfBounces == 1)
                {
                    // Verify if the ball is in or out
                    if (Playing && IsBallIsOut(iCollider))
                    {
                        //Play sound
                        m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ball_out);

                        // Checked only on the first bounce and only while Playing. An out ball
                        // gives the point to the other team.
                        BallIsOut();
                        Playing = false;
                    }
                    else
                    {
                        TennisFXManager.Instance.CreateABallBounce();
                    }
                }
            }

            if (FabricManagerExt.Instance != null)
            {
                if (isJustHit == true)
                {
                    if (iCollider.tag == "Floor")
                    {
                        if (iCollider.name != "Outside")
                        {
                            isJustHit = false;
                        }
                    }
                }
            }
        }
    }   // Fin de BallCollision
	
    // Return true if the ball is out
    private bool IsServeIsOut(Collider iCollider)
    {
        // Check if he hit the side
        if (TeamWhoHits == 1)
		{
            // Team 1 serves into the top boxes: ServeLeftTop when mMustServeRight, ServeRightTop
            // otherwise. Team 2 uses the down boxes the other way round. Any other collider counts
            // as a fault.
            if ((iCollider.gameObject == mColliderServeLeftTop) && (mMustServeRight) ||
                (iCollider.gameObject == mColliderServeRightTop) && (!mMustServeRight))
            {
                return false;
            }
        }
        else
        {
            if ((iCollider.gameObject == mColliderServeRightDown) && (mMustServeRight) ||
                (iCollider.gameObject == mColliderServeLeftDown) && (!mMustServeRight))
            {
                return false;
            }
        }

        return true;
    }

    // Return true if the ball is out
    private bool IsBallIsOut(Collider iCollider)
    {
        // Check if he hit the side
        if (TeamWhoHits == 1)
        {
            // A shot by team 1 must land on the top back or service colliders, and a shot by team
            // 2 on the down ones. Every other collider, corridors included, counts as out.
            if ((iCollider.gameObject == mColliderBackTop) || (iCollider.gameObject == mColliderServeLeftTop) || 
                (iCollider.gameObject == mColliderServeRightTop))
            {
                return false;
            }
        }
        else
        {
            if ((iCollider.gameObject == mColliderBackDown) || (iCollider.gameObject == mColliderServeLeftDown) ||
                (iCollider.gameObject == mColliderServeRightDown))
            {
                return false;
            }
        }

        return true;
    }

    /**********************************
    * BALL BOUNCE AND PLAYER'S MANAGER
    **********************************/

    // Reset data when register a point
    private void RestartPoint()
    {
        ResetPointVars();
    }

    // Ball made two bounces, determine who wins the point
    private void BallMadeTwoBounces()
    {
        // No point is awarded while the score display has the game paused.
        if (!mGameIsPaused)
        {
            TennisFXManager.Instance.CancelTrail();

            // Figure out who scores a point
            if (TeamWhoHits == 1)
                ScoreManager.Instance.GainPoint(1);
            else
                ScoreManager.Instance.GainPoint(2);

            // Shows the smash FX for an unreturned serve (receiver HitBallCount 0). An ace already
            // showed it when served, so m_IsPerfectServe skips it here; the flag stays set until
            // the next serve.
            if (!m_IsPerfectServe)
            {
                // Serve not touched by the receiver
                if (ServingTeam == 1)
                {
                    if (mPlayer2.HitBallCount == 0)
                    {
                        mPlayer1.PlayFXPerfectSmash();
                    }
                }
                else
                {
                    if (mPlayer1.HitBallCount == 0)
                    {
                        mPlayer2.PlayFXPerfectSmash();
                    }
                }
            }

            // Reset the variables and start setup for next point
            ResetPointVars();

            // Reset haze of players
            if (mPlayer1.GetState != TennisPlayer.STATE.FEAR)
                mPlayer1.ForceStop();
            if (mPlayer2.GetState != TennisPlayer.STATE.FEAR)
                mPlayer2.ForceStop();
        }
    }

    // The ball was out and add points to player
    private void BallIsOut()
    {
        // Guarded like BallMadeTwoBounces. Here the point goes to the side that did not make the
        // last hit.
        if (!mGameIsPaused)
        {
            TennisFXManager.Instance.CancelTrail();

            // New turn
            mActionToDo = ACTION_AFTER_RESTART.START_NEW_SERVE;

            // Figure out who scores a point
            if (TeamWhoHits == 1)
                ScoreManager.Instance.GainPoint(2);
            else
                ScoreManager.Instance.GainPoint(1);

            // Picks the message: a ball that last touched the net shows the net text, and any
            // other out ball shows the out text.
            if (m_LastHitWasNet)
            {
                TennisFXManager.Instance.CreateAWrongBounce(LocalizationManager.Instance.GetString("id_Tennis_Net"));
            }
            else
            {
                TennisFXManager.Instance.CreateAWrongBounce(LocalizationManager.Instance.GetString("id_Tennis_Out"));
            }

            // Prepare to show score
            ResetPointVars();

            // Reset haze of players
            if (mPlayer1.GetState != TennisPlayer.STATE.FEAR)
                mPlayer1.ForceStop();
            if (mPlayer2.GetState != TennisPlayer.STATE.FEAR)
                mPlayer2.ForceStop();
        }
    }

    // When a point is over
    private void PointIsOver()
    {
        // Reset fault to 0
        mNumberOfFaults = 0;

        // Swap the serving side
        mMustServeRight = !mMustServeRight;

        // Set visibility on both players
        mPlayer1.SetStartingSide(mMustServeRight, false);
        mPlayer2.SetStartingSide(mMustServeRight, false);
    }

    // Reset point variable to replace the player before serving again
    private void ResetPointVars()
    {
        // Reset last hits
        m_LastHitWasNet = false;
        mNetWasHitOnServe = false;

        // Reset attributess to get ready for serve
        ResetNbBallBounces();

        // Change the state
        mWaitForRestart = true;
        // With the defaults, the next serve comes after 3.5 s when either player is frightened,
        // and after 2.5 s otherwise.
        mTimerRestart = mPlayer1.GetState == TennisPlayer.STATE.FEAR || mPlayer2.GetState == TennisPlayer.STATE.FEAR ? mTimerShowFear : mTimerShowScore;

        // Reset the fatigue of players
        if (mPlayer1 != null && mPlayer1 is AITennisPlayer)
            ((AITennisPlayer)mPlayer1).ResetFatigue();
        if (mPlayer2 != null && mPlayer2 is AITennisPlayer)
            ((AITennisPlayer)mPlayer2).ResetFatigue();
    }

    // Start another point and return if the player can serve
    public bool ServeTheBall(int iHittingTeam, TennisPlayer i_Player)
    {
        // Sound Value
        m_AudioManager.PlaySFX_3D(FabricManagerExt.SoundEvent.ball_racket, mBallRef.gameObject);

        // Mark ball as served
        Playing = true;

        // Reset any bounce count, and then record the hitting team
        ResetNbBallBounces();

        // Determine who takes the next hit
        TeamWhoHits = iHittingTeam;

        Vector3 lFrom = mBallRef.transform.position;
        Vector3 lTarget;
        Vector3 lPlanTo;
        if (i_Player.AmIHuman())
        {
            Vector3 lCurrentBallPos = mBallRef.GetRef().transform.position;
            // The ideal strike point is 3.25 above the server's position. lDist is how far the
            // ball is above it, and is negative below it.
            Vector3 lIdealStrikingBallPos = i_Player.transform.position + (Vector3.up * 3.25f);
            float lDist = lCurrentBallPos.y - lIdealStrikingBallPos.y;
            // With the default m_MissDistance 1.5, a ball 1.5 or more above the ideal point
            // misses; a ball below it never misses here. Playing, the bounce count and TeamWhoHits
            // are already set when this returns false.
            if (lDist >= 0 && (lDist >= m_ServingParams.m_MissDistance))
            {
                return false;
            }

            m_IsPerfectServe = false;
            // With the default m_PerfectDistance 0.5, a ball from 0.5 below to 0.5 above the ideal
            // point may ace. m_AceChance is a percentage rolled against Random.Range(0, 100), so
            // 10 means about one serve in ten.
            if(Mathf.Abs(lDist) <= m_ServingParams.m_PerfectDistance)
            {
                // See if chances to ace
                if (UnityEngine.Random.Range(0.0f, 100.0f) <= m_ServingParams.m_AceChance)
                {
                    // The smash gravity set below must be active before GetReturnVelocity at the
                    // end of this method, which solves the serve for the current Physics.gravity.
                    // ActAfterRestart puts game gravity back.
                    QuantityBasedStruct lStruct = new QuantityBasedStruct(AchievementConfig.ITEM.TENNIS_ACES, 1, 0);
                    AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TENNIS, lStruct);

                    // Flag
                    m_IsPerfectServe = true;

                    // Change the gravity
                    Physics.gravity = m_SmashGravity;

                    // Show perfect smash
                    i_Player.PlayFXPerfectSmash();
                    i_Player.AcesIncrement();

                    // Set pheysics to take 2nd hit
                    if (i_Player == mPlayer1)
                        mPlayer2.collider.enabled = true;
                    else
                        mPlayer1.collider.enabled = true;
                }
            }

            // Set fall point
            if (m_IsPerfectServe)
            {
                lTarget = mTargetPerfectServeSpotHuman.transform.position;
            }
            else
            {
                // Override the height of the ball
                lFrom.y = mHumanServiceIdealHitHeight;
                // The ball itself is moved to the overridden height, so the solved velocity starts
                // from where the ball really is.
                mBallRef.GetRef().transform.position = lFrom;

                // The landing spot is uniform along the segment from the Min marker to the Max
                // marker.
                Vector3 lSpace = mTargetServeSpotHumanMax.transform.position - mTargetServeSpotHumanMin.transform.position;
                float lDistance = UnityEngine.Random.Range(0f, lSpace.magnitude);
                lTarget = mTargetServeSpotHumanMin.transform.position + (lSpace.normalized * lDistance);
            }

            // Each coordinate of the authored spot is negated when the ball's coordinate on that
            // axis is positive or zero, and kept when it is negative. This lets one marker serve
            // both court halves and both sides.
            lTarget.x *= -Mathf.Sign(mBallRef.transform.position.x);
            lTarget.z *= -Mathf.Sign(mBallRef.transform.position.z);
            // Ordinary serves drift up to 1 unit sideways. The point built next is where the
            // straight line from lFrom to lTarget crosses the net plane mCourtDimZ[2]. Its height
            // is the interpolated height plus 0.1, but at least net top plus
            // mHumanServiceNetClearance. Example: from z -12, y 3 to z 6, y 0 with the net plane
            // at 0 gives 1.1, raised to 1.5 when the net top is 1.
            lTarget.x += m_IsPerfectServe ? 0 : RandomBoundedNormal3Sigma();

            // Calculate intermediate up & down to net
            lPlanTo = new Vector3(
                ((lTarget.x - lFrom.x) * (mCourtDimZ[2] - lFrom.z) / (lTarget.z - lFrom.z)) + lFrom.x,
                Mathf.Max(((lTarget.y - lFrom.y) * (mCourtDimZ[2] - lFrom.z) / (lTarget.z - lFrom.z)) + lFrom.y + 0.1f, mCourtDimY[1]+mHumanServiceNetClearance),
                mCourtDimZ[2]);
        }
        else
        {
            // The AI ace chance is also a percentage, taken from the selected match.
            m_IsPerfectServe = false;
            // See if chances to ace
            if (UnityEngine.Random.Range(0.0f, 100.0f) <= DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentAceChance)
            {
                // Flag
                m_IsPerfectServe = true;

                // Change the gravity
                Physics.gravity = m_SmashGravity;

                // Show perfect smash
                i_Player.PlayFXPerfectSmash();
                i_Player.AcesIncrement();

                // Set pheysics to take 2nd hit
                if (i_Player == mPlayer1)
                    mPlayer2.collider.enabled = true;
                else
                    mPlayer1.collider.enabled = true;
            }

            float lVal2 = 0;
            // Mirrored like the human target, then spread by up to 2 units in x and in z from one
            // pair of bounded normal samples.
            lTarget = mTargetServeSpotQ1.transform.position;
            lTarget.x *= -Mathf.Sign(mBallRef.transform.position.x);
            lTarget.z *= -Mathf.Sign(mBallRef.transform.position.z);
            lTarget.x += RandomBoundedNormal3Sigma(ref lVal2) * 2.0f;
            lTarget.z += lVal2 * 2.0f;

            // Calculate intermediate
            lPlanTo = new Vector3(((lTarget.x - lFrom.x) * (mCourtDimZ[2] - lFrom.z) / (lTarget.z - lFrom.z)) + lFrom.x,
                                    Mathf.Max(((lTarget.y - lFrom.y) * (mCourtDimZ[2] - lFrom.z) / (lTarget.z - lFrom.z)) + lFrom.y + 0.1f, mCourtDimY[1]+LinearNetClearance(Mathf.Abs(lFrom.z)-mCourtDimZ[2], i_Player.UpperTargetNetClearance)),
                                    mCourtDimZ[2]);
        }

        // Make her fly
        mBallImpulse = GetReturnVelocity(lFrom,
                                         lPlanTo,
                                         lTarget);

        // Swing the racket
        mBallRef.WasServed(mBallImpulse, lTarget);

        // Run to where the service was originated
        lFrom.y = mBallRef.transform.position.y;
        // The receiver's run target is one fifth of the way from the first bounce to the predicted
        // second landing (see GetOptimalRunSpot).
        Vector3 lTargetVect = GetOptimalRunSpot(mBallImpulse, mBallRef.transform.position);                   

		// Person receiving runs to it
		TennisPlayer lNearestPlayer = FindNearestPlayer(iHittingTeam);;
        
        // Get ready to get the ball
        AllowPlayerCharge(TeamWhoReceives);
        // After an ace the receiver plays the fear reaction instead of running.
        if (!m_IsPerfectServe)
            lNearestPlayer.RunToPoint(lTargetVect, true);
        else
            lNearestPlayer.Fear();

        // Show trajectory of ball
        TennisFXManager.Instance.ServeBallHit(m_IsPerfectServe);

        // Call animation to go to the reveal swing
        if(ServingTeam == 1)
            m_TennisCamera.StartCamTravelingAfterServe();

        return true;
    }	// Fin de ServeTheBall

    private TennisPlayer FindNearestPlayer(int iHittingTeam)
    {
        // Returns the player not on iHittingTeam rather than the closest one: team 1 maps to
        // mPlayer2, and any other value maps to mPlayer1.
        return iHittingTeam == 1 ? mPlayer2 : mPlayer1;
    }

    public bool IsDashNecessary(TennisPlayer aPlayer, Vector3 aDest, Vector3 aBallOrigin, Vector3 aBallVelocity)
    {
        // Both times use the player's distance to aDest. Example: 6 units away with a ball
        // horizontal speed of 12 gives 0.5 s; a running speed of 6 gives 1 s, so with any
        // ReadyingTime ≥ 0 the player must dash.
        Vector2 lDest = new Vector2(aDest.x, aDest.z);

        // Time til the ball gets there
        float lBtP = Vector2.Distance((new Vector2(aPlayer.transform.position.x, aPlayer.transform.position.z)), lDest) / (new Vector2(aBallVelocity.x, aBallVelocity.z).magnitude);

        // Time til player gets there
        float lPtB = Vector2.Distance((new Vector2(aPlayer.transform.position.x, aPlayer.transform.position.z)), lDest) / aPlayer.RunningSpeed;

        // Compare to see if time til player gets there is greater than the time til the ball gets there
        return (lPtB + aPlayer.ReadyingTime > lBtP);
    }

    // AI player hit the ball
    public void HitTheBall(int iHittingTeam, Vector3 iBallImpulse, bool bIsAI, bool bIsPartnerToHuman, TennisPlayer aHittingPlayer)
    {
		// swingAndMissProb is a fraction from 0 to 1, compared with Random.value.
		bool lMiss = UnityEngine.Random.value <= m_GameSettings.swingAndMissProb;

		// Humans never miss here. When the AI misses nothing changes: the ball keeps its flight,
		// and the previous hitter stays in TeamWhoHits.
		if((!bIsAI) || (!lMiss))
		{
            if (m_AudioManager != null)
            {
                // Sound Value
                m_AudioManager.PlaySFX_3D(FabricManagerExt.SoundEvent.ball_racket, mBallRef.gameObject);
            }
		
			// Determine who takes the next hit
			TeamWhoHits = iHittingTeam;

            // Get ready to get the ball
            AllowPlayerCharge(TeamWhoReceives);

			// Clear the bounce counter.
			ResetNbBallBounces();
			
			mBallImpulse = iBallImpulse;
			Vector3 lNetAttackRunSpot;
	      	float lTimeToNet, lYatNet;
            // The out values are NaN when the shot does not fly toward the net plane.
            Vector3 lTarget = GetOptimalRunSpot(mBallImpulse, mBallRef.transform.position, out lTimeToNet, out lYatNet, out lNetAttackRunSpot);

			// The ball is hit and flies towards the other team
            mBallRef.WasHit(mBallImpulse);

            // Make FX when ball shot
            TennisFXManager.Instance.CreateABallHit(aHittingPlayer);

            if (aHittingPlayer.PowerLevel == PowerBarController.PowerLvlType.Pwr3)
            {
                m_TennisCamera.ShakeItBaby();
            }

            TennisPlayer lPlayerToGoAtNet = FindNearestPlayer(iHittingTeam);
            // Both come from FindNearestPlayer with the same team, so they are the same receiver.
            TennisPlayer lPlayerIdle = FindNearestPlayer(iHittingTeam);
            // A NaN fYatNet fails the height test, so GoForTheNet is false whenever there is no
            // net crossing.
            bool lGoForTheNet = GoForTheNet(lPlayerToGoAtNet, lTimeToNet, lYatNet, lNetAttackRunSpot);
            if (lGoForTheNet)
            {
                lPlayerToGoAtNet.RunToPoint(lNetAttackRunSpot, true);
				if(lPlayerToGoAtNet!=lPlayerIdle)
				{
                    lPlayerIdle.RunToPoint(lTarget, true);
					lPlayerIdle.MustDash = IsDashNecessary(lPlayerIdle, lTarget, mBallRef.transform.position, mBallImpulse);
				}
            }
            else
			{
				// Get ready to intercept the shot if they can get there (dive)
				lPlayerIdle.RunToPoint(lTarget, true);
				lPlayerIdle.MustDash = IsDashNecessary(lPlayerIdle, lTarget, mBallRef.transform.position, mBallImpulse);
			}

			// Idlers hang back
			// find whos not in lPlayerToGoAtNet and is not the lPlayerIdle since that is the player not near the webb at this point.
			if(mPlayer1.TeamIndex != iHittingTeam)
			{
				if((mPlayer1 != lPlayerToGoAtNet) && (mPlayer1 != lPlayerIdle))
				{
					mPlayer1.RunToPoint(mPlayer1.transform.position, true);
				}
			}
			else
			{
				if((mPlayer2 != lPlayerToGoAtNet) && (mPlayer2 != lPlayerIdle))
				{
					mPlayer2.RunToPoint(mPlayer2.transform.position, true);
				}
			}

            // Signal to return to the waiting spots
            TennisPlayer lWaiter;
            Vector3 lWaitingSpot1, lWaitingSpot2;

            // The hitter goes back to the nearer of its own two serve spots: the down spots for
            // team 1, the top ones for team 2.
            if (mPlayer1.TeamIndex == iHittingTeam)
            {
                lWaiter = mPlayer1;
                lWaitingSpot1 = mServeSpotDownLeft.transform.position;
                lWaitingSpot2 = mServeSpotDownRight.transform.position;
            }
            else
            {
                lWaiter = mPlayer2;
                lWaitingSpot1 = mServeSpotTopLeft.transform.position;
                lWaitingSpot2 = mServeSpotTopRight.transform.position;
            }

			lWaiter.MustDash = false;
			if(Vector3.Distance(lWaiter.transform.position, lWaitingSpot1) < Vector3.Distance(lWaiter.transform.position, lWaitingSpot2))
            	lWaiter.ReturnToWaitingSpot(lWaitingSpot1);
			else
				lWaiter.ReturnToWaitingSpot(lWaitingSpot2);
		}
    }   // Fin de HitTheBall

    // Determine if ball need to server fields
    public bool IsServingRight()
    {
        return mMustServeRight;
    }

    // Determine if it's necessary hit
    public bool MustHitTheBall()
    {
        bool lMustHit = true;

        if (mNetWasHitOnServe)
            lMustHit = false;

        return lMustHit;
    }
    
    public bool IsNextShotPerfect
    {
        set
        {
            m_ForcePerfectShot = value;
        }
        get
        {
            return m_ForcePerfectShot;
        }
    }

    // Set flag to true tell to MatchFeedback script to start the tie break
    public void StartTieBreak()
    {
        mIsInTieBreak = true;
    }
    
    // Is in a tie break
    public bool IsInTieBreak()
    {
        return mIsInTieBreak;
    }
    
    // Get a destination point to reach before hit
    public Vector3 GetOptimalRunSpot(Vector3 iForce, Vector3 iInitialPosition)
    {
        Vector3 lBallApogeePress;
        Vector3 lBallBounce;

        // The bounce is treated as elastic. The landing velocity, with its vertical part reversed,
        // is fed into a second prediction to find where the ball would land again.
        Vector3 lGroundContactReboundForce = PredictTrajectory(iInitialPosition, iForce, out lBallApogeePress, out lBallBounce);

        lGroundContactReboundForce.y *= -1.0f;                                                  // Same speed straight up.

        // For Complete trajectory
        Vector3 lBallOut;
        PredictTrajectory(lBallBounce, lGroundContactReboundForce, out lBallApogeePress, out lBallOut);

        Vector3 lRunTarget          = new Vector3();
        // The run target lies 1/mHitDistanceAfterRebound of the way from the bounce to the second
        // landing. Example with the default 5: bounce at z 10 and second landing at z 20 give z
        // 12.
        lRunTarget.x = (lBallOut.x - lBallBounce.x) / mHitDistanceAfterRebound + lBallBounce.x;
        lRunTarget.y = 0;
        lRunTarget.z = (lBallOut.z - lBallBounce.z) / mHitDistanceAfterRebound + lBallBounce.z;

        // Plot where to go to
        ShowTrajectoryTargets(lBallBounce, lRunTarget, lBallOut);

        return lRunTarget;
    }

    // Get a destination point to reach before hit
    public Vector3 GetOptimalRunSpot(Vector3 iForce, Vector3 iInitialPosition, out float fTimeToNet, out float fYatNet, out Vector3 iNetAttackRunSpot)
    {
        Vector3 lBallApogeePress;
        Vector3 lBallBounce;
        Vector3 lGroundContactReboundForce = PredictTrajectory(iInitialPosition, iForce, out lBallApogeePress, out lBallBounce);

        lGroundContactReboundForce.y *= -1.0f;                                                  // Same speed straight up.

        // For Complete trajectory
        Vector3 lBallOut;
        PredictTrajectory(lBallBounce, lGroundContactReboundForce, out lBallApogeePress, out lBallOut);

        Vector3 forecastedBounceOnAIHalf = NetWaypoint(iInitialPosition, iForce, lBallBounce, out iNetAttackRunSpot);
        if (!float.IsNaN(forecastedBounceOnAIHalf.z))   // If there's an attack spot possible
        {
            // Time to reach the net plane from the z distance and the z speed. Example: 9 units at
            // vz -18 gives 0.5 s.
            fTimeToNet = Mathf.Abs((iInitialPosition.z - forecastedBounceOnAIHalf.z) / iForce.z);
            fYatNet = forecastedBounceOnAIHalf.y;
        }
        else
        {
            fTimeToNet = float.NaN;
            fYatNet = float.NaN;
        }

        Vector3 lRunTarget;
        lRunTarget.x = (lBallOut.x - lBallBounce.x) / mHitDistanceAfterRebound + lBallBounce.x;
        lRunTarget.y = 0;
        lRunTarget.z = (lBallOut.z - lBallBounce.z) / mHitDistanceAfterRebound + lBallBounce.z;

        // Plot where to go to
        ShowTrajectoryTargets(iNetAttackRunSpot, lBallBounce, lRunTarget);

        return lRunTarget;
    }

    // Determine when player go to net du to an opportunity
    public bool GoForTheNet(TennisPlayer player, float fTimeToNet, float fYatNet, Vector3 P_attack)
    {
        // netAggressivness is a fraction compared with Random.value, and the ball must also cross
        // at least netClearanceAttackThreshold above the net top. Example: an attack spot 3 away
        // at running speed 6 takes 0.5 s, which must not exceed fTimeToNet.
        if ((UnityEngine.Random.value < m_GameSettings.netAggressivness) && (fYatNet >= (m_GameSettings.netClearanceAttackThreshold + mCourtDimY[1])))
        {
            float lTimeToAttack = Vector3.Distance(player.transform.position, P_attack) / player.RunningSpeed;
            return (lTimeToAttack <= fTimeToNet);
        }

        return false;
    }

    /**********************************
    *            HUD HANDLING
    **********************************/

    // Tempo changement
    public void SendMsg(string iStrength, string iGestureType, string iPlayerId)
    {
        // Set player' reference
        TennisPlayer lPlayer = mPlayer1;

        if (mPlayer1.Index.ToString() == iPlayerId)
            lPlayer = mPlayer1;
        else if (mPlayer2.Index.ToString() == iPlayerId)
            lPlayer = mPlayer2;

        lPlayer.HandleMessage(iStrength, iGestureType);	
    }	// Fin de SendMsg

    public Vector3 GetApproxTarget(HumanTennisPlayer i_Player)
    {
        Vector3 BallPos = mBallRef.GetRef().transform.position;
        Vector3 target = BallPos;
        // Mirrors the ball the same way as HumanHit, so the hitter's side has negative z.
        float Sign = -Mathf.Sign(target.z);
        target.x *= Sign;
        target.z *= Sign;

        Vector3 MidPt = new Vector3(i_Player.transform.position.x, mBallRadius, Sign * mHumanTargetZ[2]);
        Vector3 Shot_Dir = i_Player.transform.forward;
        float MaxDepth = Mathf.Abs(i_Player.transform.position.z) + MidPt.z;
        Vector3 FrontLimit = (i_Player.transform.position + i_Player.transform.forward * i_Player.HitBallFrontDistance);
        float Dist = ((BallPos - FrontLimit).magnitude - i_Player.HitBallBackDistance);
        // PerCent is 0 when the ball is HitBallBackDistance from the front limit, and 1 when it is
        // GetTotalDistanceToHit further. The shot direction is blended from TargetIn toward
        // TargetOut across that range.
        float PerCent = Dist / i_Player.GetTotalDistanceToHit();
        PerCent = Mathf.Clamp01(PerCent);
        Shot_Dir = Vector3.Lerp(i_Player.TargetIn, i_Player.TargetOut, PerCent);
        Shot_Dir.Normalize();
        MidPt = i_Player.transform.position + Shot_Dir * MaxDepth;

        return MidPt;
    }

    // Return a wnated position to the ball
    public Vector3 HumanHit(Vector3 i_BallPosition, PowerBarController.PowerLvlType aPow, float aHitTimingDist, TennisPlayer aPlayer, bool i_UseTennisPlayerTarget = false)
    {
        // Need to call it to keep track of the shot
        aPlayer.HitBallStats();

        // This must run before GetReturnVelocity below. A perfect shot switches to smash gravity,
        // and the velocity is solved for whatever gravity is active. It also reads
        // m_ForcePerfectShot before the end of this method updates it.
        aPlayer.m_IsNextHitPerfect = IsPerfectShot(aPlayer);
        aPlayer.m_IsNextHitLob = false;
        HitDirection lDir = ChoseHitDirection(aPlayer);

        // Map human side of court to positive X and Z, returning
        float lSign = -Mathf.Sign(i_BallPosition.z);
        // After this the ball's z is never positive, so every shot is solved from negative z
        // toward the positive-z mHumanTargetZ spots. lMod gets the same sign back below.
        i_BallPosition.x *= lSign;
        i_BallPosition.z *= lSign;

        Vector3 lPlanTo, lTarget;

        // Check if it's a late hit
        if (!aPlayer.m_IsNextHitPerfect && !m_ForcePerfectShot && aPlayer.IsLateHit)
        {
            // Late hits always aim at the short landing depth mHumanTargetZ[0].
            aPlayer.m_IsNextHitLob = true; // Safer lob shot

            // Calculate landing point
            lPlanTo = new Vector3(((mHumanTargetX[(int)lDir] - i_BallPosition.x) * (mHumanTargetZ[1] - i_BallPosition.z) / (mHumanTargetZ[2] - i_BallPosition.z)) + i_BallPosition.x,
                mBallRadius, mHumanTargetZ[0]);  // Meandering

            // Chance of a high lob over the net
            if (UnityEngine.Random.Range(0.0f, 100.0f) <= GetLateHitLobChance(aPlayer))
            {
                // Example: with the net top at 1, the lob crosses the net plane at 2.25 and the
                // other shot at 0.5.
                lTarget = new Vector3(((lPlanTo.x - i_BallPosition.x) * (mCourtDimZ[2] - i_BallPosition.z) / (lPlanTo.z - i_BallPosition.z)) + i_BallPosition.x, mCourtDimY[1] * 2.25f, mCourtDimZ[2]);
            }
            else
            {
                lTarget = new Vector3(((lPlanTo.x - i_BallPosition.x) * (mCourtDimZ[2] - i_BallPosition.z) / (lPlanTo.z - i_BallPosition.z)) + i_BallPosition.x, mCourtDimY[1] * 0.5f, mCourtDimZ[2]);
            }
		}
		else
		{
            if (aPlayer.AmIHuman() && i_UseTennisPlayerTarget)
            {
                // Run to where the arrow is
                lPlanTo = ((HumanTennisPlayer)aPlayer).PerkArrowTarget;

                Vector3 lFrom = lPlanTo - Vector3.right;
                Vector3 lTo = lFrom + Vector3.right * 2.0f;
                Debug.DrawLine(lFrom, lTo, Color.green, 5.0f);

                lFrom = lPlanTo - Vector3.forward;
                lTo = lFrom + Vector3.forward * 2.0f;
                Debug.DrawLine(lFrom, lTo, Color.green, 5.0f);
            }
            else
            {
                // Landing x lies on the line from the ball to the chosen side target at the far
                // depth, taken at the middle depth. Example: ball at x 0, z -10, side target x 4,
                // far depth 10, middle depth 6: x = 4·16/20 = 3.2.
                lPlanTo = new Vector3(((mHumanTargetX[(int)lDir] - i_BallPosition.x) * (mHumanTargetZ[1] - i_BallPosition.z) / (mHumanTargetZ[2] - i_BallPosition.z)) + i_BallPosition.x,
                                    mBallRadius, mHumanTargetZ[1]);  // Meandering
            }

            // Calculate height at the net
            float fHumanNetClearance;
            // These are the upper and lower clearances at this distance behind the net. The
            // straight-line height at the net is kept between the lower one and the upper one
            // minus a ball diameter.
            fHumanNetClearance = LinearNetClearance(Mathf.Abs(i_BallPosition.z) - mCourtDimZ[2], aPlayer.UpperTargetNetClearance);
            float fNetHeight = Mathf.Max(((lPlanTo.y - i_BallPosition.y) * (mCourtDimZ[2] - i_BallPosition.z) / (lPlanTo.z - i_BallPosition.z)) + i_BallPosition.y,
                                                LinearNetClearance(Mathf.Abs(i_BallPosition.z) - mCourtDimZ[2], aPlayer.LowerTargetNetClearance));
            fNetHeight = Mathf.Min(fNetHeight, fHumanNetClearance - (mBallRadius * 2));

            // Calculate intermediate
            float fNetClearance = 0.0f;
            // Each step of (int)aPow takes mCourtDimY[1] + (upper − fNetHeight) / 3 off a base of
            // net top plus upper clearance. The result is floored at net top plus a ball diameter.
            // Example: net top 1, upper 2, fNetHeight 1.4: level 0 crosses at 3, level 1 at 1.8.
            fNetClearance = mCourtDimY[1] + (fHumanNetClearance - (mCourtDimY[1] + (fHumanNetClearance - fNetHeight) / 3f) * (int)aPow);
            fNetClearance = Mathf.Max(fNetClearance, (mCourtDimY[1] + mBallRadius * 2));
            lTarget = new Vector3(((lPlanTo.x - i_BallPosition.x) * (mCourtDimZ[2] - i_BallPosition.z) / (lPlanTo.z - i_BallPosition.z)) + i_BallPosition.x,
                                    fNetClearance,
                                    mCourtDimZ[2]);
        }

        // Get trajectory
        Vector3 lMod = GetReturnVelocity(i_BallPosition, lTarget, lPlanTo);

        // Timing error is only added to a human, non-perfect shot not aimed by the perk arrow, and
        // only once the timing distance exceeds HumanPlayerHitTolerance (default 0.5).
        if (!aPlayer.m_IsNextHitPerfect && !i_UseTennisPlayerTarget && aPlayer.AmIHuman() && (Mathf.Abs(aHitTimingDist) > HumanPlayerHitTolerance))
        {
            // Apply error based on how far they missed
            if (aPlayer.AmIHuman())
            {
                // The raw timing distance goes straight into the sideways velocity in the mirrored
                // frame. For example, 0.8 adds 0.8 to x before the sign is restored.
                lMod.x += aHitTimingDist;
            }
            else
            {
                float lMag = Mathf.Sqrt(lMod.x * lMod.x + lMod.z * lMod.z);
                float lPhi = Mathf.Atan2(lMod.x, lMod.z);

                lPhi += (aHitTimingDist - Mathf.Sign(aHitTimingDist) * HumanPlayerHitTolerance) * HumanPlayerAzimuthErrorFactor;
                lMod.x = lMag * Mathf.Sin(lPhi);
                lMod.z = lMag * Mathf.Cos(lPhi);
            }
        }

        // Map court back to the correct 'side' of the net
        lMod.x *= lSign;
        lMod.z *= lSign;

        // Late hit force perfect next shot not late hit
        if (!m_ForcePerfectShot && aPlayer.IsLateHit)
        {
            // A late hit arms a forced perfect shot for the next hit, normally the opponent's; any
            // other hit disarms it. IsPerfectShot has already read the previous value.
            m_ForcePerfectShot = true;
        }
        else
        {
            m_ForcePerfectShot = false;
        }

        // Figure out how much to scale the trajectory to make the shot
        return lMod;
    }   // Fin de HumanHit
    
    // Determine if the next hit is perfect
    private bool IsPerfectShot(TennisPlayer aPlayer)
    {
        bool lIsPerfect = false;

        // This needs a forced shot left by a previous late hit, no late hit now, and a passed
        // percentage roll. Success switches to smash gravity, frightens the other player and turns
        // its collider on.
        if (m_ForcePerfectShot && !aPlayer.IsLateHit)
        {
            if(aPlayer.AmIHuman())
            {
                if (UnityEngine.Random.Range(0.0f, 100.0f) <= m_PerfectHitChance)
                {

                }
                else return false;
            }
            else
            {
                if(UnityEngine.Random.Range(0.0f, 100.0f) <= DivisionManager.Instance.SelectedMatch.Tennis.m_OpponentPerfectHitChance)
                {

                }
                else return false;
            }

            Physics.gravity = m_SmashGravity;
            aPlayer.PlayFXPerfectSmash();
            lIsPerfect = true;

            // Force player
            // Set pheysics to take 2nd hit
            if (aPlayer == mPlayer1)
            {
                mPlayer2.Fear();
                mPlayer2.collider.enabled = true;
            }
            else
            {
                mPlayer1.Fear();
                mPlayer1.collider.enabled = true;
            }
        }

        return lIsPerfect;
    }

    // Construct the court geometry referred to the net
    private void InitializeCourtPts()
    {
        // Edges are taken as centre plus half localScale. This holds only while these objects are
        // unrotated unit cubes with no scaled parent.
        mCourtDimX[0] = mCorridorTopLeft.transform.position.x + mCorridorTopLeft.transform.localScale.x/2;
        mCourtDimX[1] = mColliderServeLeftTop.transform.position.x + mColliderServeLeftTop.transform.localScale.x/2;
        mCourtDimX[2] = mColliderServeRightTop.transform.position.x + mColliderServeRightTop.transform.localScale.x/2;

        mCourtDimY[0] = mColliderBackTop.transform.position.y + mColliderBackTop.transform.localScale.y/2;
        mCourtDimY[1] = Net.transform.position.y + Net.transform.localScale.y/2;

        mCourtDimZ[0] = mColliderBackDown.transform.position.z - mColliderBackDown.transform.localScale.z/2;
        mCourtDimZ[1] = mColliderBackDown.transform.position.z + mColliderBackDown.transform.localScale.z/2;
        // mCourtDimZ[2] is the far face of the down service box, and the trajectory code uses it
        // as the net plane.
        mCourtDimZ[2] = mColliderServeLeftDown.transform.position.z + mColliderServeLeftDown.transform.localScale.z/2;
        mCourtDimZ[3] = mColliderServeLeftTop.transform.position.z + mColliderServeLeftTop.transform.localScale.z/2;
        mCourtDimZ[4] = mColliderBackTop.transform.position.z + mColliderBackTop.transform.localScale.z/2;

        mBaseFarTargetPt.x = (mCourtDimX[1]+mCourtDimX[2])/2;
        mBaseFarTargetPt.y = mCourtDimY[0];
        mBaseFarTargetPt.z = (mCourtDimZ[3]+mCourtDimZ[4])/2;
        mBaseNearTargetPt.x = mBaseFarTargetPt.x;
        mBaseNearTargetPt.y = mBaseFarTargetPt.y;
        mBaseNearTargetPt.z = (mCourtDimZ[2]+mCourtDimZ[3])/2;

        // The ball must carry a SphereCollider, or the cast throws. The radius is scaled by y
        // only.
        mBallRadius = ((SphereCollider)mBallRef.collider).radius * mBallRef.transform.localScale.y;
        // Read only once, so later switches to smash gravity do not change PredictTrajectory or
        // NetWaypoint.
        mG = Mathf.Abs(Physics.gravity.y);

        // Fixes where to aim
        mHumanTargetZ[2] = mCourtDimZ[4] - 1.0f;
        // Example: a net plane at 0 and a far baseline at 12 give aim depths of 2 (near), 6.5
        // (middle) and 11 (far). The x targets sit 1 unit in from mCourtDimX[0] and mCourtDimX[2],
        // with the centre at mCourtDimX[1].
        mHumanTargetZ[0] = mCourtDimZ[2] + 2.0f;
        mHumanTargetZ[1] = (mHumanTargetZ[2] + mHumanTargetZ[0]) / 2;
        mHumanTargetX[0] = mCourtDimX[0] + 1.0f;
        mHumanTargetX[1] = mCourtDimX[1];
        mHumanTargetX[2] = mCourtDimX[2] - 1.0f;
    }   // Fin de InitializeCourtPts

    // Random pick a value in a pseudo law distribution
    private int RandomlyPickOneOf(float[] fDistrib)
    {
        // Walks the cumulative weights: with { 0.2, 0.8 }, a draw up to 0.2 returns 0 and anything
        // above returns 1. Weights summing below the draw return the last index, and an empty
        // table returns -1.
        float lPick = UnityEngine.Random.value;
        int lResult = -1;
        float lCumulateProb = 0.0f;

        foreach (float p in fDistrib)
        {
            lCumulateProb += p;
            lResult++;

            if (lPick <= lCumulateProb)
                break;
        }

        return lResult;
    }

    // Return which quadrant the target pt is in
    private QuadrantType WhichQuadrant(Vector3 aPt)
    {
        // Both tests are strict, so points exactly on the centre line go to Q3 or Q4, and points
        // on the net plane go to Q2 or Q3.
        if (aPt.x > mCourtDimX[1])
        {
            // Court positive X
            if (aPt.z > mCourtDimZ[2])
                return QuadrantType.Q1;
            else
                return QuadrantType.Q2;
        }
        else
        {
            // Court negative X
            if (aPt.z > mCourtDimZ[2])
                return QuadrantType.Q4;
            else
                return QuadrantType.Q3;
        }
    }

    // Pick the other side of the correct quadrant with the same angle
    private QuadrantType OppositeQuadrant(QuadrantType aQuad)
    {
        // The diagonal opposite across both lines: Q1 and Q3 swap, as do Q2 and Q4.
        switch (aQuad)
        {
            case QuadrantType.Q1: 
                return QuadrantType.Q3;
            case QuadrantType.Q2: 
                return QuadrantType.Q4;
            case QuadrantType.Q3: 
                return QuadrantType.Q1; 
            case QuadrantType.Q4: 
                return QuadrantType.Q2;
            default:
                return QuadrantType.Q_Invalid;
        }
    }

    // Create a spread to express what styles to play expressed as probabilities of direction
    public StrikeDirection ChoseStrikeDirection(Vector3 aBallPosition, TennisPlayer aPlayer)
    {
        StrikeDirection lDir = (StrikeDirection)RandomlyPickOneOf(StrikeDirectionDistribution);

        QuadrantType lQuadBall = WhichQuadrant(aBallPosition);

        TennisPlayer lOppPlayer = null;
        
        if (aPlayer == mPlayer1)
            lOppPlayer = mPlayer2;
        else if (aPlayer == mPlayer2)
            lOppPlayer = mPlayer1;

        if (lOppPlayer != null)
        {
            QuadrantType lQuadPlayer = WhichQuadrant(lOppPlayer.transform.position);
            // Net effect: the random pick is swapped whenever the opponent stands in the quadrant
            // opposite the ball, and kept otherwise.
            switch (lDir)
            {
                case StrikeDirection.Straight:
                    if (lQuadPlayer == OppositeQuadrant(lQuadBall))
                        lDir = StrikeDirection.Diagonal;
                    else
                        lDir = StrikeDirection.Straight;
                    break;
                case StrikeDirection.Diagonal:
                    if (lQuadPlayer != OppositeQuadrant(lQuadBall))
                        lDir = StrikeDirection.Diagonal;
                    else
                        lDir = StrikeDirection.Straight;
                    break;
            }
        }
        return lDir;
    }

    // Choose the side to hit according to the opponent position
    public HitDirection ChoseHitDirection(TennisPlayer i_Player)
    {
        // Center is returned only when i_Player is neither mPlayer1 nor mPlayer2.
        HitDirection lDir = HitDirection.Center;
        TennisPlayer lOppPlayer = null;

        if (i_Player == mPlayer1)
            lOppPlayer = mPlayer2;
        else if (i_Player == mPlayer2)
            lOppPlayer = mPlayer1;

        if (lOppPlayer != null)
        {
            // Right when the opponent is left of centre and the hitter is on the low-z side, or
            // right of centre with the hitter on the high-z side. Left otherwise, including on the
            // lines.
            if ((lOppPlayer.transform.position.x < mCourtDimX[1] && i_Player.transform.position.z < mCourtDimZ[2])
                    || (lOppPlayer.transform.position.x > mCourtDimX[1] && i_Player.transform.position.z > mCourtDimZ[2]))
            {
                lDir = HitDirection.Right;
            }
            else
            {
                lDir = HitDirection.Left;
            }
        }
        return lDir;
    }

    // Choose the range of the strike
    public StrikeRange ChoseStrikeRange()
    {
        return StrikeRange.Far;
    }

    // Calculate the height the ball needs to be to to clear the ball from the net
    private float LinearNetClearance(float aNetDistance, float i_TargetNetClearance)
    {
        // Clearance grows linearly with the distance to the net
        float lGradient = i_TargetNetClearance / 2.0f / (mCourtDimZ[4] - mCourtDimZ[2]);
        float lIntercept = i_TargetNetClearance / 2.0f;
        // Half the target clearance at the net plane, growing to the full target one half-court
        // length behind it, plus the ball radius. Example: with target 1.7 and a half-court of 12,
        // this gives 0.85 + r at the net plane and 1.7 + r at 12 behind it.
        return lGradient * aNetDistance + lIntercept + mBallRadius;
    }

    // Use target and constant gravity to figure out the trajectory
    public Vector3 GetReturnVelocity(Vector3 iStartPt, Vector3 iMidPt, Vector3 iEndPt)
    {
        // Get a 3x3 factorized matrix to solve for gravity
        float[,] lMat = new float[,] { { iStartPt.z * iStartPt.z, iStartPt.z, 1 }, { iMidPt.z * iMidPt.z, iMidPt.z, 1 }, { iEndPt.z * iEndPt.z, iEndPt.z, 1 } };

        // Get a 3x1 factorized gravity
        float[] lVec = new float[] { iStartPt.y, iMidPt.y, iEndPt.y };

        float[,] lGMat;
        Vector3 lVeloMod = Vector3.zero;
        // Fits y = a·z² + b·z + c through the three points using z only; x is handled at the end.
        // Two points with the same z make the matrix singular, and the result stays Vector3.zero.
        if (Mat3x3Inverse(lMat, out lGMat))
        {
            float[] lPCoef;
            Mat3x3_Vec3x1_Mult(lGMat, lVec, out lPCoef);

            // The apex is at z = -b / 2a with height c - b² / 4a. vy is the speed that rises from
            // the start to that height, positive when the apex lies ahead in the direction of
            // travel. vz follows from the start slope 2a·z0 + b, and vx keeps the horizontal path
            // on the straight line from start to end. Under the current gravity the flight follows
            // the fitted curve through all three points, since a = -g / 2vz².
            float lX = -lPCoef[1] / (2 * lPCoef[0]);
            // Example: start (z 0, y 0), mid (1, 3) and end (2, 0) give a = -3, b = 6, c = 0, with
            // an apex of 3 at z 1. With g 5, vy = √30 ≈ 5.48 and vz = 5.48 / 6 ≈ 0.91. Points on
            // an upward-opening curve put the apex below the start, and the square root returns
            // NaN.
            float lMaxY = -(lPCoef[1] * lPCoef[1]) / (4 * lPCoef[0]) + lPCoef[2];

            // Y component of speed
            lVeloMod.y = Mathf.Sign(lX - iStartPt.z) * Mathf.Sign(iEndPt.z - iStartPt.z) * Mathf.Sqrt(2 * Mathf.Abs(Physics.gravity.y) * (lMaxY - iStartPt.y));

            // Z component of speed
            lVeloMod.z = lVeloMod.y / (2 * lPCoef[0] * iStartPt.z + lPCoef[1]);

            // X component of speed
            lVeloMod.x = lVeloMod.z * (iEndPt.x - iStartPt.x) / (iEndPt.z - iStartPt.z);
        }

        return lVeloMod;
    }

    // Simple Normal (Quick) but bounded to 3 sigma
    private float RandomNormalizedIrwinHallN3()
    {
        // The sum of three uniforms (0 to 3) is mapped onto -1 to 1 with mean 0 and a standard
        // deviation of 1/3. Three draws of 0.5 give 0.
        float lRndX = (UnityEngine.Random.value + UnityEngine.Random.value + UnityEngine.Random.value)*2.0f/3.0f - 1.0f;

        return lRndX;
    }   // Fin de RandomNormalizedIrwinHallN3

    // Normalized Gaussian random distribution with a variance = 1.0f and mean = 0.0f
    private float RandomBoundedNormal3Sigma()
    {
        float lRndX;
        
        do {
            // Box–Muller standard normal. Draws beyond ±3 are redrawn, which happens about once in
            // 370.
            lRndX = Mathf.Sqrt(-2.0f * Mathf.Log(UnityEngine.Random.value)) * Mathf.Cos(TWOPI * UnityEngine.Random.value);
        } while (Mathf.Abs(lRndX) > 3.0f);    // internal Clip at Maximum

        // The result lies in [-1, 1] with a standard deviation of about 1/3, so the multipliers
        // used by callers are 3-sigma bounds.
        return lRndX / 3.0f;    // External Clip at -1..1
    }   // Fin de RandomBoundedNormal3Sigma

    // Normalized Gaussian random distribution with a variance = 1.0f and mean = 0.0f
    private float RandomBoundedNormal3Sigma(ref float fVal2)
    {
        float lRndX;
        float lTheta;
        float lRadius;

        do {
            lRadius = Mathf.Sqrt(-2.0f * Mathf.Log(UnityEngine.Random.value));
            lTheta = TWOPI * UnityEngine.Random.value;

            lRndX = lRadius * Mathf.Cos(lTheta);
            // Both Box–Muller outputs are independent normals. The pair is redrawn if either
            // exceeds ±3, and fVal2 is scaled like the return value.
            fVal2 = lRadius * Mathf.Sin(lTheta);
        } while (Mathf.Abs(lRndX) > 3.0f || Mathf.Abs(fVal2) > 3.0f);    // internal Clip at Maximum

        fVal2 = fVal2 / 3.0f;

        return lRndX / 3.0f;    // External Clip at -1..1
    }   // Fin de RandomBoundedNormal3Sigma

    public void SphericalJitter(ref Vector3 fVec, float fErrorMultiplier)
    {
        // Each settings value is the 3-sigma bound of its error, scaled by fErrorMultiplier.
        SphericalJitter(ref fVec, fErrorMultiplier * m_GameSettings.velocityError, fErrorMultiplier * m_GameSettings.azimuthErrorDeg, fErrorMultiplier * m_GameSettings.elevationErrorDeg);
    }

    // Adust magnitude by midpoint of 0 while deviating vector around (0,0,0)
    public void SphericalJitter(ref Vector3 fVec, float fMagnitudeError, float fAzimuthError_deg, float fElevationError_deg)
    {
        // convert to spherical
        SphericalCoord lSph = new SphericalCoord(fVec);

        float fAzimuthError = fAzimuthError_deg * Mathf.Deg2Rad;
        float fElevationError = fElevationError_deg * Mathf.Deg2Rad;

        // Adjust spherical
        float lVal2 = 0;
        // The radius and azimuth errors share one sample pair, while elevation uses a separate
        // draw. The az and el setters wrap the results back into range.
        lSph.r += RandomBoundedNormal3Sigma(ref lVal2) * fMagnitudeError;
        lSph.az += lVal2 * fAzimuthError;
        lSph.el += RandomBoundedNormal3Sigma() * fElevationError;

        // convert back
        fVec = lSph.ToCartesian();
    }   // Fin de SphericalJitter

    // Predict trajectory per the parameters
    public Vector3 PredictTrajectory(Vector3 P_0, 
                                    Vector3 V_0, 
                                    out Vector3 P_apogee, 
                                    out Vector3 P_impact)
    {
        float v0 = V_0.magnitude;

        // The maths works with the bottom of the ball, so impact means touching y = 0. The radius
        // is added back to every point below.
        P_0.y -= mBallRadius;     // Edge of ball
        float v0h = Mathf.Sqrt(V_0.x*V_0.x + V_0.z*V_0.z);
        // tImpact is a horizontal distance, not a time; dividing by v0h gives the flight time.
        // Example: bottom of the ball 7.5 up, V_0 = (0, 5, 10), g 5: time (5 + √(25 + 75)) / 5 = 3
        // s, distance 30, landing vy 5 − 15 = −10. This needs a non-zero horizontal speed.
        float tImpact = v0h*(V_0.y + Mathf.Sqrt(V_0.y*V_0.y + 2.0f*mG*P_0.y))/mG;
        float uImpact = tImpact/v0h;
        P_impact.x = P_0.x + uImpact*V_0.x;      
        P_impact.y = 0;                                       // Ignores bounce
        P_impact.z = P_0.z + uImpact*V_0.z;
        
        Vector3 V_impact;
        V_impact.x = V_0.x;
        V_impact.y = V_0.y - mG*uImpact;
        V_impact.z = V_0.z;

        
        // This is also a horizontal distance; uApogee is vy / g. With the example above the apex
        // comes after 1 s, 2.5 above the start.
        float tApogee = (V_0.y*Mathf.Sqrt(v0*v0-V_0.y*V_0.y))/mG;
        float uApogee = tApogee/v0h;
        P_apogee.x = P_0.x + uApogee*V_0.x;
        P_apogee.y = P_0.y + uApogee*V_0.y/2;
        P_apogee.z = P_0.z + uApogee*V_0.z;

        // Back to origional n-gon for drawing
        P_0.y      += mBallRadius;
        P_apogee.y += mBallRadius;
        P_impact.y += mBallRadius;

        return V_impact;
    }

    // Determine if the ball velocity is going towards the post net and it travelled enough
    public Vector3 NetWaypoint(Vector3 P_0, 
                                Vector3 V_0, 
                                Vector3 P_impact, 
                                out Vector3 P_attack)
    {
        Vector3 P_net = new Vector3();
        P_net.z = mCourtDimZ[2];
        // Only a ball moving toward mCourtDimZ[2] has a crossing. Mathf.Sign returns 1 for 0, so a
        // ball exactly on the net plane counts as positive.
        if (Mathf.Sign(P_0.z - P_net.z) != Mathf.Sign(V_0.z))
        {
            P_net.z = mCourtDimZ[2];
            // The crossing x is interpolated on the straight line from P_0 to P_impact.
            P_net.x = ((P_net.z-P_0.z)*(P_impact.x-P_0.x)/(P_impact.z-P_0.z))+P_0.x;
            float lT_net = Mathf.Sqrt(Mathf.Pow(P_net.x-P_0.x, 2.0f)+Mathf.Pow(P_net.z-P_0.z, 2.0f));   
            float lT_hnet = Mathf.Sqrt(V_0.x*V_0.x + V_0.z*V_0.z);
            // Height under gravity mG after covering the horizontal distance lT_net at speed
            // lT_hnet.
            P_net.y = P_0.y + lT_net*V_0.y/lT_hnet - mG*lT_net*lT_net/(2.0f*lT_hnet*lT_hnet);

            // The attack spot is netAttackDistance past the net plane in the direction of travel,
            // on the same straight line.
            P_attack.z = P_net.z + Mathf.Sign(V_0.z)*m_GameSettings.netAttackDistance;
            P_attack.x = ((P_attack.z - P_0.z) * (P_impact.x - P_0.x) / (P_impact.z - P_0.z)) + P_0.x;
            P_attack.y = 0;
        }                                
        else
        {
            // NaN in every component signals that there is no crossing; callers test z with
            // float.IsNaN.
            P_net.x = float.NaN;
            P_net.y = float.NaN;
            P_net.z = float.NaN;
            P_attack.z = float.NaN;
            P_attack.x = float.NaN;
            P_attack.y = float.NaN;
        }

        return P_net;
    }
    
    // Draw target lines
    public void ShowTrajectoryTargets(Vector3 P1, Vector3 P2, Vector3 P3)
    {
        P1.y = 0;
        P2.y = 0;
        P3.y = 0;
    }
    
    // Mat and vector utility protocols

    // Determinant of a 2x2 matrix in simple 44 notation
    public float Mat2x2Determinant(float[,] fMat)
    {
        return fMat[0,0]*fMat[1,1] - fMat[0,1]*fMat[1,0];
    }
    public float Mat2x2Determinant(float f11, float f12, float f21, float f22)
    {
        return f11 * f22 - f12 * f21;
    }

    // Determinant of a 3x3 matrix in simple 44 notation
    public float Mat3x3Determinant(float[,] fMat)
    {
        return fMat[0,0]*fMat[1,1]*fMat[2,2]-fMat[0,0]*fMat[1,2]*fMat[2,1]-fMat[0,1]*fMat[1,0]*fMat[2,2]+fMat[0,1]*fMat[1,2]*fMat[2,0]+fMat[0,2]*fMat[1,0]*fMat[2,1]-fMat[0,2]*fMat[1,1]*fMat[2,0];
    }

    // Inverse of a 3x3 matrix in simple 44 notation
    public bool Mat3x3Inverse(float[,] fMat, out float[,] fInvMat)
    {
        float lDet = Mat3x3Determinant(fMat);
        // Only an exactly zero determinant is rejected; nearly equal z values still invert into
        // very large coefficients.
        if (lDet != 0.0f)
        {
            float lInvDet = 1.0f / lDet;
            // Adjugate divided by the determinant.
            fInvMat = new float[3, 3] { { lInvDet * Mat2x2Determinant(fMat[1, 1], fMat[1, 2], fMat[2, 1], fMat[2, 2]),    lInvDet * Mat2x2Determinant(fMat[0, 2], fMat[0, 1], fMat[2, 2], fMat[2, 1]),    lInvDet * Mat2x2Determinant(fMat[0, 1], fMat[0, 2], fMat[1, 1], fMat[1, 2]) },
                                        { lInvDet * Mat2x2Determinant(fMat[1, 2], fMat[1, 0], fMat[2, 2], fMat[2, 0]),    lInvDet * Mat2x2Determinant(fMat[0, 0], fMat[0, 2], fMat[2, 0], fMat[2, 2]),    lInvDet * Mat2x2Determinant(fMat[0, 2], fMat[0, 0], fMat[1, 2], fMat[1, 0]) },
                                        { lInvDet * Mat2x2Determinant(fMat[1, 0], fMat[1, 1], fMat[2, 0], fMat[2, 1]),    lInvDet * Mat2x2Determinant(fMat[0, 1], fMat[0, 0], fMat[2, 1], fMat[2, 0]),    lInvDet * Mat2x2Determinant(fMat[0, 0], fMat[0, 1], fMat[1, 0], fMat[1, 1]) }
            };
            return true;
        }
        else
        {
            fInvMat = new float[3, 3] { { float.NaN, float.NaN, float.NaN },
                                        { float.NaN, float.NaN, float.NaN },
                                        { float.NaN, float.NaN, float.NaN }
            };
            return false;
        }
    }

    // 3x3 matrix mult
    public float[] Mat3x3_Vec3x1_Mult(float[,] fMat, float[] fVec, out float[] fAns)
    {
        // The out parameter and the return value are the same array.
        return fAns = new float[3] { fMat[0,0]*fVec[0]+fMat[0,1]*fVec[1]+fMat[0,2]*fVec[2],
                                     fMat[1,0]*fVec[0]+fMat[1,1]*fVec[1]+fMat[1,2]*fVec[2],
                                     fMat[2,0]*fVec[0]+fMat[2,1]*fVec[1]+fMat[2,2]*fVec[2] };
    }

    /**********************************
    *             TUTORIAL
    **********************************/

    // First tutorial page opened
    public void Callback_TutorialInGame(BasePopup i_Popup)
    {
        TutorialInGame lTutorial = i_Popup as TutorialInGame;
        if (lTutorial != null)
        {
            // This is page 2; closing it opens the popup again for page 3.
            lTutorial.Init(2);
            lTutorial.SetCallback(Callback_TutorialInGame2);
        }
    }

    // Open the next tutorial page
    public void Callback_TutorialInGame2()
    {
        PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.TutorialInGame, Callback_TutorialInGame3);
    }

    // Last tutorial page opened, tutorial is done
    public void Callback_TutorialInGame3(BasePopup i_Popup)
    {
        TutorialInGame lTutorial = i_Popup as TutorialInGame;
        if (lTutorial != null)
        {
            lTutorial.Init(3);
        }

        // The tutorial counts as done as soon as the last page has opened.
        ProgressionManager.Instance.SetTutorialDone(ProgressionManager.eTutorial.knTennis);
    }

    /// <summary>
    /// Adjust spherical vectors while facilitating measurement of angles in-line with rotation around the Y-axis 
    /// and outside its coplanar-system on its XZ: reference for azimuth and elevation using (0, 1, 0) - Z looking to X, Y
    /// </summary>
    public sealed class SphericalCoord
    {
        /// <summary>
        /// Holds r, az and el in that order, as exposed by the indexer. Azimuth is measured from +Z
        /// toward +X, and elevation from the XZ plane.
        /// </summary>
        private float[] mem = new float[3];

        public SphericalCoord()
        {

        }

        // Additional way to create the spherical coordinate instance
        public SphericalCoord(float aR, float aAz, float aEl)
        {
            r = aR;
            az = aAz;
            el = aEl;
        }

        // Convert to spherical from cartesian
        public SphericalCoord(Vector3 aCartesian)
        {
            // This must be written first, because the elevation line below divides by r. A zero
            // vector gives r = 0 and a NaN elevation.
            mem[0] = aCartesian.magnitude;
            mem[1] = Mathf.Atan2(aCartesian.x, aCartesian.z);   // Looking down +Z for +X across a normal orthogonal Y-up paper
            mem[2] = Mathf.Asin(aCartesian.y / r);    // Elevation above the horizontal plane
        }

        // Convert to cartesian from spherical
        public Vector3 ToCartesian()
        {
            Vector3 lCart = new Vector3();
            // The horizontal length r·cos(el) is split into x and z by the azimuth.
            lCart.z = r * Mathf.Cos(el);
            lCart.x = lCart.z * Mathf.Sin(az);
            lCart.y = r * Mathf.Sin(el);
            lCart.z *= Mathf.Cos(az);
            return lCart;
        }

        // On the fly listing
        public float this[int index]
        {
            get { return mem[index]; }
        }

        // Revolution about the absolute central reference point
        public float r
        {
            get { return mem[0]; }
            set { mem[0] = value; }
        }

        // Clamp to -PI to PI
        public float az
        {
            get { return mem[1]; }
            // Wraps into [-π, π); for example, 3.5 becomes 3.5 − 2π ≈ −2.78.
            set { mem[1] = (Mathf.Repeat(value + Mathf.PI, TWOPI) - Mathf.PI); }
        }

        // Clamp to -PI/2 to PI/2
        public float el
        {
            get { return mem[2]; }
            set 
            { 
                // Folds the value into [-π/2, π/2]. Going past a pole also turns az by π, so the
                // direction is kept. Example: π/2 + 0.2 is stored as π/2 − 0.2, with az + π.
                mem[2] = (Mathf.PingPong(value + HALFPI, Mathf.PI) - HALFPI);
                if (Mathf.Repeat(value + HALFPI, TWOPI) > Mathf.PI)
                {
                    az += Mathf.PI;
                }
            }
        }
    }

    /// <summary>
    /// netAggressivness and swingAndMissProb are fractions compared with Random.value, unlike the
    /// percentage chances rolled with Random.Range(0, 100) elsewhere.
    /// </summary>
    [Serializable]
    public class GameSettings
    {
        public float netAggressivness;
        public float swingAndMissProb;
        public float velocityError         = 0.5f;         // [m/s] Variation in Gaussian distribution
        public float azimuthErrorDeg       = 5.0f;         // [deg] Width of angular range over the 3 sigma on error in aiming azimuth [deg]
        public float elevationErrorDeg     = 0.5f;         // [deg] Width of angular range over the 3 sigma on error in aiming elevation [deg]
        public float netClearanceAttackThreshold = 0.2f;
        public float netAttackDistance = 2.0f;
        public float fatigueEffect = 0.3f;                 // 30% of movement to be lost at maximum fatigue
    }

    [Serializable]
    public class ServingParams
    {
        // If delta distance between the ball and the 'idle' position of the player is superior or equal to this value the serve is missed
        public float m_MissDistance = 1.5f;

        // If delta distance between the ball and the 'idle' position of the player is inferior or equal to this value there is a chance to ace
        public float m_PerfectDistance = 0.5f;

        // Chance to ace when the serve is hit within m_PerfectDistance
        public float m_AceChance = 10.0f;
    }

    [Serializable]
    public class LateHitParams
    {
        public float m_LobChance = 75.0f;
        public float m_Time = 0.2f; // Window time to late hit in Second
    }

    [Serializable]
    public class GameSkills
    {        
        public float minRunningSpeed = 3f;
        public float maxRunningSpeed = 9f;
        public float minAngleToHitTheBall = 5f;
        public float maxAngleToHitTheBall = 30f;
        public float lowerTargetNetClearanceMax;
        public float lowerTargetNetClearanceMin = 1.5f;
        public float upperTargetNetClearanceMin = 1.7f;
        public float upperTargetNetClearanceMax = 0.2f;
    }

    /// <summary>
    /// SECOND_SERVE is the default value of mActionToDo until a point sets it.
    /// </summary>
    private enum ACTION_AFTER_RESTART
    {
        SECOND_SERVE,       // Lauch the second serve
        START_NEW_SERVE,    // Start another point
        SHOW_SCORE_CAM,     // Show the score cam
    }

	/// <summary>
	/// Putting Q_Invalid first makes it the default value of the type.
	/// </summary>
	private enum QuadrantType
	{
        Q_Invalid,
		Q1,
		Q2,
		Q3,
		Q4
	}

    public enum HitPower
    {
        Low, 
        Normal,
        High
    }
    
    /// <summary>
    /// The order matches StrikeDirectionDistribution and the index returned by RandomlyPickOneOf.
    /// </summary>
    public enum StrikeDirection
    {
        Diagonal, 
        Straight
    }
    
    /// <summary>
    /// These values index mHumanTargetX in HumanHit, so the order must stay leftLine, center,
    /// rightLine.
    /// </summary>
    public enum HitDirection
    {
        Left, 
        Center, 
        Right
    }
    
    public enum StrikeRange
    {
        Far, 
        Near
    }

}   // Fin de TennisManager
