/*
 * Drives the debug panel. It swaps the SET page for the debug panel and back, and copies checkbox
 * states into the FPS counter and the LevelNtf flag. Awake stores the component in the static
 * Instance, so other classes reach whichever DebugMgr woke last.
 */
using UnityEngine;

public class DebugMgr : MonoBehaviour {
	[HideInInspector]public bool DebugOn = false;
	[HideInInspector]public bool FpsOn = false;
	[HideInInspector]public bool LevelNtf = false;
	public FPS mfps;
	public UICheckbox FpsCheckbox;
	public UICheckbox LevelNtfCheckBox;
	public static DebugMgr Instance;
	
	public Transform debugPanel;
	public Transform debugButton;
	
    void Awake()
    {
        Instance = this;
    }
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	public void OpenDebug()
	{
		UICommon.instance.g_arrayPages[(int)pices.SET].SetActive(false);
		debugPanel.gameObject.SetActive(true);
	}
	
	public void CloseDebug()
	{
		UICommon.instance.g_arrayPages[(int)pices.SET].SetActive(true);
		debugPanel.gameObject.SetActive(false);	
	}
	
	public void EnableFps()
	{
		// FPSON keeps the counter on even when the checkbox is unchecked.
		if(FpsCheckbox.isChecked||DebugCfg.FPSON)
		{
			if(!mfps.enabled)
				mfps.enabled = true;
		}
		else
		{
			if(mfps.enabled)
				mfps.enabled = false;			
		}
	}
	
	public void EnableLeveLNtf()
	{
		LevelNtf = LevelNtfCheckBox.isChecked;
	}
	
	void Gain100Heart()
	{
        PlayerStats.healthKit += 100;
	}
}
