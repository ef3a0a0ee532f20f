/*
 * Declares the shared enums, small data structs and one delegate that other game components use to
 * pass states, damage kinds, power-ups, shop items, quests, tutorial steps and network request
 * results. No logic runs here. Most enums take implicit values from member order, so reordering or
 * inserting a member changes the number behind every later member, including any value already
 * stored or compared as an int.
 */
using UnityEngine;

public enum ARROWDIR { LEFT, RIGHT, UP, DOWM }

/// <summary>
/// NONE is the last member, so its value equals the count of real damage kinds before it.
/// </summary>
public enum DAMAGETYPE { CRASHED, FALLDOWN, ONFIRE, SPIKY, FALLINTOWATER, KILLEDBYZOMBIE, ROLLRUN, ROLLDIE, CUTHALF, FALLHIT, FALLINLAVA, CRASHEDINWOLF, NONE };
public enum ToturialSenceType
{
    NomoralSence,
    LavaSence
}
/// <summary>
/// Members carry explicit numbers rather than positions. SLIDE1 and DODGE both equal 77, so a value
/// of 77 cannot tell those two apart and converting it to a name yields only one of them.
/// </summary>
public enum ToturialRoaddis
{
    JUMP1 = 46, JUMP2 = 54, SLIDE1 = 77, SLIDE2 = 47, TL = 66, TR = 68, DODGE = 77
}
public enum StaticVarType
{
    HIGHEST_DIS_ONELIFE,
    USE_HEALKIT_TIMES_ONERUN,
    TOTAL_GAMEPLAY_TIMELENGTH,
}
public enum TURNLIMMIT { LEFT, RIGHT, MIDLE, NONE };
public enum ChildRoadType { LEFT, RIGHT, NONE };

public enum StepType { STEP0, STEP1, STEP2, STEPNONE }

/// <summary>
/// Steps take values 0 to 11 in declaration order, so any code that advances a step by adding 1
/// depends on this order.
/// </summary>
public enum ToturialStep { INIT, JUMP, JUMPAGAIN, SLIDE, SLIDEAGAIN, LEFTTURN, RIGHTTURN, DODGE, FINISHED, SWIPL, SWIPR, COMPLET }
public enum ToturialStepStatus { PREPARE, BEGIN, FINISHED, STOP }
public enum TOTURIAL_DEBUG_STATUS { FORCEON, FORCEOFF, NORMAL };
public enum PlayerStatuEnums { IDLE, RUN, SLIDE, JUMP, ATTACK, DIE, INREVIVE };
public enum RoadAnimType { TREE, DOOROP, DOORSHUT, BEER, CHICKEN, WALLFALL, ROADFALL, LIGHTFALL, NONE }

public enum PlayerPos { LEFT, MID, RIGHT }
public enum SkyType { DEFAULTSKY, LAVASKY }
public enum DifLeveL { EASY, MEDIUM, HARD }
public enum NotifyType { Tilt, Swap, none };
public enum EnterType { ENTER, EXIT, NONE };
public enum CoinCollectMode { NORMAL, MAGNET }
public enum InstantRewardType { INSTANTCOINS, INSTANTSCORE }

/// <summary>
/// Pairs a difficulty level with the transform it belongs to; being a struct, it is copied by value
/// when passed or stored.
/// </summary>
public struct RoadInfo
{
    public DifLeveL level;
    public Transform mtransform;
}
/// <summary>
/// The trailing comma after Menu_Settings is allowed in C# and adds no member.
/// </summary>
public enum GameStatesEnum
{
    Title,
    Game,
    Game_Pause,
    Game_Over,
    Game_Revive,
    Game_Resume,
    Main_Menu,
    Menu_Store,
    Post_Game,
    Menu_Challenges,
    Character_Selection,
    Menu_Stats,
    Menu_Settings,

};	

public enum PowerUpType
{
    PICKUP, CHEST
}

public enum CurrencyType
{
	coins,
	hearts,
	collectibles,
}

public enum ADCButton
{
	HOME,
	STORE,
	PLAY_AGAIN,
	DEFAULT
	

}
/// <summary>
/// Bundles a list index, an AQuestType, an active flag and a keyword string into one value-type
/// record.
/// </summary>
public struct AData {
	public int index;
	public AQuestType quest;
	public bool active;
    public string keyword;


}
public enum ChestType {
    HEART,
	MEGACOIN,
    DRAGONBOOTS,
    GREENDRAGON,
    BLACKDRAGON,
    SCOREX5,
    DRAGONGLASS,
    KINGBLOOD,
    DRAGONEGGS,
    POPPYMILK,
    NONE
}

