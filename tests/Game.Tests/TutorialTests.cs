using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tutorial of a first start, played through the game's input on the start's scene.</summary>
    public class TutorialTests
    {
        static PlayerManager Pm { get { return PlayerManager.Instance; } }

        /// <summary>How far ahead of the runner the tutorial obstacle of a tile of that kind is, or null.</summary>
        static float? Ahead(string kind)
        {
            foreach (CrashedTriger o in Object.FindObjectsOfType(typeof(CrashedTriger)))
                if (o.name == "Obstacle" && o.transform.parent.name.Contains(kind))
                {
                    float d = Vector3.Dot(o.transform.position - Pm.transform.position, Pm.transform.forward);
                    if (d > -1.5f && d < 6f) return d;
                }
            return null;
        }

        /// <summary>
        /// One frame of a player who knows the lessons: jumps and slides just before the obstacle, tilts
        /// past the post, takes the side a turn offers and hops the lava lanes the arrows show.
        /// </summary>
        static void Player(Play play)
        {
            CellManager cells = Pm.mcellmgr;
            float lane = Pm.CurrentPlayerinfo.transform.localPosition.x;
            float? d;
            if (GameStates.state != GameStatesEnum.Game) play.Frame();
            else if ((d = Ahead("Jump")) < 1f && d > 0.5f && !Pm.CurrentPlayerinfo.Thpctr.IsJumping()) play.Swipe("up");
            else if ((d = Ahead("Slide")) < 1.5f && d > 0.5f && !Pm.CurrentPlayerinfo.Pr.bIsSliding) play.Swipe("down");
            else if (Input.acceleration.x == 0 && Ahead("Dodge") < 3f) play.Do("tilt 0.5");
            else if (Input.acceleration.x != 0 && Ahead("Dodge") == null) play.Do("tilt 0");
            else if (cells.PlayerCanChoose && cells.PlayerchoseType == ChildRoadType.NONE)
                play.Swipe(cells.CurrentTurnTilemarker.m_queueLWaypoints.Count > 0 ? "left" : "right");
            else if (cells.LavaSenceEnabled && ToturialMgr.mCurrStep == ToturialStep.SWIPL && lane > -0.1f) play.Swipe("left");
            else if (cells.LavaSenceEnabled && ToturialMgr.mCurrStep == ToturialStep.SWIPR && lane < -2.9f) play.Swipe("right");
            else play.Frame();
        }

        [Fact]
        public void AFirstStartTeachesJumpSlideTurnsAndDodgeThenTheLavaLanesAndSavesBothDone()
        {
            Play play = Run.Boot(false);
            Assert.Null(play.Tap("onagamestart"));
            List<ToturialStep> steps = new List<ToturialStep> { ToturialMgr.mCurrStep };
            float leftLane = 0; // the runner's lane as the left-swipe lesson ends
            bool died = false;
            for (float t = 0; t < 300f && (ToturialMgr.IsInToturial || ToturialMgr.mCurrStep != ToturialStep.COMPLET); t += Play.Dt)
            {
                Player(play);
                died |= GameStates.state == GameStatesEnum.Game_Revive;
                if (steps[steps.Count - 1] == ToturialMgr.mCurrStep) continue;
                steps.Add(ToturialMgr.mCurrStep);
                if (ToturialMgr.mCurrStep == ToturialStep.SWIPR) leftLane = Pm.CurrentPlayerinfo.transform.localPosition.x;
            }
            Assert.False(died);
            Assert.Equal(new[] { ToturialStep.JUMP, ToturialStep.JUMPAGAIN, ToturialStep.SLIDE, ToturialStep.SLIDEAGAIN, ToturialStep.LEFTTURN,
                ToturialStep.RIGHTTURN, ToturialStep.DODGE, ToturialStep.FINISHED, ToturialStep.SWIPL, ToturialStep.SWIPR, ToturialStep.COMPLET }, steps);
            Assert.Equal(-3f, leftLane, 2);
            Assert.Equal(0f, Pm.CurrentPlayerinfo.transform.localPosition.x, 2);
            Assert.Equal(GameStatesEnum.Game, GameStates.state);

            // Both were saved as they ended: the next start (same prefs file) has no tutorial.
            Run.Restart();
            Assert.False(ToturialMgr.IsInToturial);
            Assert.Equal(1, SPPrefs.GetInt("FirestTimeLava", 0));
        }

        /// <summary>A run with the lava lesson still to do, driven to its first step and swiped left there.</summary>
        static Play SwipedLeftInTheLavaLesson()
        {
            Play play = Run.Boot(true, () => SPPrefs.SetInt("FirestTimeLava", 0));
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(2f);
            Assert.Null(play.Swipe("up"));
            Assert.True(RunTests.Drive(play, () => Pm.mcellmgr.LavaSenceEnabled && ToturialMgr.mCurrStep == ToturialStep.SWIPL, 60f), "no lava lesson");
            Assert.Null(play.Swipe("left"));
            return play;
        }

        // On the lava road the lesson retries for free, from the runner's waypoint (its tiles give the
        // tutorial no waypoints of its own).
        [Fact]
        public void ADeathInTheLavaLessonRespawnsOnTheLavaRoadAndTheLessonGoesOn()
        {
            Play play = SwipedLeftInTheLavaLesson();
            int hearts = PlayerStats.healthKit;
            CellManager cells = Pm.mcellmgr;
            play.Wait(1f);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 12f), "the runner was not put back");
            Assert.True(cells.LavaSenceEnabled);
            Assert.Equal(hearts, PlayerStats.healthKit);
            for (float t = 0; t < 20f && ToturialMgr.IsInToturial; t += Play.Dt) Player(play);
            Assert.Equal(ToturialStep.COMPLET, ToturialMgr.mCurrStep);
            Assert.Empty(Engine.Errors.FindAll(e => e.StartsWith("Exception")));
        }

        // At SWIPR the road past the lesson's tile is built, and the runner is put back on it.
        [Fact]
        public void ADeathOnceTheLavaLessonAsksForTheRightSwipeRespawnsAndTheLessonEndsThenADeathOffersTheRevive()
        {
            Play play = SwipedLeftInTheLavaLesson();
            Assert.True(Run.Until(play, () => ToturialMgr.mCurrStep == ToturialStep.SWIPR, 10f), "no right-swipe step");
            play.Wait(1f);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(GameStatesEnum.Game_Revive, GameStates.state);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 12f), "the runner was not put back");
            for (float t = 0; t < 20f && ToturialMgr.IsInToturial; t += Play.Dt) Player(play);
            Assert.Equal(ToturialStep.COMPLET, ToturialMgr.mCurrStep);
            Assert.Equal(1, SPPrefs.GetInt("FirestTimeLava", 0));

            Assert.Null(play.Do("touch Obstacle"));
            Assert.True(UICommon.instance.transform.Find("PanelSaveMe").gameObject.activeSelf, "no revive offer");
        }

        [Fact]
        public void RunningIntoATutorialObstacleRetriesTheStepWithoutAskingForHearts()
        {
            Play play = Run.Boot(false);
            int hearts = PlayerStats.healthKit;
            Assert.Null(play.Tap("onagamestart"));
            play.Wait(1f);
            Assert.Null(play.Swipe("up"));
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game_Revive, 10f), "the runner did not hit the jump");
            int distance = PlayerStats.currentDistance;
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game_Resume, 10f));
            Assert.Equal(System.Math.Max(0, distance - 46), PlayerStats.currentDistance);
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game, 10f));
            Assert.Equal(ToturialStep.JUMP, ToturialMgr.mCurrStep);
            Assert.Equal(hearts, PlayerStats.healthKit);
            Assert.False(UICommon.instance.transform.Find("PanelSaveMe").gameObject.activeSelf);
            Assert.True(Ahead("Jump") > 3f, "the runner was not put back before the jump");

            for (float t = 0; t < 10f && ToturialMgr.mCurrStep == ToturialStep.JUMP; t += Play.Dt) Player(play);
            Assert.Equal(ToturialStep.JUMPAGAIN, ToturialMgr.mCurrStep);
        }
    }
}
