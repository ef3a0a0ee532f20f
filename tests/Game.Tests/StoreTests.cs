/*
 * Checks the store against saved data set at boot. Hearts (the healthKit count) buy coin packs,
 * and coins buy a chest key and armor upgrades. The quest counters and SPPrefs follow each
 * purchase. A purchase the player cannot afford opens page 2 with its not-enough texts and changes
 * nothing. The top armor level hides its buy button, also after a restart, and cancelling the
 * hearts popup leads on to page 8.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 14: the store's coin packs (paid in hearts), items and upgrades (paid in coins).</summary>
    public class StoreTests
    {
        static string NotEnoughTitle()
        {
            return UICommon.instance.g_arrayPages[2].transform.Find("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text;
        }

        [Fact]
        public void HeartsBuyCoinsAndCoinsBuyAKeyAndAnArmorUpgrade()
        {
            // A player back after eight weeks: this week's set (entry 10 of QuestDWQ) asks for coins spent.
            Play play = Run.Boot(true, () =>
                SPPrefs.SetString("WeeklyQuest", "0#1#4#1#18#1#" + new DateTime(2000, 1, 3).ToShortDateString() + "#8#0#0#0#0#0#0"));
            // With this saved weekly quest, the second slot of iCurIndex holds SPENT_COINS, so the
            // spending below is counted in iAllQuests.
            Assert.Equal((int)QuestDataType.SPENT_COINS, QuestData.instance.iCurIndex[1]);
            Assert.Null(play.Tap("toStore"));
            Assert.Equal(1000, PlayerStats.totalCoins);
            Assert.Equal(5, PlayerStats.healthKit);

            // The 200 pack costs one heart and adds 1000 coins: coins go from 1000 to 2000 and
            // hearts from 5 to 4. Both earned-coin totals count the 1000.
            Assert.Null(play.Tap("coin200"));
            Assert.Equal(2000, PlayerStats.totalCoins);
            Assert.Equal(4, PlayerStats.healthKit);
            Assert.Equal(1000, QuestDataMgr.TotalCoinALL);
            Assert.Equal(1000, QuestDataMgr.TotalCoinWithoutCost);

            // The chest key costs 1000 coins and raises the key count to 4, which the store's item
            // label shows.
            Assert.Null(play.Tap("ChestKey"));
            Assert.Equal(1000, PlayerStats.totalCoins);
            Assert.Equal(4, PlayerUtilityData.PlayerUtilityChestKeyNum);
            Assert.Equal("YOU HAVE 4 ITEMS", PanelStoreTabs.instance.PowerUpNumLabel[4].GetComponent<UILabel>().text);
            Assert.Equal(1, QuestDataMgr.TotalBuyChestKeyNum);

            // AbilityNumCell[0] is the armor row. Its price label shows the next level's cost: 500
            // at level 0 and 1000 after one upgrade.
            UIaStageProcessBar armor = PanelStoreTabs.instance.AbilityNumCell[0].GetComponent<UIaStageProcessBar>();
            Assert.Equal("500", armor.priceLabel.GetComponent<UILabel>().text);
            Assert.Null(play.Tap("armor"));
            Assert.Equal(1, PlayerStorePowerUpData.StoreArmorLevel);
            Assert.Equal("1000", armor.priceLabel.GetComponent<UILabel>().text);
            Assert.Equal(500, PlayerStats.totalCoins);
            Assert.Equal(1, QuestDataMgr.TotalUpdateArmorTimes);
            // Coins spent add up to 1000 for the key plus 500 for the armor, which is 1500, the
            // same figure the weekly quest holds.
            Assert.Equal(1500, QuestDataMgr.TotalSpeenCoins);
            Assert.Equal(1500, QuestData.instance.iAllQuests[(int)QuestDataType.SPENT_COINS]);
            // The new armor level, key count and hearts are also written to SPPrefs, where a later
            // start reads them.
            Assert.Equal(new[] { 1, 4, 4 }, new[] { SPPrefs.GetInt("ArmorLevel"), SPPrefs.GetInt("UtChestKeyNum"), SPPrefs.GetInt("healthKit") });

            // The next armor level costs 1000, more than the 500 left: refused, nothing spent.
            Assert.Null(play.Tap("armor"));
            Assert.True(UICommon.instance.g_arrayPages[2].activeSelf);
            Assert.Equal("NOT ENOUGH COINS", NotEnoughTitle());
            Assert.Equal(1, PlayerStorePowerUpData.StoreArmorLevel);
            Assert.Equal(500, PlayerStats.totalCoins);
        }

        [Fact]
        public void TheTopArmorLevelHidesItsBuyButtonAndTheStoreStillLoadsAtTheNextStart()
        {
            // Armor at level 5, with just the 16000 coins its last level costs.
            Play play = Run.Boot(true, () => { SPPrefs.SetInt("ArmorLevel", 5); SPPrefs.SetInt("totalCoins", 16000); });
            Assert.Null(play.Tap("toStore"));
            Assert.Null(play.Tap("armor"));
            // The last level spends all 16000 coins and takes armor to 6. Tap then reports that no
            // armor button is shown.
            Assert.Equal(6, PlayerStorePowerUpData.StoreArmorLevel);
            Assert.Equal(0, PlayerStats.totalCoins);
            Assert.Equal("no button armor is shown", play.Tap("armor"));

            // After a restart on the same prefs, the store still loads at armor level 6 with no
            // buy button.
            play = Run.Restart();
            Assert.Null(play.Tap("toStore"));
            Assert.Equal("YOU HAVE 3 ITEMS", PanelStoreTabs.instance.PowerUpNumLabel[4].GetComponent<UILabel>().text);
            Assert.Equal("no button armor is shown", play.Tap("armor"));
        }

        [Fact]
        public void ACoinPackWithTooFewHeartsOpensTheNotEnoughHeartsPopup()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("toStore"));
            // With only 5 hearts the 13000 pack is out of reach. The not-enough page opens with
            // the hearts texts, and coins and hearts stay as they were.
            Assert.Null(play.Tap("coin13000"));
            Assert.True(UICommon.instance.g_arrayPages[2].activeSelf);
            Assert.False(UICommon.instance.g_arrayPages[8].activeSelf);
            Assert.Equal("NOT ENOUGH HEARTS", NotEnoughTitle());
            Assert.Equal("GET MORE HEARTS?", UICommon.instance.g_arrayPages[2].transform
                .Find("Panel/Anchor/Offset/PanelNotEnough/LabelContent").GetComponent<UILabel>().text);
            Assert.Equal(5, PlayerStats.healthKit);
            Assert.Equal(1000, PlayerStats.totalCoins);
            play.Wait(1f);
            // Cancelling closes page 2 and opens page 8 in its place; the waits give the page
            // changes time to play out.
            Assert.Null(play.Tap("NECancel"));
            play.Wait(1f);
            Assert.True(UICommon.instance.g_arrayPages[8].activeSelf);
            Assert.False(UICommon.instance.g_arrayPages[2].activeSelf);
        }
    }
}
