using UnityEngine;
using Xunit;

public class ChangeLineSensorControllerTests : Lesson
{
    [Theory]
    [InlineData(true, "", -3.6f)]
    [InlineData(false, "Turn Left (Keyboard)", -3.6f)]
    [InlineData(false, "Turn Rigtht (Keyboard)", 0f)]
    public void CarChangesToTheLaneOfTheSensorsDirection(bool obligatory, string button, float shift)
    {
        PlayerController player = Learner(Vector3.zero, Steps(ScoreEvent.LANE_CHANGED));
        Host.Build(() => Sensor<ChangeLineSensorController>("ChangeLineSensor", new Vector3(0f, 0f, 6f),
            "isObligatory", obligatory, "direction", Direction.LEFT, "roadWidth", 1.8f).gameObject.AddComponent<Renderer>());
        ReadyToDrive();

        Host.Run(500, "Accelerate (Keyboard)", button);

        Assert.Equal(shift, player.transform.position.x, 1);
        Assert.Equal(0f, Vector3.Angle(Vector3.forward, player.transform.forward), 1);
        Assert.Equal(new[] { shift != 0f }, Scored());
        Assert.Empty(Host.Errors);
    }
}
