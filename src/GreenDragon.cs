/*
 * Runs the green dragon power-up. Enabling the component raises the level speed by 1.5, pauses
 * StaticVars calculation and starts a lava or normal flight, chosen by the lava scene flag. The
 * flight holds the death trigger on GodLayer in DRAGON_MODE until the player covers Distance, then
 * divides the speed back and resumes calculation. After blinking GodAffectMaterial for four
 * seconds it restores normal mode, clears CurrentEnableChest and disables itself. ResetDragon ends
 * the sequence early, with speedUp telling it whether the speed is still raised.
 */
using System;
using System.Collections;
using UnityEngine;


public class GreenDragon : Dragon
{
    private const int GodLayer = 17;
    private const int DeathLayer = 18;
    private const int PlayerLayer = 9;
    public Material mRedDragon;
    public Material mGreenDragon;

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
    /// True between the speed increase in OnEnable and the division at the end of a flight.
    /// </summary>
    bool speedUp = false;

    /// <summary>
    /// Resets the tweens and stops every coroutine, so no loop keeps forcing GodLayer or
    /// DRAGON_MODE. It then restores the layer, equip mode, jump limit, calculation, red material
    /// and full blink alpha.
    /// </summary>
    public override void ResetDragon()
    {
		dLavactr.ResetDragon();
		dctr.ResetDragon();
		
        StopAllCoroutines();

        dLavactr.ResetDragon();
        dctr.ResetDragon();
        ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
        TouchScreen.JumpLimit = false;
        StaticVars.Instance.ContinueCalc();
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
        PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;

        mLavaDragonBody.gameObject.SetActive(false);
        mNormalDragonBody.gameObject.SetActive(false);
        LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mRedDragon;
        GodAffectMaterial.color = new Color(GodAffectMaterial.color.r,
                                          GodAffectMaterial.color.g,
                                          GodAffectMaterial.color.b, 1);
        // Guarded by enabled, and by speedUp because EnableGreenDragon already divides the speed
        // when the flight completes. ChestMgr disables the component before it calls this, so there
        // the guard skips.
        if (enabled)
        {
            this.enabled = false;
            if (speedUp)
            {
                PlayerStats.Levelspeed /= 1.5f;
                PlayerStats.speedchanged = true;
            }
        }

    }

