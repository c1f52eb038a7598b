/*
 * Toggles a learner's turn signals and checks that only the chosen side blinks. Toggling the right
 * signal also switches the left side off, toggling the right signal a second time leaves it off,
 * and all three switch steps are scored.
 */
using UnityEngine;
using Xunit;

public class BlinkerIndicatorControllerTests : Lesson
{
    [Fact]
    public void OneSideBlinksEveryHalfSecondAndItsSwitchesAreLogged()
    {
        Learner(Vector3.zero, Steps(ScoreEvent.SWITCH_LEFT_BLINKER_ON, ScoreEvent.SWITCH_RIGHT_BLINKER_ON, ScoreEvent.SWITCH_RIGHT_BLINKER_OFF));
        Host.Run(1);
        BlinkerIndicatorController blinker = BlinkerIndicatorController.GetBlinkerIndicatorController();
        Renderer left = blinker.leftBlinkerRenderer, right = blinker.rightBlinkerRenderer;

        Host.Run(1, "Toggle Left Turn Signal");
        int flips = 0;
        for (int i = 0; i < 100; i++)
        {
            Material lamp = left.shared[0];
            Host.Run(1);
            flips += lamp == left.shared[0] ? 0 : 1;
            Assert.Same(blinker.blinkerOffMat, right.shared[0]);
        }
        // At the 60 steps a second that the camera tests' one-second runs use, 100 steps last
        // about 1.67 s. A lamp changing every half second therefore flips at 0.5, 1.0 and 1.5 s,
        // three times.
        Assert.Equal(3, flips);

        Host.Run(1, "Toggle Right Turn Signal");
        Host.Run(100);
        Assert.Same(blinker.blinkerOffMat, left.shared[0]);
        Host.Run(1, "Toggle Right Turn Signal");
        Host.Run(100);
        Assert.Same(blinker.blinkerOffMat, right.shared[0]);
        Assert.Equal(new[] { true, true, true }, Scored());
        Assert.Empty(Host.Errors);
    }
}
