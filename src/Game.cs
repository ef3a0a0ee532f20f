/*
 * Game runs the game's top-level state machine, as the single Game found in the scene.
 * changeGameState first calls the close handler for the current GameStates.state and then the open
 * handler for the new state, and only after both does it store the new state. Update then does
 * per-frame work for the Game, Game_Revive, Game_Resume and Menu_Challenges states. After a death,
 * Game_Revive counts down SAVE_LIFE_TIME, and saveLife can end it early by leading into
 * Game_Resume, a three-second real-time countdown back to Game. Closing handlers set
 * bNeedToRestartGame, which tells openGame whether to start a new run or continue the current one.
 */
using UnityEngine;
using System;

public class Game : MonoBehaviour {
	/// <summary>
	/// Length of the revive countdown in seconds. It is compared against Time.time, so it runs in
	/// scaled game time.
	/// </summary>
	private const float SAVE_LIFE_TIME = 4.0f;
	/// <summary>
	/// Time.time when the revive screen opened. openGameRevive sets it, and ResetfGameOverStartTime
	/// moves it back so that time spent away is not counted.
	/// </summary>
	internal float fGameOverStartTime;
	/// <summary>
	/// Time.realtimeSinceStartup of the last countdown tick. Real time is used because
	/// openGameResume sets Time.timeScale to 0.
	/// </summary>
	internal float fResumeGameStartTime;
	/// <summary>
	/// openGame reads this: true starts a fresh run. It is set when Title closes, when pause is
	/// left for Main_Menu, and when revive is left for any state other than Game_Resume.
	/// </summary>
	internal bool  bNeedToRestartGame = false;
	
	private const float NOTIFY_DISTANCE_DURATION = 3.0f;
	private const string NOT_ENOUGH_COINS        = "Not enough coins,would you like to get some coins?";
	private const string CAN_NOT_UPGRADE		 = "Sorry,you can't upgrade.";

	/* used for RageBar appearance*/
	public const int RAGEBAR_TYPE_EMPTY = 0;
	public const int RAGEBAR_TYPE_FULL  = 1;
	
	/* used for index in switchStoreTab()*/
	public const int STORE_TAB_ABILITIES  = 0;
	public const int STORE_TAB_BOOSTS     = 1;
	/// <summary>
	/// Upper bound that switchStoreTab checks; tab ids must stay contiguous from
	/// STORE_TAB_ABILITIES.
	/// </summary>
	public const int STORE_TAB_COINS      = 2;
	
	/* used for index in switchChallengeTab() */
	public const int CHALLENGES_TAB_DAILY  = 0;
	public const int CHALLENGES_TAB_WEEKLY = 1;
	/// <summary>
	/// Upper bound that switchChallengeTab checks.
	/// </summary>
	public const int CHALLENGES_TAB_LEGEND = 2;
	
	/* boost id used in switchBoost() */
	public const int BOOST_ADRENALINE  = 0;
	public const int BOOST_CHAINSAW    = 1;
	public const int BOOST_ARMOR       = 2;
	/// <summary>
	/// Upper bound that switchBoost checks, so boost ids 0 to 3 are the only values it accepts.
	/// </summary>
	public const int BOOST_MAGNET      = 3;
	
	/* used for AbilityScreen */
	public const int ABILITY_MIN               = 0;
	public const int ABILITY_ADRENALINE        = 1;
	public const int ABILITY_CHAINSAW          = 2;
	public const int ABILITY_ARMOR             = 3;
	public const int ABILITY_MAGNET            = 4;
	public const int ABILITY_RAGE_METER        = 5;
	public const int ABILITY_COINS_BONUS       = 6;
	public const int ABILITY_SCORE_MULTIPLIER  = 7;
	/// <summary>
	/// ABILITY_MAX equals ABILITY_SCORE_MULTIPLIER, so the range it closes includes its last value.
	/// </summary>
	public const int ABILITY_MAX               = 7;

	/// <summary>
	/// Cached by getInstance on first lookup.
	/// </summary>
	private static Game instance;
	