public enum ItemType
{
	Coins,
	Hearts,
	Keys,
	GreenDragon,
	BlackDragon,
	Boots,
	Plus5x,
	ArmorLevel,
	DragonLevel,
	MagnetLeve,
	X2CoinLevel,
	X2ScoreLevel,
	PowerChargeLevel,
	InstantCoinLevel,
	InstantScoreLevel,
	UnlockCharacter
}

/// <summary>
/// Explicit values 0 to 7 keep the numbering fixed even if members are reordered.
/// </summary>
public enum StorePowerUpType
{
	// shop cost value for buff
	ARMOR = 0,
	DRAGON = 1,
	MAGNET = 2,
	COINSX2 = 3,
	SCOREX2 = 4,
	POWERMETERCHARGING = 5,
	INSTANTCOINS = 6,
	INSTANTSCORE = 7,
}

public enum ProductItemType{
	GoldMagic,
	Hearts5,
	Hearts30,
	Hearts65,
	Hearts140,
	Default
}

public struct PLAYER_RANK {
	public string rank;
	public string name;
	public string score;
}

#region FBData
/// <summary>
/// Holds references to one character's transform and its attached components, so a caller can reach
/// every part of that character from a single value. Copying the struct copies the references, not
/// the components.
/// </summary>
public struct CharacterInf
{
    public Characters ID;
    public string Name;

    public Transform transform;

    public PlayerRunner Pr;

    public PowerUpMgr PU;

    public HideAndSHowPlayer HSPlayer;

    public ThirdPersonController Thpctr;

    public ThirdPersonCamera ThpCam;

    public Animation anim;
}

/// <summary>
/// Values are pinned to 0 to 4, so casting an int in that range gives a valid member.
/// </summary>
public enum Characters
{

    DefaultPlayer = 0,
    DefaultPlayer1 = 1,
    DefaultPlayer2 = 2,
    DefaultPlayer3 = 3,
    DefaultPlayer4 = 4,
}
#endregion










#region CowDataMgr

/// <summary>
/// Takes no arguments and returns nothing, so a subscriber learns only that a change happened and
/// must read the new player state itself.
/// </summary>
public delegate void PlayerChangedNtf();

public enum PlayerEquipMode
{
    NOMORAL_MODE, GOD_MODE, FASTFORWARD_MODE, DRAGON_MODE, ARMOR_MODE, MAGNET_MODE, COINX2_MODE, SCOREX2_MODE
};

/// <summary>
/// ARMOR to SCOREX2 have the same names and values 0 to 4 as the first five StorePowerUpType
/// members, so a cast between the two enums keeps the name for those five.
/// </summary>
public enum PickUpType
{
    ARMOR = 0, DRAGON = 1, MAGNET = 2, COINSX2 = 3, SCOREX2 = 4
};
#endregion






/// <summary>
/// Groups one award entry: a rank, a score, the amount and currency of the reward, a tournament id
/// string and an int state.
/// </summary>
public struct AwardPrize
{
    public int rank;

    public int score;

    public int awardAmount;

    public CurrencyType rewardType;

    public string tournamentId;

    public int state; 
}




///Quest//////////
public enum QuestType
{
    Coin,
    Distance,
    Kill,
    Coin_total,
    Distance_total,
    Kill_total
};

/// <summary>
/// Internal, so it is visible only inside this assembly; it holds one quest's index, sentence and
/// keyword.
/// </summary>
internal struct JsonQuest
{
    public int index;
    public string sentence;
    public string keyword;
}


