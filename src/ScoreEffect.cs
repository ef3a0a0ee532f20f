/*
 * Floats a score label upward and fades it out; StartAnim resets its position and alpha first.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour {
	
	private float targY;
	private float targX;
	public float Point=1;
	private UILabel mLable;
	private float elapsedTicks;
	private Vector3 startPosition = Vector3.zero;
	private bool start=false;
	void Awake()
	{
		mLable = gameObject.GetComponent<UILabel>();
		startPosition.y = 0;
		transform.localPosition = startPosition;
	}
	
	void Update()
	{
		if(!start)
			return;
		elapsedTicks+=Time.deltaTime*60;
		Color c = mLable.color;
		// Ticks count 60 per second, so alpha stays at or above 1 until tick 50 and reaches 0 at
		// tick 57, about 0.95 s in.
		mLable.color = new Color(c.r,c.g,c.b,(1-((elapsedTicks-50)/7)));			
		transform.Translate(	Vector3.up*Time.deltaTime*0.75f);
	}
	
	public void StartAnim()
	{
		transform.localPosition = startPosition;
		Color c = mLable.color;
		c.a = 1;
		mLable.color =c;
		elapsedTicks = 0;
		start = true;
	}
}