	//init
	public AudioSource music;
	public MyUIMgr ui;
	
	/* Challenges animation variables */
	private Transform tfCurrentUpdateChallenge;
	public delegate void characterChangeHandler();
	/// <summary>
	/// Raised by closeCharacterSelection before TouchScreen is pointed at the current runner.
	/// </summary>
	public event characterChangeHandler characterChangeEvent;
	public struct consume{
		public bool consumesuccess;
		public string consumPdID;
	}

	//state
	private static int eventType;
	private static int lastRecordDistance;

	/// <summary>
	/// Seconds left in the resume countdown. openGameResume sets it to 3 and updateResumeGame
	/// decrements it.
	/// </summary>
	int iResumeTime = 3;

	//input
	float startMoveArrowTime;
	Vector3 arrowMoveDirection = Vector3.zero;
	private const float NOTIFY_DISTANCE_SPEED = 1.0f;
	internal float fNotifyDistanceSpeed  = NOTIFY_DISTANCE_SPEED;
	public PowerUpMgr pm;
	//game objects
	public bool Pause = false;
	//scripts
	private PlayerRunner       playerRunner  = null;
	/// <summary>
	/// Like playerRunner, this stays null until CharacterChangedCallBack runs, so useFastForward
	/// and closeCharacterSelection need a character change notification first.
	/// </summary>
	private PowerUpMgr         pickupMgr     = null;
	/// <summary>
	/// Filled through ref by playermgr.GetPlayerInfo.
	/// </summary>
	private CharacterInf       inf           = default(CharacterInf);
	public  CellManager        cellManager;
	public  ThirdPersonCamera  thirdPersonCamera;
	public  QuestManager	   questManager;
	public  TouchScreen        ts;
	/// <summary>
	/// Static, so one flag is shared everywhere; while it is true, addRageBarSliderValue drops
	/// increments.
	/// </summary>
	public  static bool        bIsRageBarFull = false;
	
	public GameObject[]      allCharacters;
	
	//tutorial
	public static bool bIsTutorial = false;

	/// <summary>
	/// openGame clears this after the first restart; during the tutorial only that first openGame
	/// gets past the early return.
	/// </summary>
	public static bool bIsFirstTimeStartGame=true;
	public static bool FirstGameSession = false;
	public static bool TutorialWillEnd = false;
	public static bool test = false;

	private bool bFirstTimeOpenSettings = true;
	
	//misc
	private bool startRotate = false;
	// 仅供统计
	public  static int game_playedCnt = 0;
	private static int tempboost = 0;
	public  consume m_ProductConsumStats = default(consume);
	private PlayerChangedNtf cb;
	public  PlayerManager playermgr;
	public  GameMgr   mGameMgr; 

	private int reviveStepsIndex = -1;
	public bool billingsuport = true;
	
	/// <summary>
	/// Searches the scene only while no instance is cached, and returns null if none is found; in
	/// debug builds it also logs an error.
	/// </summary>
	public static Game getInstance() {
		if (instance == null)
		{
			instance = (Game) FindObjectOfType(typeof(Game));
			if (UnityEngine.Debug.isDebugBuild && instance == null) {
				Logger.logError("This script needs to be attached on an active GameObject in your current scene.");
			}				
		}
		return instance;
	}
	public static void ResetTutorial()
	{
		
	}
	
	public static void ReviveTutorial(int reviveCellIndex){
		
	}
	
