/*
 * Wraps a Java-side game services manager for Unity on Android behind static calls that check the
 * singleton, availability and login state before forwarding to one shared AndroidJavaObject. Start
 * fetches that object through a static GetInstance call and calls Init, so no forwarding call
 * works before Start has run. Asynchronous operations (login, logout, score submission, score
 * fetch) store caller delegates in a shared fixed-size slot table keyed by operation type. The
 * one-string handler methods, such as ValnorexGoolePlayLoginSucceeded, run and then free every
 * slot of their type. Fetched scores arrive as a start message carrying a count, one message per
 * score and an end message, and are kept in a static array that GetFetchedScores copies out.
 */
using UnityEngine;

public class GooglePlayGameServicesManager : MonoBehaviour 
{
	#region Singleton Implementation
	/// <summary>
	/// Set by the first Awake and cleared by that same instance's OnDestroy; the static entry
	/// points treat null as "manager not created".
	/// </summary>
	static private GooglePlayGameServicesManager	mso_Instance = null;
	static public GooglePlayGameServicesManager		Instance
	{
		get
		{
			return mso_Instance;
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region Constructor / Destructor Functions
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	// Use this for initialization
	void Awake()
	{
		// A second manager destroys its own GameObject and returns before touching the slot table,
		// so callbacks registered through the first instance are kept.
		if (mso_Instance != null)
		{
			Debug.LogWarning("GooglePlayGameServices Manager already created!!!!");
			DestroyObject(this.gameObject);
			return;
		}

		mso_Instance = this;
		// Every slot starts typed CBT_LAST, which marks it free; GetFreeCallbackSlot and the
		// dispatch loops read each element's m_Type, so none may stay null.
		for (int li_Counter = 0; li_Counter < m_CallbackList.Length; li_Counter++)
			m_CallbackList[li_Counter] = new CallbackInfo();

		// Keeps the component, and the Java handle, alive across scene loads.
		DontDestroyOnLoad(this);
	}

	void Start()
	{
		//---If We are running on android get Javaobject Pointer
		using(AndroidJavaClass ojc=new AndroidJavaClass("com.galdavo.GooglePlayServicesManager"))
		{
			// The handle is static, so every static wrapper uses the object obtained here.
			m_AndroidGooglePlayGameServicesManager = ojc.CallStatic<AndroidJavaObject>("GetInstance");
		}

		// Prefix joined to every Java method name, so the login wrapper calls m_ManagerID +
		// "_Login".
		m_ManagerID = "__ValnorexGPGSM";
		// Passes the inspector autologin flag to the Java side before any other call.
		m_AndroidGooglePlayGameServicesManager.Call("Init", m_Autologin);
	}

	void OnDestroy()
	{
		// Only the registered instance releases the Java handle and clears the singleton; a
		// duplicate destroyed in Awake leaves both in place.
		if (mso_Instance == this)
		{
			m_AndroidGooglePlayGameServicesManager.CallStatic<bool>("stopService");
			m_AndroidGooglePlayGameServicesManager.Dispose();
			m_AndroidGooglePlayGameServicesManager = null;

			mso_Instance = null;
		}
	}
	#endregion



	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region Variable Members
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	private	static		AndroidJavaObject	m_AndroidGooglePlayGameServicesManager		= null;
	
	/// <summary>
	/// When true, GetAndroidID translates every achievement and leaderboard ID through the Java
	/// resource lookup before it is sent.
	/// </summary>
	private	static		bool				m_AndroidResourceMode						= true;

	private	static		string				m_ManagerID									= "__ValnorexGPGSM";

	
	/// <summary>
	/// Operation kinds for callback slots; CBT_LAST marks a free slot and also sizes the slot
	/// table.
	/// </summary>
	private	enum		CALLBACK_TYPE
	{
		CBT_LOGIN				= 0,
		CBT_LOGOUT				= 1,
		CBT_UNLOCKACHIEVEMENT	= 2,
		CBT_LBSUBMIT			= 3,
		CBT_FETCHLBSCORE		= 4,

		CBT_LAST				= 5,
	}

	public delegate void OperationSuccessDelegate();
	public delegate void OperationFailedDelegate(string ao_Error);

	/// <summary>
	/// Read once in Start and passed to the Java Init call.
	/// </summary>
	public	bool									m_Autologin		= true;

	/// <summary>
	/// One slot of the callback table: the operation type it waits for and the delegates to run
	/// when that operation reports back.
	/// </summary>
	private class CallbackInfo
	{
		public CallbackInfo()
		{
			m_Type			= CALLBACK_TYPE.CBT_LAST;
			m_SuccessCB		= null;
			m_FailedCB		= null;
		}
		
		public void Reset()
		{
			m_Type			= CALLBACK_TYPE.CBT_LAST;
			m_SuccessCB		= null;
			m_FailedCB		= null;
		}

		public CALLBACK_TYPE				m_Type;

		public OperationSuccessDelegate		m_SuccessCB;
		public OperationFailedDelegate		m_FailedCB;
	}
	
	/// <summary>
	/// Ten slots (CBT_LAST 5 times 2) shared by all operation types; once ten registrations
	/// carrying delegates are pending, the next RegisterCallbacks call fails.
	/// </summary>
	private static CallbackInfo				[] m_CallbackList							= new CallbackInfo[(int)CALLBACK_TYPE.CBT_LAST * 2];
	/// <summary>
	/// Results of the latest score fetch; null until the first fetch start message arrives.
	/// </summary>
	private static long					[] ms_FetchedScoreList						= null;
	/// <summary>
	/// Next write position in ms_FetchedScoreList, and afterwards the number of scores actually
	/// received.
	/// </summary>
	private static int						   ms_CurrentFetchedScoreIndex				= 0;
	#endregion
	
	
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region Static Functions
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	static private void __ValnorexGooglePlayGameServices_Init(string ao_ApplicationID)
	{ }
	static private void __ValnorexGooglePlayGameServices_Release()
	{ }
	static private bool __ValnorexGooglePlayGameServices_IsLoggedIn()
	{
		// Each wrapper here calls the Java instance method named by prefix plus suffix and returns
		// its result; before Start the static handle is null and the call throws
		// NullReferenceException.
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsLoggedIn");

	}
	static private bool __ValnorexGooglePlayGameServices_Login()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_Login");

	}

	static private bool __ValnorexGooglePlayGameServices_Logout()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_Logout");
	}
	static private bool	__ValnorexGooglePlayGameServices_ShowAchievements()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_ShowAchievements");

	}
	static private bool __ValnorexGooglePlayGameServices_UnlockAchievement(string ao_AchievementID)
	{
		// The achievement ID goes through GetAndroidID first, as do all ID arguments in these
		// wrappers.
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_UnlockAchievement", GetAndroidID(ao_AchievementID));

	}
	static private bool __ValnorexGooglePlayGameServices_IncrementAchievement(string ao_AchievementID, int ai_Steps)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IncrementAchievement", GetAndroidID(ao_AchievementID), ai_Steps);
	}
	static private bool __ValnorexGooglePlayGameServices_AreAchievementsLoaded()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_AreAchievementsLoaded");
	}
	static private bool __ValnorexGooglePlayGameServices_IsAchievementExisting(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsAchievementExisting", GetAndroidID(ao_AchievementID));
	}
	static private string __ValnorexGooglePlayGameServices_GetAchievementName(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<string>(m_ManagerID + "_GetAchievementName", GetAndroidID(ao_AchievementID));
	}
	static private string __ValnorexGooglePlayGameServices_GetAchievementDescription(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<string>(m_ManagerID + "_GetAchievementDescription", GetAndroidID(ao_AchievementID));
	}
	static private bool __ValnorexGooglePlayGameServices_IsAchievementUnlocked(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsAchievementUnlocked", GetAndroidID(ao_AchievementID));
	}
	static private bool __ValnorexGooglePlayGameServices_IsAchievementIncremental(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsAchievementIncremental", GetAndroidID(ao_AchievementID));
	}
	static private	int __ValnorexGooglePlayGameServices_GetIncrementalAchievementTotalSteps(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<int>(m_ManagerID + "_GetIncrementalAchievementTotalSteps", GetAndroidID(ao_AchievementID));
	}
	static private int __ValnorexGooglePlayGameServices_GetIncrementalAchievementCurrentSteps(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<int>(m_ManagerID + "_GetIncrementalAchievementCurrentSteps", GetAndroidID(ao_AchievementID));
	}
	static private bool __ValnorexGooglePlayGameServices_IsAchievementHidden(string ao_AchievementID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsAchievementHidden", GetAndroidID(ao_AchievementID));
	}

	static private string __ValnorexGooglePlayGameServices_GetAchievementList()
	{
		// Returns one semicolon-separated string that GetAchievementList splits.
		return m_AndroidGooglePlayGameServicesManager.Call<string>(m_ManagerID + "_GetAchievementIDLists");

	}
	static private bool __ValnorexGooglePlayGameServices_ShowAllLeaderboards()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_ShowAllLeaderboards");
	}
	static private bool __ValnorexGooglePlayGameServices_ShowLeaderboard(string ao_LeaderboardID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_ShowLeaderboard", GetAndroidID(ao_LeaderboardID));
	}
	static private bool __ValnorexGooglePlayGameServices_SubmitScore(string ao_LeaderboardID, long al_Score)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_SubmitScore", GetAndroidID(ao_LeaderboardID), al_Score);
	}
	static private bool __ValnorexGooglePlayGameServices_FetchPlayerLeaderboardScore(string ao_LeaderboardID, int ai_MaxScore)
	{
		// Only starts the fetch; the scores themselves come back through the FetchScores start,
		// score and end handlers.
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_FetchPlayerLeaderboardScores", GetAndroidID(ao_LeaderboardID), ai_MaxScore);
	}
	static private bool __ValnorexGooglePlayGameServices_IsAvailable()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<bool>(m_ManagerID + "_IsAvailable");
	}
	static private string __ValnorexGooglePlayGameServices_GetUnavailableReason()
	{
		return m_AndroidGooglePlayGameServicesManager.Call<string>(m_ManagerID + "_GetUnavailableReason");
	}

	
	
	static private string GetIDFromResources(string ao_StringID)
	{
		return m_AndroidGooglePlayGameServicesManager.Call<string>(m_ManagerID + "_GetIDFromResources", ao_StringID);
	}

	/// <summary>
	/// Asks the Java side for the resource string named ao_ID; on a null or empty result it logs an
	/// error and returns ao_ID unchanged, so an unknown name is sent as the raw ID.
	/// </summary>
	static private string GetAndroidID(string ao_ID)
	{
		if(m_AndroidResourceMode == true)
		{
			//---Get Resource ID...
			string ls_AndroidID = GetIDFromResources(ao_ID);
			if(string.IsNullOrEmpty(ls_AndroidID) == false)
			{
				return ls_AndroidID;	
			}
			else
				Debug.LogError("Could not find Android String ID: " + ao_ID);
		}
		return ao_ID;
	}
	
	/// <summary>
	/// Runs and frees every CBT_LOGIN slot; the token argument is only received.
	/// </summary>
	void ValnorexGoolePlayLoginSucceeded(string ao_AccessToken)
	{
		Debug.Log("=== ValnorexGoolePlayLoginSucceeded");
		DispatchSuccessAction(CALLBACK_TYPE.CBT_LOGIN);
	}
	void ValnorexGooglePlayGameServicesLoginFail(string ao_Error)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesLoginFail: " + ao_Error);
		DispatchFailedAction(CALLBACK_TYPE.CBT_LOGIN, ao_Error);
	}
	
	void ValnorexGooglePlayGameServicesLogout(string ao_Empty)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesLogout");
		// ClearData runs before the logout callbacks, so they see the cleared state.
		ClearData();
		DispatchSuccessAction(CALLBACK_TYPE.CBT_LOGOUT);
	}
	void ValnorexGooglePlayGameServicesLogoutFail(string ao_Error)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesLogoutFail: " + ao_Error);
		DispatchFailedAction(CALLBACK_TYPE.CBT_LOGOUT, ao_Error);
	}

	void ValnorexGooglePlayGameServicesUnlockAchievementSuccess(string ao_Empty)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesUnlockAchievementSuccess");
		DispatchSuccessAction(CALLBACK_TYPE.CBT_UNLOCKACHIEVEMENT);
	}
	void ValnorexGooglePlayGameServicesUnlockAchievementFailed(string ao_Error)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesUnlockAchievementFailed: " + ao_Error);
		DispatchFailedAction(CALLBACK_TYPE.CBT_UNLOCKACHIEVEMENT, ao_Error);
	}
	void ValnorexGooglePlayGameServicesSubmitSuccess(string ao_Empty)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesSubmitSuccess");
		DispatchSuccessAction(CALLBACK_TYPE.CBT_LBSUBMIT);
	}
	void ValnorexGooglePlayGameServicesSubmitFailed(string ao_Error)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesSubmitFailed: " + ao_Error);
		DispatchFailedAction(CALLBACK_TYPE.CBT_LBSUBMIT, ao_Error);
	}
	void ValnorexGooglePlayGameServicesFetchScoresStart(string ao_ScoreCount)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesFetchScoresStart: " + ao_ScoreCount);
		// Convert.ToInt32 throws FormatException on non-numeric text; a valid count replaces any
		// earlier results with a new zeroed array and restarts writing at index 0.
		int li_ArraySize			= System.Convert.ToInt32(ao_ScoreCount);
		ms_FetchedScoreList			= new long[li_ArraySize];
		ms_CurrentFetchedScoreIndex	= 0;
	}
	void ValnorexGooglePlayGameServicesFetchScore(string ao_Score)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesFetchScore: " + ao_Score);
		// Scores beyond the announced count are dropped; the start message must come first, or
		// ms_FetchedScoreList is null here.
		if (ms_CurrentFetchedScoreIndex < ms_FetchedScoreList.Length)
			ms_FetchedScoreList[ms_CurrentFetchedScoreIndex++]	= System.Convert.ToInt64(ao_Score);
	}
	void ValnorexGooglePlayGameServicesFetchScoresEnd(string ao_Empty)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesFetchScoresEnd");
		// Trims the array to what actually arrived: 5 announced and 3 received leaves a 3-element
		// array, so GetFetchedScores never returns unfilled zeros.
		if (ms_CurrentFetchedScoreIndex != ms_FetchedScoreList.Length)
		{
			long[]  ll_TemporaryArray	= new long[ms_CurrentFetchedScoreIndex];			
			for (int li_Counter = 0; li_Counter < ms_CurrentFetchedScoreIndex; li_Counter++)
				ll_TemporaryArray[li_Counter]	= ms_FetchedScoreList[li_Counter];

			ms_FetchedScoreList = ll_TemporaryArray;
		}

		DispatchSuccessAction(CALLBACK_TYPE.CBT_FETCHLBSCORE);		
	}
	void ValnorexGooglePlayGameServicesFetchScoresFailed(string ao_Error)
	{
		Debug.Log("=== ValnorexGooglePlayGameServicesFetchScoresFailed: " + ao_Error);
		DispatchFailedAction(CALLBACK_TYPE.CBT_FETCHLBSCORE, ao_Error);
	}	
	#endregion

	
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region Static FAKE-PARTIAL Functions
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	static public bool IsAvailable()
	{
		// Unlike IsLoggedIn, a missing instance returns false without logging an error.
		if (mso_Instance == null)
			return false;

		return __ValnorexGooglePlayGameServices_IsAvailable();
	}

	static public string GetUnavailableReason()
	{
		if (mso_Instance == null)
			return "An instance of GooglePlayGameServicesManager was not created!";

		return __ValnorexGooglePlayGameServices_GetUnavailableReason();
	}
	
	static public bool IsLoggedIn()
	{
		if (Instance == null)
		{
			Debug.LogError("An instance of GooglePlayGameServicesManager was not created!");
			return false;
		}
		
		return __ValnorexGooglePlayGameServices_IsLoggedIn();
	}
	
	/// <summary>
	/// Login checks the instance, availability and existing session in that order; an existing
	/// session returns false with no callbacks run. Callbacks are registered before the Java call,
	/// so a result message arriving afterwards finds its slot.
	/// </summary>
	static public bool Login(OperationSuccessDelegate ao_SuccessCB = null, OperationFailedDelegate ao_FailedCB = null)
	{
		if (Instance == null)
		{
			Debug.LogError("An instance of GooglePlayGameServicesManager was not created!");
			return false;
		}
		
		if (!IsAvailable())
		{
			Debug.LogError("GooglePlayGameServices is not available on this device");
			return false;
		}
		
		if (IsLoggedIn())
			return false;
			
		if (RegisterCallbacks(CALLBACK_TYPE.CBT_LOGIN, ao_SuccessCB, ao_FailedCB) == false)
			return false;
		
		if (__ValnorexGooglePlayGameServices_Login() == false)
		{
			// Frees every CBT_LOGIN slot, including ones left by earlier pending Login calls.
			UnregisterCallbacks(CALLBACK_TYPE.CBT_LOGIN);
			return false;
		}
		
		return true;
	}
	
	static public bool Logout(OperationSuccessDelegate ao_SuccessCB = null, OperationFailedDelegate ao_FailedCB = null)
	{
		// Requires a created instance, availability and a logged-in player, as every call below
		// does.
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		if (RegisterCallbacks(CALLBACK_TYPE.CBT_LOGOUT, ao_SuccessCB, ao_FailedCB) == false)
			return false;
		
		if (__ValnorexGooglePlayGameServices_Logout() == false)
		{
			UnregisterCallbacks(CALLBACK_TYPE.CBT_LOGOUT);
			return false;
		}
		
		return true;
	}

	static public bool ShowAchievements()
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_ShowAchievements();
	}

	static public bool UnlockAchievement(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_UnlockAchievement(ao_AchievementID);
	}

	static public bool IncrementAchievement(string ao_AchievementID, int ai_Steps)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_IncrementAchievement(ao_AchievementID, ai_Steps);
	}
	
	/// <summary>
	/// Splits on ';' and drops the first element: "x;a;b" yields {"a", "b"}. A null or empty reply
	/// leaves the ref array untouched and returns false.
	/// </summary>
	static public bool GetAchievementList(ref string[] ao_AchievementIDList)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
			
		string	ls_IDList	= __ValnorexGooglePlayGameServices_GetAchievementList();
		if (string.IsNullOrEmpty(ls_IDList) == false)
		{
			string []	ls_List	= ls_IDList.Split(new char[] { ';' });
			ao_AchievementIDList	= new string[ls_List.Length - 1];
			for (int li_Counter = 0; li_Counter < ls_List.Length - 1; li_Counter++)
				ao_AchievementIDList[li_Counter]	= ls_List[li_Counter + 1];

			return true;
		}
		return false;
	}

	static public bool AreAchievementsLoaded()
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_AreAchievementsLoaded();
	}

	static public bool IsAchievementExisting(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_IsAchievementExisting(ao_AchievementID);
	}
	
	static public string GetAchievementName(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return string.Empty;
		
		return __ValnorexGooglePlayGameServices_GetAchievementName(ao_AchievementID);
	}
	
	static public string GetAchievementDescription(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return string.Empty;
		
		return __ValnorexGooglePlayGameServices_GetAchievementDescription(ao_AchievementID);
	}
	
	static public bool IsAchievementUnlocked(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_IsAchievementUnlocked(ao_AchievementID);
	}

	static public bool IsAchievementIncremental(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_IsAchievementIncremental(ao_AchievementID);		
	}

	/// <summary>
	/// Both outputs are zeroed first, so an early return still hands back 0/0.
	/// </summary>
	static public bool GetIncrementalAchievementStepInfo(string ao_AchievementID, out int ai_CurrentSteps, out int ai_TotalSteps)
	{
		ai_CurrentSteps = 0;
		ai_TotalSteps	= 0;
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		// Total and current steps come from two separate Java calls; a total of 0 is reported as
		// failure.
		ai_TotalSteps	 = __ValnorexGooglePlayGameServices_GetIncrementalAchievementTotalSteps(ao_AchievementID);
		ai_CurrentSteps	 = __ValnorexGooglePlayGameServices_GetIncrementalAchievementCurrentSteps(ao_AchievementID);
		return (ai_TotalSteps == 0 ? false : true);
	}
	
	static public bool IsAchievementHidden(string ao_AchievementID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_IsAchievementHidden(ao_AchievementID);
	}

	static public bool ShowAllLeaderboards()
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_ShowAllLeaderboards();
	}
	
	static public bool ShowLeaderboard(string ao_LeaderboardID)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		return __ValnorexGooglePlayGameServices_ShowLeaderboard(ao_LeaderboardID);
	}
	
	static public bool SubmitLeaderboardScore(string ao_LeaderboardID, long al_Score, OperationSuccessDelegate ao_SuccessCB = null, OperationFailedDelegate ao_FailedCB = null)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		if (RegisterCallbacks(CALLBACK_TYPE.CBT_LBSUBMIT, ao_SuccessCB, ao_FailedCB) == false)
			return false;
		
		if (__ValnorexGooglePlayGameServices_SubmitScore(ao_LeaderboardID, al_Score) == false)
		{
			UnregisterCallbacks(CALLBACK_TYPE.CBT_LBSUBMIT);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The cast drops the fraction, so 1234.9 ms is sent as 1234. Shares CBT_LBSUBMIT with
	/// SubmitLeaderboardScore, so one submit result runs the pending callbacks of both.
	/// </summary>
	static public bool	SubmitLeaderboardTime(string ao_LeaderboardID, float af_Milliseconds, OperationSuccessDelegate ao_SuccessCB = null, OperationFailedDelegate ao_FailedCB = null)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		if (RegisterCallbacks(CALLBACK_TYPE.CBT_LBSUBMIT, ao_SuccessCB, ao_FailedCB) == false)
			return false;
	
		if (__ValnorexGooglePlayGameServices_SubmitScore(ao_LeaderboardID, (long)af_Milliseconds) == false)
		{
			UnregisterCallbacks(CALLBACK_TYPE.CBT_LBSUBMIT);
			return false;
		}
		
		return true;
	}
	
	static public bool	FetchPlayerLeaderboardScores(string ao_LeaderboardID, int ai_MaxScores, OperationSuccessDelegate ao_SuccessCB = null, OperationFailedDelegate ao_FailedCB = null)
	{
		if (CheckIfPlayerIsLogged() == false)
			return false;
		
		if (RegisterCallbacks(CALLBACK_TYPE.CBT_FETCHLBSCORE, ao_SuccessCB, ao_FailedCB) == false)
			return false;
		
		if (__ValnorexGooglePlayGameServices_FetchPlayerLeaderboardScore(ao_LeaderboardID, ai_MaxScores) == false)
		{
			UnregisterCallbacks(CALLBACK_TYPE.CBT_FETCHLBSCORE);
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Fills the caller's array with a copy and returns its length; before any fetch it sets the
	/// ref to null and returns 0.
	/// </summary>
	static public int GetFetchedScores(ref long[] ao_ScoreList)
	{
		if (ms_FetchedScoreList == null)
		{
			ao_ScoreList = null;
			return 0;
		}
		ao_ScoreList = new long[ms_FetchedScoreList.Length];
		for (int li_Counter = 0; li_Counter < ms_FetchedScoreList.Length; li_Counter++)
			ao_ScoreList[li_Counter] = ms_FetchedScoreList[li_Counter];
		
		return ms_FetchedScoreList.Length;	
	}
	
	static private	void ClearData()
	{
	}
	
	/// <summary>
	/// Logs only for a missing instance; unavailability and no session return false silently.
	/// </summary>
	static private bool CheckIfPlayerIsLogged()
	{
		if (Instance == null)
		{
			Debug.LogError("An instance of GooglePlayGameServicesManager was not created!");
			return false;
		}
		 
		if (IsAvailable() == false)
			return false;
		
		return IsLoggedIn();
	}
		
	/// <summary>
	/// With both delegates null no slot is taken and true is returned, so the operation still
	/// proceeds; false means an invalid type or a full table.
	/// </summary>
	static private bool RegisterCallbacks(CALLBACK_TYPE ao_Type, OperationSuccessDelegate ao_SuccessCB, OperationFailedDelegate ao_FailedCB)
	{
		if (ao_Type == CALLBACK_TYPE.CBT_LAST)
			return false;

		if (ao_SuccessCB != null || ao_FailedCB != null)
		{
			int li_Free = GetFreeCallbackSlot();
			if (li_Free == -1)
				return false;

			m_CallbackList[li_Free]	.m_Type		= ao_Type;
			m_CallbackList[li_Free] .m_SuccessCB = ao_SuccessCB;
			m_CallbackList[li_Free] .m_FailedCB	= ao_FailedCB;
		}

		return true;
	}
	/// <summary>
	/// Resets every slot of the type and returns true only if at least one was found.
	/// </summary>
	static private bool UnregisterCallbacks(CALLBACK_TYPE ao_Type)
	{
		if (ao_Type == CALLBACK_TYPE.CBT_LAST)
			return false;
	
		int li_Counter = 0;
		for (int li_Index = 0; li_Index < m_CallbackList.Length; li_Index++)
		{
			if (m_CallbackList[li_Index].m_Type == ao_Type)
			{
				m_CallbackList[li_Index].Reset();
				li_Counter++;
			}
		}

		return li_Counter > 0 ? true : false;
	}
	/// <summary>
	/// Returns the lowest free index, so slots are reused from the front.
	/// </summary>
	static private int GetFreeCallbackSlot()
	{
		for (int li_Counter = 0; li_Counter < m_CallbackList.Length; li_Counter++)
			if (m_CallbackList[li_Counter].m_Type == CALLBACK_TYPE.CBT_LAST)
				return li_Counter;
		
		return -1; // means there is no free slot on the list
	}
	
	/// <summary>
	/// One message answers every pending slot of its type, in index order; slots with only a
	/// failure delegate are still freed.
	/// </summary>
	static private void DispatchSuccessAction(CALLBACK_TYPE ao_Type)
	{
		for (int li_Counter = 0; li_Counter < m_CallbackList.Length; li_Counter++)
		{
			if (m_CallbackList[li_Counter].m_Type == ao_Type)
			{
				if (m_CallbackList[li_Counter].m_SuccessCB != null)
					m_CallbackList[li_Counter].m_SuccessCB();

				m_CallbackList[li_Counter].Reset(); // just to make sure that there will be no problem if Unregister is called by any callback (recursive loop)
			}
		}
	}

	/// <summary>
	/// Same walk as the success dispatch, passing the error text to each failure delegate.
	/// </summary>
	static private void DispatchFailedAction(CALLBACK_TYPE ao_Type, string ao_Error)
	{
		for (int li_Counter = 0; li_Counter < m_CallbackList.Length; li_Counter++)
		{
			if (m_CallbackList[li_Counter].m_Type == ao_Type)
			{
				if (m_CallbackList[li_Counter].m_FailedCB != null)
					m_CallbackList[li_Counter].m_FailedCB(ao_Error);

				m_CallbackList[li_Counter].Reset(); // just to make sure that there will be no problem if Unregister is called by any callback (recursive loop)
			}
		}		
	}
	
	/// <summary>
	/// Frees all ten slots whatever their type.
	/// </summary>
	static private void UnregisterAllCallbacks()
	{
		for (int li_Counter = 0; li_Counter < m_CallbackList.Length; li_Counter++)
			m_CallbackList[li_Counter].Reset();
	}
	#endregion
}
