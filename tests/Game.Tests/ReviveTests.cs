using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Crashes, the revive offer, hearts, and the game over that posts the run: against the server
    /// stand-in in-process, since the game over sends requests that need the user it created.
    /// </summary>
    public class ReviveTests : WithServer
    {

        static bool Shown(string popup)
        {
            return UICommon.instance.transform.Find(popup).gameObject.activeInHierarchy;
        }

        static GameObject Page(int index)
        {
            return UICommon.instance.g_arrayPages[index];
        }

        [Fact]
        public void AnObstacleCrashesTheRunnerOnceAndTheReviveOfferShows()
        {
            Play play = RunTests.Boot(() => { }, 1);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.True(PlayerManager.Instance.Crashed.enabled);
            Assert.Equal(PlayerStatuEnums.DIE, PlayerStatusMachine.CurrentStatus);
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
            Assert.True(Shown("PanelSaveMe"));
            Assert.False(Page(1).activeSelf);
            Assert.Equal(1, QuestDataMgr.DieOneRun);

            // A second obstacle while down does not count: ApplyDamageToPlayer refuses a dead runner.
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(1, QuestDataMgr.DieOneRun);
        }

        [Fact]
        public void HeartsBuyARevivePricedOneMoreEachTimeAndTheOfferTimesOutToThePostPage()
        {
            Play play = RunTests.Boot(() => { }, 1);
            Assert.Equal(5, PlayerStats.healthKit);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Null(play.Tap("SaveLife"));
            Assert.Equal(4, PlayerStats.healthKit);
            Assert.Equal(2, PlayerStats.healthkitrquirednm);
            Assert.Equal(GameStatesEnum.Game_Resume, GameStates.state);
            Assert.False(Shown("PanelSaveMe"));

            // The countdown, then the runner goes on, protected for a while.
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 5f));
            Assert.Equal(PlayerStatuEnums.RUN, PlayerStatusMachine.CurrentStatus);
            Assert.True(Run.Until(play, () => Page(1).activeSelf, 1f), "no HUD");
            Assert.True(PlayerManager.Instance.GodBehavius.enabled);
            Assert.True(RunTests.Drive(play, () => !PlayerManager.Instance.GodBehavius.enabled, 10f));

            Assert.Null(play.Do("touch Obstacle"));
            Assert.Null(play.Tap("SaveLife"));
            Assert.Equal(2, PlayerStats.healthKit);
            Assert.Equal(3, PlayerStats.healthkitrquirednm);

            // Left alone, the offer times out and the run ends on the post page with its quests checked.
            Assert.True(RunTests.Drive(play, () => GameStates.state == GameStatesEnum.Game && !PlayerManager.Instance.GodBehavius.enabled, 15f));
            int score = PlayerStats.currentScore;
            Assert.Null(play.Do("touch Obstacle"));
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Menu_Challenges, 6f));
            Assert.True(Page(3).activeSelf);
            Assert.False(Page(11).activeSelf);
            Assert.Equal(2, PlayerStats.healthKit);
            int scoreQuest = Array.IndexOf(Scene.QuestCheckers, "score_onerun");
            Assert.InRange(QuestData.instance.iAllQuests[scoreQuest], score, score + 10);
        }

        [Fact]
        public void WithoutEnoughHeartsTheStoreOpensOnHeartsAndACollectedChestOpensAtGameOver()
        {
            Play play = RunTests.Boot(() => SPPrefs.SetInt("healthKit", 0), 1);
            Assert.Null(play.Do("touch Chest"));
            Assert.Null(play.Do("touch Obstacle"));

            // MyUIMgr.SaveLife refuses: the not-enough popup, and the store set to its hearts.
            Assert.Null(play.Tap("SaveLife"));
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
            Assert.True(Page(2).activeSelf);
            Assert.Equal("NOT ENOUGH HEARTS", Page(2).transform.Find("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text);
            Assert.False(Page(8).transform.Find("Panel/PanelBody/PanelTabs").gameObject.activeSelf);
            play.Wait(5f);
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);

            Assert.Null(play.Tap("NEStore"));
            Assert.True(Run.Until(play, () => Page(8).activeSelf, 2f));
            Assert.Null(play.Tap("backCH"));
            Assert.True(Shown("PanelSaveMe/PanelPsave"));

            // The offer runs out; with a chest collected the game over opens the chest page.
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Menu_Challenges, 6f));
            Assert.True(Page(11).activeSelf);
            Assert.False(Page(3).activeSelf);
            Assert.Equal(0, PlayerStats.healthKit);
        }
    }
}
