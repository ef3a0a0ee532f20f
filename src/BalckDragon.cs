/*
 * Runs the black dragon power-up. Enabling the component raises the level speed by 1.5 and starts
 * one of two flight coroutines, picked by the lava scene flag. Each flight waits for the Game
 * state and keeps the death trigger on GodLayer until the player has covered Distance. It then
 * divides the speed back, resumes calculation and blinks GodAffectMaterial for four seconds.
 * Finally it restores normal mode and disables itself. ResetDragon cuts the sequence short and
 * restores the same shared state, and speedUp keeps the 1.5 factor from being undone twice.
 */
using System;
using System.Collections;
using UnityEngine;

public class BalckDragon : Dragon
{
    private const int GodLayer = 17;
    private const int DeathLayer = 18;
    private const int PlayerLayer = 9;

	public Material mRedDragon;
	public Material mBlackDragon;
	
	public Transform mDragon;
	public Transform LavaDragon;
	public Transform LavaDragonObj;

	public DragonTweenCtr dLavactr;
	public DragonTweenCtr dctr;
	public PlayerManager PlayerMgr;
	public Material GodAffectMaterial;
	
	public Transform mLavaDragonBody;
	public Transform mNormalDragonBody;
	/// <summary>
	/// Set when OnEnable raises the speed and cleared when a flight divides it back; ResetDragon
	/// reads it to know whether the division is still owed.
	/// </summary>
	bool speedUp=false;

	/// <summary>
	/// Coroutines are stopped first because the flight and blink loops reassign the death trigger
	/// layer and equip mode every frame, which would overwrite the values restored below.
	/// </summary>
	public override void ResetDragon(){
		StopAllCoroutines();

		dLavactr.ResetDragon();
		dctr.ResetDragon();
		ChestMgr.Instance.CurrentEnableChest=ChestType.NONE;
		TouchScreen.JumpLimit=false;
		StaticVars.Instance.ContinueCalc();
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
		PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;

		mLavaDragonBody.gameObject.SetActive(false);
		mNormalDragonBody.gameObject.SetActive(false);
		LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mRedDragon;
		GodAffectMaterial.color=new Color(GodAffectMaterial.color.r,
		                                  GodAffectMaterial.color.g,
		                                  GodAffectMaterial.color.b,1);
		// The level speed is divided only while the component is still enabled and the flight has
		// not divided it yet (EnableBlackDragon divides once the distance is covered), so one run
		// never divides twice.
		if(enabled){
			if(speedUp){
				PlayerStats.Levelspeed/=1.5f;
				PlayerStats.speedchanged=true;	
			}
			this.enabled=false;
		}

	}

	/// <summary>
	/// Enabling the component is the trigger. With DamageLock set, a flight starts only from
	/// GOD_MODE, whose behaviour is switched off first; in any other mode it logs currentDamage and
	/// disables itself without touching speed. Both starting paths pause StaticVars calculation,
	/// which the flight resumes, and raise the speed, e.g. 10 becomes 15.
	/// </summary>
	void OnEnable () {
		StopAllCoroutines();
		if(PlayerMgr.DamageLock){
			if(PlayerStatusMachine.CurrentEquip==PlayerEquipMode.GOD_MODE){
				PlayerMgr.GodBehavius.gameObject.GetComponent<GodBehavious>().OnDisableGodeMode();

				if(PlayerMgr.CurrentPlayerinfo.Pr.cellManager.LavaSenceEnabled){
					StartCoroutine("GLavaDragon");
				}else{
					StartCoroutine("DraGonMode");
				}

				PlayerMgr.UiKing.gameObject.SetActive(false);
				StaticVars.Instance.PauseCalc();
				PlayerStats.Levelspeed*=1.5f;
				PlayerStats.speedchanged=true;
				speedUp=true;
				return;
			}else{
				Debug.LogError("DAMAGE ===== "+PlayerMgr.currentDamage);
				this.enabled=false;
				return;
			}
		}else{

			if(PlayerMgr.CurrentPlayerinfo.Pr.cellManager.LavaSenceEnabled){
				StartCoroutine("GLavaDragon");
			}else{
				StartCoroutine("DraGonMode");
			}
			
			PlayerMgr.UiKing.gameObject.SetActive(false);
			StaticVars.Instance.PauseCalc();
			PlayerStats.Levelspeed*=1.5f;
			PlayerStats.speedchanged=true;
			speedUp=true;
		}
	}

