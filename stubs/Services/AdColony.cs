// Stand-in for the AdColony video-ad service, behind the game's AdColonyManager. Ad services are
// not rebuilt: no video is ever available, so none plays and none finishes.
using System;

public static class AdColonyService
{
    public static bool IsVideoAvailable() { return false; }

    /// <summary>Plays nothing; onFinished would run after a video that was watched to its end.</summary>
    public static void ShowVideo(Action onFinished)
    {
        if (IsVideoAvailable() && onFinished != null) onFinished();
    }
}
