/*
 * Shows or hides an effect by moving it to layer 0 or to layer 16. Showing plays ShowAnimName at
 * triple speed and hiding stops it. Both need the Animation cached in Awake.
 */
using UnityEngine;
 
public class GlingEffect : MonoBehaviour
{
    private const int InvisibleLayer = 16; 
	private const int DefaultLayer = 0; 
	[HideInInspector]public Animation anim;	
	//动画名
	public string ShowAnimName;
	void Awake()
    {
		anim = this.GetComponent<Animation>();
	}
	
	// Use this for initialization
	void Start()
	{
		
	}

    // Update is called once per frame
	void Update()
	{
		
	}
	public void HideSelf()
	{
		
		gameObject.layer      = InvisibleLayer;
		anim.Stop(ShowAnimName);
		
	}
	
	public void ShowSelf()
	{
		gameObject.layer      = DefaultLayer;
		anim[ShowAnimName].speed = 3;
		anim.Play(ShowAnimName);   
	}
}
