/*
 * These tests boot the game through Play and check play-time speed-up and notice banners. They
 * cover the level and distance banners, the level banner in a second run, the two notice tweens,
 * and a pause. Drive advances simulated time frame by frame. On every frame where the road offers
 * a turn, it swipes toward the turn marker's waypoints. Banner finds a banner object under the UI
 * root, and LevelNoticesOn turns the minute banners on through the debug panel.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 24: the run speeds up with play time; banners mark distances and, with the debug switch, minutes.</summary>
    public class NoticeTests
    {
        /// <summary>Plays on like a player who takes every turn the road offers, until the condition holds.</summary>
        static bool Drive(Play play, System.Func<bool> done, float seconds)
        {
            CellManager cells = PlayerManager.Instance.mcellmgr;
            // Time advances by Play.Dt per step, so seconds is game time rather than real time,
            // and the loop stops as soon as the condition holds.
            for (float t = 0; t < seconds && !done(); t += Play.Dt)
            {
                // A swipe is sent only in the Game state with a choice open: left when the marker
                // has left waypoints, otherwise right. Every other step is a plain frame.
                if (GameStates.state == GameStatesEnum.Game && cells.PlayerCanChoose)
                    Assert.Null(play.Swipe(cells.CurrentTurnTilemarker.m_queueLWaypoints.Count > 0 ? "left" : "right"));
                else play.Frame();
            }
            // The condition is checked once more after the loop, so a result reached on the last
            // step still counts and false means the time ran out.
            return done();
        }

        /// <summary>Turns the minute banners on from the settings page's debug panel.</summary>
        static void LevelNoticesOn(Play play)
        {
            // The taps go in this order: open settings, open debug, enable, close debug, then
            // close settings.
            foreach (string tap in new[] { "onSetting", "OpenDebug", "EnableLeveLNtf", "CloseDebug", "doneSetting" })
                Assert.Null(play.Tap(tap));
            play.Wait(0.5f);
        }

        static GameObject Banner(string name)
        {
            // Transform.Find returns null for a wrong path, so a missing banner fails here with an
            // exception.
            return UICommon.instance.transform.Find(name).gameObject;
        }

        [Fact]
        public void TheRunSpeedsUpAfterAMinuteAndBannersShowTheMinuteAnd2500M()
        {
            Play play = Run.Boot();
            LevelNoticesOn(play);
            Assert.Null(play.Tap("onagamestart"));
            GameObject level = Banner("PanellevelNotify/LevelNotify"), distance = Banner("PanelDisNotify/DisNotify");
            Assert.True(Drive(play, () => level.activeSelf, 70f), "no level banner");
            // The banner must appear within 0.2 s of the 60-second mark.
            Assert.InRange(StaticVars.TotalGamePlayTimelength, 60f, 60.2f);
            Assert.Equal("LEVEL: 2", level.GetComponentInChildren<UILabel>().text);
            Assert.True(Drive(play, () => Time.timeScale > 1f, 1f));
            // Within a second of the level banner, the speed rises from 1 to 1.05.
            Assert.Equal(1.05f, Time.timeScale, 3);
            Assert.False(distance.activeSelf);
            Assert.True(Drive(play, () => distance.activeSelf, 30f), "no distance banner");
            Assert.Equal(2500, PlayerStats.currentDistance);
            Assert.Equal("2500 M", distance.GetComponentInChildren<UILabel>().text);
            // The level banner is hidden by the time the 2500 m banner shows.
            Assert.False(level.activeSelf);
            Assert.True(Drive(play, () => !distance.activeSelf, 5f), "the banner stays");
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
        }

        // The minute the last banner showed is set back with the play time at the start of each run.
        [Fact]
        public void TheMinuteBannerShowsAgainInTheNextRun()
        {
            Play play = Run.Boot(true, () => SPPrefs.SetString("AndroidUserName", "RUNNER1"));
            LevelNoticesOn(play);
            GameObject level = Banner("PanellevelNotify/LevelNotify");
            foreach (string start in new[] { "onagamestart", "onPlayAgain" })
            {
                Assert.Null(play.Tap(start));
                // Each run starts with the banner hidden, including the run started by Play Again.
                Assert.False(level.activeSelf);
                Assert.True(Drive(play, () => level.activeSelf, 70f), "no level banner after " + start);
                Assert.Equal("LEVEL: 2", level.GetComponentInChildren<UILabel>().text);
                Assert.Null(play.Touch("Obstacle"));
                // The game over must reach the post page, page 3, and finish its animation before
                // Next is tapped.
                Assert.True(Run.Until(play, () => UICommon.instance.g_arrayPages[3].activeSelf && PanelPost.instance.animationDone, 15f), "no post page");
                Assert.Null(play.Tap("resumeQuest"));
            }
        }

        // The wolf ride's start shows the swap notice and its end the tilt notice; each banner keeps its
        // own slide and pace however often it shows.
        [Fact]
        public void EachNoticeBannerKeepsItsSlideAndPaceAfterTheOtherShows()
        {
            Play play = Run.Running();
            TiltNotifyCtr notices = PlayerManager.Instance.Tctr;
            // Only the swap tween's start is moved, so the following check shows that the tilt
            // tween's start is unaffected.
            notices.SwapNotifyTw.from = new Vector3(0, 900, 0);
            Vector3 tiltFrom = notices.TiltNotifyTw.from;
            notices.ActiveNotify(NotifyType.Swap);
            Assert.True(Run.Until(play, () => !notices.SwapNotifyTw.gameObject.activeSelf, 10f));
            Assert.Equal(tiltFrom, notices.TiltNotifyTw.from);
            notices.ActiveNotify(NotifyType.Tilt);
            float pace = notices.TiltNotifyTw.duration;
            Assert.Equal(0.5f / 1.5f, pace, 3); // the scene's banner takes 0.5 s
            Assert.True(Run.Until(play, () => !notices.TiltNotifyTw.gameObject.activeSelf, 10f));
            notices.ActiveNotify(NotifyType.Tilt);
            // A second tilt show keeps the same pace, about 0.333 s.
            Assert.Equal(pace, notices.TiltNotifyTw.duration);
        }

        [Fact]
        public void AMinuteLeftPausedIsNotPlayTime()
        {
            Play play = Run.Running();
            Assert.Null(play.Tap("onPause"));
            float played = StaticVars.TotalGamePlayTimelength;
            // The 65 s pause is longer than the minute that triggers the speed-up.
            play.Wait(65f);
            Assert.Equal(played, StaticVars.TotalGamePlayTimelength);
            Assert.Equal(0f, Time.timeScale);
            Assert.Null(play.Tap("resumeQuest"));
            // Resuming passes through a countdown before the state returns to Game.
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 4f));
            play.Frame();
            // One frame later the speed is back to 1, not 1.05, because the paused minute never
            // counted.
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
