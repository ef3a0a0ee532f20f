/*
 * Checks the sound and music bars on the settings page. A drag to a screen x sets the volume and
 * moves the handle, both values survive an engine quit and a restart on the same prefs file, and a
 * drag past the bar's end stops at full volume.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 22: the settings page's sound and music bars (each runs from x 84 to 684 on the 768-wide screen).</summary>
    public class SettingsTests
    {
        static Transform Handle(string bar)
        {
            return UICommon.instance.g_arrayPages[7].transform.Find(bar + "/Handle");
        }

        [Fact]
        public void DraggingTheBarsSetsTheVolumesAndARestartKeepsThem()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("onSetting"));
            // The bar is 600 wide, so x 234 gives (234 - 84) / 600 = 0.25 and x 534 gives 0.75.
            Assert.Null(play.Drag("SliderSound", 234));
            Assert.Null(play.Drag("SliderMusic", 534));
            Assert.Equal(0.25f, SoundEffects.asSound1.volume, 3);
            Assert.Equal(0.75f, SoundEffects.asMusicSlow.volume, 3);
            // The handle's local x is 600 × volume − 300, so a volume of 0.25 puts it at −150.
            Assert.Equal(-150f, Handle("SliderSound").localPosition.x, 1);
            Assert.Null(play.Tap("doneSetting"));
            play.Wait(0.5f);

            // A restart with the same saved data (the same PLAYERPREFS_PATH).
            Engine.Quit();
            play = Run.Restart();
            Assert.Equal(0.25f, SoundEffects.asSound1.volume, 3);
            Assert.Equal(0.75f, SoundEffects.asMusicSlow.volume, 3);
            Assert.Null(play.Tap("onSetting"));
            Assert.Equal(-150f, Handle("SliderSound").localPosition.x, 1);
            Assert.Equal(150f, Handle("SliderMusic").localPosition.x, 1);
        }

        [Fact]
        public void DraggingPastTheBarsEndStopsAtFullVolume()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("onSetting"));
            Assert.Null(play.Drag("SliderSound", 234));
            // x 760 lies past the bar's end at 684, so the volume stops at 1, the handle at 300
            // and the fill bar's scale at 600.
            Assert.Null(play.Drag("SliderSound", 760));
            Assert.Equal(1f, SoundEffects.asSound1.volume);
            Assert.Equal(300f, Handle("SliderSound").localPosition.x, 1);
            Assert.Equal(600f, Handle("SliderSound").parent.Find("Bar").localScale.x, 1);
        }
    }
}
