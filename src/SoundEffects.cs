/*
 * Plays sound effects and music through static calls backed by five AudioSources that Awake adds
 * to this object: two for effects, one for coin pickups and two looping music sources. Effect
 * clips are loaded once from Resources into a name-keyed dictionary, while music clips are loaded
 * by path on demand. Awake must run before any static method, since the sources are null until
 * then.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sound effects.
/// </summary>
public class SoundEffects : MonoBehaviour {
    
	/// <summary>
	/// Set by the last instance to run Awake; the AudioSources it creates live in the static
	/// fields.
	/// </summary>
	public static SoundEffects Instance;
	
	void Awake()
	{
		Instance = this;
		asSound1 = gameObject.AddComponent<AudioSource>();
		asSound1.playOnAwake = false;
		asSound1.loop = false;
		
		asSound2 = gameObject.AddComponent<AudioSource>();
		asSound2.playOnAwake = false;
		asSound2.loop = false;

		asSoundCoins = gameObject.AddComponent<AudioSource>();
		asSoundCoins.playOnAwake = false;
		asSoundCoins.loop = false;
		
		asMusicSlow = gameObject.AddComponent<AudioSource>();
		asMusicSlow.playOnAwake = false;
		asMusicSlow.loop = true;
		
		asMusicFast = gameObject.AddComponent<AudioSource>();
		asMusicFast.playOnAwake = false;
		asMusicFast.loop = true;
  
		 // Load audios
        UnityEngine.Object[] audios = Resources.LoadAll("Sounds/Sound", typeof(AudioClip));
 		// Keyed by asset name; two clips with the same name make Dictionary.Add throw.
 		foreach (Object audio in audios)
			dictionarySounds.Add(audio.name, (AudioClip)audio);

	    // Saved volumes default to 1.0 when no preference exists.
	    asMusicSlow.volume = SPPrefs.GetFloat("MusicVolume", 1.0f);
		asMusicFast.volume = asMusicSlow.volume;
		
		float volume = SPPrefs.GetFloat("SoundVolume", 1.0f);
		SetSoundVolume(volume);
	}

	public static AudioSource asSound1 = null;
	private static AudioSource asSound2 = null;
	private static AudioSource asSoundCoins = null;
	public static AudioSource asMusicSlow = null;
	private static AudioSource asMusicFast = null;
	private static Dictionary<string, AudioClip> dictionarySounds = new Dictionary<string, AudioClip>();
	private static float LasttimeGetCoin = 0.0f;
	
	public static void playSound(string soundName, bool isOverlapped = false, bool needStop = false, bool loop = false)
	{
		AudioSource source = null;
		// isOverlapped picks the second source, so an effect can play without touching the one on
		// asSound1.
		if(isOverlapped)
			source = asSound2;
		else
			source = asSound1;
		if (soundName == "sfx_coin_pickup") {
			source = asSoundCoins;
			source.volume = 0.7f;
			// Pickups under 0.4 s apart raise pitch by 0.1 up to 3.5, then by 0.01, and reset it
			// to 1.0 once it passes 3.55; from 1.0, about 25 quick pickups reach 3.5.
			if (Time.time - LasttimeGetCoin < 0.4f) {
				if (source.pitch < 3.5f)
					source.pitch += 0.1f;
				else if (source.pitch < 3.55f)
					source.pitch += 0.01f;
				else
					source.pitch = 1.0f;
			} else {
				source.pitch = 1.0f;
			}
			LasttimeGetCoin = Time.time;
		} else {
			source.pitch = 1.0f;
		}
		source.loop = loop;
		// needStop assigns the clip and uses Play, so loop applies and Stop can cut it; otherwise
		// PlayOneShot layers the clip over whatever is playing. An unknown soundName throws
		// KeyNotFoundException.
		if(needStop) {
			source.clip = dictionarySounds[soundName];
			source.Play();
		}
		else
			source.PlayOneShot(dictionarySounds[soundName]);
	}

	public static void StopSound()
	{
		if(asSound2.isPlaying || asSound1.isPlaying)
		{
			asSound2.Stop();
			asSound1.Stop();
			asSoundCoins.Stop();
		}
	}

	public static void playMusic(string musicName)
	{
		asMusicSlow.clip = (AudioClip)Resources.Load ("Sounds/Music/" + musicName);
		asMusicSlow.loop = true;
		asMusicSlow.Play();
		// Frees clips that are no longer referenced after the clip swap.
		Resources.UnloadUnusedAssets();
	}

	public static void PauseMusic() 
	{
		if(asMusicSlow.isPlaying)
			asMusicSlow.Pause();
	}

	public static void PlayBGMusic()
	{
		asMusicSlow.Stop();
		asMusicFast.Stop();
		asMusicSlow.clip = (AudioClip)Resources.Load("Sounds/Music/GameOfThrones_Runner");
		asMusicSlow.loop = true;
		asMusicSlow.volume = SPPrefs.GetFloat("MusicVolume", 1.0f);
		asMusicSlow.Play();
		Resources.UnloadUnusedAssets();
		SetSoundVolume(SPPrefs.GetFloat("SoundVolume", 1.0f));
	}
	
	public static void PlayGameMusic()
	{
		asMusicSlow.Stop();
		asMusicFast.Stop();
		asMusicFast.clip = (AudioClip)Resources.Load("Sounds/Music/music_track_fast");
		asMusicFast.loop = true;
    asMusicFast.volume = SPPrefs.GetFloat("MusicVolume", 1.0f);
		asMusicFast.Play();
		Resources.UnloadUnusedAssets();
	}

	public static void SetMusicVolume(float val) 
	{
		asMusicSlow.volume = val;
	}

	public static void SetSoundVolume(float val) 
	{
		asSound1.volume = val;
		asSound2.volume = val;
		asSoundCoins.volume = val;
	}
	
	public static void StopBGMusic()
	{
		asMusicSlow.Stop();
	}
}
