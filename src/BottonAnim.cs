using UnityEngine;

/// <summary>
/// Each click flips the label between ON and OFF and slides the tween by 360 units.
/// </summary>
public class BottonAnim : MonoBehaviour {
	/// <summary>
	/// Each button keeps its own parity counter, in step with its own label.
	/// </summary>
	private int index=1;
	public TweenPosition tp;
	public UILabel lable;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		// A click whose label does not match the expected state returns without advancing the
		// index.
		if(index%2==0)
		{
			if(lable.text!="ON")
				return ;
			tp.from=new Vector3 (0,0,0);
			tp.to=new Vector3 (-360,0,0);
			tp.Play(true);
			lable.text="OFF";
		}
		else
		{
			if(lable.text!="OFF")
				return;
			tp.from=new Vector3 (-360,0,0);
			tp.to=new Vector3 (0,0,0);
			tp.Play(true);
			lable.text="ON";
		}
		index++;
	}
}
