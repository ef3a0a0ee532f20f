/*
 * Tests the store's purchases, its video button and the post-results buttons by booting the scene
 * through the Play harness, tapping named buttons and then checking which pages of UICommon's page
 * array are active, along with player stats and saved prefs. Page and Text read a page by index
 * and a label under it. DieAndGoOnToTheResults takes a running game to the results page, and Store
 * boots and opens the store page. Purchase tests make BillingService answer paid only inside try
 * blocks whose finally switches it back, so later taps and tests get the unpaid answer again.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The platform wrappers as a player meets them: the post page's buttons handed on by the ad
    /// wrapper, the store's in-app purchases and its video button.
    /// </summary>
    public class WrapperTests
    {
        /// <summary>
        /// The tests use fixed indices into the page array: 3 is the post page, 4 the results page,
        /// 8 the store, 10 the title and 0 the confirm dialog.
        /// </summary>
        static GameObject Page(int i)
        {
            return UICommon.instance.g_arrayPages[i];
        }

        static string Text(GameObject page, string path)
        {
            // A wrong path makes Find return null, so the test fails with an exception here
            // instead of a failed assertion.
            return page.transform.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>Runs until the runner dies, lets the revive offer time out and goes on to the post results.</summary>
        static void DieAndGoOnToTheResults(Play play)
        {
            // The up swipe starts the run, and touching the obstacle then kills the runner.
            Assert.Null(play.Swipe("up"));
            Assert.Null(play.Touch("Obstacle"));
            // Up to 15 seconds are allowed so the revive offer can time out and the post page can
            // finish its animation.
            Assert.True(Run.Until(play, () => Page(3).activeSelf && PanelPost.instance.animationDone, 15f), "no post page");
            Assert.Null(play.Tap("resumeQuest"));
            Assert.True(Page(4).activeSelf);
            Assert.Equal(GameStatesEnum.Post_Game, GameStates.state);
        }

        [Fact]
        public void PlayAgainFromThePostResultsStartsANewRunAndHomeGoesBackToTheTitle()
        {
            using (new WithServer())
            {
                // A fresh temporary prefs file is set before Scene.Build, so values saved by other
                // tests don't carry into this run.
                Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
                Scene.Build();
                SPPrefs.SetInt("FirstTimePlay", 0);
                SPPrefs.SetString("AndroidUserName", "RUNNER1");
                Play play = new Play { FrameMilliseconds = 1 };
                Assert.True(play.Boot());
                Assert.Equal("RUNNER1", LeaderBoardManager.instance.userName);
                // Saving ApiKey is how the test knows the server answered the login.
                Assert.True(Run.Answered(play, () => SPPrefs.HasKey("ApiKey")), "no login reply");

                Assert.Null(play.Tap("onagamestart"));
                play.Wait(2f);
                DieAndGoOnToTheResults(play);

                Assert.Null(play.Tap("onPlayAgain"));
                Assert.Equal(GameStatesEnum.Game, GameStates.state);
                Assert.True(Page(1).activeSelf);
                Assert.False(Page(4).activeSelf);
                // Right after play again the distance is under 5, and two seconds later it is over
                // 10, which shows that a new run began and is moving.
                Assert.True(PlayerStats.currentDistance < 5, "the new run starts at " + PlayerStats.currentDistance);
                play.Wait(2f);
                Assert.True(PlayerStats.currentDistance > 10, "the new run stands at " + PlayerStats.currentDistance);

                DieAndGoOnToTheResults(play);
                Assert.Null(play.Tap("getBack"));
                Assert.True(Page(10).activeSelf);
                Assert.False(Page(4).activeSelf);
                Assert.Equal(GameStatesEnum.Title, GameStates.state);
            }
        }

        static Play Store()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("toStore"));
            Assert.True(Page(8).activeSelf);
            return play;
        }

        static string StoreSays()
        {
            return Page(8).transform.Find("Panel/PanelBody/PanelContent/PanelWaiting/NewText").GetComponent<TextMesh>().text;
        }

        [Fact]
        public void AnInAppPurchaseGrantsItsGoodsOnlyWhenPaid()
        {
            Play play = Store();
            int hearts = PlayerStats.healthKit;
            // BillingService still answers unpaid here, so the hearts count, the store message and
            // the hearts label stay as they were.
            Assert.Null(play.Tap("heart5"));
            Assert.Equal(hearts, PlayerStats.healthKit);
            Assert.Equal("PURCHASE NOT COMPLETED", StoreSays());
            Assert.Equal(hearts.ToString(), Text(Page(8), "Panel/AnchorTop/Offset/PanelHearts/Label"));

            BillingService.AnswerPaidForTests(true);
            try
            {
                Assert.Null(play.Tap("heart5"));
                Assert.Null(play.Tap("goldMagic"));
            }
            finally
            {
                BillingService.AnswerPaidForTests(false);
            }
            // Tapping goldMagic while paid turns the coin doubler on, and the doubler reads 2.
            Assert.True(CoinDoubler.IsCoinDoublerActive());
            Assert.Equal(2, PlayerStats.coinDoubler);
            Assert.Equal(hearts + 5, PlayerStats.healthKit);
            Assert.Equal(hearts + 5, SPPrefs.GetInt("healthKit"));
            Assert.Equal("PURCHASE COMPLETED", StoreSays());
            // The new hearts count appears on both the store page and the title page.
            foreach (int i in new[] { 8, 10 })
                Assert.Equal((hearts + 5).ToString(), Text(Page(i), "Panel/AnchorTop/Offset/PanelHearts/Label"));
        }

        [Fact]
        public void HeartsBoughtFromTheReviveOfferReviveTheRunWithoutResettingIt()
        {
            // Hearts start at 0, so the revive can't go ahead until hearts are bought.
            Play play = Run.Boot(true, () => SPPrefs.SetInt("healthKit", 0));
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(2f);
            Assert.Null(play.Swipe("up"));
            Assert.Null(play.Touch("Obstacle"));
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
            int distance = PlayerStats.currentDistance;

            Assert.Null(play.Tap("SaveLife"));
            Assert.Null(play.Tap("NEStore"));
            Assert.True(Run.Until(play, () => Page(8).activeSelf, 3f), "no store");
            BillingService.AnswerPaidForTests(true);
            try
            {
                Assert.Null(play.Tap("heart5"));
            }
            finally
            {
                BillingService.AnswerPaidForTests(false);
            }
            Assert.Null(play.Tap("backCH"));
            Assert.Null(play.Tap("SaveLife"));
            // Worked count: 0 hearts plus the 5 bought, minus the 1 spent on the revive, leaves 4.
            Assert.Equal(4, PlayerStats.healthKit);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 5f), "no resume");
            // The revive keeps the run's distance and doesn't start the run again.
            Assert.True(PlayerStats.currentDistance >= distance);
            // The run's own figures stay: the death counts against "score without dying".
            Assert.True(QuestDataMgr.Dying);
            Assert.Equal(1, QuestDataMgr.DieOneRun);
        }

        [Fact]
        public void TheVideoButtonWithNoVideoToWatchSaysSorry()
        {
            Play play = Store();
            int coins = PlayerStats.totalCoins;
            Assert.Null(play.Tap("wVideo"));
            PanelConfirmDialog dialog = Page(0).GetComponent<PanelConfirmDialog>();
            Assert.True(Page(0).activeSelf);
            Assert.Equal("SORRY", dialog.LabelTitle.text);
            Assert.Equal("NO VIDEOS TO VIEW RIGHT NOW.", dialog.Label1.text);
            // When no video can be shown, the dialog says sorry and no coins are given.
            Assert.Equal(coins, PlayerStats.totalCoins);
        }
    }
}
