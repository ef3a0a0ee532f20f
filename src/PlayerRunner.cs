/*
 * Moves the runner along a chain of waypoints that cellManager hands out one at a time. Each
 * Update moves the parent object toward the current waypoint, turns it once that waypoint falls
 * behind, and turns frame time into distance and score in PlayerStats. Sliding, dying,
 * fast-forward and the opening pause change state through the static PlayerStatusMachine and the
 * DeathTrigger height, and coroutines or Update undo those changes later. LateUpdate keeps the
 * body upright, matches shadow and land sound to jumping, and sets canControl from the current
 * road's name. StartMove loads the first two waypoints; if it has not run, Update's null branch
 * fetches them itself.
 */
using UnityEngine;
using System.Collections;

public class PlayerRunner : MonoBehaviour {
   
	#region controll Script
	public float jumpHSpeed=2.0f;
	[HideInInspector]
	public PowerUpMgr pickupmgr;
	public float speed=25f;
	public float PlayerRunAnimationSpeed=1.5f;
	public float InputaccelerationScale=4f;
	public bool CanTurnLR=true;
	
	/// <summary>
	/// Holding slots for the waypoint pair while TempCurrent_NextWayP has cleared the live pair;
	/// SetTempC_NWayPoint copies them back.
	/// </summary>
	private Transform T_currentWaypoint;
	private Transform T_NextWaypoint;
	public GameObject parentObject;
	public GameObject currHitObject;
	private Transform m_currWaypoint;
	private Transform m_nextWayPoint;
	private bool attackbyZombies;
	private bool diebycollision;
	private bool diebyfalloff;
	
	public bool chainSawMode=false;
		
	public TouchScreen ts;

	public GameObject shadow;
	
	public Transform GodRing;
	
	/// <summary>
	/// Per-frame movement direction in the player's local space, recomputed at each waypoint turn;
	/// its x is zeroed so motion is only along local forward and up.
	/// </summary>
	private Vector3 adjustfactorU=Vector3.forward;
	
	public ThirdPersonController thirdPersonController;
	public ThirdPersonCamera mTdCamera;
	public starttrigger starttriggerScript;
	private CharacterController PlayerCtr;
	#endregion
	#region Sliding
	private Vector2 screenpos;
	public bool bIsSliding=false;
	private int iStartSlidePosition=0;
	/// <summary>
	/// A slide ends once PlayerStats.currentDistance has grown this much since it began: starting
	/// at 100, Update ends it at 115 or more.
	/// </summary>
	private int iMaxSlidingDistance=15;
	#endregion
	#region God Mode

	public bool GodMode=false;
	private float GodModeTime=1000f;
	public float GodModeSpeed=30f;
	private GameObject HitObj;
	#endregion
	#region ChaseAI
	
	public Transform mChaserZombie;
	private ChaserZombieManager ChaserZombieMgr;
	public SmoothFollow SF;
	#endregion
	#region NewDesgin
	[HideInInspector]
	public Vector3 oriposition;
	[HideInInspector]
	public Vector3 oriparentposition;
	[HideInInspector]
	public Vector3 oriparenteulerAnglesn;
	
	
	[HideInInspector]
	
	public Vector3 originalCameraPosition;
	
	[HideInInspector]
	public Vector3 originalCameraEulerAngles;
	
	[HideInInspector]
	public float tempDeathTriggerHeight;
	[HideInInspector]
	public Transform DeathTrigger;
	#endregion
	#region  Attack
	
	
	
	/// <summary>
	/// Set while jumping and cleared through PlayerLandSound on the first grounded LateUpdate, so
	/// the landing path runs once per jump.
	/// </summary>
	private bool landSoundTrigger;
	
	#endregion
		

	
	#region New DEsign
	/// <summary>
	/// Fractional distance carried between frames until it reaches a whole unit.
	/// </summary>
	private float fDistanceBuffer;
	public bool canControl=false;
	public bool hitWall=false;
	
	public Transform RightSaw;
	public Transform LeftSaw;
	public Transform fastfrd;
	
	public GameObject Playerblood;
	
	private float StartingTime=1f;
	#endregion
	
