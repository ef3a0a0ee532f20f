// Stand-in for the Prime31 plugins that the game calls: the JSON decoder and object logger (handed
// on to ZHMiniJSON's System.Text.Json reader) and the Android Twitter plugin. Twitter is a sign-in
// service and is not rebuilt: it is never signed in, a login fails and a request fails.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class Json
    {
        public static object decode(string json) { return ZHMiniJSON.Json.Deserialize(json); }
    }

    public static class Utils
    {
        public static void logObject(object obj) { UnityEngine.Debug.Log(obj); }
    }
}

namespace P31RestKit.Network
{
    /// <summary>The game names this namespace in a using and calls nothing in it.</summary>
    internal static class NamespaceMarker { }
}

#pragma warning disable 0067 // nobody is ever signed in, so no login succeeds and no request finishes
public static class TwitterManager
{
    public static event Action<string> loginSucceededEvent;
    public static event Action<string> loginFailedEvent;
    public static event Action<object> requestDidFinishEvent;
    public static event Action<string> requestDidFailEvent;

    internal static void LoginFailed(string error) { if (loginFailedEvent != null) loginFailedEvent(error); }
    internal static void RequestFailed(string error) { if (requestDidFailEvent != null) requestDidFailEvent(error); }
}
#pragma warning restore 0067

public static class TwitterAndroid
{
    public static void init(string consumerKey, string consumerSecret) { }
    public static bool isLoggedIn() { return false; }
    public static void showLoginDialog() { TwitterManager.LoginFailed("not signed in: Twitter is a stand-in"); }
    public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
    {
        TwitterManager.RequestFailed("not signed in: Twitter is a stand-in");
    }
}
