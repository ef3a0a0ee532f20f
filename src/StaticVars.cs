/*
 * StaticVars keeps per-session statistics in static fields behind a single Instance. Each frame it
 * times ability display and wolf spacing, records the longest distance in one life when Dying is
 * set, rotates a shared coin transform, and adds up gameplay time outside the tutorial.
 * GetStaticVars reads the stats and RestStaticVars clears them at start.
 */
using UnityEngine;

public class StaticVars : MonoBehaviour
{
	public static StaticVars Instance;
	public Transform CoinRotateObj;
	[HideInInspector]public bool StopCalc;
	static public int HighestDisOneLife = 0;
	static public int UseHealKitTimesOneRun = 0;
	static public float TotalGamePlayTimelength = 0f;
	static public bool Dying = false;
	//静态记时器, 如果在短时间内已经出现过了, 则就不再显示
	static public float WolfLastShowTime = 0f;
	static public Quaternion CoinsRoation = Quaternion.identity;
	private int DisStart;
	private int DisEnd;
	static public float AbilityShowTimeCnt = 0f;//统计抢救使用花费时间(3s算1次:(3-AbilityShowTimeCnt)*25)
	static public bool startCalcAbilitytime = false;
	static public bool StopWolfTimeCalc = false;
	void Awake()
	{
		// The last StaticVars to wake becomes Instance.
		Instance = this;
	}
	// Use this for initialization
	void Start () {
	
		StartStatics();	

	}
	
	// Update is called once per frame
	void Update () {
		
		if (startCalcAbilitytime && GameStates.state == GameStatesEnum.Game) {
			AbilityShowTimeCnt += Time.deltaTime;
		}
		if(Dying)
		{
			DisEnd = PlayerStats.currentDistance;
			// Distance of the life just ended. Example: a start at 0 and a death at 300 record
			// 300; a next death at 450 gives 150, so 300 is kept.
			HighestDisOneLife = Mathf.Max(DisEnd - DisStart,HighestDisOneLife);
			DisStart = PlayerStats.currentDistance;
			Dying = false;
		}
		if(GameStates.state == GameStatesEnum.Game){
			
			#region 旋转金币和静态持续时间的记时器计算

			if (!StopWolfTimeCalc) {
				WolfLastShowTime += Time.deltaTime;
			}
			
			// Spins the coin about world up, converted into local space, at 100 degrees per
			// second; coins copy CoinsRoation.
			Vector3 localUp = CoinRotateObj.InverseTransformDirection(Vector3.up);
			CoinRotateObj.Rotate(localUp*Time.deltaTime*100);
			CoinsRoation = CoinRotateObj.rotation;
			#endregion

			// StopCalc stops only the total play time; the coin spin and wolf timer above keep
			// running.
			if(StopCalc) return;
			
			if(!ToturialMgr.IsInToturial)
				TotalGamePlayTimelength += Time.deltaTime;   
		
		}	
	}

	public void PauseCalc()
	{
		StopCalc = true;
	}

	public void ContinueCalc()
	{
		StopCalc = false;
	}

	public void StartStatics()
	{
		StopCalc = false;
		RestStaticVars();
		WolfLastShowTime = 0f;
        MyChartBoostMgr.initChartBoost();
	}

	public int GetStaticVars(StaticVarType type)
	{
		int value=0;
		switch(type)
		{
		case StaticVarType.HIGHEST_DIS_ONELIFE:
			// Counts the life in progress without moving DisStart. Unlisted types return 0.
			DisEnd = PlayerStats.currentDistance;
			HighestDisOneLife = Mathf.Max(DisEnd - DisStart,HighestDisOneLife);
			value = HighestDisOneLife;
			break;
		case StaticVarType.USE_HEALKIT_TIMES_ONERUN:
			value = UseHealKitTimesOneRun;
			break;
		case StaticVarType.TOTAL_GAMEPLAY_TIMELENGTH:
			value = (int)TotalGamePlayTimelength;
			break;
		}
		return value;

	}

	public void RestStaticVars()
	{
		// DisStart is not reset here.
		HighestDisOneLife = 0;
		UseHealKitTimesOneRun = 0;
		TotalGamePlayTimelength = 0f;
		PlayerStats.LastLevelNtf = -1;
	}
}
