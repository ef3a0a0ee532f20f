/*
 * Drives the title screen's menus and the in-run pause through a booted scene. Each step taps a
 * handler by name and checks which entries of UICommon's page array are active. Page 10 is where
 * getBack returns and the base the title popups hide. Popups are also timed through their grow-in
 * and close tweens with half-second waits. The pause tests check that time stands still until a
 * real-time three-two-one countdown hands control back.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 2 and 3: the title's pages and popups; pause and resume.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Indexes UICommon's shared page array. The indexes used here are 10 for the title, 5, 6
        /// and 8 for the title's buttons, 7 for settings, 2 for the not-enough popup, 3 for pause
        /// and 1 for the run.
        /// </summary>
        static GameObject Page(int i) { return UICommon.instance.g_arrayPages[i]; }
        /// <summary>
        /// These popups are found by name as children of UICommon, not through the page array.
        /// </summary>
        static GameObject Popup(string name) { return UICommon.instance.transform.Find(name).gameObject; }

        /// <summary>
        /// Reads a label under a page by transform path. A wrong path ends the test with an
        /// exception rather than a failed assertion.
        /// </summary>
        static string Text(GameObject page, string path)
        {
            return page.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TitleButtonsOpenTheirPagesAndPopupsPopAndCloseBackToTheirPage()
        {
            Play play = Run.Boot();
            // Parallel to pages below: toProfile and toRank both open page 5, toQuest opens 6 and
            // toStore opens 8.
            string[] handlers = { "toProfile", "toQuest", "toRank", "toStore" };
            int[] pages = { 5, 6, 5, 8 };
            for (int i = 0; i < handlers.Length; i++)
            {
                Assert.Null(play.Tap(handlers[i]));
                Assert.True(Page(pages[i]).activeSelf, handlers[i]);
                Assert.False(Page(10).activeSelf);
                // The current page is checked by identity, so it must be the same object the
                // button activated.
                Assert.Same(Page(pages[i]), UICommon.instance.g_oCurrent_page);
                Assert.Null(play.Tap("getBack"));
                Assert.True(Page(10).activeSelf);
            }
            // Each popup grows in from a smaller scale; its close tween calls back and the page it hid returns.
            PopsAndCloses(play, "onSetting", "doneSetting", Page(7), Page(10));
            PopsAndCloses(play, "onChestInfo", "DoneChestInfo", Popup("PanelChestInfo"), Page(10));
            // Opens the profile first so that the prize popup has page 5, not the title, to hide
            // and restore.
            Assert.Null(play.Tap("toProfile"));
            PopsAndCloses(play, "PrizeInfo", "PrizeBack", Popup("PanelProfilePrize"), Page(5));
        }

        static void PopsAndCloses(Play play, string open, string close, GameObject popup, GameObject under)
        {
            // The resting scale is taken before opening, because the tween starts smaller and both
            // waits must end back at this value.
            Vector3 scale = popup.transform.localScale;
            Assert.Null(play.Tap(open));
            Assert.True(popup.activeSelf && !under.activeSelf, open);
            // Right after the tap the popup is still shrunk, so the grow-in has begun but not
            // finished.
            Assert.True(popup.transform.localScale.x < scale.x);
            play.Wait(0.5f);
            Assert.Equal(scale, popup.transform.localScale);
            Assert.Null(play.Tap(close));
            play.Wait(0.5f);
            Assert.False(popup.activeSelf, close);
            Assert.True(under.activeSelf);
            // After closing, the scale is back at rest, so the next open starts its tween from the
            // same place.
            Assert.Equal(scale, popup.transform.localScale);
        }

        [Fact]
        public void BuyingCoinsWithTooFewHeartsPopsNotEnoughAndChangesNothing()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("toStore"));
            int hearts = PlayerStats.healthKit, coins = PlayerStats.totalCoins;
            // The refusal path needs fewer than 100 hearts at boot. The test also checks that
            // neither hearts nor coins change.
            Assert.True(hearts < 100);
            Assert.Null(play.Tap("coin28000"));
            Assert.True(Page(2).activeSelf);
            Assert.False(Page(8).activeSelf);
            Assert.Equal("NOT ENOUGH HEARTS", Text(Page(2), "Panel/Anchor/Offset/PanelNotEnough/LabelTittle"));
            Assert.Equal(hearts, PlayerStats.healthKit);
            Assert.Equal(coins, PlayerStats.totalCoins);
            Assert.Null(play.Tap("NECancel"));
            play.Wait(0.5f);
            Assert.False(Page(2).activeSelf);
            Assert.True(Page(8).activeSelf);
            Assert.Null(play.Tap("coin28000"));
            // NEStore on the not-enough popup returns to the store page (8) just as NECancel does,
            // and leaves page 2 at unit scale.
            Assert.Null(play.Tap("NEStore"));
            play.Wait(0.5f);
            Assert.False(Page(2).activeSelf);
            Assert.True(Page(8).activeSelf);
            Assert.Equal(Vector3.one, Page(2).transform.localScale);
        }

        [Fact]
        public void PauseFreezesTheRunAndResumeCountsDownThreeTwoOneInRealTime()
        {
            Play play = Run.Running();
            Assert.Null(play.Tap("onPause"));
            Assert.Equal(GameStatesEnum.Game_Pause, GameStates.state);
            Assert.True(Page(3).activeSelf);
            Assert.False(Page(1).activeSelf);
            Assert.Equal("PAUSE", Text(Page(3), "Panel/AnchorTop/Offset/PanelTitle/LabelTitle"));
            // With timeScale at 0, a 3-second wait must leave the distance unchanged.
            Assert.Equal(0f, Time.timeScale);
            int distance = PlayerStats.currentDistance;
            play.Wait(3f);
            Assert.Equal(distance, PlayerStats.currentDistance);

            Assert.Null(play.Tap("resumeQuest"));
            Assert.Equal(GameStatesEnum.Game_Resume, GameStates.state);
            Assert.True(Page(1).activeSelf);
            Assert.False(Page(3).activeSelf);
            UILabel count = Page(1).transform.Find("PanelGameResume/LabelResumCountdown").GetComponent<UILabel>();
            // Each new countdown text is appended only when seen does not already end with it. A
            // digit held over many frames is therefore added once: "3", then "32", then "321".
            string seen = count.text;
            float start = Time.realtimeSinceStartup;
            Assert.True(Run.Until(play, () =>
            {
                if (GameStates.state == GameStatesEnum.Game) return true;
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(distance, PlayerStats.currentDistance);
                if (!seen.EndsWith(count.text)) seen += count.text;
                return false;
            }, 4f));
            Assert.Equal("321", seen);
            // timeScale stays 0 throughout the loop, so the 2.9–3.2 s span shows the countdown
            // runs on real time.
            Assert.InRange(Time.realtimeSinceStartup - start, 2.9f, 3.2f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Page(1).transform.Find("PanelGameResume").gameObject.activeSelf);
            // After the countdown, time runs again and the distance must grow within a second.
            Assert.True(Run.Until(play, () => PlayerStats.currentDistance > distance, 1f));
        }

        [Fact]
        public void BackWhilePausedResumesTheRunInsteadOfLeavingIt()
        {
            Play play = Run.Running();
            Assert.Null(play.Tap("onPause"));
            // PostBack while paused resumes the run: the title (page 10) stays hidden and the
            // countdown still ends in Game.
            Assert.Null(play.Tap("PostBack"));
            Assert.Equal(GameStatesEnum.Game_Resume, GameStates.state);
            Assert.False(Page(10).activeSelf);
            Assert.True(Page(1).activeSelf);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 4f));
        }
    }
}
