/*
 * Checks a roundabout with one approach road. Its single ring sector is an area sensor box centred
 * at z 6, and a long sensor covers the approach from z 20 to z 150. Cars coming south stop at the
 * road's stop point, z 20, while a car stands in the sector or drives into it. They go on one at a
 * time once the sector has cleared.
 */
using UnityEngine;
using Xunit;

public class RoundaboutCrossroadControllerTests : Traffic
{
    /// <summary>
    /// Road 0 comes south along x 0 to its stop point at z 20; sector 0 of the ring lies below it.
    /// </summary>
    void Roundabout()
    {
        RoundaboutCrossroadController roundabout = Object("Roundabout").AddComponent<RoundaboutCrossroadController>();
        // The sector box is 12 by 12 around z 6, so it spans x -6 to 6 and z 0 to 12.
        RoundaboutAreaSensorController sector = Add<RoundaboutAreaSensorController>(Sensor("Untagged", new Vector3(0f, 0f, 6f), new Vector3(12f, 2f, 12f)), "crossroadController", roundabout);
        // The approach sensor is 130 long around z 85, which covers z 20 to 150 along the road.
        Add<RoundaboutSensorController>(Sensor("Untagged", new Vector3(0f, 0f, 85f), new Vector3(3f, 2f, 130f)), "crossroadController", roundabout);
        // areaList and roadStopPoint are matched by index, so sector 0 belongs with road 0's stop
        // point.
        Host.Set(roundabout, "areaList", new[] { sector });
        Host.Set(roundabout, "roadStopPoint", new[] { new Vector3(0f, 0f, 20f) });
    }

    [Fact]
    public void CarsQueueWhileTheirSectorIsTakenAndTheFirstGoesWhenItEmpties()
    {
        Scene();
        CarController ring = null, first = null, second = null;
        Host.Build(() =>
        {
            Roundabout();
            ring = Car(new Vector3(0f, 0f, 6f), 90f, "motion", Motion.STANDING);
            first = Car(new Vector3(0f, 0f, 70f), 180f);
            second = Car(new Vector3(0f, 0f, 120f), 180f);
        });
        Host.Run(1200);
        Assert.Equal(Motion.STANDING, first.motion);
        // Subtracting 2.3 from each car's z compares its offset position with the stop point at
        // 20. The second car stands about 44.6 further back, queued behind the first.
        Assert.Equal(20f, first.transform.position.z - 2.3f, 0);
        Assert.Equal(Motion.STANDING, second.motion);
        Assert.Equal(64.6f, second.transform.position.z - 2.3f, 0);

        ring.StartMoving();
        RunUntil(() => first.motion != Motion.STANDING);
        // The first car goes only once the ring car has passed x 8.3, which is 2.3 beyond the
        // sector's edge at x 6.
        Assert.True(ring.transform.position.x > 6f + 2.3f);
        Assert.Equal(Motion.STANDING, second.motion);
        RunUntil(() => second.motion != Motion.STANDING);
        // The second car waits until the first has passed z -2.3, which is 2.3 beyond the sector's
        // edge at z 0.
        Assert.True(first.transform.position.z < -2.3f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarEnteringTheSectorStopsTheCarsApproachingIt()
    {
        Scene();
        CarController car = null, ring = null;
        Host.Build(() =>
        {
            Roundabout();
            ring = Car(new Vector3(-40f, 0f, 6f), 90f);
            car = Car(new Vector3(0f, 0f, 70f), 180f);
        });
        RunUntil(() => car.trafficLightStopPoint != Vector3.zero);
        Assert.Equal(new Vector3(0f, 0f, 20f), car.trafficLightStopPoint);
        // The approaching car gets its stop point when the ring car, which started at x -40, comes
        // to about 2.3 short of the sector's edge at x -6.
        Assert.True(ring.transform.position.x > -8.5f, "ring car at " + ring.transform.position + ", car at " + car.transform.position);
        RunUntil(() => car.motion == Motion.ACCELERATING);
        // The approaching car accelerates again only after the ring car has passed 2.3 beyond the
        // far edge of the sector.
        Assert.True(ring.transform.position.x > 8.3f);
        Assert.Empty(Host.Errors);
    }
}
