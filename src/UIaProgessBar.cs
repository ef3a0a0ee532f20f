using UnityEngine;

/// <summary>
/// Horizontal bar whose fill width and handle position follow a value clamped to 0..1; when control
/// is set, dragging it reports the new value to EventReceiver.
/// </summary>
public class UIaProgessBar : MonoBehaviour {

	public GameObject pBar;
	public Transform[] pBarEx;
	public GameObject pHandler;
	public GameObject EventReceiver;
	public string functionName = "onSliderChange";
	public bool existHandler;
	public bool control;

    /*these values are for normalMusicParser bars which don't start at 0; indicate the start values
	of the bar and the hander according to their start of their scaling sprites (one is called pbarall and the other is pbarallHandleONLY)
	the start and end values of the pbarall and pbarallHandleONLY are measured by the parent gameobject's scales and positions (localscale and localposition)
  */

	public int barStart;
	public int barEnd; 

	public int handlerStart;
	public int handlerEnd;

	double percent ;
	double offset;

	bool isPressed = false;
	
	// Use this for initialization
	void Start () {
		// Falls back to the UICommon instance so SendMessage always has a target when none was
		// assigned.
		if (EventReceiver == null)
		{
			EventReceiver = UICommon.instance.gameObject;
		}
		// Only the "SetMusic" and "SetSound" receivers are seeded from the current audio source
		// volume; other names start at whatever the scene holds.
		if(functionName=="SetMusic")
		{
			SetValue(SoundEffects.asMusicSlow.volume);
		}
		if(functionName=="SetSound")
		{
			SetValue(SoundEffects.asSound1.volume);
		}
	}
	
	public void SetValue (double val) {

		if (val > 1)
		{
			val = 1;
		}

		if(val < 0)
		{
			val = 0;
		}

		// At exactly 0 the fill sprites are hidden, so a zero-width sprite never draws.
		bool isZero = val == 0;
		pBar.SetActive(!isZero);
		foreach (Transform t in pBarEx)
		{
			t.gameObject.SetActive(!isZero);
		}

		// Width scales from 0, not barStart; with barEnd 400 and val 0.5 the x scale is 200.
		pBar.transform.localScale = new Vector3 ((float)(val*barEnd), pBar.transform.localScale.y, pBar.transform.localScale.z);
        if (pBarEx.Length > 0 && pBarEx[0] != null)
        {
            foreach (Transform t in pBarEx)
            {
                t.localScale = new Vector3((float)(val * barEnd), t.localScale.y, t.localScale.z);
            }
        }
        if (existHandler)
		{
			// Handle interpolates linearly, e.g. start -200, end 200 and val 0.25 gives -100.
			float pos = handlerStart + (float)val * (handlerEnd - handlerStart);

			pHandler.transform.localPosition = new Vector3 (pos, 0, 0);
		}
	}
	void Update()
	{		
	 // While pressed the value is re-read every frame, so the drag follows the pointer until
	 // onMouseRelease.
	 if(isPressed)
	 	 setPosition();
	}
	void buttonClick()
	{
		isPressed = true;
		setPosition();

	} 

	void onMouseRelease()
    {
		isPressed = false;
    }

	void setPosition()
	{

		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
		Vector3 viewportPoint = Camera.main.ScreenToViewportPoint(pos);

		// Maps viewport x onto a 768-unit wide space centred on 0, matching the local units of
		// handlerStart and handlerEnd.
		var pointerX = (viewportPoint.x - 0.5f) * 768f;

		// May fall outside 0..1 past the handle range; SetValue clamps the display, but percent
		// keeps the unclamped value that is sent out.
		double per = (pointerX - (double)handlerStart ) /( (double)handlerEnd - (double)handlerStart) ;

		percent = per;

		SetValue (per);

		// Without control the bar moves but notifies no one.
		if (control == false)
		{
			return;
		}

		if (!string.IsNullOrEmpty(functionName))
			EventReceiver.SendMessage(functionName, percent, SendMessageOptions.DontRequireReceiver);
	}
}
