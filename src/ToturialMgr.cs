/*
 * Runs the tutorial as a step machine driven from Update. Awake reads the saved FirstTimePlay
 * flag, which a debug setting can force, to decide whether the normal tutorial is on; otherwise it
 * reads the lava flag. EnterIntoToturial and EnterIntoLavaToturial choose the scene and first step
 * in PREPARE. Update then runs the step's block and road generation, moves to BEGIN, and waits for
 * a trigger to report FINISHED before adding one to the step. Waypoint queues registered per step
 * are copied into CurrentStepQueue and handed to the cell manager. Static fields let triggers
 * reach Instance and IsInToturial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToturialMgr : MonoBehaviour
{
	/// <summary>
	/// Read only when the normal tutorial is off. A value of 1, which is also the default, sets
	/// mLavaOccur, and DisableFirestTimeLava stores 1.
	/// </summary>
	private static int FirestTimeLava;//1开启了
	/// <summary>
	/// Awake reads this from SPPrefs with a default of 1, so with no saved value the tutorial is
	/// on. DisableFirestTimePlay writes 0.
	/// </summary>
	private static int FirstTimePlay = 1;//1开启了
	public static bool mFirstTimePlay = true;//是否开启新手教程
	public static ToturialStep mCurrStep = ToturialStep.JUMP;
	public static bool IsInToturial = true;
	private ToturialStepStatus StepStatus;
	public static ToturialMgr Instance;
	public static bool mLavaOccur = false;
	public CellManager mCellMgr;
	public ToturialSenceType mCurrentToturialSence;
	public ToturialNtf mMtf;
	/// <summary>
	/// One waypoint queue per step, filled by AssiginToturialRoadWaypt. The first queue given for a
	/// step is kept until ResetToturial empties the table.
	/// </summary>
	private Dictionary<ToturialStep, Queue<Transform>> ToturialRoadDict = new Dictionary<ToturialStep, Queue<Transform>>(20);
	public Queue<Transform> CurrentStepQueue = new Queue<Transform>(50);//当前教程所生成路点队列
	[HideInInspector]
	public bool NeedCreateNormalRoad = true;
	public Queue<Transform> tempStepQueue = new Queue<Transform>(50);//临时缓存队列
	/// <summary>
	/// Step whose road was built last. In the normal scene UpdateStepMachine compares it with
	/// mCurrStep + 1, so each next road is built only once.
	/// </summary>
	private ToturialStep RoadMachineStep;
	[HideInInspector]
	public int ReviveDis = -1;
	[HideInInspector]
	public int startReviveDis = -1;
	[HideInInspector]
	public int endReviveDis = -1;
	public PlayerManager PlayerMgr;
	public static bool DisAbleBox;
	public ToturialStep LastRoadQueueStep;
	void Awake()
	{
		Instance = this;
		FirstTimePlay = SPPrefs.GetInt("FirstTimePlay", 1);
		if (DebugCfg.DebugOn)
		{
			switch (DebugCfg.ToturialMode)
			{
				case TOTURIAL_DEBUG_STATUS.FORCEON:
					FirstTimePlay = 1;
					break;
				case TOTURIAL_DEBUG_STATUS.FORCEOFF:
					FirstTimePlay = 0;
					break;
				default:
					break;
			}
		}
		if (FirstTimePlay == 1)
		{
			mFirstTimePlay = true;
			mLavaOccur = false;
			IsInToturial = true;
		}
		else
		{
			mFirstTimePlay = false;
			IsInToturial = false;
			// During the normal tutorial mLavaOccur stays false and this value is not read.
			FirestTimeLava = SPPrefs.GetInt("FirestTimeLava", 1);
			if (FirestTimeLava == 1)
			{
				mLavaOccur = true;
			}
			else
			{
				mLavaOccur = false;
			}
		}
	}
	// Use this for initialization
	void Start()
	{
	}

	//临时设置1，20秒当中Box不出现
	IEnumerator DisAbleBox20S()
	{
		// Holds DisAbleBox true for about 20 seconds of summed frame time, then clears it.
		// GetToturialWayPoint starts it in DODGE.
		float mtime = 0;
		while (mtime < 20)
		{
			yield return 1;
			mtime += Time.deltaTime;
			DisAbleBox = true;
		}
		DisAbleBox = false;
	}
	// Update is called once per frame
	void Update()
	{
		if (!IsInToturial)
		{
			return;
		}
		// A step does its one-time work only in the PREPARE state. INIT finishes itself at once, so
		// it must not be forced back to BEGIN.
		if (StepStatus == ToturialStepStatus.PREPARE)
		{
			PrepareForEnterStep();		// set resources and others
			UpdateStepMachine();		// update machine
			if (mCurrStep != ToturialStep.INIT)
			{
				ChangeStepStatus(ToturialStepStatus.BEGIN);
			}
		}
		else if (StepStatus == ToturialStepStatus.FINISHED)
		{
			ClearStepSetting();
			if (IsInToturial)
			{
				// Adding one to the enum makes the declared order of ToturialStep the order of
				// steps. For example, INIT marks itself finished in Init, and the next frame moves
				// to the value declared after it.
				ToturialStep nextStep = mCurrStep + 1;
				mCurrStep = nextStep;
				EnterIntoStepN(nextStep);
				ChangeStepStatus(ToturialStepStatus.PREPARE);
			}
			else
			{
				ChangeStepStatus(ToturialStepStatus.STOP);
			}

		}
	}
	/// <summary>
	/// Runs the current step's block, then builds road. In the lava scene it builds the current
	/// step's road on every PREPARE. In the normal scene it builds the next step's road once.
	/// GenerateToturialRoad also reloads the waypoints.
	/// </summary>
	private void UpdateStepMachine()
	{
		switch (mCurrStep)
		{
			case ToturialStep.INIT:
				Init();
				break;
			case ToturialStep.JUMP:
				Jump_Block();
				break;
			case ToturialStep.JUMPAGAIN:
				Jump_Block();
				break;
			case ToturialStep.SLIDE:
				Slide_Block();
				break;
			case ToturialStep.SLIDEAGAIN:
				Slide_Block();
				break;
			case ToturialStep.LEFTTURN:
				TurnLeft_Block();
				break;
			case ToturialStep.RIGHTTURN:
				TurnRight_Block();
				break;
			case ToturialStep.DODGE:
				Dodage_Block();
				break;
			case ToturialStep.FINISHED:
				Finished_Block();
				break;
			case ToturialStep.SWIPL:
				SwipLeft_Block();
				break;
			case ToturialStep.SWIPR:
				SwipRight_Block();
				break;
			case ToturialStep.COMPLET:
				Complete_Block();
				break;
		}
		if (mCurrentToturialSence == ToturialSenceType.LavaSence)
		{
			GenerateToturialRoad(mCurrStep);
		}
		else
		{
			if ((int)RoadMachineStep != ((int)mCurrStep + 1))
			{
				// The last steps of either tutorial build no further road.
				if ((mCurrStep == ToturialStep.FINISHED) || (mCurrStep == ToturialStep.COMPLET))
				{
					return;
				}
				GenerateToturialRoad(mCurrStep + 1);
			}
		}
	}
	private void Init()
	{
		// NeedCreateNormalRoad is set again so that DODGE's waypoint load can start normal cell
		// generation once.
		ChangeStepStatus(ToturialStepStatus.FINISHED);
		NeedCreateNormalRoad = true;
	}

	private void Jump_Block()
	{
	}

	private void Slide_Block()
	{
	}

	private void Dodage_Block()
	{
	}

	private void TurnLeft_Block()
	{
	}

	private void TurnRight_Block()
	{
	}
	private void GoodLuck_Block()
	{
	}

	private void DoubleTap_Block()
	{
		Game.getInstance().addRageBarSliderValue(10000);
	}

	private void Finished_Block()
	{
		// Ends the normal tutorial. IsInToturial false makes Update return early from the next
		// frame, and DisableFirestTimePlay saves the flag so Awake leaves the tutorial off next
		// time. waitforscends checks IsInToturial later, so its second hint shows only if a
		// tutorial has been entered again by then.
		DoubleTap_Block();
		StartCoroutine("waitforscends");
		mFirstTimePlay = false;
		IsInToturial = false;
		DisableFirestTimePlay();
		NeedCreateNormalRoad = true;
		UICommon.instance.g_arrayPages[1].transform.FindChild("Panel/AnchorBottom/ButtonPause").gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the double-tap hint after one second and keeps it up for 4 seconds of Game state,
	/// ending early if the state changes. It then asks the notifier to hide.
	/// </summary>
	IEnumerator waitforscends()
	{
		yield return new WaitForSeconds(1f);
		mMtf.ActiveNotify("DOUBLE-TAP TO USE POWER-UP");
		float time_g = 0;
		while (time_g < 4f && GameStates.state == GameStatesEnum.Game)
		{
			time_g += Time.deltaTime;
			yield return 1;
		}
		time_g = 0;
		mMtf.hideNtf = true;
		// This wait counts time only in the Game state, so a pause stretches it instead of ending
		// it.
		while (time_g < 2f)
		{
			if (GameStates.state == GameStatesEnum.Game)
		    {
		        time_g += Time.deltaTime;
		    }
			yield return 1;
		}
		if (IsInToturial)
		{
			mMtf.ActiveNotify("GOOD LUCK!");
			time_g = 0;
			while (time_g < 2f && GameStates.state == GameStatesEnum.Game)
			{
				time_g += Time.deltaTime;
				yield return 1;
			}
			mMtf.hideNtf = true;
		}

	}

	private void SwipLeft_Block()
	{
		// Hides the pause button when the lava tutorial starts. Finished_Block and Complete_Block
		// show it again.
		UICommon.instance.g_arrayPages[1].transform.FindChild("Panel/AnchorBottom/ButtonPause").gameObject.SetActive(false);
	}

	private void SwipRight_Block()
	{
	}

	private void Complete_Block()
	{
		// Ends the lava tutorial. DisableFirestTimeLava saves the lava flag and sets the scene
		// back to normal. The swap tween is then set to call DisableNotify when it finishes.
		IsInToturial = false;
		DisableFirestTimeLava();
		PlayerMgr.Tctr.SwapNotifyTw.callWhenFinished = "DisableNotify";
		PlayerMgr.Tctr.DisableNotify();
		UICommon.instance.g_arrayPages[1].transform.FindChild("Panel/AnchorBottom/ButtonPause").gameObject.SetActive(true);
	}
	/// <summary>
	/// Maps each step to its road type for the cell manager; FINISHED and COMPLET build no road.
	/// The waypoints reloaded afterwards are those of mCurrStep, not of step, which in the normal
	/// scene is the next one.
	/// </summary>
	private void GenerateToturialRoad(ToturialStep step)
	{
		switch (step)
		{
			case ToturialStep.JUMP:
				mCellMgr.GenerateToturialRoads(ToturialType.JUMP, mCurrentToturialSence, step);
				break;
			case ToturialStep.JUMPAGAIN:
				mCellMgr.GenerateToturialRoads(ToturialType.JUMP2, mCurrentToturialSence, step);
				break;
			case ToturialStep.DODGE:
				mCellMgr.GenerateToturialRoads(ToturialType.DODGE, mCurrentToturialSence, step);
				break;
			case ToturialStep.SLIDEAGAIN:
				mCellMgr.GenerateToturialRoads(ToturialType.SLIDE2, mCurrentToturialSence, step);
				break;
			case ToturialStep.LEFTTURN:
				mCellMgr.GenerateToturialRoads(ToturialType.TURNLEFT, mCurrentToturialSence, step);
				break;
			case ToturialStep.RIGHTTURN:
				mCellMgr.GenerateToturialRoads(ToturialType.TURNRIGHT, mCurrentToturialSence, step);
				break;
			case ToturialStep.SLIDE:
				mCellMgr.GenerateToturialRoads(ToturialType.SLIDE, mCurrentToturialSence, step);
				break;
			case ToturialStep.FINISHED:
				break;
			case ToturialStep.SWIPL:
				mCellMgr.GenerateToturialRoads(ToturialType.SWIPL, mCurrentToturialSence, step);
				break;
			case ToturialStep.SWIPR:
				mCellMgr.GenerateToturialRoads(ToturialType.SWIPR, mCurrentToturialSence, step);
				break;
			case ToturialStep.COMPLET:
				break;
		}
		RoadMachineStep = step;
		GetToturialWayPoint();
	}

	/// <summary>
	/// 生成过渡区
	/// </summary>
	/// <param name="step"></param>
	private void GenerateToturialTransRoad(ToturialStep step)
	{
		mCellMgr.GenerateTourialtransitionRoads(mCurrentToturialSence);
	}

	//进入步骤N
	private void EnterIntoStepN(ToturialStep step)
	{
		mCurrStep = step;
	}

	//进入下一步骤之前设置
	private void PrepareForEnterStep()
	{

	}
	//清除此时步骤之前设置
	private void ClearStepSetting()
	{

	}


	/// <summary>
	/// Only the first queue given for a step is stored. Later calls for the same step are ignored.
	/// </summary>
	public void AssiginToturialRoadWaypt(Queue<Transform> mqueue, ToturialStep type)
	{
		if (!ToturialRoadDict.ContainsKey(type))
		{
			ToturialRoadDict.Add(type, mqueue);
		}
	}
	/// <summary>
	/// Fills CurrentStepQueue from mCurrStep's registered queue and hands it to the cell manager
	/// along with needclear. An empty queue is filled; a non-empty one is cleared and refilled. For
	/// example, a retry in JUMP with half of the queue used restores JUMP's full list.
	/// LastRoadQueueStep stays unchanged only when the queue was empty and no entry exists.
	/// </summary>
	public void GetToturialWayPoint(bool needclear = false)
	{
		if (CurrentStepQueue.Count <= 0)
		{
			if (ToturialRoadDict.ContainsKey(mCurrStep))
			{
				foreach (Transform child in ToturialRoadDict[mCurrStep])
				{
					CurrentStepQueue.Enqueue(child);
				}
				LastRoadQueueStep = mCurrStep;
			}
		}
		else if (LastRoadQueueStep == mCurrStep)
		{
			CurrentStepQueue.Clear();
			if (ToturialRoadDict.ContainsKey(mCurrStep))
			{
				foreach (Transform child in ToturialRoadDict[mCurrStep])
				{
					CurrentStepQueue.Enqueue(child);
				}
				LastRoadQueueStep = mCurrStep;
			}
		}
		else
		{
			CurrentStepQueue.Clear();
			if (ToturialRoadDict.ContainsKey(mCurrStep))
			{
				foreach (Transform child in ToturialRoadDict[mCurrStep])
				{
					CurrentStepQueue.Enqueue(child);
				}
			}
			LastRoadQueueStep = mCurrStep;
		}

		mCellMgr.AssignWaypointToCellMgr(CurrentStepQueue, needclear);
		// DODGE starts normal generation and the 20-second box flag once each time
		// NeedCreateNormalRoad is set again by Init or Finished_Block. SWIPR requests generation
		// on every call.
		if (mCurrStep == ToturialStep.DODGE)
		{
			if (NeedCreateNormalRoad)
			{
				StartCoroutine("DisAbleBox20S");
				mCellMgr.mGenerateCell = true;
				NeedCreateNormalRoad = false;
			}
		}
		else if (mCurrStep == ToturialStep.SWIPR)
		{
			mCellMgr.mGenerateCell = true;
		}
	}
	public void CopyQueue()
	{
	}
	//重试并不诗词
	public void ToturialRetryWhitoutStop()
	{
		// Keeps the same step and puts it back in PREPARE, so Update does the step's one-time work
		// again; in the lava scene that builds the step's road again at the head.
		EnterIntoStepN(mCurrStep);
		ChangeStepStatus(ToturialStepStatus.PREPARE);
	}

	public void ResetToturial()
	{
		CurrentStepQueue.Clear();
		ToturialRoadDict.Clear();
	}
	/// <summary>
	/// Subtracts a fixed amount per step from distance and score, then clamps both at 0. For
	/// example, in JUMP a distance of 30 becomes -16 and is set to 0. DODGE also zeroes the coins
	/// and resets the range bar. The panel is refreshed afterwards.
	/// </summary>
	public void RestToturialDisAndCoins()
	{
		switch (mCurrStep)
		{
			case ToturialStep.JUMP:
				PlayerStats.currentDistance -= 46;
				PlayerStats.currentScore -= 46;
				break;
			case ToturialStep.JUMPAGAIN:
				PlayerStats.currentDistance -= 54;
				PlayerStats.currentScore -= 54;
				break;
			case ToturialStep.LEFTTURN:
				PlayerStats.currentDistance -= 66;
				PlayerStats.currentScore -= 66;
				break;
			case ToturialStep.RIGHTTURN:
				PlayerStats.currentDistance -= 68;
				PlayerStats.currentScore -= 68;
				break;
			case ToturialStep.SLIDE:
				PlayerStats.currentDistance -= 77;
				PlayerStats.currentScore -= 77;
				break;
			case ToturialStep.SLIDEAGAIN:
				PlayerStats.currentDistance -= 47;
				PlayerStats.currentScore -= 47;
				break;
			case ToturialStep.DODGE:
				PlayerStats.currentDistance -= 77;
				PlayerStats.currentScore -= 77;
				PlayerStats.currentCoins = 0;
			    MyUIMgr.Instance.ResetRangeBar();
				break;
			default:
				break;
		}
		if (PlayerStats.currentDistance <= 0)
		{
			PlayerStats.currentDistance = 0;
		}
		if (PlayerStats.currentScore <= 0)
		{
			PlayerStats.currentScore = 0;
		}
		PanelMainGame.instance.coin(PlayerStats.currentCoins);
		PanelMainGame.instance.score(PlayerStats.currentScore);
	}
	/// <summary>
	/// Hides the pause button, the hint and all arrows, then reloads the current step's waypoints
	/// with needclear set.
	/// </summary>
	public void ToturialReTry()
	{
		PanelMainGame.instance.transform.FindChild("Panel/AnchorBottom/ButtonPause").gameObject.SetActive(false);
		mMtf.hideNtf = true;
		mMtf.DisAllArrow();
		//此处生产路点队列
		GetToturialWayPoint(true);
		// SWIPR has already started the road past its tile, and the lava respawn (the runner's own
		// waypoint) lies on that road, past the step trigger. The step builds its tile again ahead.
		if (mCurrStep == ToturialStep.SWIPR)
		{
			ToturialRetryWhitoutStop();
		}
	}
	//进入新手熔岩教程
	public void EnterIntoLavaToturial()
	{
		// Starts the lava tutorial at SWIPL in PREPARE. Unlike EnterIntoToturial, it sets
		// IsInToturial itself, which Awake turns off once the normal tutorial has been done.
		StepStatus = ToturialStepStatus.PREPARE;
		mCurrentToturialSence = ToturialSenceType.LavaSence;
		EnterIntoStepN(ToturialStep.SWIPL);
		IsInToturial = true;
		LastRoadQueueStep = ToturialStep.SWIPL;
	}
	//进入新手正常教程
	public void EnterIntoToturial()
	{
		// Does not touch IsInToturial, so Update runs the steps only if Awake left it true.
		StepStatus = ToturialStepStatus.PREPARE;
		mCurrentToturialSence = ToturialSenceType.NomoralSence;
		EnterIntoStepN(ToturialStep.INIT);
	}
	//改变步骤状态
	public void ChangeStepStatus(ToturialStepStatus mStatus)
	{
		StepStatus = mStatus;
	}
	public void SaveFirstTimePlay()
	{
		// Writes both flags without calling SPPrefs.Save, unlike the two Disable methods below.
		SPPrefs.SetInt("FirstTimePlay", FirstTimePlay);
		SPPrefs.SetInt("FirestTimeLava", FirestTimeLava);
	}
	#region 新手教程状态
	public void DisableFirestTimePlay()
	{
		mFirstTimePlay = false;
		IsInToturial = false;
		FirstTimePlay = 0;//取消第一次玩游戏教程//和熔岩一起做判断
		SPPrefs.SetInt("FirstTimePlay", FirstTimePlay);
		SPPrefs.Save();
	}
	public void DisableFirestTimeLava()
	{
		// Stores 1, the value Awake reads as the lava tutorial having been seen, and sets the
		// scene back to normal.
		mLavaOccur = true;
		FirestTimeLava = 1;
		mCurrentToturialSence = ToturialSenceType.NomoralSence;
		SPPrefs.SetInt("FirestTimeLava", FirestTimeLava);
		SPPrefs.Save();
	}
	#endregion
}