	private Vector3 tempPosition;
	
	
	public void StartMove()
	{	
		anim.Play("run");
		// Dividing by timeScale offsets slow motion: with timeScale 0.5 the clip plays at 3
		// instead of 1.5.
		anim[runAnim].speed=PlayerRunAnimationSpeed/Time.timeScale;
		
		// Order matters: the first call yields the current waypoint, the second the one after it.
		m_currWaypoint=cellManager.GetNextWaypoint();
		if(m_currWaypoint==null)
		{Logger.logWarning("m_currWaypoint==null");}
		
		m_nextWayPoint=cellManager.GetNextWaypoint();
		speed=PlayerStats.Levelspeed;
		DeathTrigger.localScale=new Vector3(DeathTrigger.localScale.x,tempDeathTriggerHeight,DeathTrigger.localScale.z);
		
	}
	public void TempCurrent_NextWayP()
	{
		// Clearing the live pair makes Update's null branch pull two fresh waypoints from
		// cellManager on its next full run.
		T_currentWaypoint=m_currWaypoint;
		T_NextWaypoint=m_nextWayPoint;
		m_currWaypoint=null;
		m_nextWayPoint=null;
	}
	public void SetTempC_NWayPoint()
	{
		m_currWaypoint=T_currentWaypoint;
		m_nextWayPoint=T_NextWaypoint;
	
	}
	/// <summary>
	/// Codes 0, 1 and 2 set the collision, zombie and fall-off flags; other codes set none. In
	/// GOD_MODE nothing happens except clearing the follow camera's target.
	/// </summary>
	public void applydamge(int dietype)
	{
		SF.target=null;
		
		if(PlayerStatusMachine.CurrentEquip!=PlayerEquipMode.GOD_MODE)
		{
			switch(dietype)
			{
			case 0:
				diebycollision=true;
				break;
			case 1:
				attackbyZombies=true;
				break;
			case 2:
				diebyfalloff=true;
				break;
			default:
				break;
			}
			TileMarker tt=currHitObject.GetComponent<TileMarker>();
			if(tt!=null)
			{
			}
			
			Game.getInstance().music.Stop();
		}
	}
	public void PlayJumpSound()
	{
		if(!thirdPersonController.IsJumping())
		{
			gameObject.GetComponent<PlayerSound>().PlayJumpSound();
		}
	}
	public void PlayLandSound()
	{
		landSoundTrigger=false;
	}
	
