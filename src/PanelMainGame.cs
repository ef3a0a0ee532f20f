/*
 * Drives the in-run HUD: score and coin labels, the power meter with its flashing full state, and
 * the stocked power-up icons. GameStartUI resets the HUD from the selected character and stock
 * counts, then shows the power-ups and schedules hideAbilities after 10 s. hideAbilities flashes
 * them for 2 s before hiding. StaticVars.startCalcAbilitytime and AbilityShowTimeCnt share this
 * window with other code, so ContinueAbilityFlash can reschedule only the time left. Coroutines
 * are started and stopped by name, so StopCoroutine can stop them.
 */
using UnityEngine;
using System.Collections;

public class PanelMainGame : MonoBehaviour
{
    public static PanelMainGame instance;

    public GameObject PowerMeter;
    public GameObject PowerFull;
    public Transform YellowBack;
    [HideInInspector]
    public bool EnablePowerFullFlash = true;
    public GameObject[] Abilities = new GameObject[4];
    public GameObject Score;
    public GameObject Coin;
    public bool ShowFlash;
    

    #region ABILITY POWER
    /// <summary>
    /// setPowerMeterFull
    /// </summary>
    public void setPowerMeterFull()
    {
        PowerFull.SetActive(true);
        // ShowFlash keeps repeated calls from starting a second flash coroutine or replaying the
        // sound.
        if (!ShowFlash)
        {
            StartCoroutine("PowerFullFlash");
            SoundEffects.playSound("sfx_powerup_ready", false, false, false);
            ShowFlash = true;
        }
    }
    #endregion

    void Awake()
    {
        instance = this;
    }

    
    void OnDisable()
    {
        ResetPowerMeterFullFlash();
    }

    public void ResetPowerMeterFullFlash()
    {
        StopCoroutine("PowerFullFlash");
        ShowFlash = false;
        YellowBack.gameObject.SetActive(false);
        PowerFull.SetActive(false);
        // Clearing the flag ends any loop in PowerFullFlash, and the abilities panel is forced
        // visible in case it was stopped while hidden.
        EnablePowerFullFlash = false;
        if (IsInvoking("hideAbilities"))
        {
            CancelInvoke("hideAbilities");
        }

        GameObject abl = transform.FindChild("Panel/AnchorTop/Offset/PanelPower/PanelAbilities").gameObject;
        abl.gameObject.SetActive(true);
    }

    IEnumerator PowerFullFlash()
    {
        EnablePowerFullFlash = true;
        int cnt = 0;
        YellowBack.gameObject.SetActive(true);
        GameObject abilities = transform.FindChild("Panel/AnchorTop/Offset/PanelPower/PanelAbilities").gameObject;
        // Runs once per frame: shown for frames 0–29 and hidden for 30–59. At 60 the counter goes
        // back to 0 then to 1, so that frame keeps the hidden state.
        while (EnablePowerFullFlash)
        {
            yield return 1;
            if (cnt < 30)
            {
                abilities.gameObject.SetActive(true);
            }
            else if (cnt >= 30 && cnt < 60)
            {
                abilities.gameObject.SetActive(false);
            }
            else {
                cnt = 0;
            }
            cnt++;
            
        }
        ShowFlash = false;
        YellowBack.gameObject.SetActive(false);
        PowerFull.SetActive(false);
        abilities.gameObject.SetActive(true);
    }

    void hideAbilities()
    {
        StartCoroutine("FlashAnim", 2f);
    }
    
    IEnumerator FlashAnim(float mtime)
    {
        float tm = 0f;
        int cnt = 0;
        while (tm < mtime && this.gameObject.activeSelf) 
        {
            yield return 1;
            // Dividing by timeScale gives real seconds, so the 2 s flash runs at the same speed
            // during slow motion.
            tm += Time.deltaTime / Time.timeScale;
            // Same blink scheme as PowerFullFlash with a 40-frame cycle; the loop also ends early
            // if the panel becomes inactive.
            if (cnt < 20)
            {
                Abilities[0].transform.parent.gameObject.SetActive(true);
            }
            else if (cnt >= 20 && cnt < 40)
            {
                Abilities[0].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                cnt = 0;
            }
            cnt++;
        }
        Abilities[0].transform.parent.gameObject.SetActive(false);

        // Ends the shared show window that ContinueAbilityFlash reads.
        StaticVars.startCalcAbilitytime = false;
        StaticVars.AbilityShowTimeCnt = 0f;
    }

    public void showAbilities()
    {
        Abilities[0].transform.parent.gameObject.SetActive(true);
    }

    public void DisactiveAbilityUI()
    {
        StopCoroutine("FlashAnim");
        if (IsInvoking("hideAbilities"))
        {
            CancelInvoke("hideAbilities");
        }
        Abilities[0].transform.parent.gameObject.SetActive(false);
    }

