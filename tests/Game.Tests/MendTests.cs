using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quest counters, deaths, distance and buffs: what each should give, through the game's own code.</summary>
    public class MendTests
    {
        [Fact]
        public void ChestKeysBoughtStayCountedForTheirQuestAfterARestart()
        {
            Play play = Run.Boot();
            Assert.Null(play.Tap("toStore"));
            Assert.Null(play.Tap("ChestKey"));
            Assert.Equal(1, QuestDataMgr.TotalBuyChestKeyNum);
            Engine.Quit();
            Run.Restart();
            Assert.Equal(1, QuestDataMgr.TotalBuyChestKeyNum);
        }

        // Regular set 7 holds "run 200 meters without collecting a coin".
        [Fact]
        public void TheCoinFreeMeterQuestCountsTheLongestStretchBetweenCoins()
        {
            using (ServerRun run = new ServerRun(() => SPPrefs.SetString("RegularQuest", "8#200#22#1#6#1000#7#0#0#0")))
            {
                Assert.Equal(8, QuestData.instance.iCurIndex[4]);
                run.Start();
                Assert.True(Run.Until(run.Play, () => PlayerStats.currentDistance >= 120, 30f));
                int atCoin = PlayerStats.currentDistance;
                Assert.Null(run.Play.Touch("Coin"));
                run.Play.Wait(1.5f);
                run.Die();
                int meters = QuestData.instance.iAllQuests[8];
                Assert.InRange(meters, atCoin, atCoin + 10);
                Assert.True(int.Parse(PanelPost.StatisticLabel[(int)Define.RUN_STATISTIC_INDEX.RUN_DISTANCE].GetComponent<UILabel>().text) > meters + 10);
                Assert.Equal(meters + " / 200", PanelQuestTabs.instance.QuestCell[0].transform.Find("LabelProgress").GetComponent<UILabel>().text);
            }
        }

        // The post page's NEXT comes back on after its quest animations, by Invoke at the latest.
        [Fact]
        public void ThePostPageNextButtonComesBackByItsInvokeAfterTheAnimations()
        {
            using (ServerRun run = new ServerRun())
            {
                run.Start();
                run.Die();
                PanelPost.instance.animationDone = false;
                run.Play.Wait(PanelPost.instance.GetTargetList().Count * 2 + 1f);
                Assert.True(PanelPost.instance.animationDone);
                Assert.DoesNotContain(Engine.Errors, e => e.Contains("EnableNextBtn"));
            }
        }

        [Fact]
        public void ABladeKillsTheRunnerThroughTheCutHalfBehaviour()
        {
            Play play = Run.Running();
            Assert.Null(play.Swipe("up"));
            Assert.True(Run.Until(play, () => !PlayerManager.Instance.CurrentPlayerinfo.Thpctr.IsJumping(), 3f));
            Assert.Null(play.Touch("CutHalf"));
            Assert.Equal(DAMAGETYPE.CUTHALF, PlayerManager.Instance.currentDamage);
            Assert.True(PlayerManager.Instance.Cuthalf.enabled);
            Assert.False(PlayerManager.Instance.Crashed.enabled);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game_Revive, 3f));
        }

        // On a device drawing 10 frames a second a frame runs about 3 meters.
        [Fact]
        public void ARunAddsTheMetersItRunsToTheTotalDistance()
        {
            Run.Running();
            int meters = PlayerStats.currentDistance, total = PlayerStats.totalDistance;
            Engine.Step(10, 0.1f);
            Assert.True(PlayerStats.currentDistance - meters > 10);
            Assert.Equal(PlayerStats.currentDistance - meters, PlayerStats.totalDistance - total);
        }

        // Quests 44, 45, 46, 50 and 28: daily and weekly challenges done, deaths in the run, one
        // power-up of each kind. Day 3 of the daily chain (jump 20 obstacles) and the weekly quests
        // are completed by their counters.
        [Fact]
        public void EveryCatalogueCheckerAnswersTheGatherWithItsCount()
        {
            Run.Boot(true, () => SPPrefs.SetString("DailyQuest", "42#20#" + DateTime.Now.ToShortDateString() + "#3#0#0"));
            QuestDataMgr.TotalJumpObsNum = 20;
            QuestDataMgr.CoinsOnWolfTotal = 500;
            QuestDataMgr.TotalDragonNum = 10;
            QuestDataMgr.TotalDodgeObsNum = 100;
            QuestData.instance.CheckQuests(true);
            QuestDataMgr.Instance.SetActiveQuests(new[] { 44, 45, 46, 50, 28, 0, 1 });
            QuestDataMgr.DieOneRun = 2;
            QuestDataMgr.TotalArmorNum = QuestDataMgr.TotalMagnetNum = QuestDataMgr.TotalCoinX2Num = QuestDataMgr.TotalScoreX2Num = 2;
            QuestDataMgr.TotalDragonNum = 1;
            Engine.Errors.Clear();
            int[] counts = QuestDataMgr.Instance.GetDataFromAssignArray();
            Assert.Empty(Engine.Errors);
            Assert.Equal(new[] { 3, 1, 1, 2, 1 }, new[] { counts[0], counts[1], counts[2], counts[3], counts[4] });
        }

        static void Select(int character)
        {
            SPPrefs.SetInt("CharacterList", 1 | 1 << character);
            SPPrefs.SetInt("CharacterSelected", character);
        }

        // Character 8 is immune to fire.
        [Fact]
        public void ARunFromTheTitleKeepsTheCharactersBuff()
        {
            Play play = Run.Boot(true, () => Select(7));
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(1f);
            Assert.True(PlayerAbilityMgr.Immute_Fire_Factor);
        }
    }
}
