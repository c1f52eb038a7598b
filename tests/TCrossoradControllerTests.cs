/*
 * Tests a T-junction controller with three area sensors: main road 1, main road 2 and the
 * secondary road. Each sensor reports to the junction, and the junction holds its stop points. AI
 * cars are given a turn and the scene is run frame by frame. The tests then check which cars
 * stand, which accelerate, and whether a car was given a stop point.
 */
using UnityEngine;
using Xunit;

public class TCrossoradControllerTests : Traffic
{
    TCrossoradController junction;
    /// <summary>
    /// Kept as fields so the tests can poll the main-road car lists and tell when a car has left
    /// the junction.
    /// </summary>
    TCAreaSensorController main1, main2;

    /// <summary>
    /// Main road 1 runs east at z -1.8, main road 2 west at z 1.8, the secondary road north at x
    /// 1.8 into the junction at the origin.
    /// </summary>
    void Junction()
    {
        GameObject obj = Object("T Junction", "CrossroadController", new Vector3(0f, 0f, -10f));
        Box(obj, new Vector3(40f, 2f, 44f), true);
        junction = obj.AddComponent<TCrossoradController>();
        // Main road 1 covers x -150 to 0 and main road 2 covers x 0 to 150, so each ends at the
        // junction centre. The secondary sensor covers z -150 to -5.
        main1 = Area(new Vector3(-75f, 0f, -1.8f), new Vector3(150f, 2f, 3f), RoadDirection.RIGTH, junction);
        main2 = Area(new Vector3(75f, 0f, 1.8f), new Vector3(150f, 2f, 3f), RoadDirection.LEFT, junction);
        TCAreaSensorController secondary = Area(new Vector3(1.8f, 0f, -77.5f), new Vector3(3f, 2f, 145f), RoadDirection.UP, junction);
        Host.Set(junction, "mainRoad1", main1);
        Host.Set(junction, "mainRoad2", main2);
        Host.Set(junction, "secondaryRoad", secondary);
        // Each stop point lies 6 m before the junction centre on its own approach.
        Host.Set(junction, "mainRoad1StopPoint", new Vector3(-6f, 0f, -1.8f));
        Host.Set(junction, "mainRoad2StopPoint", new Vector3(6f, 0f, 1.8f));
        Host.Set(junction, "secondaryRoadStopPoint", new Vector3(1.8f, 0f, -6f));
    }

    [Fact]
    public void TurnersWaitForTheMainRoadAndGoOneAtATimeMainRoadFirst()
    {
        Scene();
        CarController passing = null, mainLeft = null, right = null, queued = null;
        Host.Build(() =>
        {
            Junction();
            passing = Car(new Vector3(-100f, 0f, -1.8f), 90f);
            Heading(mainLeft = Car(new Vector3(45f, 0f, 1.8f), 270f), "left");
            Heading(right = Car(new Vector3(1.8f, 0f, -45f)), "right");
            Heading(queued = Car(new Vector3(1.8f, 0f, -80f)), "right");
        });
        RunUntil(() => !main1.GetCarList().Contains(passing));
        Assert.Equal(Motion.STANDING, mainLeft.motion);
        // The car is 4.6 long, so its front is 2.3 from its centre; heading west, the front is at
        // x minus 2.3. The assert checks that the front stands on the x 6 stop point to whole
        // metres.
        Assert.Equal(6f, mainLeft.transform.position.x - 2.3f, 0);
        Assert.Equal(Motion.STANDING, right.motion);
        Assert.Equal(-6f, right.transform.position.z + 2.3f, 0);

        // After the passing car has cleared main road 1, the left turner still stands for at least
        // 110 frames and starts within the next 15.
        Host.Run(110);
        Assert.Equal(Motion.STANDING, mainLeft.motion);
        Host.Run(15);
        Assert.Equal(Motion.ACCELERATING, mainLeft.motion);
        RunUntil(() => !main2.GetCarList().Contains(mainLeft));
        Assert.Equal(Motion.STANDING, right.motion);
        // While the first right turner waits, the queued car has closed up from z -80 to somewhere
        // ahead of z -32.
        Assert.True(queued.transform.position.z < -32f);
        Host.Run(125);
        Assert.Equal(Motion.ACCELERATING, right.motion);
        // The right turner gets away only after the left turner has left main road 2, and the
        // queued car follows in the same window.
        Assert.Equal(Motion.ACCELERATING, queued.motion);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Cases: a secondary-road right turner waits for a car on main road 1 at x -26, but not for
    /// one at -116 or for a westbound car at 26. A left turner waits for that westbound car. From
    /// main road 2, a left turn waits for the oncoming car at -26 and a right turn does not.
    /// </summary>
    [Theory]
    [InlineData(false, "right", -26f, true)]
    [InlineData(false, "right", -116f, false)]
    [InlineData(false, "right", 26f, false)]
    [InlineData(false, "left", 26f, true)]
    [InlineData(true, "left", -26f, true)]
    [InlineData(true, "right", -26f, false)]
    public void CarEnteringWaitsOnlyForACloseMainRoadCarItCrosses(bool fromMainRoad2, string turn, float otherX, bool waits)
    {
        Scene();
        CarController car = null;
        Host.Build(() =>
        {
            Junction();
            // A negative otherX puts a standing car eastbound on main road 1. A positive one puts
            // it westbound on main road 2. For example, -26 is 20 m before the x -6 stop point.
            Car(new Vector3(otherX, 0f, otherX < 0f ? -1.8f : 1.8f), otherX < 0f ? 90f : 270f, "motion", Motion.STANDING);
            car = fromMainRoad2 ? Car(new Vector3(45f, 0f, 1.8f), 270f) : Car(new Vector3(1.8f, 0f, -45f));
            Heading(car, turn);
        });
        Host.Run(420);

        // Waiting is read from the stop point: it stays Vector3.zero unless the junction told the
        // car to stop.
        Assert.Equal(waits, car.trafficLightStopPoint != Vector3.zero);
        Assert.Empty(Host.Errors);
    }
}
