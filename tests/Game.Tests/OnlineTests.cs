using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's server jobs from the game's own entry points (NetworkManager in the booted scene),
    /// with the server stand-in in-process: starts that share one prefs file, as a player's device.
    /// </summary>
    public sealed class Online : IDisposable
    {
        GameServer server;
        readonly TimeSpan? week;
        readonly List<string> sent = new List<string>(), read = new List<string>();
        readonly ManualResetEventSlim open = new ManualResetEventSlim(true);
        string held;
        int mark;
        public readonly string Prefs = Path.GetTempFileName();

        public Online(TimeSpan? week = null)
        {
            this.week = week;
            server = new GameServer(null, week);
            server.Log = Logged;
            server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }

        /// <summary>The server restarts on the same address and has forgotten every player.</summary>
        public void Restart()
        {
            server.Stop();
            int port = new Uri(server.Url).Port;
            server = new GameServer(null, week);
            server.Log = Logged;
            server.Start(port);
        }

        void Logged(string line)
        {
            lock (sent) sent.Add(line);
            if (held != null && line.StartsWith("POST " + held + " ")) open.Wait();
        }

        /// <summary>The server's replies on path wait until Release, whatever its speed.</summary>
        public void Hold(string path) { held = path; open.Reset(); }

        public void Release() { open.Set(); }

        public void Dispose()
        {
            open.Set();
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        }

        /// <summary>The requests the server got, as "/rc/xx body -> reply".</summary>
        public List<string> Sent(string path)
        {
            lock (sent) return sent.FindAll(l => l.StartsWith("POST " + path + " "));
        }

        /// <summary>A start of the game on this device (its prefs file), booted to the title once logged in.</summary>
        public Play Start(bool newDevice = false)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", newDevice ? Path.GetTempFileName() : Prefs);
            Scene.Build();
            SPPrefs.SetInt("FirstTimePlay", 0);
            Play play = Listen(new Play { FrameMilliseconds = 1 });
            Assert.True(play.Boot());
            Read(play, "/rc/glb"); // asked for by the login's handler, once done
            return play;
        }

        /// <summary>A new start: keeps every reply its game reads (Network logs each), besides the start's last one.</summary>
        public Play Listen(Play play)
        {
            lock (sent) mark = sent.Count;
            lock (read) read.Clear();
            Application.LogCallback shown = Application.s_logCallback;
            Application.RegisterLogCallback((message, stack, type) =>
            {
                const string reply = "FinishRequest respString: ";
                if (message.StartsWith(reply)) lock (read) read.Add(message.Substring(reply.Length));
                shown(message, stack, type);
            });
            return play;
        }

        /// <summary>Frames until the game has read the server's first reply on path in this start.</summary>
        public void Read(Play play, string path)
        {
            Assert.True(Until(play, () =>
            {
                string line;
                lock (sent) line = sent.Skip(mark).FirstOrDefault(l => l.StartsWith("POST " + path + " "));
                lock (read) return line != null && read.Contains(line.Substring(line.IndexOf(" -> ") + 4));
            }), "no reply on " + path);
        }

        /// <summary>Frames until the condition holds, for at most 20 real seconds (the server answers on its own thread).</summary>
        public static bool Until(Play play, Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(20)) return false;
                play.Frame();
            }
            return true;
        }

        /// <summary>A run that ends on an obstacle; the revive offer times out and the post page shows.</summary>
        public void GameOver(Play play)
        {
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(2f);
            Assert.Null(play.Swipe("up"));
            play.Wait(1f);
            Assert.Null(play.Touch("Obstacle"));
            Assert.True(Run.Until(play, () => UICommon.instance.g_arrayPages[3].activeSelf, 10f), "no post page");
            Read(play, "/rc/pg");
            Assert.True(Until(play, () => PanelPost.RankCell[0].transform.Find("LabelName").GetComponent<UILabel>().text != "-"), "no rank");
        }

        public static string Label(int page, string path)
        {
            return UICommon.instance.g_arrayPages[page].transform.Find(path).GetComponent<UILabel>().text;
        }
    }

    public class OnlineTests
    {
        const string Weekly = "Panel/PanelBody/PanelRank/PanelContentWeeklyCur/";

        [Fact]
        public void AFirstStartSignsUpAndTheNextLogsInWithTheSavedKeyAndFillsTheProfileBoards()
        {
            using (Online online = new Online())
            {
                Play play = online.Start();
                Assert.Single(online.Sent("/rc/cu"));
                string uid = SPPrefs.GetString("UserId");
                Assert.True(uid.Length >= 6 && SPPrefs.GetString("ApiKey").Length > 0);
                online.GameOver(play);
                Assert.Single(online.Sent("/rc/ct"));
                Assert.Equal("1", Online.Label(5, Weekly + "PanelMe/LabelName"));
                Engine.Quit();
                Assert.True(Online.Until(play, () => online.Sent("/rc/ac").Count == 1), "no app-close report");
                int score = int.Parse(Online.Label(5, Weekly + "PanelWeeklyRank/Grid/Row0/LabelScore"));

                play = online.Start();
                Assert.True(Online.Until(play, () => Online.Label(5, Weekly + "PanelWeeklyRank/Grid/Row0/LabelScore") == score.ToString()), "no board");
                Assert.Single(online.Sent("/rc/cu"));
                Assert.Contains(" -> {\"c\":1", online.Sent("/rc/au")[0]);
                Assert.Equal(uid, SPPrefs.GetString("UserId"));
                Assert.Equal("1", Online.Label(5, Weekly + "PanelMe/LabelName"));
                Assert.Equal(score.ToString(), Online.Label(5, "Panel/PanelBody/PanelRank/PanelContentAllTime/PanelAllTimeRank/Grid/Row0/LabelScore"));
            }
        }

        [Fact]
        public void ANameTheGameRefusesIsNeverSentAndATakenNameIsShownAsNotAvailable()
        {
            using (Online online = new Online())
            {
                // Another player, who named themselves on an earlier start: the board request carries the name.
                Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
                Scene.Build();
                SPPrefs.SetString("AndroidUserName", "RUNNER1");
                Play other = online.Listen(new Play { FrameMilliseconds = 1 });
                Assert.True(other.Boot());
                online.Read(other, "/rc/glb");

                Play play = online.Start(true);
                online.GameOver(play);
                Assert.True(Run.Until(play, () => PanelPost.instance.animationDone, 10f));
                Assert.Null(play.Tap("resumeQuest"));
                UILabel notice = PanelSubmitName.instance.Invalid.GetComponent<UILabel>();
                foreach (string[] refused in new[] { new[] { "RUN", "5 - 15 CHARACTERS ONLY." }, new[] { "Runner2", "NAME SHOULD BE UPPER CASE" } })
                {
                    Assert.Null(play.Type(refused[0]));
                    Assert.Null(play.Tap("SubmitName"));
                    Assert.Equal(refused[1], notice.text);
                }
                play.Wait(1f);
                Assert.Empty(online.Sent("/rc/en"));

                Assert.Null(play.Type("RUNNER1"));
                online.Hold("/rc/en");
                Assert.Null(play.Tap("SubmitName"));
                // OK and Cancel are off while the name waits on the server, and back with its answer.
                Assert.False(PanelSubmitName.instance.BtnCancel.activeSelf);
                Assert.NotNull(play.Tap("SubmitName"));
                online.Release();
                Assert.True(Online.Until(play, () => notice.text == "USERNAME IS NOT AVAILABLE"), "the taken name was not refused: " + notice.text);
                Assert.Single(online.Sent("/rc/en"));
                Assert.Contains("-> {\"c\":12}", online.Sent("/rc/en")[0]);
                Assert.True(PanelSubmitName.instance.BtnOK.activeSelf && PanelSubmitName.instance.BtnCancel.activeSelf);
                Assert.False(SPPrefs.HasKey("AndroidUserName"));
                Assert.True(PanelSubmitName.instance.gameObject.activeSelf);
            }
        }
    }

    /// <summary>Tournament prizes: a closed week's best gets one at the next login, collected from the rank page.</summary>
    public class PrizeTests
    {
        static Transform Badge()
        {
            return UICommon.instance.g_arrayPages[10].transform.Find("Panel/AnchorBottom/Offset/PanelRank/PrizeNotify");
        }

        /// <summary>A run posts this week's best; the week ends (the stand-in's week is a second); the next start gets the prize.</summary>
        static Play PrizeWon(Online online)
        {
            online.GameOver(online.Start());
            Engine.Quit();
            Thread.Sleep(1000);
            Play play = online.Start();
            Assert.Contains("\"tp\":[{\"r\":1,", online.Sent("/rc/au")[0]);
            Assert.True(Badge().gameObject.activeSelf && PrizeAward.hasPrize);
            Engine.Quit();
            Assert.Contains("\"pr\":1000", SPPrefs.GetString("PrizeAwardList"));
            return play;
        }

        [Fact]
        public void APrizeKeptOverAQuitIsCollectedOnceFromTheRankPageForItsCoins()
        {
            using (Online online = new Online(TimeSpan.FromSeconds(1)))
            {
                PrizeWon(online);
                // The saved prize and the server's second listing of it are one prize.
                Play play = online.Start();
                int coins = PlayerStats.totalCoins;
                Assert.True(Badge().gameObject.activeSelf);
                Assert.Null(play.Tap("toRank"));
                Assert.True(UICommon.instance.g_arrayPages[0].activeSelf);
                Assert.Equal("1000", UICommon.instance.g_arrayPages[0].GetComponent<PanelConfirmDialog>().Label3.text);
                Assert.Null(play.Tap("confirmCongratulations"));
                online.Read(play, "/rc/cp");
                Assert.True(Online.Until(play, () => !UICommon.instance.g_arrayPages[5].transform.Find("Panel/PanelBody/PanelWaiting").gameObject.activeSelf));
                Assert.Equal(coins + 1000, PlayerStats.totalCoins);
                Assert.False(Badge().gameObject.activeSelf);
                Assert.False(PrizeAward.hasPrize);
                Engine.Quit();
                Assert.False(SPPrefs.HasKey("PrizeAwardList"));
            }
        }

        [Fact]
        public void APrizeTheServerRefusesGoesBackToTheQueue()
        {
            using (Online online = new Online(TimeSpan.FromSeconds(1)))
            {
                PrizeWon(online);
                online.Restart();
                Play play = online.Start();
                int coins = PlayerStats.totalCoins;
                Assert.True(Badge().gameObject.activeSelf);
                Assert.Null(play.Tap("toRank"));
                Assert.Null(play.Tap("confirmCongratulations"));
                online.Read(play, "/rc/cp");
                Assert.True(Online.Until(play, () => !UICommon.instance.g_arrayPages[5].transform.Find("Panel/PanelBody/PanelWaiting").gameObject.activeSelf));
                Assert.Contains("-> {\"c\":4}", online.Sent("/rc/cp")[0]);
                Assert.Equal("SORRY", UICommon.instance.g_arrayPages[0].GetComponent<PanelConfirmDialog>().LabelTitle.text);
                Assert.Equal(coins, PlayerStats.totalCoins);
                Assert.True(Badge().gameObject.activeSelf && PrizeAward.hasPrize);
            }
        }
    }
}
