/*
 * Checks a start-cars sensor. A standing car stays put for 60 frames, until the player is moved
 * into the sensor at the origin. The car then drives off, and both that sensor and the other
 * sensor listed with it are destroyed.
 */
using UnityEngine;
using Xunit;

public class StartCarsSensorControllerTests : Traffic
{
    [Fact]
    public void PlayerEnteringStartsTheCarsAndRemovesTheSensors()
    {
        PlayerController player = Scene();
        CarController car = null;
        GameObject sensor = null, other = null;
        Host.Build(() =>
        {
            car = Car(new Vector3(0f, 0f, 50f), 0f, "motion", Motion.STANDING);
            other = Sensor("Untagged", new Vector3(0f, 0f, 30f), new Vector3(4f, 2f, 1f));
            sensor = Sensor("Untagged", Vector3.zero, new Vector3(4f, 2f, 1f));
            Add<StartCarsSensorController>(sensor, "cars", new[] { car }, "otherSensors", new[] { other });
        });
        Host.Run(60);
        // The car stays at its spawn point while the player is away from the sensor.
        Assert.Equal(new Vector3(0f, 0f, 50f), car.transform.position);

        player.transform.position = Vector3.zero;
        Host.Run(60);
        Assert.True(car.transform.position.z > 50f);
        // Unity's bool conversion of an object is false once it is destroyed, so these checks pass
        // only after the removal.
        Assert.False(sensor);
        Assert.False(other);
        Assert.Empty(Host.Errors);
    }
}
