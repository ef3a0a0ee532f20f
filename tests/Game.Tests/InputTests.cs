/*
 * These tests drive the runner with swipes during a run and read the result from the controller,
 * PlayerRunner, the status machine and the death trigger's scale. A swipe up must jump and land on
 * the starting height, and a swipe down must slide and shrink the trigger. Slides asked for during
 * a jump must start once, on landing, and a swipe at a turn tile must carry the runner onto the
 * branch it names.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InputTests
    {
        static ThirdPersonController Controller()
        {
            return PlayerManager.Instance.CurrentPlayerinfo.Thpctr;
        }

        [Fact]
        public void ASwipeUpMakesTheRunnerJumpAndLand()
        {
            Play play = Run.Running();
            Transform runner = PlayerManager.Instance.CurrentPlayerinfo.transform;
            float ground = runner.position.y;
            Assert.Null(play.Swipe("up"));
            Assert.True(Controller().IsJumping());
            float top = ground;
            // The peak height is updated on every frame of the wait, since only the highest point
            // shows that the jump really rose.
            Assert.True(Run.Until(play, () => { top = Mathf.Max(top, runner.position.y); return !Controller().IsJumping(); }, 3f));
            Assert.True(top > ground + 0.4f, "the jump rose " + (top - ground));
            Assert.True(Controller().IsGrounded());
            // After landing, the runner must be back on the ground height to three decimals.
            Assert.Equal(ground, runner.position.y, 3);
        }

        [Fact]
        public void ASwipeDownSlidesUnderHighObstacles()
        {
            Play play = Run.Running();
            float height = PlayerManager.Instance.DeathTrig.localScale.y;
            Assert.Null(play.Swipe("down"));
            Assert.True(PlayerManager.Instance.CurrentPlayerinfo.Pr.bIsSliding);
            Assert.Equal(PlayerStatuEnums.SLIDE, PlayerStatusMachine.CurrentStatus);
            // A slide shrinks the death trigger to a third of its height; with a height of 3, for
            // example, it becomes 1.
            Assert.Equal(height / 3f, PlayerManager.Instance.DeathTrig.localScale.y, 3);
        }

        // A slide asked for twice in a jump starts once on landing; a jump out of it stands the runner up.
        [Fact]
        public void ASlideAfterAJumpShrinksTheRunnerOnceAndAJumpStandsItUp()
        {
            Play play = Run.Running();
            Transform trigger = PlayerManager.Instance.DeathTrig;
            float height = trigger.localScale.y;
            Assert.Null(play.Swipe("up"));
            Assert.Null(play.Swipe("down"));
            Assert.Null(play.Swipe("down"));
            Assert.True(Run.Until(play, () => PlayerManager.Instance.CurrentPlayerinfo.Pr.bIsSliding, 3f));
            // One more frame runs after the slide flag is set, so the trigger has been scaled
            // before it is read.
            play.Frame();
            Assert.Equal(height / 3f, trigger.localScale.y, 3);
            Assert.Null(play.Swipe("up"));
            play.Frame();
            // The jump out of the slide must bring the trigger back to its full height, not leave
            // it at a third.
            Assert.Equal(height, trigger.localScale.y, 3);
        }

        [Fact]
        public void ASwipeAtATurnTileTurnsTheRunnerOntoThatBranch()
        {
            Play play = Run.Running();
            CellManager cells = PlayerManager.Instance.mcellmgr;
            Assert.True(Run.Until(play, () => cells.PlayerCanChoose, 120f), "no turn tile came");
            TileMarker turn = cells.CurrentTurnTilemarker;
            // The swipe direction follows the branch that has waypoints: left when the left queue
            // holds any, else right.
            bool left = turn.m_queueLWaypoints.Count > 0;
            Assert.Null(play.Swipe(left ? "left" : "right"));
            Transform branch = left ? turn.LchildWaypoint : turn.RchildWaypoint;
            PlayerRunner runner = PlayerManager.Instance.CurrentPlayerinfo.Pr;
            // The turn counts as taken only once the runner's current waypoint belongs to the
            // chosen branch.
            Assert.True(Run.Until(play, () => runner.GetCurrentWayPoint() != null && runner.GetCurrentWayPoint().parent == branch, 10f),
                "the runner did not take the branch");
            Transform exit = left ? turn.endMarker1 : turn.endMarker2;
            Assert.True(Run.Until(play, () => Vector3.Distance(runner.transform.position, exit.position) < 1.5f, 10f),
                "the runner did not reach the branch's exit");
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
            // Reaching the exit is not enough, so the runner must also face along it within 10
            // degrees and still be in the Game state.
            Assert.True(Vector3.Angle(runner.transform.forward, exit.forward) < 10f, "the runner faces " + runner.transform.forward);
        }
    }
}
