/*
 * When enabled outside the tutorial, activates a random subset of RandomObjs and deactivates the
 * rest. The subset grows with PlayerStats.difficultyLevel, and the chosen flags keep any slot from
 * being picked twice. In the tutorial it returns at once and leaves every object as it was.
 */
using UnityEngine;

public class RandomBarrier : MonoBehaviour {

    public Transform[] RandomObjs;
    private int basePicks = -1;
    private int[] chosen = new int[20];
    void OnEnable() {
        if (Game.bIsTutorial)
        {
          
            return;
        }

        basePicks = PlayerStats.difficultyLevel + 1;

        // Only lists of 1 to 9 objects are handled; an empty or larger list is left untouched.
        if (RandomObjs.Length >0 && RandomObjs.Length <10)
        {
            for (int i = 0; i < 20;i++ )
            {
                chosen[i] = 0;
            }

            int extraPicks = 0;
            // Extra picks are added only above five objects: with 7 objects, 7 % 5 gives 2 more,
            // so difficultyLevel 1 yields up to 2 + 2 = 4 active objects.
            if (RandomObjs.Length > 5)
            {
                extraPicks = RandomObjs.Length % 5;
            }

           
            int count = 0;
            int total = RandomObjs.Length;

            // Each round picks the pick-th unchosen slot, so no slot is chosen twice.
            for (int i = 0; i < (extraPicks + basePicks); i++)
            {
                // The int overload of Random.Range excludes its upper bound, so pick runs from 1
                // to the number of slots still unchosen.
                int pick = Random.Range(1, total - count + 1);
                int freeSeen = 0;

                for (int k = 0; k < total; k++)
                {
                    if (chosen[k] == 0)
                    {
                        freeSeen++;
                        if (freeSeen == pick)
                        {
                            chosen[k] = 1;
                            count++;
                            break;
                        }

                    }
                }
                // Once every object is chosen, no slot is left to pick.
                if (count >= RandomObjs.Length)
                {
                    break;
                }
            }

            // Null entries are skipped; every other object is switched on or off by its flag.
            for (int k = 0; k < RandomObjs.Length; k++)
            {
                if (chosen[k] == 1 && RandomObjs[k] != null)
                {

                    RandomObjs[k].gameObject.SetActive(true);
                }
                else if (RandomObjs[k] != null)
                {

                    RandomObjs[k].gameObject.SetActive(false);
                }
            }

        }
    }



}
