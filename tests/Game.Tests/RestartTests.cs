using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Saved data (job 23): what the game saves is there at the next start on the same prefs file.</summary>
    public class RestartTests
    {
        static int[] Stats()
        {
            return new[] { PlayerStats.totalCoins, PlayerStats.healthKit, PlayerStats.highestScore, PlayerStats.longestRun,
                PlayerStats.mostCoins, PlayerStats.totalGames, PlayerStats.totalDistance };
        }

        static string Page(int page, string path)
        {
            return UICommon.instance.g_arrayPages[page].transform.Find(path).GetComponent<UILabel>().text;
        }

        // The game saves at game over; the next start reads it without the first one having quit.
        [Fact]
        public void ARunsCoinsAndRecordsAreThereAtTheNextStart()
        {
            using (ServerRun run = new ServerRun())
            {
                int coins = PlayerStats.totalCoins;
                run.Start();
                for (int i = 0; i < 3; i++) Assert.Null(run.Play.Touch("Coin"));
                run.Die();
                int[] saved = Stats();
                Assert.Equal(coins + 3, saved[0]);
                Assert.Equal(new[] { 3, 1 }, new[] { saved[4], saved[5] });
                Assert.True(saved[2] > 0 && saved[3] > 0 && saved[6] == saved[3]);

                Run.Restart();
                Assert.Equal(saved, Stats());
                Assert.Equal(saved[0].ToString(), Page(10, "Panel/AnchorTop/Offset/PanelCoins/Label"));
            }
        }

        // Coins edited in the prefs file behind the game's back no longer match their checksum.
        [Fact]
        public void CoinsEditedInThePrefsFileReadAsZeroAtTheNextStart()
        {
            Run.Boot();
            int hearts = PlayerStats.healthKit;
            Assert.Equal(1000, PlayerStats.totalCoins);
            Engine.Quit();
            string file = PlayerPrefs.FilePath;
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
                if (lines[i] == "i\ttotalCoins\t1000") lines[i] = "i\ttotalCoins\t999999";
            File.WriteAllLines(file, lines);

            Run.Restart();
            Assert.Equal(0, PlayerStats.totalCoins);
            Assert.Equal(hearts, PlayerStats.healthKit);
            Assert.Equal("0", Page(10, "Panel/AnchorTop/Offset/PanelCoins/Label"));
        }
    }
}
