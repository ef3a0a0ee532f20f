using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tilt steering (job 5): PlayerManager.Update moves the runner sideways by the accelerometer's x.</summary>
    public class TiltTests
    {
        // The runner sits at local x = tilt, clamped to ±0.3, with tilts under 0.1 read as none.
        [Fact]
        public void TiltingMovesTheRunnerSidewaysUpToItsClampAndASlightTiltLeavesItCentred()
        {
            Play play = Run.Running();
            Transform runner = PlayerManager.Instance.CurrentPlayerinfo.transform;
            Assert.Null(play.Swipe("up"));
            Assert.True(TouchScreen.startCtr);

            Assert.Null(play.Do("tilt 0.5"));
            play.Wait(1f);
            Assert.Equal(0.3f, runner.localPosition.x, 2);
            Assert.Null(play.Do("tilt -0.2"));
            play.Wait(1f);
            Assert.Equal(-0.2f, runner.localPosition.x, 2);

            // A hand's slight tremble is no steer: the runner goes back to the middle.
            Assert.Null(play.Do("tilt 0.08"));
            play.Wait(1f);
            Assert.Equal(0f, runner.localPosition.x, 2);
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
        }
    }
}
