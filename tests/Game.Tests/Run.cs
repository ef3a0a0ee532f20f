using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A new start of the game, as the start builds it, with saved data of its own.</summary>
    public static class Run
    {
        /// <param name="saved">Writes saved data before the boot, as an earlier start would have.</param>
        public static Play Boot(bool tutorialDone = true, Action saved = null)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
            Scene.Build();
            if (tutorialDone) SPPrefs.SetInt("FirstTimePlay", 0);
            if (saved != null) saved();
            Play play = new Play();
            Assert.True(play.Boot(), "the game did not reach its title page");
            return play;
        }

        /// <summary>The next start of the game, on the same saved data (the same PLAYERPREFS_PATH).</summary>
        public static Play Restart()
        {
            Scene.Build();
            Play play = new Play();
            Assert.True(play.Boot(), "the game did not reach its title page again");
            return play;
        }

        /// <summary>Boots and starts a run, then waits for the runner to leave the start house.</summary>
        /// <param name="loggedIn">Waits for the server's login first, on the title page, where no frame moves the runner.</param>
        public static Play Running(bool loggedIn = false)
        {
            Play play = Boot();
            if (loggedIn) Assert.True(Answered(play, () => SPPrefs.HasKey("ApiKey")), "no login");
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(2f);
            return play;
        }

        /// <summary>Steps frames until the condition holds or 20 real seconds pass, for what the server answers.</summary>
        public static bool Answered(Play play, Func<bool> done)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                play.Frame();
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        /// <summary>Steps frames until the condition holds, for at most seconds of game time.</summary>
        public static bool Until(Play play, Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds; t += Play.Dt)
            {
                if (done()) return true;
                play.Frame();
            }
            return done();
        }
    }
}
