/*
 * Runs the timed wolf ride. RideWolf attaches the wolf under the current player, hides the player
 * model, shows a rider model and starts a timer. After WolfSenceTime seconds of unpaused play, the
 * timer calls mCellMgr.ExitForestCoinsSence. DisableWolf undoes the attachment and the visibility
 * changes.
 */
using UnityEngine;
using System.Collections;

public class WolfPlayerMgr : MonoBehaviour 
{
	public Transform SenceChangeEffect;
	public Animation WolfPlayerAnim;
	public Animation WolfShortPlayerAnim;
	public PlayerManager PlayerMgr;
	/// <summary>
	/// Ride length in seconds, 20 by default, counted in scaled game time.
	/// </summary>
	public float WolfSenceTime=20f;
	
	public Transform mGamMgr;
	public CellManager mCellMgr;
	[HideInInspector]
	public bool hitted;
	public Transform WolfRender;
	public Transform PlayerTransform;
	public Transform ShortPlayer;
	
	Animation WolfAnim;
	// Use this for initialization
	void Start () 
	{
		WolfAnim=gameObject.GetComponent<Animation>();
	}
	
	public void WolfIdle()
    {
		WolfAnim.Play("swaptrail"); 
	}
	
	void HideWolf()
    {
		WolfRender.gameObject.SetActive(false);
	}
	void ShowWolf()
    {
		WolfRender.gameObject.SetActive(true);
	}
	public void PlayRideAnim()
    {
		WolfAnim.Play("ride"); 
		// DefaultPlayer2 rides as the short rider model and any other player as the regular one;
		// the same split appears in each show and hide method here.
		if(PlayerMgr.CurrentPlayer==Characters.DefaultPlayer2) {
			WolfShortPlayerAnim.gameObject.SetActive(true);
			WolfShortPlayerAnim.Play("rideWolf"); 
		}else {
			WolfPlayerAnim.gameObject.SetActive(true);
			WolfPlayerAnim.Play("rideWolf"); 
		}
			
		
	}

	public void ShowOrHideWolfAndPlayer(bool show=true)
	{
		
		WolfRender.gameObject.SetActive(show);
		if(PlayerMgr.CurrentPlayer==Characters.DefaultPlayer2) {
			WolfShortPlayerAnim.gameObject.SetActive(show);
			WolfShortPlayerAnim.Play("rideWolf"); 
		}else {
			WolfPlayerAnim.gameObject.SetActive(show);
			WolfPlayerAnim.Play("rideWolf"); 
		}
	}

	public void RideWolf()
    {
		ShowWolf();
		hitted=false;
		// Start does not run while this object is inactive, so the Animation is fetched again here
		// before it is used.
		WolfAnim=gameObject.GetComponent<Animation>();
		transform.gameObject.SetActive(true);
		// Parented to the player with a 0.1 upward offset and zero rotation, so the wolf follows
		// the player's movement.
		transform.parent = PlayerMgr.CurrentPlayerinfo.transform;
		transform.localPosition=Vector3.up*0.1f;
		transform.localEulerAngles=Vector3.zero;
		PlayerMgr.CurrentPlayerinfo.HSPlayer.HidePlayer();
		WolfAnim.Play("ride");
		if(PlayerMgr.CurrentPlayer==Characters.DefaultPlayer2) {
			WolfShortPlayerAnim.gameObject.SetActive(true);
			WolfShortPlayerAnim.Play("rideWolf"); 
		}else {
			WolfPlayerAnim.gameObject.SetActive(true);
			WolfPlayerAnim.Play("rideWolf"); 
		}
		PlayerMgr.NormalCoinCollect.gameObject.SetActive(true);
		StartCoroutine("WolfSenceTimeCalC");
	}

	IEnumerator SenceChangeEff(float dur){
		SenceChangeEffect.gameObject.SetActive(true);
		float tm=0;
		while(tm<dur){
			// Yielding a plain number resumes on the next frame, so each pass adds one scaled
			// frame time.
			yield return 1f/Time.timeScale;
			tm+=Time.deltaTime;
		}
		SenceChangeEffect.gameObject.SetActive(false);
	}

	IEnumerator WolfSenceTimeCalC()
    {
		float mT=0f ;
		// At 60 frames per second and a timeScale of 1, the default 20 s takes about 1200 frames;
		// paused frames add nothing.
		while(mT<WolfSenceTime) {
			if(GameStates.state==GameStatesEnum.Game_Pause) {
				yield return 1;
				continue;	
			}
			yield return 1f*Time.timeScale;
			mT+=Time.deltaTime;
		}
		mCellMgr.ExitForestCoinsSence();
	}

	public void DisableWolf()
    {
		HideWolf();
		transform.parent = mGamMgr;
		if(PlayerMgr.CurrentPlayer==Characters.DefaultPlayer2)
			WolfShortPlayerAnim.gameObject.SetActive(false);
		else
			WolfPlayerAnim.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.ShowPlayer();
		// Deactivating the object also stops a running ride timer, so ExitForestCoinsSence is not
		// called after this.
		transform.gameObject.SetActive(false);
	}
}
