/*
 * Turns a layer-21 collider's entry into flag changes on the cell manager of the PlayerRunner on
 * the PlayerManager's object, mostly a request for cell generation. The inspector flags are
 * checked in a fixed order. WolfIn, IsLavaIn and IsInOrOut each return once handled. IsLavaOut
 * switches the sky back and falls through. isLT sets the chosen branch from TriggrSide. Exit does
 * nothing.
 */
using UnityEngine;

public class CellCreateTrig : MonoBehaviour
{
    //对应的玩家层和巨石怪兽层
    const int PlayerLayer2 = 21;
    const int GodLayer = 17;

    public bool IsInOrOut = false;
    public bool IsLavaOut = false;
    public bool IsLavaIn = false;
    public bool isLT = false;
    public int TriggrSide = 0;


    //gameMgr上的player管理监本
    private PlayerManager PlayerMgr;
    public bool WolfIn = false;

    void Start()
    {
        PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == PlayerLayer2)
        {
			// WolfIn comes before every other flag. It copies itself to the cell manager, requests
			// generation and returns.
			if(WolfIn)
			{
				PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.mGenerateCell = true;
				PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.WolfIn = WolfIn;
				return;
			}
            if (IsLavaIn)
            {
                PlayerMgr.gameObject.GetComponent<SkyBoxMgr>().changeskyBox(SkyType.LAVASKY);
                PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.InOuthidecell = true;
                PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.LavaSenceEnabled = true;
                // Inside the tutorial's lava scene no generation is requested here; in every other
                // case it is.
                if (ToturialMgr.IsInToturial && (ToturialMgr.Instance.mCurrentToturialSence == ToturialSenceType.LavaSence))
                {
                }
                else
                {
                    PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.mGenerateCell = true;
                }
                if (!ToturialMgr.IsInToturial)
                {
                    //此时播放熔岩的fever提示
                    PlayerMgr.Tctr.ActiveNotify(NotifyType.Swap);
                }
                return;
            }
            // IsLavaOut does not return. With IsInOrOut also set, it goes on to mark IsLavaOut on
            // the cell manager. Otherwise it reaches the isLT check and the final generation
            // request.
            if (IsLavaOut)
            {
                PlayerMgr.gameObject.GetComponent<SkyBoxMgr>().changeskyBox(SkyType.DEFAULTSKY);
                PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.LavaSenceEnabled = false;
                PlayerMgr.Tctr.ActiveNotify(NotifyType.Tilt);
                PlayerMgr.CurrentPlayerinfo.ThpCam.reset(0);
            }
            if (IsInOrOut)
            {
                PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.InOuthidecell = true;
                if (IsLavaOut)
                {
                    PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.IsLavaOut = true;
                }
                return;
            }
            if (isLT)
            {
                // -1 and 1 choose LEFT or RIGHT and clear m_isT. 0 chooses NONE and leaves m_isT
                // as it is. Any other value changes nothing here.
                switch (TriggrSide)
                {
                    case -1:
                        PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.CurrentChooseType = ChildRoadType.LEFT;
                        PlayerMgr.CurrentPlayerinfo.Pr.cellManager.m_isT = false;
                        break;
                    case 0:
                        PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.CurrentChooseType = ChildRoadType.NONE;
                        break;
                    case 1:
                        PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.CurrentChooseType = ChildRoadType.RIGHT;
                        PlayerMgr.CurrentPlayerinfo.Pr.cellManager.m_isT = false;
                        break;
                }
            }
            // Reached by the lava-out, turn and plain cases, because the WolfIn, IsLavaIn and
            // IsInOrOut branches return earlier.
            PlayerMgr.gameObject.GetComponent<PlayerRunner>().cellManager.mGenerateCell = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == PlayerLayer2)
        {
        }
    }
}
