/*
 * Checks the steering wheel while the car makes an obligatory 90 degree turn set up by a turn
 * sensor 4 ahead. The largest angle the wheel turns from forward over 600 frames is tracked. By
 * the end, the wheel must be back to straight and the car must face 90 degrees.
 */
using UnityEngine;
using Xunit;

public class SteeringWheelControllerTests : Lesson
{
    [Fact]
    public void WheelFollowsTheTurnWithinFortyDegreesAndReturnsToCentre()
    {
        PlayerController player = Learner(Vector3.zero, Steps());
        GameObject wheel = null;
        Host.Build(() =>
        {
            Sensor<TurnSensorController>("TurnSensor", new Vector3(0f, 0f, 4f), "obligatoryTurnPossible", true,
                "obligatoryTurnAngle", 90f, "obligatoryTurnY", 20f, "startObligatoryTurnDist", 10f);
            Add<SteeringWheelController>(wheel = Object("Steering Wheel"), "playerController", player);
        });
        ReadyToDrive();

        // most keeps the largest angle seen in any frame, because the wheel is already back at the
        // centre by the end.
        float most = 0f;
        for (int i = 0; i < 600; i++)
        {
            Host.Run(1, "Accelerate (Keyboard)");
            most = Mathf.Max(most, Vector3.Angle(Vector3.forward, wheel.transform.forward));
        }

        // The upper bound of 40.01 leaves room for float rounding at a cap of 40 degrees.
        Assert.InRange(most, 35f, 40.01f);
        Assert.Equal(0f, Vector3.Angle(Vector3.forward, wheel.transform.forward), 3);
        // A yaw of 90 degrees after 600 frames shows that the obligatory turn was completed.
        Assert.Equal(90f, player.transform.eulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }
}
