// Stand-in for the Facebook SDK wrapper (FacebookManager): nobody is logged in; logging in, asking for publish rights
// and posting on the wall fail through the error callback.
using UnityEngine;

public static class FacebookManager
{
    public static string m_GameIconLink = "http://www.publisher.example/icon.png";

    public static bool IsLoggedIn() { return false; }

    public static bool HasPublishRights() { return false; }

    public static void Login(Callback i_OnSuccess, Callback<string> i_OnError) { Fail("Login", i_OnError); }

    public static void SetPublishRights(Callback i_OnSuccess, Callback<string> i_OnError) { Fail("SetPublishRights", i_OnError); }

    public static void WriteToOwnWall(string i_Message, string i_PictureLink, string i_Link, string i_Name, Callback i_OnSuccess, Callback<string> i_OnError)
    {
        Fail("WriteToOwnWall", i_OnError);
    }

    static void Fail(string i_Call, Callback<string> i_OnError)
    {
        Debug.Log("Facebook: " + i_Call + " failed, not logged in");
        i_OnError("Facebook is not available");
    }
}
