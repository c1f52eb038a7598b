/*
 * Drives a learner's car with keyboard input and checks how the arrow indicator responds. The
 * arrow is disabled when no key is held, swaps among its forward, left and right materials, and
 * points its up axis left or right. Each scripted step is scored only once.
 */
using UnityEngine;
using Xunit;

public class ArrowIndicatorControllerTests : Lesson
{
    [Fact]
    public void ArrowFollowsTheInputAndLogsEachPressOnce()
    {
        PlayerController player = Learner(Vector3.zero, Steps(ScoreEvent.ACCELERATE, ScoreEvent.PRESS_BRAKE, ScoreEvent.RELEASE_BRAKE, ScoreEvent.ACCELERATE));
        Material forward = Mat("Forward"), left = Mat("Left"), right = Mat("Right");
        Renderer arrow = null;
        Host.Build(() =>
        {
            GameObject obj = Object("Arrow");
            arrow = obj.AddComponent<Renderer>();
            Add<ArrowIndicatorController>(obj, "carTransform", player.transform, "renderer", arrow,
                "forwardMaterial", forward, "leftTurnMaterial", left, "rightturnMaterial", right);
        });
        Host.Run(1);
        Assert.False(arrow.enabled);

        Host.Run(5, "Turn Left (Keyboard)", "Accelerate (Keyboard)");
        Assert.Same(left, arrow.shared[0]);
        Host.Run(5, "Turn Rigtht (Keyboard)", "Accelerate (Keyboard)");
        Assert.Same(right, arrow.shared[0]);
        Host.Run(5, "Accelerate (Keyboard)");
        Assert.Same(forward, arrow.shared[0]);
        // While accelerating, the arrow's local up maps to world -x. Braking below keeps the
        // forward material but flips it to +x.
        Assert.Equal(-1f, (arrow.transform.rotation * Vector3.up).x, 3);
        // Accelerate has been held in three runs, yet only the first ACCELERATE step counts, so
        // holding the key again does not score a later step.
        Assert.Equal(new[] { true, false, false, false }, Scored());
        Host.Run(5, "Brake (Keyboard)");
        Assert.Same(forward, arrow.shared[0]);
        Assert.Equal(1f, (arrow.transform.rotation * Vector3.up).x, 3);
        Host.Run(1);
        Assert.False(arrow.enabled);
        Host.Run(1, "Accelerate (Keyboard)");
        Assert.Equal(new[] { true, true, true, true }, Scored());
        Assert.Empty(Host.Errors);
    }
}
