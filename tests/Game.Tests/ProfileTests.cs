/*
 * Drives the booted game through its profile page by taps, swipes and touches, then checks its
 * labels, the saved prefs and static counters. The `Profile` and `Text` helpers read a `UILabel`
 * under `Panel/PanelBody` of page 5. Each test starts from `Run.Boot`, `Run.Running` or a
 * `ServerRun`, and prefs it must find are set in the boot callback before the game reads them. The
 * leaderboard tests sit inside a `using` block so that the server object is disposed once the test
 * ends.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 18: the profile's characters (select, unlock), statistics and leaderboards.</summary>
    public class ProfileTests
    {
        static Transform Profile(string path)
        {
            // `Transform.Find` returns null for a wrong path, so a mistyped path surfaces as a
            // `NullReferenceException` in `Text` rather than as a failed assertion.
            return UICommon.instance.g_arrayPages[5].transform.Find("Panel/PanelBody/" + path);
        }

        static string Text(Transform t) { return t.GetComponent<UILabel>().text; }

        // The character panel's OnDestory selects the saved character each time the panel shows.
        [Fact]
        public void TheProfileOpensOnTheSavedCharacter()
        {
            // A value of 3 for `CharacterList` is what the unlock test below reaches once
            // characters 0 and 1 are owned, so character 1 is already owned here and shows as
            // selected.
            Play play = Run.Boot(true, () => { SPPrefs.SetInt("CharacterList", 3); SPPrefs.SetInt("CharacterSelected", 1); });
            // `Tap` returns null when the tap went through, and any other result fails the
            // assertion.
            Assert.Null(play.Tap("toProfile"));
            // Saved index 1 is shown as "CHARACTER 2".
            Assert.Equal("CHARACTER 2", PanelProfile.instance.CharacterName.GetComponent<UILabel>().text);
            Assert.Equal("SELECTED", Text(Profile("PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock")));
        }

        [Fact]
        public void ACharacterIsRefusedWithoutTheCoinsThenUnlockedWithThemAndSelected()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("toProfile"));
            Assert.Null(play.Tap("onSelect Character1"));
            Assert.Equal("CHARACTER 2", PanelProfile.instance.CharacterName.GetComponent<UILabel>().text);
            Assert.Equal("UNLOCK", Text(Profile("PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock")));
            Assert.Equal("2000", Text(Profile("PanelChar/PanelShow/PanelUnlock/Button/LabelPrice")));

            Assert.Null(play.Tap("onUnlock")); // 1000 coins for a 2000 price
            // Page 2 is the not-enough popup; the refusal leaves the coins and the owned list
            // untouched.
            Assert.True(UICommon.instance.g_arrayPages[2].activeSelf);
            Assert.Equal("NOT ENOUGH COINS", Text(UICommon.instance.g_arrayPages[2].transform.Find("Panel/Anchor/Offset/PanelNotEnough/LabelTittle")));
            Assert.Equal(1000, PlayerStats.totalCoins);
            Assert.Equal(1, SPPrefs.GetInt("CharacterList"));
            play.Wait(1f);
            Assert.Null(play.Tap("NECancel"));
            play.Wait(1f);

            Assert.Null(play.Tap("getBack"));
            Assert.Null(play.Tap("toStore"));
            // Trace: 1000 coins plus this pack, then the 2000 unlock, leaves 0 coins, so this
            // purchase adds exactly 1000.
            Assert.Null(play.Tap("coin200"));
            Assert.Null(play.Tap("getBack"));
            Assert.Null(play.Tap("toProfile"));
            Assert.Null(play.Tap("onSelect Character1"));
            Assert.Null(play.Tap("onUnlock"));
            Assert.Equal(0, PlayerStats.totalCoins);
            // The pref already reads 0, so the purchase is saved at once, not at game over.
            Assert.Equal(0, SPPrefs.GetInt("totalCoins"));
            Assert.Equal(3, SPPrefs.GetInt("CharacterList"));
            Assert.Equal(1, SPPrefs.GetInt("CharacterSelected"));
            // The unlock counter that quests read goes up once per unlock.
            Assert.Equal(1, QuestDataMgr.TotalUnLockCharactersTimes);
            Assert.Equal("SELECTED", Text(Profile("PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock")));

            // Back to the first character: it is owned, so the same button selects it for nothing.
            Assert.Null(play.Tap("onSelect Character0"));
            Assert.Equal("SELECT", Text(Profile("PanelChar/PanelShow/PanelUnlock/Button/LabelUnlock")));
            Assert.Null(play.Tap("onUnlock"));
            Assert.Equal(0, SPPrefs.GetInt("CharacterSelected"));
            Assert.Equal(0, PlayerStats.totalCoins);
            // Selecting an owned character spends nothing and leaves the unlock counter at 1.
            Assert.Equal(1, QuestDataMgr.TotalUnLockCharactersTimes);
        }

        [Fact]
        public void AfterARunTheProfileShowsItsStatisticsAndTheWeeklyBoardFromTheServer()
        {
            using (new WithServer())
            {
                Play play = Run.Running(loggedIn: true);
                Assert.Null(play.Swipe("up")); // the first touch starts input, and with it damage
                play.Wait(1f);
                Assert.Null(play.Touch("Obstacle"));
                // `Until` polls for up to 10 seconds for page 3 to open after the crash.
                Assert.True(Run.Until(play, () => UICommon.instance.g_arrayPages[3].activeSelf, 10f), "no post page");
                string score = PlayerStats.highestScore.ToString();
                // Taken now and read later, once the server has answered.
                Transform week = Profile("PanelRank/PanelContentWeeklyCur");
                play.Wait(3f); // the post page's figures count up
                Assert.Null(play.Tap("resumeQuest"));
                play.Wait(1f);
                Assert.Null(play.Type("RUNNER1"));
                Assert.Null(play.Tap("SubmitName"));
                // `Answered` waits on the reply; the board must show this run's best score and the
                // submitted name must have been saved.
                Assert.True(Run.Answered(play, () => Text(week.Find("PanelMe/LabelScore")) == score && SPPrefs.HasKey("AndroidUserName")),
                    "no board or name from the server: " + play.LastServerReply);
                play.Wait(1f);
                Assert.Null(play.Tap("resumeQuest"));
                play.Wait(1f);
                Assert.Null(play.Tap("getBack"));
                Assert.Null(play.Tap("toRank"));
                // `toRank` opens page 5, the page whose weekly panel was captured above.
                Assert.True(UICommon.instance.g_arrayPages[5].activeSelf);
                Assert.Equal("1", Text(week.Find("PanelMe/LabelName")));
                Assert.Equal(score, Text(week.Find("PanelMe/LabelScore")));
                Assert.Equal(score, Text(week.Find("PanelWeeklyRank/Grid").GetChild(0).Find("LabelScore")));
                GameObject[] stats = PanelProfile.instance.StatisticsLabel;
                Assert.Equal(score, stats[1].GetComponent<UILabel>().text);
                Assert.Equal("1", stats[5].GetComponent<UILabel>().text);
            }
        }

        // The best (lowest) ranks the server answers: the week's after a posted run, the all-time one at
        // the next login.
        [Fact]
        public void TheProfileShowsTheBestWeeklyAndAllTimeRanksTheServerAnswered()
        {
            using (ServerRun run = new ServerRun())
            {
                run.Start();
                run.Die();
                // The weekly rank must reach the prefs before quitting, or the restart would have
                // nothing to show.
                Assert.True(Run.Answered(run.Play, () => SPPrefs.GetInt("highestCurWeekRank") == 1), "no weekly rank kept: " + run.Play.LastServerReply);
                Engine.Quit();
                // `Quit` comes first so that the next start reads the saved prefs afresh.
                Play play = Run.Restart();
                Assert.Equal("1", PanelProfile.instance.StatisticsLabel[4].GetComponent<UILabel>().text);
                Assert.True(Run.Answered(play, () => SPPrefs.GetInt("highestAllTimeRank") == 1), "no all-time rank kept: " + play.LastServerReply);
            }
        }
    }
}