    /// <summary>
    /// There are three outcomes. DamageLock with GOD_MODE ends god mode and starts a flight.
    /// DamageLock in any other mode logs currentDamage and disables the component with no speed
    /// change. No DamageLock starts a flight directly. Both starting paths hide UiKing and raise
    /// the speed, e.g. 10 to 15.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();
        if (PlayerMgr.DamageLock)
        {
            if (PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE)
            {
                PlayerMgr.GodBehavius.gameObject.GetComponent<GodBehavious>().OnDisableGodeMode();

                if (PlayerMgr.CurrentPlayerinfo.Pr.cellManager.LavaSenceEnabled)
                {
                    StartCoroutine("GLavaDragon");
                }
                else
                {
                    StartCoroutine("DraGonMode");
                }

                PlayerMgr.UiKing.gameObject.SetActive(false);
                StaticVars.Instance.PauseCalc();
                PlayerStats.Levelspeed *= 1.5f;
                PlayerStats.speedchanged = true;
                speedUp = true;
                return;
            }
            else
            {
                Debug.LogError("DAMAGE ===== " + PlayerMgr.currentDamage);
                this.enabled = false;
                return;
            }
        }
        else
        {

            if (PlayerMgr.CurrentPlayerinfo.Pr.cellManager.LavaSenceEnabled)
            {
                StartCoroutine("GLavaDragon");
            }
            else
            {
                StartCoroutine("DraGonMode");
            }

            PlayerMgr.UiKing.gameObject.SetActive(false);
            StaticVars.Instance.PauseCalc();
            PlayerStats.Levelspeed *= 1.5f;
            PlayerStats.speedchanged = true;
            speedUp = true;
        }
    }

    /// <summary>
    /// Waits one frame per check until the state is Game; Unity treats any yielded value that is
    /// not a yield instruction as a one-frame wait, so pause and play wait alike.
    /// </summary>
    IEnumerator WaitforStartMove()
    {
        while (GameStates.state != GameStatesEnum.Game)
        {
            if (GameStates.state == GameStatesEnum.Game_Pause)
            {
                yield return 1;
            }
            else
            {
                yield return 1f * Time.timeScale;
            }
        }
    }
    /// <summary>
    /// JumpLimit and GodLayer are set before waiting for the Game state, so protection also covers
    /// the wait. The first blink runs alongside the flight; the second is awaited, so cleanup
    /// follows it.
    /// </summary>
    IEnumerator GLavaDragon()
    {
        TouchScreen.JumpLimit = true;
        LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mGreenDragon;
        PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
        PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
        yield return StartCoroutine("WaitforStartMove");
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);

        StartCoroutine("chaneColor", 2.0f);
        // Parents the lava dragon to the player with zero local rotation, 0.7 units above the
        // player's origin.
        LavaDragonObj.parent = PlayerMgr.CurrentPlayerinfo.transform;
        LavaDragonObj.localEulerAngles = Vector3.zero;
        LavaDragonObj.localPosition = Vector3.up * 0.7f;
        yield return StartCoroutine("EnableLavaDragon", Distance);
        StaticVars.Instance.ContinueCalc();
        yield return StartCoroutine("chaneColor", 4.0f);
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);

        PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
        mLavaDragonBody.gameObject.SetActive(false);
        mNormalDragonBody.gameObject.SetActive(false);
        LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mRedDragon;


        ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
        TouchScreen.JumpLimit = false;
        SoundEffects.StopSound();
        enabled = false;
    }

    /// <summary>
    /// Uses the same order as GLavaDragon for the normal dragon; its cleanup swaps mDragon's
    /// material back to red instead of hiding the dragon bodies.
    /// </summary>
    IEnumerator DraGonMode()
    {
        TouchScreen.JumpLimit = true;

        PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;//start tilt
        PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
        yield return StartCoroutine("WaitforStartMove");
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
        StartCoroutine("chaneColor", 2.0f);
        yield return StartCoroutine("EnableGreenDragon", Distance);
        StaticVars.Instance.ContinueCalc();
        yield return StartCoroutine("chaneColor", 4.0f);
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
        PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
        mDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mRedDragon;
        ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
        TouchScreen.JumpLimit = false;
        SoundEffects.StopSound();
        enabled = false;



    }

    /// <summary>
    /// Loops until currentDistance has grown by dis; from 480 with dis 100 it stops at 580. Paused
    /// frames skip the timers, so flaps come every 1.5 and screams every 3 unpaused seconds. At the
    /// end it undoes the 1.5 factor and clears speedUp, so ResetDragon will not divide again.
    /// </summary>
    IEnumerator EnableGreenDragon(float dis)
    {
        mDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mGreenDragon;


        // The argument is divided by Time.timeScale, so at timeScale 0.5 it passes 4 rather than
        // 2.
        dctr.OnCatchClick(2f/Time.timeScale);
        SoundEffects.playSound("sfx_dragon_scream", false);
		
        string SoundName = "sfx_dragon_wing_flap_";
        // The sum is 1 to 102, and mod 3 plus 1 gives 1, 2 or 3; for example 3 + 10 = 13, and 13 %
        // 3 + 1 = 2 picks flap sound 2.
        int Id = (UnityEngine.Random.Range(1, 4) + UnityEngine.Random.Range(0, 100)) % 3 + 1;
        SoundName += Id.ToString();
        float swingTime = 0;
        float screamTime = 0;
        int startDistance = PlayerStats.currentDistance;
        while (PlayerStats.currentDistance - startDistance < dis)
        {
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
	            yield return 1f*Time.timeScale;
	            // Reassigned on every unpaused frame, so a change made elsewhere to the layer or
	            // equip mode lasts at most one frame during the flight.
	            PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
	            PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
	            swingTime += Time.deltaTime;
	            screamTime += Time.deltaTime;
	            if (swingTime >= 1.5)
	            {
	                SoundEffects.playSound(SoundName, false);
	                swingTime = 0;
	            }
	            if (screamTime >= 3)
	            {
	                SoundEffects.playSound("sfx_dragon_scream", true);
	                screamTime = 0;
	            }
			}
        }

        dctr.OnPutClick(1);
        PlayerStats.Levelspeed /= 1.5f;
       PlayerStats.speedchanged = true;
        speedUp = false;
        SoundEffects.playSound("sfx_dragon_scream", true);
    }



    /// <summary>
    /// The lava version of EnableGreenDragon, with the same distance loop and timers; its landing
    /// call gets 0.5 / Time.timeScale, which is 1 at timeScale 0.5.
    /// </summary>
    IEnumerator EnableLavaDragon(float dis)
    {
        LavaDragon.gameObject.GetComponent<SkinnedMeshRenderer>().material = mGreenDragon;

        dLavactr.OnCatchClick(1f/Time.timeScale);
        SoundEffects.playSound("sfx_dragon_scream", false);
		
        string SoundName = "sfx_dragon_wing_flap_";
        int Id = (UnityEngine.Random.Range(1, 4) + UnityEngine.Random.Range(0, 100)) % 3 + 1;
        SoundName += Id.ToString();
        float swingTime = 0;
        float screamTime = 0;
        int startDistance = PlayerStats.currentDistance;
        while (PlayerStats.currentDistance - startDistance < dis)
        {
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
	            yield return 1f*Time.timeScale;
	            PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
	            PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.DRAGON_MODE);
	            swingTime += Time.deltaTime;
	            screamTime += Time.deltaTime;
	            if (swingTime >= 1.5)
	            {
	                SoundEffects.playSound(SoundName, false);
	                swingTime = 0;
	            }
	            if (screamTime >= 3)
	            {
	                SoundEffects.playSound("sfx_dragon_scream", true);
	                screamTime = 0;
	            }
			}
        }

        dLavactr.OnPutClick(0.5f/Time.timeScale);
        PlayerStats.Levelspeed /= 1.5f;
        PlayerStats.speedchanged = true;
        speedUp = false;
        SoundEffects.playSound("sfx_dragon_scream", true);
    }

    /// <summary>
    /// Blinks for dur seconds of unpaused time, cycling blinkFrame through 0 to 39: frames 0 to 19
    /// use alpha 0.2 and frames 20 to 39 use alpha 1. Alpha returns to 1 at the end.
    /// </summary>
    IEnumerator chaneColor(float dur)
    {
        float time = 0f;
        int blinkFrame = 0;
        float Apha = 0;
        while (time < dur)
        {
			if(GameStates.state==GameStatesEnum.Game_Pause){
				yield return 1;
			}else{
	            blinkFrame %= 40;
	            if (blinkFrame < 20)
	            {
	                Apha = 0.2f;
	            }
	            else
	            {
	                Apha = 1f;
	            }
	            GodAffectMaterial.color = new Color(GodAffectMaterial.color.r,
	                                              GodAffectMaterial.color.g,
	                                              GodAffectMaterial.color.b,
	                                              Apha);
	            blinkFrame++;
	            PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
	            // During the first blink this runs alongside the flight loop, so both write the
	            // equip mode each frame: GOD_MODE here and DRAGON_MODE there.
	            PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
	            time += Time.deltaTime;
	            yield return 1f*Time.timeScale;
			}
        }
        GodAffectMaterial.color = new Color(GodAffectMaterial.color.r,
                                          GodAffectMaterial.color.g,
                                          GodAffectMaterial.color.b, 1);
    }
}
