/*
 * Checks how the main camera's animator follows the look buttons while the learner's score steps
 * expect a right-window look and then two left-mirror looks. Holding Left Mirror and Right Window
 * together turns the view to the right window only. Releasing Right Window lets the still-held
 * left mirror take over, and releasing everything clears both views.
 */
using UnityEngine;
using Xunit;

public class MainCameraControllerTests : Lesson
{
    [Fact]
    public void ViewTurnsToTheFirstHeldLookUntilReleasedAndLogsEachLookOnce()
    {
        PlayerController player = Learner(Vector3.zero, Steps(ScoreEvent.LOOK_AT_RIGHT_WINDOW, ScoreEvent.LOOK_AT_LEFT_MIRROR, ScoreEvent.LOOK_AT_LEFT_MIRROR));
        Animator animator = null;
        Host.Build(() => animator = Add<MainCameraController>(Object("Main Camera"), "carTransform", player.transform).GetComponent<Animator>());
        // A parameter missing from the animator counts as off, so Looks is false both for an unset
        // view and for one set to false.
        bool Looks(string view) => animator.parameters.TryGetValue(Animator.StringToHash(view), out object on) && (bool)on;

        Host.Run(12, "Left Mirror", "Right Window");
        Assert.True(Looks("ToRightWindow"));
        Assert.False(Looks("ToLeftMirror"));
        Host.Run(12, "Left Mirror");
        Assert.False(Looks("ToRightWindow"));
        Assert.True(Looks("ToLeftMirror"));
        Host.Run(12);
        Assert.False(Looks("ToLeftMirror"));
        // The left mirror was held across two runs of 12 frames but is scored only once, so the
        // second LOOK_AT_LEFT_MIRROR step stays false.
        Assert.Equal(new[] { true, true, false }, Scored());
        Assert.Empty(Host.Errors);
    }
}
