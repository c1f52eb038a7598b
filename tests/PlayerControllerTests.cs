using UnityEngine;
using Xunit;

public class PlayerControllerTests : Lesson
{
    [Fact]
    public void ReadyCarMovesForwardAlongItsHeadingWhileAccelerating()
    {
        PlayerController player = Learner(new Vector3(10f, 0f, 20f));
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        ReadyToDrive();

        Host.Run(60, "Accelerate (Keyboard)");

        Vector3 moved = player.transform.position - new Vector3(10f, 0f, 20f);
        Assert.True(moved.x > 0.1f, "moved " + moved);
        Assert.Equal(0f, moved.z, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarWithItsEngineOffDoesNotMove()
    {
        PlayerController player = Learner(new Vector3(10f, 0f, 20f));
        Host.Run(1);
        Host.Run(1, "Engine Mode Drive");
        Host.Run(1, "Hand Brake");

        Host.Run(60, "Accelerate (Keyboard)");

        Assert.Equal(new Vector3(10f, 0f, 20f), player.transform.position);
        Assert.Empty(Host.Errors);
    }
}
