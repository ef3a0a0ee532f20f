/*
 * Runs the player side of the runner. Awake clones every character prefab into a static registry,
 * and EnablePlayer makes one clone active under this object, so it must run before StartMove, the
 * lane hops, revive or reset, since all of them read CurrentPlayerinfo. ApplyDamageToPlayer sends
 * each kind of death to its own behaviour. LavaLeft and LavaRight pick a target lane and set a hop
 * flag, and LateUpdate moves the character until the hop is done, then restores the saved
 * jumpheight and tempGravity. Elsewhere Update steers by device tilt, revive respawns at a
 * waypoint and charges health kits, and reset restores a fresh run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
	/// <summary>
	/// The three lanes of the lava and forest-coin scenes. LavaLeft and LavaRight step through them
	/// one lane at a time.
	/// </summary>
	private enum PlayerPos
	{
		LEFT,
		MID,
		RIGHT
	}

	public static PlayerManager Instance;

	[HideInInspector]
	public const int MaxPlayerNum = 5;

	private const int GodLayer = 17;

	private const int DeathLayer = 18;

	private const int InvisibleLayer = 16;

	[HideInInspector]
	public static bool reviveInWolfroad = false;

	[HideInInspector]
	public static int PlayerDiffcultLevel = 0;

	/// <summary>
	/// The waypoint chosen by the last revive. revive places the player above it and then lines up
	/// the cell manager's waypoints with it.
	/// </summary>
	public static Transform CurrentRebonPoint = null;

	[HideInInspector]
	public static float unit = 0f;

	public Transform king;

	public Transform UiKing;

	[HideInInspector]
	public bool ForbidLimiteChoose;

	public MonoBehaviour OnFire;

	public MonoBehaviour FallDown;

	public MonoBehaviour FallInToWater;

	public MonoBehaviour Crashed;

	public MonoBehaviour Spickyed;

	public MonoBehaviour KilledByZombie;

	public MonoBehaviour RollRun;

	public MonoBehaviour Rolldie;

	public MonoBehaviour GodBehavius;

	public MonoBehaviour Cuthalf;

	public MonoBehaviour FallInLava;

	public MonoBehaviour CrashedInWolf;

	public MonoBehaviour PlayerStartBehavious;

	[HideInInspector]
	public Animation PlayerAnim;

	public string runAnim;

	public string jumpAnim;

	public string dieAnim;

	public string slideAnim;

	public string lookAnim;

	public Transform[] Players;

	public Characters CurrentPlayer;

	public Transform PlayerOriPoint;

	public Camera mCamera;

	public Transform DeathTrig;

	public StepType LavaStep = StepType.STEPNONE;

	/// <summary>
	/// Overwritten with the runner's current speed at the start of every hop frame, so the hop
	/// moves at run speed.
	/// </summary>
	private float LavaJumpSpeed = 3f;

	[HideInInspector]
	public bool PreparePlayerFished;

	public PlayerRunner Playerctrl;

	public Transform mGling;

	public DAMAGETYPE currentDamage = DAMAGETYPE.NONE;

	[HideInInspector]
	public bool DamageLock;

	[HideInInspector]
	public bool P_GodAmdArmor;

	/// <summary>
	/// Keyed by character id and filled together with Character in Awake, with the PlayerInfo
	/// component from each prefab.
	/// </summary>
	private static Dictionary<Characters, PlayerInfo> StoredCharacter = new Dictionary<Characters, PlayerInfo>();

	/// <summary>
	/// Scratch value that Awake fills in for each prefab before storing it in Character.
	/// </summary>
	private static CharacterInf tempinfo;

	[HideInInspector]
	public CharacterInf CurrentPlayerinfo;

	private PlayerInfo info;

	public CellManager mcellmgr;

	[HideInInspector]
	public Vector2 PlayerScreenPostion = Vector2.zero;

	/// <summary>
	/// The lane the player is in or hopping toward. It changes as soon as a hop starts, not when
	/// the hop ends.
	/// </summary>
	private PlayerPos PlayerLavaPos = PlayerPos.MID;

	/// <summary>
	/// Hop flags. LavaLeft refuses while lerpRight is set and LavaRight refuses while lerpLeft is
	/// set, so these two methods never start opposite hops at once.
	/// </summary>
	private bool lerpRight;

	private bool lerpLeft;

	/// <summary>
	/// Distance covered so far in the current hop. LateUpdate compares it with hopUnits * unit.
	/// </summary>
	private float passeddis;

	/// <summary>
	/// The jump height to restore after a short hop. EnablePlayer copies it from the character's
	/// controller, and revive and reset set it to 0.5.
	/// </summary>
	private float jumpheight;

	public Material PlayerMain;

	public Material Playershort;

	public Material PlayerWarnning;

	public Transform NormalCoinCollect;

	public Transform Magnet;

	[HideInInspector]
	public CoinCollectMode CurrentCoinsCollectMode;

	private StartRoadInFo StartInfo;

	public WolfPlayerMgr WolfMgr;

	private string runAnimName = "run";

	private string lookRunAnimName = "loorun";

	public Transform unittransform;

	public TouchScreen ts;

	[HideInInspector]
	public float tempGravity = 5f;

	[HideInInspector]
	public bool ShowedPlayer = true;

	public Transform CoinsStartP;

	private static List<PlayerChangedNtf> PlayerChangeCbList = new List<PlayerChangedNtf>();

	private static Dictionary<Characters, CharacterInf> Character = new Dictionary<Characters, CharacterInf>();

	private event PlayerChangedNtf characterChangeNtf;

	/// <summary>
	/// Count of collected chests per type. A type that was never collected has no entry rather than
	/// a zero.
	/// </summary>
	private Dictionary<ChestType, int> ChestCollectedDict = new Dictionary<ChestType, int>();

	[HideInInspector]
	public bool CanControlPlayer = true;

	public Camera mUICam;

	public SkyBoxMgr m_skyMgr;

	public Transform m_Dragon;

	public TiltNotifyCtr Tctr;

	[HideInInspector]
	public bool WolfSenceEnable;

	[HideInInspector]
	public TURNLIMMIT CurrentTurnLimmit = TURNLIMMIT.NONE;

	/// <summary>
	/// Adds one to the count for the type, creating the entry at 1 on the first pickup.
	/// </summary>
	public void CollectChest(ChestType type)
	{
		if (ChestCollectedDict.ContainsKey(type))
		{
			ChestCollectedDict[type]++;
		}
		else
		{
			ChestCollectedDict.Add(type, 1);
		}
	}

	/// <summary>
	/// Gives 0 for a type that has no entry yet.
	/// </summary>
	public int GetCollectChestBoxNum(ChestType type)
	{
		if (ChestCollectedDict.ContainsKey(type))
		{
			return ChestCollectedDict[type];
		}
		return 0;
	}

	/// <summary>
	/// Hands out the live dictionary, so anything a caller changes also changes the counts kept
	/// here.
	/// </summary>
	public Dictionary<ChestType, int> GetChestDict()
	{
		return ChestCollectedDict;
	}

	public void ResetChestCollect()
	{
		ChestCollectedDict.Clear();
	}

	/// <summary>
	/// Passing true shows only the coin collector and leaves the magnet as it is. Passing false
	/// hides both.
	/// </summary>
	public void HideShowGodAffectthings(bool active)
	{
		if (active)
		{
			NormalCoinCollect.gameObject.SetActive(true);
		}
		else
		{
			NormalCoinCollect.gameObject.SetActive(false);
			Magnet.gameObject.SetActive(false);
		}
	}

	private void Awake()
	{
		Instance = this;
		// A cap of 500 means the frame rate is in practice limited only by the platform or vsync.
		Application.targetFrameRate = 500;
		// Reads the last chosen character, defaulting to index 1 (DefaultPlayer1) when none is
		// stored.
		CurrentPlayer = (Characters)SPPrefs.GetInt("currentCharacter", 1);
		PlayerOriPoint = LoadMgrTest.Instance.PlayerstartP;
		// Character and StoredCharacter are static: a scene reload runs Awake again, and the
		// entries for the last scene's clones, destroyed with it, go first.
		Character.Clear();
		StoredCharacter.Clear();
		// The death trigger's height is read once, before any character is enabled. EnablePlayer
		// and revive can then take half of this original value without compounding an already
		// halved scale.
		if (Players.Length > 0)
		{
			float deathTriggerHeight = DeathTrig.localScale.y;
			for (int i = 0; i < Players.Length; i++)
			{
				// The loop checks the count before adding, so it logs and stops only once more
				// than MaxPlayerNum entries are already stored.
				if (Character.Count > MaxPlayerNum)
				{
					UnityEngine.Debug.LogError("too many Players");
					break;
				}
				info = Players[i].gameObject.GetComponent<PlayerInfo>();
				GameObject clone = UnityEngine.Object.Instantiate(Players[i].gameObject) as GameObject;
				tempinfo.ID = (Characters)info.Id;
				tempinfo.Name = clone.transform.name;
				tempinfo.transform = clone.transform;
				// Every entry points at the one Playerctrl runner. Each pass overwrites its anim
				// and helpers, and EnablePlayer later sets them again for the chosen character.
				tempinfo.Pr = Playerctrl;
				tempinfo.Pr.anim = clone.GetComponent<Animation>();
				tempinfo.anim = clone.GetComponent<Animation>();
				tempinfo.Pr.runAnim = runAnimName;
				tempinfo.Pr.lookAnim = lookRunAnimName;
				tempinfo.PU = base.gameObject.GetComponent<PowerUpMgr>();
				tempinfo.Pr.pickupmgr = tempinfo.PU;
				tempinfo.Pr.cellManager = mcellmgr;
				tempinfo.Thpctr = clone.GetComponent<ThirdPersonController>();
				tempinfo.ThpCam = clone.GetComponent<ThirdPersonCamera>();
				tempinfo.HSPlayer = clone.GetComponent<HideAndSHowPlayer>();
				tempinfo.Pr.DeathTrigger = DeathTrig;
				tempinfo.Pr.tempDeathTriggerHeight = deathTriggerHeight;
				// Clones start hidden. EnablePlayer shows only the chosen one.
				clone.SetActive(false);
				// An id listed twice keeps its first clone.
				if (!Character.ContainsKey((Characters)info.Id))
				{
					Character.Add(tempinfo.ID, tempinfo);
					StoredCharacter.Add((Characters)info.Id, info);
				}
			}
		}
		// The unit marker is measured for lane width and then hidden. It must have a Renderer.
		unit = unittransform.GetComponent<Renderer>().bounds.size.x;
		unittransform.gameObject.SetActive(false);
	}

	private void Start()
	{
		// Places the camera at the start cell's camera point, aimed at the player start point.
		// reset repeats this for each new run.
		StartInfo = mcellmgr.StartCell.GetComponent<StartRoadInFo>();
		mCamera.transform.position = StartInfo.CamStartP.position;
		mCamera.transform.LookAt(StartInfo.PlayerStartP);
	}

	private void OnApplicationQuit()
	{
		// Saves the selected character on quit. EnablePlayer also saves it on every switch.
		SPPrefs.SetInt("currentCharacter", (int)CurrentPlayer);
	}

	private void SendPlayerChangedNtf()
	{
		// The event is null while nothing has subscribed, which is why it is checked before the
		// call.
		if (this.characterChangeNtf != null)
		{
			this.characterChangeNtf();
		}
	}

	public void SetGlingPostionForSlide()
	{
		mGling.localPosition = Vector3.zero;
	}

	public void ResetGlingPostion()
	{
		mGling.localPosition = Vector3.zero + Vector3.up * 0.2f;
	}

	/// <summary>
	/// Does nothing while the player is dead, before control starts, or outside the Game state.
	/// Unless ForceDamage is set, it also does nothing while currentDamage is not NONE or in dragon
	/// or god mode. An enabled behaviour is switched off and on again so that a repeated hit
	/// restarts it through OnDisable and OnEnable. Damage types without a case here do nothing.
	/// </summary>
	public void ApplyDamageToPlayer(DAMAGETYPE type, bool ForceDamage = false)
	{
		if (PlayerStatusMachine.CurrentStatus == PlayerStatuEnums.DIE || !TouchScreen.startCtr)
		{
			return;
		}
		if (GameStates.state != GameStatesEnum.Game)
		{
			return;
		}
		if (!ForceDamage)
		{
			if (currentDamage != DAMAGETYPE.NONE)
			{
				return;
			}
			if (PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE || PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE)
			{
				return;
			}
		}
		switch (type)
		{
		case DAMAGETYPE.CRASHEDINWOLF:
			TouchScreen.Shake();
			CanControlPlayer = false;
			if (!CrashedInWolf.enabled)
			{
				CrashedInWolf.enabled = true;
			}
			else
			{
				CrashedInWolf.enabled = false;
				CrashedInWolf.enabled = true;
			}
			UnityEngine.Debug.LogError("Die in Wolf");
			SoundEffects.playSound("sfx_crash_death", false, false, false);
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			QuestDataMgr.TotalCrashedTimes++;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.CRASHED:
			TouchScreen.Shake();
			CanControlPlayer = false;
			if (!Crashed.enabled)
			{
				Crashed.enabled = true;
			}
			else
			{
				Crashed.enabled = false;
				Crashed.enabled = true;
			}
			SoundEffects.playSound("sfx_crash_death", false, false, false);
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			QuestDataMgr.TotalCrashedTimes++;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.FALLDOWN:
			if (FallDown.enabled)
			{
				FallDown.enabled = false;
				FallDown.enabled = true;
			}
			else
			{
				FallDown.enabled = true;
			}
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			CanControlPlayer = false;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.ONFIRE:
			if (OnFire.enabled)
			{
				OnFire.enabled = false;
				OnFire.enabled = true;
			}
			else
			{
				OnFire.enabled = true;
			}
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			CanControlPlayer = false;
			QuestDataMgr.TotalGetBurnTimes++;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.SPIKY:
			if (Spickyed.enabled)
			{
				Spickyed.enabled = false;
				Spickyed.enabled = true;
			}
			else
			{
				Spickyed.enabled = true;
			}
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			CanControlPlayer = false;
			StaticVars.Dying = true;
			break;
		// Only enables the behaviour and takes control. The Dying flags and death counters are not
		// touched.
		case DAMAGETYPE.KILLEDBYZOMBIE:
			KilledByZombie.enabled = true;
			CanControlPlayer = false;
			break;
		case DAMAGETYPE.FALLINTOWATER:
			if (FallInToWater.enabled)
			{
				FallInToWater.enabled = false;
				FallInToWater.enabled = true;
			}
			else
			{
				FallInToWater.enabled = true;
			}
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			CanControlPlayer = false;
			QuestDataMgr.TotalFallintoWater++;
			StaticVars.Dying = true;
			break;
		// The first trip only enables RollRun. A second trip while RollRun is still enabled turns
		// into Rolldie and counts as a death.
		case DAMAGETYPE.ROLLRUN:
			TouchScreen.Shake();
			if (RollRun.enabled)
			{
				Rolldie.enabled = true;
				CanControlPlayer = false;
				QuestDataMgr.DieOneRun++;
				QuestDataMgr.Dying = true;
				QuestDataMgr.TotalRunintoTrippingTimes++;
				StaticVars.Dying = true;
			}
			else
			{
				RollRun.enabled = true;
			}
			break;
		case DAMAGETYPE.ROLLDIE:
			Rolldie.enabled = true;
			CanControlPlayer = false;
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.CUTHALF:
			// Leaves player control on.
			TouchScreen.Shake();
			Cuthalf.enabled = true;
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			StaticVars.Dying = true;
			break;
		case DAMAGETYPE.FALLINLAVA:
			CanControlPlayer = false;
			if (FallInLava.enabled)
			{
				FallInLava.enabled = false;
				FallInLava.enabled = true;
			}
			else
			{
				FallInLava.enabled = true;
			}
			QuestDataMgr.Dying = true;
			QuestDataMgr.DieOneRun++;
			StaticVars.Dying = true;
			break;
		}
	}

	/// <summary>
	/// Selecting the current character returns true and does not enable it again. An id missing
	/// from the registry returns false and changes nothing.
	/// </summary>
	public bool SwitchCharacter(Characters Id)
	{
		if (CurrentPlayer == Id)
		{
			return true;
		}
		if (Character.Count > 0 && Character.ContainsKey(Id))
		{
			CurrentPlayer = Id;
			EnablePlayer(CurrentPlayer);
			return true;
		}
		return false;
	}

	public void InitCharacters()
	{
	}

	public void StartMove()
	{
		// Moves the active clone's parent, which EnablePlayer sets to this object, to the start
		// point and then starts the runner.
		CurrentPlayerinfo.transform.parent.position = PlayerOriPoint.position;
		Playerctrl.StartMove();
	}

	/// <summary>
	/// On false, info is left as it was.
	/// </summary>
	public bool GetPlayerInfo(Characters Id, ref CharacterInf info)
	{
		if (Character.Count > 0 && Character.ContainsKey(Id))
		{
			info = Character[Id];
			return true;
		}
		return false;
	}

	/// <summary>
	/// There is no matching remove, and a handler added twice is called twice.
	/// </summary>
	public void RegCharacterChangeNtf(PlayerChangedNtf ntf)
	{
		this.characterChangeNtf += ntf;
	}

	/// <summary>
	/// Hides the previous clone and moves it under this object's parent. It then shows the chosen
	/// clone under this object at the origin, facing PlayerOriPoint. It copies the clone's
	/// controller, camera, animation and death trigger data into CurrentPlayerinfo, and moves the
	/// coin collector, death trigger and mGling onto the clone. After the change event, the clone's
	/// jump height and gravity are saved as the values that later hops restore.
	/// </summary>
	public void EnablePlayer(Characters Id)
	{
		if (CurrentPlayerinfo.transform != null)
		{
			CurrentPlayerinfo.transform.gameObject.SetActive(false);
			CurrentPlayerinfo.transform.parent = base.transform.parent;
		}
		if (Character.Count > 0 && Character.ContainsKey(Id))
		{
			CurrentPlayerinfo.Pr = Playerctrl;
			CurrentPlayerinfo.Name = Character[Id].Name;
			CurrentPlayerinfo.ID = Id;
			CurrentPlayerinfo.transform = Character[Id].transform;
			CurrentPlayerinfo.transform.gameObject.SetActive(true);
			CurrentPlayer = Id;
			CurrentPlayerinfo.transform.parent = base.transform;
			CurrentPlayerinfo.Pr.parentObject = base.transform.gameObject;
			CurrentPlayerinfo.transform.position = Vector3.zero;
			CurrentPlayerinfo.transform.eulerAngles = PlayerOriPoint.eulerAngles;
			CurrentPlayerinfo.Thpctr = Character[Id].Thpctr;
			CurrentPlayerinfo.ThpCam = Character[Id].ThpCam;
			Playerctrl.thirdPersonController = Character[Id].Thpctr;
			CurrentPlayerinfo.PU = Character[Id].PU;
			CurrentPlayerinfo.HSPlayer = Character[Id].HSPlayer;
			NormalCoinCollect.parent = CurrentPlayerinfo.transform;
			NormalCoinCollect.localPosition = Vector3.zero;
			NormalCoinCollect.gameObject.SetActive(true);
			DeathTrig.parent = CurrentPlayerinfo.transform;
			DeathTrig.localPosition = Vector3.zero;
			CurrentPlayerinfo.Pr.DeathTrigger = Character[Id].Pr.DeathTrigger;
			CurrentPlayerinfo.Pr.tempDeathTriggerHeight = Character[Id].Pr.tempDeathTriggerHeight;
			CurrentPlayerinfo.anim = Character[Id].anim;
			CurrentPlayerinfo.Pr.anim = Character[Id].anim;
			mGling.parent = CurrentPlayerinfo.transform;
			mGling.localPosition = Vector3.zero + Vector3.up * 0.2f;
			mGling.gameObject.layer = InvisibleLayer;
			SendPlayerChangedNtf();
			jumpheight = CurrentPlayerinfo.Thpctr.jumpHeight;
			tempGravity = CurrentPlayerinfo.Thpctr.gravity;
		}
		CurrentPlayer = Id;
		PreparePlayerFished = true;
		// The follow camera stays off and speed stays at 0 until revive's delayed step or the
		// start of the run brings them back.
		CurrentPlayerinfo.ThpCam.enabled = false;
		CurrentPlayerinfo.Pr.speed = 0f;
		// DefaultPlayer2 gets a trigger half the full height, as revive gives it.
		if (CurrentPlayer == Characters.DefaultPlayer2)
		{
			DeathTrig.localScale = new Vector3(DeathTrig.localScale.x, CurrentPlayerinfo.Pr.tempDeathTriggerHeight / 2f, DeathTrig.localScale.z);
		}
		else
		{
			DeathTrig.localScale = new Vector3(DeathTrig.localScale.x, CurrentPlayerinfo.Pr.tempDeathTriggerHeight, DeathTrig.localScale.z);
		}
		SPPrefs.SetInt("currentCharacter", (int)CurrentPlayer);
		PlayerMain.shader = Shader.Find("Transparent/Diffuse");
	}

	/// <summary>
	/// Moves one lane left: MID to LEFT or RIGHT to MID. If CurrentTurnLimmit names the target
	/// lane, the move is allowed only during a jump and only while ForbidLimiteChoose is false. On
	/// the ground it starts a short, stiff hop (jump height 0.1, gravity 20), which LateUpdate
	/// undoes when the hop ends. passeddis goes back to 0, so a hop still in progress starts again
	/// from where it is, and the final snap sets the exact lane.
	/// </summary>
	public void LavaLeft()
	{
		Vector3 localPosition = CoinsStartP.localPosition;
		if (lerpRight)
		{
			return;
		}
		switch (PlayerLavaPos)
		{
		case PlayerPos.LEFT:
			break;
		case PlayerPos.MID:
		{
			if (CurrentTurnLimmit == TURNLIMMIT.LEFT)
			{
				if (ForbidLimiteChoose)
				{
					return;
				}
				if (!CurrentPlayerinfo.Thpctr.IsJumping())
				{
					return;
				}
			}
			PlayerLavaPos = PlayerPos.LEFT;
			lerpLeft = true;
			if (!CurrentPlayerinfo.Thpctr.IsJumping())
			{
				CurrentPlayerinfo.Thpctr.jumpHeight = 0.1f;
				CurrentPlayerinfo.Thpctr.StartJump();
				CurrentPlayerinfo.Thpctr.gravity = 20f;
			}
			passeddis = 0f;
			// Moves the coin start point to the x offset of the new lane, so coins line up with
			// it.
			localPosition.x = -58f;
			CoinsStartP.localPosition = localPosition;
			break;
		}
		case PlayerPos.RIGHT:
		{
			if (CurrentTurnLimmit == TURNLIMMIT.MIDLE)
			{
				if (ForbidLimiteChoose)
				{
					return;
				}
				if (!CurrentPlayerinfo.Thpctr.IsJumping())
				{
					return;
				}
			}
			PlayerLavaPos = PlayerPos.MID;
			if (!CurrentPlayerinfo.Thpctr.IsJumping())
			{
				CurrentPlayerinfo.Thpctr.jumpHeight = 0.1f;
				CurrentPlayerinfo.Thpctr.StartJump();
				CurrentPlayerinfo.Thpctr.gravity = 20f;
			}
			lerpLeft = true;
			passeddis = 0f;
			localPosition.x = 0f;
			CoinsStartP.localPosition = localPosition;
			break;
		}
		}
	}

	/// <summary>
	/// Mirror of LavaLeft: LEFT to MID or MID to RIGHT, with the same turn limit and short hop
	/// rules. It is refused while a left hop is running.
	/// </summary>
	public void LavaRight()
	{
		Vector3 localPosition = CoinsStartP.localPosition;
		if (lerpLeft)
		{
			return;
		}
		switch (PlayerLavaPos)
		{
		case PlayerPos.LEFT:
		{
			if (CurrentTurnLimmit == TURNLIMMIT.MIDLE)
			{
				if (ForbidLimiteChoose)
				{
					return;
				}
				if (!CurrentPlayerinfo.Thpctr.IsJumping())
				{
					return;
				}
			}
			PlayerLavaPos = PlayerPos.MID;
			if (!CurrentPlayerinfo.Thpctr.IsJumping())
			{
				CurrentPlayerinfo.Thpctr.jumpHeight = 0.1f;
				CurrentPlayerinfo.Thpctr.StartJump();
				CurrentPlayerinfo.Thpctr.gravity = 20f;
			}
			lerpRight = true;
			passeddis = 0f;
			localPosition.x = 0f;
			CoinsStartP.localPosition = localPosition;
			break;
		}
		case PlayerPos.MID:
		{
			if (CurrentTurnLimmit == TURNLIMMIT.RIGHT)
			{
				if (ForbidLimiteChoose)
				{
					return;
				}
				if (!CurrentPlayerinfo.Thpctr.IsJumping())
				{
					return;
				}
			}
			PlayerLavaPos = PlayerPos.RIGHT;
			localPosition.x = 58f;
			CoinsStartP.localPosition = localPosition;
			if (!CurrentPlayerinfo.Thpctr.IsJumping())
			{
				CurrentPlayerinfo.Thpctr.jumpHeight = 0.1f;
				CurrentPlayerinfo.Thpctr.StartJump();
				CurrentPlayerinfo.Thpctr.gravity = 20f;
			}
			lerpRight = true;
			passeddis = 0f;
			break;
		}
		case PlayerPos.RIGHT:
			break;
		}
	}

	private void Update()
	{
		// Tilt steering stays off in the lava scene, where lanes are used, while tilting is
		// stopped, and before play starts.
		if (!CanControlPlayer)
		{
			return;
		}
		if (!mcellmgr.LavaSenceEnabled && !mcellmgr.StopTilting && TouchScreen.startCtr && GameStates.state == GameStatesEnum.Game)
		{
			// Device tilt is clamped to ±0.3, and values under 0.1 in size count as 0. For
			// example, a tilt of 0.05 gives 0, so the character drifts back to local x 0.
			float tilt = Input.acceleration.x;
			if (tilt > 0.3f)
			{
				tilt = 0.3f;
			}
			else if (tilt < -0.3f)
			{
				tilt = -0.3f;
			}
			else if (Mathf.Abs(tilt) < 0.1f)
			{
				tilt = 0f;
			}
			float smooth = 0.95f;
			// A transform's own right vector in its local space is the x axis, so the target is
			// local x = tilt and y is kept. z becomes 0, which also pulls local z toward 0.
			Vector3 to = CurrentPlayerinfo.transform.InverseTransformDirection(CurrentPlayerinfo.transform.right) * tilt;
			Vector3 localPosition = CurrentPlayerinfo.transform.localPosition;
			to.y = localPosition.y;
			float duration = 0.1f;
			float progress = 0f;
			// progress starts at 0 each frame, so the lerp factor is fixedDeltaTime / 0.1 * 0.95; with
			// a 0.02 fixed step that gives about 0.19 per frame.
			progress += Time.fixedDeltaTime / duration;
			CurrentPlayerinfo.transform.localPosition = Vector3.Lerp(localPosition, to, progress * smooth);
		}
	}

	private void LateUpdate()
	{
		if (!LoadMgrTest.LoadFinished)
		{
			return;
		}
		if (!CanControlPlayer)
		{
			return;
		}
		// Hop width in lanes: 3 in the lava scene, 2 in the forest-coin scene, and otherwise 0.
		// With 0 the hop ends on its first frame with only the snap.
		float hopUnits = 0f;
		if (mcellmgr.LavaSenceEnabled)
		{
			hopUnits = 3f;
		}
		else if (mcellmgr.EnabledForesetCoinsSence)
		{
			hopUnits = 2f;
		}
		// A left hop is handled before a right one, and at most one branch runs each frame because
		// both return.
		if (lerpLeft)
		{
			LavaJumpSpeed = CurrentPlayerinfo.Pr.speed;
			Vector3 right = CurrentPlayerinfo.transform.right;
			// The frame's step, capped by the distance still left to the lane edge. For example,
			// with hopUnits 3, unit 2 and passeddis 4 the step is at most |6 - 4| = 2, and the frame
			// that reaches 6 is followed by the snap.
			float step = Mathf.Clamp(LavaJumpSpeed * Time.deltaTime, 0f, Mathf.Abs(hopUnits * unit - passeddis));
			Vector3 translation = -right * step;
			// Moves the player until passeddis reaches hopUnits * unit lanes wide, then snaps local x
			// to the target lane and restores the saved jump height and gravity.
			if (passeddis < hopUnits * unit)
			{
				// If the runner's speed is 0, the step is 0 and the hop does not advance until
				// speed comes back.
				CurrentPlayerinfo.transform.Translate(translation, Space.World);
				passeddis += Mathf.Abs(step);
				return;
			}
			Vector3 localPosition = CurrentPlayerinfo.transform.localPosition;
			if (PlayerLavaPos == PlayerPos.MID)
			{
				localPosition.x = 0f;
				CurrentPlayerinfo.transform.localPosition = localPosition;
			}
			else if (PlayerLavaPos == PlayerPos.LEFT)
			{
				localPosition.x = (0f - hopUnits) * unit;
				CurrentPlayerinfo.transform.localPosition = localPosition;
			}
			lerpLeft = false;
			passeddis = 0f;
			CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
			CurrentPlayerinfo.Thpctr.gravity = tempGravity;
			return;
		}
		// Mirror of the left hop: moves along +right and snaps to +hopUnits * unit for the RIGHT
		// lane or 0 for MID.
		if (lerpRight)
		{
			LavaJumpSpeed = CurrentPlayerinfo.Pr.speed;
			Vector3 right = CurrentPlayerinfo.transform.right;
			float step = Mathf.Clamp(LavaJumpSpeed * Time.deltaTime, 0f, Mathf.Abs(hopUnits * unit - passeddis));
			Vector3 translation = right * step;
			if (passeddis < hopUnits * unit)
			{
				CurrentPlayerinfo.transform.Translate(translation, Space.World);
				passeddis += Mathf.Abs(step);
				return;
			}
			Vector3 localPosition = CurrentPlayerinfo.transform.localPosition;
			if (PlayerLavaPos == PlayerPos.MID)
			{
				localPosition.x = 0f;
				CurrentPlayerinfo.transform.localPosition = localPosition;
			}
			else if (PlayerLavaPos == PlayerPos.RIGHT)
			{
				localPosition.x = hopUnits * unit;
				CurrentPlayerinfo.transform.localPosition = localPosition;
			}
			lerpRight = false;
			passeddis = 0f;
			CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
			CurrentPlayerinfo.Thpctr.gravity = tempGravity;
			return;
		}
		// Outside a hop in the lava scene, the saved jump values are put back every frame.
		if (GameStates.state == GameStatesEnum.Game && mcellmgr.LavaSenceEnabled)
		{
			CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
			CurrentPlayerinfo.Thpctr.gravity = tempGravity;
		}
	}

	/// <summary>
	/// Puts the player back in the middle lane with no hop running, restores the saved jump height
	/// and gravity, re-centres the coin start point and clears the turn limit.
	/// </summary>
	public void resetLavaPos()
	{
		PlayerLavaPos = PlayerPos.MID;
		passeddis = 0f;
		lerpRight = false;
		lerpLeft = false;
		CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
		CurrentPlayerinfo.Thpctr.gravity = tempGravity;
		Vector3 localPosition = CoinsStartP.localPosition;
		localPosition.x = 0f;
		CoinsStartP.localPosition = localPosition;
		CurrentTurnLimmit = TURNLIMMIT.NONE;
	}

	/// <summary>
	/// Returns true at once if the revive point is already the runner's current waypoint. Otherwise
	/// it steps the cell manager's waypoint sequence until one matches in both instance id and
	/// name, then advances the runner once. Each waypoint passed is used up from that sequence. It
	/// returns false if the sequence ends with no match.
	/// </summary>
	public bool resetWaypointForRevive(Transform rebonPt)
	{
		Transform currentWayPoint = CurrentPlayerinfo.Pr.GetCurrentWayPoint();
		if (rebonPt.GetInstanceID() == currentWayPoint.GetInstanceID())
		{
			return true;
		}
		Transform waypoint = mcellmgr.GetNextWaypoint();
		while (waypoint != null)
		{
			if (waypoint.GetInstanceID() == rebonPt.GetInstanceID() && waypoint.name == rebonPt.name)
			{
				currentWayPoint = waypoint;
				CurrentPlayerinfo.Pr.getNextWayPoint();
				return true;
			}
			waypoint = mcellmgr.GetNextWaypoint();
		}
		return false;
	}

	/// <summary>
	/// Yielding a plain number waits one frame, so this checks currentDamage once per frame until
	/// it is NONE.
	/// </summary>
	private IEnumerator WaitForDamageEnd()
	{
		while (currentDamage != DAMAGETYPE.NONE)
		{
			yield return 1f / Time.timeScale;
		}
	}

	/// <summary>
	/// Respawns the player after a death and charges for it. The controller is switched off while
	/// the player is repositioned and switched back on at the end. The follow camera comes back in
	/// WaitforMinut.
	/// </summary>
	public void revive()
	{
		if (CurrentPlayer == Characters.DefaultPlayer2)
		{
			DeathTrig.localScale = new Vector3(DeathTrig.localScale.x, CurrentPlayerinfo.Pr.tempDeathTriggerHeight / 2f, DeathTrig.localScale.z);
		}
		else
		{
			DeathTrig.localScale = new Vector3(DeathTrig.localScale.x, CurrentPlayerinfo.Pr.tempDeathTriggerHeight, DeathTrig.localScale.z);
		}
		if (ToturialMgr.IsInToturial)
		{
			ToturialMgr.Instance.RestToturialDisAndCoins();
		}
		GC.Collect();
		CurrentPlayerinfo.Thpctr.enabled = false;
		CurrentPlayerinfo.Thpctr.isControllable = false;
		TouchScreen.Instance.DisAbleShake();
		CurrentPlayerinfo.PU = null;
		StartCoroutine("WaitForDamageEnd");
		CurrentPlayerinfo.Thpctr.gravity = tempGravity;
		PlayerStatusMachine.ResetStatusAndEquip();
		DamageLock = false;
		currentDamage = DAMAGETYPE.NONE;
		CurrentPlayerinfo.ThpCam.enabled = false;
		if (ToturialMgr.IsInToturial)
		{
			if (ToturialMgr.Instance.mCurrentToturialSence == ToturialSenceType.LavaSence && !CurrentPlayerinfo.Pr.cellManager.LavaSenceEnabled)
			{
				// Charging: with no free revives left, the current kit price is added to
				// healthkitused and the price rises by 1, up to 99. For example, a price of 3 adds
				// 3 and becomes 4. With a free revive, one is used and the price goes back to 0.
				// In a tutorial, the charge is made only in the lava tutorial scene while the lava
				// scene itself is off.
				if (PlayerAbilityMgr.PlayerDieCostFactor <= 0)
				{
					StaticVars.UseHealKitTimesOneRun++;
					PlayerStats.healthkitused += PlayerStats.healthkitrquirednm;
					if (PlayerStats.healthKit < 0)
					{
						PlayerStats.healthKit = 0;
					}
					PlayerStats.healthkitrquirednm++;
					if (PlayerStats.healthkitrquirednm > 99)
					{
						PlayerStats.healthkitrquirednm = 99;
					}
					QuestDataMgr.TotalSaveMeTime++;
				}
				else
				{
					PlayerStats.healthkitrquirednm = 0;
					PlayerAbilityMgr.PlayerDieCostFactor--;
				}
			}
		}
		else if (PlayerAbilityMgr.PlayerDieCostFactor <= 0)
		{
			StaticVars.UseHealKitTimesOneRun++;
			PlayerStats.healthkitused += PlayerStats.healthkitrquirednm;
			if (PlayerStats.healthKit < 0)
			{
				PlayerStats.healthKit = 0;
			}
			PlayerStats.healthkitrquirednm++;
			if (PlayerStats.healthkitrquirednm > 99)
			{
				PlayerStats.healthkitrquirednm = 99;
			}
			QuestDataMgr.TotalSaveMeTime++;
		}
		else
		{
			PlayerStats.healthkitrquirednm = 0;
			PlayerAbilityMgr.PlayerDieCostFactor--;
		}
		// Outside tutorials and in the lava tutorial scene, the respawn point is the runner's
		// current waypoint, or the road's last waypoint if there is none, and the god behaviour
		// restarts. Other tutorial scenes go back to the tutorial's own waypoint.
		if (!ToturialMgr.IsInToturial)
		{
			CurrentRebonPoint = CurrentPlayerinfo.Pr.GetCurrentWayPoint();
			if (CurrentRebonPoint == null)
			{
				CurrentRebonPoint = mcellmgr.GetLastWaypointOfRoad();
			}
			if (!GodBehavius.enabled)
			{
				GodBehavius.enabled = true;
			}
			else
			{
				GodBehavius.enabled = false;
				GodBehavius.enabled = true;
			}
		}
		else if (ToturialMgr.Instance.mCurrentToturialSence == ToturialSenceType.LavaSence)
		{
			CurrentRebonPoint = CurrentPlayerinfo.Pr.GetCurrentWayPoint();
			if (CurrentRebonPoint == null)
			{
				CurrentRebonPoint = mcellmgr.GetLastWaypointOfRoad();
			}
			if (!GodBehavius.enabled)
			{
				GodBehavius.enabled = true;
			}
			else
			{
				GodBehavius.enabled = false;
				GodBehavius.enabled = true;
			}
		}
		else
		{
			mcellmgr.PlayerchoseType = ChildRoadType.NONE;
			mcellmgr.ResetToturialWayPoint();
			CurrentRebonPoint = mcellmgr.GetToturiaCurrentlWayPoint();
			CurrentPlayerinfo.Pr.ResetRoadAnim();
		}
		// Respawn height above the waypoint: 0.2 for lava step 1, 0.3 for step 2, and 0.1
		// otherwise.
		if (mcellmgr.currentSceneType == CellManager.SceneType.LAVA || mcellmgr.LavaSenceEnabled)
		{
			if (LavaStep == StepType.STEP1)
			{
				base.transform.position = CurrentRebonPoint.position + Vector3.up * 0.2f;
			}
			else if (LavaStep == StepType.STEP2)
			{
				base.transform.position = CurrentRebonPoint.position + Vector3.up * 0.3f;
			}
			else
			{
				base.transform.position = CurrentRebonPoint.position + Vector3.up * 0.1f;
			}
		}
		else
		{
			base.transform.position = CurrentRebonPoint.position + Vector3.up * 0.1f;
		}
		// Only the yaw is kept, so the player stands upright after a fall or roll. Outside
		// tutorials the clone's local yaw is also cleared.
		Vector3 eulerAngles = base.transform.eulerAngles;
		eulerAngles.z = 0f;
		eulerAngles.x = 0f;
		base.transform.eulerAngles = eulerAngles;
		CurrentPlayerinfo.transform.localPosition = Vector3.zero;
		Vector3 localEulerAngles = CurrentPlayerinfo.transform.localEulerAngles;
		localEulerAngles.z = 0f;
		localEulerAngles.x = 0f;
		if (!ToturialMgr.IsInToturial)
		{
			localEulerAngles.y = 0f;
		}
		CurrentPlayerinfo.transform.localEulerAngles = localEulerAngles;
		// Lines up the cell manager's waypoint sequence with the respawn point. The result is not
		// used.
		resetWaypointForRevive(CurrentRebonPoint);
		CurrentPlayerinfo.transform.gameObject.SetActive(true);
		CurrentPlayerinfo.Pr.anim.Play("run");
		CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(true);
		mGling.gameObject.layer = InvisibleLayer;
		mGling.localPosition = Vector3.zero + Vector3.up * 0.2f;
		PlayerMain.color = new Color(PlayerMain.color.r, PlayerMain.color.g, PlayerMain.color.b, 1f);
		PlayerWarnning.color = new Color(PlayerWarnning.color.r, PlayerWarnning.color.g, PlayerWarnning.color.b, 0f);
		// The camera is placed 1.5 behind and 0.7 above the player and aimed at it, so it does not
		// sweep over from where the player died.
		mCamera.transform.position = CurrentPlayerinfo.transform.position - CurrentPlayerinfo.transform.forward * 1.5f + Vector3.up * 0.7f;
		mCamera.transform.LookAt(CurrentPlayerinfo.transform.position);
		// Lane scenes respawn in the middle lane with no hop running, a jump height of 0.5 and a
		// gravity of 6.5. These also become the saved values that hops restore.
		if (mcellmgr.LavaSenceEnabled || mcellmgr.EnabledForesetCoinsSence)
		{
			PlayerLavaPos = PlayerPos.MID;
			lerpLeft = false;
			lerpRight = false;
			passeddis = 0f;
			CurrentPlayerinfo.ThpCam.lava = true;
			jumpheight = 0.5f;
			tempGravity = 6.5f;
			CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
			CurrentPlayerinfo.Thpctr.gravity = tempGravity;
		}
		else
		{
			CurrentPlayerinfo.ThpCam.lava = false;
		}
		CurrentPlayerinfo.Pr.speed = PlayerStats.Levelspeed;
		NormalCoinCollect.parent = CurrentPlayerinfo.transform;
		NormalCoinCollect.localPosition = Vector3.zero;
		NormalCoinCollect.gameObject.SetActive(true);
		Vector3 localPosition = CoinsStartP.localPosition;
		localPosition.x = 0f;
		CoinsStartP.localPosition = localPosition;
		CanControlPlayer = true;
		CurrentPlayerinfo.Thpctr.enabled = true;
		CurrentPlayerinfo.Thpctr.isControllable = true;
		TouchScreen.startCtr = true;
		CurrentPlayerinfo.Pr.bIsSliding = false;
		CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.3f;
		StartCoroutine("WaitforMinut");
	}

	private IEnumerator WaitforMinut()
	{
		// Divides the short wait by the current time scale before the camera, run animation and
		// level time scale come back.
		yield return new WaitForSeconds(0.1f / Time.timeScale);
		if (mcellmgr.LavaSenceEnabled)
		{
			CurrentPlayerinfo.ThpCam.lava = true;
		}
		CurrentPlayerinfo.ThpCam.reset(0f);
		CurrentPlayerinfo.ThpCam.enabled = true;
		CurrentPlayerinfo.Pr.anim.Play("run");
		PlayerStats.SetTimeScale(PlayerStats.LevelTimeScale);
		// Shows page 1 of the shared UI page array again. If the range bar reports full, it is set
		// to 10000.
		UICommon.instance.g_arrayPages[1].SetActive(true);
		if (MyUIMgr.Instance.CheckRangBarFull())
		{
			MyUIMgr.Instance.SetRangeBarVale(10000f);
		}
	}

	public void DidLandSound()
	{
		SoundEffects.playSound("sfx_jump_land", false, false, false);
	}

	public void DidJumpSound()
	{
		SoundEffects.playSound("sfx_jump", false, false, false);
	}

	public void ResetPlayer()
	{
	}

	/// <summary>
	/// Returns a started or dead run to the starting state. It does nothing until EnablePlayer has
	/// set an active clone. It turns off the wolf, lava and forest-coin scenes, sets level speed to
	/// 3.2, time scale to 1 and jump values to 0.5 and 6.5, returns the player and camera to the
	/// start cell, and resets the pickup, chest, ability and UI managers.
	/// </summary>
	public void reset()
	{
		if (CurrentPlayerinfo.transform == null)
		{
			return;
		}
		WolfMgr.DisableWolf();
		mcellmgr.EnabledForesetCoinsSence = false;
		mcellmgr.InWolfSence = false;
		resetLavaPos();
		TouchScreen.enableDoubleTap = true;
		StaticVars.StopWolfTimeCalc = false;
		mcellmgr.StopTilting = false;
		PlayerStats.Levelspeed = 3.2f;
		PlayerStats.speedchanged = true;
		mcellmgr.CannotChangeScene = false;
		CurrentPlayerinfo.ThpCam.reset(0f);
		PlayerStatusMachine.ResetStatusAndEquip();
		DamageLock = false;
		// Control stays off until play starts again, which also keeps ApplyDamageToPlayer and tilt
		// steering from acting.
		TouchScreen.startCtr = false;
		base.transform.position = StartInfo.PlayerStartP.position + Vector3.up;
		base.transform.eulerAngles = StartInfo.PlayerStartP.eulerAngles;
		CurrentPlayerinfo.transform.localPosition = Vector3.zero;
		CurrentPlayerinfo.transform.localEulerAngles = Vector3.zero;
		mGling.gameObject.layer = InvisibleLayer;
		CurrentPlayerinfo.Pr.ResetStartWayPoint();
		CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(true);
		PlayerMain.color = new Color(PlayerMain.color.r, PlayerMain.color.g, PlayerMain.color.b, 1f);
		Playershort.color = new Color(Playershort.color.r, Playershort.color.g, Playershort.color.b, 1f);
		PlayerWarnning.color = new Color(PlayerWarnning.color.r, PlayerWarnning.color.g, PlayerWarnning.color.b, 0f);
		mCamera.transform.position = StartInfo.CamStartP.position;
		mCamera.transform.LookAt(StartInfo.PlayerStartP.position);
		PlayerLavaPos = PlayerPos.MID;
		lerpLeft = false;
		lerpRight = false;
		passeddis = 0f;
		CurrentPlayerinfo.ThpCam.lava = false;
		jumpheight = 0.5f;
		CurrentPlayerinfo.Thpctr.jumpHeight = jumpheight;
		CurrentPlayerinfo.Thpctr.gravity = 6.5f;
		tempGravity = 6.5f;
		LavaStep = StepType.STEPNONE;
		mcellmgr.LavaSenceEnabled = false;
		mcellmgr.EnabledForesetCoinsSence = false;
		mcellmgr.CannotChangeScene = false;
		mcellmgr.CannotCreateRoads = false;
		CurrentPlayerinfo.ThpCam.enabled = false;
		CurrentPlayerinfo.Pr.speed = 0f;
		CurrentPlayerinfo.Thpctr.enabled = true;
		CurrentPlayerinfo.Thpctr.gravity = tempGravity;
		CurrentPlayerinfo.HSPlayer.ShowPlayer();
		// Parenting king to the start point zeroes its pose relative to that point. Setting the
		// old parent back keeps that world pose, because Unity's parent setter keeps world
		// position and rotation.
		Transform parent = king.parent;
		king.parent = StartInfo.PlayerStartP;
		king.localPosition = Vector3.zero;
		king.localEulerAngles = Vector3.zero;
		king.parent = parent;
		CanControlPlayer = true;
		m_skyMgr.changeskyBox(SkyType.DEFAULTSKY);
		PlayerStats.SetTimeScale(1f);
		ChestMgr.Instance.DisActiveDragonBoots();
		PlayerAbilityMgr.Instance.ResetPlayerbufAbility();
		MyUIMgr.Instance.ResetRangeBar();
		PanelMainGame.instance.ResetPowerMeterFullFlash();
		ChestMgr.Instance.ResetChest();
		PickUpMgr.Instance.Resetpickup();
		UiKing.gameObject.SetActive(false);
		CurrentPlayerinfo.Pr.cellManager.PlayerCanChoose = false;
		CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.3f;
		Vector3 localPosition = CoinsStartP.localPosition;
		localPosition.x = 0f;
		CoinsStartP.localPosition = localPosition;
		reviveInWolfroad = false;
		StaticVars.Instance.StartStatics();
		GC.Collect();
	}

	/// <summary>
	/// Starts the intro by enabling the start behaviour.
	/// </summary>
	public void StartGameAnim()
	{
		PlayerStartBehavious.enabled = true;
	}
}
