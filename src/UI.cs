/*
 * Holds the scene references to the game's interface widgets, grouped by screen: main menu and
 * character selection, store tabs, challenges, stats, settings, post-game results, the in-game
 * display, pause, resume and revive, plus two popup dialogs and a waiting panel. The class
 * declares no methods and keeps no state beyond these references. Because the fields are public on
 * a MonoBehaviour, Unity serializes them and shows them in the Inspector, where they can be
 * assigned on the component. No call order is imposed here, but each reference must be set before
 * anything uses it.
 */
using UnityEngine;

/// <summary>
/// Unity needs this class name to match the file name before the component can be added to a
/// GameObject. Renaming any public field below drops the value already assigned to it on existing
/// scene or prefab instances, unless the old name is kept with FormerlySerializedAs.
/// </summary>
public class UI : MonoBehaviour
{

    /// <summary>
    /// Like every reference field here, this is null until it is assigned on the component. Reading
    /// a member of an unassigned one throws at runtime, so adding a field also means wiring it up
    /// in each scene or prefab that uses this component.
    /// </summary>
    public UILabel debuginf;

    public GameObject goUiPanelTitle;
    public UILabel lable;

    #region menu
    /// <summary>
    /// The region markers only group fields in the editor. They have no effect on compilation or on
    /// how Unity serializes the fields. This label is a separate reference from goUiLabelComingSoon
    /// in the challenge section, so each one must be assigned on its own.
    /// </summary>
    public GameObject LabelCommingSoon;
    public UILabel labelMenuCoinCount;
    public UILabel labelMenuHealthKitCount;
    public GameObject goUiPanelMenu;
    public GameObject goUiAnchorButtonBack;		
    public GameObject goUiOffsetCoin;
    public GameObject goUiAnchorMenuMain;
	public GameObject goPanelHairGuy;
	public GameObject goPanelBlackGuy;
	public GameObject goPanelDarkHairGirl;
    public GameObject goPanelBlondHairGirl;
    public GameObject goAnchorButtonGetMoney;
    public UILabel labelPriceBlackman;
    public UILabel labelPriceEastwoman;
    public UILabel labelPriceWestwoman;
	public UIPanel panelCharacters;
	public UIGrid gridCharacters;
	public UICenterOnChild centerOnChildCharacters;
	public Transform tfPanelCharacters;
	public GameObject goButtonUnlockBlackman;
	public GameObject goButtonUnlockEastwoman;
	public GameObject goButtonUnlockWestwoman;
    public GameObject goUiAnchorCharacterSelection;	
    public GameObject goItemWhiteman;
    public GameObject goItemBlackman;
    public GameObject goItemEastwoman;
    public GameObject goItemWestwoman;
    #endregion
    #region Store 
    public UILabel labelTabAbilities;
    public UILabel labelTabBoosts;
	public UILabel labelTabCoins;
	
    public UILabel labelPriceFastForward1;
    public UILabel labelPriceFastForward2;
    public UILabel labelPriceFastForward3;
	
    public UILabel labelQuantityFastForward1;
    public UILabel labelQuantityFastForward2;
    public UILabel labelQuantityFastForward3;
	

    public UIPanel panelAbilities;
    public UIPanel panelBoosts;
    public UIPanel panelCoins;
	
    public GameObject goUiTabAbilities;
    public GameObject goUiTabBoosts;
    public GameObject goUiTabCoins;
    public GameObject goUiPanelAbilities;
    public GameObject goUiPanelBoosts;
    public GameObject goUiPanelCoins;
    public GameObject goUiAnchorStore;
    // abilities tab
    public UILabel labelDescriptionAdrenaline;
    public UILabel labelPriceAdrenaline;
    /// <summary>
    /// Unity serializes arrays, so each goBlocks array has whatever length and order were set on
    /// the component, and that length may be zero. Code that indexes it by a count or level needs
    /// the array to be at least that long, or it throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] goBlocksAdrenaline;
    public UILabel labelDescriptionChainsaw;
    public UILabel labelPriceChainsaw;
    public GameObject[] goBlocksChainsaw;
    public UILabel labelDescriptionArmor;
    public UILabel labelPriceArmor;
    public GameObject[] goBlocksArmor;
    public UILabel labelDescriptionMagnet;
    public UILabel labelPriceMagnet;
    public GameObject[] goBlocksMagnet;
    public UILabel labelDescriptionRageMeter;
    public UILabel labelPriceRageMeter;
    public GameObject[] goBlocksRageMeter;
    public UILabel labelDescriptionCoinsBonus;
    public UILabel labelPriceCoinsBonus;
    public GameObject[] goBlocksCoinsBonus;
    public UILabel labelDescriptionScoreMultiplier;
    public UILabel labelPriceScoreMultiplier;
    public GameObject[] goBlocksScoreMultiplier;
	
