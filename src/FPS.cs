using UnityEngine;

/// <summary>
/// Averages frames over each updateInterval of real time, so timeScale does not affect it.
/// </summary>
public class FPS : MonoBehaviour
{
	private float lastInterval; // Last interval end time
	private int frames = 0; // Frames over current interval
	private float fps; // Current FPS
	
	public  float updateInterval = 0.5f; // How often should the number
	
	void  Start ()
	{
	}
	
	void  OnEnable ()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	void  OnGUI ()
	{
		GUILayout.Label( "" + fps.ToString ("f2")+"__Time:"+StaticVars.TotalGamePlayTimelength);
	}
	
	void  Update ()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval)
		{
			// For example, 30 frames in 0.5 s shows 60.00.
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
