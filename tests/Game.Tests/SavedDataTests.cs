/*
 * Checks that values written through SPPrefs read back unchanged, while the same keys overwritten
 * directly through PlayerPrefs read as 0 or null, and a missing key gives the caller's default.
 * Tests in this assembly run one at a time because they share the process-wide PLAYERPREFS_PATH
 * and the engine's static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class SavedDataTests
    {
        public SavedDataTests()
        {
            // Each test gets its own empty prefs file before the engine is reset.
            System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", System.IO.Path.GetTempFileName());
            Engine.Reset();
        }

        [Fact]
        public void AValueKeptWithItsChecksumReadsBackAndATamperedOneReadsAsZero()
        {
            SPPrefs.SetInt("totalCoins", 1234);
            SPPrefs.SetString("AndroidUserName", "RUNNER1");
            Assert.Equal(1234, SPPrefs.GetInt("totalCoins"));
            Assert.Equal("RUNNER1", SPPrefs.GetString("AndroidUserName"));

            // Overwriting through plain PlayerPrefs bypasses SPPrefs, so SPPrefs no longer accepts
            // the stored value.
            PlayerPrefs.SetInt("totalCoins", 999999);
            PlayerPrefs.SetString("AndroidUserName", "CHEATER");
            Assert.Equal(0, SPPrefs.GetInt("totalCoins"));
            Assert.Null(SPPrefs.GetString("AndroidUserName"));
            Assert.Equal(7, SPPrefs.GetInt("missing", 7));
        }
    }
}
