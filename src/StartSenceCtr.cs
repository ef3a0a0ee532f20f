/*
 * Plays the level's opening sequence whenever enabled. Start caches the Animation of the start
 * cell held by the CellManager-tagged object. The coroutine shows the king, holds the player at
 * speed 0 for a moment, opens the door, restores level speed, and plays a random chase sound after
 * the light animation.
 */
using UnityEngine;
using System.Collections;

public class StartSenceCtr : MonoBehaviour {
	public PlayerManager PlayerMgr;
	public bool LookAtPlayer;
	Animation StartAnim;
	GameObject StartRoad;
	// Use this for initialization
	void Start () {
		StartRoad = GameObject.FindGameObjectWithTag ("CellManager").GetComponent<CellManager> ().StartCell;
		StartAnim = StartRoad.GetComponent<Animation> ();
	}

	private void OnEnable()
	{
		LookAtPlayer = false;
		StartCoroutine ("StartSence");
	}

	IEnumerator StartSence()
	{
		PlayerMgr.king.gameObject.SetActive (true);
		PlayerMgr.king.gameObject.GetComponent<SmoothFollow> ().enabled = true;
		PlayerMgr.king.gameObject.GetComponent<Rigidbody> ().useGravity = true;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0;
		yield return new WaitForSeconds(1.0f/Time.timeScale);
		StartAnim ["door1"].speed = 2;
		StartAnim ["light1"].speed = 4;
		StartAnim.Play ("door1");
		SoundEffects.playSound ("sfx_door_open", false,false,false);
		PlayerMgr.CurrentPlayerinfo.Pr.speed = PlayerStats.Levelspeed;
		StartAnim.PlayQueued ("light1");
		yield return new WaitForSeconds(StartAnim ["light1"].length/Time.timeScale);

		string name = "sfx_joffrey_chase_";
		// ID is 1 to 5: for example 3+98=101, 101%5=1, plus 1 gives 2.
		int ID = (Random.Range(1,6)+Random.Range(1,100))%5+1;
		name += ID.ToString();
		SoundEffects.playSound (name, false, false, false);

		this.enabled = false;
	}
}
