/*
 * Boots the game to its title page and checks that the loader finished, the pages sit in their
 * expected order and the player starts with 1000 coins. A second test replays a scripted sample
 * run against an in-process GameServer. It then boots again on the same prefs file to check that
 * the coins the run saved are read back.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start: the boot to the title page, and the sample run against the server stand-in.</summary>
    public class StartTests
    {
        [Fact]
        public void TheGameBootsThroughItsLoaderToTheTitlePage()
        {
            Run.Boot();
            Assert.True(LoadMgrTest.LoadFinished);
            Assert.True(LoadUI.Instance.LoadFnished);
            // Each of UICommon's pages must sit at the index Scene.Pages gives it, because tests
            // address pages by index.
            for (int i = 0; i < Scene.Pages.Length; i++) Assert.Equal(Scene.Pages[i], UICommon.instance.g_arrayPages[i].name);
            Assert.True(UICommon.instance.g_arrayPages[10].activeSelf);
            Assert.Null(GameObject.FindWithTag("LoadUI"));
            Assert.Equal(GameStatesEnum.Title, GameStates.state);
            // A fresh prefs file starts the player at 1000 coins.
            Assert.Equal("1000", UICommon.instance.g_arrayPages[10].transform.Find("Panel/AnchorTop/Offset/PanelCoins/Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TheSampleRunPostsItsScoreAndTheNextStartFindsTheSavedCoins()
        {
            using (new WithServer())
            {
                string prefs = Path.GetTempFileName();
                Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
                Scene.Build();
                Play play = new Play { FrameMilliseconds = 5 };
                Assert.True(play.Boot());
                string board = null;
                foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample-run.txt")))
                {
                    // Script lines that start with # and blank lines are skipped. Each other line
                    // is one Play command, and the last state that shows a board is kept.
                    if (line.StartsWith("#") || line.Trim().Length == 0) continue;
                    Assert.Null(play.Do(line));
                    if (play.State().Contains(" board=")) board = play.State();
                }
                Assert.Equal(GameStatesEnum.Title, GameStates.state);
                Assert.True(board != null && board.Contains(" board=[1:903 "), board);
                Assert.Equal("RUNNER1", SPPrefs.GetString("AndroidUserName"));
                int coins = PlayerStats.totalCoins;
                // The scripted run adds one coin to the starting 1000.
                Assert.Equal(1001, coins);
                Engine.Quit();

                // A new Scene.Build and boot on the unchanged PLAYERPREFS_PATH act as the game's
                // next start.
                Scene.Build();
                Assert.True(new Play { FrameMilliseconds = 1 }.Boot());
                Assert.Equal(coins, PlayerStats.totalCoins);
            }
        }
    }
}
