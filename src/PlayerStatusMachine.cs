/*
 * Holds the player's status and equip mode in static fields shared by all callers. The change
 * methods write only when the value differs and then raise a flag. ResetStatusAndEquip sets RUN
 * and NOMORAL_MODE without raising either flag.
 */
using UnityEngine;

public class PlayerStatusMachine : MonoBehaviour 
{
	[HideInInspector]
	public static PlayerStatuEnums CurrentStatus=PlayerStatuEnums.RUN;
	[HideInInspector]
	public static PlayerEquipMode CurrentEquip;
	static bool StatusChanged;
	static bool EquipChanegd;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ChangePlayerStatus(PlayerStatuEnums sta)
	{
		if(CurrentStatus!=sta)
		{
			CurrentStatus=sta;
			StatusChanged=true;
			
		}
	}
	
	
	public static void ChangePlayerEquip(PlayerEquipMode sta)
	{
		if(CurrentEquip!=sta)
		{
			CurrentEquip=sta;
			EquipChanegd=true;
		}
	}
	
	public static void ResetStatusAndEquip()
	{
		
		CurrentEquip=PlayerEquipMode.NOMORAL_MODE;
		CurrentStatus=PlayerStatuEnums.RUN;
	}
}
