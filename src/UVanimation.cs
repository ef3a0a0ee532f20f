/*
 * Flipbook: steps the main texture offset through a countX by countY sheet at scrollSpeed frames
 * per second.
 */
using UnityEngine;

public class UVanimation : MonoBehaviour {
	private float offsetX;
	private float offsetY;
	public float scrollSpeed = 5.0F;
	public int countX=4;
	public int countY=4;
	private Vector2 singleTexSize;                                                                             
	// Use this for initialization
	void Start () {
	
	}
	
	void Update() {		
		float frame=Mathf.Floor(Time.time*scrollSpeed);
 		offsetX=frame/countX;
		// Row is (frame minus frame%countX)/countX; frame 6 with a 4 by 4 sheet gives offsetX 1.5
		// and offsetY -0.25, which is row 1.
		offsetY=-(frame-frame%countX)/countY/countX;
	    renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX,offsetY));
	}
}
