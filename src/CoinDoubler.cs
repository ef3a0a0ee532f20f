/*
 * Saves the coin-doubler flag in SPPrefs as 1 or 0, and sets PlayerStats.coinDoubler to 2 when on
 * or 1 when off.
 */
using UnityEngine;

public class CoinDoubler {
		public static void SetActive(bool on) 
		{
				if(on){
						SPPrefs.SetInt("CoinDoubler", 1);
						UIDataMgr.instance.UIStore.DisActiveGoldMagicBtn();
						PlayerStats.coinDoubler = 2;
				}
				else{
						SPPrefs.SetInt("CoinDoubler", 0);
						PlayerStats.coinDoubler = 1;
				}
				SPPrefs.Save();
		}

		public static bool IsCoinDoublerActive()
		{
				return SPPrefs.GetInt("CoinDoubler", 0) == 1 ? true : false;
		}

}
