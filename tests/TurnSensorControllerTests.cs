/*
 * Tests the learner car driving through a turn sensor. An arrow button picks one of the offered
 * turns, or an obligatory turn runs without one. The car ends on the line through the turn point
 * at the target heading, and both turn events are scored.
 */
using UnityEngine;
using Xunit;

public class TurnSensorControllerTests : Lesson
{
    /// <summary>
    /// Drives the car from the origin on this heading through a turn sensor 4 m ahead.
    /// </summary>
    static PlayerController DriveThroughTurn(float heading, string button, params object[] sensor)
    {
        // Both BEGIN_TURNING and END_TURNING are expected to be scored.
        PlayerController player = Learner(Vector3.zero, Steps(ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING));
        player.transform.rotation = Quaternion.Euler(0f, heading, 0f);
        Host.Build(() => Sensor<TurnSensorController>("TurnSensor", player.transform.forward * 4f, sensor));
        ReadyToDrive();
        // The car accelerates for 600 frames with the turn button held.
        Host.Run(600, "Accelerate (Keyboard)", button);
        return player;
    }

    [Fact]
    public void ArrowButtonPicksTheOfferedTurnAndTheCarEndsOnItsLine()
    {
        // Both turns are offered and the right button picks the right turn. The car ends heading
        // 90 on the line z 20, past x 20.
        PlayerController player = DriveThroughTurn(0f, "Turn Rigtht (Keyboard)",
            "leftTurnPossible", true, "leftTurnAngle", -90f, "leftTurnY", 20f, "startLeftTurnDist", 10f,
            "rightTurnPossible", true, "rightTurnAngle", 90f, "rightTurnY", 20f, "startRightTurnDist", 10f);

        Assert.Equal(90f, player.transform.eulerAngles.y, 3);
        Assert.Equal(20f, player.transform.position.z, 3);
        Assert.True(player.transform.position.x > 20f);
        Assert.Equal(new[] { true, true }, Scored());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The end of a turn snaps onto the line through the turn point along the target heading.
    /// </summary>
    [Theory]
    [InlineData(90f, "Turn Left (Keyboard)", "Left", 0f, 20f, 0f)]
    [InlineData(0f, "", "Obligatory", 60f, 0f, 20f)]
    public void TurnEndsOnTheTargetLine(float heading, string button, string side, float angle, float x, float y)
    {
        string s = side.ToLower();
        PlayerController player = DriveThroughTurn(heading, button, s + "TurnPossible", true,
            s + "TurnAngle", angle, s + "TurnX", x, s + "TurnY", y, "start" + side + "TurnDist", 10f);

        // Checks the car's offset from the turn point, measured across the heading line. For angle
        // 0 this reduces to end.x, so x must equal the turn X.
        Vector3 end = player.transform.position - new Vector3(x, 0f, y);
        double a = angle * Mathf.Deg2Rad;
        Assert.Equal(0.0, end.x * System.Math.Cos(a) - end.z * System.Math.Sin(a), 3);
        // The car has also moved more than 5 m along the line from the turn point.
        Assert.True(end.magnitude > 5f);
        Assert.Equal(angle, player.transform.eulerAngles.y, 3);
        Assert.Equal(new[] { true, true }, Scored());
    }
}
