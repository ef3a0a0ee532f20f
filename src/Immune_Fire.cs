/*
 * Sets the static fire-immunity flag on enable and clears it on disable.
 */
using UnityEngine;

public class Immune_Fire : MonoBehaviour {
	
	 
	
 	void Start () {
		 
	}
 
	void Update () {
		
	}
	
	void OnEnable()
	{
		PlayerAbilityMgr.Immute_Fire_Factor = true;
	}
	
	void OnDisable()
	{
		PlayerAbilityMgr.Immute_Fire_Factor = false;
	}
}