/// <summary>
/// Values are positional: the range comments inside count members from 0, so a new member belongs
/// at the end or every later number shifts.
/// </summary>
public enum QuestDataType
{
    //0-15
    COIN_ALL,
    COIN_ONERUN,
    RIDE_WOLF_TIMES_ONE_RUN,
    RIDE_WOLF_MINUTES_ONE_RUN,
    COINS_ON_WOLF,
    COINS_WITH_MAGNET_ONE_RUN,
    SPENT_COINS,
    METER_ONE_RUN,
    METER_WITHOUT_COLLECTCOIN_ONE_RUN,
    METER_WITHOUT_TRPPING_ONE_RUN,
    SCORE_ALL,
    SCORE_ONE_RUN,
    SCORE_WITHOUT_COLLECTCOIN_ONE_RUN,
    SCORE_WITHOUT_POWERUPS_ONE_RUN,
    SCORE_WITHOUT_TRIPPING_ONE_RUN,
    SCORE_WITHOUT_DYING_ONE_RUN,
    //16-28
    PICKUP_POWERUPS,
    PICKUP_ARMORS,
    PICKUP_DRAGONS,
    PICKUP_MAGNETs,
    PICKUP_2XCOINS,
    PICKUP_2XSCORE,
    PICKUP_ARMOR_ONE_RUN,
    PICKUP_DRAGON_ONE_RUN,
    PICKUP_MAGNET_ONE_RUN,
    PICKUP_2XCOIN_ONE_RUN,
    PICKUP_2XSCORE_ONE_RUN,
    PICKUP_POWERUPS_ONE_RUN,
    PICKUP_ONE_OF_EACH,
    //29-33
    FILL_POWERMETER_TIMES,
    USE_ABILITYS_TIMES,
    USE_GREENDRAGON_TIMES,
    USE_DRAGONBOOTS_TIMES,
    USE_X5MULTIPLIER_TIMES,
    //34-37
    UPDATE_ARMOR,
    UPDATE_MAGNET,
    UPDATE_2XSCORE,
    UPDATE_2XCOIN,
    //38-39
    PICKUP_MYSTERYCHEST,
    BUY_MYSTERYCHEST,
    //40-43
    SURVIVE_OBS,
    SLIDE_OBS,
    JUMP_OBS,
    DODGE_OBS,
    //44-46
    COMPLETE_DAILY_CHALLENGE,
    COMPLETE_WEEKLY_CHALLENGE,
    COMPLETE_3_DAILY_CHALLENGE,
    //47
    UNLOCK_CHARACTERS,
    //48
    GET_COLLECTABLES_FROM_MYSTERYCHEST,

    /// <summary>
    /// The members from CRASH_TIMES on have no range comment and take the values 49 to 54.
    /// </summary>
    CRASH_TIMES,
    LOSEHEAD_TIMES,
    RUN_INTO_TRIPPINF_TIMES,
    GET_BURNED_TIMES,
    FALL_INTO_WATER,
    RESTORE_LIFE_WITH_HEARTS_TIMES,



};


public enum ahievevmentStatus
{
    Cannot_done,
    Not_done,
    complete_request_data,
    completing,
    completed,
}
#region "FB "extend /social/other
public enum NetRequestType
{
    AuthenticateUser,
    CreateUser,
    PostGame,
    IAPPurchase,
    ItemPurchase,
    AppClose,
    CompleteTutorial,
    GetLeaderBoardData,
    PushNotification,
    SubmitName,
    LoadData,
    PlayGame,
    CollectGameRewards,
    CollectMiscellaneousRewards,
    AchievementUpdate,
    UserVideoView,
    FBAcceptRequest,
    FBLogin,
    FBLogout,
    FBSendRequest,
    FBAccountUpdate,
    FBUpdateFriends
}
#endregion 

/// <summary>
/// With no access modifier this enum is internal. UnknownError is 0, so a field of this type left
/// at its default reads as UnknownError, not Success.
/// </summary>
enum ApiErrorCode
{
    UnknownError = 0,
    Success = 1,
    AuthError = 2,
    RequiredParameterMissing = 3,
    UserNotFound = 4,
    DuplicateUser = 5,
    InsufficientFunds = 6,
    FacebookAccountFound = 7,
    SeqIdError = 8,
    DbError = 9,
    IAPVerifyFailed = 10
}
/// <summary>
/// NotSent is 0, so a default value reads as not sent.
/// </summary>
enum ApiRequestState
{
    NotSent = 0,
    Sent = 1,
    /// <summary>
    /// GotResponse is defined as Sent, so both have the value 1 and a request that was sent cannot
    /// be told apart from one that got a response.
    /// </summary>
    GotResponse = Sent,
    Exception = 2,
    TimedOut = 3
}
