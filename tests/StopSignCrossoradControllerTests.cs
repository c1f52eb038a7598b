/*
 * Checks a stop-sign junction whose four roads each have an area sensor and a stop point 6 from
 * the centre. The fields keep the two priority areas so tests can wait on their car lists.
 * Stop-road cars must halt and wait both for priority cars that are still approaching and for a
 * priority-road car turning left. A car goes only after a wait of between 110 and 125 frames once
 * the road is clear. Of two opposite stop-road cars, only one left turner may go at a time.
 */
using UnityEngine;
using Xunit;

public class StopSignCrossoradControllerTests : Traffic
{
    StopSignCrossoradController junction;
    TCAreaSensorController priority1, priority2;

    /// <summary>
    /// Priority road 1 runs east at z -1.8 and road 2 west at z 1.8; stop road 1 runs north at x
    /// 1.8 and stop road 2 south at x -1.8.
    /// </summary>
    void Junction()
    {
        GameObject obj = Object("Stop Sign Junction", "CrossroadController");
        // The junction's own trigger box is 44 by 44 around the centre.
        Box(obj, new Vector3(44f, 2f, 44f), true);
        junction = Add<StopSignCrossoradController>(obj, "priorityRoad1StopPoint", new Vector3(-6f, 0f, -1.8f), "priorityRoad2StopPoint", new Vector3(6f, 0f, 1.8f),
            "stopRoad1StopPoint", new Vector3(1.8f, 0f, -6f), "stopRoad2StopPoint", new Vector3(-1.8f, 0f, 6f));
        // priority1 spans x -150 to 0 and priority2 spans x 0 to 150, so each covers the approach
        // side of its road.
        Host.Set(junction, "priorityRoad1", priority1 = Area(new Vector3(-75f, 0f, -1.8f), new Vector3(150f, 2f, 3f), RoadDirection.RIGTH, junction));
        Host.Set(junction, "priorityRoad2", priority2 = Area(new Vector3(75f, 0f, 1.8f), new Vector3(150f, 2f, 3f), RoadDirection.LEFT, junction));
        // The stop-road areas span 145 and stop at 5 from the centre, covering z -150 to -5 and 5
        // to 150.
        Host.Set(junction, "stopRoad1", Area(new Vector3(1.8f, 0f, -77.5f), new Vector3(3f, 2f, 145f), RoadDirection.UP, junction));
        Host.Set(junction, "stopRoad2", Area(new Vector3(-1.8f, 0f, 77.5f), new Vector3(3f, 2f, 145f), RoadDirection.DOWN, junction));
    }

    [Fact]
    public void StopRoadCarsStopAndGoAfterThePriorityRoadLeftTurner()
    {
        Scene();
        CarController oncoming = null, left = null, stopped = null;
        Host.Build(() =>
        {
            Junction();
            oncoming = Car(new Vector3(80f, 0f, 1.8f), 270f);
            Heading(left = Car(new Vector3(-45f, 0f, -1.8f), 90f), "left");
            stopped = Car(new Vector3(1.8f, 0f, -45f));
        });
        RunUntil(() => !priority2.GetCarList().Contains(oncoming));
        Assert.Equal(Motion.STANDING, left.motion);
        // The car's x plus 2.3 is compared with the stop point at -6, and the stop-road car is
        // measured the same way along z.
        Assert.Equal(-6f, left.transform.position.x + 2.3f, 0);
        Assert.Equal(Motion.STANDING, stopped.motion);
        Assert.Equal(-6f, stopped.transform.position.z + 2.3f, 0);

        Host.Run(110);
        Assert.Equal(Motion.STANDING, left.motion);
        Host.Run(15);
        // The left turner still stands 110 frames after the oncoming car has left and is moving by
        // 125, so the wait lies between the two.
        Assert.Equal(Motion.ACCELERATING, left.motion);
        RunUntil(() => !priority1.GetCarList().Contains(left));
        Assert.Equal(Motion.STANDING, stopped.motion);
        Host.Run(125);
        // The stop-road car waits for the left turner to leave priority1 and then for the same
        // interval.
        Assert.Equal(Motion.ACCELERATING, stopped.motion);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AStopRoadCarWaitsForAnApproachingPriorityRoadCar()
    {
        Scene();
        CarController passing = null, stopped = null;
        Host.Build(() =>
        {
            Junction();
            // x -140 is already inside priority1, so the stop-road car has to wait for a car that
            // is still far away.
            passing = Car(new Vector3(-140f, 0f, -1.8f), 90f);
            stopped = Car(new Vector3(1.8f, 0f, -45f));
        });
        RunUntil(() => stopped.motion == Motion.STANDING);
        Host.Run(125);
        Assert.Equal(Motion.STANDING, stopped.motion);
        // After 125 frames the passing car is still west of x -20, yet the stop-road car keeps
        // waiting.
        Assert.True(passing.transform.position.x < -20f);

        RunUntil(() => !priority1.GetCarList().Contains(passing));
        Assert.Equal(Motion.STANDING, stopped.motion);
        Host.Run(110);
        // The wait starts only when the passing car leaves priority1, which gives the same window
        // of 110 to 125 frames.
        Assert.Equal(Motion.STANDING, stopped.motion);
        Host.Run(15);
        Assert.Equal(Motion.ACCELERATING, stopped.motion);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("left", "left", true, false)]
    [InlineData("left", "right", false, true)]
    [InlineData("right", null, true, true)]
    public void OfTwoStoppedCarsOnlyOneLeftTurnerGoesAtATime(string turn1, string turn2, bool goes1, bool goes2)
    {
        Scene();
        CarController car1 = null, car2 = null;
        Host.Build(() =>
        {
            Junction();
            Heading(car1 = Car(new Vector3(1.8f, 0f, -45f)), turn1);
            car2 = Car(new Vector3(-1.8f, 0f, 45f), 180f);
            if (turn2 != null)
            {
                Heading(car2, turn2);
            }
        });
        // 785 frames let both cars reach their stop points and finish their wait.
        Host.Run(785);

        Assert.Equal(goes1, car1.motion == Motion.ACCELERATING);
        Assert.Equal(goes2, car2.motion == Motion.ACCELERATING);
        Assert.Empty(Host.Errors);
    }
}
