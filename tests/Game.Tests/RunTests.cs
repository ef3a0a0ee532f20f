using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The run itself: distance and score on the HUD, and the endless road with its themes and the wolf ride.</summary>
    public class RunTests
    {
        /// <summary>Boots to the title with saved data set first, as a player's earlier runs would leave it.</summary>
        internal static Play Boot(Action saved, int frameMilliseconds = 0)
        {
            Play play = Run.Boot(true, saved);
            play.FrameMilliseconds = frameMilliseconds;
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(2f);
            Assert.Null(play.Swipe("up"));
            play.Wait(1f);
            return play;
        }

        /// <summary>Runs on until the condition holds, swiping onto the open branch at each turn as a player would.</summary>
        internal static bool Drive(Play play, Func<bool> done, float seconds)
        {
            CellManager cells = PlayerManager.Instance.mcellmgr;
            return Run.Until(play, () =>
            {
                if (cells.PlayerCanChoose && cells.CurrentTurnTilemarker != null && !cells.EnabledForesetCoinsSence)
                    play.Swipe(cells.CurrentTurnTilemarker.m_queueLWaypoints.Count > 0 ? "left" : "right");
                return done();
            }, seconds);
        }

        static string Tile()
        {
            Transform wp = PlayerManager.Instance.CurrentPlayerinfo.Pr.GetCurrentWayPoint();
            return wp == null || wp.parent == null ? "" : wp.parent.name;
        }

        [Fact]
        public void RunningCountsDistanceAndScoreTimesTheMultiplierOnTheHud()
        {
            // Character 2 (unlocked, chosen) raises the score multiplier by 1.
            Play play = Boot(() => { SPPrefs.SetInt("CharacterList", 3); SPPrefs.SetInt("CharacterSelected", 1); });
            Assert.Equal(2, PlayerStats.scoreMultiplier);
            int ran = PlayerStats.currentDistance;
            float time = Time.time;
            play.Wait(3f);
            int distance = PlayerStats.currentDistance;
            // Ten meters a second for each unit of speed; each frame counts its whole meters.
            float meters = PlayerManager.Instance.CurrentPlayerinfo.Pr.speed * 10 * (Time.time - time);
            Assert.InRange(distance - ran, meters * 0.9f, meters + 1);
            Assert.Equal(2 * distance, PlayerStats.currentScore);
            Assert.True(PlayerStats.currentScore > 0);
            // Game.Update shows the figures on the HUD before the runner moves on in the same frame.
            Assert.Null(play.Do("touch Coin"));
            int shown = PlayerStats.currentScore;
            play.Frame();
            Assert.Equal(shown.ToString(), MyUIMgr.Instance.m_Score.text);
            Assert.Equal("1", MyUIMgr.Instance.m_Coins.text);

            // Paused, the runner stands still: PlayerRunner moves only in the Game state.
            Assert.Null(play.Tap("onPause"));
            int score = PlayerStats.currentScore;
            distance = PlayerStats.currentDistance;
            play.Wait(2f);
            Assert.Equal(GameStatesEnum.Game_Pause, GameStates.state);
            Assert.Equal(distance, PlayerStats.currentDistance);
            Assert.Equal(score, PlayerStats.currentScore);
        }

        [Fact]
        public void TheRoadGoesOnThroughAnotherSceneAndAWolfRide()
        {
            Play play = Boot(() => { });
            CellManager cells = PlayerManager.Instance.mcellmgr;
            HashSet<string> tiles = new HashSet<string>();
            Func<bool> passing = () => { tiles.Add(Tile()); return false; };

            // After the forest's 25-40 s a transition tile leads into lava, castle or sky.
            Assert.True(Drive(play, () => passing() || cells.currentSceneType != CellManager.SceneType.FOREST, 45f));
            Assert.True(Drive(play, () => passing() || Tile().StartsWith("lava_in") || Tile().StartsWith("skyTileIn") || Tile().StartsWith("castleTileIn"), 10f));
            Assert.True(Drive(play, () => passing() || cells.currentSceneType == CellManager.SceneType.FOREST, 60f), "the scene did not end");
            Assert.True(tiles.Count > 15, "tiles passed: " + string.Join(", ", tiles));

            // After a minute of play the wolf waits on a forest tile; the runner rides it down the coin road.
            Assert.True(Drive(play, () => cells.EnabledForesetCoinsSence, 120f), "no wolf came");
            Assert.True(Drive(play, () => PlayerManager.Instance.WolfMgr.gameObject.activeSelf, 5f), "the runner did not mount");
            Assert.Equal(CellManager.SceneType.FORESTCOIN, cells.currentSceneType);
            Assert.Equal(3.5f, PlayerStats.Levelspeed);
            Assert.True(Drive(play, () => Tile().StartsWith("ForestTileCoin") && !Tile().StartsWith("ForestTileCoinEnter"), 10f));

            // WolfPlayerMgr ends the ride after its time; the exit tile puts the runner back on the forest road.
            Assert.True(Drive(play, () => !cells.EnabledForesetCoinsSence, 30f), "the ride did not end");
            Assert.False(PlayerManager.Instance.WolfMgr.gameObject.activeSelf);
            Assert.Equal(CellManager.SceneType.FOREST, cells.currentSceneType);
            Assert.True(Drive(play, () => Tile().StartsWith("forest") || Tile().StartsWith("L") || Tile().StartsWith("T_"), 20f), "on " + Tile());
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
        }

        // A new run clears the last wolf ride's coin road after 3 s of play, each tile back in its pool once.
        [Fact]
        public void ANewRunPutsEachCoinRoadTileBackInItsPoolOnce()
        {
            Play play = Boot(() => SPPrefs.SetString("AndroidUserName", "RUNNER1"));
            CellManager cells = PlayerManager.Instance.mcellmgr;
            Assert.True(Drive(play, () => cells.EnabledForesetCoinsSence, 200f), "no wolf ride");
            Assert.True(Drive(play, () => !cells.EnabledForesetCoinsSence, 40f), "the ride did not end");
            Assert.Null(play.Touch("Obstacle"));
            Assert.True(Run.Until(play, () => UICommon.instance.g_arrayPages[3].activeSelf && PanelPost.instance.animationDone, 15f), "no post page");
            Assert.Null(play.Tap("resumeQuest"));
            Assert.Null(play.Tap("onPlayAgain"));
            Drive(play, () => false, 5f);
            Dictionary<string, Queue> pools = (Dictionary<string, Queue>)typeof(CellManager)
                .GetField("dictionaryFrestCoin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cells);
            foreach (Queue pool in pools.Values) Assert.Equal(pool.Count, pool.ToArray().Distinct().Count());
        }

        [Fact]
        public void HoppingIntoATreeOnTheWolfRoadThrowsTheRunner()
        {
            Play play = Boot(() => { });
            CellManager cells = PlayerManager.Instance.mcellmgr;
            Assert.True(Drive(play, () => PlayerManager.Instance.WolfMgr.gameObject.activeSelf, 200f), "no wolf ride");

            // A lane hop is a jump and a swipe; the left lane of the first coin tile has a tree.
            Assert.Null(play.Swipe("up"));
            Assert.Null(play.Swipe("left"));
            Assert.True(Run.Until(play, () => GameStates.state != GameStatesEnum.Game, 5f), "no crash");
            Assert.True(PlayerManager.Instance.CrashedInWolf.enabled);
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
        }
    }
}
