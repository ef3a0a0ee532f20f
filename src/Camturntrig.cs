/*
 * Speeds up third-person camera turning while a layer-9 collider is inside this trigger: entry
 * sets lag 0.1 and max speed 360, and exit puts back 0.3 and 90. In god or dragon equip mode,
 * entry also sets PlayerCanChoose false and m_isT true on the cell manager. Start caches
 * PlayerManager by the "GameMgr" tag, and both handlers use it.
 */
using UnityEngine;

public class Camturntrig : MonoBehaviour
{
    const int PlayerLayer = 9;
    const int GodLayer = 17;
    private ThirdPersonCamera ThCam;
    private PlayerManager PlayerMgr;
    void Start()
    {
        PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
    }

    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == PlayerLayer)
        {
            other.transform.gameObject.GetComponent<ThirdPersonCamera>().angularSmoothLag = 0.1f;
            other.transform.gameObject.GetComponent<ThirdPersonCamera>().angularMaxSpeed = 360;
            if (PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE 
                || PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE)
            {
                PlayerMgr.CurrentPlayerinfo.Pr.cellManager.PlayerCanChoose = false;
                PlayerMgr.CurrentPlayerinfo.Pr.cellManager.m_isT = true;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == PlayerLayer)
        {
        	other.transform.gameObject.GetComponent<ThirdPersonCamera>().angularSmoothLag = 0.3f;
            other.transform.gameObject.GetComponent<ThirdPersonCamera>().angularMaxSpeed = 90;
            // This is cleared in every equip mode, though entry sets it only in god or dragon
            // mode. PlayerCanChoose is not restored here.
            PlayerMgr.CurrentPlayerinfo.Pr.cellManager.m_isT = false;
        }
    }
}