	/// <summary>
	/// Polls until the state is Game. Unity resumes a coroutine on the next frame for any yielded
	/// value that is not a yield instruction, so both branches wait one frame.
	/// </summary>
	IEnumerator WaitforStartMove(){
		while(GameStates.state!=GameStatesEnum.Game){
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
				yield return 1f * Time.timeScale;
			}
		}
	}
	/// <summary>
	/// JumpLimit and GodLayer are set before the wait, so protection also covers the wait. The
	/// two-second blink is started without yield and overlaps the flight. The four-second blink is
	/// awaited, so the cleanup below runs only after it ends.
	/// </summary>
	IEnumerator GLavaDragon(){
		TouchScreen.JumpLimit=true;
		LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mBlackDragon;
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled=true;
		PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
		yield return StartCoroutine("WaitforStartMove");
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
		
		StartCoroutine("chaneColor",2.0f);
		// Attaches the lava dragon to the player with no local rotation, 0.7 units above its
		// origin.
		LavaDragonObj.parent=PlayerMgr.CurrentPlayerinfo.transform;
		LavaDragonObj.localEulerAngles =Vector3.zero;
		LavaDragonObj.localPosition = Vector3.up*0.7f;
		yield return StartCoroutine("EnableLavaDragon",Distance);
		StaticVars.Instance.ContinueCalc();
		yield return StartCoroutine("chaneColor",4.0f);
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);

		PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
		mLavaDragonBody.gameObject.SetActive(false);
		mNormalDragonBody.gameObject.SetActive(false);
		LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mRedDragon;


		ChestMgr.Instance.CurrentEnableChest=ChestType.NONE;
		TouchScreen.JumpLimit=false;
		SoundEffects.StopSound();
		enabled=false;
	}

	/// <summary>
	/// Follows the same order as GLavaDragon for the normal dragon, but its cleanup only swaps
	/// mDragon's material back and does not hide the dragon bodies.
	/// </summary>
	IEnumerator DraGonMode(){
		TouchScreen.JumpLimit=true;

		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled=true;//start tilt
		PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
		yield return StartCoroutine("WaitforStartMove");
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
		StartCoroutine("chaneColor",2.0f);
		yield return StartCoroutine("EnableBlackDragon",Distance);
		StaticVars.Instance.ContinueCalc();
		yield return StartCoroutine("chaneColor",4.0f);
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
		PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
		mDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mRedDragon;
		ChestMgr.Instance.CurrentEnableChest=ChestType.NONE;
		TouchScreen.JumpLimit=false;
		SoundEffects.StopSound();
		enabled=false;
	}



	/// <summary>
	/// Flies until currentDistance has grown by dis; starting at 250 with dis 100, it ends at 350.
	/// Paused frames add nothing to the timers, so flaps come every 1.5 and screams every 3 seconds
	/// of unpaused play. At the end it undoes the 1.5 factor and clears speedUp.
	/// </summary>
	IEnumerator EnableBlackDragon(float dis){
		mDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mBlackDragon;
		dctr.OnCatchClick(2f);
		SoundEffects.playSound("sfx_dragon_scream",false);
		int startDistance= PlayerStats.currentDistance;
		string SoundName="sfx_dragon_wing_flap_";
		// Range(1,4) gives 1 to 3 and Range(0,100) gives 0 to 99, so the sum mod 3 plus 1 is 1, 2
		// or 3; for example 2 + 40 = 42, and 42 % 3 = 0 picks flap sound 1.
		int Id=(UnityEngine.Random.Range(1,4)+UnityEngine.Random.Range(0,100))%3+1;
		SoundName+=Id.ToString();
		float swingTime=0;
		float screamTime=0;
		while(PlayerStats.currentDistance-startDistance<dis){
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
				yield return 1f*Time.timeScale;
				swingTime+=Time.deltaTime;
				screamTime+=Time.deltaTime;
				if(swingTime>=1.5){
					SoundEffects.playSound(SoundName,false);
					swingTime=0;
				}
				if(screamTime>=3){
					SoundEffects.playSound("sfx_dragon_scream",true);
					screamTime=0;
				}
				// Reassigned on every unpaused frame, so any change made elsewhere to the layer or
				// equip mode lasts at most one frame during the flight.
				PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
				PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
			}
		}
		PlayerStats.Levelspeed/=1.5f;
		PlayerStats.speedchanged=true;
		speedUp=false;

		dctr.OnPutClick(1);
		SoundEffects.playSound("sfx_dragon_scream",false);
	}

	/// <summary>
	/// Uses the same distance loop and timers as EnableBlackDragon for the lava dragon; the catch
	/// argument is divided by Time.timeScale, giving 2 at timeScale 0.5.
	/// </summary>
	IEnumerator EnableLavaDragon(float dis){
		LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material=mBlackDragon;
		
		dLavactr.OnCatchClick(1f/Time.timeScale);
		SoundEffects.playSound("sfx_dragon_scream",false);
		string SoundName="sfx_dragon_wing_flap_";
		int Id=(UnityEngine.Random.Range(1,4)+UnityEngine.Random.Range(0,100))%3+1;
		SoundName+=Id.ToString();
		float swingTime=0;
		float screamTime=0;
		int startDistance=PlayerStats.currentDistance;
		while(PlayerStats.currentDistance-startDistance<dis){
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
				yield return 1f*Time.timeScale;
				PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
				PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
				swingTime+=Time.deltaTime;
				screamTime+=Time.deltaTime;
				if(swingTime>=1.5){
					SoundEffects.playSound(SoundName,false);
					swingTime=0;
				}
				if(screamTime>=3){
					SoundEffects.playSound("sfx_dragon_scream",true);
					screamTime=0;
				}
			}
		}
		PlayerStats.Levelspeed/=1.5f;
		PlayerStats.speedchanged=true;
		speedUp=false;

		dLavactr.OnPutClick(0.5f/Time.timeScale);
		SoundEffects.playSound("sfx_dragon_scream",false);
	}

	/// <summary>
	/// Blinks for dur seconds of unpaused time. blinkFrame cycles from 0 to 39: frames 0 to 19 use
	/// alpha 0.2 and frames 20 to 39 use alpha 1, so each phase lasts 20 frames whatever the frame
	/// rate. It holds GodLayer and GOD_MODE each frame and leaves alpha at 1.
	/// </summary>
	IEnumerator chaneColor(float dur){
		float time = 0f;
		int blinkFrame=0;
		float Apha=0;
		while(time<dur) {
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
				blinkFrame%=40;
				if(blinkFrame<20){
					Apha=0.2f;
				}else{
					Apha=1f;
				}
				GodAffectMaterial.color=new Color(GodAffectMaterial.color.r,
				                                  GodAffectMaterial.color.g,
				                                  GodAffectMaterial.color.b,
				                                  Apha);
				blinkFrame++;
				PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
				PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
				time+=Time.deltaTime;
				yield return 1f*Time.timeScale;
			}
		}
		GodAffectMaterial.color=new Color(GodAffectMaterial.color.r,
		                                  GodAffectMaterial.color.g,
		                                  GodAffectMaterial.color.b,1);
	}
}
