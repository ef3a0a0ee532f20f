/*
 * Plays a road obstacle animation when a player-layer collider enters, with a matching sound, an
 * optional fading shadow and an optional spawned effect. OnTriggerEnter plays AnimName, or, when
 * randomAnim is set, picks AnimName or AnimName2 with even odds. It then starts coroutines by
 * name: WaitForAnimFinishedtoPlaySound times the sound by mType, IncreaseShadow fades the shadow
 * in, and WaitforPlayEffect1 or 2 clones the effect after the clip. OnEnable hides the shadow so
 * each reuse starts without it.
 */
using UnityEngine;
using System.Collections;

public class RoadAnimTrg : MonoBehaviour {
	private const int Playerlayer = 9;
	private const int MagnetLayer = 14;
	public RoadAnimType mType = RoadAnimType.NONE;
	
	public Animation anim;
	
	public string  AnimName;
	
	public Transform Shadow;
	
	public float AnimSpeed = 2f;
	
	public bool randomAnim;
	
	public string  AnimName2;
	
	public bool hasEffect;
	
	public Transform Effect1;
	
	public Transform Effect2;
	
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		if(Shadow != null)
		{
		   Shadow.gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// Alpha rises as 1.5 × elapsed / m_time, reaching 0.75 at half the clip; for example, a 2 s
    /// clip gives 0.375 at 0.5 s. The final assignment then fixes the alpha at exactly 0.75.
    /// Yielding a plain value waits one frame.
    /// </summary>
    IEnumerator IncreaseShadow(float m_time)
	{
		Material shadowMaterial = Shadow.gameObject.GetComponent<MeshRenderer>().material;
		
		Color shadowColor = shadowMaterial.color;
		shadowColor.a = 0;
		Shadow.gameObject.SetActive(true);
		
		float l_time = 0f ;
		while(l_time < m_time / 2)
		{
			yield return 1f / Time.timeScale;
			l_time += Time.deltaTime;
			shadowColor.a = (l_time / m_time) * 0.75f * 2f ;
			shadowMaterial.color = shadowColor;
		}
		shadowColor.a = 0.75f;
		shadowMaterial.color = shadowColor;
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == Playerlayer)
		{
				if(randomAnim == false)
				{
					anim[AnimName].speed = AnimSpeed;
					anim.Play(AnimName);
					// The clip length is passed on so that sound and shadow timing scale with the
					// clip.
					StartCoroutine("WaitForAnimFinishedtoPlaySound",anim.GetClip(AnimName).length);
					if(Shadow != null)
					{
					    StartCoroutine("IncreaseShadow",anim.GetClip(AnimName).length);
					}
				
					if(hasEffect == true)
				   {
					  StartCoroutine("WaitforPlayEffect1");
				   }
				}
				else
				{
				
				   // Random.Range(0,10) gives 0 to 9, five of them even, so each animation is
				   // picked half the time; the shadow fade is only started when randomAnim is off.
				   int Randomness = Random.Range(0,10) % 2;
				
				   if(Randomness == 0)
				   {
					   anim[AnimName].speed = AnimSpeed;
					   anim.Play(AnimName);
					   StartCoroutine("WaitForAnimFinishedtoPlaySound",anim.GetClip(AnimName).length);
					
					   if(hasEffect == true)
					   {
						  StartCoroutine("WaitforPlayEffect1");
					   }
				   }
				   else
				   {
					    anim[AnimName2].speed = AnimSpeed;
					   anim.Play(AnimName2);
					   StartCoroutine("WaitForAnimFinishedtoPlaySound",anim.GetClip(AnimName2).length);
					   if(hasEffect == true)
					   {
						   StartCoroutine("WaitforPlayEffect2");
					   }
				   }
			   }
		  

		}
	}
	/// <summary>
	/// DOORSHUT waits zero seconds, TREE waits an eighth of the clip and LIGHTFALL a quarter before
	/// playing; DOOROP, WALLFALL and ROADFALL play at once, and NONE plays nothing. For example, a
	/// 4 s tree clip sounds at 0.5 s.
	/// </summary>
	IEnumerator WaitForAnimFinishedtoPlaySound(float t)
	{
			switch(mType)
			{
				case RoadAnimType.DOORSHUT:
				yield return new WaitForSeconds(0);
				SoundEffects.playSound("sfx_gate_shut",false,false,false);
				break;
				case RoadAnimType.TREE:
				yield return new WaitForSeconds(t/8);
				SoundEffects.playSound("sfx_trees_falling",false,false,false);
				break;
				case RoadAnimType.DOOROP:
				SoundEffects.playSound("sfx_door_open",false,false,false);
				break;
				case RoadAnimType.WALLFALL:
				SoundEffects.playSound("sfx_falling_obstacles",false,false,false);
				break;
				case RoadAnimType.ROADFALL:
					SoundEffects.playSound("sfx_skybridge_ground_breaking",false,false,false);
               break;
		       case RoadAnimType.LIGHTFALL:
					yield return new WaitForSeconds(t/4);
					SoundEffects.playSound("sfx_falling_chandelier",false,false,false);
					break;
			}
			
	}
	
	/// <summary>
	/// Waits the clip length divided by Time.timeScale, then clones Effect1. Parenting the clone to
	/// Effect1 and zeroing its local position places it at Effect1, and reparenting it to Effect1's
	/// parent leaves it there as a sibling.
	/// </summary>
	IEnumerator WaitforPlayEffect1()
	{
		yield return new WaitForSeconds(anim.GetClip(AnimName).length / Time.timeScale);
		GameObject Eff;
		Eff = Instantiate(Effect1.gameObject) as GameObject;
		Eff.transform.parent = Effect1.gameObject.transform;
		Eff.transform.localPosition = new Vector3(0,0,0);
		Eff.transform.parent = Effect1.gameObject.transform.parent;
		Eff.SetActive(true);
	}
	/// <summary>
	/// Same sequence as WaitforPlayEffect1, but timed by AnimName2 and cloning Effect2.
	/// </summary>
	IEnumerator WaitforPlayEffect2()
	{
		yield return new WaitForSeconds(anim.GetClip(AnimName2).length / Time.timeScale);
		GameObject Eff;
		Eff = Instantiate(Effect2.gameObject) as GameObject;
		Eff.transform.parent = Effect2.gameObject.transform;
		Eff.transform.localPosition = new Vector3(0,0,0);
		Eff.transform.parent = Effect2.gameObject.transform.parent;
		Eff.SetActive(true);
	}
}
