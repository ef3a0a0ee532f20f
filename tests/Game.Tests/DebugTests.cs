/*
 * These tests open the debug panel from the settings page and switch on the FPS overlay and level
 * notices. They check that DebugCfg.heart_coin_debug adds buttons that give hearts, and that
 * DebugCfg.FPSON keeps the overlay on after its checkbox is cleared. Each test boots its own Play
 * through Run.Boot and drives it with taps, GUI clicks and frames.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 25: the debug panel behind the settings page, the FPS overlay and DebugCfg's switches.</summary>
    public class DebugTests
    {
        static bool FpsShown()
        {
            // The overlay is drawn only through immediate-mode labels, so it counts as shown when
            // any label of the last OnGUI pass holds this marker.
            return GUI.Drawn.Exists(t => t.Contains("__Time:"));
        }

        static Play OpenDebug()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("onSetting"));
            play.Wait(0.5f);
            Assert.Null(play.Tap("OpenDebug"));
            return play;
        }

        [Fact]
        public void TheDebugPanelSwitchesOnTheFpsOverlayAndLevelNotices()
        {
            Play play = OpenDebug();
            Assert.True(DebugMgr.Instance.debugPanel.gameObject.activeSelf);
            Assert.False(UICommon.instance.g_arrayPages[7].activeSelf);
            Assert.False(FpsShown());
            Assert.Null(play.Tap("EnableFps"));
            play.Wait(1f);
            // A full second of frames runs before this check, so the overlay has drawn at least
            // one label.
            Assert.Contains("30.00__Time:0", GUI.Drawn);
            Assert.Null(play.Tap("EnableLeveLNtf"));
            Assert.True(DebugMgr.Instance.LevelNtf);
            Assert.Null(play.Tap("CloseDebug"));
            Assert.False(DebugMgr.Instance.debugPanel.gameObject.activeSelf);
            // Page 7 is expected to be hidden while the debug panel is open and shown again once
            // it closes.
            Assert.True(UICommon.instance.g_arrayPages[7].activeSelf);
            Assert.True(FpsShown());

            // DebugCfg.heart_coin_debug puts buttons over the title.
            Assert.Null(play.Tap("doneSetting"));
            play.Wait(0.5f);
            DebugCfg.heart_coin_debug = true;
            int hearts = PlayerStats.healthKit;
            // The click is only queued here; the next frame's OnGUI pass consumes it when it draws
            // a button with this exact text.
            GUI.Click("+10 Hearts");
            play.Frame();
            Assert.Equal(hearts + 10, PlayerStats.healthKit);
            Assert.Equal((hearts + 10).ToString(),
                UICommon.instance.g_arrayPages[10].transform.Find("Panel/AnchorTop/Offset/PanelHearts/Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void UncheckingFpsLeavesTheOverlayOnWhenDebugCfgForcesIt()
        {
            Play play = OpenDebug();
            Assert.Null(play.Tap("EnableFps"));
            // The second tap clears the checkbox again, so with FPSON still false the overlay must
            // be gone.
            Assert.Null(play.Tap("EnableFps"));
            Assert.False(FpsShown());
            DebugCfg.FPSON = true;
            Assert.Null(play.Tap("EnableFps"));
            Assert.Null(play.Tap("EnableFps"));
            // The checkbox reads cleared after the two taps, yet the overlay stays on because
            // FPSON is set.
            Assert.False(DebugMgr.Instance.FpsCheckbox.isChecked);
            Assert.True(FpsShown());
        }
    }
}
