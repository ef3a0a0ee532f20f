/*
 * OnEnable starts a timed coroutine that stops counting outside the Game state and ends early on
 * death or when the forest-coins flag is set. DisableScoreX2 stops the coroutine and undoes the
 * change at any point.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Doubles PlayerStats.scoreMultiplier for ScoreX2Duration and takes the doubling off afterwards.
/// </summary>
public class ScoreX2 : MonoBehaviour {

	public DoubleScoreEffect Effect;
	public float ScoreX2Duration = 6;
	int savedMultiplier = 0;
	public PlayerManager PlayerMgr;
	void OnEnable()
	{
		StartCoroutine ("EnableScoreX2",ScoreX2Duration);
	}
	public void DisableScoreX2()
	{
		StopAllCoroutines ();
		PlayerStats.scoreMultiplier -= savedMultiplier;
		Effect.enabled = false;
		enabled = false;
	}
	IEnumerator EnableScoreX2(float dur)
	{
		Effect.enabled = true;
		savedMultiplier = PlayerStats.scoreMultiplier;
		PlayerStats.scoreMultiplier = savedMultiplier * 2;
		float elapsedTime = 0;
		while (elapsedTime<ScoreX2Duration && (!PlayerMgr.CurrentPlayerinfo.Pr.cellManager.EnabledForesetCoinsSence && PlayerStatusMachine.CurrentStatus != PlayerStatuEnums.DIE))
		{
			if (GameStates.state != GameStatesEnum.Game) {
				yield return 1;
				continue;
			}
			yield return 1*Time.timeScale;
			elapsedTime+=Time.deltaTime;
		}
		// Subtracting the saved value undoes the doubling: a saved 2 becomes 4 and then returns to
		// 2. The effect stays on while ChestMgr's mScoreX5 is enabled.
		PlayerStats.scoreMultiplier -= savedMultiplier;
		if(!ChestMgr.Instance.mScoreX5.enabled)
		Effect.enabled = false;
		enabled = false;
	}

}
