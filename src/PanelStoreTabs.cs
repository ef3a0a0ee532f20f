/*
 * Drives the store page. Its handlers trade hearts for coins, buy utilities or upgrade power-ups
 * with coins, or pass real-money products to NetworkManager. Every coin-spending upgrade follows
 * one sequence: read the price for the current level, compare it with PlayerStats.totalCoins,
 * apply the item, deduct the price, refresh the coin label, add to the quest spend total and rerun
 * quest checks. Other public methods fill item counts and prices, switch the page into a trimmed
 * mode opened from another screen and back again, and run one coroutine at a time that animates or
 * reports an in-app purchase wait on a shared panel.
 */
using UnityEngine;
using System;
using System.Collections;
using Prime31;

public class PanelStoreTabs : MonoBehaviour
{
	static PanelStoreTabs _instance = null;
	
	/// <summary>
	/// Looks up the component on the MAG entry of UICommon's page array the first time it is read,
	/// and caches it once that lookup finds it.
	/// </summary>
	public static PanelStoreTabs instance {
		get {
			if (_instance == null)
				_instance = UICommon.instance.g_arrayPages[(int)pices.MAG].GetComponent<PanelStoreTabs>();
			return _instance;
		}
	}
	
	void Update ()
	{
		// Only x and z are compared. When they differ, all three axes take x's value, so a scale
		// of (2,1,1) becomes (2,2,2).
		float scale = this.transform.localScale.x;
		if(scale != this.transform.localScale.z)
		{
			this.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
	
	public GameObject[] PowerUpNumLabel=new GameObject[5];
	
	public GameObject[] AbilityNumCell=new GameObject[8];
	
	void OnEnable()
	{
		// Asks for product details on each enable until the billing side reports that they have
		// arrived, so prices are requested before any heart purchase.
		if(!PurchaseManager.isProductDataReceived()) {
			PurchaseManager.RequestProductData();
		}
	}
	
	void fbLogin()
	{
		Logger.log("Login with facebook!");
		FaceBookMgr.instance.Login();
	}
	
	void fbLike()
	{
		Logger.log("Like us in facebook!");
	}
	
	void ttFollow()
	{
		Logger.log("Follow us in twitter!");
	}
	
	void wVideo()
	{
		Logger.log("Watch a vedio!");
		Game.showVideoAd();
	}
	
	/// <summary>
	/// Trades hearts for coins at one heart to 1000 coins. The three other coin handlers use the
	/// same ratio (5→6000 is 1200 each, 50→65000 is 1300, 100→140000 is 1400), and each needs at
	/// least that many hearts first.
	/// </summary>
	void coin200()
	{
		Logger.log("Bought 200 coins");
		if(PlayerStats.healthKit < 1)
		{
			UICommon.instance.NotEnough(CurrencyType.hearts);
			return;
		}
		// The coins go into the balance and into both quest totals, so coin-total quests count
		// them. The heart count then drops and the stats are saved under "default" before both
		// labels are refreshed.
		PlayerStats.totalCoins += 1000;
		QuestDataMgr.TotalCoinWithoutCost += 1000;
		QuestDataMgr.TotalCoinALL += 1000;
		
		PlayerStats.healthKit--;
		PlayerStats.SaveStatistics("default");
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
	}
	
	void coin1200()
	{
		Logger.log("Bought 1200 coins");
		if(PlayerStats.healthKit < 5)
		{
			UICommon.instance.NotEnough(CurrencyType.hearts);
			return;
		}
		PlayerStats.totalCoins += 6000;
		QuestDataMgr.TotalCoinWithoutCost += 6000;
		QuestDataMgr.TotalCoinALL += 6000;
		
		PlayerStats.healthKit-=5;
		PlayerStats.SaveStatistics("default");
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
	}
	
	void coin13000()
	{
		Logger.log("Bought 13000 coins");
		if(PlayerStats.healthKit < 50)
		{
			UICommon.instance.NotEnough(CurrencyType.hearts);
			return;
		}
		PlayerStats.totalCoins += 65000;
		QuestDataMgr.TotalCoinWithoutCost += 65000;
		QuestDataMgr.TotalCoinALL += 65000;
		
		PlayerStats.healthKit-=50;
		PlayerStats.SaveStatistics("default");
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
	}
	
	void coin28000()
	{
		Logger.log("Bought 28000 coins");
		if(PlayerStats.healthKit < 100)
		{
			UICommon.instance.NotEnough(CurrencyType.hearts);
			return;
		}
		PlayerStats.totalCoins += 140000;
		QuestDataMgr.TotalCoinWithoutCost += 140000;
		QuestDataMgr.TotalCoinALL += 140000;
		
		PlayerStats.healthKit-=100;
		PlayerStats.SaveStatistics("default");
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
	}
	
	void heart5()
	{
		Logger.log("Bought 5 hearts");
		// Nothing changes locally here. The hearts product is handed to NetworkManager, and any
		// balance change happens elsewhere.
		NetworkManager.instance.InAppPurchase(ProductItemType.Hearts5);
	}
	
	void heart30()
	{
		Logger.log("Bought 30 hearts");
		NetworkManager.instance.InAppPurchase(ProductItemType.Hearts30);
	}
	
	void heart65()
	{
		Logger.log("Bought 65 hearts");
		NetworkManager.instance.InAppPurchase(ProductItemType.Hearts65);
	}
	
	void heart140()
	{
		Logger.log("Bought 140 hearts");
		NetworkManager.instance.InAppPurchase(ProductItemType.Hearts140);
	}
	
	void goldMagic()
	{
		Logger.log("Bought gold magic");
		NetworkManager.instance.InAppPurchase(ProductItemType.GoldMagic);
	}
	
	void dragonBoots()
	{
		// BuyUtility reports whether the coins were enough. On false, the not-enough-coins popup
		// is shown, and the log line runs in either case.
		bool bo = PlayerUtilityData.Instance.BuyUtility(UtilityType.DRAGONBOOTS);
		if(!bo)
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("Bought dragon boots");
	}
	
	void greenDragon()
	{
		bool bo = PlayerUtilityData.Instance.BuyUtility(UtilityType.GREENDRAGON);
		if(!bo)
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("Bought green dragon");
	}
	
	void blackDragon()
	{
		bool bo = PlayerUtilityData.Instance.BuyUtility(UtilityType.BLACKDRAGON);
		if(!bo)
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("Bought black dragon");
	}
	
	void FiveMultiplier()
	{
		bool bo = PlayerUtilityData.Instance.BuyUtility(UtilityType.MUTIPLYX5);
		if(!bo)
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("Bought 5 Multiplier");
	}
	
	void ChestKey()
	{
		bool bo = PlayerUtilityData.Instance.BuyUtility(UtilityType.CHESTKEY);
		if(!bo)
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("Bought Chest Key");
	}
	
	void armor()
	{
		// The price depends on the armor level stored before the purchase, so it is the cost of
		// the next level. A price equal to the balance is accepted and leaves 0 coins.
		int _price=_Data.instance.GetUtilityLevelPrice(ability.ARMOR, PlayerStorePowerUpData.StoreArmorLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		// The upgrade is applied first, then the same price is taken from PlayerStats.totalCoins.
		// The amount is also added to TotalSpeenCoins so that SPENT_COINS quests see it.
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.ARMOR);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
			
		}
		else
		{
		UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade armor");
	}
	
	void dragon()
	{
		// The dragon upgrade follows the same order as armor, with its price set by
		// StoreDragonLevel.
		int _price=_Data.instance.GetUtilityLevelPrice(ability.DRAGON, PlayerStorePowerUpData.StoreDragonLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.DRAGON);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade dragon");
	}
	
	void magnet()
	{
		int _price=_Data.instance.GetUtilityLevelPrice(ability.MAGNET, PlayerStorePowerUpData.StoreMagnetLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.MAGNET);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
		
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade magnet");
	}
	
	void doubleCoin()
	{
		int _price=_Data.instance.GetUtilityLevelPrice(ability.COINX2, PlayerStorePowerUpData.StoreCoinsX2Level);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.COINSX2);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade 2xCoin");
	}
	
	void doubleScore()
	{
		int _price=_Data.instance.GetUtilityLevelPrice(ability.SCOREX2, PlayerStorePowerUpData.StoreScoreX2Level);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.SCOREX2);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade 2xScore");
	}
	void powerMeterCharging()
	{
		// Uses the same order as armor: price for the current level, the upgrade, the deduction,
		// the label, then the quest spend total.
		int _price=_Data.instance.GetUtilityLevelPrice(ability.POWERMETERCHARGING, PlayerStorePowerUpData.StorePowerMeterChargingLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.POWERMETERCHARGING);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade power meter charging");
	}
	void instantCoin()
	{
		int _price=_Data.instance.GetUtilityLevelPrice(ability.INSTANTCOIN, PlayerStorePowerUpData.StoreInstantCoinsLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.INSTANTCOINS);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade instant coins");
	}
	void instantPoint()
	{
		int _price=_Data.instance.GetUtilityLevelPrice(ability.INSTANTSCORE, PlayerStorePowerUpData.StoreInstantScoreLevel);
		if(_price <= PlayerStats.totalCoins)
		{
		PlayerStorePowerUpData.Instance.BuyStorePowerUp(StorePowerUpType.INSTANTSCORE);
		PlayerStats.totalCoins-=_price;
		UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
			QuestDataMgr.TotalSpeenCoins+=_price;
			SpendCoinQuestCheck();
		}
		else
		{
			UICommon.instance.NotEnough(CurrencyType.coins);
		}
		Logger.log("upgrade instant points");
	}
	
