/*
 * Represents one character slot in a selection list: setters fill in its name, description, lock
 * state and price, and SetDescription also parses the description into an ability and an optional
 * buff. When the slot is chosen, onSelect passes these values to the profile page, swaps the
 * preview material's texture for this character's, and rebuilds the shared unlock button on page
 * 5. That rebuild depends on whether the character is unlocked and on which currency its price
 * string ends in. SetCharacterSelected later flips that same button between SELECT and SELECTED,
 * so both methods write to the same UI objects.
 */
using UnityEngine;
using System;

/// <summary>
/// Buffs a character can carry. SetDescription picks one by exact text match on the second
/// description line, and DEFAULT covers a line that matches nothing.
/// </summary>
public enum buff
{
    P1X,
    P2X,
    P3X,
    P5X,
    P10X,
    RUN_UNDER_SLIDING_OB,
    IMMUNE_TO_FIRE,
    FIRST_2_REVIVES_ARE_FREE,
    DEFAULT
};

public class UIaCharCell : MonoBehaviour {

    public Transform AbilityImg;
    /// <summary>
    /// Position of this character. onSelect compares it with the saved "CharacterSelected" value,
    /// and indices 13 and 22 make it use the short-man material.
    /// </summary>
    public int index;
    private string c_name;
    public ability MyAbility = ability.DEFAULT;
    private buff MyBuff = buff.DEFAULT;
    private string description;
    /// <summary>
    /// True when unlocked; it drives both the preview animation and which unlock-button layout
    /// onSelect builds.
    /// </summary>
    private bool state;
    public Texture2D PlayerTexture;
    public Material PlayerMaterial;
    public Material ShortManMaterial;
    /// <summary>
    /// Hash-separated string whose last token names the currency, e.g. "500#COINS", or four amounts
    /// followed by "COLLECTIBLES".
    /// </summary>
    private string price;
    public ProfileSelectCharacterAnim PcAnim;

    // Use this for initialization
    void Start () {
        // Replaces whatever was assigned in the Inspector with the shared animator from LoadUI,
        // which the short-man branch of onSelect then uses.
        PcAnim = LoadUI.Instance.PcAnim;
	}

