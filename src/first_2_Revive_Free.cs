/*
 * Revive buff. On enable it sets the die-cost factor to 2 and zeroes the required health kits,
 * saving the old kit count. It then polls each frame until other code brings the factor to 0 or
 * below. Then it restores the kit count and disables itself.
 */
using UnityEngine;
using System.Collections;

public class first_2_Revive_Free : MonoBehaviour {

	private int tempHealthKitRuquire;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	
	void Update () {
	
		
	}
	
	void OnEnable() {
		// Stops any earlier wait, so a re-enable does not leave two polls running.
		StopAllCoroutines();
		PlayerAbilityMgr.PlayerDieCostFactor = 2;
		tempHealthKitRuquire = PlayerStats.healthkitrquirednm;
		
		PlayerStats.healthkitrquirednm = 0;
		
		StartCoroutine("WaitForDisAbleAbility");
	}
	
	IEnumerator WaitForDisAbleAbility()
	{
	 	while(PlayerAbilityMgr.PlayerDieCostFactor >0)
		{
			yield return 1;
		}
		Disable();
		enabled = false;
	}
	
	 
	
	void Disable() {
	
		PlayerAbilityMgr.PlayerDieCostFactor = 0;
		
		PlayerStats.healthkitrquirednm = tempHealthKitRuquire;
	}
	
	
}
