// Stand-in for the Java side of the Google Play Games plugin (com.galdavo.GooglePlayServicesManager): a local account,
// signed in after Init(true) or Login, with its leaderboard scores and unlocked achievements in memory. It answers
// the game's GooglePlayGameServicesManager through UnitySendMessage and logs each call that is not a question.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class GooglePlayServicesJava
{
    const string ClassName = "com.galdavo.GooglePlayServicesManager";
    // The object the game's GooglePlayGameServicesManager is on.
    public const string Receiver = "GooglePlayGameServicesManager";

    /// <summary>A test may set it: the next sign-in fails with this error.</summary>
    public static string LoginError;

    static bool s_SignedIn;
    static readonly Dictionary<string, List<long>> s_Scores = new Dictionary<string, List<long>>();
    static readonly HashSet<string> s_Unlocked = new HashSet<string>();

    // The Java class is there as soon as the plugins are loaded, as it was in the Android package.
#pragma warning disable CA2255
    [ModuleInitializer]
    internal static void Register()
    {
        AndroidJavaObject.Register(ClassName, Call);
    }

    static object Call(string i_Method, object[] i_Args)
    {
        string call = i_Method.Replace("__ValnorexGPGSM_", "");
        string id = i_Args.Length > 0 ? i_Args[0] as string : null;
        switch (call)
        {
            case "GetInstance": return new AndroidJavaObject(ClassName);
            case "IsAvailable": return true;
            case "IsLoggedIn": return s_SignedIn;
            case "GetIDFromResources": return id;
            case "IsAchievementUnlocked": return s_Unlocked.Contains(id);
        }

        Debug.Log("GooglePlayServices: " + call + " " + string.Join(" ", i_Args));
        switch (call)
        {
            case "Init":
                s_SignedIn = false;
                s_Scores.Clear();
                s_Unlocked.Clear();
                if ((bool)i_Args[0]) SignIn();
                return null;
            case "Login":
                SignIn();
                return true;
            case "Logout":
                s_SignedIn = false;
                Send("ValnorexGooglePlayGameServicesLogout", "");
                return true;
            case "UnlockAchievement":
                s_Unlocked.Add(id);
                Send("ValnorexGooglePlayGameServicesUnlockAchievementSuccess", "");
                return true;
            case "SubmitScore":
                Scores(id).Add((long)i_Args[1]);
                Send("ValnorexGooglePlayGameServicesSubmitSuccess", "");
                return true;
            case "FetchPlayerLeaderboardScores":
                List<long> scores = Scores(id).Take((int)i_Args[1]).ToList();
                Send("ValnorexGooglePlayGameServicesFetchScoresStart", scores.Count.ToString());
                foreach (long score in scores) Send("ValnorexGooglePlayGameServicesFetchScore", score.ToString());
                Send("ValnorexGooglePlayGameServicesFetchScoresEnd", "");
                return true;
        }
        return null;
    }

    static void SignIn()
    {
        string error = LoginError;
        LoginError = null;
        s_SignedIn = error == null;
        if (s_SignedIn) Send("ValnorexGoolePlayLoginSucceeded", "local-account");
        else Send("ValnorexGooglePlayGameServicesLoginFail", error);
    }

    static List<long> Scores(string i_Leaderboard)
    {
        if (!s_Scores.ContainsKey(i_Leaderboard)) s_Scores[i_Leaderboard] = new List<long>();
        return s_Scores[i_Leaderboard];
    }

    static void Send(string i_Method, string i_Message)
    {
        AndroidJavaObject.UnitySendMessage(Receiver, i_Method, i_Message);
    }
}