	/// <summary>
	/// Runs CheckQuests once for each active quest slot that holds a SPENT_COINS quest, so two such
	/// slots mean two checks.
	/// </summary>
	public void SpendCoinQuestCheck()
	{
			foreach(int i in QuestData.instance.iCurIndex){
				if(i == (int)QuestDataType.SPENT_COINS){
					QuestData.instance.CheckQuests(true);
				}
			}
	}
	
	public void DisActiveGoldMagicBtn()
	{
		// The magic button must sit at this path. A missing child makes the .gameObject or
		// GetComponent access throw before anything is changed.
		GameObject obj = transform.FindChild("Panel/PanelBody/PanelContent/PanelCH/PanelMagic/Button").gameObject;
		obj.transform.FindChild("LabelPrice").GetComponent<UILabel>().text="PURCHASED";	
		obj.transform.FindChild("LabelPrice").GetComponent<UILabel>().color=Color.grey;
		obj.transform.FindChild("PanelBtnBG/SpriteBack").GetComponent<UISprite>().color=new Color(0.18f, 0.11f, 0.08f);
		obj.transform.FindChild("PanelBtnBG/SpriteSide").GetComponent<UISprite>().color=Color.grey;
		UICommon.instance.g_arrayPages[(int)pices.SET].transform.FindChild("Panel/Anchor/Offset/PanelSetting/ButtonRestore/Label").GetComponent<UILabel>().color=Color.grey;
		// Removing the UIButtonMessage components stops the restore button on the settings page
		// and this button from sending their messages. The greyed colours only signal that state.
		UnityEngine.Object.Destroy(UICommon.instance.g_arrayPages[(int)pices.SET].transform.FindChild("Panel/Anchor/Offset/PanelSetting/ButtonRestore").GetComponent<UIButtonMessage>());
		UnityEngine.Object.Destroy(obj.GetComponent<UIButtonMessage>());
		UnityEngine.Object.Destroy(obj.GetComponent<UIButton>());
	}
	
