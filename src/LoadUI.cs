/*
 * Builds the UI when enabled, spreading the work across frames. Paged sections are created from
 * the last index to the first, with slots 1 and 10 filled by the scene's Page1 and Page10. The
 * unpaged panels follow, and some are handed to other managers by name. Only then is the lookup
 * table built, the data scripts enabled and initialised, and LoadFnished raised. An intro movie
 * then plays, music starts and the loading screen's parent is destroyed.
 */
using UnityEngine;
using System.Collections;

public class LoadUI : MonoBehaviour {
	public Camera 		mUIcam;
	public bool 		LoadFnished;
	public UICommon 	mUICommon;
	public string[] 	UISection;
	public Transform	Page1;
	public Transform	Page10;
	public UIDataMgr 	mUIDataMgr;
	public _Data		mData;
	public QuestData	mQuestData;
	public PushNotificationManager mPntfMgr;
	public NetworkManager NetWMgr;
	public PrizeAward	mPrizeAward;
	public string[] 	UiNotPaged;
	public ProfileSelectCharacterAnim PcAnim;
	public static LoadUI Instance;
	// Use this for initialization
	void Awake () {

		Instance = this;
	}
	
	void Start () {
		Screen.orientation = ScreenOrientation.Portrait;
	}
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable()
	{
		LoadFnished = false;
		StartCoroutine("StartUILoad");
	}
	private void EnableAllScripts(){
		mData.enabled=true;
		mUIDataMgr.enabled=true;
		mUICommon.enabled=true;
		mQuestData.enabled=true;
		mPntfMgr.enabled=true;
		NetWMgr.enabled=true;
		mPrizeAward.enabled=true;
	}
	IEnumerator StartUILoad()
	{	
		ChartboostEventListener.InitEventListener();
		// With no sections listed, nothing after the ad listener setup runs and LoadFnished stays
		// false.
		if(UISection.Length > 0)
		{
			for(int i = UISection.Length-1; i >= 0; i--)
			{
				if(i == 1){
					mUICommon.g_arrayPages[i] = Page1.gameObject;
				}else
				if(i == 10)
				{
					mUICommon.g_arrayPages[i] = Page10.gameObject;
				}else{
					string Name = "Prefabs/UI/"+UISection[i];
					// Each remaining section becomes a hidden copy of the resource UI/<name>,
					// parented under mUICommon with its local transform reset and stored at the
					// same index, so g_arrayPages must be at least as long as UISection.
					GameObject page = Instantiate(Resources.Load("UI/"+UISection[i])) as GameObject;
					page.transform.parent = mUICommon.transform;
					page.transform.localPosition = Vector3.zero;
					page.transform.localRotation = Quaternion.identity;
					page.transform.localScale = new Vector3(1, 1, 1);
					page.name = UISection[i];
					page.SetActive(false);
					mUICommon.g_arrayPages[i] = page;                                                                                                                                                                                                                                                                                   
				// Yields one frame per created page; slots 1 and 10 take no frame.
				yield return 1;
				}

			}
			
			for(int i = 0;i < UiNotPaged.Length;i++)
			{
				GameObject panel = Instantiate(Resources.Load("UI/"+UiNotPaged[i])) as GameObject;
				panel.transform.parent = mUICommon.transform;
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localRotation = Quaternion.identity;
				panel.transform.localScale = new Vector3(1, 1, 1);
				panel.name = UiNotPaged[i];
				
				// These panels are handed to singletons through their Instance fields, so MyUIMgr,
				// PlayerStats and PlayerManager must already exist.
				if(UiNotPaged[i] == "PanelSaveMe")
				{
					panel.GetComponent<InitUiData>().AssiginButtomMessage(MyUIMgr.Instance.transform);
				}else if(UiNotPaged[i] == "PanelDisNotify")
				{
					PlayerStats.Instance.DNotify = panel.GetComponent<DisNotify>();
				}else if(UiNotPaged[i] == "PanellevelNotify")
				{
					PlayerStats.Instance.mLevelNtf = panel.GetComponent<LevelNtf>();
				}else if(UiNotPaged[i] == "PanelTiltNotify")
				{
					PlayerManager.Instance.Tctr = panel.GetComponent<TiltNotifyCtr>();
				}
				
				yield return 1;
			}
			
			// Runs only after every page and panel exists, and before the data scripts are enabled
			// and StartInit runs.
			MyUIMgr.Instance.AssiginToUIMgr();
			EnableAllScripts();

			mUIDataMgr.StartInit();
			LoadFnished = true;
			mUIcam.farClipPlane =8;

			GameObject objUi = GameObject.FindWithTag("LoadUI");

			Handheld.PlayFullScreenMovie("12.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			yield return new WaitForSeconds(0.015f);

			SoundEffects.PlayBGMusic();

			mUIcam.farClipPlane =8;
			Destroy(objUi.transform.parent.gameObject);
			System.GC.Collect();
		}
		
	}

	IEnumerator UIcamAnim()
	{
		GameObject objUi = GameObject.FindWithTag("LoadUI");
		while(mUIcam.farClipPlane <= 8)
		{
			mUIcam.farClipPlane += 0.1f;
			yield return 1;
		}
		mUIcam.farClipPlane =8;
		yield return 1;
		objUi.camera.enabled = false;
		Destroy(objUi.transform.parent.gameObject);
		System.GC.Collect();
		
	}
}