	/// <summary>
	/// Repeated calls while already sliding do nothing. In mid-jump the slide is deferred to
	/// WaitForJumpToSlide instead.
	/// </summary>
	public void slide()
	{
		
		if(bIsSliding)
		{
			return;
		}
		if(!thirdPersonController.IsJumping())
		{
			bIsSliding=true;

			// Shrinks the DeathTrigger to a third of its height so low obstacles pass over it;
			// Update restores it from tempDeathTriggerHeight.
			DeathTrigger.localScale=new Vector3(DeathTrigger.localScale.x,DeathTrigger.localScale.y/3.0f,DeathTrigger.localScale.z);
			DeathTrigger.localEulerAngles=Vector3.zero;
			gameObject.GetComponent<PlayerManager>().SetGlingPostionForSlide();
			iStartSlidePosition=PlayerStats.currentDistance;
			if(!anim.IsPlaying("slidedown"))
			{
				anim.Play("slidedown");
				
				SoundEffects.playSound("sfx_slide");
				
			}
			anim["slidedown"].speed=1;
			PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.SLIDE);
		}
		else
		{
			// Stopping by name first leaves at most one waiting instance, however many times slide
			// is called mid-jump.
			StopCoroutine("WaitForJumpToSlide");
			StartCoroutine("WaitForJumpToSlide");
		}
	}
	
	private IEnumerator WaitForJumpToSlide()
	{
		// Waits a frame per pass until the jump ends, then applies the same slide setup as slide.
		while(thirdPersonController.IsJumping())
		{
			yield return 1;
		}
		
		bIsSliding=true;
		
		DeathTrigger.localScale=new Vector3(DeathTrigger.localScale.x,DeathTrigger.localScale.y/3.0f,DeathTrigger.localScale.z);
		DeathTrigger.localEulerAngles=Vector3.zero;
		gameObject.GetComponent<PlayerManager>().SetGlingPostionForSlide();
		iStartSlidePosition=PlayerStats.currentDistance;
		if(!anim.IsPlaying("slidedown"))
		{
			anim.Play("slidedown");
			
			SoundEffects.playSound("sfx_slide");
		}
		anim["slidedown"].speed=1;
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.SLIDE);
	}
	public void Attack()
	{
		gameObject.GetComponent<PlayerSound>().PlayChainsawHit();
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.ATTACK);
		
	
	}
	
	public void RunAnimation()
	{
		// A dead player only replays the die clip and keeps DIE status.
		if(PlayerStatusMachine.CurrentStatus==PlayerStatuEnums.DIE)
		{
			anim.Play("die");
			return;
		}
		if(chainSawMode)
		{		
			anim.Play("run_with_chainsaw");
			animation["run_with_chainsaw"].speed=PlayerRunAnimationSpeed;
			// In chainsaw mode only the left saw object is shown.
			LeftSaw.gameObject.SetActive(true);
			RightSaw.gameObject.SetActive(false);
		}
		else
		{
			anim.Play(runAnim);
			anim[runAnim].speed=PlayerRunAnimationSpeed;
		}
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.RUN);
	}
	
	/// <summary>
	/// Every damage type ends the same way: DIE status, die clip, CharacterController disabled and
	/// the game switched to its revive state.
	/// </summary>
	public void PlayerDamage(DAMAGETYPE type)
	{
		switch(type)
		{
		case DAMAGETYPE.CRASHED:
			break;
		case DAMAGETYPE.FALLDOWN:
			break;
		case DAMAGETYPE.ONFIRE:
			break;
		case DAMAGETYPE.SPIKY:
			break;
		}
		
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		animation.Stop();
		anim.Play("die");
		gameObject.GetComponent<CharacterController>().enabled=false;
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
	}
	
	/// <summary>
	/// Distance accrues in a float buffer every frame and is committed in whole units. With speed
	/// 25 and a 60 fps deltaTime, the buffer gains about 4.17 per frame, so each commit adds 4
	/// distance and 4×scoreMultiplier score.
	/// </summary>
	private void calculateDistance()
	{		
		fDistanceBuffer+=speed*Time.deltaTime*10;
		if(fDistanceBuffer>=1)
		{			
			PlayerStats.currentDistance+=(int)fDistanceBuffer;
			PlayerStats.totalDistance+=(int)fDistanceBuffer;
			PlayerStats.currentScore+=PlayerStats.scoreMultiplier * (int)fDistanceBuffer;

			// Resetting to zero instead of subtracting the committed part drops the fraction: 4.17
			// commits 4 and the 0.17 is not carried.
			fDistanceBuffer=0;
		}
	}
	void LateUpdate () {
		if(GameStates.state!=GameStatesEnum.Game || PlayerStatusMachine.CurrentStatus==PlayerStatuEnums.DIE)
		{
			return ;
		}
		if(speed<1)
			return;
		
		// Zeroing pitch and roll keeps the body upright and leaves only yaw.
		Vector3 euler=transform.eulerAngles;
		euler.x=0;
		euler.z=0;
		transform.eulerAngles=euler;
		// A pending level speed change is consumed here, except in DRAGON_MODE, where the flag
		// stays set until that mode ends.
		if(PlayerStats.speedchanged&&PlayerStatusMachine.CurrentEquip!=PlayerEquipMode.DRAGON_MODE)
		{
			speed=PlayerStats.Levelspeed;
			PlayerStats.speedchanged=false;
		}
		
	

		if(thirdPersonController.IsJumping())
		{
			landSoundTrigger=true;
			if(shadow!=null)
			{
				shadow.SetActive(false);
			}
		}
		if(thirdPersonController.IsGrounded())
		{
			if(shadow!=null)
			{
				shadow.SetActive(true);
			}
			if(landSoundTrigger)
			{
				PlayLandSound();
			}
		}
		
		if(m_currWaypoint==null)
		{	
			return ;
		}
		// Roads whose parent name starts with LL, LR or T allow player control; IsCurrentRoadTL
		// applies the same prefixes.
		if(m_currWaypoint.parent.gameObject.name.StartsWith("LL") ||m_currWaypoint.parent.gameObject.name.StartsWith("LR")||m_currWaypoint.parent.gameObject.name.StartsWith("T"))
		{
			canControl=true;
		}
		else{canControl=false;}
	}
	public bool IsCurrentRoadTL()
	{
		if(m_currWaypoint!=null && m_currWaypoint.parent!=null)
		{
			
			if(m_currWaypoint.parent.name.StartsWith("T") ||m_currWaypoint.parent.name.StartsWith("LL")||m_currWaypoint.parent.name.StartsWith("LR"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	public string GetCurrentRoadName()
	{
		if(m_currWaypoint!=null && m_currWaypoint.parent!=null)
		{
		return m_currWaypoint.parent.name;
		}
		return null;
	}
	
	private bool testvar;
	
	public Transform AddtiveCoinsCollider;
	[HideInInspector]
	public bool ForceSpeed0=false;
	
	public CellManager cellManager;

	[HideInInspector]
	public Animation anim;

	[HideInInspector]
	public string runAnim;
	
	[HideInInspector]
	public string jumpAnim;
	
	[HideInInspector]
	public string dieAnim;
	
	[HideInInspector]
	public string slideAnim;

	[HideInInspector]
	public string lookAnim;
	


	
	#region NewCOde
	private Vector3 dir;
	private Vector3 forward;
	private Vector3 toOther;
	private Vector3 heading;
	#endregion
	
	/// <summary>
	/// Early returns: forced stop, stopfixedupdate, any game state other than Game, or DIE status.
	/// </summary>
	void Update () {
		
			if(ForceSpeed0)
			{
				return;
			}
		if(stopfixedupdate)
		{
			return;
		}
	
		if(GameStates.state!=GameStatesEnum.Game || PlayerStatusMachine.CurrentStatus==PlayerStatuEnums.DIE)
		{
			return ;
		}

		if(bIsSliding)
		{
			// A jump cancels the slide at once, restoring the trigger height and going to JUMP
			// status.
			if(thirdPersonController.IsJumping())
			{
				bIsSliding=false;
				PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.JUMP);
				gameObject.GetComponent<PlayerManager>().ResetGlingPostion();
				DeathTrigger.localScale=new Vector3(DeathTrigger.localScale.x,tempDeathTriggerHeight,DeathTrigger.localScale.z);
			}

			if(PlayerStats.currentDistance-iStartSlidePosition>=iMaxSlidingDistance)
			{
				bIsSliding=false;
				anim.CrossFade("run");
				gameObject.GetComponent<PlayerManager>().ResetGlingPostion();
				DeathTrigger.localScale=new Vector3(DeathTrigger.localScale.x,tempDeathTriggerHeight,DeathTrigger.localScale.z);
				DeathTrigger.localEulerAngles=Vector3.zero;
				PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.RUN);
			}
		}
		if(m_currWaypoint!=null && m_nextWayPoint!=null)
		{
			
			// Direction of the road segment from the current waypoint to the next.
			dir=m_nextWayPoint.position - m_currWaypoint.position;
			Vector3.Normalize(dir);
			
			forward=transform.TransformDirection(Vector3.forward);
			toOther=m_currWaypoint.position-transform.position;

			float turnAngle=0;
			// A negative dot means the current waypoint is already behind the player, so the turn
			// happens and the pair advances.
			if(Vector3.Dot (forward, toOther) < 0)
			{	
				

			// Waypoints with the same name give no rotation, but the pair still advances.
			if(m_currWaypoint.name!=m_nextWayPoint.name)
			{
			turnAngle=AngleAroundAxis(parentObject.transform.forward,dir,Vector3.up);
			}
			
				testvar=true;
				
				 parentObject.transform.Rotate(Vector3.up,turnAngle);
			
				// Re-expresses the new segment direction in the player's local axes so Translate
				// with Space.Self follows it.
				adjustfactorU=transform.InverseTransformDirection(dir);
				adjustfactorU=Vector3.Normalize(adjustfactorU);
				adjustfactorU.x=0;

				m_currWaypoint=m_nextWayPoint;
				
				m_nextWayPoint=cellManager.GetNextWaypoint();
				// When cellManager has no next waypoint, this frame ends without moving; the next
				// frames use the branch that moves straight ahead.
				if(m_nextWayPoint==null)
				{
				return;
				}
	
			}
			
			Vector3 newDIr=parentObject.transform.TransformDirection(Vector3.forward);
			
			Vector3 toOther2=m_currWaypoint.position-parentObject.transform.position;
			toOther2.y=0;
		
			// Cross y equals the sideways offset of the current waypoint: facing (0,0,1) with the
			// waypoint at (1,0,5) relative gives 1, and the parent moves 1 unit right.
			Vector3 right=Vector3.Cross(newDIr,toOther2);
		  	Vector3 correctPosition=right.y*Vector3.right;
			
			float fspeed=speed;
			
			
			if(thirdPersonController.IsJumping()&&!cellManager.EnabledForesetCoinsSence)
			{
				
				// Mid-jump, except in the forest coins scene, vertical drift along the segment is
				// dropped so the jump controller alone sets height.
				adjustfactorU.y=0;
			}
			if(ForceSpeed0)
			{
				fspeed=0;
			}
			parentObject.transform.Translate( adjustfactorU* fspeed*Time.deltaTime+correctPosition,Space.Self);
		
			calculateDistance();
		}
		else if(m_nextWayPoint==null && m_currWaypoint!=null)
		{
			if(transform==null)
			{
				Logger.logError("m_nextWayPoint is null!");
			}

			heading=transform.position - m_currWaypoint.position;
			heading.y=0;
			
			Vector3 headingVector=transform.TransformDirection(transform.forward);
			
			headingVector.y=0;
			
			float headingDot=Vector3.Dot(heading,headingVector);
			
			if(PlayerStatusMachine.CurrentEquip==PlayerEquipMode.GOD_MODE||PlayerStatusMachine.CurrentEquip==PlayerEquipMode.DRAGON_MODE)
			{
				if(cellManager.wasDiedAtTheTRoad())
				{
				}
				
				// In GOD_MODE and DRAGON_MODE both signs of headingDot move the same way.
				if(headingDot >= 0) {
					parentObject.transform.Translate(Vector3.forward*speed*Time.deltaTime,Space.Self);
					calculateDistance();
				}
				else{
					parentObject.transform.Translate(Vector3.forward*speed*Time.deltaTime,Space.Self);
					calculateDistance();
				}
				
				m_nextWayPoint=cellManager.GetNextWaypoint();
			}
			else
			{
				parentObject.transform.Translate(Vector3.forward*speed*Time.deltaTime,Space.Self);
				
				calculateDistance();
				m_nextWayPoint=cellManager.GetNextWaypoint();
			}
			
		}
		else if(m_currWaypoint==null)
		{
				m_currWaypoint=cellManager.GetNextWaypoint();
			
			m_nextWayPoint=cellManager.GetNextWaypoint();
			parentObject.transform.Translate(Vector3.forward*speed*Time.deltaTime,Space.Self);
			calculateDistance();
		}
	}
	
	private bool stopfixedupdate=false;
	
	/// <summary>
	/// Holds speed at 0 for StartingTime of scaled time, then restores the level speed read at
	/// start, so changes to it during the wait are not picked up.
	/// </summary>
	public IEnumerator StartIngView()
	{
		float time=0;
		float savedSpeed=PlayerStats.Levelspeed;
		speed=0;
		GodMode=false;
		while(time<StartingTime)
		{
			time+=Time.deltaTime;
			
			// Any non-null yield value only waits one frame; the division does not change the
			// wait.
			yield return 1/Time.timeScale;
			
			
		}
		speed=savedSpeed;
		
		PlayerStatusMachine.ResetStatusAndEquip();
		StopCoroutine("StartIngView");
	}
	
	public void StartGodMode()
	{
		StopCoroutine("PlayerGodMode");
		StartCoroutine("PlayerGodMode");
	}
	
	public void StopGodMode()
	{
		StopCoroutine("PlayerGodMode");
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
	}
	
	/// <summary>
	/// Runs at GodModeSpeed in GOD_MODE until PlayerStats.currentDistance has grown by distance,
	/// then restores game state, level speed, equip and run clip speed.
	/// </summary>
	private IEnumerator PlayerFastForward(float distance)
	{
		GameStatesEnum savedState=GameStates.state;
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
		int Passeddistance=0;
		
		int StartPosition=PlayerStats.currentDistance;
		
		speed=GodModeSpeed*1;
		animation["run"].speed=2.75f;
		if(fastfrd!=null)
		{
			fastfrd.gameObject.SetActive(true);
		}
		while(Passeddistance<distance)
		{
			Passeddistance=PlayerStats.currentDistance-StartPosition;
			yield return 1/Time.timeScale;
		}
		GameStates.state=savedState;
		
		speed=PlayerStats.Levelspeed;
		if(fastfrd!=null)
		{
			fastfrd.gameObject.SetActive(false);
		}
		
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
		animation["run"].speed=PlayerRunAnimationSpeed;
		StopCoroutine("PlayerFastForward");
	}

	public void StartFastForward(int dis)
	{
		GodMode=false;
		// Stopping all coroutines also cancels a pending slide, god mode and the opening pause.
		StopAllCoroutines();
		StartCoroutine(PlayerFastForward(dis));
	}
	
	void Start()
	{
		try
		{
		}
		catch(UnityException e)
		{
			if(Debug.isDebugBuild)
			{
				Logger.logException(e);
			}
		}
	}
	
	#region new added function
	/// <summary>
	/// Copies the five saved player, parent and camera pose vectors from another runner;
	/// DeathTrigger values are not copied.
	/// </summary>
	public void SetoriPositionandAngle(PlayerRunner pr)
	{
		oriposition=pr.oriposition;
		oriparentposition=pr.oriparentposition;
		oriparenteulerAnglesn=pr.oriparenteulerAnglesn;
		originalCameraEulerAngles=pr.originalCameraEulerAngles;
		originalCameraPosition=pr.originalCameraPosition;
	}
	
	#endregion
	
	void Awake ()
	{	
		chainSawMode=false;
		AddtiveCoinsCollider.gameObject.SetActive(true);
		// Overrides any value set in the inspector.
		InputaccelerationScale=4;
	}

	/// <summary>
	/// Signed angle between two directions after flattening both onto the plane normal to axis:
	/// forward to right around up gives +90, forward to left gives -90.
	/// </summary>
	static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis) {
	 dirA -= Vector3.Project(dirA, axis);
	 dirB -= Vector3.Project(dirB, axis);
	 float angle = Vector3.Angle(dirA, dirB);
	 return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}
	
	#region public function
	public void ResetRoadAnim()
	{
		if(m_currWaypoint==null)
		{
			return ;
		}
		
		// DontRequireReceiver keeps these messages from logging errors when no parent handles
		// them.
		m_currWaypoint.SendMessageUpwards("ReWind",SendMessageOptions.DontRequireReceiver);
		m_currWaypoint.SendMessageUpwards("ReWindCoins",SendMessageOptions.DontRequireReceiver);
	}
	
	public Transform GetCurrentWayPoint()
	{
		return m_currWaypoint;
	}
	
	
	public void getNextWayPoint()
	{
		m_nextWayPoint=cellManager.GetNextWaypoint();
	}
	
	/// <summary>
	/// Unnormalised segment vector; both waypoints must be set.
	/// </summary>
	public Vector3 GetRebonDir()
	{
		return m_nextWayPoint.position-m_currWaypoint.position;
	}
	
	public void ResetStartWayPoint()
	{
		m_currWaypoint=cellManager.GetNextWaypoint();
		
		m_nextWayPoint=cellManager.GetNextWaypoint();		
	}
	#endregion
}