	public void initUtilities(int[] arr)
	{
		for(int n=0;n<5;n++)
		{
			// arr needs at least 5 entries. Entry n fills count label n, and child n of
			// PanelPowerUp shows the price of power_ups value n, so the array order, label order,
			// child order and enum order line up.
			PowerUpNumLabel[n].transform.GetComponent<UILabel>().text="YOU HAVE "+arr[n]+" ITEMS";
			transform.FindChild("Panel/PanelBody/PanelContent/PanelPowerUp").GetChild(n).FindChild("LabelPrice").GetComponent<UILabel>().text=_Data.instance.GetPowerUpPrice((power_ups)n).ToString();
		}
	}
	
	public void initUtilities()
	{
		// This order sets which count lands in each of the 5 label slots: dragon boots, green
		// dragon, black dragon, x5 multiplier, chest key.
		int[] arr={PlayerUtilityData.PlayerUtilityDragonBootsNum,PlayerUtilityData.PlayerUtilityGreenDragonNum, PlayerUtilityData.PlayerUtilityBlackDragonNum, PlayerUtilityData.PlayerUtilityMutiplyX5Num, PlayerUtilityData.PlayerUtilityChestKeyNum};
		initUtilities(arr);
	}
	
	public void initAbilities(int[] arr)
	{
		for(int n=0;n<8;n++)
		{
			// arr needs at least 8 entries, one per ability bar in AbilityNumCell order.
			AbilityNumCell[n].transform.GetComponent<UIaStageProcessBar>().setValue(arr[n]);
		}
	}
	/// <summary>
	/// Records which screen opened the trimmed store through onlyCH. backCH reads it, and it keeps
	/// its value until the next onlyCH call.
	/// </summary>
	string ne_state=string.Empty;
	public void onlyCH(string state)
	{
		ne_state=state;
		// Hides the top anchor and the tabs, moves the body up 110 units, and shows the filter
		// with its close cross, so only the current content panel stays visible.
		transform.FindChild("Panel/AnchorTop").gameObject.SetActive(false);
		transform.FindChild("Panel/PanelBody/PanelTabs").gameObject.SetActive(false);
		transform.FindChild("Panel/PanelBody").transform.localPosition=new Vector3(0, 110, 0);
		transform.FindChild("Panel/PanelBody/PanelContent/SpriteFilter/SpriteCross").gameObject.SetActive(true);
		transform.FindChild("Panel/PanelBody/PanelContent/SpriteFilter").gameObject.SetActive(true);
	}
	
