/*
 * Water drop trap. A player-layer entry during play starts two coroutines: one plays the water
 * death sound and applies fall-into-water damage at the end of the frame. The other shows a
 * WaterWave splash under the player for about two seconds. Quest-layer entries add to the run and
 * jump obstacle counts.
 */
using UnityEngine;
using System.Collections;

public class FallInToWaterTriger : MonoBehaviour {
		PlayerManager PlayerMgr;
		const int DeathLayer = 18;
		const int ArmorLayer = 19;
		const int PlayerLayer = 9; 
		const int GodLayer =17;
		const int QuestLayer = 22;
		public bool RoadEnd;
		public Transform WaterWave;
		// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (GameStates.state != GameStatesEnum.Game)
			return;
		if (other.gameObject.layer == QuestLayer) {
			QuestDataMgr.ObsOneRun ++;
			QuestDataMgr.TotalJumpObsNum ++;
		}
		if (other.gameObject.layer == PlayerLayer) {
			
			StartCoroutine("ApplyDamage");
			StartCoroutine("WaterAnim");
		} 
		
	}
	
	IEnumerator ApplyDamage()
	{
		SoundEffects.playSound("sfx_water_death", false, false, false);
		 
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.FALLINTOWATER,true);
				
	}
	IEnumerator WaterAnim()
	{
		yield return new WaitForEndOfFrame();
		float timed =0;
		Vector3 wavePosition= PlayerMgr.transform.position;
		// Keeps the wave's own height and takes only x and z from the player manager's position.
		wavePosition.y = WaterWave.position.y;
		WaterWave.position = wavePosition;
		WaterWave.gameObject.SetActive(true);
		// timed sums Time.deltaTime, so the wave stays for about two seconds of scaled game time.
		while(timed<2f)
		{
			// Unity treats a yielded number as a one-frame wait and ignores its value.
			yield return (1f/Time.timeScale);
			timed+=Time.deltaTime;
		}
		WaterWave.gameObject.SetActive(false);
	}
	
}
