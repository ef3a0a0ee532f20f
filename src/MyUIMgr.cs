/*
 * Game-screen UI manager built on UIMGR's name lookup. AssiginToUIMgr snapshots this object's
 * descendants and caches four widgets, so it must run before the save-me, resume and power-bar
 * methods that use them. The other methods update the score and coin labels and drive the save-me
 * panel. They also handle the revive bought with health kits and fill the power bar, switching the
 * rage bar to the dragon type once it is full.
 */
using UnityEngine;

public class MyUIMgr : UIMGR {
	public UILabel m_Score;
	public UILabel m_Coins;

	public static MyUIMgr Instance;
	UIaProgessBar Saveme;
	UILabel HealthkitNumText;
	/// <summary>
	/// Set the first time the power bar fills and cleared only by ResetRangeBar, so each fill is
	/// counted once.
	/// </summary>
	bool RagbarFull;// one run
	UILabel m_Resum;
	UISlider PowerBarSlider;
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	void Start () 
	{
	
	}
	public void AssiginToUIMgr()
	{
		InitUIPool();
		Saveme =FindGameObjFromObjPool("SavePanelBar").GetComponent<UIaProgessBar>();
		HealthkitNumText = FindGameObjFromObjPool("HealthKitNum").GetComponent<UILabel>();
		m_Resum = FindGameObjFromObjPool("LabelResumCountdown").GetComponent<UILabel>();
		PowerBarSlider = FindGameObjFromObjPool("RangeBarSlider").GetComponent<UISlider>();
	}
	public GameObject FindGameObjFromObjPool(string Name)
	{
		return FindGameObj(Name);
	}
	public void UpdateCoinsAndScore () 
	{
		m_Score.text = PlayerStats.currentScore.ToString();
		m_Coins.text = PlayerStats.currentCoins.ToString();
	}
	public void StartSave()
	{
		// The panel's coin and score labels are reached by fixed child paths under UICommon, so
		// renaming anything along those paths breaks these lookups.
		UICommon.instance.transform.FindChild("PanelSaveMe/PanelPsave/AnchorTop/Offset/PanelCoins/Label").GetComponent<UILabel>().text = PlayerStats.currentCoins.ToString();
		UICommon.instance.transform.FindChild("PanelSaveMe/PanelPsave/AnchorTop/Offset/PanelScore/LabelScore").GetComponent<UILabel>().text = PlayerStats.currentScore.ToString();
		GameObject obj = FindGameObjFromObjPool("PanelSaveMe");
		FindGameObjFromObjPool("PanelSaveMe").SetActive(true);
		Saveme.SetValue(1);
	}
	public void ContinueSave(){
		Game.getInstance().ResetfGameOverStartTime();
	}
	public void EndSave()
	{
		FindGameObjFromObjPool("PanelSaveMe").SetActive(false);
	}
	public void SetUISaveInfo(int NumOfHealthKit)
	{
		HealthkitNumText.text = NumOfHealthKit.ToString();
	}
	public void SetSaveSliderValue(float value)
	{
		Saveme.SetValue(value);
	}

	public void SaveLife(){
		Debug.Log("PlayerStats.healthKit"+PlayerStats.healthKit+" PlayerStats.healthkitrquirednm:"+PlayerStats.healthkitrquirednm);
		// Without enough kits nothing is spent: the not-enough notice shows, the save panel hides
		// and the store opens on the revive item. With 3 kits and 2 required, the spending path
		// leaves 1.
		if(PlayerStats.healthKit < PlayerStats.healthkitrquirednm) {
			UICommon.instance.NotEnough(CurrencyType.hearts);
			FindGameObjFromObjPool("PanelPsave").SetActive(false);
			UIDataMgr.instance.UIStore.onlyCH("revive");
			Game.isInStore = true;
			return;
		}
		PlayerStats.healthKit -= PlayerStats.healthkitrquirednm;								
		Game.getInstance().saveLife();
		UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
	}
	public void EnableResumUI()
	{
		FindGameObjFromObjPool("PanelGameResume").SetActive(true);
	}
	public void DisableResumUI()
	{
		FindGameObjFromObjPool("PanelGameResume").SetActive(false);
	}
	public void SetResumCnt(int num)
	{
		m_Resum.text = num.ToString();
	}

	public void ResetRangeBar()
	{
		PowerBarSlider.sliderValue = 0;
		RagbarFull = false;
	}
	public bool CheckPowerStatsFull()
	{
		if(PowerBarSlider.sliderValue >= 1f)
		{
			return true;
		}
		return false;
	}
	public void SetRangeBarVale(float val)
	{
		int level = _Data.instance.GetUtilityLevelData(ability.POWERMETERCHARGING,PlayerStorePowerUpData.StorePowerMeterChargingLevel);
		// Each call adds val divided by the charging level: at level 5 a val of 1 adds 0.2, so
		// five calls fill the bar.
		PowerBarSlider.sliderValue += val*1f/level;
		if(PowerBarSlider.sliderValue >= 1f)
		{
			if(PanelMainGame.instance.gameObject.activeSelf) {
				PanelMainGame.instance.setPowerMeterFull();
			}				
			// Runs on every call while the bar is full, not just on the first fill.
			Game.getInstance().changeRageBarType((int)(FlyBarType.Dragon));

			if(!RagbarFull)
			{
				RagbarFull = true;
				QuestDataMgr.TotalFillPowerUpTimes++;
			}
		}
		
	}
	public bool CheckRangBarFull(){
		return RagbarFull;
	}
	private void InitUIPool()
	{
		InitUIMgr(this.transform);
	}
}