	public void backCH()
	{
		transform.FindChild("Panel/AnchorTop").gameObject.SetActive(true);
		transform.FindChild("Panel/PanelBody/PanelTabs").gameObject.SetActive(true);
		transform.FindChild("Panel/PanelBody").transform.localPosition=new Vector3(0, 0, 0);
		transform.FindChild("Panel/PanelBody/PanelContent/SpriteFilter/SpriteCross").gameObject.SetActive(false);
		transform.FindChild("Panel/PanelBody/PanelContent/SpriteFilter").gameObject.SetActive(false);
		// After the layout is undone, the store page in UICommon's page array is hidden. Then
		// "chestbox" reshows the page recorded as current, and "revive" reshows PanelPsave and
		// resets the game-over start time. Any other value reopens nothing.
		UICommon.instance.g_arrayPages[(int)pices.MAG].SetActive(false);
		if(ne_state.Equals("chestbox"))
		{
			UICommon.instance.g_oCurrent_page.SetActive(true);
		}
		else if (ne_state.Equals("revive"))
		{
			MyUIMgr.Instance.FindGameObjFromObjPool("PanelPsave").SetActive(true);
			Game.getInstance().ResetfGameOverStartTime();
		}
	}
	
	public void InappPurchaseWaiting (string on)
	{
		// StopCoroutine by name only stops coroutines started by name, which is why the string
		// overload is used. Each call therefore replaces a running wait display, including an
		// endless "on" loop.
		StopCoroutine("inappPurchaseWaiting");
		StartCoroutine("inappPurchaseWaiting", on); 
 	}
	
	IEnumerator inappPurchaseWaiting(string on){
		int n = 0;
		// "on" never returns by itself. Every 0.5 s it cycles 0 to 3 dots ("PROCESSING",
		// "PROCESSING.", ... "PROCESSING...") until another InappPurchaseWaiting call stops it.
		if(on.Equals("on")){
			transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().anchor=TextAnchor.MiddleCenter;
			transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting").gameObject.SetActive(true);
			while(true){
				if(n == 4) n = 0;
				string str = string.Empty;
				for(int i = 0; i < n; i++){
					str += "."; 
				}
				transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().text 
					= ("Processing" + str).ToUpper(); 
				n++;
				yield return new WaitForSeconds(0.5f);
			}
		}
		// Any other value is shown upper-cased as a result message for 2 seconds. The panel is
		// then hidden and the text reset to "PROCESSING..." for the next wait.
		transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().anchor=TextAnchor.MiddleCenter;
		transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().text 
				= on.ToUpper();
		yield return new WaitForSeconds(2.0f);
		transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting").gameObject.SetActive(false);
		transform.FindChild("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().text 
				= "Processing...".ToUpper();
		
	}
}
