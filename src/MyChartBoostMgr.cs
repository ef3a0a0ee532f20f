using UnityEngine;

/// <summary>
/// Interstitial ads between screens. The button that asked for the ad is kept in func; when the ad
/// closes, or when none is shown, the game goes on to where that button leads.
/// </summary>
public class MyChartBoostMgr {
	private static MyChartBoostMgr _instance;
	public static MyChartBoostMgr instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MyChartBoostMgr();
			}
			return _instance;
		}
	}

	public ADCButton func = ADCButton.DEFAULT;
	/// <summary>
	/// The server's switch for ads.
	/// </summary>
	private bool showAds = true;

	public static void initChartBoost()
	{
		ChartboostService.Init();
	}

	public void ShouldShowAds(bool show)
	{
		showAds = show;
	}

	public void CachecacheInterstitial(string location)
	{
		if (showAds)
		{
			ChartboostService.CacheInterstitial(location);
		}
	}

	public void cacheMoreApps()
	{
		if (showAds)
		{
			ChartboostService.CacheMoreApps();
		}
	}

	public void showInterstitial(string location)
	{
		if (showAds && ChartboostService.HasInterstitial(location))
		{
			ChartboostService.ShowInterstitial(location);
		}
		else
		{
			OnInterstitialClosed();
		}
	}

	/// <summary>
	/// Goes on to where the button that asked for the ad leads.
	/// </summary>
	public void OnInterstitialClosed()
	{
		ADCButton button = func;
		func = ADCButton.DEFAULT;
		switch (button)
		{
		case ADCButton.HOME:
			UICommon.instance.getBack(null);
			break;
		case ADCButton.PLAY_AGAIN:
			UICommon.instance.OnPlayAgain();
			break;
		case ADCButton.STORE:
			UICommon.instance.toCoinsAHearts(null);
			break;
		}
	}
}