	// coins tab
	public GameObject goGridCoins;
	public GameObject goProduct;
	public GameObject goLabelNoProduct;
	public GameObject RestoreDoubleCoinTattoo;
	#endregion


    #region Challenge 
    public UILabel labelTabDaily;
    public UILabel labelTabWeekly;
    public UILabel labelTabLegend;
    public UILabel labelDescriptionPerDistance;
    public UILabel labelDescriptionPerCoins;
    public UILabel labelDescriptionPerZombieKills;
    public UILabel labelDescriptionLifeDistance;
    public UILabel labelProgressLifeDistance;
    public UILabel labelDescriptionLifeCoins;
    public UILabel labelProgressLifeCoins;
    public UILabel labelDescriptionLifeZombieKills;
    public UILabel labelProgressLifeZombieKills;
	
	public UILabel lableRewardCoins;
	
	public UISlider sliderLifeDistance;
	public UISlider sliderLifeCoins;
	public UISlider sliderLifeZombieKills;
	
	
    public GameObject goUiTabDaily;
    public GameObject goUiTabWeekly;
    public GameObject goUiTabLegend;
    public GameObject goUiLabelComingSoon;
    public GameObject goUiPanelLegend;
    public GameObject goUiAnchorButtonContinue;
    public GameObject goUiPanelChallengeTabs;
    public GameObject goUiPanelChallenges;
    public GameObject goUiPanelAchievements;
    public TweenAlpha te;
    public GameObject goAnchorButtonChallengeAnimation;
    public Transform tfItemPerGameCoins;
    public Transform tfItemPerGameDistance;
    public Transform tfItemPerGameKillZombies;
    public Transform tfItemLifeTimeCoins;
    public Transform tfItemLifeTimeDistance;
    public Transform tfItemLifeTimeKillZombies;
    public Transform tfMark;	
    #endregion
	
	
	#region stats
	public UILabel labelStatsMultiplier;
	public UILabel labelStatsHighScore;
	public UILabel labelStatsLongestRun;
	public UILabel labelStatsMostCoins;
	public UILabel labelStatsMostZombieKills;
	public UILabel labelStatsTotalGames;
	public UILabel labelStatsTotalDistance;
	public UILabel labelStatsTotalCoins;
	public UILabel labelStatsTotalZombieKills;
	public GameObject goUiAnchorStats;
	#endregion
	
	#region setting
	public UISlider sliderMusic;
	public UISlider sliderSound;
	public GameObject goUiAnchorSettings;
	#endregion
	
	#region postgame
	public UILabel labelPostGameScore;
	public UILabel labelPostGameDistance;
	public UILabel labelPostGameCoins;
	public UILabel labelPostGameZombieKills;
	public UILabel labelPostGameMultiplier;
	public UILabel labelPostGameLevel;
	public UISlider sliderEX;
	public GameObject goUiPanelPostGame;
	#endregion
	
	
	#region summary during the game
	public UISprite spriteBoost;
    public UISlider sliderRageBar;
    public UIPanel panelStartItems;
	public UILabel labelScore;
	public UILabel labelCoins;
	public UILabel labelDistanceNotification;
	public UILabel labelTutorial;
	public GameObject goRageBarNotFull;
	public GameObject goRageBarFull;
	public GameObject goDistanceNotification;
	public GameObject goUiAnchorButtonPause;
	public GameObject goUiPanelMainGame;
	public GameObject goAnchorStartItems;
	public GameObject goButtonFastforward1;
	public GameObject goButtonFastforward2;
	public GameObject goButtonFastforward3;
	/// <summary>
	/// This field is typed as Transform despite its go prefix. The Inspector therefore takes the
	/// Transform of whichever object is dragged in, and a caller needs .gameObject to reach the
	/// object itself.
	/// </summary>
	public Transform goPanelArrow;
	#endregion
	
	#region game pause
	public GameObject goUiPanelGamePause;
	#endregion
	
	#region Resume
	public UILabel LabelHealthKitCount;
	public UILabel labelCountDown;
	public GameObject goUiPanelGameResume;
	public UISlider uiSliderSaveLife;
	public GameObject goUiPanelGameRevive;
	#endregion
	
	public UILabel labelContent1;
	public UIButtonMessage buttonMessageOk;
	public GameObject goPanelPopupDialog1;
	public GameObject goPanelPopupDialog2;
	public UILabel labelContent2;
    public GameObject goPanelWaiting;
}
