/*
 * Controls the UI by switching page GameObjects held in g_arrayPages. Popups open through
 * UIaPopupPanel.Pop and close through UIaPopupPanel.Close, which receives this object and a string
 * naming a method of this class that finishes the close. So each popup has a closing method and a
 * "1" method that hides the popup, re-shows the page hidden on opening and restores the scale
 * saved before Pop. g_oCurrent_page records which page to re-show. Other code reaches this class
 * through the static instance set in Awake, and it also drives game-state changes, rewards, volume
 * settings, power-ups and character abilities.
 */
using UnityEngine;

public class UICommon : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is null until an instance has awoken and points to the last one
	/// that did.
	/// </summary>
	public static UICommon instance;

	/// <summary>
	/// Indexed by literal numbers and by the pices and PAGE_NAME_CHECKOUT enums: index 10 is shown
	/// with the Title state, 4 with Post_Game, 1 with Game, 2 is the not-enough popup and 0 holds
	/// the PanelConfirmDialog.
	/// </summary>
	public GameObject[] g_arrayPages = new GameObject[12] ;
	
	/// <summary>
	/// Hidden when a popup opens and shown again when it closes; toCoinsAHearts also reads it to
	/// decide whether the store page becomes current.
	/// </summary>
	public GameObject g_oCurrent_page;
	
	void Awake()
	{	
		instance = this;
	}
	
	/// <summary>
	/// Each scale is saved just before its popup opens, so the matching callback can set the panel
	/// back to it after closing.
	/// </summary>
	Vector3 settingPanelScale;
		
	Vector3 CongratulationPanelScale;
	Vector3 NEPanelScale;
	Vector3 ChestInfoScale;
	Vector3 PrizeInfoPageScale;

	
	void OnEnable()
	{	
		
		// Page 10 starts as current, and the not-enough popup's scale is saved before any popup
		// has run.
		g_oCurrent_page = g_arrayPages[10];
		NEPanelScale = g_arrayPages[2].transform.localScale;
		// Reapplies a saved doubler on enable, as CoinDoubler.SetActive(true) does, but without
		// saving again.
		if (CoinDoubler.IsCoinDoublerActive()) {
			UIDataMgr.instance.UIStore.DisActiveGoldMagicBtn();
			PlayerStats.coinDoubler = 2;
		}
	}
	
	private void onSetting()
	{
			
		settingPanelScale = g_arrayPages[(int)pices.SET].transform.localScale;
		// This hides page 10 directly rather than g_oCurrent_page, and doneSetting1 re-shows page
		// 10, so settings always return to that page.
		g_arrayPages[10].SetActive(false);
		UIaPopupPanel.Pop(g_arrayPages[(int)pices.SET]);

	}
	
	private void doneSetting(){
		// doneSetting1 is run by name to finish the close.
		UIaPopupPanel.Close(g_arrayPages[(int)pices.SET], this.gameObject,"doneSetting1");		
	}
	
	void  doneSetting1()
	{
		g_arrayPages[(int)pices.SET].SetActive(false);
		g_arrayPages[10].SetActive(true);
		g_arrayPages[(int)pices.SET].transform.localScale = settingPanelScale;
	}
	
	private void onChestInfo()
	{
		 // Unlike settings, the chest info popup hides and later re-shows g_oCurrent_page, so it
		 // returns to whichever page opened it.
		 ChestInfoScale = transform.FindChild ("PanelChestInfo").transform.localScale;
	
		g_oCurrent_page.SetActive(false);
		UIaPopupPanel.Pop(transform.FindChild("PanelChestInfo").gameObject);
	}
	
	private void DoneChestInfo()
	{
		UIaPopupPanel.Close(transform.FindChild("PanelChestInfo").gameObject, this.gameObject, "DoneChestInfo1");
		
	}
	
	private void DoneChestInfo1()
	{
		transform.FindChild("PanelChestInfo").gameObject.SetActive(false);
		g_oCurrent_page.SetActive(true);
		transform.FindChild("PanelChestInfo").transform.localScale =ChestInfoScale;
	}
	
	/// <summary>
	/// The two-string overloads pass false with coins; the CurrencyType overload passes true with
	/// the given type, always under the default title.
	/// </summary>
	public void Congratulations(string info1,string info2)
	{
		g_arrayPages[0].GetComponent<PanelConfirmDialog>().Congratulations("CONGRATULATIONS!", info1, info2,false, CurrencyType.coins);
	}
	
	public void Congratulations(string title,string info1,string info2)
	{
		g_arrayPages[0].GetComponent<PanelConfirmDialog>().Congratulations(title, info1, info2,false, CurrencyType.coins);
	}
	
	public void Congratulations(string info1,string info2,CurrencyType type)
	{
		g_arrayPages[0].GetComponent<PanelConfirmDialog>().Congratulations("CONGRATULATIONS!", info1, info2,true,type);
	}
	
	public void getBack(Object obj)
	{	

		// With a non-null obj while post-game page 4 is active, this only sets the ad target to
		// HOME, shows an interstitial and returns; otherwise it goes straight to the title.
		if(obj!=null&&g_arrayPages[4].activeSelf)
		{
			MyChartBoostMgr.instance.func = ADCButton.HOME;
			MyChartBoostMgr.instance.showInterstitial("default");
			return ;
		}
		
		// Every page is hidden first, so only page 10 is left showing after the next steps.
		foreach(GameObject page in g_arrayPages)
		{
			page.SetActive(false);
		}
		
		ToturialMgr.Instance.mMtf.gameObject.SetActive(false);
		g_arrayPages[10].SetActive(true);
		instance.g_oCurrent_page = instance.g_arrayPages[10];
		// The state moves through Post_Game before Title, so Post_Game's handling runs first.
		Game.getInstance().changeGameState(GameStatesEnum.Post_Game);
		Game.getInstance().changeGameState(GameStatesEnum.Title);
		
	}
		
	private void PostBack(GameObject obj)
	{
		// While paused, back resumes play; otherwise it returns to the title and passes obj on, so
		// the interstitial check still applies.
		if(GameStates.state==GameStatesEnum.Game_Pause){
			resumeQuest();
		}else{
			getBack(obj);
		}
	}
	
	private void resumeQuest()
	{
		Logger.logError ("resumeQuest");

		// If the post-game animation is still running, this call only finishes every animation,
		// and a later call does the rest.
		if (GameStates.state != GameStatesEnum.Game_Pause && !PanelPost.instance.animationDone) {
			UIDataMgr.instance.UIPost.FinishAllAnimation();
			return;
		}
		Logger.log ("SPPrefs.HasKey(\"UserId\")  "+SPPrefs.HasKey("UserId"));
		// The login popup opens only after a finished post-game with no saved AndroidUserName, a
		// saved UserId longer than 5 characters and PanelSubmitName agreeing; for example, a
		// 6-character UserId qualifies and a 5-character one does not.
		if (GameStates.state != GameStatesEnum.Game_Pause
		    && PanelPost.instance.animationDone
		    && !SPPrefs.HasKey ("AndroidUserName")
		    && SPPrefs.HasKey ("UserId")
		    && SPPrefs.GetString ("UserId").Length > 5
		    && PanelSubmitName.instance.ShouldOpenNameRegister()) {

			
			instance.g_oCurrent_page.SetActive (false);			
			UIaPopupPanel.Pop (transform.FindChild ("PanelLogin").gameObject);
			
		} else {
			
			// When paused, the Post page is hidden, page 1 is shown and the game resumes.
			if(GameStates.state.Equals(GameStatesEnum.Game_Pause))
			{
				g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].SetActive(false);
				g_arrayPages[1].SetActive(true);	
				Game.getInstance().changeGameState(GameStatesEnum.Game_Resume);
				PanelMainGame.instance.ContinueAbilityFlash();
			}
			else
			{	
				// Otherwise page 4 is shown and becomes current.
				g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].SetActive(false);
				g_arrayPages[4].SetActive(true);
				Game.getInstance().changeGameState(GameStatesEnum.Post_Game);
				instance.g_oCurrent_page = instance.g_arrayPages[4];
				
				UIDataMgr.instance.UIPost.ClearTarList();
				// isDailyRewarded is set once the reward has been added to the three coin totals,
				// so later calls pay nothing.
				if (QuestData.instance.isDailyQuestDone && !QuestData.instance.isDailyRewarded)
				{
					PlayerStats.totalCoins += QuestData.instance.GetDailyReward();
					QuestDataMgr.TotalCoinWithoutCost += QuestData.instance.GetDailyReward();
					QuestDataMgr.TotalCoinALL += QuestData.instance.GetDailyReward();
					UIDataMgr.instance.setUICoins (PlayerStats.totalCoins);
					
					QuestData.instance.isDailyRewarded = true;
					
					Congratulations("DAILY CHALLENGE COMPLETED!\nHERE IS YOUR REWARD:", QuestData.instance.GetDailyReward().ToString ()+" COINS");
					SoundEffects.playSound("sfx_quest_goal_slide");
					
				}
			}
		}
	}
	
	private void onPlayAgain()
	{
		// No restart happens here; this only sets the ad target to PLAY_AGAIN and shows an
		// interstitial.
		MyChartBoostMgr.instance.func = ADCButton.PLAY_AGAIN;
		MyChartBoostMgr.instance.showInterstitial("default");
	}
	
	public void OnPlayAgain()
	{
		g_arrayPages[4].SetActive(false);
		g_arrayPages[1].SetActive(true);

		instance.g_oCurrent_page = instance.g_arrayPages[1];

		Game.getInstance().changeGameState(GameStatesEnum.Game);
		MyUIMgr.Instance.ResetRangeBar();
		// timeScale is set back to 1 in case an earlier state left it changed.
		Time.timeScale = 1.0f;
		PlayerAbilityMgr.Instance.ResetPlayerbufAbility();
		ChestMgr.Instance.DisActiveDragonBoots();
		PanelMainGame.instance.GameStartUI();
	
	}
	
	public void NotEnough()
	{
		// Opens page 2 with whatever labels it already has.
		NEPanelScale = g_arrayPages[2].transform.localScale;
		instance.g_oCurrent_page.SetActive(false);
		UIaPopupPanel.Pop(g_arrayPages[2]);
	}
	
	public void NotEnough(CurrencyType type = CurrencyType.collectibles)
	{
		// Coins and hearts get their own title and content; every other type gets the generic
		// text, and then page 2 opens the same way.
		switch(type){
		case CurrencyType.coins:
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text = "NOT ENOUGH COINS";
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelContent").GetComponent<UILabel>().text = "GET MORE COINS?";
			break;
		case CurrencyType.hearts:
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text = "NOT ENOUGH HEARTS";
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelContent").GetComponent<UILabel>().text = "GET MORE HEARTS?";
			break;
		default:
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text = "NOT ENOUGH";
			g_arrayPages[2].transform.FindChild("Panel/Anchor/Offset/PanelNotEnough/LabelContent").GetComponent<UILabel>().text = "DO YOU WANT TO GET MORE?";
			break;
		}
		NEPanelScale = g_arrayPages[2].transform.localScale;
		instance.g_oCurrent_page.SetActive(false);
		UIaPopupPanel.Pop(g_arrayPages[2]);
	}
	
	private void NECancel()
	{
		// Outside the Title state, UIStore.backCH is called right after the close starts.
		UIaPopupPanel.Close(g_arrayPages[2], this.gameObject, "NECancel1");	
		if(GameStates.state!=GameStatesEnum.Title){
			UIDataMgr.instance.UIStore.backCH();
		}
	}

	private void NEStore()
	{
		// The close goes to toCoinsAHearts, so the store opens once the popup has closed.
		UIaPopupPanel.Close(g_arrayPages[2], this.gameObject, "toCoinsAHearts");
	}
	
	private void NECancel1()
	{
		g_arrayPages[2].SetActive(false);

		// If PanelSaveMe is showing, the current page stays hidden and the game-over start time is
		// reset instead.
		if(!this.transform.FindChild("PanelSaveMe").gameObject.activeSelf){
			instance.g_oCurrent_page.SetActive(true);
		}
		else
		{
			Game.getInstance().ResetfGameOverStartTime();
		}

		g_arrayPages[2].transform.localScale = NEPanelScale;


	}
	
	private void PrizeInfo()
	{
		
		// Scale is saved before Pop so PrizeBack1 can restore it.
		PrizeInfoPageScale = transform.FindChild ("PanelProfilePrize").localScale;
		
		instance.g_oCurrent_page.SetActive(false);
		UIaPopupPanel.Pop(transform.FindChild("PanelProfilePrize").gameObject);
	
	}
		
	public void PrizeBack()
	{
		UIaPopupPanel.Close(transform.FindChild("PanelProfilePrize").gameObject, this.gameObject, "PrizeBack1");
	}
	
	void PrizeBack1()
	{
		transform.FindChild("PanelProfilePrize").gameObject.SetActive(false);//prevent the page from blocking
		instance.g_oCurrent_page.SetActive(true);
		transform.FindChild("PanelProfilePrize").localScale = PrizeInfoPageScale;
	}
		
	
	private void onagamestart()
	{
		// Leaving the title closes its state, restores timeScale and clears TouchScreen.startCtr
		// before the Game state starts.
		Game.getInstance().closeStateTitle();
		g_arrayPages[10].SetActive(false);
		Time.timeScale = 1.0f;
		TouchScreen.startCtr = false;
		
		instance.g_arrayPages[1].SetActive(true);		

		Game.getInstance().changeGameState(GameStatesEnum.Game);
		PlayerAbilityMgr.Instance.ResetPlayerbufAbility();
		ChestMgr.Instance.DisActiveDragonBoots();
		PanelMainGame.instance.GameStartUI();
	}
	

	
	public void toCoinsAHearts(Object obj)
	{
		// Same early interstitial rule as getBack, with STORE as the target.
		if(obj!=null&&g_arrayPages[4].activeSelf)
		{
			MyChartBoostMgr.instance.func = ADCButton.STORE;
			MyChartBoostMgr.instance.showInterstitial("default");
			return ;
		}
		
		
		// Pages 2 to 6 and 10 are hidden, then the store page is shown on its first tab.
		g_arrayPages[2].SetActive(false);
		
		g_arrayPages[3].SetActive(false);
		g_arrayPages[4].SetActive(false);
		g_arrayPages[5].SetActive(false);
		g_arrayPages[6].SetActive(false);
		g_arrayPages[10].SetActive(false);
		
		g_arrayPages[(int)pices.MAG].SetActive(true);
		g_arrayPages[(int)pices.MAG].transform.Find("Panel/PanelBody/PanelTabs").transform.GetComponent<UIaToggleTab>().switchTab1();
		
		// The store page becomes current unless page 11 or in-game page 1 is current, so a later
		// popup close returns to those pages instead.
		if(g_oCurrent_page!=g_arrayPages[11]&&g_oCurrent_page!=g_arrayPages[1]){
			g_oCurrent_page = g_arrayPages[(int)pices.MAG];
		}

		// NEStore closes page 2 without running NECancel1, so the scale saved when page 2 opened
		// is restored here.
		g_arrayPages[2].transform.localScale = NEPanelScale;
	}

	
	/**
	 * Event from panelsetting
	 */
	public void SetSound(double percent)
	{
		// The double is narrowed to float, applied at once and stored under SoundVolume.
		SoundEffects.SetSoundVolume((float)percent);
		SPPrefs.SetFloat ("SoundVolume", (float)percent);
	}

	public void SetMusic(double percent)
	{
		// Same as SetSound, stored under MusicVolume.
		SoundEffects.SetMusicVolume((float)percent);	
		SPPrefs.SetFloat ("MusicVolume", (float)percent);
	}

	public void OpenChallenge()
	{
		UIDataMgr.instance.GameOverUI();
	}

	private void onGreenDragon(){
		
		// Each power-up handler enables its chest behaviour, hides the ability UI and rewrites its
		// count label from PlayerUtilityData.
		ChestMgr.Instance.EnableBehavious(ChestType.GREENDRAGON);
		Logger.logError("use green dragon!");
		PanelMainGame.instance.DisactiveAbilityUI();
		UIDataMgr.instance.UIStore.PowerUpNumLabel[(int)power_ups.Green_Dragon].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityGreenDragonNum + " ITEMS";
	}

	private void onBlackDragon(){

		ChestMgr.Instance.EnableBehavious(ChestType.BLACKDRAGON);
		Logger.logError("use black dragon!");
		PanelMainGame.instance.DisactiveAbilityUI();
		UIDataMgr.instance.UIStore.PowerUpNumLabel[(int)power_ups.Black_Dragon].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityBlackDragonNum + " ITEMS";
	}
	
	private void onDragonBoots(){
		ChestMgr.Instance.EnableBehavious(ChestType.DRAGONBOOTS);
		Logger.logError("use dragon boots!");
		PanelMainGame.instance.DisactiveAbilityUI();
		UIDataMgr.instance.UIStore.PowerUpNumLabel[(int)power_ups.Dragon_Boots].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityDragonBootsNum + " ITEMS";
	}

	private void onFiveMultiplier(){
		ChestMgr.Instance.EnableBehavious(ChestType.SCOREX5);
		Logger.logError("use +x5 multiplier!");
		PanelMainGame.instance.DisactiveAbilityUI();
		UIDataMgr.instance.UIStore.PowerUpNumLabel[(int)power_ups.PX5Multiplier].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityMutiplyX5Num + " ITEMS";
	}
	
	private void onPause()
	{
		ToturialMgr.Instance.mMtf.gameObject.SetActive(false);
		UIDataMgr.instance.GamePauseUI();
		
	}
	
	public void onUsingFullChargedPower()
	{
		// Nothing happens until the power meter is full; after that the meter flash and range bar
		// are reset before the ability is used.
		if(!MyUIMgr.Instance.CheckPowerStatsFull())
			return;
		
		PanelMainGame.instance.ResetPowerMeterFullFlash();
		
		MyUIMgr.Instance.ResetRangeBar();
		
		// The ability comes from the character selected on page 5's PanelProfile.
		UIaCharCell myChar = instance.g_arrayPages[5].GetComponent<PanelProfile>().GetSelectedCharacter();
		ability cur_ability = myChar.GetAbility();
		
		UsePlayerAbility(cur_ability);
		
	}
	
	private void UsePlayerAbility(ability cAbility)
	{
		// INSTANTCOIN and INSTANTSCORE grant an instant reward with a sound, the other listed
		// abilities enable a pickup behaviour, and an ability with no case does nothing.
		switch(cAbility){
		case ability.ARMOR:
			PickUpMgr.Instance.EnableBehavious(PickUpType.ARMOR);
			break;
		case ability.COINX2:
			PickUpMgr.Instance.EnableBehavious(PickUpType.COINSX2);
			break;
		case ability.DRAGON:
			PickUpMgr.Instance.EnableBehavious(PickUpType.DRAGON);
			break;
		case ability.INSTANTCOIN:
			Logger.logError("ability.INSTANTCOIN");
			PickUpMgr.Instance.EnableInstantReward(InstantRewardType.INSTANTCOINS);
			SoundEffects.playSound("sfx_instant_coins");
			break;
		case ability.INSTANTSCORE:
			PickUpMgr.Instance.EnableInstantReward(InstantRewardType.INSTANTSCORE);
			Logger.logError("ability.INSTANTSCORE");
			SoundEffects.playSound("sfx_instant_points");
			break;
		case ability.MAGNET:
			PickUpMgr.Instance.EnableBehavious(PickUpType.MAGNET);
			break;
		case ability.SCOREX2:
			PickUpMgr.Instance.EnableBehavious(PickUpType.SCOREX2);
			break;
		}
	}

}
