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

        // The road's other hazards: each kills the runner (a rolling log at the second hit, the first only
        // trips), and counts for its quests: jumped, dodged, burned, fallen into water, tripped. The
        // obstacles jumped or dodged are counted by the runner's quest collider.
        [Theory]
        [InlineData("FallDown", 1, new[] { 0, 0, 0, 0, 0 })]
        [InlineData("Water", 1, new[] { 1, 0, 0, 1, 0 })]
        [InlineData("Spiky", 1, new[] { 1, 0, 0, 0, 0 })]
        [InlineData("Fire", 1, new[] { 1, 0, 1, 0, 0 })]
        [InlineData("Lava", 1, new[] { 0, 0, 0, 0, 0 })]
        [InlineData("RollRun", 2, new[] { 2, 2, 0, 0, 1 })]
        public void EachHazardKillsTheRunnerAndCountsForItsQuests(string hazard, int touches, int[] counted)
        {
            Func<int[]> counts = () => new[] { QuestDataMgr.TotalJumpObsNum, QuestDataMgr.TotalDodgeObsNum,
                QuestDataMgr.TotalGetBurnTimes, QuestDataMgr.TotalFallintoWater, QuestDataMgr.TotalRunintoTrippingTimes };
            Play play = RunTests.Boot(() => { });
            int[] before = counts();
            for (int i = 0; i < touches; i++)
            {
                Assert.Equal(PlayerStatuEnums.RUN, PlayerStatusMachine.CurrentStatus);
                Assert.Null(play.Do("touch " + hazard));
            }
            Assert.Equal(PlayerStatuEnums.DIE, PlayerStatusMachine.CurrentStatus);
            Assert.Equal(1, QuestDataMgr.DieOneRun);
            int[] after = counts();
            for (int i = 0; i < after.Length; i++) after[i] -= before[i];
            Assert.Equal(counted, after);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game_Revive, 5f), "no revive offer");
        }

        // A fire that burns for a second (the scene leaves its time at 0).
        [Fact]
        public void AFireBurnsTheRunnerForItsTimeBeforeTheReviveOffer()
        {
            Play play = RunTests.Boot(() => { });
            ((OnFire)PlayerManager.Instance.OnFire).firelastime = 1f;
            Assert.Null(play.Touch("Fire"));
            play.Wait(0.5f);
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
            Assert.True(PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.activeSelf);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game_Revive, 1f), "no revive offer");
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

        // Yesterday's daily (day 1: jump 20 obstacles) was done and the week's quests are a week old. The
        // next start hands out day 2's daily and the next weekly set, each counted from its own counter
        // (not from the quest its slot held), and the regular set in play keeps its counts.
        [Fact]
        public void TheNextStartHandsOutNewDailyAndWeeklyQuestsFromTheirOwnCountsAndKeepsTheOthers()
        {
            Run.Boot();
            Assert.Equal(new[] { 49, 4, 18, 43 }, new ArraySegment<int>(QuestData.instance.iCurIndex, 0, 4).ToArray());
            QuestDataMgr.TotalJumpObsNum = 20;
            QuestDataMgr.CoinsOnWolfTotal = 21;
            QuestDataMgr.TotalDragonNum = 22;
            QuestDataMgr.TotalDodgeObsNum = 23;
            QuestDataMgr.CollectCoins = 7;
            QuestDataMgr.TotalArmorNum = 8;
            QuestDataMgr.TotalSlideObsNum = 9;
            QuestDataMgr.TotalPickupChestBoxNum = 11;
            QuestDataMgr.TotalMagnetNum = 12;
            QuestDataMgr.TotalCrashedTimes = 13;
            QuestDataMgr.Instance.SaveTotalPrf();
            SPPrefs.SetString("DailyQuest", "42#20#" + DateTime.Now.AddDays(-1).ToShortDateString() + "#1#1#0");
            SPPrefs.SetString("WeeklyQuest", "4#500#18#10#43#100#" + DateTime.Now.AddDays(-7).ToShortDateString() + "#1#0#0#0#0#0#0");
            Engine.Quit();

            Run.Restart();
            int[] slots = QuestData.instance.iCurIndex;
            string[] daily = SPPrefs.GetString("DailyQuest").Split('#'), weekly = SPPrefs.GetString("WeeklyQuest").Split('#');
            Assert.Equal("2", daily[3]);
            Assert.Equal(slots[0] == 0 ? 7 : slots[0] == 17 ? 8 : slots[0] == 19 ? 12 : 9, int.Parse(daily[5]));
            Assert.Equal(new[] { 38, 19, 49 }, new ArraySegment<int>(slots, 1, 3).ToArray());
            Assert.Equal(new[] { "11", "12", "13" }, new ArraySegment<string>(weekly, 11, 3).ToArray());
            Assert.Equal(new[] { 12, 13 }, new[] { QuestDataMgr.TotalMagnetNum, QuestDataMgr.TotalCrashedTimes });
        }

        // The weekly list holds 54 sets, and week 52 plays its last. A week later the next start begins the
        // list again.
        [Fact]
        public void AWeekAfterTheLastWeeklySetTheNextStartBeginsTheListAgain()
        {
            Run.Boot(true, () => SPPrefs.SetString("WeeklyQuest", "40#200#33#2#55#2#" + DateTime.Now.AddDays(-7).ToShortDateString() + "#52#0#0#0#0#0#0"));
            Assert.Empty(Engine.Errors.FindAll(e => e.StartsWith("Exception")));
            Assert.Equal(new[] { 0, 16, 42 }, new ArraySegment<int>(QuestData.instance.iCurIndex, 1, 3).ToArray());
            Assert.Equal("53", SPPrefs.GetString("WeeklyQuest").Split('#')[7]);
        }

        [Fact]
        public void EachWolfRideAddsOnlyItsOwnCoinsToTheWolfCoinTotal()
        {
            Play play = RunTests.Boot(() => { });
            CellManager cells = PlayerManager.Instance.mcellmgr;
            for (int ride = 1; ride <= 2; ride++)
            {
                Assert.True(RunTests.Drive(play, () => cells.EnabledForesetCoinsSence, 200f), "no wolf ride " + ride);
                Assert.Null(play.Touch("Coin"));
                Assert.True(RunTests.Drive(play, () => !cells.EnabledForesetCoinsSence, 40f), "ride " + ride + " did not end");
                Assert.Equal(ride, QuestDataMgr.CoinsOnWolfTotal);
            }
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