    void resetGameStartUI()
    {
        score(0);
        coin(0);

        PowerMeter.GetComponent<UISlider>().sliderValue = 0f;
        SoundEffects.PlayGameMusic();

        // Page 5 is read as the profile page to get the selected character's ability and buff.
        UIaCharCell selectedCharacter = UICommon.instance.g_arrayPages[5].GetComponent<PanelProfile>().GetSelectedCharacter();
        ability characterAbility = selectedCharacter.GetAbility();
        buff characterBuff = selectedCharacter.GetBuff();

        // ability power
        ShowUIPowerAbility(characterAbility);
        TouchScreen.startCtr = false;
        
        //score multiply
        PlayerStats.scoreMultiplier = RegularQuest.multiplier;

        // start
        #region magnet & armor
        EnablePlayerbuf(characterBuff);
        #endregion
        #region pre power up
        Abilities[0].transform.parent.gameObject.SetActive(false);
        // Each power-up icon shows only when its stock is above zero, while their parent stays
        // hidden until showAbilities.
        Abilities[0].SetActive(PlayerUtilityData.PlayerUtilityGreenDragonNum > 0 ? true : false);
        Abilities[1].SetActive(PlayerUtilityData.PlayerUtilityBlackDragonNum > 0 ? true : false);
        Abilities[2].SetActive(PlayerUtilityData.PlayerUtilityDragonBootsNum > 0 ? true : false);
        Abilities[3].SetActive(PlayerUtilityData.PlayerUtilityMutiplyX5Num > 0 ? true : false);
        #endregion
        UICommon.instance.g_arrayPages[1].transform.FindChild("Panel/AnchorBottom/ButtonPause").gameObject.SetActive(false);

        PlayerStats.totalGames ++;
    }

    private void EnablePlayerbuf(buff bf)
    {
       PlayerAbilityMgr.Instance.EnablePlayerBufAbility(bf);
    }

    private void ShowUIPowerAbility(ability ab)
    {
        GameObject abl = transform.FindChild("Panel/AnchorTop/Offset/PanelPower/PanelAbilities").gameObject;
        // Hides every ability sprite, then shows the one matching the ability; other values leave
        // all hidden.
        foreach(Transform item in abl.transform)
        {
            item.gameObject.SetActive(false);
        }

        switch(ab)
        {
            case ability.ARMOR:
                abl.transform.FindChild("SpriteArmor").gameObject.SetActive(true);
                break;
            case ability.MAGNET:
                abl.transform.FindChild("SpriteMagnet").gameObject.SetActive(true);
                break;
            case ability.DRAGON:
                abl.transform.FindChild("SpriteDragon").gameObject.SetActive(true);
                break;
            case ability.SCOREX2:
                abl.transform.FindChild("Sprite2XScore").gameObject.SetActive(true);
                break;
            case ability.COINX2:
                abl.transform.FindChild("Sprite2XCoin").gameObject.SetActive(true);
                break;
            case ability.INSTANTSCORE:
                abl.transform.FindChild("SpriteInstantScore").gameObject.SetActive(true);
                break;
            case ability.INSTANTCOIN:
                abl.transform.FindChild("SpriteInstantCoins").gameObject.SetActive(true);
                break;
        }
    }

    public void GameStartUI()
    {
        resetGameStartUI();

        if (IsInvoking("hideAbilities"))
        {
            // The argument-free CancelInvoke cancels every pending Invoke on this component, not
            // just hideAbilities.
            CancelInvoke();
        }

        PlayerManager.Instance.ResetChestCollect();
        // The items in stock are offered at the start of each run, for 10 s.
        showAbilities();
        HideAbilityFlash();
    }

    public void HideAbilityFlash()
    {
        if (this.gameObject.activeSelf)
        {
            // Opens a 10 s window and resets the shared counter; nothing is scheduled while the
            // panel is inactive.
            Invoke("hideAbilities", 10);
            StaticVars.startCalcAbilitytime = true;
            StaticVars.AbilityShowTimeCnt = 0f;
        }
    }

    public void ContinueAbilityFlash()
    {
        if (this.gameObject.activeSelf && StaticVars.startCalcAbilitytime && StaticVars.AbilityShowTimeCnt < 10f)
        {
            // Schedules only the time left in the window. For example, 3.5 s already counted means
            // hideAbilities runs after 6.5 s.
            Invoke("hideAbilities", 10 - StaticVars.AbilityShowTimeCnt);
        }
    }
    

    public void score(int val)
    {
        // Looks up the label child on every call.
        Score.transform.FindChild("LabelScore").transform.GetComponent<UILabel>().text = val.ToString();
    }

    public void coin(int val)
    {
        Coin.transform.FindChild("Label").transform.GetComponent<UILabel>().text = val.ToString();
    }

}
