/*
 * Drives the learner's car with named inputs held for a given number of frames and checks where it
 * ends up. A ready car must move along its heading, and a car whose engine was never started must
 * not move. Braking, Park or the hand brake must bring a moving car to a stand that is logged
 * once, and a single press of several controls must stop a ready car from moving. Further tests
 * check the order in which gears may change, the stepwise force limit, and how touching a tagged
 * body stops the car with a message.
 */
using UnityEngine;
using Xunit;

public class PlayerControllerTests : Lesson
{
    [Fact]
    public void ReadyCarMovesForwardAlongItsHeadingWhileAccelerating()
    {
        PlayerController player = Learner(new Vector3(10f, 0f, 20f));
        // A yaw of 90 degrees points the car along +x, so all the movement should show in x while
        // z stays the same to three decimals.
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
        // Drive is selected and the hand brake pressed, but the engine is never started, so the
        // car must stay exactly where it was under the accelerator.
        Host.Run(1, "Hand Brake");

        Host.Run(60, "Accelerate (Keyboard)");

        Assert.Equal(new Vector3(10f, 0f, 20f), player.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("Brake (Keyboard)")]
    [InlineData("Engine Mode Park")]
    [InlineData("Hand Brake")]
    public void MovingCarComesToAStandAndLogsIt(string stop)
    {
        PlayerController player = Learner(Vector3.zero, Steps(ScoreEvent.SPEED_BECAME_ZERO));
        ReadyToDrive();
        Host.Run(120, "Accelerate (Keyboard)");
        Assert.True(player.transform.position.z > 1f);

        // 2000 frames leave ample time to stop, and the 30 idle frames after that must not move
        // the car.
        Host.Run(2000, stop);
        Vector3 stand = player.transform.position;
        Host.Run(30);

        Assert.Equal(stand, player.transform.position);
        // SPEED_BECAME_ZERO is scored once the car has stopped, whichever of the three inputs
        // stopped it.
        Assert.Equal(new[] { true }, Scored());
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("Start/Stop Engine")]
    [InlineData("Engine Mode Park")]
    [InlineData("Hand Brake")]
    public void ReadyCarStandsAfterOnePressOf(string button)
    {
        PlayerController player = Learner(Vector3.zero, Steps());
        ReadyToDrive();
        // One press from the ready state is enough to keep the car at the origin through 60 frames
        // of acceleration.
        Host.Run(1, button);

        Host.Run(60, "Accelerate (Keyboard)");

        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GearsChangeOnlyThroughPark()
    {
        PlayerController player = Learner(Vector3.zero);
        string[] presses = { "Engine Mode Drive", "Engine Mode Backwards", "Engine Mode Park", "Engine Mode Backwards", "Engine Mode Drive" };
        // Each mode is the one expected after the press at the same index. Backwards while in
        // DRIVE leaves DRIVE, and Drive while in BACKWARDS leaves BACKWARDS; only Park opens the
        // other direction.
        EngineMode[] gears = { EngineMode.DRIVE, EngineMode.DRIVE, EngineMode.PARK, EngineMode.BACKWARDS, EngineMode.BACKWARDS };
        Host.Run(1);
        for (int i = 0; i < presses.Length; i++)
        {
            Host.Run(1, presses[i]);
            Assert.Equal(gears[i], Get(player, "engineMode"));
        }
    }

    [Fact]
    public void AcceleratorAndBrakeMoveTheForceLimitOneStepAtATime()
    {
        PlayerController player = Learner(Vector3.zero);
        ReadyToDrive();

        Host.Run(1, "Accelerate (Keyboard)");
        // One frame of acceleration raises the limit to 1, while the force itself has only begun
        // to rise toward it.
        Assert.Equal(1f, player.GetCurrentEngineForceLimit());
        Assert.InRange(player.GetCurrentEngineForce(), 0.01f, 0.1f);
        Host.Run(59, "Accelerate (Keyboard)");
        // The 60th held frame has raised the limit to 2, and the force has risen past 1.
        Assert.Equal(2f, player.GetCurrentEngineForceLimit());
        Assert.InRange(player.GetCurrentEngineForce(), 1f, 2f);

        Host.Run(1, "Brake (Keyboard)");
        // A single brake frame lowers the limit by one step, back to 1.
        Assert.Equal(1f, player.GetCurrentEngineForceLimit());
    }

    [Theory]
    [InlineData("Car", TutorMessage.MSGN_E_ACCIDENT)]
    [InlineData("Pedestrian", TutorMessage.MSGN_E_KILLPEDESTRIAN)]
    [InlineData("Tram Part", TutorMessage.MSGN_E_ACCIDENT)]
    public void TouchingSomeoneStopsTheCarWithTheTutorsMessage(string tag, TutorMessage message)
    {
        PlayerController player = Learner(Vector3.zero);
        // The tagged box stands 5 ahead on the car's path, so the car reaches it within the 120
        // frames of acceleration.
        Host.Build(() => Box(Object(tag, tag, new Vector3(0f, 0f, 5f)), new Vector3(1.8f, 1.5f, 4.6f), true));
        ReadyToDrive();
        Host.Run(120, "Accelerate (Keyboard)");
        Vector3 stand = player.transform.position;

        Host.Run(30);

        Assert.Equal(stand, player.transform.position);
        // A Pedestrian tag gives the message for hitting a pedestrian, while Car and Tram Part
        // both give the accident message.
        Assert.Equal(message, TutorController.GetTutor().GetCurrentMessage());
        Assert.Empty(Host.Errors);
    }
}
