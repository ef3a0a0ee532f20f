/*
 * Runs a timed magnet pickup. Enabling starts EnableMagnet, which shows the player's magnet bag,
 * parents the magnet object and its effect to the current player, switches the equip mode to
 * MAGNET_MODE and turns off NormalCoinCollect. Gameplay time is counted against Magneturation
 * until it runs out, the player dies or the forest-coins flag on PlayerMgr.mcellmgr is set. At
 * that point, or when DisableMagnet is called, DetachMagnet undoes those changes and the component
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class magnet : MonoBehaviour
{
    public float Magneturation = 6;
    public Transform mMagent;
    public Transform NormalCoinCollect;
    public PlayerManager PlayerMgr;
    public Transform MagnetEffect;
    Vector3 baseScale = Vector3.zero;
    Transform originalParent;

    void Awake()
    {
        // The effect's scale is captured once so that each attach can size it from the original
        // value.
        baseScale = MagnetEffect.localScale;
    }

    void OnEnable()
    {
        StartCoroutine("EnableMagnet", Magneturation);
    }
    public void DisableMagnet()
    {
        StopAllCoroutines();
        DetachMagnet();
        PlayerMgr.CurrentPlayerinfo.transform.GetComponent<PlayerToolKit>().HideAndShowMagnetBag(false);
        enabled = false;
    }
    IEnumerator EnableMagnet(float dur)
    {
        float elapsedTime = 0;
        PlayerMgr.CurrentPlayerinfo.transform.GetComponent<PlayerToolKit>().HideAndShowMagnetBag(true);
        AttachMagnet();
        // Magneturation is read on each pass, so time that PickUpMgr adds while the magnet runs
        // extends it.
        while (elapsedTime < Magneturation && (!PlayerMgr.mcellmgr.EnabledForesetCoinsSence && PlayerStatusMachine.CurrentStatus != PlayerStatuEnums.DIE))
        {
            if (GameStates.state != GameStatesEnum.Game)
            {
                yield return 1;
                continue;
            }
            yield return 1 * Time.timeScale;
            elapsedTime += Time.deltaTime;
        }
        DetachMagnet();
        PlayerMgr.CurrentPlayerinfo.transform.GetComponent<PlayerToolKit>().HideAndShowMagnetBag(false);

        enabled = false;
    }
    void AttachMagnet()
    {
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.MAGNET_MODE);
        MagnetEffect.gameObject.SetActive(true);
        originalParent = mMagent.parent;
        mMagent.parent = PlayerMgr.CurrentPlayerinfo.transform;
        mMagent.localPosition = Vector3.up * 0.1f;
        mMagent.gameObject.SetActive(true);
        MagnetEffect.parent = PlayerMgr.CurrentPlayerinfo.transform;
        MagnetEffect.localEulerAngles = Vector3.zero;
        if (PlayerMgr.CurrentPlayer == Characters.DefaultPlayer2)
        {
            MagnetEffect.localPosition = Vector3.zero + Vector3.up * 0.1f;
            MagnetEffect.localScale = baseScale / 2;
        }
        else
        {
            MagnetEffect.localPosition = Vector3.zero + Vector3.up * 0.2f;
            MagnetEffect.localScale = baseScale;
        }
        // NormalCoinCollect stays off while the magnet is attached, and DetachMagnet turns it back
        // on.
        NormalCoinCollect.gameObject.SetActive(false);
    }
    void DetachMagnet()
    {
        mMagent.parent = originalParent;
        mMagent.gameObject.SetActive(false);
        NormalCoinCollect.gameObject.SetActive(true);
        MagnetEffect.gameObject.SetActive(false);
        // Only one originalParent is stored, so both the magnet and its effect return to the
        // parent that mMagent had before attaching.
        MagnetEffect.parent = originalParent;
        PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
    }
}
