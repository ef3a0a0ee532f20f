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

public enum buff
{
	P1X = 0,
	P2X,
	P3X,
	P5X,
	P10X,
	RUN_UNDER_SLIDING_OB,
	IMMUNE_TO_FIRE,
	FIRST_2_REVIVES_ARE_FREE,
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
