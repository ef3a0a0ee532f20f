/*
 * Runs the chest reward dialog: SetReward turns a type-to-count dictionary into two parallel
 * arrays (ItemList holds ChestType values, RewardList their counts) and records the total box
 * count, and OnEnable chooses between the key page and the heart page. onOpenBox pays with chest
 * keys first. Any boxes the keys cannot cover are drawn at random into the restore arrays and paid
 * with hearts on a second page reached through next(). Open grants the rewards at once, then
 * chains timed Invoke calls (sortItems, Fall, move, showtext) to animate them. isAnimationDone
 * blocks opening and skipping until showtext finishes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Panel chest. Show after powerup game success.
/// </summary>
public class PanelChest : MonoBehaviour 
{

    /// <summary>
    /// Set in Awake, so the last enabled-for-wake panel wins.
    /// </summary>
    public static PanelChest instance; // PanelChest instance

    /// <summary>
    /// Parallel to RewardList: ItemList[i] is a ChestType value and RewardList[i] is its count;
    /// both are replaced when boxes are split between keys and hearts.
    /// </summary>
    private int[] ItemList; // only rewards to show

    private int[] RewardList; // only rewards num to show

    /// <summary>
    /// Filled by RandomlyPickHeartOpenBoxs with the share left for hearts, and moved into
    /// ItemList/RewardList when the heart page opens.
    /// </summary>
    private int[] ItemListRestore; // only use for remain dialog

    private int[] RewardListRestore; // only use for remain dialog

    public GameObject[] Items = new GameObject[10]; // all rewards 

    /// <summary>
    /// Snapshot of the key stock taken in OnEnable; onOpenBox rereads PlayerUtilityData rather than
    /// this field.
    /// </summary>
    private int chest_key_num; // for key check

    private int chest_box_num; // total boxes

    /// <summary>
    /// True once the dialog has switched to the heart payment page; it selects the branch in
    /// onOpenBox and makes next() close the panel.
    /// </summary>
    private bool isPageAtHeart; // page turning

    /// <summary>
    /// Cleared by Open and set again by showtext, so presses during the animation do nothing.
    /// </summary>
    private bool isAnimationDone = true; // avoid crack


    // Awake
	void Awake() 
    {
        instance = this;
	}

    /// <summary>
    /// update chest scale to main page.
    /// </summary>
    void Update()
    {
        // Keeps the scale uniform by copying x into y and z whenever z has drifted from x.
        float scaleX = this.transform.localScale.x;
        if (scaleX != this.transform.localScale.z)
        {
            this.transform.localScale = new Vector3(scaleX, scaleX, scaleX);
        }
    }

    void OnEnable()
    {
        // With no keys the button shows the heart icon and the heart price of every box; otherwise
        // it shows how many boxes the keys cover, capped at the box total.
        chest_key_num = PlayerUtilityData.PlayerUtilityChestKeyNum;
        if (chest_key_num == 0)
        {
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteKey").gameObject.SetActive(false);
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteHeart").gameObject.SetActive(true);
            isPageAtHeart = true;
            // show all reward need heart
            SetPriceNumber(chest_box_num);
        }
        else
        {
            // show key
            SetPriceNumber(chest_key_num > chest_box_num ? chest_box_num : chest_key_num);
        }

        #region TEST
        if (DebugCfg.box_animation)
        {
            this.transform.FindChild("Panel/Anchor/Offset/_________Test").gameObject.SetActive(true);
        }
        #endregion
    }

    /// <summary>
    /// Sets the reward type and num.
    /// </summary>
    /// <param name="items">Items.</param>
    public void SetReward(Dictionary<ChestType, int> items)
    {
        // Null or empty input leaves the previous lists and box count untouched.
        if (items == null || items.Count == 0)
        {
            return;
        }

        // One slot per dictionary key; a key with a zero count still gets a slot.
        int type_num = items.Count;

        // all reward
        int[] CurrentItems = new int[type_num];
        int[] Rewards = new int[type_num];

        int idx = 0;
        
        // The fixed order of these checks sets the display order and, through move(), the screen
        // slot of each reward type.
        if (items.ContainsKey(ChestType.HEART))
        {
            CurrentItems[idx] = (int)ChestType.HEART;
            Rewards[idx++] = items[ChestType.HEART];
        }
        if (items.ContainsKey(ChestType.MEGACOIN))
        {
            CurrentItems[idx] = (int)ChestType.MEGACOIN;
            Rewards[idx++] = items[ChestType.MEGACOIN];
        }
        if (items.ContainsKey(ChestType.DRAGONBOOTS))
        {
            CurrentItems[idx] = (int)ChestType.DRAGONBOOTS;
            Rewards[idx++] = items[ChestType.DRAGONBOOTS];
        }
        if (items.ContainsKey(ChestType.GREENDRAGON))
        {
            CurrentItems[idx] = (int)ChestType.GREENDRAGON;
            Rewards[idx++] = items[ChestType.GREENDRAGON];
        }
        if (items.ContainsKey(ChestType.BLACKDRAGON))
        {
            CurrentItems[idx] = (int)ChestType.BLACKDRAGON;
            Rewards[idx++] = items[ChestType.BLACKDRAGON];
        }
        if (items.ContainsKey(ChestType.SCOREX5))
        {
            CurrentItems[idx] = (int)ChestType.SCOREX5;
            Rewards[idx++] = items[ChestType.SCOREX5];
        }
        if (items.ContainsKey(ChestType.DRAGONGLASS))
        {
            CurrentItems[idx] = (int)ChestType.DRAGONGLASS;
            Rewards[idx++] = items[ChestType.DRAGONGLASS];
        }
        if (items.ContainsKey(ChestType.KINGBLOOD))
        {
            CurrentItems[idx] = (int)ChestType.KINGBLOOD;
            Rewards[idx++] = items[ChestType.KINGBLOOD];
        }
        if (items.ContainsKey(ChestType.DRAGONEGGS))
        {
            CurrentItems[idx] = (int)ChestType.DRAGONEGGS;
            Rewards[idx++] = items[ChestType.DRAGONEGGS];
        }
        if (items.ContainsKey(ChestType.POPPYMILK))
        {
            CurrentItems[idx] = (int)ChestType.POPPYMILK;
            Rewards[idx] = items[ChestType.POPPYMILK];
        }

        ItemList = CurrentItems;
        RewardList = Rewards;

        // The box total is the sum of the counts, e.g. {HEART: 2, MEGACOIN: 3} gives 5.
        int totalChests = 0;
        for (int i = 0; i < CurrentItems.Length; i++ )
        {
            totalChests += Rewards[i];
        }
        string[] names = new string[type_num];
        for (int i = 0; i < type_num; i++)
        {
            names[i] = (ChestType)CurrentItems[i] + " x " + Rewards[i];
        }
        chest_box_num = totalChests;
        SetChestNumber(totalChests);
    }

    #region update info

    // update heart num
    public void SetPriceNumber(int val)
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/LabelNum").GetComponent<UILabel>().text = val.ToString();
        // Picks the singular wording only for exactly one.
        if (val == 1)
        {
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/Label").GetComponent<UILabel>().text = "YOU WON    MYSTERY CHEST !";
        }
        else
        {
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/Label").GetComponent<UILabel>().text = "YOU WON    MYSTERY CHESTS !";
        }
    }

    // update num 
    public void SetChestNumber(int val)
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/LabelNum").GetComponent<UILabel>().text = val.ToString();
    }

    #endregion


    // openbox for 1 button
    void onOpenBox()
    {
        // Ignored while an open animation is running.
        if (isAnimationDone)
        {
            if (!isPageAtHeart)
            {

                // Keys strictly above the box count pay for everything; the remaining keys stay in
                // stock.
                if (PlayerUtilityData.PlayerUtilityChestKeyNum > chest_box_num)
                {
                    PlayerUtilityData.PlayerUtilityChestKeyNum -= chest_box_num;
                    chest_box_num = 0;
                }
                else
                {
                    // random heart open
                    RandomlyPickHeartOpenBoxs(chest_box_num - PlayerUtilityData.PlayerUtilityChestKeyNum);
                    chest_box_num -= PlayerUtilityData.PlayerUtilityChestKeyNum;
                    PlayerUtilityData.PlayerUtilityChestKeyNum = 0;
                    SetChestNumber(chest_box_num);
                    // all the rest need heart
                    SetPriceNumber(chest_box_num);
                }

                Open();

            }
            else
            {
                // restore
                if (ItemListRestore != null)
                {
                    ItemList = ItemListRestore;
                    RewardList = RewardListRestore;
                    
                    ItemListRestore = null;
                    RewardListRestore = null;
                    
                }

                // The heart branch pays for all remaining boxes at once; there is no partial heart
                // payment.
                if (PlayerStats.healthKit >= chest_box_num)
                {
                    PlayerStats.healthKit -= chest_box_num;
                    chest_box_num = 0;
                    UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
                    Open();
                }
                else
                {
                    // go to heart shop
                    UICommon.instance.NotEnough(CurrencyType.hearts);
                    UIDataMgr.instance.UIStore.onlyCH("chestbox");
                }
            }
        }
    }

    // random pick awards
    void RandomlyPickHeartOpenBoxs(int num)
    {
        // Returns without touching any list when num is out of range, leaving the restore arrays
        // as they were.
        if (num <= 0 || num > chest_box_num)
        {
            return;
        }

        // One counter per ChestType value, indexed by the values stored in ItemList; the restore
        // loop below reads slots 0 to 9.
        int[] drawnCounts = new int[10];
        for (int i = 0; i < num; i++)
        {
            // Range(int,int) excludes its top, so cur is in 1..remaining; cur picks which
            // remaining unit is drawn, and the loop finds the entry whose running total first
            // reaches cur.
            int cur = UnityEngine.Random.Range(1, chest_box_num - i + 1);
            int r_sum = 0;
            for (int j = 0; j < RewardList.Length; j++)
            {
                r_sum += RewardList[j];
                // Example: RewardList [2,3] and cur 4. The first entry's total is 2 and does not
                // reach 4; the second reaches 5 and its previous total 2 is below 4, so one unit
                // of the second type is drawn.
                if (r_sum >= cur && r_sum - RewardList[j] < cur)
                {
                    RewardList[j]--;
                    drawnCounts[ItemList[j]]++;
                    break;
                }
            }
        }
        int idx = 0;
        int typeCount = 0;

        //store restore
        foreach (int count in drawnCounts)
        {
            if (count > 0)
            {
                typeCount++;
            }
        }

        // The restore arrays list only the drawn types, ordered by ChestType value.
        ItemListRestore = new int[typeCount];
        RewardListRestore = new int[typeCount];

        for (int i = 0; i < 10; i++)
        {
            if (drawnCounts[i] > 0)
            {
                ItemListRestore[idx] = i;
                RewardListRestore[idx++] = drawnCounts[i];
            }
        }

        // resort show reward
        idx = 0;
        typeCount = 0;
        // RewardList is compacted so that types fully drawn away vanish from the key reward
        // display.
        foreach (int count in RewardList)
        {
            if (count > 0)
            {
                typeCount++;
            }
        }
        int[] Reward_list = new int[typeCount];
        int[] item_list = new int[typeCount];
        for (int i = 0; i < RewardList.Length; i++)
        {
            if (RewardList[i] > 0)
            {
                item_list[idx] = ItemList[i];
                Reward_list[idx++] = RewardList[i];
            }
        }
        RewardList = Reward_list;
        ItemList = item_list;
    }


    // make reward
    void BoxReward()
    {

        // Refreshes hearts and the key label first, because onOpenBox has already spent keys or
        // hearts before calling Open.
        UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
        UIDataMgr.instance.UIStore.PowerUpNumLabel[(int)power_ups.Chest_Key].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityChestKeyNum + " ITEMS";

        for (int i = 0; i < ItemList.Length; i++)
        {
            switch ((ChestType)ItemList[i])
            {
                case ChestType.HEART:
                    PlayerStats.healthKit += RewardList[i];
                    PlayerStats.SaveStatistics("heart");
                    UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
                    break;

                case ChestType.MEGACOIN:
                    // Each mega coin is worth DebugCfg.MegaCoinAmount coins, e.g. 3 mega coins
                    // give three times that amount. They are also added to the quest coin tallies.
                    int coins = RewardList[i] * DebugCfg.MegaCoinAmount;
                    PlayerStats.totalCoins += coins;
                    
                    QuestDataMgr.TotalCoinWithoutCost += coins;
                    QuestDataMgr.TotalCoinALL += coins;
                    QuestDataMgr.CollectCoins += coins;

                    PlayerStats.SaveStatistics("coin");
                    UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);   
                    break;

                case ChestType.DRAGONBOOTS:
                    PlayerUtilityData.PlayerUtilityDragonBootsNum += RewardList[i];
                    break;

                case ChestType.GREENDRAGON:
                    PlayerUtilityData.PlayerUtilityGreenDragonNum += RewardList[i];
                    break;

                case ChestType.BLACKDRAGON:
                    PlayerUtilityData.PlayerUtilityBlackDragonNum += RewardList[i];
                    break;

                case ChestType.SCOREX5:
                    PlayerUtilityData.PlayerUtilityMutiplyX5Num += RewardList[i];
                    break;

                case ChestType.DRAGONGLASS:
                    _Data.DragonGlass += RewardList[i];
                    break;

                case ChestType.KINGBLOOD:
                    _Data.KingsBlood += RewardList[i];
                    break;

                case ChestType.DRAGONEGGS:
                    _Data.DragonEggs += RewardList[i];
                    break;

                case ChestType.POPPYMILK:
                    _Data.Milk += RewardList[i];
                    break;

                default:
                    break;
            }
        }

        // Utilities and collectibles are saved once after the loop, not per reward.
        UIDataMgr.instance.UIStore.initUtilities();
        PlayerUtilityData.Instance.SaveUtilitys();
        _Data.instance.SaveCollectibles();
    }

    void Open()
    {
        // Rewards are granted before the animation starts, so closing early cannot lose them.
        BoxReward();

        isAnimationDone = false;
        Transform panel_box = this.transform.FindChild("Panel/Anchor/Offset/PanelBox").transform;
        // Stops the idle tweens on the box so the open animation plays from a still box; next()
        // turns them back on.
        panel_box.gameObject.GetComponent<TweenRotation>().enabled = false;
        panel_box.gameObject.GetComponent<TweenPosition>().enabled = false;

        panel_box.FindChild("box").GetComponent<Animation>().PlayQueued("Open");
        SoundEffects.playSound("sfx_chest_open", false, false, false);
        // Timeline from the Open call: the dialog hides at 1 s, Fall plays at 1.5 s, items move at
        // 1.6 s, and text appears at 2.8 s.
        Invoke("sortItems", 1);
    }

    void sortItems()
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog").gameObject.SetActive(false);
        Invoke("move", 0.6f);
        Invoke("Fall", 0.5f);
        Invoke("showtext", 1.8f);
    }

    void Fall()
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelBox/box").GetComponent<Animation>().PlayQueued("Fall");
    }

    void move()
    {
        for (int i = 0; i < ItemList.Length; i++)
        {
            GameObject item = Items[ItemList[i]];
            item.SetActive(true);
            TweenPosition tp = item.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = item.AddComponent<TweenPosition>();
            }
            tp.from = item.transform.localPosition;
            // Two-column grid: even i goes to x −165 and odd i to x 165, and each pair drops 150
            // from y 230. For example, i=0 goes to (−165,230), i=1 to (165,230) and i=2 to
            // (−165,80).
            tp.to = new Vector3(165 * ((i % 2 * 2) - 1), 230 - ((i - (i % 2)) / 2 * 150), 0);
            tp.method = UITweener.Method.EaseInOut;
            tp.enabled = true;
        }
    }

    void showtext()
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelWon").gameObject.SetActive(true);
        for (int i = 0; i < ItemList.Length; i++)
        {
            Items[ItemList[i]].transform.FindChild("PanelText/LabelNum").GetComponent<UILabel>().text = RewardList[i].ToString();
            Items[ItemList[i]].transform.FindChild("PanelText").gameObject.SetActive(true);
            Items[ItemList[i]].transform.FindChild("SpriteBG").gameObject.SetActive(true);
            Items[ItemList[i]].transform.FindChild("Sprite1").gameObject.SetActive(false);
        }
        // Unlocks onOpenBox and skip.
        isAnimationDone = true;
    }

    void skip()
    {
        // Leaving the panel posts the held score, marks it consumed with −1 and makes the Post
        // page current.
        if (isAnimationDone)
        {
            this.gameObject.SetActive(false);
            reset();

            NetworkManager.instance.PostGame(_Data.scoretmp);

            _Data.scoretmp = -1;
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].SetActive(true);

            UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post];

            // Cleared so the next showing starts on the key page.
            isPageAtHeart = false;
        }
    }

    
    void next()
    {
        reset();
        this.transform.FindChild("Panel/Anchor/Offset/PanelBox").gameObject.GetComponent<TweenRotation>().enabled = true;
        this.transform.FindChild("Panel/Anchor/Offset/PanelBox").gameObject.GetComponent<TweenPosition>().enabled = true;


        // A second call after the heart page, or when keys covered every box, closes the panel;
        // otherwise it moves to the heart page for the boxes left.
        if (isPageAtHeart || chest_box_num == 0)
        {
            skip();
        }
        else
        {
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteKey").gameObject.SetActive(false);
            this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteHeart").gameObject.SetActive(true);
            isPageAtHeart = true;
        }
    }

    void reset()
    {
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog").gameObject.SetActive(true);
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteKey").gameObject.SetActive(true);
        this.transform.FindChild("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteHeart").gameObject.SetActive(false);
        this.transform.FindChild("Panel/Anchor/Offset/PanelWon").gameObject.SetActive(false);

        // The box is switched off and back on, which runs its disable and enable steps again
        // before the next open.
        this.transform.FindChild("Panel/Anchor/Offset/PanelBox/box").gameObject.SetActive(false);
        this.transform.FindChild("Panel/Anchor/Offset/PanelBox/box").gameObject.SetActive(true);
        // Hides and rewinds only the items in the current ItemList.
        for (int i = 0; i < ItemList.Length; i++)
        {
            Items[ItemList[i]].SetActive(false);
            Items[ItemList[i]].transform.FindChild("PanelText").gameObject.SetActive(false);
            Items[ItemList[i]].transform.FindChild("SpriteBG").gameObject.SetActive(false);
            Items[ItemList[i]].transform.FindChild("Sprite1").gameObject.SetActive(true);
            if (Items[ItemList[i]].GetComponent<TweenPosition>() != null)
            {
                Items[ItemList[i]].GetComponent<TweenPosition>().Reset();
            }
        }
    }


    #region for test

    /// <summary>
    /// Opens, then resets 4 s later.
    /// </summary>
    void test()
    {
        onOpenBox();
        Invoke("test1", 4);
    }

    void test1()
    {
        reset();
    }
    #endregion
}
