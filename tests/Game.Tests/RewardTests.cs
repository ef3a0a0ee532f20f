using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Quest rewards (job 13): daily coins at the results, the weekly chest and key at game over, the next
    /// regular set and a higher multiplier. Earlier progress is saved data, as the quests' readers parse it;
    /// a crash in the run (or a purchase) is the last bit. A set's round is saved one below its number, as
    /// a new set saves it.
    /// </summary>
    public class RewardTests
    {
        static readonly string Today = DateTime.Now.ToShortDateString();

        static GameObject Page(int i)
        {
            return UICommon.instance.g_arrayPages[i];
        }

        static PanelConfirmDialog Dialog()
        {
            return Page(0).GetComponent<PanelConfirmDialog>();
        }

        // Daily day 1: crash 3 times. Regular set 5's third quest is the same count, so it flips at game over.
        [Fact]
        public void TheDailyChallengeDoneInARunPaysItsCoinsOnNextOnceTheQuestFlipIsOver()
        {
            using (ServerRun run = new ServerRun(() =>
            {
                SPPrefs.SetString("DailyQuest", "49#3#" + Today + "#1#0#0");
                SPPrefs.SetString("RegularQuest", "9#400#21#2#49#3#5#0#0#0");
                SPPrefs.SetInt("QuestRound", 4);
                SPPrefs.SetInt("TotalCrashedTimes", 2);
                SPPrefs.SetString("AndroidUserName", "RUNNER1");
            }))
            {
                run.Start();
                run.Die();
                Assert.True(QuestData.instance.isDailyQuestDone);
                int coins = PlayerStats.totalCoins;

                // A tap on Next during the flip only finishes it.
                Assert.Null(run.Play.Tap("resumeQuest"));
                Assert.True(Page(3).activeSelf);
                Assert.Equal(coins, PlayerStats.totalCoins);
                Assert.True(UIDataMgr.instance.UIPost.PostQuestCell[2].transform.Find("SpriteCheck").gameObject.activeSelf);

                Assert.Null(run.Play.Tap("resumeQuest"));
                Assert.Equal(coins + 200, PlayerStats.totalCoins);
                Assert.Equal("DAILY CHALLENGE COMPLETED!\nHERE IS YOUR REWARD:|200 COINS", Dialog().Label1.text + "|" + Dialog().Label2.text);
                Assert.Equal(Page(4), UICommon.instance.g_oCurrent_page);
            }
        }

        // Week set 3 (entry 4 of the list): two quests done, the third is crash 20 times. The run's score is
        // posted from the chest page.
        [Fact]
        public void TheLastWeeklyChallengeDoneGivesAChestAndAKeyOnTheChestPage()
        {
            using (ServerRun run = new ServerRun(() =>
            {
                SPPrefs.SetString("WeeklyQuest", "38#10#19#15#49#20#" + Today + "#3#1#1#0#0#0#0");
                SPPrefs.SetString("RegularQuest", "11#2000#16#3#0#500#1#0#0#0");
                SPPrefs.SetInt("QuestRound", 0);
                SPPrefs.SetInt("TotalCrashedTimes", 19);
            }))
            {
                int keys = PlayerUtilityData.PlayerUtilityChestKeyNum;
                run.Start();
                Assert.Null(run.Play.Touch("Obstacle"));
                int score = PlayerStats.currentScore;
                Assert.True(Run.Until(run.Play, () => Page(0).activeSelf || Page(3).activeSelf, 10f), "no game over");

                Assert.True(QuestData.instance.isWeeklyQuestDone && QuestData.instance.isWeeklyRewarded);
                Assert.Equal("WEELY CHALLENGE COMPLETED!\nHERE IS YOUR REWARD:|1 MYSTERY CHEST & 1 CHEST KEY", Dialog().Label1.text + "|" + Dialog().Label2.text);
                Assert.Equal(keys + 1, PlayerUtilityData.PlayerUtilityChestKeyNum);
                Assert.Single(PlayerManager.Instance.GetChestDict());
                Assert.Null(run.Play.Tap("confirmCongratulations"));
                Assert.True(Run.Until(run.Play, () => Page(11).activeSelf, 2f), "no chest page");
                Assert.False(Page(3).activeSelf);

                // Leaving the chest page posts the run's score, kept at game over as for collected chests.
                Assert.Null(run.Play.Tap("skip"));
                Transform mine = PanelPost.RankCell[0].transform;
                Assert.True(score > 0 && Run.Answered(run.Play, () => mine.Find("LabelScore").GetComponent<UILabel>().text == score.ToString()),
                    "the run's score " + score + " was not posted; server said " + run.Play.LastServerReply);
            }
        }

        // Regular set 5: two quests done, the third is crash 3 times. Set 6 is 14#4000, 18#1, 38#1.
        [Fact]
        public void ARegularSetCompletedInARunSlidesInTheNextSetWithAHigherMultiplier()
        {
            using (ServerRun run = new ServerRun(() =>
            {
                SPPrefs.SetString("RegularQuest", "9#400#21#2#49#3#5#1#1#0");
                SPPrefs.SetInt("QuestRound", 4);
                SPPrefs.SetInt("TotalCrashedTimes", 2);
            }))
            {
                Assert.Equal(5, PlayerStats.scoreMultiplier);
                run.Start();
                run.Die();
                Assert.True(QuestData.instance.isRegularQuestDone);
                Assert.True(Run.Until(run.Play, () => PanelPost.instance.animationDone, 5f), "the quest flip did not end");

                Transform panelNew = Page(3).transform.Find("Panel/AnchorMiddle/Offset/PanelQuest/PanelNew");
                Assert.True(panelNew.gameObject.activeSelf);
                Assert.Equal(6, PlayerStats.scoreMultiplier);
                Assert.Equal("14#4000#18#1#38#1#6#0#0#0", SPPrefs.GetString("RegularQuest"));
                Assert.Equal("6", PanelQuestTabs.instance.QuestMultiplier.GetComponent<UILabel>().text);
                run.Play.Wait(1.5f);
                Assert.False(panelNew.gameObject.activeSelf);
            }
        }

        // Regular set 7: two quests done, the third is spend 1000 coins. Set 8 is 12#1500, 24#1, 29#1.
        [Fact]
        public void ARegularSetCompletedInTheMenuByAPurchaseStartsTheNextSetAtOnce()
        {
            Play play = Run.Boot(true, () =>
            {
                SPPrefs.SetString("RegularQuest", "8#200#22#1#6#1000#7#1#1#0");
                SPPrefs.SetInt("QuestRound", 6);
                SPPrefs.SetInt("totalCoins", 1000);
            });

            Assert.Null(play.Tap("toStore"));
            Assert.Null(play.Tap("ChestKey"));
            Assert.Equal(GameStatesEnum.Title, GameStates.state);
            Assert.Equal("CURRENT QUEST SET COMPLETED!\nYOUR SCORE MULTIPLIER IS UPGRADED TO |8", Dialog().Label1.text + "|" + Dialog().Label2.text);
            Assert.Equal(8, PlayerStats.scoreMultiplier);
            Assert.Equal("12#1500#24#1#29#1#8#0#0#0", SPPrefs.GetString("RegularQuest"));
        }
    }
}
