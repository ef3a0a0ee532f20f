using UnityEngine;
using System.Collections;

/// <summary>
/// Adds 5 to the score multiplier while enabled; for example, 1 becomes 6. It saves the old value
/// so that it can restore it.
/// </summary>
public class ScoreX5 : MonoBehaviour
{
	public DoubleScoreEffect Effect;
    public int Distance = 100;
    private int temp;
    void OnEnable()
    {
       StartCoroutine("EnableScoreX5");
    }

   /// <summary>
   /// The multiplier is restored from temp, so this must only run after EnableScoreX5 has stored
   /// it.
   /// </summary>
   public void DisableScoreX5()
   {
	   StopAllCoroutines();
	   PlayerStats.scoreMultiplier = temp;
	   Effect.enabled=false;
	   ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
	   enabled=false;
   }
   IEnumerator EnableScoreX5()
    {
		Effect.enabled=true;
		temp = PlayerStats.scoreMultiplier;
		PlayerStats.scoreMultiplier = temp + 5;
		yield return 1;
    }

   public void ResetScoreX5()
   {
	   // Only enabled instances restore the multiplier, so two resets cannot restore twice.
	   if(enabled){
		   StopAllCoroutines();
	      PlayerStats.scoreMultiplier = temp;
		   ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
		   Effect.enabled=false;

		   enabled=false;
	   }
   }
}
