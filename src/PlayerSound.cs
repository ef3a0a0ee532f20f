/*
 * Plays the player's sound effects through seven AudioSource components that Awake adds to this
 * GameObject: player, slide, blood, water, coin, power meter and chainsaw. Each play method sets
 * the clip on its channel and restarts it, so a new sound on a shared channel cuts off the one
 * before it. The power meter and chainsaw channels loop, and each has a guard so that repeated
 * calls do not restart the loop. Awake must run before any play method, because it replaces the
 * source fields.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
	public AudioClip music1;

	public AudioSource playerSound;
	public AudioClip playerJump_SoundClip;
	public AudioClip playerLand_SoundClip;
	public AudioClip deathbyCrash_SoundClip;
	public AudioClip deathbyFall_SoundClip;
	public AudioClip deathbyEat_SoundClip;

	public AudioSource slideSound;
	public AudioClip slide_SoundClip;

	public AudioSource bloodSound;
	public AudioClip squash1;
	public AudioClip squash2;

	public AudioSource waterSound;
	public AudioClip waterSquash;
	
	public AudioSource coinSound;
	public AudioClip coinPickup_SoundClip;

    public AudioSource powermeterSound;
    public AudioClip powermeter_SoundClip;

    public AudioClip zombie_ambient, zombie_grunt,
		          female_zombie_ambient, female_zombie_grunt;

	/// <summary>
	/// Awake copies this value into each new source's volume when the source is created.
	/// </summary>
	public static float overAllVolume = 1f;
	public static float musicVolume = 1f;
	
	public AudioSource chainsawSound;
	public AudioClip chainsawRunning, chainsawHit;

	/// <summary>
	/// Also clears powermeterSound_started, so the next StartPowermeterSound call plays again
	/// instead of being skipped by its guard.
	/// </summary>
	public void StopAllSound()
	{
		playerSound.Stop ();
		slideSound.Stop ();
		bloodSound.Stop ();
		chainsawSound.Stop ();
        powermeterSound.Stop();
		powermeterSound_started = false;
		waterSound.Stop ();
	}

	public void PlayerSquashSound()
	{
		bloodSound.clip = squash1;
		bloodSound.Play ();
	}
	//PLAYER SOUNDS
	public void PlayJumpSound ()
	{
		playerSound.clip = playerJump_SoundClip;
		playerSound.Play ();
	}
	/// <summary>
	/// Shares playerSound with the jump, land, scream and splash sounds, so any of them interrupts
	/// whichever of these was playing.
	/// </summary>
	public void PlayCrashSound()
	{
		playerSound.clip = deathbyCrash_SoundClip;
		playerSound.Play ();
	}
	/// <summary>
	/// Plays waterSquash on playerSound, not on waterSound.
	/// </summary>
	public void PlayWaterSplashSound()
	{
		playerSound.clip = waterSquash;
		playerSound.Play ();
	}
	public void PlayScreamSound()
	{
		playerSound.clip = deathbyFall_SoundClip;
		playerSound.Play ();
	}
	public void PlayLandSound ()
	{
		playerSound.clip = playerLand_SoundClip;
		playerSound.Play ();
	}


	//PLAYER SLIDE SOUND
	public void PlaySlideSound ()
	{
		slideSound.clip = slide_SoundClip;
		slideSound.Play ();
	}

	/// <summary>
	/// Starts the loop only while the channel is silent, so a per-frame call keeps a single loop
	/// running. A hit clip that is still playing blocks the loop until the hit ends.
	/// </summary>
	public void PlayChainsawRunning()
	{
		if(!chainsawSound.isPlaying){
			chainsawSound.clip = chainsawRunning;
			chainsawSound.loop = true;
			chainsawSound.Play();
		}
	}
	
	/// <summary>
	/// Turns looping off so the hit plays once. After it ends, the next PlayChainsawRunning call
	/// switches back to the running loop.
	/// </summary>
	public void PlayChainsawHit()
	{
		chainsawSound.clip = chainsawHit;
		chainsawSound.loop = false;
		chainsawSound.Play();
	}
	
	//Powermeter Sound
	private bool powermeterSound_started = false; //whether sound has started
	/// <summary>
	/// Static, so every PlayerSound instance shares one start time.
	/// </summary>
	private static float powermeterSound_startTime;
	

	/// <summary>
	/// Uses its own flag instead of isPlaying, so calls made after the loop has started do nothing
	/// until StopPowermeterSound or StopAllSound clears the flag.
	/// </summary>
	public void StartPowermeterSound(){
		if(!powermeterSound_started){
			powermeterSound.Play();
			powermeterSound_started = true;
			powermeterSound_startTime = Time.time;
		}
	}
	
	public void StopPowermeterSound(){
		powermeterSound.Stop ();
		powermeterSound_started = false;
	}


	void Awake ()
	{
		// AddComponent replaces any AudioSource assigned in the Inspector. The clips assigned here
		// come from the serialized clip fields.
		playerSound = gameObject.AddComponent<AudioSource> ();
		playerSound.clip = playerLand_SoundClip;
		playerSound.volume = overAllVolume;
		playerSound.loop = false;

		slideSound = gameObject.AddComponent<AudioSource> ();
		slideSound.clip = slide_SoundClip;
		slideSound.volume = overAllVolume;


		bloodSound = gameObject.AddComponent<AudioSource> ();
		bloodSound.clip = squash1;
		bloodSound.volume = overAllVolume;
		
		waterSound = gameObject.AddComponent<AudioSource> ();
		waterSound.clip = waterSquash;
		waterSound.volume = overAllVolume;
		
		coinSound = gameObject.AddComponent<AudioSource> ();
		// A pitch of 0.1 plays the coin clip at a tenth of its normal pitch and speed.
		coinSound.pitch = 0.1f;
		coinSound.clip = coinPickup_SoundClip;
		coinSound.volume = overAllVolume;
		coinSound.loop = false;

        powermeterSound = gameObject.AddComponent<AudioSource>();
        powermeterSound.clip = powermeter_SoundClip;
        powermeterSound.volume = overAllVolume;
		powermeterSound.loop = true;
		// Keeps the meter silent until StartPowermeterSound plays it.
		powermeterSound.playOnAwake = false;

		chainsawSound = gameObject.AddComponent<AudioSource>();
		chainsawSound.clip = chainsawRunning;
		chainsawSound.volume = overAllVolume;
		chainsawSound.loop = true;
	}

	// Use this for initialization
	void Start ()
	{

	}
}
