/*
 * Holds static debug switches and starting values that other classes read directly, such as FPSON,
 * which DebugMgr.EnableFps uses to force the FPS display on. Only init and show belong to an
 * instance; every other field is static, so a change applies across the program without creating a
 * DebugCfg.
 */
using UnityEngine;
public class DebugCfg {
    public readonly static string BundleVersion = "1.1.4";  //版本号
	public bool init = false;

    //toturial
    public static TOTURIAL_DEBUG_STATUS ToturialMode = TOTURIAL_DEBUG_STATUS.NORMAL;  //教學模式偵錯用
    public static bool DebugOn = false;
    public static bool box_animation = false;
    
    public static bool heart_coin_debug = false;
    public static bool DeleteAllSPPrefsData = false;

    public static bool QuestFinishCheat =false;
    public static bool FPSON = false;
    public static float CoinsVolume = 1f;
    public static int startCoin = 1000;
    public static int startHeart = 5;
    public static int startKeys = 3;
	public static bool FreeCharacterUnlock = false;
    public static int MegaCoinAmount = 500;
 
    public static int blackDragon = 0;
    public static int greenDragon = 0;
    public static int dragonBoots = 0;
    public static int multiplier5 = 0;
    public static int dragonGlass = 0;
    public static int kingsBlood = 0;
    public static int dragonEggs = 0;
    public static int milk = 0;
	//------------------------------------------
	//switch 
	bool show =false;
}
