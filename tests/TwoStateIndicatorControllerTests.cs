/*
 * Tests the handbrake indicator: each press of the Hand Brake button flips the lamp material once
 * and scores the matching event.
 */
using UnityEngine;
using Xunit;

public class TwoStateIndicatorControllerTests : Lesson
{
    [Fact]
    public void LampFlipsOncePerPressAndLogsItsEvents()
    {
        Learner(Vector3.zero, Steps(ScoreEvent.RELEASE_HANDBRAKE, ScoreEvent.APPLYHANDBRAKE));
        Material on = Mat("Handbrake On"), off = Mat("Handbrake Off");
        Renderer lamp = null;
        Host.Build(() => Add<TwoStateIndicatorController>(Object("Handbrake Indicator"), "button", "Hand Brake", "isOn", true,
            "logEvent", true, "switchOnEvent", ScoreEvent.APPLYHANDBRAKE, "switchOffEvent", ScoreEvent.RELEASE_HANDBRAKE,
            "stateOnMat", on, "stateOffMat", off, "renderer", lamp = Object("Handbrake Lamp").AddComponent<Renderer>()));
        Host.Run(1);

        // The lamp starts on, so the first 10-frame press turns it off and scores
        // RELEASE_HANDBRAKE only. Holding the button longer still flips it just once.
        Host.Run(10, "Hand Brake");
        Assert.Same(off, lamp.shared[0]);
        Assert.Equal(new[] { true, false }, Scored());
        // One released frame separates the presses, so the second press counts as new.
        Host.Run(1);
        Host.Run(10, "Hand Brake");
        Assert.Same(on, lamp.shared[0]);
        Assert.Equal(new[] { true, true }, Scored());
        Assert.Empty(Host.Errors);
    }
}
