// Stand-in for the Facebook sign-in service, behind the game's FaceBookMgr. Sign-in services are not
// rebuilt: nobody is ever signed in and every login fails.
using System;

public static class FacebookService
{
    /// <summary>Answers at once: the login failed, with the reason.</summary>
    public static void Login(Action<bool, string> onResult)
    {
        onResult(false, "not signed in: Facebook is a stand-in");
    }
}
