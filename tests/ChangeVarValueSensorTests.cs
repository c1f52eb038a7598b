using UnityEngine;
using Xunit;

public class ChangeVarValueSensorTests : Lesson
{
    [Fact]
    public void MaxEngineForceSensorCapsTheCar()
    {
        PlayerController player = Learner(Vector3.zero, Steps());
        Host.Build(() => Sensor<ChangeVarValueSensor>("ChangeVarValueSensor", new Vector3(0f, 0f, 4f),
            "variable", ChangeVarValueSensor.Variable.MaxEngineForce, "value", 2f));
        ReadyToDrive();

        Host.Run(600, "Accelerate (Keyboard)");

        // The car must have passed the sensor at z 4 for the cap of 2 to apply.
        Assert.True(player.transform.position.z > 10f);
        Assert.Equal(2f, player.GetCurrentEngineForceLimit());
        Assert.Equal(2f, player.GetCurrentEngineForce(), 3);
        Assert.Empty(Host.Errors);
    }
}
