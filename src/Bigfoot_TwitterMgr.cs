using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives the plugin's login and request events and turns a confirmed follow into the one-time
/// coin reward.
/// </summary>
public class TwitterEventListener : MonoBehaviour
{

	// Call this you want the TwitterEventListener created in your scene everytime
	public static void InitEventListener()
	{
		GameObject listener = GameObject.Find( "EventListener" );
		if( listener == null )
		{
			listener = new GameObject( "EventListener" );
			listener.AddComponent<TwitterEventListener>();
		}
		else
		{
			listener.AddComponent<TwitterEventListener>();
		}
	}


	/// <summary>
	/// Each subscription here has a matching removal in OnDisable, so a disabled or destroyed
	/// listener stops receiving the static plugin events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoprtant events to be notified of success or failure
		TwitterManager.loginSucceededEvent += loginSucceeded;
		TwitterManager.loginFailedEvent += loginFailed;
		TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
		TwitterManager.requestDidFailEvent += requestDidFailEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
	
	}

	void loginSucceeded( string username )
	{
		Logger.log( "Successfully logged in to Twitter: " + username );
		// A follow is requested only after a successful login, and Follow checks the login state
		// again before sending.
		TwitterMgr.instance.Follow ();

	}
	
	
	void loginFailed( string error )
	{
		Logger.log( "Twitter login failed: " + error );
	}
	
	void requestDidFailEvent( string error )
	{
		Logger.log( "requestDidFailEvent: " + error );
	}


	void requestDidFinishEvent( object result )
	{
		if( result != null)
		{
			Logger.log( "requestDidFinishEvent" );
			Prime31.Utils.logObject( result );

			Dictionary<string, object> content = result as Dictionary<string, object>;
			// The stored flag limits the reward to once per saved data, so a repeated follow
			// response pays nothing. Only a "follow" value that reads as "true" counts, in any case
			// (the parser hands a JSON boolean back as a bool, which prints as "True").
			if(!TwitterMgr.instance.hasFollowed() && content.ContainsKey("follow") && content["follow"].ToString().ToLower().Equals("true"))
			{
				TwitterMgr.instance.RewardFreeCoin();
				TwitterMgr.instance.SetFollowed();
			}

		}
	}	
	
}

public class TwitterMgr : MonoBehaviour 
{
	// Use these constants for your Twitter API key and secret
	private const string CONSUMER_KEY = "NOT SET YET";
	private const string CONSUMER_SECRET = "NOT SET YET";
	private const string HasFollow = "HasFollow";

	private static TwitterMgr _instance = null;
	public static TwitterMgr instance
	{
		get{
			if(_instance == null)
			{
				_instance = new TwitterMgr ();
			}
			return _instance;
		}
		}
	
	public void Init()
	{
		TwitterEventListener.InitEventListener();
		// The listener is set up before the plugin, so its handlers are subscribed before any
		// login can start.
		TwitterAndroid.init( CONSUMER_KEY, CONSUMER_SECRET );

	}

	public void Login()
	{
		TwitterAndroid.showLoginDialog();
	}

	public void Follow()
	{
		if ( TwitterAndroid.isLoggedIn() )
		{
			Dictionary<string,string> parameters = new Dictionary<string,string>();
			parameters.Add( "screen_name", "zhihaomobile" );
			parameters.Add( "follow", "true" );
			// The response to this request arrives in requestDidFinishEvent, which pays the
			// reward.
			TwitterAndroid.performRequest( "POST", "https://api.twitter.com/1.1/friendships/create.json", parameters );
		}

	}

	public bool hasFollowed ()
	{
		// A missing key reads as 0, meaning not followed; any non-zero value counts as followed.
		int dataValue = SPPrefs.GetInt(HasFollow, 0);
		return (dataValue == 0 ? false : true);
	}
	
	public void SetFollowed()
	{
		SPPrefs.SetInt(HasFollow, 1);
		SPPrefs.Save ();
	}

	public void RewardFreeCoin()
	{
		// This amount goes to the wallet, both quest totals and the no-cost total before saving.
		// The dialog text repeats 3000, so change both together.
		int coinValue = 3000;
		PlayerStats.totalCoins += coinValue;
		UIDataMgr.instance.setUICoins (PlayerStats.totalCoins);
		
		QuestDataMgr.TotalCoinWithoutCost += coinValue;
		QuestDataMgr.TotalCoinALL += coinValue;
		
		PlayerStats.totalCoins_nocost += coinValue;
		PlayerStats.SavePlayerStats ();	
		UICommon.instance.Congratulations("Thanks for following us in twitter","You are rewarded 3000 coins");
	}

}
