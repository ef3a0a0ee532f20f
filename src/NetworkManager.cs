/*
 * Runs the game's side of a remote account and leaderboard service through the shared Network
 * singleton, with every call sending a string dictionary and a completion callback. After Awake, a
 * coroutine waits for LoadUI to finish loading and then either authenticates the id and key stored
 * in SPPrefs or creates a new user. The login handlers parse the JSON replies into PLAYER_RANK
 * arrays for the profile UI, queue tournament prizes in PrizeAward and set isLoginToServer, which
 * gates PostGame. The remaining public methods send one-off reports such as purchases, app close,
 * tutorial completion, the push token, prize collection and name submission.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using P31RestKit.Network;

public class NetworkManager  : MonoBehaviour {
	
	/// <summary>
	/// Public and static, so it is shared by every instance and can be assigned from other code.
	/// </summary>
	public static string sharedSecret = "YOUR_SHARED_SECRET";
	/// <summary>
	/// Sent as "gid" only in the create-user request.
	/// </summary>
	private int gameId = 4;
	/// <summary>
	/// SPPrefs keys under which the account survives restarts; CheckUser takes the authenticate
	/// path only when both keys exist.
	/// </summary>
	private const string UserIdKey = "UserId";
	private const string ApikeyKey = "ApiKey";
	/// <summary>
	/// Set in Awake, so it points at the most recently awoken NetworkManager.
	/// </summary>
	public static NetworkManager instance ;
	public bool EnableNetworkDebug = false;
	
	/// <summary>
	/// userId and apikey stay null until AuthenticateUser reads them from SPPrefs or
	/// CreateUserHandler receives them from the server.
	/// </summary>
	private string userId;
	private string apikey;
	private string deviceType;
	private string platform;
	private string idfa;
	/// <summary>
	/// True only after a create or authenticate reply with result code 1; PostGame refuses to post
	/// without it, and AppClose leaves out "uid" without it.
	/// </summary>
	bool isLoginToServer = false;
	Network Net ;
	
	/// <summary>
	/// Makes InitAfterLogin fetch the leaderboard only once per component, even though CheckUser
	/// runs again on every resume.
	/// </summary>
	bool isInitAlready = false ;
	/// <summary>
	/// Static and set to true by SendToken once a token request has been sent.
	/// </summary>
	public static bool tokenSent ;
	
	/// <summary>
	/// Debug panel drawn with immediate-mode GUI, and only while EnableNetworkDebug is on; each
	/// button fires one request directly.
	/// </summary>
	void OnGUI(){
		if(EnableNetworkDebug)
		{
			if(GUILayout.Button( "Delete User" )) 
			{
				// Removes only the user id, but CheckUser needs both keys, so the next check
				// creates a new user even though the API key is still stored.
				SPPrefs.DeleteKey(UserIdKey);
			}
			
			GUILayout.Space(10);
			
			if(GUILayout.Button( "Loggin User" )) 
			{			
				CheckUser();
			}
			
			GUILayout.Space(10);
			
			if(GUILayout.Button( "Get Leader Board"))
			{
				PostGame();
			}			
			
			GUILayout.Space(10);
			if(GUILayout.Button( "StorePurchase"))
			{
				// The eight-argument overload is the only one that sends collectibles purchases;
				// the six-argument one returns early for that currency.
				StorePurchase(CurrencyType.collectibles,22,234,ItemType.UnlockCharacter,1,1,4,new int[]{12,32,3,7});
			}
			
			GUILayout.Space(10);
			if(GUILayout.Button( "In-app Purchase"))
			{
				InAppPurchase(ProductItemType.GoldMagic);
			}
			
			GUILayout.Space(10);
			if(GUILayout.Button( "CompleteTutorial"))
			{
				this.CompleteTutorial();
			}
			GUILayout.Space(10);
			if(GUILayout.Button( "App Close"))
			{
				AppClose();
			}
		}
	}
	
	void Awake() {
		// Assigned first so that any code reached later in Awake can already use
		// NetworkManager.instance.
		instance = this;
		deviceType = SystemInfo.deviceModel.ToString();
		platform = SystemInfo.operatingSystem;
		Net = Network.getInstance();
		// Dereferences LeaderBoardManager.instance, so that object must be set before this Awake
		// runs.
		LeaderBoardManager.instance.Authenicate();
	}
	
	// Use this for initialization
	void Start () {
		// CheckUserCalled is set inside CheckUser, so Start does nothing if a check has already
		// completed.
		if(!CheckUserCalled)
		{
			StartCheckUser();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		Logger.log(DateTime.Now.ToShortTimeString()  + ":\t\t" + (pause ? "game paused" : "game running"));
		if(pause)
		{
			// Shows the pause UI only during gameplay outside the tutorial; in other states,
			// pausing just saves preferences.
			if(GameStates.state == GameStatesEnum.Game && !ToturialMgr.IsInToturial)
			{
				UIDataMgr.instance.GamePauseUI();
			}
			
			// Flushes pending SPPrefs writes while the app goes to the background.
			SPPrefs.Save();
		}
		else
		{
			// Each resume checks the user again: it re-authenticates with the stored key, or
			// creates a user if none is stored.
			StartCheckUser();
		}
	}
	
	void StartCheckUser()
	{
		if(checkUserRoutine == null)
		{
			Logger.logError("NetworkManager Awake!!!!11111");
			// The coroutine handle is kept until CheckUser has run, so a call while it waits
			// starts no second one; each resume from pause after that checks the user again.
			checkUserRoutine = StartCoroutine("WaitForLoadFnished");
		}
	}
	
	/// <summary>
	/// Null whenever no wait for loading is pending.
	/// </summary>
	Coroutine checkUserRoutine ;
	/// <summary>
	/// Yields once per frame until LoadUI reports loading has finished, so no server request goes
	/// out during loading.
	/// </summary>
	IEnumerator WaitForLoadFnished()
	{
		while(!LoadUI.Instance.LoadFnished)
		{
			yield return 1;
		}
		
		CheckUser();
		// Cleared only after CheckUser, so a later StartCheckUser can start a fresh wait.
		checkUserRoutine = null;
	}
	
	void OnApplicationQuit()
	{
		// Sends the same AppClose report that can also be triggered from the debug panel.
		AppClose();
	}
	
	bool CheckUserCalled = false;
	void AuthenticateUser()
	{
		// Returns without sending anything, and without a callback, when either stored key is
		// missing.
		if(!SPPrefs.HasKey(UserIdKey) || !SPPrefs.HasKey(ApikeyKey)) return;
		
		userId = SPPrefs.GetString(UserIdKey);
		apikey = SPPrefs.GetString(ApikeyKey);
		
		Logger.log(userId);
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// "gci" and "un" are added only when LeaderBoardManager reports a login and both of its
		// values are non-null, so they are never sent alone.
		if(LeaderBoardManager.instance.isLoginToGameCenter && LeaderBoardManager.instance.gameCenterId != null
		 && LeaderBoardManager.instance.userName != null)
		{
			parameters.Add ("gci",LeaderBoardManager.instance.gameCenterId);
			parameters.Add ("un",LeaderBoardManager.instance.userName);
		}
		
		parameters.Add ("uid", userId);
		parameters.Add ("deviceType", deviceType);
		parameters.Add ("platform", platform);
		// Sends the bundle version as "cv" with both the authenticate and the create requests.
		parameters.Add ("cv", DebugCfg.BundleVersion);
		Net.sendApiRequest(NetRequestType.AuthenticateUser, parameters, new ApiRequestData.ReadDataComplectedEventHandler(AuthenicateUserHandler));
	}
	
	void CheckUser()
	{
		Logger.logError("Check User");
		// Set before branching, so Start will skip its own check even if the request that follows
		// fails.
		CheckUserCalled = true;
		
		
		if(SPPrefs.HasKey(UserIdKey) && SPPrefs.HasKey(ApikeyKey)) { 
			Logger.log("au");
			AuthenticateUser(); 
		}else{            
			
			Logger.log("User Doesn't Exsit! Create User With DeviceType:" + deviceType+ ", Platform :" +platform);
            Dictionary<string,string> parameters = new Dictionary<string,string>();
			parameters.Add("gid", gameId.ToString());
			parameters.Add("deviceType", deviceType);
			parameters.Add("platform", platform);	
			parameters.Add ("cv", DebugCfg.BundleVersion);
			// Sends the device identifier with hyphens removed and in lower case; for example,
			// "AB-12-CD" becomes "ab12cd".
			parameters.Add ("androidId",SystemInfo.deviceUniqueIdentifier.ToString().Replace("-",string.Empty).ToLower());
			Net.sendApiRequest(NetRequestType.CreateUser, parameters, new ApiRequestData.ReadDataComplectedEventHandler(CreateUserHandler));
				
		}
	}
	
	/// <summary>
	/// On an exception, returns before touching isLoginToServer or InitAfterLogin; only result code
	/// 1 stores the account and continues the login.
	/// </summary>
	void CreateUserHandler (ApiResult result)
	{
		int ret = -1;
		ret = result.resultCode;
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		
		if(ret == 1)
		{
			Logger.log("Create a User!");
			isLoginToServer = true;
			// Expects a "u" dictionary with "uid" and "ak"; both are written to SPPrefs so later
			// launches take the authenticate path.
			Dictionary<string, object> user = result.jsonData["u"] as Dictionary<string, object>;
			userId = user["uid"].ToString();
			apikey = user["ak"].ToString();
			SPPrefs.SetString(UserIdKey, userId);
			SPPrefs.SetString(ApikeyKey, apikey);
			
			// "sid" is optional; when present, its text goes to _Data.SetSupportID.
			if(user.ContainsKey("sid"))
			{
				string socialId = user["sid"].ToString();
				_Data.SetSupportID(socialId);
			}
			
			if(user.ContainsKey("sad") && user["sad"] != null)
			{
				// A "sad" value of 1 passes true to ShouldShowAds and any other integer passes
				// false; a non-numeric value throws while parsing.
				MyChartBoostMgr.instance.ShouldShowAds( int.Parse(user["sad"].ToString()) == 1 ? true : false ); 
			}
			
			// The "scd" block must contain "ltscd" with a "topSc" list, and each entry in that
			// list needs both "un" and "sc".
			if(result.jsonData.ContainsKey("scd"))
			{
				Dictionary<string, object> scd = result.jsonData["scd"] as Dictionary<string, object>;
				Dictionary<string, object> ltscd = scd ["ltscd"] as Dictionary<string, object>;
				
				List<object> topSc = ltscd ["topSc"] as List<object>; 
				PLAYER_RANK[] playerTopRanks = new PLAYER_RANK[topSc.Count];
				PLAYER_RANK localPlayerRank = new PLAYER_RANK();
				for(int i = 0; i < playerTopRanks.Length; ++i)
				{
					Dictionary<String, object> playerTopRankData = topSc[i] as Dictionary<string, object>;
					playerTopRanks[i].name = playerTopRankData["un"].ToString();
					playerTopRanks[i].score = playerTopRankData["sc"].ToString();
				}
				
				// Without "ltplsc", localPlayerRank keeps its default field values; with "ltplsc"
				// but no usable rank or score, both fields show "-".
				if(scd.ContainsKey("ltplsc"))
				{
					Dictionary<string, object> ltplsc = scd["ltplsc"] as Dictionary<string, object>;
					
					if(ltplsc.ContainsKey("rank") && ltplsc.ContainsKey("score") && ltplsc["rank"] != null  && ltplsc["score"] != null)
					{
						localPlayerRank.rank  = ltplsc["rank"].ToString();
						// Tracks the best all-time rank; the key name differs from the weekly one
						// that the leaderboard handlers use.
						SaveBestRank("highestAllTimeRank", localPlayerRank.rank);
						localPlayerRank.score = ltplsc["score"].ToString();
					}
					else
					{
						localPlayerRank.rank = "-";
						localPlayerRank.score = "-";						
					}
					
				}
				UIDataMgr.instance.UIProfile.initRank(playerTopRanks, localPlayerRank);
			}
			
			// Reached only on success, so a failed create never triggers the initial leaderboard
			// fetch.
			InitAfterLogin();
		}
		else
		{
			Logger.log("Failed to Create User!");
			isLoginToServer = false;
		}
	}
	
	/// <summary>
	/// Unlike CreateUserHandler, this continues to InitAfterLogin even when the result code is not
	/// 1, because a stored user id still lets GetLeaderBoard run.
	/// </summary>
	void AuthenicateUserHandler(ApiResult result)
	{
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }

		int ret = result.resultCode;
		if(ret != 1)
		{
			Logger.log("Failed to Authenicate user to server!");
			isLoginToServer = false;
		}
		else
		{
			Logger.log("User Authenicated to server!");
			isLoginToServer = true;
			if(result.jsonData.ContainsKey("tp"))
			{
				// Each "tp" entry becomes an AwardPrize pushed onto PrizeAward in server order;
				// every entry needs "r", "sc", "pr", "prt", "lb" and "st".
				List<object> prizes = result.jsonData["tp"] as List<object>;
				  
	            AwardPrize[] awardPrizes = new AwardPrize[prizes.Count];
	            for(int i = 0;i < awardPrizes.Length; ++i)
	            {
	                Dictionary<string, object> prize = prizes[i] as Dictionary<string, object>;
	                awardPrizes[i].rank = int.Parse (prize["r"].ToString ());
	                awardPrizes[i].score = int.Parse (prize["sc"].ToString ());
	                awardPrizes[i].awardAmount = int.Parse(prize["pr"].ToString ());
	                // Maps the server value by subtracting it from 1: "prt" 0 gives CurrencyType
	                // value 1, and "prt" 1 gives value 0.
	                awardPrizes[i].rewardType = (CurrencyType)(1 - int.Parse(prize["prt"].ToString ()));
	                // This "lb" string is later sent back as "pid" by CollectPrize through
	                // PrizeAward.CurrentPrize.
	                awardPrizes[i].tournamentId = prize["lb"].ToString ();
	                awardPrizes[i].state = int.Parse (prize["st"].ToString ());
	                PrizeAward.instance.Push(awardPrizes[i]);
	            }
			} 
			
			if(result.jsonData.ContainsKey("sad") && result.jsonData["sad"] != null)
			{
				MyChartBoostMgr.instance.ShouldShowAds( int.Parse(result.jsonData["sad"].ToString()) == 1 ? true : false ); 
			}
			
			if(result.jsonData.ContainsKey("scd"))
			{
				Dictionary<string, object> scd = result.jsonData["scd"] as Dictionary<string, object>;
				Dictionary<string, object> ltscd = scd ["ltscd"] as Dictionary<string, object>;
				List<object> topSc = ltscd ["topSc"] as List<object>; 
				
				PLAYER_RANK[] playerTopRanks = new PLAYER_RANK[topSc.Count];
				
				PLAYER_RANK localPlayerRank = new PLAYER_RANK();
				
				for(int i = 0; i < playerTopRanks.Length; ++i)
				{
					Dictionary<String, object> playerTopRankData = topSc[i] as Dictionary<string, object>;
					playerTopRanks[i].name = playerTopRankData["un"].ToString();
					playerTopRanks[i].score = playerTopRankData["sc"].ToString();
				}
				
				if(scd.ContainsKey("ltplsc"))
				{
					Dictionary<string, object> ltplsc = scd["ltplsc"] as Dictionary<string, object>;
				
					if(ltplsc.ContainsKey("rank") && ltplsc.ContainsKey("score") && ltplsc["rank"] != null  && ltplsc["score"] != null)
					{
						localPlayerRank.rank  = ltplsc["rank"].ToString();
						SaveBestRank("highestAllTimeRank", localPlayerRank.rank);
						localPlayerRank.score = ltplsc["score"].ToString();
					}
					else
					{
						localPlayerRank.rank = "-";
						localPlayerRank.score = "-";
					}
				}
				
							
				UIDataMgr.instance.UIProfile.initRank(playerTopRanks, localPlayerRank);
			}
		}
		
		// Runs after success and after a non-1 result code alike; only an exception skips it.
		InitAfterLogin();		
	}

	/// <summary>
	/// Keeps the best (lowest) rank the server has answered, which the profile shows; 0 is none yet.
	/// </summary>
	void SaveBestRank(string key, string rank)
	{
		// With a stored best of 5, rank "3" stores 3 and rank "8" leaves 5; "-" fails to parse and
		// "0" is rejected, so neither changes anything.
		int r, best = SPPrefs.GetInt(key, 0);
		if (int.TryParse(rank, out r) && r > 0 && (best == 0 || r < best))
			SPPrefs.SetInt(key, r);
	}

	void InitAfterLogin()
	{
		// The flag is set before the request, so a slow or failing leaderboard reply is not
		// retried on the next login.
		if(!isInitAlready)
		{	
			isInitAlready = true;
			GetLeaderBoard();
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////
	// Request functions
	public void PostGame(int score = -1)
	{
		// Without a login, it still refreshes the leaderboard, which only needs the stored user
		// id, and skips posting the score.
		if(!isLoginToServer || string.IsNullOrEmpty(apikey))
		{
			Logger.log("Post Game, user not authenicated!");
			
			GetLeaderBoard();
			return;
		}
		
		int thisScore = 0;
		// The default of -1 means "use PlayerStats.currentScore"; any value of 0 or more is posted
		// as given.
		if(score >= 0)
		{
			thisScore = score;
		}
		else
		{
			thisScore = PlayerStats.currentScore;
		}
		// Sends a snapshot of the player's current totals and run statistics along with the score,
		// all as strings.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		parameters.Add ("sc", thisScore.ToString() );
		parameters.Add ("c", PlayerStats.totalCoins.ToString() );
		parameters.Add ("h", PlayerStats.healthKit.ToString() );
		parameters.Add ("k", PlayerUtilityData.PlayerUtilityChestKeyNum.ToString() );
		parameters.Add ("gd", PlayerUtilityData.PlayerUtilityGreenDragonNum.ToString() );
		parameters.Add ("bd", PlayerUtilityData.PlayerUtilityBlackDragonNum.ToString() );
		parameters.Add ("b", PlayerUtilityData.PlayerUtilityDragonBootsNum.ToString() );
		parameters.Add ("p5", PlayerUtilityData.PlayerUtilityMutiplyX5Num.ToString() );
		parameters.Add ("l", PlayerStats.difficultyLevel.ToString() );

		parameters.Add ("tdr", PlayerStats.totalDistance.ToString() );
		parameters.Add ("mdr1l", StaticVars.Instance.GetStaticVars( StaticVarType.HIGHEST_DIS_ONELIFE ).ToString() );
		parameters.Add ("cc", PlayerStats.currentCoins.ToString() );
		parameters.Add ("ru", StaticVars.Instance.GetStaticVars( StaticVarType.USE_HEALKIT_TIMES_ONERUN  ).ToString() );
		parameters.Add ("gl", StaticVars.Instance.GetStaticVars( StaticVarType.TOTAL_GAMEPLAY_TIMELENGTH ).ToString() );
		parameters.Add ("ch", SPPrefs.GetInt("CharacterSelected").ToString() );
		// "un" and "gci" are each added independently whenever they are non-null, unlike
		// AuthenticateUser, which requires both.
		if(LeaderBoardManager.instance.userName != null)
		{
			parameters.Add ("un", LeaderBoardManager.instance.userName);
		}		
		if(LeaderBoardManager.instance.gameCenterId != null)
		{
			parameters.Add ("gci",LeaderBoardManager.instance.gameCenterId);
		}
		Net.sendApiRequest(NetRequestType.PostGame, parameters, new ApiRequestData.ReadDataComplectedEventHandler(PostGameHandler));
		
		// Reports to LeaderBoardManager too, unless GameStates.state holds its default enum value.
		if(GameStates.state != default(GameStatesEnum)) 
		{
			LeaderBoardManager.instance.ReportScore();
		}
	}
	
	/// <summary>
	/// The reply must carry "c"; any value other than 1 stops here without touching the UI.
	/// </summary>
	void PostGameHandler (ApiResult result)
	{
		
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }

		int ret = int.Parse (result.jsonData["c"].ToString () ) ;
		if(ret != 1)
		{
			Logger.log("Failed to get Post Game LeaderBoard!");
			return;
		}
		
		Dictionary<string, object> lbd = null;
		Dictionary<string, object> scd = null;
			
		
		// The data may come under "lbd" or, failing that, under "scd", and either one must hold a
		// nested "scd"; otherwise the handler returns silently.
		if(result.jsonData.ContainsKey("lbd"))
		{
			 lbd = result.jsonData["lbd"] as Dictionary<string, object>;
			if(lbd.ContainsKey("scd"))
			{
				scd = lbd["scd"] as Dictionary<string, object>;
			}
			else
			{
				return ;
			}
		}
		else if(result.jsonData.ContainsKey("scd"))
		{
			// In this branch the outer "scd" dictionary plays the role of lbd, so "plsc" is looked
			// up there.
			lbd = result.jsonData["scd"] as Dictionary<string, object>;
			if(lbd.ContainsKey("scd"))
			{
				scd = lbd["scd"] as Dictionary<string, object>;
			}
			else
			{
				return ;
			}
		}
		else
		{
			return ;
		}
			

		// Both "currSc" and "prevSc" are required, and every entry needs "sc" and "un".
		List<object> currentLBD = scd["currSc"] as List<object>; 
		List<object> previousLBD = scd ["prevSc"] as List<object>; 

		PLAYER_RANK[] playerRanks = new PLAYER_RANK[currentLBD.Count];
		PLAYER_RANK[] previousPlayerRanks = new PLAYER_RANK[previousLBD.Count];
		
		PLAYER_RANK currentPlayerRank = new PLAYER_RANK();
		PLAYER_RANK previousPlayerRank = new PLAYER_RANK();
		
		
		for(int i = 0; i < currentLBD.Count; ++i)
		{
			Dictionary<String, object> bestPlayerRankData = currentLBD[i] as Dictionary<string, object>;
			playerRanks[i].score = bestPlayerRankData["sc"].ToString();
			playerRanks[i].name = bestPlayerRankData["un"].ToString();
		}
		
		for(int i = 0; i < previousLBD.Count; ++i)
		{
			Dictionary<String, object> previousPlayerRankData = previousLBD[i] as Dictionary<string, object>;
			previousPlayerRanks[i].score = previousPlayerRankData["sc"].ToString();
			previousPlayerRanks[i].name = previousPlayerRankData["un"].ToString();
		}
       

		// "currScore" and "currRank" are required inside "plsc", while the previous-week values
		// fall back to "-"; without "plsc", both player ranks keep their defaults.
		if(lbd.ContainsKey("plsc"))
		{
			Dictionary<string, object> plsc = lbd["plsc"] as Dictionary<string, object>;
			
			currentPlayerRank.score = plsc["currScore"].ToString();
			currentPlayerRank.rank = plsc["currRank"].ToString();
			// Updates the best weekly rank stored under "highestCurWeekRank".
			SaveBestRank("highestCurWeekRank", currentPlayerRank.rank);
			if(plsc.ContainsKey("prevScore") && plsc.ContainsKey("prevRank") && plsc["prevScore"] != null && plsc["prevRank"] != null)
			{
				previousPlayerRank.score = plsc["prevScore"].ToString();
				previousPlayerRank.rank = plsc["prevRank"].ToString();
			}
			else
			{
				previousPlayerRank.score = "-";
				previousPlayerRank.rank = "-";
			}
		}
		
		// Fills the profile's four-argument leaderboard and also hands the current rank to the
		// post-game screen.
		UIDataMgr.instance.UIProfile.initRank(playerRanks, previousPlayerRanks, currentPlayerRank, previousPlayerRank);
		UIDataMgr.instance.UIPost.SetRank(currentPlayerRank,playerRanks); 
	}

	public void InAppPurchase(ProductItemType type)
	{
		// Purchases go entirely through PurchaseManager; no server request is sent here.
		PurchaseManager.instance.PurchaseProduct(type);
	}
	
	/// <summary>
	/// Covers every currency except collectibles, sending the amount spent and the new total of
	/// both the currency and the item.
	/// </summary>
	public void StorePurchase(CurrencyType curtype, int curAmont, int curTotal, ItemType itemtype, int itemAmount, int itemTotal)
	{	
		if(curtype == CurrencyType.collectibles)	return;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		parameters.Add ("src", ((int)curtype).ToString());
		parameters.Add ("itm", ((int)itemtype).ToString());
		parameters.Add ("itmAmt", itemAmount.ToString());
		parameters.Add ("itmTotal", itemTotal.ToString());
		parameters.Add ("srcAmt", curAmont.ToString());
		parameters.Add ("srcTotal", curTotal.ToString());
		Net.sendApiRequest(NetRequestType.ItemPurchase, parameters, new ApiRequestData.ReadDataComplectedEventHandler(StorePurchaseHandler));
		
	}
	
	
	
	public void StorePurchase(CurrencyType curtype, int curAmont, int curTotal, ItemType itemtype, int itemAmount, int itemTotal,int idx,int[] coll)
	{
		
		// Handles only collectibles; any other currency returns without sending.
		if(curtype != CurrencyType.collectibles)return ;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		parameters.Add ("src", ((int)curtype).ToString());
		parameters.Add ("itm", ((int)itemtype).ToString());
		parameters.Add ("itmAmt", itemAmount.ToString());
		parameters.Add ("itmTotal", itemTotal.ToString());
		
		parameters.Add ("unChId", idx.ToString());
		// Needs at least four elements in coll and builds the JSON text by hand; for example,
		// {12,32,3,7} becomes {"dg":12,"kb":32,"de":3,"m":7}.
		parameters.Add ("coll", "{\"dg\":" + coll[0] + ",\"kb\":" + coll[1] + ",\"de\":" + coll[2] + ",\"m\":" + coll[3] + "}");
		
		// A collectibles purchase spends no currency, so both currency amounts are sent as "0".
		parameters.Add ("srcAmt", "0");
		parameters.Add ("srcTotal", "0");
		Net.sendApiRequest(NetRequestType.ItemPurchase, parameters, new ApiRequestData.ReadDataComplectedEventHandler(StorePurchaseHandler));
	}
	/// <summary>
	/// Only logs the raw reply; local item totals are not changed here.
	/// </summary>
	void StorePurchaseHandler (ApiResult result)
	{

		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		Logger.log(result.respString);
	}
	
	public void AppClose()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		if(isLoginToServer) 
			parameters.Add ("uid", userId);
		// Session length in whole seconds since startup, truncated; for example, 125.9 seconds is
		// sent as "125".
		parameters.Add ("dur", ((int)Time.realtimeSinceStartup).ToString());
		Net.sendApiRequest(NetRequestType.AppClose, parameters, new ApiRequestData.ReadDataComplectedEventHandler(AppCloseHandler));
	}
	
	void AppCloseHandler (ApiResult result)
	{

		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		Logger.log(result.respString);
	}
	
	/// <summary>
	/// Sends userId as it stands, so before login the "uid" value is null.
	/// </summary>
	public void CompleteTutorial()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		Net.sendApiRequest(NetRequestType.CompleteTutorial, parameters, new ApiRequestData.ReadDataComplectedEventHandler(CompleteTutorialHandler));
	}
	
	void CompleteTutorialHandler (ApiResult result)
	{
		
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		Logger.log(result.respString);
	}
	
	public void GetLeaderBoard()
	{
		// Uses the user id stored in SPPrefs rather than the field, so it works before any login
		// reply has arrived.
		if(!SPPrefs.HasKey(UserIdKey)) 
		{
			Logger.log("No UserId, return");
			return ;
		}
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", SPPrefs.GetString(UserIdKey));
		if(LeaderBoardManager.instance.userName != null)
		{
			parameters.Add ("un", LeaderBoardManager.instance.userName);
		}
		if(LeaderBoardManager.instance.gameCenterId != null)
		{
			parameters.Add ("gci", LeaderBoardManager.instance.gameCenterId);
		}
		Net.sendApiRequest(NetRequestType.GetLeaderBoardData, parameters, new ApiRequestData.ReadDataComplectedEventHandler(GetLeaderBoardHandler));
	}
	
	/// <summary>
	/// Shares its parsing with PostGameHandler, but only reads "lbd", fills only the profile, and
	/// treats every player-rank field as optional.
	/// </summary>
	void GetLeaderBoardHandler (ApiResult result)
	{		
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		
		int ret = int.Parse (result.jsonData["c"].ToString () ) ;
		if(ret != 1)
		{
			Logger.log("Failed to get LeaderBoard!");
			return;
		}
		
		Dictionary<string, object> lbd = new Dictionary<string, object>(); 
		Dictionary<string, object> scd = new Dictionary<string, object>(); 
		
		if(result.jsonData.ContainsKey("lbd"))
		{
			 lbd = result.jsonData["lbd"] as Dictionary<string, object>;
			 scd = lbd["scd"] as Dictionary<string, object>;
		}

		List<object> currentLBD = scd["currSc"] as List<object>; 
		List<object> previousLBD = scd ["prevSc"] as List<object>; 
		
		PLAYER_RANK[] playerRanks = new PLAYER_RANK[currentLBD.Count];
		PLAYER_RANK[] previousPlayerRanks = new PLAYER_RANK[previousLBD.Count];
		
		PLAYER_RANK currentPlayerRank = new PLAYER_RANK();
		PLAYER_RANK previousPlayerRank = new PLAYER_RANK();
				
		
		for(int i = 0; i < currentLBD.Count; ++i)
		{
			Dictionary<String, object> bestPlayerRankData = currentLBD[i] as Dictionary<string, object>;
			playerRanks[i].score = bestPlayerRankData["sc"].ToString();
			playerRanks[i].name = bestPlayerRankData["un"].ToString();
		}
		
		for(int i = 0; i < previousLBD.Count; ++i)
		{
			Dictionary<String, object> previousPlayerRankData = previousLBD[i] as Dictionary<string, object>;
			previousPlayerRanks[i].score = previousPlayerRankData["sc"].ToString();
			previousPlayerRanks[i].name = previousPlayerRankData["un"].ToString();
		}
        
		// Starts with "-" for every field, so any rank or score that is missing or null in "plsc"
		// shows as "-".
		currentPlayerRank.rank = "-";
		currentPlayerRank.score = "-";
		previousPlayerRank.rank = "-";
		previousPlayerRank.score = "-";
		
		if(lbd.ContainsKey("plsc"))
		{
			Dictionary<string, object> plsc = lbd["plsc"] as Dictionary<string, object>;
			
			if(plsc.ContainsKey("currRank") && plsc["currRank"] != null)
			{
				currentPlayerRank.rank  = plsc["currRank"].ToString(); 
				// Only the current rank updates the stored best; previous-week ranks are never
				// saved.
				SaveBestRank("highestCurWeekRank", currentPlayerRank.rank);
			}
			
			if(plsc.ContainsKey("currScore") && plsc["currScore"] != null)
			{
				currentPlayerRank.score = plsc["currScore"].ToString();
			}
		
		
			if(plsc.ContainsKey("prevRank") && plsc["prevRank"] != null)
			{
				previousPlayerRank.rank  = plsc["prevRank"].ToString();
			}
			
			if(plsc.ContainsKey("prevScore") && plsc["prevScore"] != null)
			{
				previousPlayerRank.score = plsc["prevScore"].ToString();
			}
		}
		
		UIDataMgr.instance.UIProfile.initRank(playerRanks, previousPlayerRanks, currentPlayerRank, previousPlayerRank);
	}
	
	public void RestoreTransactions()
	{
		
	}
	
	#region APN
	public void SendToken(byte[] token)
	{		
		// BitConverter gives hyphenated uppercase hex such as "0A-1B"; removing the hyphens sends
		// "0A1B".
		var tokenHex = BitConverter.ToString (token);				
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		parameters.Add ("pt", tokenHex.Replace("-", string.Empty));	
		Network.getInstance().sendApiRequest(NetRequestType.PushNotification, parameters, new ApiRequestData.ReadDataComplectedEventHandler(SendTokenHandler));
		// Set as soon as the request is sent, without waiting for the reply.
		tokenSent = true;
		
		try{
			// Destroys the PushNotificationManager component on this object, and any exception is
			// only logged.
			Destroy(gameObject.GetComponent<PushNotificationManager>());
		}catch(Exception ex){
			Logger.logError(ex.Message);
		}
	}
	
	void SendTokenHandler(ApiResult result)
	{		
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
        
		Logger.log(result.respString);
	}
	#endregion	
	
	
	
	public void CollectPrize()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("uid", userId);
		// Sends the tournament id of PrizeAward.CurrentPrize, so that prize must be set before
		// this call.
		parameters.Add ("pid", PrizeAward.CurrentPrize.tournamentId);
		Net.sendApiRequest(NetRequestType.CollectGameRewards, parameters, new ApiRequestData.ReadDataComplectedEventHandler(CollectPrizeHandler));
	}
	
	void CollectPrizeHandler (ApiResult result)
	{		
		if (result.exception != null){
            Logger.log (result.exception.Message);
			return;
        }
		
		// On any code other than 1, the sorry message is shown; code 11 drops the prize, and any
		// other failure pushes it back onto PrizeAward for a later attempt.
		int ret = int.Parse(result.jsonData["c"].ToString () );
		if(ret != 1)
		{
			Logger.log("Failed to collect prize!");
			UICommon.instance.Congratulations("SORRY","THERE WAS A PROBLEM CONNECTING TO THE SERVER TO COLLECT YOUR PRIZE","PLEASE TRY AGAIN LATER");
			if(ret != 11)
			{
				PrizeAward.instance.Push(PrizeAward.CurrentPrize);
			}
		}
		else
		{
			int pr = int.Parse (result.jsonData["pr"].ToString ());
			int prt = int.Parse (result.jsonData["prt"].ToString () );
			
			// "prt" is compared directly with CurrencyType values here, whereas
			// AuthenicateUserHandler maps it as 1 minus the value.
			if(prt == (int)CurrencyType.coins)
			{
				// Coins also count toward both quest totals, but hearts do not.
				PlayerStats.totalCoins += pr;
				QuestDataMgr.TotalCoinWithoutCost += pr;
				QuestDataMgr.TotalCoinALL +=  pr;
				
				UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			}
			else if(prt == (int)CurrencyType.hearts)
			{
				PlayerStats.healthKit += pr;
				UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
			}
		}
		
		// Hides the waiting panel after both success and failure replies; only an exception
		// returns before this line, leaving the panel visible.
		UICommon.instance.g_arrayPages[(int)pices.PRIZE].transform.FindChild("Panel/PanelBody/PanelWaiting").gameObject.SetActive(false);
	}
	
	public static bool IsNetworkON()
	{
		bool bIsOn = false;
		// Only the device's reachability state is checked; any state other than NotReachable
		// counts as on.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			bIsOn = false;
		}
		else
		{
			bIsOn = true;
		}
		return bIsOn;
	}

	public void SubmitName(string name)
	{
		// A null or empty name is ignored, and only "un" is sent.
		if(string.IsNullOrEmpty(name)) return;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("un", name);
		Network.getInstance().sendApiRequest(NetRequestType.SubmitName, parameters, new ApiRequestData.ReadDataComplectedEventHandler(SubmitNameHandler));
	}

	/// <summary>
	/// An exception shows the timeout state, code 1 saves _Data.AndroidUserName and closes the
	/// panel, code 13 closes it without saving, code 12 shows the already-used text, and any other
	/// code leaves the panel unchanged.
	/// </summary>
	void SubmitNameHandler(ApiResult result)
	{
		if (result.exception != null){
            Logger.log (result.exception.Message);
			PanelSubmitName.instance.SubmitNameTimeout();
			return;
        }
		int ret = int.Parse (result.jsonData["c"].ToString () ) ;
		if(ret == 1)
		{
			if(_Data.AndroidUserName != null)
			{
				SPPrefs.SetString("AndroidUserName", _Data.AndroidUserName);
			}
			PanelSubmitName.instance.SubmitNameCancel();		
		}
		else if(ret == 13)
		{
			PanelSubmitName.instance.SubmitNameCancel();		
		}
		else if(ret == 12)
		{
			PanelSubmitName.instance.NotifyText(PanelSubmitName.ErrorTextType.ALREADY_USED);
		}
		// Cleared after every parsed reply, but not after an exception, so a retry after a timeout
		// still has the name.
		_Data.AndroidUserName = null;
	}
}
