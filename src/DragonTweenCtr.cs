/*
 * Runs the dragon sequence that lifts the runner and sets it down again. CatchPlayr hides the real
 * player, shows a held model, doubles the coin collector's height and tightens the camera's height
 * lag. PutDownPlayr undoes those steps, while ResetDragon restores the saved gravity and the
 * original collector scale outright. Flight is a TweenTransform moved between pairs of transforms,
 * and catch and put-down clips play on this object's Animation.
 */
using UnityEngine;



public class DragonTweenCtr : MonoBehaviour {
	public TweenTransform TwTs;
	public Transform Player;
	public Transform ShortPlayer;
	public Transform[] DownFlyTs= new Transform[2];
	public Transform[] UpFlyTs = new Transform[2];
	public Transform Dragonfoot;
	
	public PlayerManager PlayerMgr;
	
 
	public string dragonAnimName;
	private Animation anim;
	private Animation DragonAnim;
	private float savedGravity = 10;
	private Vector3 originalCollectorScale;
	
	public string CatchPlayerAnimName;
	public string PutDownPlayerAnimaName;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		// Start needs Dragonfoot's parent to carry an Animation with a clip named dragonAnimName;
		// that clip's speed is set once to 1.25.
		DragonAnim = Dragonfoot.parent.gameObject.GetComponent<Animation>();
		DragonAnim[dragonAnimName].speed =1.25f;
		// Kept so ResetDragon can restore the scale even if catch and put-down calls were not
		// paired.
		originalCollectorScale = PlayerMgr.NormalCoinCollect.transform.localScale;
	}
	
	public void OnCatchClick(float speed=1)
	{
		Dragonfoot.parent.gameObject.SetActive(true);
		anim.Play(CatchPlayerAnimName);
		anim[CatchPlayerAnimName].speed = speed;
			
	}
	
	public void OnPutClick(float Speed=1)
	{
		Dragonfoot.parent.gameObject.SetActive(true);
		anim[PutDownPlayerAnimaName].speed =Speed;
		anim.Play(PutDownPlayerAnimaName);
	}
	public void UpFly()
	{
		 
		if(UpFlyTs[0]!=null && UpFlyTs[1]!=null)
		{
			TwTs.Reset();
			TwTs.from = UpFlyTs[0];
			TwTs.to = UpFlyTs[1];
			TwTs.Play(true);
			TwTs.callWhenFinished = null;
		}
	}
	public void DoewFly()
	{
		if(DownFlyTs[0]!=null && DownFlyTs[1]!=null)
		{
			TwTs.Reset();
			TwTs.from = DownFlyTs[0];
			TwTs.to = DownFlyTs[1];
			TwTs.Play(true);
			// When the downward tween ends, UpFly is named as the follow-up; UpFly clears the
			// callback, so the chain stops after one rise.
			TwTs.callWhenFinished = "UpFly";
		}
	}
	public void CatchPlayr()
	{
		// DefaultPlayer2 gets the shorter held model.
		if(PlayerMgr.CurrentPlayer == Characters.DefaultPlayer2)
			ShortPlayer.gameObject.SetActive(true);
		else
			Player.gameObject.SetActive(true);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.HidePlayer();
		
		savedGravity = PlayerMgr.tempGravity;
		Vector3 collectorScale = PlayerMgr.NormalCoinCollect.transform.localScale;
		// This is doubled here and halved in PutDownPlayr, so a catch followed by a put-down
		// returns the y scale to where it was, e.g. 1 to 2 and back to 1.
		collectorScale.y *= 2;
		PlayerMgr.NormalCoinCollect.transform.localScale = collectorScale;
		PlayerMgr.CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.001f;
		TouchScreen.startCtr = true;
	}
	public void PutDownPlayr()
	{
        Player.gameObject.SetActive(false);
		ShortPlayer.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.ShowPlayer();
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
		TouchScreen.JumpLimit = false;
		Vector3 collectorScale = PlayerMgr.NormalCoinCollect.transform.localScale;
		collectorScale.y /= 2;
		PlayerMgr.NormalCoinCollect.transform.localScale = collectorScale;
		PlayerMgr.CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.3f;
		TouchScreen.startCtr = true;

	}
	public void HideDragon()
	{
		Dragonfoot.parent.gameObject.SetActive(false);
		
	}
	public void ResetDragon()
	{
		//reset player
		Player.gameObject.SetActive(false);
		ShortPlayer.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.ShowPlayer();
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
		PlayerMgr.CurrentPlayerinfo.Thpctr.gravity = savedGravity;
		PlayerMgr.NormalCoinCollect.transform.localScale = originalCollectorScale;
		HideDragon();
	}
	public void PutDownPlayrAnim()
	{
		Dragonfoot.parent.gameObject.SetActive(true);
		anim.Play(PutDownPlayerAnimaName);
	}
	public void CatchPlayerAnim()
	{
		Player.gameObject.SetActive(false);
		Dragonfoot.parent.gameObject.SetActive(true);
		anim.Play(CatchPlayerAnimName);
		anim[CatchPlayerAnimName].speed = 2;
	}
}