	/// <summary>
	/// Both handlers receive the old state, because the assignment comes last. Example: Game_Pause
	/// to Main_Menu runs closeGamePause, which sets timeScale back to 1 and flags a restart, then
	/// openMenu, then stores Main_Menu.
	/// </summary>
	public void changeGameState(GameStatesEnum newState) {
		
		closeGameState(GameStates.state, newState);
		
		openGameState(GameStates.state, newState);
		
		GameStates.state = newState;
		
	}
	public void EnterGodMode()
	{
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.GOD_MODE);
	}
	


	/// <summary>
	/// Closing Game_Revive with Game_Resume as the target clears bNeedToRestartGame, so after the
	/// countdown the run continues instead of restarting.
	/// </summary>
	public void saveLife() {
		ui.EndSave();
		playermgr.revive();
		
		changeGameState(GameStatesEnum.Game_Resume);
	}
	public void addRageBarSliderValue(float deltaValue) {
		if (bIsRageBarFull) {
			return;
		}
		
		ui.SetRangeBarVale(deltaValue);
	}
	
	public void changeRageBarType(int type) {
	}
	
	public void switchStoreTab(int tab) {
		if (tab < STORE_TAB_ABILITIES || tab > STORE_TAB_COINS) {
			return;
		}
	}
	
	public void switchChallengeTab(int tab) {
		if (tab < CHALLENGES_TAB_DAILY || tab > CHALLENGES_TAB_LEGEND) {
			return;
		}
	}
	
	/* pass in the type of power-ups to be shown */
	public void switchBoost(int boost) {
		// Out-of-range ids are ignored. A valid id is stored in PlayerStats, saved, and the
		// main-screen icon is refreshed; Start passes BOOST_CHAINSAW, which is 1.
		if (boost < BOOST_ADRENALINE || boost > BOOST_MAGNET) {
			return;
		}
		PlayerStats.currentEquippedBoost = boost;
		PlayerStats.saveCurrentEquippedBoost(PlayerStats.currentEquippedBoost);
		refreshMainGameScreenBoostIcon();
	}
	
	public void enableBoost()
	{

	}
	
	public void refreshMenuCoinsAndHealthKits() {
		
	}
	
	public void refreshMusicVolume( ) {
		
	}
	
	public void refreshSoundVolume( ) {
		
	}

	/// <summary>
	/// Levels 0, 1 and 2 pass 1000, 2500 and 5000 to StartFastForward and use the matching
	/// PlayerStats counter. Any other level does nothing.
	/// </summary>
	public void useFastForward(int level) {
		
		switch (level) {
		case 0 :
				playerRunner.StartFastForward(1000);
				PlayerStats.useFastForward1();
				closeGameStartItems();
				break;
		case 1 :
				playerRunner.StartFastForward(2500);
				PlayerStats.useFastForward2();
				closeGameStartItems();
				break;	
		case 2 :
				playerRunner.StartFastForward(5000);
				PlayerStats.useFastForward3();
				closeGameStartItems();
				break;
		default :
			break;	
		}
		
	}
	
	public void showPopupDialog1(string content, string functionName = "closeDialog") {
		
	}
	
	public void showPopupDialog2(string content) {
		
	}

	public void ShowBuyHealthKitsDlg()
	{
		// Logs the current kit count, shows the not-enough-hearts notice, and passes "revive" to
		// the store's onlyCH.
		Logger.logError ("Healthkit is not enough = "+PlayerStats.healthKit);
		UICommon.instance.NotEnough (CurrencyType.hearts);
		UIDataMgr.instance.UIStore.onlyCH ("revive");
	}
	
	public void closeDialog() {
		
	}
	
	public void closeDialog2(bool pause = true) {
		
	}
	
	public static void showVideoAd() {
		// When AdColonyManager.showVideoAd returns false, a sorry message is shown instead.
		if (!AdColonyManager.showVideoAd())
			UICommon.instance.Congratulations ("SORRY", "No videos to view right now.".ToUpper (), "please try again later.".ToUpper ());
	}
	
	
	/// <summary>
	/// Background music resumes on every call, but the reward is granted only until the video is
	/// marked watched. Example: 500 coins become 600, and the same 100 goes into both quest totals
	/// and totalCoins_nocost before saving.
	/// </summary>
	public void processVideoFinished(){
		SoundEffects.PlayBGMusic ();
		if (_Data.IsVideoWatched ()) {
			return;
		}
		int count = 100;
		PlayerStats.totalCoins        += count;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		QuestDataMgr.TotalCoinWithoutCost += count;
		QuestDataMgr.TotalCoinALL     += count;
		PlayerStats.totalCoins_nocost += count;
		PlayerStats.SavePlayerStats();
		refreshMenuCoinsAndHealthKits();
		
		UICommon.instance.Congratulations ("Thanks for watching the video", "You are rewarded "+count+" coins");
		_Data.SetVideoWatched();
	}
	
	public void buyItem(string id) {
		
	}

	public void setWaitingActive(bool active) {
		
	}
	
	/// <summary>
	/// Adds 10000 coins and 100 health kits without calling SavePlayerStats.
	/// </summary>
	public void getMoney() {
		PlayerStats.totalCoins        += 10000;
		PlayerStats.healthKit         += 100;
		refreshMenuCoinsAndHealthKits();
	}
	
	public void testChallengesAnimation() {
		// Copies every current quest into completedQuests so the challenge animation has entries
		// to show.
		foreach (Quest quest in questManager.currentQuests) {
			questManager.completedQuests.Add(quest);
		}
		
		initialChallengesAnimation();
		switchChallengeTab(Game.CHALLENGES_TAB_LEGEND);
	}
	
	public void playButtonClickSound() {
	}
	
	void Awake(){
	}
	
	void Start () {
		cb = new PlayerChangedNtf (CharacterChangedCallBack);
		// Registered before anything else in Start, so later character changes update playerRunner
		// and pickupMgr.
		playermgr.RegCharacterChangeNtf (cb);
		
		
		initialCharacterSelection();
		initialStore();
		initialChallengeLegend();

		// 左下角初始抢救
		switchBoost(Game.BOOST_CHAINSAW);

		string appId = "YOUR_APP_ID";
		string hardWareId = "YOUR_HARDWARE_ID";
	}

	private void CharacterChangedCallBack()
	{
		// On failure the previous runner and pickup references are kept and an error is logged.
		if (playermgr.GetPlayerInfo (playermgr.CurrentPlayer, ref inf)) {
			playerRunner = inf.Pr;
			pickupMgr = inf.PU;
		}
		else
		{
			Logger.logError("CellMgr|can not get New character's info!");
		}
	}
	void Update () {
		if (GameStates.state != GameStatesEnum.Game_Pause) {
			// This accumulates in menus too; only Game_Pause stops it.
			PlayerStats.firstTimePlaycontinueTime += Time.deltaTime;
		}
		if (test) {
			test = false;
		}


	
		switch (GameStates.state) {
			case GameStatesEnum.Game :
				updateGame();
				break;
			case GameStatesEnum.Game_Revive :
				updateWaitRevive();
				break;
			case GameStatesEnum.Game_Resume :
				updateResumeGame();
				break;
			case GameStatesEnum.Menu_Challenges:
				updateChallenges();
				break;
			default:
                break;
		}
	}
	
	public void restartGame() {
		changeRageBarType(RAGEBAR_TYPE_EMPTY);
		cellManager.reset();
		// Cleared after reset so the flag reads false for the next run.
		cellManager.mHasinitialCellParameters = false;
	}
	
	private void processGameStartItems() {
	}
	
	private void updateGame() {
		ui.UpdateCoinsAndScore();
		processNotifyDistance();
		if (bIsTutorial) {
		}else {
			processGameStartItems();
		}		
	}
	/// <summary>
	/// Moves the start back by the time already elapsed so the countdown continues from where it
	/// stopped. Example: 1.5 s elapsed and Time.time is 20, so the start becomes 18.5.
	/// </summary>
	public void ResetfGameOverStartTime()
	{
		fGameOverStartTime = Time.time - elapsedReviveTime;

		isInStore = false;
	}
	float elapsedReviveTime;
	public static bool isInStore;
	private void updateWaitRevive() {
		// While the store is open, returning here freezes elapsedReviveTime, which
		// ResetfGameOverStartTime relies on.
		if(isInStore)
			return;
		elapsedReviveTime = Time.time - fGameOverStartTime;
		if (ToturialMgr.IsInToturial) {
			// In the tutorial, a revive happens automatically after 2 × timeScale seconds.
			if(elapsedReviveTime >=2.0f*Time.timeScale){
				saveLife ();
			}
		} else {
			ui.SetUISaveInfo (PlayerStats.healthkitrquirednm);
			if (elapsedReviveTime >= SAVE_LIFE_TIME) {
				
				ui.EndSave ();
				elapsedReviveTime = 0.0f;
				if (questManager.completedQuests.Count > 0) {
					changeGameState (GameStatesEnum.Menu_Challenges);
				} else {
					changeGameState (GameStatesEnum.Menu_Challenges);
				}
			} else {
				// Slider shows the fraction remaining. Example: 1 s elapsed gives (4 − 1) / 4 =
				// 0.75.
				ui.SetSaveSliderValue ((SAVE_LIFE_TIME - elapsedReviveTime) / SAVE_LIFE_TIME);
			}
		}

	}

	private void updateResumeGame() {
		
		float currentTime = Time.realtimeSinceStartup;
		// Each full real second decrements the count, so the label shows 3, 2, 1 before play
		// resumes at 0.
		if (currentTime - fResumeGameStartTime >= 1.0f) {
			iResumeTime--;
			
			if (iResumeTime == 0) {
				// changeGameState runs closeGameResume, which restores timeScale 1; the return
				// skips the label update.
				changeGameState(GameStatesEnum.Game);
				PlayerStatusMachine.ChangePlayerStatus( PlayerStatuEnums.RUN);
				PlayerStatusMachine.ChangePlayerEquip( PlayerEquipMode.NOMORAL_MODE);
				return;
			}
			fResumeGameStartTime = currentTime;
		}
		
		ui.SetResumCnt(iResumeTime);
	}
	
	private void updateChallenges() {
	}
	
	private void RewardAnimation(GameObject obj, Quest quest){
	}
	
	private void moveChallengesPanel() {
	}
	
	private void displayDistanceNotification() {
	}
	
	private void processNotifyDistance() {
	}
	
	public void closeStateTitle() {
		
		bNeedToRestartGame = true;
		
	}
	
	private void closeMenuMain() {
		
	}
	/// <summary>
	/// All menu states share closeMenu; states not listed here do nothing on close.
	/// </summary>
	private void closeGameState(GameStatesEnum currentState, GameStatesEnum newState)
	{
		switch (currentState) {
			case GameStatesEnum.Title :
				closeStateTitle();
				break;
			case GameStatesEnum.Main_Menu :
			case GameStatesEnum.Menu_Store :
			case GameStatesEnum.Post_Game :
			case GameStatesEnum.Menu_Challenges :
			case GameStatesEnum.Character_Selection :
			case GameStatesEnum.Menu_Stats :
			case GameStatesEnum.Menu_Settings :
				closeMenu(currentState, newState);
				break;
			case GameStatesEnum.Game :
				closeGame(newState);
				break;
			
			case GameStatesEnum.Game_Pause :
				closeGamePause(newState);
				break;
			case GameStatesEnum.Game_Resume:
				closeGameResume();
				break;
			case GameStatesEnum.Game_Revive :
				closeGameRevive(newState);
				break;
			default:
                break;
		}
		
	}
	
	public void resetUI() {
		
	}
	
	private void openGameState(GameStatesEnum currentState, GameStatesEnum newState)
	{
		switch (newState) {
			case GameStatesEnum.Title :
				openStateTitle();
				break;
			case GameStatesEnum.Main_Menu :
			case GameStatesEnum.Menu_Store :
			case GameStatesEnum.Post_Game :
			case GameStatesEnum.Menu_Challenges :
			case GameStatesEnum.Character_Selection :
			case GameStatesEnum.Menu_Stats :
			case GameStatesEnum.Menu_Settings :
				openMenu(currentState, newState);
				break;
			case GameStatesEnum.Game :
				openGame();
				break;
			
			case GameStatesEnum.Game_Pause :
				openGamePause();
				break;
			case GameStatesEnum.Game_Resume :
				openGameResume();
				break;
			case GameStatesEnum.Game_Revive :
				openGameRevive();
				break;
			default:
                break;
		}
	}
	
	private void openStateTitle() {
		
		restartGame();
		
		playermgr.reset();
		
	}
	
	private void closeMenu(GameStatesEnum currentState, GameStatesEnum newState) {
		
	}
	
	private void openMenu(GameStatesEnum currentState, GameStatesEnum newState) {
		
		// Counts are refreshed before the state-specific open runs.
		refreshMenuCoinsAndHealthKits();
		
		switch (newState) {
			case GameStatesEnum.Main_Menu :
				openMenuMain();
				break;
			case GameStatesEnum.Menu_Store :
				openMenuStore();
				break;
			case GameStatesEnum.Menu_Challenges :
				openMenuChallenges(currentState);
				break;
			case GameStatesEnum.Character_Selection :
				openCharacterSelection();
				break;
			case GameStatesEnum.Menu_Stats :
				openMenuStats();
				break;
			case GameStatesEnum.Menu_Settings :
				openMenuSettings();
				break;
			case GameStatesEnum.Post_Game :
				openPostGame();
				break;
			default:
                break;
		}

	}
	
	private void openMenuSettings() {
		
	}
	
	private void closeMenuSettings() {
		
	}
	
	private void openMenuStats() {
		
	}
	
	private void closeMenuStats() {
		
	}
	
	private void openCharacterSelection()
	{
		
	}
	
	private void closeCharacterSelection() {
		if (characterChangeEvent != null) {
			characterChangeEvent();
		}
		// Dereferences playerRunner, so a character must already have been reported.
		ts.playerRunner = playerRunner;
		ts.thirdPersonController = playerRunner.gameObject.GetComponent<ThirdPersonController>();
	}
	
	private void initialChallengesAnimation() {
	}
	
	private void openMenuChallenges(GameStatesEnum currentState) {
		// Finds PanelRoot in the UI object pool and opens the challenge view through its UICommon.
		ui.FindGameObjFromObjPool("PanelRoot").GetComponent<UICommon>().OpenChallenge ();
	}

	private void closeMenuChallenges() {
		
	}
	
	private void openMenuStore() {
		
	}
	
	private void closeMenuStore() {
		
	}
	
	private void openMenuMain() {
		
	}
	
	
	private void openGame() {
		

		// During the tutorial, only the first start gets past this check.
		if (ToturialMgr.IsInToturial && !bIsFirstTimeStartGame) {
			return;
		}
		
		// A run coming back from Game_Resume skips this block and continues. Otherwise the player
		// is enabled, the world and player are reset, the start animation plays, and StartIngView
		// is stopped.
		if (bNeedToRestartGame) {

			game_playedCnt++;

			playermgr.EnablePlayer( playermgr.CurrentPlayer);
			
			restartGame();
		
			playermgr.reset();

			
			playermgr.StartGameAnim();
			playerRunner.StopCoroutine("StartIngView");
			bIsFirstTimeStartGame = false;
		}
	}
	
	private void closeGame(GameStatesEnum newState) {
		
	}
	
	private void openGamePause() {
		// Freezes everything that depends on deltaTime. closeGamePause restores it only when going
		// to Main_Menu; Game_Resume keeps it at 0 until closeGameResume.
		Time.timeScale = 0;
	}
	
	private void closeGamePause(GameStatesEnum newState) {
		if (newState == GameStatesEnum.Main_Menu) {
			Time.timeScale = 1;
			
			bNeedToRestartGame = true;
		}else if (newState == GameStatesEnum.Game_Resume) {
			bNeedToRestartGame = false;
		}
	}
	
	private void openGameResume() {
		Time.timeScale = 0;
		ui.EnableResumUI();
		iResumeTime = 3;
		fResumeGameStartTime = Time.realtimeSinceStartup;
	}
	
	private void closeGameResume() {
		Time.timeScale = 1;
		
		ui.DisableResumUI();//暂停 UI
		cellManager.resume();
	}
	
	private void openGameRevive() {
		// Tutorial: in the lava scene with LavaSenceEnabled, and in other scenes, it retries. In
		// the lava scene otherwise, with no kits and no pause, it shows the buy dialog and returns
		// before fGameOverStartTime is stamped.
		if (ToturialMgr.IsInToturial) {
			
			if(ToturialMgr.Instance.mCurrentToturialSence == ToturialSenceType.LavaSence)
			{
				if(playermgr.mcellmgr.LavaSenceEnabled)
				{
					ToturialMgr.Instance.ToturialReTry();
				}else{
					if (PlayerStats.healthKit < 1  && !Pause) {
						ShowBuyHealthKitsDlg();
						Pause = true;
						return; 
					}
					if(!Pause){
						ui.StartSave ();//死亡 UI
						PanelMainGame.instance.DisactiveAbilityUI();
						UICommon.instance.g_arrayPages[1].SetActive(false);
					}
				}
			}else{
				ToturialMgr.Instance.ToturialReTry();
			}
		}else{
			ui.StartSave ();//死亡 UI
			PanelMainGame.instance.DisactiveAbilityUI();
			UICommon.instance.g_arrayPages[1].SetActive(false);
		}
		closeGameStartItems();
		// Starts the clock that updateWaitRevive measures against.
		fGameOverStartTime = Time.time;
	}
	
	private void closeGameRevive(GameStatesEnum newState) {
		ui.EndSave ();
		if (newState == GameStatesEnum.Game_Resume) {
			bNeedToRestartGame = false;
		}else {
			bNeedToRestartGame = true;
		}
	}
	
	private void openPostGame() {
		
		// Quests are restarted each time the post-game screen opens.
		questManager.Restart();

	}
	
	private void closePostGame() {
		
	}
	
	private void initialCharacterSelection() {
		
	}
	
	private void initialStore() {
		
	}
	
	private void refreshFastForwardQuantity() {
		
	}
	
	private void refreshAbilityAdrenaline() {
		
	}
	
	private void refreshAbilityChainsaw() {
		
	}
	
	private void refreshAbilityArmor() {
		
	}
	
	private void refreshAbilityMagnet() {
		
	}
	
	private void refreshAbilityRageMeter() {
		
	}
	
	private void refreshAbilityCoinsBonus() {
		
	}
	
	private void refreshAbilityScoreMultiplier() {
		
	}
	
	private void showNotEnoughCoinsDialog() {
		showPopupDialog1(NOT_ENOUGH_COINS, "getCoinsFromDialog");
	}
	
	private void showCannotUpgradeDialog() {
		
		showPopupDialog1(CAN_NOT_UPGRADE);
	}
	

	
	private void upgradeScoreMultiplier() {
		
		// Coins are checked first; a failed level-up then shows the cannot-upgrade dialog.
		if (PlayerStats.totalCoins >= PlayerStats.getScoreMultiplierCost()) {
			if (PlayerStats.scoreMultiplierLevel_Up()) {
				refreshAbilityScoreMultiplier();
			}else {
				showCannotUpgradeDialog();
			}
		}else {
			showNotEnoughCoinsDialog();
		}
		
	}
	
	private void initialStoreTabCoinsItems() {
	}
	
	private void initialChallengeLegend() {
		// One refresh per current quest, so a type shared by two quests is refreshed twice.
		foreach (Quest quest in questManager.currentQuests) {
			refreshChallengeLegend(quest.type);
		}
	}
	
	private void refreshChallengeLegend(QuestType type) {
		
	}
	
	private void refreshMainGameScreenBoostIcon() {
	}
	
	private void initialGameStartItems() {
		
		
		if (bIsTutorial) {
			return;
		}
	}
	
	private void closeGameStartItems() {
		
	}
	
   // 剧情引导相关
	private void changeTutorialEventToNotify(string content, int distance) {
		
		
	}
	
	private void changeTutorialEventToRageBarFull(int distance) {
		
		
	}
	
	private void changeTutorialEventToWaitDoubleTap(string content, int distance) {
		
		
	}
	
	private void changeTutorialEventToWaitKillZombie() {
		
	}
	
	private void changeTutorialEventToDisplayArrow(int direction) {
		
	}
	
	public void test2() {
		
	}
}
