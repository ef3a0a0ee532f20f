using System;
using System.IO;
using System.Threading;
using Example;
using StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The server stand-in run in-process on a free loopback port, with the game's URL setting pointed at it.</summary>
    public class WithServer : IDisposable
    {
        protected readonly GameServer server = new GameServer();

        public WithServer()
        {
            server.Log = null;
            server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }

        public void Dispose()
        {
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        }
    }

    /// <summary>
    /// A start logged in to the server stand-in (run in-process), for runs that reach game over,
    /// which sends the score and the tutorial's end to the server.
    /// </summary>
    public sealed class ServerRun : WithServer
    {
        public readonly Play Play;

        /// <param name="savedData">Writes saved data before the boot, as an earlier start would have.</param>
        public ServerRun(Action savedData = null)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
            Scene.Build();
            SPPrefs.SetInt("FirstTimePlay", 0);
            if (savedData != null) savedData();
            Play = new Play();
            Assert.True(Play.Boot(), "the game did not reach its title page");
            Assert.True(Run.Answered(Play, () => SPPrefs.HasKey("ApiKey")), "no login");
        }

        /// <summary>Starts a run and makes the first touch, after which the runner can be hurt.</summary>
        public void Start()
        {
            Assert.Null(Play.Tap("onagamestart"));
            Play.Wait(2f);
            Assert.Null(Play.Swipe("up"));
            Play.Wait(1.5f);
        }

        /// <summary>The runner hits an obstacle and lets the revive offer time out: game over.</summary>
        public void Die()
        {
            Assert.Null(Play.Touch("Obstacle"));
            Assert.True(Run.Until(Play, () => UICommon.instance.g_arrayPages[3].activeSelf || UICommon.instance.g_arrayPages[11].activeSelf, 10f),
                "no game over");
        }

    }
}
