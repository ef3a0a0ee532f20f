// Stand-in for the Game Center service, behind the game's LeaderBoardManager. Sign-in services are
// not rebuilt: the local player is never authenticated and every score report is refused.
using System;

public static class GameCenterService
{
    public static bool IsAuthenticated { get { return false; } }

    /// <summary>Answers at once: not authenticated, with no player id.</summary>
    public static void Authenticate(Action<bool, string> onResult)
    {
        onResult(false, null);
    }

    /// <summary>Refuses: only an authenticated player may report a score.</summary>
    public static bool ReportScore(long score, string leaderboardId)
    {
        return IsAuthenticated;
    }
}
