// Stand-ins for the services the game calls and that are not here: ads (NMAManager), analytics (FlurryManager) and
// the player account (LoginManager). Nothing goes over the network; each logs what it is asked to do.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Ads: logs the placement and shows nothing.
public class NMAManager : MonoBehaviour
{
    public static NMAManager Instance { get; private set; }

    void Awake() { Instance = this; }

    public void AppLaunchInterstitial(string i_Location) { Debug.Log("NMA: interstitial '" + i_Location + "' (no ad shown)"); }
    public void AppLaunchOfferWall() { Debug.Log("NMA: offer wall (not shown)"); }
}

// Analytics: logs each event and its parameters.
public class FlurryManager : MonoBehaviour
{
    public static FlurryManager Instance { get; private set; }

    void Awake() { Instance = this; }

    public void LogEvent(string i_Event) { Debug.Log("Flurry: " + i_Event); }

    public void SendEventWithPAram(string i_Event, Dictionary<string, string> i_Params)
    {
        Debug.Log("Flurry: " + i_Event + " {" + string.Join(", ", i_Params.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}

// The player's account: nobody is logged in.
public class LoginManager : MonoBehaviour
{
    public enum StateLogin { NONE, NO_KEYCHAIN, NO_USER_NAME_OFFLINE, NO_USER_NAME_ONLINE, ACCOUNT_FOUND_OFFLINE, ACCOUNT_FOUND_ONELINE }

    public static LoginManager Instance { get; private set; }

    void Awake() { Instance = this; }

    public StateLogin CurrentLoginState { get { return StateLogin.NONE; } }
}
