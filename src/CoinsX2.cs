/*
 * Doubles the coin reward while enabled. EnableCoinsX2 saves PlayerStats.coinDoubler, doubles it,
 * shows "+2" on the labels and counts gameplay time. At the end, or when DisableCoinX2 is called,
 * the saved value and the "+1" labels come back and the component disables itself.
 */
using UnityEngine;
using System.Collections;

public class CoinsX2 : MonoBehaviour {

	public DoubleCoinEffect Effect;
	public UILabel[] AffactScoreLable;
	public float CoinsX2Duration = 6;
	int savedCoinDoubler = 0;
	public PlayerManager PlayerMgr;

	void OnEnable()
	{
		StartCoroutine ("EnableCoinsX2",CoinsX2Duration);
	}
	public void DisableCoinX2()
	{
		StopAllCoroutines ();
		PlayerStats.coinDoubler = savedCoinDoubler;
		Effect.enabled = false;
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.NOMORAL_MODE);
		foreach (UILabel muilable in AffactScoreLable) {
			muilable.text="+1";
		}
		enabled = false;
	}
	IEnumerator EnableCoinsX2(float dur)
	{
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.COINX2_MODE);
		foreach (UILabel muilable in AffactScoreLable) {
			muilable.text="+2";
		}
		Effect.enabled = true;
		savedCoinDoubler = PlayerStats.coinDoubler;
		// With a saved value of 1 this sets 2, and restoring assigns the saved 1 back rather than
		// halving.
		PlayerStats.coinDoubler = savedCoinDoubler * 2;
		float elapsedTime = 0;
		// CoinsX2Duration is read on each pass, so time that PickUpMgr adds while the effect runs
		// makes it last longer.
		while (elapsedTime<CoinsX2Duration && (!PlayerMgr.CurrentPlayerinfo.Pr.cellManager.EnabledForesetCoinsSence && PlayerStatusMachine.CurrentStatus != PlayerStatuEnums.DIE))
		{
			if (GameStates.state == GameStatesEnum.Game) {
			    yield return 1*Time.timeScale;
				elapsedTime+=Time.deltaTime;
			}
			else
			{
				yield return 1;
			}
		}
		PlayerStats.coinDoubler = savedCoinDoubler;
		Effect.enabled = false;
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.NOMORAL_MODE);
	   foreach (UILabel muilable in AffactScoreLable) {
			muilable.text="+1";
		}
		enabled = false;
	}
}
