using UnityEngine;
using System.Collections;

/// <summary>
/// Adds 5 to the score multiplier while enabled; for example, 1 becomes 6. It takes the 5 off
/// again when it ends.
/// </summary>
public class ScoreX5 : MonoBehaviour
{
	public DoubleScoreEffect Effect;
    public int Distance = 100;
    private int savedMultiplier;
    void OnEnable()
    {
       StartCoroutine("EnableScoreX5");
    }

   /// <summary>
   /// The 5 is taken off the multiplier, so this must only run after EnableScoreX5 has added
   /// it.
   /// </summary>
   public void DisableScoreX5()
   {
	   StopAllCoroutines();
	   PlayerStats.scoreMultiplier -= 5;
	   Effect.enabled=false;
	   ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
	   enabled=false;
   }
   IEnumerator EnableScoreX5()
    {
		Effect.enabled=true;
		savedMultiplier = PlayerStats.scoreMultiplier;
		PlayerStats.scoreMultiplier = savedMultiplier + 5;
		yield return 1;
    }

   public void ResetScoreX5()
   {
	   // Only enabled instances take the 5 off, so two resets cannot take it off twice.
	   if(enabled){
		   StopAllCoroutines();
	      PlayerStats.scoreMultiplier -= 5;
		   ChestMgr.Instance.CurrentEnableChest = ChestType.NONE;
		   Effect.enabled=false;

		   enabled=false;
	   }
   }
}
