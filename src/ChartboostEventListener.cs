using UnityEngine;

/// <summary>
/// Receives the ad service's events and hands a closed interstitial on to MyChartBoostMgr.
/// </summary>
public class ChartboostEventListener : MonoBehaviour
{
	// Call this you want the ChartboostEventListener created in your scene everytime
	public static void InitEventListener()
	{
		GameObject listener = GameObject.Find("EventListener");
		if (listener == null)
		{
			listener = new GameObject("EventListener");
		}
		listener.AddComponent<ChartboostEventListener>();
	}

	void OnEnable()
	{
		ChartboostService.InterstitialClosed += interstitialClosed;
	}

	void OnDisable()
	{
		ChartboostService.InterstitialClosed -= interstitialClosed;
	}

	void interstitialClosed(string location)
	{
		MyChartBoostMgr.instance.OnInterstitialClosed();
	}
}
