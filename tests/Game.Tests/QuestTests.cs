/*
 * Checks the quest catalogue and the seven quests handed out at boot, each with its checker
 * component and page labels. It then checks that three power-ups picked up in a run finish their
 * regular quest at game over and are saved. Last, it compares the store's shown and charged prices
 * with the `Utilities` JSON under `Resources`. The slots run as one daily, three weekly and three
 * regular quests, so the regular quests are entries 11, 16 and 0.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The quest catalogue, the daily, weekly and regular quests and the store's prices, from the data files.</summary>
    public class QuestTests
    {
        static string Text(Transform t, string path)
        {
            // Throws rather than failing an assertion if the path finds no child.
            return t.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheQuestPageShowsTheQuestsHandedOutFromTheCatalogue()
        {
            Run.Boot();
            QuestData data = QuestData.instance;
            // Catalogue positions come from the data file, so a reordered file moves these names.
            Assert.Equal("CollectCoins", data.szAllQuests[0]);
            Assert.Equal("TotalBuyChestKeyNum", data.szAllQuests[39]);
            Assert.Equal("TotalUseBlackDragonTimes", data.szAllQuests[55]);
            // The daily is the last of day 1's four (crash 3 times), which the draw can give too.
            Assert.Equal(new[] { 49, 4, 18, 43, 11, 16, 0 }, data.iCurIndex);
            // One checker per slot, of the catalogue entry's class.
            Transform checkers = QuestDataMgr.Instance.QuestObj;
            // Seven children, one for each entry of `iCurIndex`.
            Assert.Equal(7, checkers.childCount);
            for (int i = 0; i < 7; i++)
                Assert.NotNull(checkers.GetChild(i).GetComponent(Scene.QuestCheckers[data.iCurIndex[i]]));

            PanelQuestTabs page = PanelQuestTabs.instance;
            Assert.Equal("CRASH 3 TIMES", page.DailyLabel.GetComponent<UILabel>().text);
            // Progress is shown as "done / target"; a fresh profile starts at 0.
            Assert.Equal("0 / 3", Text(page.transform, "Panel/PanelBody/PanelDaily/PanelShow/LabelProgress"));
            string[] weekly = { "COLLECT 500 COINS WHILE RIDING THE WOLF|0 / 500", "PICK UP 10 DRAGONS|0 / 10", "DODGE 100 OBSTACLES|0 / 100" };
            for (int i = 0; i < 3; i++)
                Assert.Equal(weekly[i], Text(page.WeeklyCell[i].transform, "PanelUndone/Label5Content") + "|" + Text(page.WeeklyCell[i].transform, "LabelProgress"));
            // These match regular entries 11, 16 and 0, the last three slots of `iCurIndex`.
            string[] regular = { "SCORE 2000 POINTS IN ONE RUN|0 / 2000", "PICK UP 3 POWER-UPS|0 / 3", "COLLECT 500 COINS|0 / 500" };
            for (int i = 0; i < 3; i++)
                Assert.Equal(regular[i], Text(page.QuestCell[i].transform, "Label") + "|" + Text(page.QuestCell[i].transform, "LabelProgress"));
            // A fresh profile's score multiplier is 1.
            Assert.Equal("1", page.QuestMultiplier.GetComponent<UILabel>().text);
        }

        [Fact]
        public void PowerUpsPickedUpInARunCompleteTheirRegularQuestAtGameOver()
        {
            using (ServerRun run = new ServerRun())
            {
                run.Start();
                // Three pickups, half a second apart, meet the "pick up 3" target of entry 16.
                for (int i = 0; i < 3; i++)
                {
                    Assert.Null(run.Play.Touch("PowerUp"));
                    run.Play.Wait(0.5f);
                }
                // A dragon or armor picked up shields the runner; the obstacle has to wait for it to end.
                Assert.True(Run.Until(run.Play, () => PlayerManager.Instance.DeathTrig.gameObject.layer == 18
                    && !PickUpMgr.Instance.mArmor.GetComponent<Armor>().mArmor.gameObject.activeSelf, 60f));
                run.Die();

                // Entry 16's progress reaches its target of 3.
                Assert.Equal(3, QuestData.instance.iAllQuests[16]);
                // The finished middle quest goes inactive, but the set is not done while quests 0
                // and 2 remain.
                Assert.False(RegularQuest.ARegularQuest[1].active);
                Assert.True(RegularQuest.ARegularQuest[0].active && RegularQuest.ARegularQuest[2].active);
                Assert.False(QuestData.instance.isRegularQuestDone);
                // Saved as three index#target pairs, then the set number, then one done flag per
                // quest: 0#1#0 marks only the second quest.
                Assert.Equal("11#2000#16#3#0#500#1#0#1#0", SPPrefs.GetString("RegularQuest"));
                Transform cell = PanelQuestTabs.instance.QuestCell[1].transform;
                Assert.Equal("3 / 3", Text(cell, "LabelProgress"));
                Assert.True(cell.Find("SpriteCheck").gameObject.activeSelf);
                Transform post = UIDataMgr.instance.UIPost.PostQuestCell[1].transform;
                // The post page's cell shows the same finished count as the quest page.
                Assert.Equal("3 / 3", Text(post, "ON/PanelBar/LabelProgress"));
                Assert.Empty(Engine.Errors.FindAll(e => e.StartsWith("Exception")));
            }
        }

        [Fact]
        public void TheStoreShowsAndChargesThePricesOfItsDataFile()
        {
            Play play = Run.Boot();
            // Prices are read from the same JSON the store loads, so the test follows the data
            // file instead of fixed numbers.
            Dictionary<string, object> data = (Dictionary<string, object>)ZHMiniJSON.Json.Deserialize(((TextAsset)Resources.Load("JsonFile/Utilities")).text);
            Dictionary<string, object> items = (Dictionary<string, object>)data["PowerUps_Price"];
            List<object> upgrades = (List<object>)((Dictionary<string, object>)data["Utilities_Price"])["Magnet"];
            Assert.Null(play.Tap("toStore"));
            PanelStoreTabs store = PanelStoreTabs.instance;
            Transform shelf = store.transform.Find("Panel/PanelBody/PanelContent/PanelPowerUp");
            string[] names = { "DragonBoots", "GreenDragon", "BlackDragon", "X5Multiplier", "ChestKey" };
            // The shelf's children are in the order of `names`.
            for (int i = 0; i < names.Length; i++) Assert.Equal(items[names[i]].ToString(), Text(shelf.GetChild(i), "LabelPrice"));
            UILabel magnetPrice = store.AbilityNumCell[2].GetComponent<UIaStageProcessBar>().priceLabel.GetComponent<UILabel>();
            Assert.Equal(upgrades[0].ToString(), magnetPrice.text);

            Assert.Null(play.Tap("magnet"));
            // MiniJSON gives numbers back as `long`; the starting 1000 coins minus the level-0
            // price.
            Assert.Equal(1000 - (long)upgrades[0], PlayerStats.totalCoins);
            Assert.Equal(1, PlayerStorePowerUpData.StoreMagnetLevel);
            // After one upgrade, the label moves on to the next level's price.
            Assert.Equal(upgrades[1].ToString(), magnetPrice.text);
            Assert.Null(play.Tap("greenDragon"));
            Assert.True(UICommon.instance.g_arrayPages[2].activeSelf, "the not-enough popup did not show");
            // The refused purchase leaves the coins where the magnet upgrade left them.
            Assert.Equal(1000 - (long)upgrades[0], PlayerStats.totalCoins);
        }
    }
}
