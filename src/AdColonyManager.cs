using UnityEngine;

/// <summary>
/// Rewarded videos: a video watched to its end pays the reward through Game.processVideoFinished.
/// </summary>
public class AdColonyManager {
	/// <summary>
	/// Whether a video plays.
	/// </summary>
	public static bool showVideoAd()
	{
		if (!AdColonyService.IsVideoAvailable())
		{
			return false;
		}
		AdColonyService.ShowVideo(OnVideoFinished);
		return true;
	}

	static void OnVideoFinished()
	{
		Game.getInstance().processVideoFinished();
	}
}
