/*
 * Sets the static slide-immunity flag on enable and clears it on disable.
 */
using UnityEngine;

public class Immune_Slide_Ob : MonoBehaviour {
	
	
 	void Start () {
		
	}
	
	
	void Update () {
		
	}
	
	void OnEnable()
	{
		PlayerAbilityMgr.Immute_Slide_Factor = true;
	}
	
	void OnDisable()
	{
		PlayerAbilityMgr.Immute_Slide_Factor = false;
	}
}
