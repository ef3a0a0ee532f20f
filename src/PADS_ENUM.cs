/// <summary>
/// Values count up from JUMP = 0, so inserting a member shifts every later number; NONE stays last.
/// </summary>
public enum ToturialType  
{
	JUMP = 0,
	JUMP2,
	SLIDE,
	SLIDE2,
	TURNLEFT,
	TURNRIGHT,
	DODGE,
	DOUBLETAP,
	SWIPL,
	SWIPR,
	NONE
}
public enum UtilityType
{
	DRAGONBOOTS = 0,
	GREENDRAGON,
	BLACKDRAGON,
	CHESTKEY,
	MUTIPLYX5
}

public enum ability
{
	/// <summary>
	/// Numbered from zero, so a member's position is its value; reordering changes any stored
	/// number.
	/// </summary>
	ARMOR = 0,
	MAGNET,
	DRAGON,
	SCOREX2,
	COINX2,
	INSTANTSCORE,
	INSTANTCOIN,
	POWERMETERCHARGING,
	DEFAULT
};

public enum power_ups
{
	Dragon_Boots = 0,
	Green_Dragon,
	Black_Dragon,
	PX5Multiplier,
	Chest_Key,

	Default
};

/// <summary>
/// Indexes into UICommon.g_arrayPages: the store, the settings, the post page that the name prompt
/// returns to, and the profile page that holds the prize panel.
/// </summary>
public enum pices
{
	MAG = 8,
	SET = 7,
	TOP = 3,
	PRIZE = 5
}

/// <summary>
/// Indexes into UICommon.g_arrayPages for the checkout: the post page with its quests and rank
/// rows, and the profile page that holds the leaderboards.
/// </summary>
public enum PAGE_NAME_CHECKOUT
{
	Post = 3,
	MenuQuest = 3,
	MenuLeaderBoard = 5
}

public enum FlyBarType
{
	Dragon = Game.RAGEBAR_TYPE_FULL
}

public class Define
{
	/// <summary>
	/// Order of the run statistics on the post page, as UIDataMgr.GameOverUI fills them.
	/// </summary>
	public enum RUN_STATISTIC_INDEX
	{
		RUN_SCORE,
		RUN_DISTANCE,
		RUN_COINS,
		RUN_MULTIPLIER,
		MAX_COUNT
	}
}
