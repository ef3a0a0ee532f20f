/*
 * Drives the character profile panel: the character picker, the player statistics, and the
 * all-time and weekly leaderboards. initCharacterSelect fills the character grid from a JSON
 * resource and a saved bitmask of unlocked characters. CharacterSelect records which cell was
 * clicked, and onUnlock then either equips that character or charges its price through
 * unlock_price_check before unlocking it. The characterIndex and characterSelected fields are
 * shared between these methods, and the selection is also saved to SPPrefs under
 * "CharacterSelected". initStatistics and the two initRank overloads write values they are given
 * into fixed child labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZHMiniJSON;

public class PanelProfile : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other code can reach the most recently woken panel.
	/// </summary>
	public static PanelProfile instance;

	public GameObject CharacterName;
	public GameObject CharacterDescription;

    /// <summary>
    /// Nine labels, filled in the order of the array built by initStatistics().
    /// </summary>
    public GameObject[] StatisticsLabel = new GameObject[9];

    public GameObject PrizeInfoPage;
    
	/// <summary>
	/// Grid child index of the character most recently clicked through CharacterSelect.
	/// </summary>
	private int characterIndex;
	/// <summary>
	/// Grid child index of the equipped character; initCharacterSelect overwrites this with the
	/// saved value.
	/// </summary>
	private int characterSelected = 14;

	void Awake(){
		instance = this;
	}

	//total hack method to make sure the character & clouds' shadow are big enough
	void Update()
	{
		// Copies the x scale onto y and z whenever z differs from x, so the object keeps a uniform
		// scale. A change to y alone is not caught here.
		float scaleX = transform.localScale.x;
		if(scaleX != transform.localScale.z)
		{
			transform.localScale = new Vector3(scaleX, scaleX, scaleX);
		}
	}

    /// <summary>
    /// When there is no network, both the rank label on page 4 and the leaderboard page show an
    /// upper-cased notice, and the panels that hold the player's own rank are hidden.
    /// </summary>
    void OnEnable()
    {
        if (!NetworkManager.IsNetworkON())
        {
            string strContent = "Need Internet Connection\nfor Leaderboard".ToUpper();
            // Kept false on this path, so each SetActive below shows the notice label (!false) and
            // hides the rank panels (false).
            bool isNetWrokConnnected = false;
            //rank
            UILabel rank = UICommon.instance.g_arrayPages[4].transform.FindChild("Panel/AnchorMiddle/Offset/PanelRank/Label").GetComponent<UILabel>();
            rank.text = strContent;
            UICommon.instance.g_arrayPages[4].transform.FindChild("Panel/AnchorMiddle/Offset/PanelRank/Label").gameObject.SetActive(!isNetWrokConnnected);
            UICommon.instance.g_arrayPages[4].transform.FindChild("Panel/AnchorMiddle/Offset/PanelRank/Panel_1").gameObject.SetActive(isNetWrokConnnected);

            UILabel profileRank = UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform.FindChild("Panel/PanelBody/PanelRank/LabelRank").GetComponent<UILabel>();
            profileRank.text = strContent;
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform.FindChild("Panel/PanelBody/PanelRank/LabelRank").gameObject.SetActive(!isNetWrokConnnected);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform.FindChild("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelMe").gameObject.SetActive(isNetWrokConnnected);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelMe").gameObject.SetActive(isNetWrokConnnected);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelMe").gameObject.SetActive(isNetWrokConnnected);

           
        }
    }

	/// <summary>
	/// Charges the price of one character and returns whether the unlock may go ahead. The price
	/// string is '#'-separated, with the currency type as its last token and amounts before it. For
	/// example, "500#COINS" deducts 500 coins, and "1#2#3#4#COLLECTIBLES" needs and deducts one of
	/// each of the four collectibles in that order. Any other type returns false.
	/// </summary>
	private bool unlock_price_check(string price)
	{
        // With this debug flag set, every unlock succeeds and nothing is deducted.
        if (DebugCfg.FreeCharacterUnlock)
        {
            return true;
        }

		// Empty entries are dropped, so a leading or doubled '#' does not shift the amount and
		// type tokens.
		string[] arrStrPrice = price.Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		string priceType = arrStrPrice[arrStrPrice.Length - 1];

		if (priceType.Equals("COINS")) {
			// Deducts and saves only when the balance covers the price; otherwise it shows the
			// not-enough prompt and falls through to false.
			if (PlayerStats.totalCoins >= int.Parse(arrStrPrice[0])) {
				PlayerStats.totalCoins -= int.Parse(arrStrPrice[0]);
				PlayerStats.SaveStatistics("default");
                UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
				return true;
			}
			else
			{
                UICommon.instance.NotEnough(CurrencyType.coins);
			}
		} 
        else
		if (priceType.Equals("HEARTS"))
        {
			if (PlayerStats.healthKit >= int.Parse(arrStrPrice[0])) {
				PlayerStats.healthKit -= int.Parse(arrStrPrice[0]);
                UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
				PlayerStats.SaveStatistics("default");
				return true;
			} 
			else
			{
                UICommon.instance.NotEnough(CurrencyType.hearts);
			}
		}
        else
		if (priceType.Equals("COLLECTIBLES")) {
			// All four amounts must be covered before any is deducted, so a failed check spends
			// nothing. This branch shows no not-enough prompt.
			if (_Data.DragonGlass >= int.Parse(arrStrPrice[0])
				&& _Data.KingsBlood >= int.Parse(arrStrPrice[1])
				&& _Data.DragonEggs >= int.Parse(arrStrPrice[2])
				&& _Data.Milk >= int.Parse(arrStrPrice[3])) {
				_Data.DragonGlass -= int.Parse(arrStrPrice[0]);
				_Data.KingsBlood -= int.Parse(arrStrPrice[1]);
				_Data.DragonEggs -= int.Parse(arrStrPrice[2]);
				_Data.Milk -= int.Parse(arrStrPrice[3]);
				
				_Data.instance.SaveCollectibles();
				
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Handles the unlock/equip button for the cell last chosen through CharacterSelect.
	/// </summary>
	void onUnlock()
	{	
		UIaCharCell cell = transform.FindChild ("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild (characterIndex).gameObject.GetComponent<UIaCharCell> ();

		string price = cell.GetPrice();
		Logger.log( "Trying to Unlock character " + characterIndex + "with " + price + "!");
		bool state = cell.GetState();
        // An already unlocked character is only equipped: the old selection is cleared, and the
        // new index is stored in the field and in SPPrefs.
        if (state)
        {
            //enquip
            transform.FindChild("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild(characterSelected).gameObject.GetComponent<UIaCharCell>().SetCharacterSelected(false);
            characterSelected = characterIndex;
            SPPrefs.SetInt("CharacterSelected", characterIndex);
            cell.SetCharacterSelected(true);
            return;
       }

		// button of unlock character is clicked while state is false.
		if (unlock_price_check(price))
		{
			cell.SetState(true);
            int iState = SPPrefs.GetInt("CharacterList");
			// Sets the bit for this character in the saved bitmask. For example, index 3 adds 2^3
			// = 8. Adding works like setting the bit only because this path runs when the cell's
			// state is false, which initCharacterSelect derives from that same bit being clear.
			iState += (int)Math.Pow(2, characterIndex);
			SPPrefs.SetInt("CharacterList", iState);
			cell.transform.FindChild("SpriteLock").gameObject.SetActive(false);

            //made animation
            cell.onSelect();

            transform.FindChild("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild(characterSelected).gameObject.GetComponent<UIaCharCell>().SetCharacterSelected(false);
			characterSelected = characterIndex;
			SPPrefs.SetInt("CharacterSelected", characterIndex);
			// SPPrefs.Save is called only on this unlock path, after the bitmask and the selection
			// have both been written.
			SPPrefs.Save();
			cell.SetCharacterSelected(true);
			QuestDataMgr.TotalUnLockCharactersTimes++;
		}
	}

	/// <summary>
	/// Reads the saved selection, with 0 as the default, rather than the characterSelected field.
	/// </summary>
	public UIaCharCell GetSelectedCharacter() {
		GameObject selectedCharacter = transform.FindChild ("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild (SPPrefs.GetInt ("CharacterSelected", 0)).gameObject;

		return selectedCharacter.GetComponent<UIaCharCell> ();
	}

	/// <summary>
	/// Records a clicked character. It hides the highlight on the previously clicked cell, then
	/// stores the new index and shows its name and description. The state and price arguments are
	/// not read here.
	/// </summary>
	public void CharacterSelect(int index, string name, string description, bool state, string price)
    {
		// method of clicking specific character
		GameObject container = transform.FindChild ("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").gameObject;
		container.transform.GetChild (characterIndex).FindChild ("SpriteON").gameObject.SetActive (false);
		characterIndex = index;
		CharacterName.GetComponent<UILabel>().text = name;
		CharacterDescription.GetComponent<UILabel>().text = description;
    }

	public void initCharacterSelect() 
    {
		//get all characters from JsonFile
        TextAsset CharacterInfoObj = (TextAsset)Resources.Load("JsonFile/CharacterInfo");
        string CharacterInfoStr = CharacterInfoObj.ToString();
        Dictionary<string, object> CharacterInfoDict = Json.Deserialize(CharacterInfoStr) as Dictionary<string, object>;
		List<object> CharacterInfoList = CharacterInfoDict["character"] as List<object>;

        // The default bitmask of 1 leaves only character 0 unlocked on first run.
        if (!SPPrefs.HasKey("CharacterList")) SPPrefs.SetInt("CharacterList", 1);
        int characterList = SPPrefs.GetInt("CharacterList");

        // The bitmask is written as a 25-digit binary string, so the bit for character i sits at
        // position 24 - i. For example, 5 gives "...0101", which unlocks characters 0 and 2. The
        // JSON list therefore must not exceed 25 entries.
        String stateFlag = Convert.ToString(characterList, 2).PadLeft(25, '0');
        char[] isState = stateFlag.ToCharArray();

		for (int i = 0; i < CharacterInfoList.Count; i++) {
			Dictionary<string, object> row = CharacterInfoList[i] as Dictionary<string, object>;
            bool state = false;
            if (isState[24-i].Equals('1'))
                state = true;

            UIaCharCell cell = transform.FindChild("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild(i).GetComponent<UIaCharCell>();
            cell.SetName(row["name"].ToString());
            cell.SetDescription(row["description"].ToString());
            cell.SetState(state);
            cell.SetPrice(row["price"].ToString());
            if (state)
                cell.transform.FindChild("SpriteLock").gameObject.SetActive(false);
            else
                cell.transform.FindChild("SpriteLock").gameObject.SetActive(true);		
		}

		// The saved selection must name an existing grid child; it receives the player material
		// and the selected look.
		characterSelected = SPPrefs.GetInt ("CharacterSelected");

		transform.FindChild ("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild (characterSelected).GetComponent<UIaCharCell> ().SetPlayerMaterial ();
		transform.FindChild ("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid").GetChild (characterSelected).GetComponent<UIaCharCell> ().SetCharacterSelected (true);
	}

    /// <summary>
    /// Expects at least nine values in the order listed in initStatistics(). The first value is
    /// shown with an "X" prefix, and the rest are shown as plain numbers.
    /// </summary>
    public void initStatistics(int[] stats)
    {
        StatisticsLabel[0].transform.GetComponent<UILabel>().text = "X" + stats[0].ToString();
        for (int i = 1; i < 9; i++)
        {
            StatisticsLabel[i].transform.GetComponent<UILabel>().text = stats[i].ToString();
        }
    }
    public void initStatistics() {
        // The order here fixes which StatisticsLabel slot each value lands in.
        int[] stats = new int[9]{ PlayerStats.scoreMultiplier, 
                                  PlayerStats.highestScore, 
                                  PlayerStats.longestRun, 
                                  PlayerStats.mostCoins, 
                                  SPPrefs.GetInt("highestCurWeekRank",0), 
                                  PlayerStats.totalGames, 
                                  PlayerStats.totalDistance, 
                                  QuestDataMgr.TotalCoinALL, 
                                  SPPrefs.GetInt("highestAllTimeRank",0)};
        initStatistics(stats);
    }
    /// <summary>
    /// Fills the all-time leaderboard. The player's own row takes the rank string in its name
    /// label.
    /// </summary>
    public void initRank(PLAYER_RANK[] AllTimeRank, PLAYER_RANK MyAllTimeRank)
    {
       GameObject grid = transform.FindChild("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelAllTimeRank/Grid").gameObject;

       transform.FindChild("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelMe/LabelName").transform.GetComponent<UILabel>().text = MyAllTimeRank.rank;
       transform.FindChild("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelMe/LabelScore").transform.GetComponent<UILabel>().text = MyAllTimeRank.score;
       // All 25 rows are blanked first, so a shorter list does not leave entries from an earlier
       // call.
       for (int i = 0; i < 25; i++)
       {
           grid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = string.Empty;
           grid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = string.Empty;
       }
       // Shows at most 25 entries. For example, a list of 10 fills rows 0–9 and leaves rows 10–24
       // blank.
       int iSize = 25 > AllTimeRank.Length ? AllTimeRank.Length : 25;
       for (int i = 0; i < iSize; i++)
       {
           grid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = AllTimeRank[i].name;
           grid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = AllTimeRank[i].score;
       }
    }
    /// <summary>
    /// Same pattern as the all-time overload, applied to the current-week and previous-week grids
    /// independently, each capped at 25 rows.
    /// </summary>
    public void initRank(PLAYER_RANK[] CurWeeklyRank, PLAYER_RANK[] PrevWeeklyRank, PLAYER_RANK MyCurWeeklyRank, PLAYER_RANK MyPrevWeeklyRank)
    {

        GameObject CurGrid = transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelWeeklyRank/Grid").gameObject;
        GameObject PrevGrid = transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelWeeklyRank/Grid").gameObject;

        //Cur
        transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelMe/LabelName").transform.GetComponent<UILabel>().text = MyCurWeeklyRank.rank;
        transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelMe/LabelScore").transform.GetComponent<UILabel>().text = MyCurWeeklyRank.score;
        //Prev
        transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelMe/LabelName").transform.GetComponent<UILabel>().text = MyPrevWeeklyRank.rank;
        transform.FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelMe/LabelScore").transform.GetComponent<UILabel>().text = MyPrevWeeklyRank.score;

        //init all  rank list's content
            for (int i = 0; i < 25; i++)
            {
                CurGrid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = string.Empty;
                CurGrid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = string.Empty;
                PrevGrid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = string.Empty;
                PrevGrid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = string.Empty;
            }
            int iSize = 25 > CurWeeklyRank.Length ? CurWeeklyRank.Length : 25;
            for (int i = 0; i < iSize; i++)
            {
                CurGrid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = CurWeeklyRank[i].name;
                CurGrid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = CurWeeklyRank[i].score;
            }
            iSize = 25 > PrevWeeklyRank.Length ? PrevWeeklyRank.Length : 25;
            for (int i = 0; i < iSize; i++)
            {
                    PrevGrid.transform.GetChild(i).FindChild("LabelName").GetComponent<UILabel>().text = PrevWeeklyRank[i].name;
                    PrevGrid.transform.GetChild(i).FindChild("LabelScore").GetComponent<UILabel>().text = PrevWeeklyRank[i].score;
            }
           
    }
   
}
