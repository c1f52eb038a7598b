/*
 * Runs traffic cars through scenes set up by Scene and checks several behaviours: speeding up and
 * stopping at a point, queueing behind a stopped car on all four road directions, taking a turn a
 * sensor allows, changing lanes, removal some seconds after creation, and waiting after hitting a
 * standing car. Each test ends by requiring Host.Errors to be empty.
 */
using UnityEngine;
using Xunit;

public class CarControllerTests : Traffic
{
    /// <summary>
    /// Makes random choices fixed. Next(min, max) gives min, or max - 1 when last is set, so
    /// Next(0, 3) gives 0 or 2.
    /// </summary>
    class Pick : System.Random
    {
        public bool last;
        public override int Next(int min, int max) { return last ? max - 1 : min; }
    }

    [Fact]
    public void CarSpeedsUpToItsForceLimitAndStopsAtAStopSignPoint()
    {
        Scene();
        CarController car = null;
        Host.Build(() =>
        {
            car = Car(Vector3.zero, 0f, "currentEngineForceLimit", 4f, "maxEngineForce", 4f);
            Add<StopSignSensorController>(Sensor("StopSignSensor", new Vector3(0f, 0f, 60f), new Vector3(4f, 2f, 1f)), "stopPoint", new Vector3(0f, 0f, 80f));
        });
        Host.Run(300);
        Assert.Equal(Motion.MOVING, car.motion);
        Assert.Equal(4f, (float)Get(car, "currentEngineForce"));
        Assert.False(Lit(car.lightStop));

        Host.Run(900);
        Assert.Equal(Motion.STANDING, car.motion);
        Assert.True(Lit(car.lightStop));
        // Adding 2.3 to the car's position gives the value compared with the stop point, so the
        // car ends with z near 77.7 for a point at 80. Precision 0 rounds both values to whole
        // units.
        Assert.Equal(80f, car.transform.position.z + 2.3f, 0);

        car.StopByPoint(new Vector3(0f, 0f, 100f));
        Host.Run(1);
        Assert.Equal(Motion.STANDING, car.motion);
        car.StartMoving();
        Host.Run(120);
        // A stop point at the car's own position must bring it to STANDING within two steps.
        car.StopByPoint(car.transform.position);
        Host.Run(2);
        Assert.Equal(Motion.STANDING, car.motion);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(RoadDirection.UP, 0f)]
    [InlineData(RoadDirection.DOWN, 180f)]
    [InlineData(RoadDirection.LEFT, 270f)]
    [InlineData(RoadDirection.RIGTH, 90f)]
    public void CarStoppedByPointHoldsTheCarBehindShortOfIt(RoadDirection direction, float heading)
    {
        Scene();
        // Each road direction is the UP layout turned about y by the heading, so one set of
        // distances along the road serves all four cases. For example, heading 90 maps (0, 0, 100)
        // to (100, 0, 0).
        Quaternion road = Quaternion.Euler(0f, heading, 0f);
        CarController lead = null, next = null;
        Host.Build(() =>
        {
            Area(road * new Vector3(0f, 0f, 100f), road * new Vector3(4f, 2f, 200f), direction);
            lead = Car(road * new Vector3(0f, 0f, 30f), heading);
            next = Car(road * new Vector3(0f, 0f, 5f), heading);
        });
        Host.Run(1);
        lead.StopByPoint(road * new Vector3(0f, 0f, 120f));
        Host.Run(1800);

        Assert.Equal(Motion.STANDING, lead.motion);
        // The dot product with forward gives the distance along the road for any heading. The lead
        // ends near 120, and the car behind ends near 75.4, 44.6 further back.
        Assert.Equal(120f, Vector3.Dot(lead.GetPosition(), lead.GetForward()) + 2.3f, 0);
        Assert.Equal(Motion.STANDING, next.motion);
        Assert.Equal(120f - 44.6f, Vector3.Dot(next.GetPosition(), next.GetForward()) + 2.3f, 0);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0f, "right", false, 90f)]
    [InlineData(0f, "left", false, -90f)]
    [InlineData(90f, "left", false, 0f)]
    [InlineData(90f, "left right ignoring", false, 90f)]
    [InlineData(90f, "left right ignoring", true, 180f)]
    [InlineData(0f, "obligatory left right", false, -90f)]
    public void CarTakesATurnTheSensorAllowsAndBlinksThatSide(float heading, string turns, bool last, float end)
    {
        Scene();
        // Fixes which allowed choice the car takes. With "left right ignoring" at heading 90, last
        // false ends at 90, going straight, and last true ends at 180, the right turn.
        Random.generator = new Pick { last = last };
        Quaternion start = Quaternion.Euler(0f, heading, 0f);
        Vector3 corner = start * new Vector3(0f, 0f, 50f);
        CarController car = null;
        Host.Build(() =>
        {
            car = Car(Vector3.zero, heading);
            TurnSensorController sensor = Add<TurnSensorController>(Sensor("TurnSensor", start * new Vector3(0f, 0f, 10f), new Vector3(4f, 2f, 4f)), "ignoringPossible", turns.Contains("ignoring"));
            // Sets each side's fields by name, for example leftTurnPossible and startLeftTurnDist.
            // A side is possible only if its word is in turns. Right aims at heading + 90, and
            // left and obligatory at heading - 90. All pivot at the corner 50 ahead, and TurnY
            // takes the corner's z.
            foreach (string side in new[] { "left", "right", "obligatory" })
            {
                string Side = char.ToUpper(side[0]) + side.Substring(1);
                Host.Set(sensor, side + "TurnPossible", turns.Contains(side));
                Host.Set(sensor, side + "TurnAngle", heading + (side == "right" ? 90f : -90f));
                Host.Set(sensor, side + "TurnX", corner.x);
                Host.Set(sensor, side + "TurnY", corner.z);
                Host.Set(sensor, "start" + Side + "TurnDist", 10f);
            }
        });
        bool left = false, right = false;
        float jump = 0f;
        for (int i = 0; i < 1200; i++)
        {
            Vector3 before = car.transform.position;
            Host.Run(1);
            // Tracks the largest move in any single step. It must stay under 0.2, so the turn has
            // no sudden jump onto the new road.
            jump = Mathf.Max(jump, Vector3.Distance(before, car.transform.position));
            left |= Lit(car.lightTurnLeftFront) && Lit(car.lightTurnLeftBack);
            right |= Lit(car.lightTurnRightFront) && Lit(car.lightTurnRightBack);
        }

        Assert.Equal(Quaternion.Euler(0f, end, 0f) * Vector3.forward, car.GetForward());
        // This measures the sideways offset from the line through the corner along the final
        // heading. For end 90, the direction is (0, 0, -1), so the car's z must match the corner's
        // z to 2 places.
        Assert.Equal(0f, Vector3.Dot(car.transform.position - corner, Quaternion.Euler(0f, end + 90f, 0f) * Vector3.forward), 2);
        Assert.True(jump < 0.2f, "jumped " + jump);
        // A smaller final heading counts as a left turn and a larger one as a right turn, so going
        // straight expects neither side ever lit.
        Assert.Equal(end < heading, left);
        Assert.Equal(end > heading, right);
        Assert.False(Lit(car.lightTurnLeftBack) || Lit(car.lightTurnRightBack));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(true, false, -3.6f, 5f)]
    [InlineData(false, false, -3.6f, 5f)]
    [InlineData(false, true, 0f, 1f)]
    public void CarChangesLaneWhenObligedOrToOvertakeIntoAClearLane(bool obligatory, bool otherLaneTaken, float x, float limit)
    {
        Scene();
        CarController car = null;
        Host.Build(() =>
        {
            TCAreaSensorController left = Add<TCAreaSensorController>(Sensor("Untagged", new Vector3(-3.6f, 0f, 100f), new Vector3(3f, 2f, 200f)), "roadDirection", RoadDirection.UP);
            // This lane at x 0 names the lane at x -3.6 as its neighbour, giving the car a lane to
            // move into.
            Add<TCAreaSensorController>(Sensor("Untagged", new Vector3(0f, 0f, 100f), new Vector3(3f, 2f, 200f)), "roadDirection", RoadDirection.UP, "adjacentTCAreaSensorController", left);
            car = Car(new Vector3(0f, 0f, 5f));
            // The slow car, limited to force 1, sits 35 ahead in the car's lane. In the obligatory
            // case it is put at x 300 instead, so there is nothing to overtake.
            Car(new Vector3(obligatory ? 300f : 0f, 0f, 40f), 0f, "currentEngineForceLimit", 1f, "maxEngineForce", 1f);
            if (otherLaneTaken)
            {
                // A standing car at z 35 in the left lane keeps that lane taken. The car then
                // stays at x 0, and its force limit drops to the slow car's 1.
                Car(new Vector3(-3.6f, 0f, 35f), 0f, "motion", Motion.STANDING);
            }
            GameObject sensor = Sensor("ChangeLineSensor", new Vector3(0f, 0f, 15f), new Vector3(3f, 2f, 1f));
            sensor.AddComponent<Renderer>();
            Add<ChangeLineSensorController>(sensor, "isObligatory", obligatory, "direction", Direction.LEFT);
        });
        Host.Run(540);

        Assert.Equal(x, car.transform.position.x, 1);
        Assert.Equal(0f, car.GetForward().x, 4);
        Assert.Equal(limit, car.GetCurrentEngineForceLimit());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarSeenByThePlayerIsRemovedAfterAbout10sOutOfSight()
    {
        Scene();
        CarController car = null;
        Host.Build(() => car = Car(Vector3.zero));
        Host.Run(30);
        Box(Object("House", "Building", new Vector3(-450f, 0f, -450f)), new Vector3(40f, 10f, 40f), false);
        // The car still exists after 630 steps and is gone by 690, which bounds when it is
        // removed.
        Host.Run(600);
        Assert.True(car);
        Host.Run(60);
        Assert.False(car);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarThatHitsAnotherStandsUntilThatOneHasMovedOff()
    {
        Scene();
        CarController car = null, hit = null;
        Host.Build(() =>
        {
            car = Car(Vector3.zero);
            hit = Car(new Vector3(0f, 0f, 30f), 0f, "motion", Motion.STANDING);
        });
        Host.Run(600);
        Assert.Equal(Motion.STANDING, car.motion);
        Vector3 at = car.transform.position;
        Host.Run(300);
        Assert.Equal(at, car.transform.position);

        // After the hit car starts, the car holds its position for 300 more steps and has moved
        // over 1 along z by 600.
        hit.StartMoving();
        Host.Run(300);
        Assert.Equal(at, car.transform.position);
        Host.Run(300);
        Assert.True(car.transform.position.z > at.z + 1f);
        Assert.Empty(Host.Errors);
    }
}
