/*
 * Applies one buff at a time. Three ability components are switched by their enabled flags, and
 * score buffs add to PlayerStats.scoreMultiplier. Static flags hold the die-cost factor and the
 * immunities that triggers read. Instance holds the last one to wake.
 */
using UnityEngine;

public class PlayerAbilityMgr : MonoBehaviour {
	
	
	/// <summary>
	/// Turning these components on or off runs their OnEnable or OnDisable, which set the static
	/// flags below.
	/// </summary>
	public MonoBehaviour FIRST_2_REVIVES_ARE_FREE;

	public MonoBehaviour IMMUNE_TO_FIRE;
	
	public MonoBehaviour RUN_UNDER_SLIDING_OB;

	public static PlayerAbilityMgr Instance = null;
	public buff CurrentBuf= buff.DEFAULT;

	public static int PlayerDieCostFactor ;
	// hold fire 
	public static bool Immute_Fire_Factor = false;
	public static bool Immute_Slide_Factor = false;
		

	void Awake()
	{
		Instance = this;
	}
	
		
    // Use this for initialization
    void Start () {		
	}
	

	// Update is called once per frame
	void Update () {
	}

	public void DisableBufAbility()
	{
		FIRST_2_REVIVES_ARE_FREE.enabled = false;
		
		IMMUNE_TO_FIRE.enabled = false;
		
		RUN_UNDER_SLIDING_OB.enabled = false;
	}

	public void ResetPlayerbufAbility()
	{
		PlayerDieCostFactor = 0;
		Immute_Fire_Factor = false;
		Immute_Slide_Factor = false;
	}

	public void EnablePlayerBufAbility(buff bf)
	{
		// All three abilities are turned off first, so only the chosen one ends up enabled.
		DisableBufAbility();
		// clear !!!
		PlayerDieCostFactor = 0;
		Immute_Fire_Factor = false;
		Immute_Slide_Factor = false;
		switch(bf)
		{
		case buff.FIRST_2_REVIVES_ARE_FREE:
 
			if (FIRST_2_REVIVES_ARE_FREE.enabled==true) {
				FIRST_2_REVIVES_ARE_FREE.enabled = false;
				FIRST_2_REVIVES_ARE_FREE.enabled = true;
			} else {
				FIRST_2_REVIVES_ARE_FREE.enabled = true;
			}
			break;
		case buff.IMMUNE_TO_FIRE:
			if (IMMUNE_TO_FIRE.enabled==true) {
				IMMUNE_TO_FIRE.enabled = false;
				IMMUNE_TO_FIRE.enabled = true;
			} else {
					IMMUNE_TO_FIRE.enabled = true;
			}
			
			break;
		case buff.P10X:
			// Score buffs add to the multiplier and nothing here resets it, so two P2X calls raise
			// it by 4 in total.
			PlayerStats.scoreMultiplier+=10;
			
			break;
		case buff.P1X:
			PlayerStats.scoreMultiplier+=1;
			break;
		case buff.P2X:
			PlayerStats.scoreMultiplier+=2;
			break;
		case buff.P3X:
			PlayerStats.scoreMultiplier+=3;
			break;
		case buff.P5X:
			PlayerStats.scoreMultiplier+=5;
			break;
		case buff.RUN_UNDER_SLIDING_OB:
			
			if (RUN_UNDER_SLIDING_OB.enabled==true) {
				RUN_UNDER_SLIDING_OB.enabled = false;
				RUN_UNDER_SLIDING_OB.enabled = true;
			} else {
				RUN_UNDER_SLIDING_OB.enabled = true;
			}
			break;
		case buff.DEFAULT:
			break;
		}
		// Recorded for every case, including DEFAULT, which leaves all abilities off.
		CurrentBuf = bf;
	}
	
}
