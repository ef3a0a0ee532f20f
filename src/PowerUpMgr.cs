/*
 * Coordinates power-ups during gameplay. Once EnableCurrentPowerUp sets ShowPowerUp, Update hands
 * the random item's active chest or pickup to ChestMgr or PickUpMgr. It also keeps a static
 * cooldown window and tracks the current character's runner through a change callback registered
 * in Start.
 */
using UnityEngine;

public class PowerUpMgr : MonoBehaviour {

    public ChestMgr mChestMgr;
    public PickUpMgr mPickupMgr;

    public RandomItem randomItem;
	private bool hidePowerUp;

	private bool ShowPowerUp;

	private PlayerRunner playerRunner;

	private  static CharacterInf inf;
    public static PowerUpMgr Instance;
	private static float PowerUpLasttime=0;
	private static bool PowerDurationStart = false;
	public float MaxPowerDurationTime = 35;	
	public PlayerManager playerMgr;
	static PlayerChangedNtf cb = null;
    void Awake()
    {
        Instance = this;
    }
	void Start ()
	{
		cb = CharacterChangedCallBack;
		playerMgr.RegCharacterChangeNtf (cb);
	}	

	void Update ()
	{
		if (GameStates.state != GameStatesEnum.Game) {
						return;		
		}

		if (ShowPowerUp) {
						if (randomItem.ActivePowerUp == PowerUpType.CHEST) {
								mChestMgr.EnableBehavious (randomItem.ActiveChest);	
						} else if (randomItem.ActivePowerUp == PowerUpType.PICKUP) {
								mPickupMgr.EnableBehavious (randomItem.ActivePickUp);
						}
		}
		if (PowerDurationStart) {
			
			if (PowerUpLasttime < MaxPowerDurationTime) {
				if (GameStates.state == GameStatesEnum.Game)
					PowerUpLasttime += Time.deltaTime;
			} else {
				PowerDurationStart = false;
			}
						
		}
	}

	void CharacterChangedCallBack()
	{
		if (playerMgr.GetPlayerInfo (playerMgr.CurrentPlayer, ref inf)) {
			playerRunner = inf.Pr;		
		}else {
			Logger.logError("CellMgr|can not get New character's info!");
		}
	}	
	/// <summary>
	/// A start is granted only when no window is open. The window closes after MaxPowerDurationTime
	/// of Game-state time, so with 35, every call during the next 35 s of play returns false.
	/// </summary>
	public bool EnablePowerUp () {
		if (!PowerDurationStart) {
			PowerUpLasttime=0;
			PowerDurationStart = true;
			return true;
		}

		return false;
	}
	public void EnableCurrentPowerUp ()
	{
		ShowPowerUp = true;
	}

}