    public void onSelect()
    {
        // Both values come from the setters; a cell selected before they are set is logged and
        // ignored rather than sent to the profile page.
        if (c_name == null || description == null)
        {
            Logger.log("Invalid Character!");
            return;
        }
        UICommon.instance.g_arrayPages[5].GetComponent<PanelProfile>().CharacterSelect(index,
            c_name, description, state, price);
        transform.FindChild("SpriteON").gameObject.SetActive(true);
        LoadUI.Instance.PcAnim.HideAnim();
        // Two indices use the short-man material; every other index uses the regular player
        // material.
        if (index == 13 || index == 22)
        {
            // The material's current texture is read before it is overwritten, so the animation
            // receives the previously shown texture while the material switches to this
            // character's.
            Texture2D original = (Texture2D)ShortManMaterial.mainTexture;
            PcAnim.ShowShortManAnim(state, original);
            ShortManMaterial.mainTexture = PlayerTexture;
        }
        else
        {
            Texture2D original = (Texture2D)PlayerMaterial.mainTexture;
            LoadUI.Instance.PcAnim.ShowPlayerAnimation(state, original, MyAbility);
            PlayerMaterial.mainTexture = PlayerTexture;
        }

        // Shared unlock panel on page 5. Every cell rewrites the same children, so each branch
        // below has to set every child it relies on.
        Transform UnlockButton = UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock");
        if (state) //character unlocked
        {
            UnlockButton.FindChild("ButtonCollect").gameObject.SetActive(false);
            UnlockButton.FindChild("Button").gameObject.SetActive(true);
            UnlockButton.FindChild("Button/SpriteCoins").gameObject.SetActive(false);
            UnlockButton.FindChild("Button/SpriteHearts").gameObject.SetActive(false);
            UnlockButton.FindChild("Button/LabelPrice").gameObject.SetActive(false);
            UnlockButton.FindChild("Button/LabelUnlock").GetComponent<UILabel>().text = "SELECT";
            UnlockButton.FindChild("Button/SpriteCheck").gameObject.SetActive(false);

            // Only the stored selected character shows SELECTED with a check mark; any other
            // unlocked character shows SELECT.
            if (index == SPPrefs.GetInt("CharacterSelected"))
            {
                UnlockButton.FindChild("Button/LabelUnlock").GetComponent<UILabel>().text = "SELECTED";
                UnlockButton.FindChild("Button/SpriteCheck").gameObject.SetActive(true);
            }
        }
        else
        {
            UnlockButton.FindChild("Button/SpriteCheck").gameObject.SetActive(false);
            UnlockButton.FindChild("Button/LabelUnlock").GetComponent<UILabel>().text = "UNLOCK";
            // Example: "250#HEARTS" splits into ["250","HEARTS"]; the last token picks the branch
            // and pc[0] becomes the price label. Empty entries are dropped, so doubled or trailing
            // hashes do not shift the indices.
            string[] pc = price.Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            
            string cur = pc[pc.Length-1];
            if (cur.Equals("COINS"))
            {
                UnlockButton.FindChild("ButtonCollect").gameObject.SetActive(false);
                UnlockButton.FindChild("Button").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/SpriteCoins").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/SpriteHearts").gameObject.SetActive(false);
                UnlockButton.FindChild("Button/LabelPrice").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/LabelPrice").GetComponent<UILabel>().text = pc[0];
            }
            else if (cur.Equals("HEARTS"))
            {
                UnlockButton.FindChild("ButtonCollect").gameObject.SetActive(false);
                UnlockButton.FindChild("Button").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/SpriteCoins").gameObject.SetActive(false);
                UnlockButton.FindChild("Button/SpriteHearts").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/LabelPrice").gameObject.SetActive(true);
                UnlockButton.FindChild("Button/LabelPrice").GetComponent<UILabel>().text = pc[0];
            }
            else if (cur.Equals("COLLECTIBLES"))
            {
                // Collectible prices need four amounts, in order pc[0] to pc[3] for glass, blood,
                // eggs and milk. Each label shows owned/needed, e.g. "2/5".
                UnlockButton.FindChild("ButtonCollect").gameObject.SetActive(true);
                UnlockButton.FindChild("Button").gameObject.SetActive(false);
                UnlockButton.FindChild("ButtonCollect/Panel1/LabelPrice").GetComponent<UILabel>().text = _Data.DragonGlass + "/" + pc[0];
                UnlockButton.FindChild("ButtonCollect/Panel2/LabelPrice").GetComponent<UILabel>().text = _Data.KingsBlood + "/" + pc[1];
                UnlockButton.FindChild("ButtonCollect/Panel3/LabelPrice").GetComponent<UILabel>().text = _Data.DragonEggs + "/" + pc[2];
                UnlockButton.FindChild("ButtonCollect/Panel4/LabelPrice").GetComponent<UILabel>().text = _Data.Milk + "/" + pc[3];
                UnlockButton.FindChild("ButtonCollect/Panel1/SpriteBG").gameObject.SetActive(false);
                UnlockButton.FindChild("ButtonCollect/Panel2/SpriteBG").gameObject.SetActive(false);
                UnlockButton.FindChild("ButtonCollect/Panel3/SpriteBG").gameObject.SetActive(false);
                UnlockButton.FindChild("ButtonCollect/Panel4/SpriteBG").gameObject.SetActive(false);
                // Counts how many of the four collectible needs are met. Only 4 out of 4 lights
                // the label.
                int needsMet = 0;
                // Int32.Parse throws on a non-numeric amount. Each highlight was switched off
                // above and comes back on only when the owned count reaches the amount.
                if (_Data.DragonGlass >= Int32.Parse(pc[0]))
                {
                    UnlockButton.FindChild("ButtonCollect/Panel1/SpriteBG").gameObject.SetActive(true);
                    needsMet++;
                }
                if (_Data.KingsBlood >= Int32.Parse(pc[1]))
                {
                    UnlockButton.FindChild("ButtonCollect/Panel2/SpriteBG").gameObject.SetActive(true);
                    needsMet++;
                }
                if (_Data.DragonEggs >= Int32.Parse(pc[2]))
                {
                    UnlockButton.FindChild("ButtonCollect/Panel3/SpriteBG").gameObject.SetActive(true);
                    needsMet++;
                }
                if (_Data.Milk >= Int32.Parse(pc[3]))
                {
                    UnlockButton.FindChild("ButtonCollect/Panel4/SpriteBG").gameObject.SetActive(true);
                    needsMet++;
                }

                if (needsMet < 4)
                {
                    // Dim text when any need is unmet; the brighter colour below is used only when
                    // all four are met.
                    UnlockButton.FindChild("ButtonCollect/LabelUnlock").GetComponent<UILabel>().color = new Color(0.29f, 0.12f, 0.12f);
                }
                else
                {
                    UnlockButton.FindChild("ButtonCollect/LabelUnlock").GetComponent<UILabel>().color = new Color(1f, 0.9f, 0.46f);
                }
            }
            else
            {
                // Any other currency token stops here, after only the check mark and the label
                // text have been changed.
                return;
            }
        }

    }

    /// <summary>
    /// Applies this cell's texture to the player material without touching the animation or the
    /// unlock panel.
    /// </summary>
    public void SetPlayerMaterial()
    {
        PlayerMaterial.mainTexture = PlayerTexture;
    }

    public void SetName(string n)
    {
        c_name = n;
    }

    public void SetDescription(string n)
    {
        description = n;
        string[] lines = n.Substring(10).Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        String ab = lines[0];
        // With one line, or three or more, the buff keeps its previous value.
        if (lines.Length == 2)
        {
            String bu = lines[1];
            if (bu.Equals("INCREASE SCORE MULTIPLIER BY 1"))
            {
                SetBuff(buff.P1X);
            }
            else if (bu.Equals("INCREASE SCORE MULTIPLIER BY 2"))
            {
                SetBuff(buff.P2X);
            }
            else if (bu.Equals("INCREASE SCORE MULTIPLIER BY 3"))
            {
                SetBuff(buff.P3X);
            }
            else if (bu.Equals("INCREASE SCORE MULTIPLIER BY 5"))
            {
                SetBuff(buff.P5X);
            }
            else if (bu.Equals("INCREASE SCORE MULTIPLIER BY 10"))
            {
                SetBuff(buff.P10X);
            }
            else if (bu.Equals("RUN UNDER SLIDING OBSTACLES"))
            {
                SetBuff(buff.RUN_UNDER_SLIDING_OB);
            }
            else if (bu.Equals("IMMUNE TO FIRE"))
            {
                SetBuff(buff.IMMUNE_TO_FIRE);
            }
            else if (bu.Equals("FIRST TWO REVIVES ARE FREE"))
            {
                SetBuff(buff.FIRST_2_REVIVES_ARE_FREE);
            }
            else
            {
                SetBuff(buff.DEFAULT);
            }
        }
        

        // Matching is exact and case-sensitive, and unknown text falls back to ability.DEFAULT.
        // "2X POINTS" maps to SCOREX2 and "INSTANT POINTS" to INSTANTSCORE.
        if (ab.Equals("ARMOR"))
        {
            SetAbility(ability.ARMOR);
        }
        else if (ab.Equals("MAGNET"))
        {
            SetAbility(ability.MAGNET);
        }
        else if (ab.Equals("DRAGON"))
        {
            SetAbility(ability.DRAGON);
        }
        else if (ab.Equals("2X POINTS"))
        {
            SetAbility(ability.SCOREX2);
        }
        else if (ab.Equals("2X COINS"))
        {
            SetAbility(ability.COINX2);
        }
        else if (ab.Equals("INSTANT POINTS"))
        {
            SetAbility(ability.INSTANTSCORE);
        }
        else if (ab.Equals("INSTANT COINS"))
        {
            SetAbility(ability.INSTANTCOIN);
        }
        else
        {
            SetAbility(ability.DEFAULT);
        }
    }

    public void SetState(bool s)
    {
        state = s;
    }

    public bool GetState()
    {
        return state;
    }

    public string GetPrice()
    {
        return price;
    }

    public void SetPrice(string str)
    {
        price = str;
    }

    public void SetAbility (ability ab)
    {
        MyAbility = ab;
    }

    public ability GetAbility()
    {
        return MyAbility;
    }

    public void SetBuff(buff bu)
    {
        MyBuff = bu;
    }

    public buff GetBuff()
    {
        return MyBuff;
    }

    /// <summary>
    /// Shows or hides this cell's own selection marker and sets the shared page-5 button to match.
    /// Only this cell's marker is touched, so another cell's marker is not cleared here.
    /// </summary>
    public void SetCharacterSelected(bool isSelected)
    {
        gameObject.transform.FindChild("PanelSelect").gameObject.SetActive(isSelected);
        if(isSelected)
        {
            UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock").
                GetComponent<UILabel>().text = "SELECTED";
            UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock/Button/SpriteCheck").
                gameObject.SetActive(true);
        }
        else
        {
            UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock").
                GetComponent<UILabel>().text = "SELECT";
            UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock/Button/SpriteCheck").
                gameObject.SetActive(false);
        }
    }
}
