/*
 * Once Start has found PlayerManager on the object tagged GameMgr, any collider on layer 14
 * entering this trigger copies this object's turn limit and forbid flag into PlayerManager.
 */
using UnityEngine;

public class PlayerturnLimitedMgr : MonoBehaviour 
{
	private const int MagnetLayer=14;
	PlayerManager PlayerMgr;
	
	public TURNLIMMIT limmitType=TURNLIMMIT.NONE;
	
	public bool ForbidChooseLimit=false;
	
	
	// Use this for initialization
	void Start () 
	{
		PlayerMgr=GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer==MagnetLayer)
		{
			PlayerMgr.CurrentTurnLimmit=limmitType;
			PlayerMgr.ForbidLimiteChoose=ForbidChooseLimit;
		}
	}
}
